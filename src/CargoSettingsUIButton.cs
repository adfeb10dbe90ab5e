using UnityEngine;

// Information required to set up the interface
public class CargoSettingsUIButton : MonoBehaviour 
{
	// Required
	public float mass = -1.0f;
	/// <summary>
	/// Every value starts negative, so an unset field shows as -1.
	/// </summary>
	public float friction1 = -1.0f;
	public float friction2 = -1.0f;
	public int failPoints = -1;
	public int successPoints = -1;
}

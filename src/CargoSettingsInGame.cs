/*
 * Holds per-cargo fail and success points, both -1 until assigned, and a lost-multiplier flag that
 * is set and read through the accessors.
 */
using UnityEngine;

// Information required at game time
public class CargoSettingsInGame : MonoBehaviour 
{
	// Required
	public int failPoints = -1;
	public int successPoints = -1;
	
	private bool lostMultiplier = false;

	public void SetLostMultiplier(bool lostIt)
	{
		lostMultiplier = lostIt;
	}
	
	public bool GetLostMultiplier()
	{
		return lostMultiplier;
	}
}

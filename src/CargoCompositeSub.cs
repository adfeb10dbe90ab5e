/*
 * Links one piece to its CargoCompositeMaster and forwards this piece's off-screen state, passing
 * its own gameObject.
 */
using UnityEngine;

public class CargoCompositeSub : MonoBehaviour 
{
	// Required
	public CargoCompositeMaster MasterObject;

	void Awake()
	{
		// Only logs a warning; the component stays active without a master.
		if (!MasterObject)
		{
			Debug.LogWarning("MasterObject not set");
		}
	}
	
	public GameObject GetMasterObject()
	{
		return MasterObject.gameObject;
	}
	
	public void SetOffScreen(bool offScreen)
	{
		MasterObject.SetOffScreen(gameObject, offScreen);
	}
	
	public bool GetIsAllOffScreen()
	{
		return MasterObject.GetIsAllOffScreen();
	}
}

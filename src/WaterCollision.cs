using UnityEngine;

/// <summary>
/// The water's trigger, put on the wave by WaveCreator. Cargo in the water is locked so it can't be
/// picked up; once all of it is in the water while the boat is under way, it costs the multiplier
/// once. Leaving the water unlocks it.
/// </summary>
public class WaterCollision : MonoBehaviour
{
	public int PickUpObjectLayer = 11;
	public int PickUpObjectLayerDisabled = 12;

	void OnTriggerEnter(Collider other)
	{
		GameObject go = other.gameObject;
		if (go.layer != PickUpObjectLayer && go.layer != PickUpObjectLayerDisabled)
		{
			return;
		}
		
		if (!PickUpObject.getInstance().IsObjectLocked(go))
		{
			PickUpObject.getInstance().LockObject(go, true);
		}
		
		GameObject cargo = go;
		CargoCompositeSub cargoSub = go.GetComponent<CargoCompositeSub>();
		if (cargoSub != null)
		{
			// A composite is in the water only once every part is.
			cargoSub.MasterObject.SetInWater(go, true);
			if (!cargoSub.MasterObject.GetIsAllInWater())
			{
				return;
			}
			cargo = cargoSub.GetMasterObject();
		}
		
		CargoSettingsInGame settings = cargo.GetComponent<CargoSettingsInGame>();
		if (GameManager.getInstance().HasStarted() && settings != null && !settings.GetLostMultiplier())
		{
			GameManager.getInstance().ResetMultiplier();
			settings.SetLostMultiplier(true);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		GameObject go = other.gameObject;
		if (go.layer != PickUpObjectLayer && go.layer != PickUpObjectLayerDisabled)
		{
			return;
		}
		
		if (PickUpObject.getInstance().IsObjectLocked(go))
		{
			PickUpObject.getInstance().LockObject(go, false);
		}
		
		CargoCompositeSub cargoSub = go.GetComponent<CargoCompositeSub>();
		if (cargoSub != null)
		{
			cargoSub.MasterObject.SetInWater(go, false);
		}
	}
}

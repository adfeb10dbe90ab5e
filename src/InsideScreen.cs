/*
 * Tracks which pickup-layer objects overlap this trigger and reports each entry and exit to
 * GameManager. For composite cargo, each sub-part records its own on-screen state. The master is
 * listed once and counts as gone only after GetIsAllOffScreen returns true.
 */
using UnityEngine;
using System.Collections.Generic;

public class InsideScreen : MonoBehaviour
{
	private List<GameObject> insideObjects;
	private bool wasPaused = false;
	private static InsideScreen Instance;
	
	void Awake()
	{
		Instance = this;
		insideObjects = new List<GameObject>();
	}
	
	public static InsideScreen GetInstance()
	{
		return Instance;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// A paused exit sets wasPaused. The first enter that follows is then discarded even if
		// time is running again, and that enter clears the flag.
		if(wasPaused || Time.timeScale == 0)
		{
			wasPaused = false;
			return;
		}
		
		GameObject go = other.collider.gameObject;

		if(go.layer == PickUpObjectLayer || go.layer == PickUpObjectLayerDisabled)
		{
			CargoCompositeSub cargoSub = go.GetComponent<CargoCompositeSub>();
			if(cargoSub == null)
			{
				if(!insideObjects.Contains(go))
				{
					insideObjects.Add(go);
					GameManager.getInstance().cargoEnteredScreen(go);
				}
			}
			else
			{
				// The sub-part is marked on screen before the master check. This keeps
				// GetIsAllOffScreen correct even when the master is already listed.
				cargoSub.SetOffScreen(false);
				if(!insideObjects.Contains(cargoSub.MasterObject.gameObject))
				{
					insideObjects.Add(cargoSub.MasterObject.gameObject);
					GameManager.getInstance().cargoEnteredScreen(cargoSub.GetMasterObject());
				}
			}
		}
	}
	
	
	void OnTriggerExit(Collider other)
	{
		if(Time.timeScale == 0)
		{
			wasPaused = true;
			return;
		}
		
		GameObject go = other.collider.gameObject;
		
		if(go.layer == PickUpObjectLayer || go.layer == PickUpObjectLayerDisabled)
		{
			CargoCompositeSub cargoSub = go.GetComponent<CargoCompositeSub>();
			if(cargoSub == null)
			{
				insideObjects.Remove(go);
				GameManager.getInstance().cargoLeftScreen(go);
			}
			else
			{
				// This part is marked off screen first, so the all-off check below already
				// includes it.
				cargoSub.SetOffScreen(true);
				if(cargoSub.GetIsAllOffScreen())
				{
					insideObjects.Remove(cargoSub.MasterObject.gameObject);
					GameManager.getInstance().cargoLeftScreen(cargoSub.GetMasterObject());
				}
			}
		}
	}
	
	
	public bool IsObjectInside(GameObject cargo)
	{
		return insideObjects.Contains(cargo);	
	}
	
	public int NumberOfObjectsInside()
	{
		return insideObjects.Count;
	}
	
	public GameObject GetObject(int i)
	{
		return insideObjects[i];
	}
	
	public void RemoveObject(int i)
	{
		insideObjects.RemoveAt(i);
	}
	
	public void RemoveObject(GameObject go)
	{
		insideObjects.Remove(go);
	}
	
	public int PickUpObjectLayer = 11;
	
	public int PickUpObjectLayerDisabled = 12;
}

/*
 * Keeps a list of pickup-layer objects that are inside this trigger and tells GameManager when
 * each one enters or leaves. Composite cargo is counted through its master object. Every sub-part
 * that is touching the trigger goes into a second list, and the master stays inside while any of
 * its sub-parts is still in that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class InsideBoat : MonoBehaviour
{
	private List<GameObject> insideObjects;
	private List<GameObject> insideObjectSubs;
	private bool wasPaused = false;
	/// <summary>
	/// Set by whichever instance ran Awake last. GetInstance returns null before any Awake has run.
	/// </summary>
	private static InsideBoat Instance;

	void Awake()
	{
		Instance = this;
		insideObjects = new List<GameObject>();
		insideObjectSubs = new List<GameObject>();
	}

	public static InsideBoat GetInstance()
	{
		return Instance;
	}

	void OnTriggerEnter(Collider other)
	{
		// Trigger events are dropped while timeScale is 0. An exit during a pause also makes the
		// next enter be dropped and clears the flag.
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
					GameManager.getInstance().cargoEnteredBoat(go);
				}
			}
			else
			{
				if(!insideObjectSubs.Contains(go))
				{
					insideObjectSubs.Add(go);
				}
				
				// Only the first sub-part to touch adds the master and notifies GameManager. Later
				// sub-parts only join insideObjectSubs.
				if(!insideObjects.Contains(cargoSub.MasterObject.gameObject))
				{
					insideObjects.Add(cargoSub.MasterObject.gameObject);
					GameManager.getInstance().cargoEnteredBoat(cargoSub.MasterObject.gameObject);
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
				if(insideObjects.Remove(go))
					GameManager.getInstance().cargoLeftBoat(go);
			}
			else
			{
				insideObjectSubs.Remove(go);
				
				bool stillExists = false;
				
				// The master leaves only when none of its SubObjects remain in insideObjectSubs.
				// For example, with parts A and B inside, A's exit keeps the master and B's exit
				// removes it.
				foreach(GameObject tempCargoSub in cargoSub.MasterObject.SubObjects)
				{
					if(insideObjectSubs.Contains(tempCargoSub))
					{
						stillExists = true;
					}
				}
				
				// Remove returning true means the departure is reported only for a master that was
				// listed.
				if(!stillExists && insideObjects.Remove(cargoSub.MasterObject.gameObject))
				{
					GameManager.getInstance().cargoLeftBoat(cargoSub.MasterObject.gameObject);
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

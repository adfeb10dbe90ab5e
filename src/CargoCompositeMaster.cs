/*
 * Groups several sub-objects into one cargo item. It records which listed pieces are off screen or
 * in water, and holds a flag shared by all pieces. The "all" checks compare counts, so an empty
 * SubObjects list reports true for both. The tracking lists are created in Awake, so the setters
 * need Awake to have run.
 */
using UnityEngine;
using System.Collections.Generic; 

public class CargoCompositeMaster : MonoBehaviour 
{
	// Required
	public List<GameObject> SubObjects;
	private List<GameObject> SubObjectsOffScreen;
	private List<GameObject> SubObjectsInWater;
	
	private bool isExploding = false;
	
	void Awake()
	{
		SubObjectsOffScreen = new List<GameObject>();
		SubObjectsInWater = new List<GameObject>();
	}
	
	public void SetOffScreen(GameObject subObject, bool offScreen)
	{
		if (offScreen)
		{
			// Only accepts objects listed in SubObjects and never adds one twice, so the count
			// comparison in GetIsAllOffScreen holds.
			if (!SubObjectsOffScreen.Contains(subObject) && SubObjects.Contains(subObject))
			{
				SubObjectsOffScreen.Add(subObject);
			}
		}
		else
		{
			if (SubObjectsOffScreen.Contains(subObject))
			{
				SubObjectsOffScreen.Remove(subObject);
			}
		}
	}
	
	public bool GetIsAllOffScreen()
	{
		if ((SubObjects.Count) == SubObjectsOffScreen.Count)
		{
			return true;
		}
		return false;
	}
	
	public void SetInWater(GameObject subObject, bool inWater)
	{
		if (inWater)
		{
			// Same membership and duplicate rules as SetOffScreen, so GetIsAllInWater is true only
			// once every listed piece is in.
			if (!SubObjectsInWater.Contains(subObject) && SubObjects.Contains(subObject))
			{
				SubObjectsInWater.Add(subObject);
			}
		}
		else
		{
			if (SubObjectsInWater.Contains(subObject))
			{
				SubObjectsInWater.Remove(subObject);
			}
		}
	}
	
	public bool GetIsAllInWater()
	{
		if ((SubObjects.Count) == SubObjectsInWater.Count)
		{
			return true;
		}
		return false;
	}
	
	public void SetIsExploding(bool exploding)
	{
		// Read by CargoBomb and CargoFireworks pieces so that only one of them triggers per
		// composite.
		isExploding = exploding;
	}
	
	public bool GetIsExploding()
	{
		return isExploding;
	}
}

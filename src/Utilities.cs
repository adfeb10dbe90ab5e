using System.Linq;
using UnityEngine;

public class Utilities : MonoBehaviour
{
	/// <summary>
	/// -1 marks values not yet read; they are cached once and never refreshed after a resolution
	/// change.
	/// </summary>
	private static float manualHeight = -1.0f;
	private static float screenHeight = -1.0f;
	private static float screenWidth = -1.0f;
	
	public static float GetAdjustedScreenHeight()
	{
        CheckHasHeights();
        return manualHeight;
	}
	
	public static float GetAdjustedScreenWidth()
	{
        CheckHasHeights();
        // Width in UI units keeps the screen aspect; e.g. manual 768 on 1536x2048 gives 1024.
        return (manualHeight/screenHeight)*screenWidth;
	}
	
	//	translate from 'real screen position' to the 'manual screen position'
	public static float GetAdjustedScreenPosition(float screenPosition)
	{
        CheckHasHeights();
		return (manualHeight/screenHeight)*screenPosition;
	}

	//	translate from 'manual screen position' to the 'real screen position'
	public static float GetAdjustedGameScreenPosition(float screenPosition)
	{
        CheckHasHeights();
		return (screenHeight/manualHeight)*screenPosition;
	}
	
	private static void CheckHasHeights()
	{
		if (manualHeight==-1.0f) {
			// find the active UIRoot in the scene
			UIRoot uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
			if (uiRoot==null) {
				Debug.LogWarning("Could not find UIRoot");
				// Without a UIRoot the values stay -1, so callers get -1 or ratios built from it,
				// and the search repeats next call.
				return;
			}
			
			manualHeight = uiRoot.manualHeight;
			screenHeight = Screen.height;
			screenWidth = Screen.width;
		}
	}
}

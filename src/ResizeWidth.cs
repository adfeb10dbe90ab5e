/*
 * Widens the object's x scale once at start to match the screen's aspect ratio.
 */
using UnityEngine;

public class ResizeWidth : MonoBehaviour {
	
	public int DesignedForWidth = 960;
	public int DesignedForHeight = 640;
	public bool FullScreenWidth = true;
	
	void Start () {
		float wantedRatio = (float)DesignedForHeight/(float)DesignedForWidth;
		// E.g. on a 1136x640 screen, 0.667/0.563 = 1.18, so an x scale of 100 becomes 118.
		float actualRatio = wantedRatio/((float)Screen.height/(float)Screen.width);
		
		if (FullScreenWidth) {
			transform.localScale = new Vector3(Mathf.Round(transform.localScale.x*(float)actualRatio), transform.localScale.y, transform.localScale.z);
		}
	}
}

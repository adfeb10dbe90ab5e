using UnityEngine;
//
//	ResizeFillCamera
//
//	Purpose:
//		This script ensures that there are no edges showing
//		for the current camera.  	
//
//	Usage:
//		Simply apply this script to the object you wish to 
//		follow the camera view.
//

public class ResizeFillCamera : MonoBehaviour
{
 	void  Awake ()
	{
		// Orthographic view height is twice orthographicSize and width is that times the pixel
		// aspect; e.g. size 5 at 1024x768 gives 13.33 by 10.
		gameObject.transform.localScale = new Vector3(2.0f*Camera.main.pixelWidth/Camera.main.pixelHeight*Camera.main.orthographicSize, 
														2.0f*Camera.main.orthographicSize, 
														100.0f);
	}
}

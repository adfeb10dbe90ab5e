/*
 *  This is a simple buoyancy script. If the object should be water bouy,
 *  the "UseGravity" should be true. If you want to the object should floated in water,
 *  the "UseGravity" should be false.
 */

using UnityEngine;

public class Buoyancy : MonoBehaviour {

  // Layer of water
	public  int    		WaterLayer = 10;
	
	public  bool   		UseGravity;  

	private LayerMask 	waterLayerMask; 
	private float   	screenHeight; 
	private float   	topOfScreen; 
	private Transform 	t; 

	// Use this for initialization
	void Start () { 
    
		// Mask with only the WaterLayer bit set; layer 10 gives 1024.
		waterLayerMask = (LayerMask) (1 << WaterLayer); 
		screenHeight = Screen.height; 
		topOfScreen = screenHeight / 2; 
		t = transform; 

	}

	void FixedUpdate () { 

		Vector3 forwardWithOffset = new Vector3(t.position.x, topOfScreen, t.position.z); 
	
		RaycastHit rayHit;       
		// Casts down from half the screen height in pixels, used as world y, and hits only the
		// water layer.
		if (Physics.Raycast(forwardWithOffset, - Vector3.up, out rayHit, screenHeight, waterLayerMask )) { 
			if( UseGravity ) { 
				Vector3 gravity = new Vector3( 0, rayHit.point.y - t.position.y, 0 ); 		
				// Fixed force of 1000 toward the surface, up or down, whatever the distance; zero
				// at the surface.
				gravity = Vector3.Normalize( gravity ); 
				rigidbody.AddForce( gravity * 1000); 			
			} else { 
				t.position = rayHit.point; 
			}
		} 
	} 
}

/*
 * Scrolls the renderer's material texture at a constant rate on the enabled axes, adding speed
 * times frame time to a running offset every frame.
 */
using UnityEngine;
public class ScrollTexture : MonoBehaviour
{
public float XScrollSpeed = .3f;
public float YScrollSpeed = .3f;

public bool ScrollX;
public bool ScrollY;
	//cutom vars
	private Material m;
	private bool on;
	private float offsetX;
	private float offsetY;
	
	void Start () 
	{
		m = renderer.material;
		on = true;
		offsetX = 0.0f;
		offsetY = 0.0f;
	}
	
	void Update () 
	{
		if(on)
		{
			// At speed 0.3 and 60 frames per second, the offset grows by 0.005 each frame.
			offsetX = (ScrollX) ? offsetX + XScrollSpeed * Time.deltaTime : offsetX;
			offsetY = (ScrollY) ? offsetY + YScrollSpeed * Time.deltaTime : offsetY;
			m.mainTextureOffset = new Vector2(offsetX, offsetY);
		}
	}
}

using System;
using UnityEngine;

public class SetSize : MonoBehaviour
{
	public Boolean UseScaleMethod = false;
	public Boolean ScalePosition = false;
    public Boolean ScaleByHeight = true;
    public float ScreenWidthOfSpriteCreation = 1024.0f;
    public float ScreenHeightOfSpriteCreation = 768.0f;
	
	private void Awake()
	{
		exSprite sprite = GetComponent<exSprite>();
		exSpriteBorder borderedSprite = GetComponent<exSpriteBorder>();
		BoxCollider[] boxCollider = GetComponentsInChildren<BoxCollider>();
		SphereCollider sphereCollider = GetComponent<SphereCollider>();
        CapsuleCollider capsuleCollider = GetComponent<CapsuleCollider>();
		
        float screenScale = 0.0f;
        if (ScaleByHeight) {
            // World units per creation pixel; e.g. orthographicSize 5 and height 768 gives 10/768,
            // so a 768 pixel sprite fills the view height.
            screenScale = 2.0f*Camera.mainCamera.orthographicSize/ScreenHeightOfSpriteCreation;
        }
        else {
            // Same ratio measured across the width, using the camera aspect; e.g. size 5, aspect
            // 1.333, width 1024 gives 13.33/1024.
            screenScale = 2.0f*Camera.mainCamera.orthographicSize*Camera.mainCamera.aspect/ScreenWidthOfSpriteCreation;
        }
		//		special case, scaling is not supported natively
		if(UseScaleMethod)
		{	//	SCALE THE XZY OF TARGET DIRECTLY
			// The transform scale already sizes a sprite and its colliders, so the sprite branch
			// below then leaves their own sizes alone.
			Vector3 targetScale = new Vector3(transform.localScale.x*screenScale,
												transform.localScale.y*screenScale,
												transform.localScale.z*screenScale);
			
			transform.localScale = targetScale;
		}
		
		if(sprite!=null)
		{	
			// customSize must be on for the new width and height to take effect instead of the
			// texture size.
			sprite.customSize = true;
			if(!UseScaleMethod)
			{
				sprite.width = sprite.width*screenScale;
				sprite.height = sprite.height*screenScale;
			}
			
			if(ScalePosition)
			{
				Vector3 targetPos = transform.localPosition;
				
				transform.localPosition = new Vector3(targetPos.x*screenScale, targetPos.y*screenScale, targetPos.z);
			}
			
			//	fix the colliders, if there are any
			if(boxCollider.Length>0 && !UseScaleMethod)
			{
				foreach(BoxCollider b in boxCollider)
				{
            		b.size = b.size*screenScale;
            		b.center = b.center*screenScale;
				}
			}
            // do the sphere collider too
			if(sphereCollider!=null && !UseScaleMethod)
			{
                    sphereCollider.radius = sphereCollider.radius*screenScale;
                    sphereCollider.center = sphereCollider.center*screenScale;
			}
            // do the capsule collider too
			if(capsuleCollider!=null && !UseScaleMethod)
			{
                    capsuleCollider.radius = capsuleCollider.radius*screenScale;
                    capsuleCollider.height = capsuleCollider.height*screenScale;
                    capsuleCollider.center = capsuleCollider.center*screenScale;
			}
		}
		else if(borderedSprite!=null)
		{
            borderedSprite.width = borderedSprite.width*screenScale;
            borderedSprite.height = borderedSprite.height*screenScale;
		}
		else if(boxCollider.Length>0)
		{
			foreach(BoxCollider b in boxCollider)
			{
        		b.size = b.size*screenScale;
        		b.center = b.center*screenScale;
			}
			// Outside the loop, so the position is scaled once however many box colliders
			// there are.
			if(ScalePosition)
			{
				Vector3 targetPos = transform.localPosition;
				
				transform.localPosition = new Vector3(targetPos.x*screenScale, targetPos.y*screenScale, targetPos.z);
			}
		}
        else if(capsuleCollider!=null)
        {
                    capsuleCollider.radius = capsuleCollider.radius*screenScale;
                    capsuleCollider.height = capsuleCollider.height*screenScale;
                    capsuleCollider.center = capsuleCollider.center*screenScale;
        }
	}
}

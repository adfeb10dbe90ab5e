/*
 * On Start, sets the speed of the clip named CutsceneAnimationName on CutsceneObject's Animation,
 * then plays it. The Animation must hold a clip with that name.
 */
using UnityEngine;

public class CutsceneTestPlay : MonoBehaviour 
{
	public GameObject CutsceneObject;
	
	public string CutsceneAnimationName = "Cutscene_1";
	public float CutsceneSpeed = 1.0f;
	
	void Start()
	{
		Animation anim = CutsceneObject.animation;
		
		anim[CutsceneAnimationName].speed = CutsceneSpeed;
		anim.Play(CutsceneAnimationName);
	}
}

/*
 * Forwards one parameterless call to GameManager.finishCutscene.
 */
using UnityEngine;

public class CutsceneFinish : MonoBehaviour 
{
	public void FinishCutscene()
	{
		GameManager.getInstance().finishCutscene();
	}
}

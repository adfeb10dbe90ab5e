using System;
using UnityEngine;
public class SoundPlayUIButton : MonoBehaviour
{
	/**
	 * UI Button to play audio, given the name.
	 */
	
	public String SoundName = String.Empty;
	
	private void OnClick()
	{
		// OnClick can still arrive while the component is disabled, so it is ignored here.
		if (!enabled) {
			return;
		}
		
		if (SoundName.Length==0) {
			Debug.LogWarning("SoundName has length 0");
			return;
		}
		
		// Plays at full volume with zero delay and zero start time.
		AudioController.Play(SoundName, 1.0f, 0.0f, 0.0f);
	}
}

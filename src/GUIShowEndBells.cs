/*
 * Replays the end-screen bell tweens: each call snaps a bell back to its tween's start position
 * and resets the tween before any replay.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIShowEndBells : MonoBehaviour {
	public List<GameObject> Bells;
	
	private void Awake() {
		if (Bells == null || Bells.Count == 0) Debug.LogWarning("End bells not assigned");
	}
	
	public void SetAllBells(int numberOfBells) {
		TweenPosition temp;
		
		for (int i = 0; i < Bells.Count; i++) {
			temp = Bells[i].GetComponent<TweenPosition>();
			Bells[i].transform.position = temp.from;
			temp.Reset();
			
			// Only the first numberOfBells bells replay; for example, 3 plays bells 0 to 2 and
			// leaves the rest at their start.
			if (i < numberOfBells) temp.Play(true);
		}
	}
	
	public void SetBell(int bell, bool show) {
		TweenPosition temp = Bells[bell].GetComponent<TweenPosition>();
		Bells[bell].transform.position = temp.from;
		temp.Reset();
		
		if (show) temp.Play(true);
	}
	
	public void StopBell(int bell) {
		TweenPosition temp = Bells[bell].GetComponent<TweenPosition>();
		Bells[bell].transform.position = temp.from;
		temp.Reset();
		temp.enabled = false;
	}
}

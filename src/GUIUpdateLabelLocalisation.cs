/*
 * Shows a sibling UILabel's text translated through Language.Get.
 */
using UnityEngine;

public class GUIUpdateLabelLocalisation : MonoBehaviour {
	
	UILabel label;
	
	string localisationKey;
	
	// Use this for initialization
	void Start () {
		label = gameObject.GetComponent<UILabel>();
		// The key is saved before overwriting, so later SetLocalisedLabel calls translate it
		// again.
		localisationKey = label.text;
		
		SetLocalisedLabel();
	}
	
	public void SetLocalisedLabel() {
		label.text = Language.Get(localisationKey);
	}
}

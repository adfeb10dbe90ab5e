using UnityEngine;

public class GUIOnClickSpawnCargo : MonoBehaviour {
	
	public string CargoName = "Square"; //The cargo object to be spawned
	
	public bool SpawnOnClick; //If the cargo should spawn when the UI is clicked
	public bool SpawnOnPress = true; //If the cargo should spawn when the UI is first pressed
	
	private UILabel label;
	
	private void Awake() {
		// The first child label, including inactive ones, holds the remaining count read by
		// CheckLabelValue.
		label = gameObject.GetComponentsInChildren<UILabel>(true)[0];
	}
	
	private void OnEnable() {
		// Delayed a moment, likely so the label text is set before it is read.
		Invoke( "CheckLabelValue", 0.01f);
	}
	
	private void OnClick() {
		if (SpawnOnClick) {
			CargoSettingsUIButton settings = gameObject.GetComponentsInChildren<CargoSettingsUIButton>(true)[0];
			GameManager.getInstance().spawnCargo(CargoName, settings.mass, settings.friction1, settings.friction2, settings.failPoints, settings.successPoints);
		}
	}
	
	private void OnPress(bool pressed) {
		if (SpawnOnPress && pressed) {
			CargoSettingsUIButton settings = gameObject.GetComponentsInChildren<CargoSettingsUIButton>(true)[0];
			GameManager.getInstance().spawnCargo(CargoName, settings.mass, settings.friction1, settings.friction2, settings.failPoints, settings.successPoints);
		}
	}
	
	private void CheckLabelValue() {
		// The first two characters are skipped and the rest parsed as the count, so a non-numeric
		// remainder throws; a count of zero hides the button.
		if (int.Parse(label.text.Substring(2)) == 0) {
			NGUITools.SetActive(gameObject, false);
		}
	}
}

using UnityEngine;

/// <summary>
/// Each instance drives one audio category, kept in PlayerPrefs under
/// "Audio_&lt;category&gt;_Volume", "_Mute" and "_Set"; the stored volume survives a mute so
/// unmuting restores it.
/// </summary>
public class GUIControlSound : MonoBehaviour {
	
	//This sript can be used to control aussio volume or mute it with the asssiocated ingame GUI
	
	public string AudioCategoryName = string.Empty; //Determines what sound this UI element controls
	public bool IsSlider = true; //If the UI element is a slider
	public bool IsButton; //If the UI element is a button
	public bool IsGlobalSettingReader; //If this only reads global setting like mute for browser games
	
	private UISlider slider;
	private UISprite sprite;
	
	private bool hasStarted = false; //If the UI element has started
	private bool currentlyChangingSlider; //If the slider is currently being changed by a script
	
	private float startingVolume; //The default volume for this sound type
	
	private void Awake() {
		if (AudioCategoryName.Length == 0) Debug.LogWarning("AudioCategoryName not set");
		// The category's volume at load is taken as the default, so it must be read before a
		// global reader zeroes it on the next line.
		startingVolume = AudioController.GetCategoryVolume(AudioCategoryName);
		// Silences the category until Start has read the saved mute and volume, so nothing plays
		// at the default level in between.
		if (IsGlobalSettingReader) AudioController.SetCategoryVolume(AudioCategoryName, 0f);
	}
	
	private void Start () {
		if (AudioCategoryName.Length > 0) {
			
			//Read or define prefs
			if (PlayerPrefs.GetInt("Audio_"+AudioCategoryName+"_Set", 0) == 0) {
				// Runs once per category: the "_Set" flag stops later loads from overwriting the
				// player's saved volume and mute.
				PlayerPrefs.SetFloat("Audio_"+AudioCategoryName+"_Volume", startingVolume);
				PlayerPrefs.SetInt("Audio_"+AudioCategoryName+"_Mute", 0);
				PlayerPrefs.SetInt("Audio_"+AudioCategoryName+"_Set", 1);
			}
			
			if (IsSlider) {
				// Assigning sliderValue fires OnSliderChange; the flag makes that callback ignore
				// the write so it isn't saved back as a player change.
				currentlyChangingSlider = true;
				slider = gameObject.GetComponent<UISlider>();
				slider.sliderValue = PlayerPrefs.GetFloat("Audio_"+AudioCategoryName+"_Volume");
				currentlyChangingSlider = false;
				
				//Check mute status
				if (PlayerPrefs.GetInt("Audio_"+AudioCategoryName+"_Mute", 0) == 1) {
					AudioController.SetCategoryVolume(AudioCategoryName, 0f);
				}
				else {
					AudioController.SetCategoryVolume(AudioCategoryName, slider.sliderValue);
				}
			}
			else if (IsButton) {
				UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
				foreach (UISprite temp in sprites) {
					// The last child sprite that is not sliced becomes the tint target; if every
					// child is sliced, sprite stays null.
					if (temp.GetType() != typeof(UISlicedSprite)) sprite = temp;
				}
				
				if (PlayerPrefs.GetInt("Audio_"+AudioCategoryName+"_Mute", 0) == 1) {
					sprite.color = Color.red;
				}
				else {
					sprite.color = Color.white;
				}
			}
			else if (IsGlobalSettingReader) {
				if (PlayerPrefs.GetInt("Audio_"+AudioCategoryName+"_Mute", 0) == 1) {
					AudioController.SetCategoryVolume(AudioCategoryName, 0f);
				}
				else {
					AudioController.SetCategoryVolume(AudioCategoryName, PlayerPrefs.GetFloat("Audio_"+AudioCategoryName+"_Volume"));
				}
			}
			
			hasStarted = true;
		}
	}
	
	private void OnEnable() {
		// Before Start, slider and sprite are not yet found, so refreshing here would hit null
		// references.
		if (hasStarted) {
			if (IsSlider) {
				currentlyChangingSlider = true;
				slider.sliderValue = PlayerPrefs.GetFloat("Audio_"+AudioCategoryName+"_Volume");
				currentlyChangingSlider = false;
			}
			else if (IsButton) {
				if (PlayerPrefs.GetInt("Audio_"+AudioCategoryName+"_Mute", 0) == 1) {
					sprite.color = Color.red;
				}
				else {
					sprite.color = Color.white;
				}
			}
		}
	}
	
	public void OnSliderChange(float val) {
		if (hasStarted && IsSlider && !currentlyChangingSlider) {
			// While muted only the stored volume moves, so unmuting later applies the newest
			// slider value.
			if (PlayerPrefs.GetInt("Audio_"+AudioCategoryName+"_Mute", 0) == 0) AudioController.SetCategoryVolume(AudioCategoryName, val);
			PlayerPrefs.SetFloat("Audio_"+AudioCategoryName+"_Volume", val);
		}
	}
	
	public void OnClick() {
		if (IsButton) {
			if (PlayerPrefs.GetInt("Audio_"+AudioCategoryName+"_Mute", 0) == 1) {
				sprite.color = Color.white;
				PlayerPrefs.SetInt("Audio_"+AudioCategoryName+"_Mute", 0);
				AudioController.SetCategoryVolume(AudioCategoryName, PlayerPrefs.GetFloat("Audio_"+AudioCategoryName+"_Volume"));
			}
			else {
				sprite.color = Color.red;
				PlayerPrefs.SetInt("Audio_"+AudioCategoryName+"_Mute", 1);
				AudioController.SetCategoryVolume(AudioCategoryName, 0f);
			}
		}
	}
}

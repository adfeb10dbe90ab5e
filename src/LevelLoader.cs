using UnityEngine;

/// <summary>
/// Debug level picker: loads every TextAsset under Resources/Levels and shows one button per level.
/// </summary>
public class LevelLoader : MonoBehaviour {

	public LevelGenerator Generator;
	public Object[] levelFiles;
	public string[] levelNames;
	
	private bool showLevels = true;
	
	// Use this for initialization
	void Start () {
		levelFiles = Resources.LoadAll("Levels", typeof(TextAsset));
		levelNames = new string[levelFiles.Length];
		for(int i = 0; i < levelNames.Length; i++){
  			levelNames[i] = ((TextAsset)levelFiles[i]).name;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
    void OnGUI () {
		if (GUI.Button (new Rect(Screen.width - 100,90,90,50), "Toggle Levels")) {
			showLevels = !showLevels;
		}
		
		if (showLevels) {
	        for(int i = 0; i < levelNames.Length; i++){
				// Buttons are laid out right to left from the screen edge, 90 pixels apart.
				if (GUI.Button (new Rect(Screen.width - 20 - ((levelNames.Length - i + 1) * 90),90,90,50), levelNames[i])) {
					CreateLevel((TextAsset)levelFiles[i]);
					showLevels = false;
				}
			}
		}
	}
	
	private void CreateLevel(TextAsset level) {
		if (Generator) {
			//Destroy any existing generated level
			DestroyLevel();
			Generator.GenerateLevel(level);
		} else {
			Debug.LogWarning("No LevelGenerator attached to LevelLoader.");
		}
	}
	
	// Destroy dynamically generated Cargo, Boat, Dock and Finish objects
	// Called from Createlevel to 'tidy' before next level is created
	private void DestroyLevel() {
		//find all objects that have '(clone)' or 'Cargo' within name
		Object[] objects = GameObject.FindObjectsOfType(typeof(GameObject));
		
		foreach(Object o in objects) {
			
			// Clears the previous level by name match, which also removes any scene object whose
			// name contains "(Clone)", "Cargo" or "GUI".
			if (((GameObject)o).name.Contains("(Clone)") || ((GameObject)o).name.Contains("Cargo") || ((GameObject)o).name.Contains("GUI")) {
				Destroy(o);
			}			
		}		
	}
}

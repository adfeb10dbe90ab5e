/*
 * Goes to Congrats when the current level number equals the level button count, otherwise to the
 * state isCutsceneLevel gives for the next level number.
 */
using UnityEngine;

public class GUINextLevelButton : MonoBehaviour {
	
	public void OnClick() {
		if (GameManager.getInstance().getCurrentLevelNumber() == GUILevelButtonLoader.getInstance().GetLevelButtons().Count) {
			GameManager.getInstance().changeState(GameManager.StateName.Congrats, gameObject);
		}
		else {
			GameManager.getInstance().changeState(GameManager.getInstance().isCutsceneLevel(GameManager.getInstance().getCurrentLevelNumber() + 1), gameObject);
		}
	}
}

/*
 * Shows one level-select button's state and opens its level when clicked. The loader sets lock,
 * bells, score, level file and number through the setters. SetLocked and SetNumberOFBells redraw
 * at once through SetActiveStates, which switches the lock sprite, the number, the large gold bell
 * and four small grey/gold bell pairs on or off. Start first checks the inspector references, and
 * draws only if all are set and each bell list has exactly four entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUILevelButton : MonoBehaviour {
	
	public GameObject LevelNumberSprite; //The sprite that displays the level number
	public GameObject LockedSprite; //The locked sprite
	public List<GameObject> SmallGreyBellSprites; //The small grey bell sprites
	public List<GameObject> SmallGoldBellSprites; //The small gold bell sprites
	public GameObject LargeGoldSprite; //The large gold bell sprite
	
	private bool locked = true; //If the level is locked
	private int score = 0; //The player's score for the level
	private int numberOfBells = 0; //The number of bells collected during level
	
	private TextAsset levelFile; //The level file the button should load
	
	private int levelNumber;
	
	private void Start () {
		bool error = false;
		
		if (!LevelNumberSprite) {
			Debug.LogWarning("LevelNumberSprite was not assigned a valid GameObject");
			error = true;
		}
		
		if (!LockedSprite) {
			Debug.LogWarning("LockedSprite was not assigned a valid GameObject");
			error = true;
		}
		
		if (!LargeGoldSprite) {
			Debug.LogWarning("LargeGoldSprite was not assigned a valid GameObject");
			error = true;
		}
		
		if (SmallGreyBellSprites.Count != 4) {
			Debug.LogWarning("SmallGreyBellSprites does not contain the correct number of GameObjects");
			error = true;
		}
		
		if (SmallGoldBellSprites.Count != 4) {
			Debug.LogWarning("SmallGoldBellSprites does not contain the correct number of GameObjects");
			error = true;
		}
		
		if (!error) SetActiveStates();
	}
	
	public void OnClick() {
		// The click is ignored while the level is locked or while the loader is between pages.
		// Otherwise it hands GameManager.changeState the state that isCutsceneLevel gives for this
		// level number.
		if (!locked && !GUILevelButtonLoader.getInstance().GetCurrentlyChangingPages()) {
			GameManager.getInstance().changeState(GameManager.getInstance().isCutsceneLevel(levelNumber), gameObject);
		}
	}
	
	public bool GetLocked() {
		return locked;
	}
	
	public void SetLocked(bool isLocked) {
		locked = isLocked;
		SetActiveStates();
	}
	
	public int GetScore() {
		return score;
	}
	
	public void SetScore(int theScore) {
		score = theScore;
	}
	
	public int GetNumberOfBells() {
		return numberOfBells;
	}
	
	public void SetNumberOFBells(int bells) {
		// Values outside 0 to 5 are logged and dropped, which leaves the previous count and
		// display unchanged.
		if (bells < 0 || bells > 5) {
			Debug.LogWarning("Incorrect number of bells supplied to SetNumberOFBells()");
			return;
		}
		
		numberOfBells = bells;
		SetActiveStates();
	}
	
	public void SetActiveStates() {
		if (locked) {
			LockedSprite.SetActive(true);
			LevelNumberSprite.SetActive(false);
			LargeGoldSprite.SetActive(false);
			
			for (int i = 0; i < 4; i++) {
				SmallGreyBellSprites[i].SetActive(true);
				SmallGoldBellSprites[i].SetActive(false);
			}
		}
		else {
			LockedSprite.SetActive(false);
			
			// Five bells is the full set: the large gold bell replaces the level number, and the
			// loop below still lights all four small gold bells.
			if (numberOfBells == 5) {
				LevelNumberSprite.SetActive(false);
				LargeGoldSprite.SetActive(true);
			}
			else {
				LevelNumberSprite.SetActive(true);
				LargeGoldSprite.SetActive(false);
			}
			
			for (int i = 0; i < 4; i++) {
				// The first numberOfBells slots turn gold and the rest stay grey; for example, 2
				// bells gives gold at slots 0 and 1 and grey at slots 2 and 3.
				if (i < numberOfBells) {
					SmallGreyBellSprites[i].SetActive(false);
					SmallGoldBellSprites[i].SetActive(true);
				}
				else {
					SmallGreyBellSprites[i].SetActive(true);
					SmallGoldBellSprites[i].SetActive(false);
				}
			}
		}
	}
	
	public void SetLevelFile(TextAsset file) {
		levelFile = file;
	}
	
	public TextAsset GetLevelFile() {
		return levelFile;
	}
	
	public void SetLevelNumber(int number) {
		levelNumber = number;
	}
	
	public int GetLevelNumber() {
		return levelNumber;
	}
	
}

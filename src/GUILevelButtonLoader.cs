/*
 * Builds the level-select screen. Awake loads every TextAsset under Resources/Levels, lays out one
 * button per file across as many pages as needed, optionally wipes saved progress, then reads each
 * level's lock, score and bell count from P31Prefs into its button. Buttons, files and save keys
 * share one order: button i-1, levelFiles[i-1] and keys "LevelNN_..." with NN being i as two
 * digits. A page turn has two steps: GoForwardPage or GoBackwardPage sets currentlyChangingPages
 * and calls GUITransitionManager, and the matching Finish method updates the arrows and clears the
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUILevelButtonLoader : MonoBehaviour {
	
	public float GameVersion = 0.01f; //The game's current version
	
	public GameObject LevelButtonContainer; //The container for level buttons
	public GameObject LeftArrow; //The left arrow to move the page back
	public GameObject RightArrow; //The right arrow to move forward the page
	
	public bool ResetOnLoad = false;
	public bool OnlyResetOnFirstLoadOfNewVersion = false;
	public bool OnResetUnlockAll = false;
	
	/// <summary>
	/// Assigned in Awake, so getInstance returns whichever loader woke last.
	/// </summary>
	private static GUILevelButtonLoader instance; //The static instance of this class
	
	private int currentPage = 1; //The current page number
	
	private object[] levelFiles; //The level files to be found in Resouces
	private string[] levelNames; //The names of the file
	private List<GameObject> levelButtons; //The list of level buttons
	
	private GameObject levelButtonPrefab; //The level button prefab
	
	private int line1Count = 0; //The number in line 1 of the current page
	private int line2Count = 0; //The number in line 2 of the current page
	private int line3Count = 0; //The number in line 3 of the current page
	private int line4Count = 0; //The number in line 4 of the current page
	
	private int pages = 0; //The current number of pages
	
	/// <summary>
	/// Stays true from a page-move request until the matching Finish method runs; while it is true,
	/// further page moves and level-button clicks are ignored.
	/// </summary>
	private bool currentlyChangingPages = false; //If the currently inbetween pages
	
	
	//Constants given by UI design
	private const int backCournerWidth = 192;
	private const int levelButtonWidth = 145;
	private const int arrowButtonWidth = 54;
	private const int gapBetweenButtonWidth = 18;
	private const int gapOnSideWidth = 21;
	private const int gapLine4Start = 220;
	private const int distanceBetweeenPages = 1920;
	private const float line1Y = 217f;
	private const float line2Y = 77f;
	private const float line3Y = -63f;
	private const float line4Y = -203f;
	
	
	private void Awake() {
		instance = this;
		int i = 0;
		levelButtons = new List<GameObject>();
		
		if (!LevelButtonContainer) Debug.LogWarning("Level Button Containter has not been assigned to");
		if (!LeftArrow) Debug.LogWarning("LeftArrow Containter has not been assigned to");
		if (!RightArrow) Debug.LogWarning("Right Arrow Containter has not been assigned to");
		
		// levelNames is filled from these files, so the button count built from levelNames matches
		// the levelFiles indexing in ReadLevelButtonSaves.
		levelFiles = Resources.LoadAll("Levels", typeof(TextAsset)); //Load all the levels files into an array
		levelNames = new string[levelFiles.Length];
		levelButtonPrefab = Resources.Load("GUI/Button - Level", typeof(GameObject)) as GameObject;
		
		for (i = 0; i < levelNames.Length; i++) {
			levelNames[i] = ((TextAsset)levelFiles[i]).name;
		}
		
		CreateLevelButtons();
		
		// With OnlyResetOnFirstLoadOfNewVersion set, the wipe happens once per GameVersion,
		// recorded under a flag key built from the version; without it, progress is wiped on every
		// load.
		if (ResetOnLoad) {
			if (OnlyResetOnFirstLoadOfNewVersion) {
				if (!P31Prefs.getBool("ResetOnNewVersion_"+GameVersion.ToString())) {
					ResetLevelButtonSaves();
					P31Prefs.setBool("ResetOnNewVersion_"+GameVersion.ToString(), true);
				}
			}
			else {
				ResetLevelButtonSaves();
			}
		}
		
		// Runs after any reset so the buttons show the fresh values; it also resets on its own
		// when the store was never initialized.
		ReadLevelButtonSaves();
	}
	
	private void OnEnable() {
		// Saves are read again whenever the key-value store reports a change; the unsubscribe in
		// OnDisable stops these calls reaching a disabled loader.
		iCloudManager.keyValueStoreDidChangeEvent += keyValueStoreDidChangeEvent;
	}
	
	
	private void OnDisable() {
		iCloudManager.keyValueStoreDidChangeEvent -= keyValueStoreDidChangeEvent;
	}
	
	private void keyValueStoreDidChangeEvent(ArrayList keys) {
		ReadLevelButtonSaves();
	}
	
	public static GUILevelButtonLoader getInstance() {
		return instance;
	}
	
	public List<GameObject> GetLevelButtons() {
		return levelButtons;
	}
	
	public int GetCurrentPage() {
		return currentPage;
	}
	
	public int GetNumberOfPages() {
		return pages;
	}
	
	public bool GetCurrentlyChangingPages() {
		return currentlyChangingPages;
	}
	
	public void GoForwardPage() {
		// The move is refused while a transition is running or when already on the last page; the
		// page number changes before the transition starts.
		if (!currentlyChangingPages && currentPage < pages) {
			currentlyChangingPages = true;
			currentPage++;
			
			GUITransitionManager.getInstance().OnLevelSelectPageForward();
		}
	}
	
	public void GoForwardPageFinish() {
		if (RightArrow != null) {
			// Reaching the last page hides the right arrow, and moving forward always shows the
			// left one.
			if (currentPage == pages) RightArrow.SetActive(false);
			LeftArrow.SetActive(true);
			currentlyChangingPages = false;
		}
	}
	
	public void GoBackwardPage() {
		if (!currentlyChangingPages && currentPage > 1) {
			currentlyChangingPages = true;
			currentPage--;
			
			GUITransitionManager.getInstance().OnLevelSelectPageBackwards();
		}
	}
	
	public void GoBackwardPageFinish() {
		if (RightArrow != null) {
			if (currentPage == 1) LeftArrow.SetActive(false);
			RightArrow.SetActive(true);
			currentlyChangingPages = false;
		}
	}
	
	public void ResetLevelProgress() {
		ResetLevelButtonSaves();
		ReadLevelButtonSaves();
	}
	
	public void UnlockAllLevels() {
		GUILevelButton button;
		// Only levels stored as locked are changed; each is unlocked both in the store and on its
		// matching button i-1.
		for (int i = 1; i < levelFiles.Length + 1; i++) {
			if (P31Prefs.getBool("Level"+i.ToString("D2")+"_Locked")) {
				button = levelButtons[i - 1].GetComponent<GUILevelButton>();
				P31Prefs.setBool("Level"+i.ToString("D2")+"_Locked", false);
				button.SetLocked(false);
			}
		}
	}
	
	private void CreateLevelButtons() {
		int i = 0;
		
		int screenWidth = Mathf.FloorToInt(Utilities.GetAdjustedScreenWidth());
		
		int halfLine1 = 0;
		int halfLine2 = 0;
		int halfLine3 = 0;
		
		GameObject temp;
		int gap = screenWidth / -2 + gapLine4Start;
		
		UILabel label;
		
		int count = 0;
		int id = 0;
		
		while (count < levelNames.Length) {
			
			line1Count = 1;
			line2Count = 1;
			line3Count = 1;
			line4Count = 2; //Line 4 (bottom) always has 2 buttons per page
			
			pages++;
			
			// Grows line1Count while a row of that many buttons, plus the back corner and a side
			// gap, is narrower than the screen and levels remain, then steps back one to the
			// largest count that fits. The row needs 195 + 163n, so at width 1920 the loop stops
			// at 11 and keeps 10.
			while (screenWidth > (backCournerWidth + gapOnSideWidth + (line1Count * levelButtonWidth) + ((line1Count - 1) * gapBetweenButtonWidth)) && (line1Count + count) <= levelNames.Length) {
				line1Count++;
			}
			line1Count--;
			
			// Same search with an arrow and a side gap on both sides, 132 + 163n, which gives 10
			// at width 1920.
			while (screenWidth > ((arrowButtonWidth * 2) + (gapOnSideWidth * 2) + (line2Count * levelButtonWidth) + ((line2Count - 1) * gapBetweenButtonWidth)) && (line1Count + line2Count + count) <= levelNames.Length) {
				line2Count++;
			}
			line2Count--;
			
			while (screenWidth > ((gapOnSideWidth * 2) + (line3Count * levelButtonWidth) + ((line3Count - 1) * gapBetweenButtonWidth)) && (line1Count + line2Count + line3Count + count) <= levelNames.Length) {
				line3Count++;
			}
			line3Count--;
			
			if ((line1Count + line2Count + line3Count + count) >= levelNames.Length) {
				line4Count = 0;
			}
			else if (levelNames.Length - (line1Count + line2Count + line3Count) - count >= 2) {
				line4Count = 2;
			}
			else {
				line4Count = levelNames.Length - (line1Count + line2Count + line3Count) - count;
			}
			
			halfLine1 = line1Count / 2;
			for (i = 0; i < line1Count; i++) {
				temp = Instantiate(levelButtonPrefab) as GameObject;
				temp.transform.parent = LevelButtonContainer.transform;
				temp.transform.localScale = new Vector3(1f, 1f, 1f);
				
				// Rows are centred on x = 0 with a 163-unit step, and an even count shifts by half
				// a button (72). Row 1 also moves right by (192 - 21) / 2 = 85 for the back
				// corner, so with 10 buttons the first sits at -815 + 85 + 72 = -658.
				if (line1Count % 2 == 0) {
					temp.transform.localPosition = new Vector3((id + (levelButtonWidth + gapBetweenButtonWidth) * i - (halfLine1 * (levelButtonWidth + gapBetweenButtonWidth)) + ((backCournerWidth - gapOnSideWidth) / 2) + (levelButtonWidth / 2)), line1Y, 1f);
				}
				else {
					temp.transform.localPosition = new Vector3((id + (levelButtonWidth + gapBetweenButtonWidth) * i - (halfLine1 * (levelButtonWidth + gapBetweenButtonWidth)) + ((backCournerWidth - gapOnSideWidth) / 2)), line1Y, 1f);
				}
				// count doubles as the 1-based level number on the label, so labels run 1, 2, 3
				// across rows and pages.
				count++;
				label = temp.GetComponentsInChildren<UILabel>(true)[0];
				label.text = count.ToString();
				
				levelButtons.Add(temp);
			}
			
			
			halfLine2 = line2Count / 2;
			for (i = 0; i < line2Count; i++) {
				temp = Instantiate(levelButtonPrefab) as GameObject;
				temp.transform.parent = LevelButtonContainer.transform;
				temp.transform.localScale = new Vector3(1f, 1f, 1f);
				
				if (line2Count % 2 == 0) {
					temp.transform.localPosition = new Vector3((id + (levelButtonWidth + gapBetweenButtonWidth) * i - (halfLine2 * (levelButtonWidth + gapBetweenButtonWidth)) + (levelButtonWidth / 2)), line2Y, 1f);
				}
				else {
					temp.transform.localPosition = new Vector3((id + (levelButtonWidth + gapBetweenButtonWidth) * i - (halfLine2 * (levelButtonWidth + gapBetweenButtonWidth))), line2Y, 1f);
				}
				count++;
				label = temp.GetComponentsInChildren<UILabel>(true)[0];
				label.text = count.ToString();
				
				levelButtons.Add(temp);
			}
			
			
			halfLine3 = line3Count / 2;
			for (i = 0; i < line3Count; i++) {
				temp = Instantiate(levelButtonPrefab) as GameObject;
				temp.transform.parent = LevelButtonContainer.transform;
				temp.transform.localScale = new Vector3(1f, 1f, 1f);
				
				if (line3Count % 2 == 0) {
					temp.transform.localPosition = new Vector3((id + (levelButtonWidth + gapBetweenButtonWidth) * i - (halfLine3 * (levelButtonWidth + gapBetweenButtonWidth)) + (levelButtonWidth / 2)), line3Y, 1f);
				}
				else {
					temp.transform.localPosition = new Vector3((id + (levelButtonWidth + gapBetweenButtonWidth) * i - (halfLine3 * (levelButtonWidth + gapBetweenButtonWidth))), line3Y, 1f);
				}
				count++;
				label = temp.GetComponentsInChildren<UILabel>(true)[0];
				label.text = count.ToString();
				
				levelButtons.Add(temp);
			}
			
			
			for (i = 0; i < line4Count; i++) {
				temp = Instantiate(levelButtonPrefab) as GameObject;
				temp.transform.parent = LevelButtonContainer.transform;
				temp.transform.localScale = new Vector3(1f, 1f, 1f);
				
				temp.transform.localPosition = new Vector3((id + (levelButtonWidth + gapBetweenButtonWidth) * i + gap), line4Y, 1f);
				count++;
				label = temp.GetComponentsInChildren<UILabel>(true)[0];
				label.text = count.ToString();
				
				levelButtons.Add(temp);
			}
			
			// Each further page is placed 1920 units to the right, whatever the screen width.
			id += distanceBetweeenPages; //For creating more than one page
		}
		
		//Destroy arrow buttons if there are not enough levels for them to be needed
		if (pages <= 1) {
			Destroy(LeftArrow);
			Destroy(RightArrow);
		}
		else {
			LeftArrow.SetActive(false);
		}
		
	}
	
	private void ReadLevelButtonSaves() {
		if (!P31Prefs.getBool("Level_Initialized")) {
			ResetLevelButtonSaves();
		}
		
		GUILevelButton temp;
		
		for (int i = 1; i < levelFiles.Length + 1; i++) {
			temp = levelButtons[i - 1].GetComponent<GUILevelButton>();
			temp.SetLevelFile((TextAsset)levelFiles[i - 1]);
			
			if (P31Prefs.getInt("Level"+i.ToString("D2")+"_Score") == 0) {
				if (!ResetOnLoad || !OnResetUnlockAll) {
					// A level without a score is locked when it is not level 1 and the level
					// before it also has no score. For example, if Level02 is scored and Level03
					// is not, Level03 is unlocked and Level04 stays locked. When ResetOnLoad and
					// OnResetUnlockAll are both set, this step is skipped and the stored lock is
					// kept.
					P31Prefs.setBool("Level"+i.ToString("D2")+"_Locked", (i > 1 && P31Prefs.getInt("Level"+(i - 1).ToString("D2")+"_Score") == 0));
					P31Prefs.setInt("Level"+i.ToString("D2")+"_Score", 0);
					P31Prefs.setInt("Level"+i.ToString("D2")+"_Bells", 0);
				}
			}
			
			temp.SetScore(P31Prefs.getInt("Level"+i.ToString("D2")+"_Score"));
			temp.SetLocked(P31Prefs.getBool("Level"+i.ToString("D2")+"_Locked"));
			temp.SetNumberOFBells(P31Prefs.getInt("Level"+i.ToString("D2")+"_Bells"));
			
			temp.SetLevelNumber(i);
		}
		P31Prefs.synchronize();
	}
	
	private void ResetLevelButtonSaves() {
		Debug.Log("Resetting level button saves");
		P31Prefs.setBool("Level01_Locked", false); //First level is always unlocked
		P31Prefs.setInt("Level01_Score", 0);
		P31Prefs.setInt("Level01_Bells", 0);
		for (int i = 2; i < levelFiles.Length + 1; i++) {
			// Levels from 2 onward are locked unless OnResetUnlockAll is set; the
			// Level_Initialized flag stops ReadLevelButtonSaves from resetting again.
			P31Prefs.setBool("Level"+i.ToString("D2")+"_Locked", !OnResetUnlockAll);
			P31Prefs.setInt("Level"+i.ToString("D2")+"_Score", 0);
			P31Prefs.setInt("Level"+i.ToString("D2")+"_Bells", 0);
		}
		
		P31Prefs.setBool("Level_Initialized", true);
		P31Prefs.synchronize();
	}
}

/*
 * Drives the menu and in-game screen changes by sliding groups of NGUI TweenPosition items and
 * switching root panels on and off with NGUITools.SetActive. Most routes run in stages: a click
 * handler animates the current screen's items, a finish handler named by string swaps the active
 * panels and animates the next screen's items, and a last handler reports to GameManager through
 * animation1FinishCallback or animation2FinishCallback. Each stage clears the receiver and
 * callback on every tween it touches and then attaches one callback to the last tween it started.
 * The isFirst flags and each tween's current play direction carry over between handlers, so
 * Toggle-based opens and closes must stay paired.
 */
using UnityEngine;
using System.Collections.Generic;

/** <summary>
 * This class controls the movement of pannels
 * </summary>
 */
public class GUITransitionManager : MonoBehaviour 
{
	
	/// <summary>
	/// Must be assigned: Start logs a warning when it is missing but still calls GetLevelButtons on
	/// it.
	/// </summary>
	public GUILevelButtonLoader LevelButtonLoader;
	
	/// <summary>
	/// Root panels switched on and off by the handlers; Start decides which ones are visible first.
	/// </summary>
	public GameObject BackgroundPanel;
	public GameObject MainMenuPanel;
	public GameObject OptionsPanel;
	public GameObject CreditsPanel;
	public GameObject LevelSelectPanel;
	public GameObject ManifestPanel;
	public GameObject PausePanel;
    public GameObject InGamePanel;
    public GameObject InGameSuccessPanel;
    public GameObject InGameFailurePanel;
    public GameObject TutorialPanel;
    public GameObject MainMenuBackground;
    public GameObject CutscenePanel;
    public GameObject CongratsPanel;
	
	/// <summary>
	/// Items whose TweenPosition is played for each screen. Every item must carry a TweenPosition,
	/// and each list a handler loops over last must be non-empty, because the finish callback is
	/// attached to the last tween touched, which stays null for an empty list.
	/// </summary>
	public List<GameObject> MainMenuItemsToMove;
	public List<GameObject> OptionsItemsToMove;
	/// <summary>
	/// These groups start Delay seconds after their partner list when the screen opens and with no
	/// delay when it closes, so the two groups stagger in opposite order each way.
	/// </summary>
	public List<GameObject> OptionsItemsToMoveDelay;
	public List<GameObject> CreditsItemsToMove;
	public List<GameObject> LevelSelectItemsToMove;
	public List<GameObject> LevelSelectItemsToMoveDelay;
	public List<GameObject> ManifestItemsToMove;
	public List<GameObject> InGamePauseItemsToMove;
    public List<GameObject> InGameSuccessItemsToMove;
    public List<GameObject> InGameFailureItemsToMove;
    public List<GameObject> TutorialItemsToMove;
	public List<GameObject> MainMenuBackgroundToMove;
    public List<GameObject> CutsceneItemsToMove;
    public List<GameObject> CongratsItemsToMove;

    /// <summary>
    /// Set in Start and returned by getInstance; it stays null until Start has run, and the last
    /// instance to start replaces any earlier one.
    /// </summary>
    static GUITransitionManager instance;
	
	/// <summary>
	/// When true, each tween touched here takes its duration from Duration, multiplied by the
	/// current page for the level-page strip; when false, the durations set on each tween are left
	/// as they are.
	/// </summary>
	public bool OverrideDuration = true;
	public float Duration = 0.2f;
	/// <summary>
	/// Seconds a second group waits before it moves, so it starts after the first group.
	/// </summary>
	public float Delay = 0.1f;

	/// <summary>
	/// Cached gameObject, used as eventReceiver so the finish callbacks come back to this
	/// component's methods.
	/// </summary>
	GameObject go;
	
	// Options
	bool isFirstOptions = true;
	
	// Level Select
	bool isFirstLevelSelect = true;
	
	// Manifest
	bool isFirstManifestSelect = true;
	
	// In Game Success
	bool isFirstInGameSuccess = true;
	
	// In Game Failure
	bool isFirstInGameFailure = true;
	
	// Determine if we're going to hide the credits for separate animations
	bool hideCreditsAfterAnimation;
	bool hidingCreditsByCreditsButton = true;
	
	/// <summary>
	/// Fetched once in Start; their GUILevelButton states are refreshed whenever level select is
	/// entered or returned to.
	/// </summary>
	List<GameObject> levelButtons;
	
	/// <summary>
	/// Logs a warning for each unassigned reference without stopping, then fetches the level
	/// buttons and sets the opening state.
	/// </summary>
	void Start()
	{
		instance = this;
		go = gameObject;
		
		if(!LevelButtonLoader)
			Debug.LogWarning("Level Button Loader has not been assigned to");
		
		if(!BackgroundPanel)
			Debug.LogWarning("Background Panel has not been assigned to");
		if(!MainMenuPanel)
			Debug.LogWarning("Main Menu Panel has not been assigned to");
		if(!OptionsPanel)
			Debug.LogWarning("Options Panel has not been assigned to");
		if(!CreditsPanel)
			Debug.LogWarning("Credits Panel has not been assigned to");
		if(!LevelSelectPanel)
			Debug.LogWarning("Level Select Panel has not been assigned to");
		if(!ManifestPanel)
			Debug.LogWarning("Manifest Panel has not been assigned to");
		if(!PausePanel)
			Debug.LogWarning("Pause Panel has not been assigned to");
		if(!InGamePanel)
			Debug.LogWarning("In Game Panel has not been assigned to");
		if(!InGameSuccessPanel)
			Debug.LogWarning("In Game Success Panel has not been assigned to");
		if(!InGameFailurePanel)
			Debug.LogWarning("In Game Failure Panel has not been assigned to");
        if(!TutorialPanel)
            Debug.LogWarning("Tutorial Panel has not been assigned to");
        if(!MainMenuBackground)
            Debug.LogWarning("Main Menu Background has not been assigned to");
        if(!CutscenePanel)
            Debug.LogWarning("Cutscene Panel has not been assigned to");
        if(!CongratsPanel)
            Debug.LogWarning("Congrats Panel has not been assigned to");
		
		// Throws if LevelButtonLoader is unassigned, since the warning above does not stop Start.
		levelButtons = LevelButtonLoader.GetLevelButtons();
		
		// Opening state: background, main menu and its background are shown; every other panel
		// starts hidden so that its first transition is what activates it.
		NGUITools.SetActive(BackgroundPanel, true);
		
		NGUITools.SetActive(MainMenuPanel, true);
		NGUITools.SetActive(OptionsPanel, false);
		NGUITools.SetActive(CreditsPanel, false);
		NGUITools.SetActive(LevelSelectPanel, false);
		
		NGUITools.SetActive(ManifestPanel, false);
		NGUITools.SetActive(PausePanel, false);
		
		NGUITools.SetActive(InGamePanel, false);
		NGUITools.SetActive(InGameSuccessPanel, false);
		NGUITools.SetActive(InGameFailurePanel, false);
        NGUITools.SetActive(TutorialPanel, false);
        NGUITools.SetActive(MainMenuBackground, true);
        NGUITools.SetActive(CutscenePanel, false);
        NGUITools.SetActive(CongratsPanel, false);
	}
	
	public static GUITransitionManager getInstance()
	{
		return instance;
	}
	
	#region Animation Handling
	
	#region Main Menu In/Out
	
	/// <summary>
	/// Plays the main menu items and their background forward, toward each tween's to position, and
	/// chains OnMainMenuOptionsAnimation1Finish.
	/// </summary>
	public void OnMainMenuOptionsClick()
	{
		TweenPosition tween = null;
		
		for(int i = 0; i < MainMenuItemsToMove.Count; i++)
		{
			tween = MainMenuItemsToMove[i].GetComponent<TweenPosition>();
			// Clearing receiver and callback first keeps a callback left from an earlier
			// transition from firing when this run ends.
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(true);
		}
		// This loop runs last, so the callback lands on the last background tween and
		// MainMenuBackgroundToMove must be non-empty.
		for(int i = 0; i < MainMenuBackgroundToMove.Count; i++)
		{
			tween = MainMenuBackgroundToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(true);
		}
		
		// Set after the loops so only one handler is chained for the stage. The callback is a
		// method name, so it must match the target method exactly, spelling included.
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnMainMenuOptionsAnimation1Finish";
	}
	
	/// <summary>
	/// Second stage of opening Options: hides the main menu, shows the Options panel and slides
	/// both Options groups in, chaining OnMainMenuOptionsAnimation2Finish on the delayed group.
	/// </summary>
	public void OnMainMenuOptionsAnimation1Finish()
	{
		NGUITools.SetActive(MainMenuPanel, false);
        NGUITools.SetActive(MainMenuBackground, false);
		NGUITools.SetActive(OptionsPanel, true);
		
		TweenPosition tween = null;
		TweenPosition tweenDelay = null;
		
		for(int i = 0; i < OptionsItemsToMove.Count; i++)
		{
			tween = OptionsItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			// Reset to zero explicitly because the close path gives this group a Delay.
			tween.delay = 0;
			
			// The first opening forces a reverse run that restarts at the to position and ends at
			// from, whatever state the tween starts in; later openings use Toggle to reverse the
			// direction the last close left.
			if(isFirstOptions)
			{
				tween.Play(false);
				tween.Reset();
				tween.Play(false);
			}
			else
			{
				tween.Toggle();
			}
		}
		
		for(int i = 0; i < OptionsItemsToMoveDelay.Count; i++)
		{
			tweenDelay = OptionsItemsToMoveDelay[i].GetComponent<TweenPosition>();
			tweenDelay.eventReceiver = null;
			tweenDelay.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tweenDelay.duration = Duration;
			
			// Set each time because the close path zeroes this group's delay.
			tweenDelay.delay = Delay;
			
			if(isFirstOptions)
			{
				tweenDelay.Play(false);
				tweenDelay.Reset();
				tweenDelay.Play(false);
			}
			else
			{
				tweenDelay.Toggle();
			}
		}
		
		// Cleared only after both loops, so both groups take the first-time path on the first
		// opening.
		isFirstOptions = false;
		
		// With equal durations the delayed group finishes last, so its last tween carries the
		// callback; OptionsItemsToMoveDelay must be non-empty.
		tweenDelay.eventReceiver = go;
		tweenDelay.callWhenFinished = "OnMainMenuOptionsAnimation2Finish";
	}
	
	/// <summary>
	/// Final stage of the Options route: reports the finished transition to GameManager.
	/// </summary>
	public void OnMainMenuOptionsAnimation2Finish()
	{
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Closes Options in the reverse order of opening: the delayed group moves first with no delay,
	/// then the main group waits Delay and reverses, and its last tween chains
	/// OnOptionsBackAnimation1Finish.
	/// </summary>
	public void OnOptionsBackClick()
	{
		TweenPosition tween = null;
		TweenPosition tweenDelay = null;
		
		for(int i = 0; i < OptionsItemsToMoveDelay.Count; i++)
		{
			tweenDelay = OptionsItemsToMoveDelay[i].GetComponent<TweenPosition>();
			tweenDelay.eventReceiver = null;
			tweenDelay.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tweenDelay.duration = Duration;
			
			// Zeroed here because the open path gives this group Delay.
			tweenDelay.delay = 0;

			// Play(true), Reset, Play(true) restarts these from "from", whatever direction they
			// last ran.
			tweenDelay.Play(true);
			tweenDelay.Reset();
			tweenDelay.Play(true);
		}
		
		for(int i = 0; i < OptionsItemsToMove.Count; i++)
		{
			tween = OptionsItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			// This group moved first on opening, so on closing it waits for the other group.
			tween.delay = Delay;
			
			// Reverses the direction the opening run left, sending these items back toward their
			// to positions.
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnOptionsBackAnimation1Finish";
	}
	
	/// <summary>
	/// Restores the main menu and its background, hides Options and plays the main menu tweens in
	/// reverse, back to from, after the click handler sent them to to. Chains
	/// OnOptionsBackAnimation2Finish.
	/// </summary>
	public void OnOptionsBackAnimation1Finish()
	{
		NGUITools.SetActive(MainMenuPanel, true);
        NGUITools.SetActive(MainMenuBackground, true);
        NGUITools.SetActive(OptionsPanel, false);
		
		TweenPosition tween = null;
		for(int i = 0; i < MainMenuItemsToMove.Count; i++)
		{
			tween = MainMenuItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(false);
		}
		for(int i = 0; i < MainMenuBackgroundToMove.Count; i++)
		{
			tween = MainMenuBackgroundToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(false);
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnOptionsBackAnimation2Finish";
	}
	
	public void OnOptionsBackAnimation2Finish()
	{
		GameManager.getInstance().animation1FinishCallback();
	}
	
	// Level Selection
	public void OnMainMenuLevelSelectClick()
	{
		TweenPosition tween = null;
		for(int i = 0; i < MainMenuItemsToMove.Count; i++)
		{
			tween = MainMenuItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(true);
		}
		for(int i = 0; i < MainMenuBackgroundToMove.Count; i++)
		{
			tween = MainMenuBackgroundToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(true);
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnMainMenuLevelSelectAnimation1Finish";
	}
	
	/// <summary>
	/// Shows level select, refreshes every level button's states, then slides in the title group
	/// and the page strip, chaining OnMainMenuLevelSelectAnimation2Finish on the strip.
	/// </summary>
	public void OnMainMenuLevelSelectAnimation1Finish()
	{
		NGUITools.SetActive(MainMenuPanel, false);
        NGUITools.SetActive(MainMenuBackground, false);
        NGUITools.SetActive(LevelSelectPanel, true);
		
		GUILevelButton levelButton;
		foreach(GameObject ob in levelButtons)
		{
			levelButton = ob.GetComponent<GUILevelButton>();
			levelButton.SetActiveStates();
			
		}
		
		TweenPosition tween = null;
		TweenPosition tweenDelay = null;
		
		for(int i = 0; i < LevelSelectItemsToMove.Count; i++)
		{
			tween = LevelSelectItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = 0;
			
			// First-time branch as in Options; isFirstLevelSelect is also cleared by the page
			// buttons and the return-from-level path.
			if(isFirstLevelSelect)
			{
				tween.Play(false);
				tween.Reset();
				tween.Play(false);
			}
			else
			{
				tween.Toggle();
			}
		}
		
		for(int i = 0; i < LevelSelectItemsToMoveDelay.Count; i++)
		{
			tweenDelay = LevelSelectItemsToMoveDelay[i].GetComponent<TweenPosition>();
			tweenDelay.eventReceiver = null;
			tweenDelay.callWhenFinished = string.Empty;
			
			// The strip travels farther on later pages, so its duration scales with the page: with
			// Duration 0.2 and page 3 it runs for 0.6 seconds.
			if(OverrideDuration)
				tweenDelay.duration = Duration * GUILevelButtonLoader.getInstance().GetCurrentPage();
			
			tweenDelay.delay = Delay;
			
			// The strip enters from x 1920 and stops at (page - 1) * -1920, so page 1 ends at 0
			// and page 3 at -3840. Both ends are rewritten on every entry because they depend on
			// the current page.
			tweenDelay.from = new Vector3(1920, tweenDelay.transform.localPosition.y, tweenDelay.transform.localPosition.z);
			tweenDelay.to = new Vector3((GUILevelButtonLoader.getInstance().GetCurrentPage() - 1)  * -1920, tweenDelay.transform.localPosition.y, tweenDelay.transform.localPosition.z);
			tweenDelay.Reset();
			
			tweenDelay.Play(true);
		}
		
		isFirstLevelSelect = false;
		
		tweenDelay.eventReceiver = go;
		tweenDelay.callWhenFinished = "OnMainMenuLevelSelectAnimation2Finish";
	}
	
	public void OnMainMenuLevelSelectAnimation2Finish()
	{
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Closes level select: the strip slides from its live position back to x 1920 over Duration *
	/// page, and the title group waits Delay * page before reversing. On page 2 with the defaults,
	/// that is 0.4 s for the strip and a 0.2 s wait.
	/// </summary>
	public void OnLevelSelectBackClick()
	{
		TweenPosition tween = null;
		TweenPosition tweenDelay = null;
		
		for(int i = 0; i < LevelSelectItemsToMoveDelay.Count; i++)
		{
			tweenDelay = LevelSelectItemsToMoveDelay[i].GetComponent<TweenPosition>();
			tweenDelay.eventReceiver = null;
			tweenDelay.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tweenDelay.duration = Duration * GUILevelButtonLoader.getInstance().GetCurrentPage();

			tweenDelay.delay = 0;
			
			// from is read from the live position so the strip leaves from whichever page is
			// showing, e.g. from -1920 to 1920 on page 2.
			tweenDelay.from = new Vector3(tweenDelay.transform.localPosition.x, tweenDelay.transform.localPosition.y, tweenDelay.transform.localPosition.z);
			tweenDelay.to = new Vector3(1920, tweenDelay.transform.localPosition.y, tweenDelay.transform.localPosition.z);
			tweenDelay.Reset();
			
			tweenDelay.Play(true);
		}
		
		for(int i = 0; i < LevelSelectItemsToMove.Count; i++)
		{
			tween = LevelSelectItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = Delay * GUILevelButtonLoader.getInstance().GetCurrentPage();
			
			tween.Toggle();
		}
		
		// Chained on the last title tween, so LevelSelectItemsToMove must be non-empty.
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelSelectBackAnimation1Finish";
	}
	
	/// <summary>
	/// Shows the main menu and its background, hides level select, then plays the main menu tweens
	/// in reverse, as OnOptionsBackAnimation1Finish does. The credits close path also reuses this
	/// method.
	/// </summary>
	public void OnLevelSelectBackAnimation1Finish()
	{
		NGUITools.SetActive(MainMenuPanel, true);
        NGUITools.SetActive(MainMenuBackground, true);
        NGUITools.SetActive(LevelSelectPanel, false);
		
		TweenPosition tween = null;
		for(int i = 0; i < MainMenuItemsToMove.Count; i++)
		{
			tween = MainMenuItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(false);
		}
		for(int i = 0; i < MainMenuBackgroundToMove.Count; i++)
		{
			tween = MainMenuBackgroundToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(false);
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelSelectBackAnimation2Finish";
	}
	
	public void OnLevelSelectBackAnimation2Finish()
	{
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Shifts the strip one page, 1920 units, left from its live position, for example from 0 to
	/// -1920. The finish message goes to the level button loader's GoForwardPageFinish rather than
	/// to this component.
	/// </summary>
	public void OnLevelSelectPageForward()
	{
		TweenPosition tweenDelay = null;
		
		for(int i = 0; i < LevelSelectItemsToMoveDelay.Count; i++)
		{
			tweenDelay = LevelSelectItemsToMoveDelay[i].GetComponent<TweenPosition>();
			tweenDelay.eventReceiver = null;
			tweenDelay.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tweenDelay.duration = Duration;
			
			tweenDelay.delay = 0;
			
			// Both ends are rewritten on each call so pages can be stepped one after another from
			// wherever the strip stopped.
			tweenDelay.from = tweenDelay.transform.localPosition;
			tweenDelay.to = new Vector3(
				tweenDelay.transform.localPosition.x - 1920, 
				tweenDelay.transform.localPosition.y, 
				tweenDelay.transform.localPosition.z);
			
			tweenDelay.Reset();
			
			tweenDelay.Play(true);
		}
		
		isFirstLevelSelect = false;
		
		tweenDelay.eventReceiver = GUILevelButtonLoader.getInstance().gameObject;
		tweenDelay.callWhenFinished = "GoForwardPageFinish";
	}
	
	/// <summary>
	/// Mirror of OnLevelSelectPageForward: shifts the strip 1920 units right, for example from
	/// -3840 to -1920, and reports to the loader's GoBackwardPageFinish.
	/// </summary>
	public void OnLevelSelectPageBackwards()
	{
		TweenPosition tweenDelay = null;
		
		for(int i = 0; i < LevelSelectItemsToMoveDelay.Count; i++)
		{
			tweenDelay = LevelSelectItemsToMoveDelay[i].GetComponent<TweenPosition>();
			tweenDelay.eventReceiver = null;
			tweenDelay.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tweenDelay.duration = Duration;
			
			tweenDelay.delay = 0;
			
			tweenDelay.from = tweenDelay.transform.localPosition;
			tweenDelay.to = new Vector3(
				tweenDelay.transform.localPosition.x + 1920, 
				tweenDelay.transform.localPosition.y, 
				tweenDelay.transform.localPosition.z);
			
			tweenDelay.Reset();
			
			tweenDelay.Play(true);
		}
		
		isFirstLevelSelect = false;
		
		tweenDelay.eventReceiver = GUILevelButtonLoader.getInstance().gameObject;
		tweenDelay.callWhenFinished = "GoBackwardPageFinish";
	}
	
	// Credits
	public void OnMainMenuCreditsClick()
	{
		TweenPosition tween = null;
		for(int i = 0; i < MainMenuItemsToMove.Count; i++)
		{
			tween = MainMenuItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(true);
		}
		for(int i = 0; i < MainMenuBackgroundToMove.Count; i++)
		{
			tween = MainMenuBackgroundToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Play(true);
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnMainMenuCreditsAnimation1Finish";
	}
	
	/// <summary>
	/// Hides the main menu and shows credits. The credits items have no first-time branch; each
	/// Toggle reverses whatever direction the last credits transition left, including the one
	/// started from the congratulations screen.
	/// </summary>
	public void OnMainMenuCreditsAnimation1Finish()
	{
		NGUITools.SetActive(MainMenuPanel, false);
        NGUITools.SetActive(MainMenuBackground, false);
        NGUITools.SetActive(CreditsPanel, true);
		
		TweenPosition tween = null;
		for(int i = 0; i < CreditsItemsToMove.Count; i++)
		{
			tween = CreditsItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = 0;
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnMainMenuCreditsAnimation2Finish";
	}
	
	public void OnMainMenuCreditsAnimation2Finish()
	{
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Reverses the credits items with no delay and chains OnCreditsBackAnimation1Finish.
	/// </summary>
	public void OnCreditsBackClick()
	{
		TweenPosition tween = null;
		
		for(int i = 0; i < CreditsItemsToMove.Count; i++)
		{
			tween = CreditsItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = 0;
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnCreditsBackAnimation1Finish";
	}
	
	/// <summary>
	/// Shows the main menu again, then reuses OnLevelSelectBackAnimation1Finish to play the main
	/// menu in and report through OnLevelSelectBackAnimation2Finish.
	/// </summary>
	public void OnCreditsBackAnimation1Finish()
	{
		NGUITools.SetActive(CreditsPanel, false);
        NGUITools.SetActive(MainMenuPanel, true);
        NGUITools.SetActive(MainMenuBackground, true);
		
        OnLevelSelectBackAnimation1Finish();
	}
	
	// Level Clicked
	
	public void OnLevelSelectLevelClickPart1()
	{
		TweenPosition tween = null;
		TweenPosition tweenDelay = null;
		
		for(int i = 0; i < LevelSelectItemsToMoveDelay.Count; i++)
		{
			tweenDelay = LevelSelectItemsToMoveDelay[i].GetComponent<TweenPosition>();
			tweenDelay.eventReceiver = null;
			tweenDelay.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tweenDelay.duration = Duration * GUILevelButtonLoader.getInstance().GetCurrentPage();
			
			tweenDelay.delay = 0;
			
			// The strip leaves from its live position and ends at x 1920, taking Duration * page,
			// e.g. 0.6 s from -3840 on page 3.
			tweenDelay.from = new Vector3(tweenDelay.transform.localPosition.x, tweenDelay.transform.localPosition.y, tweenDelay.transform.localPosition.z);
			tweenDelay.to = new Vector3(1920, tweenDelay.transform.localPosition.y, tweenDelay.transform.localPosition.z);
			tweenDelay.Reset();
			
			tweenDelay.Play(true);
		}
		for(int i = 0; i < LevelSelectItemsToMove.Count; i++)
		{
			tween = LevelSelectItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = Delay * GUILevelButtonLoader.getInstance().GetCurrentPage();
			
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelSelectLevelAnimation1Finish";
	}
	
	/// <summary>
	/// Both level select and the background panel are hidden here, so
	/// OnReturnToLevelSelectAnimation1Finish reactivates both.
	/// </summary>
	public void OnLevelSelectLevelAnimation1Finish()
	{
		NGUITools.SetActive(LevelSelectPanel, false);
		NGUITools.SetActive(BackgroundPanel, false);
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Separate entry point that shows the manifest and pause panels and slides the manifest items
	/// in, reporting through animation2FinishCallback. It takes no callback from Part1.
	/// </summary>
	public void OnLevelSelectLevelClickPart2()
	{
		NGUITools.SetActive(ManifestPanel, true);
		NGUITools.SetActive(PausePanel, true);
		
		TweenPosition tween = null;
		
		for(int i = 0; i < ManifestItemsToMove.Count; i++)
		{
			tween = ManifestItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			// First-time branch as in Options: a forced reverse run from to back to from.
			if(isFirstManifestSelect)
			{
				tween.Play(false);
				tween.Reset();
				tween.Play(false);
			}
			else
			{
				tween.Toggle();
			}
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelSelectLevelAnimation2Finish";
	}
	
	public void OnLevelSelectLevelAnimation2Finish()
	{
		GameManager.getInstance().animation2FinishCallback();
	}

	/// <summary>
	/// Slides the manifest items away after Delay. OnLevelManifestAnimation1Finish then swaps the
	/// manifest panel for the in-game panel.
	/// </summary>
	public void OnLevelManifestClick()
	{
		TweenPosition tween = null;
		for(int i = 0; i < ManifestItemsToMove.Count; i++)
		{
			tween = ManifestItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = Delay;
			
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelManifestAnimation1Finish";
	}
	
	public void OnLevelManifestAnimation1Finish()
	{
		NGUITools.SetActive(InGamePanel, true);
		NGUITools.SetActive(ManifestPanel, false);
		GameManager.getInstance().animation1FinishCallback();
	}
	
	// Shortcut between in-game level select screen and reg level select screen
	public void OnManifestPauseLevelSelectClick()
	{
		TweenPosition tween = null;
		for(int i = 0; i < ManifestItemsToMove.Count; i++)
		{
			tween = ManifestItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.Toggle();
		}
		for(int i = 0; i < InGamePauseItemsToMove.Count; i++)
		{
			tween = InGamePauseItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = Delay;
			
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelPauseLevelSelectAnimation1Finish";
	}
	
	// InGame
	
	public void OnLevelPauseClick()
	{
		TweenPosition tween = null;
		for(int i = 0; i < InGamePauseItemsToMove.Count; i++)
		{
			tween = InGamePauseItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = Delay;
			
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelPauseAnimation1Finish";
	}
	
	public void OnLevelPauseAnimation1Finish()
	{
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Toggles the pause items; once they finish, the in-game panel is hidden.
	/// </summary>
	public void OnLevelPauseRestartClickPart1()
	{
		TweenPosition tween = null;
		for(int i = 0; i < InGamePauseItemsToMove.Count; i++)
		{
			tween = InGamePauseItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = Delay;
			
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelPauseRestartAnimation1Finish";
	}

	public void OnLevelPauseRestartAnimation1Finish()
	{
		// Only the in-game panel is hidden here; Part2 reactivates the manifest and pause panels.
		NGUITools.SetActive(InGamePanel, false);
		GameManager.getInstance().animation1FinishCallback();
		
	}
	
	/// <summary>
	/// Shows the manifest and pause panels and toggles the manifest items after Delay, reporting
	/// through animation2FinishCallback.
	/// </summary>
	public void OnLevelPauseRestartClickPart2()
	{
		NGUITools.SetActive(ManifestPanel, true);
		NGUITools.SetActive(PausePanel, true);
		
		TweenPosition tween = null;
		
		for(int i = 0; i < ManifestItemsToMove.Count; i++)
		{
			tween = ManifestItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = Delay;
			
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelPauseRestartAnimation2Finish";
	}

	public void OnLevelPauseRestartAnimation2Finish()
	{
		GameManager.getInstance().animation2FinishCallback();
	}
	
	/// <summary>
	/// Toggles the pause items; the finish handler then hides the in-game, manifest and pause
	/// panels before reporting to GameManager.
	/// </summary>
	public void OnLevelPauseLevelSelectClick()
	{
		TweenPosition tween = null;
		for(int i = 0; i < InGamePauseItemsToMove.Count; i++)
		{
			tween = InGamePauseItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = Delay;
			
			tween.Toggle();
		}

		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelPauseLevelSelectAnimation1Finish";
	}
	
	public void OnLevelPauseLevelSelectAnimation1Finish()
	{
		NGUITools.SetActive(InGamePanel, false);
		NGUITools.SetActive(ManifestPanel, false);
		NGUITools.SetActive(PausePanel, false);
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Swaps the in-game and pause panels for the success panel, resets the bells on it with
	/// SetAllBells(0) and slides the success items in with a first-time branch.
	/// </summary>
	public void OnLevelSuccess()
	{
		NGUITools.SetActive(InGamePanel, false);
		NGUITools.SetActive(PausePanel, false);
		NGUITools.SetActive(InGameSuccessPanel, true);
		
		// Called after the panel is activated because GetComponentInChildren without arguments
		// skips inactive objects; the panel must contain a GUIShowEndBells or this call throws.
		InGameSuccessPanel.GetComponentInChildren<GUIShowEndBells>().SetAllBells(0);
		
		TweenPosition tween = null;
		
		for(int i = 0; i < InGameSuccessItemsToMove.Count; i++)
		{
			tween = InGameSuccessItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = 0;
			
			if(isFirstInGameSuccess)
			{
				tween.Play(false);
				tween.Reset();
				tween.Play(false);
			}
			else
			{
				tween.Toggle();
			}
		}
		
		isFirstInGameSuccess = false;
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelSuccessAnimation1Finish";
	}
	
	public void OnLevelSuccessAnimation1Finish()
	{
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Failure counterpart of OnLevelSuccess, without the bell reset.
	/// </summary>
	public void OnLevelFailure()
	{
		NGUITools.SetActive(InGamePanel, false);
		NGUITools.SetActive(PausePanel, false);
		NGUITools.SetActive(InGameFailurePanel, true);
		
		TweenPosition tween = null;
		
		for(int i = 0; i < InGameFailureItemsToMove.Count; i++)
		{
			tween = InGameFailureItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = 0;
			
			if(isFirstInGameFailure)
			{
				tween.Play(false);
				tween.Reset();
				tween.Play(false);
			}
			else
			{
				tween.Toggle();
			}
		}
		
		isFirstInGameFailure = false;
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelFailureAnimation1Finish";
	}
	
	public void OnLevelFailureAnimation1Finish()
	{
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Toggles the success items away and chains the shared return handler.
	/// </summary>
	public void OnLevelSuccessReturnToLevelSelectClick()
	{
		TweenPosition tween = null;
		
		for(int i = 0; i < InGameSuccessItemsToMove.Count; i++)
		{
			tween = InGameSuccessItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = 0;
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelSuccessReturnToLevelSelectAimation1Finish";
	}
	
	/// <summary>
	/// Uses the success handler's name on purpose: that handler hides both result panels, so one
	/// method serves either result.
	/// </summary>
	public void OnLevelFailureReturnToLevelSelectClick()
	{
		TweenPosition tween = null;
		
		for(int i = 0; i < InGameFailureItemsToMove.Count; i++)
		{
			tween = InGameFailureItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = 0;
			tween.Toggle();
		}
		
		tween.eventReceiver = go;
		tween.callWhenFinished = "OnLevelSuccessReturnToLevelSelectAimation1Finish";
	}
	
	/// <summary>
	/// Hides the result, in-game and manifest panels and refreshes the level buttons, but does not
	/// show level select; OnReturnToLevelSelectAnimation1Finish is the method that shows it.
	/// </summary>
	public void OnLevelSuccessReturnToLevelSelectAimation1Finish()
	{
		NGUITools.SetActive(InGameSuccessPanel, false);
		NGUITools.SetActive(InGameFailurePanel, false);
		NGUITools.SetActive(InGamePanel, false);
		NGUITools.SetActive(ManifestPanel, false);
		
		GUILevelButton levelButton;
		foreach(GameObject ob in levelButtons)
		{
			levelButton = ob.GetComponent<GUILevelButton>();
			levelButton.SetActiveStates();
			
		}
		
		GameManager.getInstance().animation1FinishCallback();
	}
	
	/// <summary>
	/// Re-enters level select after a level: reactivates it and the background panel, refreshes the
	/// buttons, and plays the same entry as OnMainMenuLevelSelectAnimation1Finish, ending in
	/// OnReturnToLevelSelectAnimation2Finish.
	/// </summary>
	public void OnReturnToLevelSelectAnimation1Finish()
	{
		NGUITools.SetActive(LevelSelectPanel, true);
		NGUITools.SetActive(BackgroundPanel, true);
		
		GUILevelButton levelButton;
		foreach(GameObject ob in levelButtons)
		{
			levelButton = ob.GetComponent<GUILevelButton>();
			levelButton.SetActiveStates();
		}
		
		TweenPosition tween = null;
		TweenPosition tweenDelay = null;
		
		for(int i = 0; i < LevelSelectItemsToMove.Count; i++)
		{
			tween = LevelSelectItemsToMove[i].GetComponent<TweenPosition>();
			tween.eventReceiver = null;
			tween.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tween.duration = Duration;
			
			tween.delay = 0;
			
			if(isFirstLevelSelect)
			{
				tween.Play(false);
				tween.Reset();
				tween.Play(false);
			}
			else
			{
				tween.Toggle();
			}
		}
		
		for(int i = 0; i < LevelSelectItemsToMoveDelay.Count; i++)
		{
			tweenDelay = LevelSelectItemsToMoveDelay[i].GetComponent<TweenPosition>();
			tweenDelay.eventReceiver = null;
			tweenDelay.callWhenFinished = string.Empty;
			
			if(OverrideDuration)
				tweenDelay.duration = Duration * GUILevelButtonLoader.getInstance().GetCurrentPage();
			
			tweenDelay.delay = Delay;
			
			// Same page arithmetic as the main menu entry: from x 1920 to (page - 1) * -1920.
			tweenDelay.from = new Vector3(1920, tweenDelay.transform.localPosition.y, tweenDelay.transform.localPosition.z);
			tweenDelay.to = new Vector3((GUILevelButtonLoader.getInstance().GetCurrentPage() - 1)  * -1920, tweenDelay.transform.localPosition.y, tweenDelay.transform.localPosition.z);
			tweenDelay.Reset();
			
			tweenDelay.Play(true);
		}
		
		isFirstLevelSelect = false;
		
		tweenDelay.eventReceiver = go;
		tweenDelay.callWhenFinished = "OnReturnToLevelSelectAnimation2Finish";
	}
	
	public void OnReturnToLevelSelectAnimation2Finish()
	{
		GameManager.getInstance().animation1FinishCallback();
	}

    // Cutscene

    public void OnCutSceneShow()
    {
        // The panel is activated before its items move. Showing reports through
        // animation2FinishCallback, while hiding reports through animation1FinishCallback.
        NGUITools.SetActive(CutscenePanel, true);

        TweenPosition tween = null;

        for(int i = 0; i < CutsceneItemsToMove.Count; i++)
        {
            tween = CutsceneItemsToMove[i].GetComponent<TweenPosition>();
            tween.eventReceiver = null;
            tween.callWhenFinished = string.Empty;

            if(OverrideDuration)
                tween.duration = Duration;

            tween.delay = 0;

            tween.Toggle();
        }

        tween.eventReceiver = go;
        tween.callWhenFinished = "OnCutSceneShowAnimation1Finish";
    }

    public void OnCutSceneShowAnimation1Finish()
    {
        GameManager.getInstance().animation2FinishCallback();
    }

    /// <summary>
    /// Toggles the same items back; the panel is hidden only after they finish.
    /// </summary>
    public void OnCutSceneHide()
    {
        TweenPosition tween = null;

        for(int i = 0; i < CutsceneItemsToMove.Count; i++)
        {
            tween = CutsceneItemsToMove[i].GetComponent<TweenPosition>();
            tween.eventReceiver = null;
            tween.callWhenFinished = string.Empty;

            if(OverrideDuration)
                tween.duration = Duration;

            tween.delay = 0;

            tween.Toggle();
        }

        tween.eventReceiver = go;
        tween.callWhenFinished = "OnCutSceneHideAnimation1Finish";
    }

    public void OnCutSceneHideAnimation1Finish()
    {
        NGUITools.SetActive(CutscenePanel, false);
        GameManager.getInstance().animation1FinishCallback();
    }

    // Tutorial

    public void OnTutorialShow()
    {
        // Only the first tutorial item is moved. Showing places it at x 1920 and reuses the Next
        // slide, so it ends at 0; the pause panel is hidden while the tutorial is open.
        NGUITools.SetActive(TutorialPanel, true);
        NGUITools.SetActive(PausePanel, false);
        TutorialItemsToMove[0].transform.localPosition = new Vector3(1920,0,0);
        OnTutorialNextClick();
    }
    /// <summary>
    /// Restores the pause panel and slides the tutorial one more page left, e.g. from -3840 to
    /// -5760 after Show and two Next clicks; TutorialPanel itself stays active.
    /// </summary>
    public void OnTutorialHide()
    {
        NGUITools.SetActive(PausePanel, true);
        OnTutorialNextClick();
    }

    /// <summary>
    /// Slides the first tutorial item 1920 units left from its live position. from and to are
    /// rewritten on every call so pages can be stepped one after another.
    /// </summary>
    public void OnTutorialNextClick()
    {
        TweenPosition tween = null;

        tween = TutorialItemsToMove[0].GetComponent<TweenPosition>();
        tween.eventReceiver = null;
        tween.callWhenFinished = string.Empty;

        if(OverrideDuration)
            tween.duration = Duration;

        tween.delay = 0;

        tween.from = TutorialItemsToMove[0].transform.localPosition;
        tween.to = new Vector3(
        	TutorialItemsToMove[0].transform.localPosition.x - 1920,
        	TutorialItemsToMove[0].transform.localPosition.y,
        	TutorialItemsToMove[0].transform.localPosition.z);

        tween.Reset();
        tween.Play(true);

        tween.eventReceiver = go;
        tween.callWhenFinished = "OnTutorialNextAnimation1Finish";
    }

    public void OnTutorialNextAnimation1Finish()
    {
        GameManager.getInstance().animation1FinishCallback();
    }

    /// <summary>
    /// Mirror of OnTutorialNextClick, 1920 units right: for example from -1920 back to 0.
    /// </summary>
    public void OnTutorialPreviousClick()
    {
        TweenPosition tween = null;

        tween = TutorialItemsToMove[0].GetComponent<TweenPosition>();
        tween.eventReceiver = null;
        tween.callWhenFinished = string.Empty;

        if(OverrideDuration)
            tween.duration = Duration;

        tween.delay = 0;

        tween.from = TutorialItemsToMove[0].transform.localPosition;
        tween.to = new Vector3(
        	TutorialItemsToMove[0].transform.localPosition.x + 1920,
        	TutorialItemsToMove[0].transform.localPosition.y,
        	TutorialItemsToMove[0].transform.localPosition.z);

        tween.Reset();
        tween.Play(true);

        tween.eventReceiver = go;
        tween.callWhenFinished = "OnTutorialPreviousAnimation1Finish";
    }

    public void OnTutorialPreviousAnimation1Finish()
    {
        GameManager.getInstance().animation1FinishCallback();
    }

    /// <summary>
    /// Toggles the success items away, then OnLevelSuccessNextToCongratsAimation1Finish shows the
    /// congratulations screen.
    /// </summary>
    public void OnLevelSuccessNextToCongratsClick()
    {
        TweenPosition tween = null;

        for(int i = 0; i < InGameSuccessItemsToMove.Count; i++)
        {
            tween = InGameSuccessItemsToMove[i].GetComponent<TweenPosition>();
            tween.eventReceiver = null;
            tween.callWhenFinished = string.Empty;

            if(OverrideDuration)
                tween.duration = Duration;

            tween.delay = 0;
            tween.Toggle();
        }

        tween.eventReceiver = go;
        tween.callWhenFinished = "OnLevelSuccessNextToCongratsAimation1Finish";
    }

    /// <summary>
    /// Hides the success and in-game panels, shows congratulations and toggles its items in. These
    /// items share their direction state with OnCongratsToCreditsClick, which toggles them back.
    /// </summary>
    public void OnLevelSuccessNextToCongratsAimation1Finish()
    {
        NGUITools.SetActive(InGameSuccessPanel, false);
        NGUITools.SetActive(InGamePanel, false);
        NGUITools.SetActive(CongratsPanel, true);

        TweenPosition tween = null;
        for(int i = 0; i < CongratsItemsToMove.Count; i ++)
        {
            tween = CongratsItemsToMove[i].GetComponent<TweenPosition>();
            tween.eventReceiver = null;
            tween.callWhenFinished = string.Empty;

            if(OverrideDuration)
                tween.duration = Duration;

            tween.delay = 0;

            tween.Toggle();
        }

        tween.eventReceiver = go;
        tween.callWhenFinished = "OnLevelSuccessNextToCongratsAimation2Finish";
    }

    public void OnLevelSuccessNextToCongratsAimation2Finish()
    {
        GameManager.getInstance().animation1FinishCallback();
    }

    /// <summary>
    /// Toggles the congratulations items away and chains the credits entry.
    /// </summary>
    public void OnCongratsToCreditsClick()
    {
        TweenPosition tween = null;
        for(int i = 0; i < CongratsItemsToMove.Count; i ++)
        {
            tween = CongratsItemsToMove[i].GetComponent<TweenPosition>();
            tween.eventReceiver = null;
            tween.callWhenFinished = string.Empty;

            if(OverrideDuration)
                tween.duration = Duration;

            tween.delay = 0;

            tween.Toggle();
        }

        tween.eventReceiver = go;
        tween.callWhenFinished = "OnCongratsToCreditsAimation1Finish";
    }

    /// <summary>
    /// Hides congratulations and shows credits with the same toggle as the main menu credits route,
    /// then reports to GameManager.
    /// </summary>
    public void OnCongratsToCreditsAimation1Finish()
    {
        NGUITools.SetActive(CongratsPanel, false);
        NGUITools.SetActive(CreditsPanel, true);

        TweenPosition tween = null;
        for(int i = 0; i < CreditsItemsToMove.Count; i++)
        {
            tween = CreditsItemsToMove[i].GetComponent<TweenPosition>();
            tween.eventReceiver = null;
            tween.callWhenFinished = string.Empty;

            if(OverrideDuration)
                tween.duration = Duration;

            tween.delay = 0;

            tween.Toggle();
        }

        tween.eventReceiver = go;
        tween.callWhenFinished = "OnCongratsToCreditsAimation2Finish";
    }

    public void OnCongratsToCreditsAimation2Finish()
    {
        GameManager.getInstance().animation1FinishCallback();
    }

	#endregion
	
	#endregion
}

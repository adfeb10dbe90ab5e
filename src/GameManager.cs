/*
 * Runs the whole game flow: a state machine of menu, cutscene, manifest, tutorial and in-game
 * states, plus the level run itself. changeState looks up a Transition on the current State and
 * runs its before and first steps at once. It stores the mid, second and after steps for
 * animation1FinishCallback and animation2FinishCallback, which commit the new state. During a run,
 * Update calls UpdateInGame to lerp the waves, camera, dock, finish marker and progress boat,
 * while two coroutines add score and raise the multiplier and the cargo trigger callbacks adjust
 * score and manifest buttons. When the progress boat reaches its end, FinishLevel removes the
 * remaining cargo for points, awards bells against a computed maximum score and saves the result,
 * with a full-screen overlay fading around each scene change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	//Variables for setting in editor
	public float ScrollSpeed = 30f;
	/// <summary>
	/// Seconds the dock takes to slide off screen. The camera pan in UpdateInGame takes twice this
	/// value, and once finishing starts the finish marker slides in over this value.
	/// </summary>
	public float DockScrollSpeed = 2f;
	/// <summary>
	/// When assigned, SetUp copies BoatFriction into both the static and the dynamic friction of
	/// this material before each run.
	/// </summary>
	public PhysicMaterial BoatPhysics;
	public float BoatFriction = 0.4f;
	/// <summary>
	/// Parent of the manifest cargo buttons; checkAbleToEmbark treats it as empty once it has no
	/// active children left.
	/// </summary>
	public GameObject ManifestGrid;
	public GameObject EmbarkButton;
	public GameObject PauseButton;
	public GameObject RestartButton;
	public UILabel ScoreLabel;
	public UILabel MultiplierLabel;
	/// <summary>
	/// Seconds between score ticks; each tick adds the current multiplier to the score.
	/// </summary>
	public float ScoreIncrementTimer = 1f;
	/// <summary>
	/// Seconds between multiplier steps. The multiplier climbs by one per step and never passes the
	/// number of objects in the boat; CalculateMaxScore uses both timers to predict the best
	/// possible score.
	/// </summary>
	public float MultiplierIncrementTimer = 2f;
	public GameObject ProgressBoat;
	public GUILevelButtonLoader LevelButtonLoader;
	public GameObject IngamePanel;
	public UILabel LevelSuccessHeading;
	public UILabel LevelFailHeading;
	public UILabel FinalScoreLabel;
	public GameObject LeaveEarlyButton;
	/// <summary>
	/// Minimum delay between removing two cargo pieces during the end-of-level tally in
	/// FinishLevel.
	/// </summary>
	public float CargoDisappearTime = 0.5f;
	/// <summary>
	/// Delay before each bell appears in ShowEndBells.
	/// </summary>
	public float BellShowTime = 0.5f;
	/// <summary>
	/// Fractions of the computed maximum score. A bell is awarded for each threshold the score
	/// strictly exceeds, so with these five values a score of zero earns no bell and only a score
	/// above the full maximum earns the fifth.
	/// </summary>
	public float[] BellThresholds = {0f, 0.2f, 0.4f, 0.7f, 1f};
	/// <summary>
	/// Full-screen overlay whose material alpha DoFading and Update animate.
	/// </summary>
	public GameObject FadeOut;
	/// <summary>
	/// Duration of one fade, in seconds of scaled time.
	/// </summary>
	public float FadeOutTime = 0.2f;
	/// <summary>
	/// Animation speed per cutscene; showCutscene reads it at index cutsceneNumber - 1.
	/// </summary>
	public float[] CutsceneSpeeds = {2f};
	/// <summary>
	/// During a run, a cargo lost off screen fails the level once InsideScreen reports fewer
	/// objects than this value plus one.
	/// </summary>
	public int cargoOnScreenRequiredToPass = 2;
	
	//Because C# static members are a pain in the ass, we need this to provide a singleton
	//to the static member instance
	[HideInInspector]
	public GameObject Waves;
	/// <summary>
	/// The scene objects below are hidden from the inspector. SetUp, UpdateInGame, StartMoving and
	/// StopMoving read them during a run, so they must be assigned before the player embarks.
	/// </summary>
	[HideInInspector]
	public GameObject Boat;
	[HideInInspector]
	public GameObject Dock;
	[HideInInspector]
	public GameObject Finish;
	[HideInInspector]
	public GameObject InsideScreenObject;
	[HideInInspector]
	public GameObject BackgroundWaves;
	[HideInInspector]
	public GameObject PsychicBalloon;
	/// <summary>
	/// Singleton reference, set in Awake and returned by getInstance; it is null before Awake runs.
	/// </summary>
	private static GameManager instance;
	
	/// <summary>
	/// The committed state. changeState looks transitions up on it, so createStates must set it (to
	/// MainMenu) before any change is requested.
	/// </summary>
	private State currentState;
	/// <summary>
	/// Target of the transition in progress, held until one of the animation callbacks commits it
	/// into currentState.
	/// </summary>
	private State nextState;
	/// <summary>
	/// Raised when a stored step fails, as loadLevel does without a level button. While it is set
	/// the remaining steps are skipped and the lock is released.
	/// </summary>
	private bool abortTransition;
	
	/// <summary>
	/// CameraGame renders the world and CameraUI the NGUI layer; both convert positions when score
	/// labels are placed.
	/// </summary>
	private GameObject CameraGame, CameraUI;
	
	//Move related variables
	private float scrollTime;
	/// <summary>
	/// Wave creator for the current level, fetched in SetUp. Update runs the in-game loop only once
	/// this is set.
	/// </summary>
	private WaveCreator wc;
	/// <summary>
	/// Lerp endpoints for the foreground and background waves, computed in SetUp. The background
	/// endpoint is half the foreground one, so that layer moves more slowly.
	/// </summary>
	private Vector3 startPoint, endPoint, startPointBackgroundWaves, endPointBackgroundWaves;
	/// <summary>
	/// Time the run started; every run lerp measures elapsed time from here.
	/// </summary>
	private float startTime;
	/// <summary>
	/// True while the boat is sailing. HasStarted and both score coroutines key off this flag.
	/// </summary>
	private bool startMoving = false;
	
	/// <summary>
	/// The dock's viewport x moves from its start value to the negative of that value.
	/// </summary>
	private exViewportPosition dockViewPort;
	private float dockStartPoint, dockEndPoint;
	
	/// <summary>
	/// The camera x pans from the start value toward the end value and back again once finishing
	/// begins.
	/// </summary>
	private float cameraXStartPoint, cameraXEndPoint;
	
	/// <summary>
	/// The finish marker's viewport x slides from its start to its mirror around 1 after finishing
	/// starts.
	/// </summary>
	private exViewportPosition finishViewPort;
	private float finishStartPoint, finishEndPoint;
	/// <summary>
	/// Set once the waves come within five percent of the level length of their end point. It
	/// reverses the camera pan and brings in the finish marker.
	/// </summary>
	private bool finishing = false;
	private float finishStartTime;
	
	//Score related variables
	private int score = 0;
	/// <summary>
	/// Current score multiplier. It resets on cargo loss and steps up in IncrementMultiplier.
	/// </summary>
	private int multiplier = 0;
	private bool levelLoaded = false;
	/// <summary>
	/// Local x range the progress boat icon crosses during a run; reaching the end point triggers
	/// FinishLevel.
	/// </summary>
	private float progressBoatStartPoint;
	private float progressBoatEndPoint;
	/// <summary>
	/// Level button the current level came from; restarts and cutscene-to-manifest transitions
	/// reload through it.
	/// </summary>
	private GameObject lastLevelButtonClicked;
	private int currentLevelNumber;
	/// <summary>
	/// Best achievable score for the run, from CalculateMaxScore; the bell thresholds scale from
	/// it.
	/// </summary>
	private float maxScore;
	/// <summary>
	/// Last button passed to SetPaused. Transitions that have no caller of their own pass it back
	/// to unpause.
	/// </summary>
	private GameObject pauseButton;
	private int numberOfBells = 0;
	/// <summary>
	/// Level buttons from the loader, indexed from zero while level numbers start at one.
	/// </summary>
	private List<GameObject> levelButtons;
	/// <summary>
	/// True during the end-of-level tally, while cargo is removed one piece at a time.
	/// </summary>
	private bool finishRemovingCargo = false;
	/// <summary>
	/// Time of the last removal in the tally; FinishLevel spaces removals from this value.
	/// </summary>
	private float lastCargoRemoveTime = 0;

	/// <summary>
	/// Instantiated cutscene prefab, alive between loadCutscene and finishCutscene.
	/// </summary>
	private GameObject cutscene;
	
	/// <summary>
	/// Renderer material of the overlay; a fade changes only its alpha.
	/// </summary>
	private Material fadeOutMaterial;
	private bool currentlyFading;
	private float fadeFrom;
	private float fadeTo;
	private float fadeStartTime;
	
	/// <summary>
	/// Set by StopEndBells to end the bell sequence and to cancel any fireworks still pending.
	/// </summary>
	private bool doEndBellStop;
	
	/// <summary>
	/// Set through SetRaining; the exit transitions stop the rain sound only when this is true.
	/// </summary>
	private bool isRaining = false;
	
	/// <summary>
	/// Transition lock. changeState clears it when it accepts a transition and it is set again when
	/// the new state commits, so requests made during an animation are ignored.
	/// </summary>
	private bool readyToChangeStatue = true;
	
	/// <summary>
	/// Decides whether the leave-early button is shown when a level loads. SetCanLeaveEarly turns
	/// it on and nothing in this class turns it off.
	/// </summary>
	private bool canLeaveEarly = false;
	
	/// <summary>
	/// True only while the exit prompt is open, so clicks on other alerts do not quit.
	/// </summary>
	private bool currentlyPrompting = false;
	
	/// <summary>
	/// Objects created during a level (point labels and anything registered through
	/// AddCreatedGameObject). DeleteGameObjects destroys them when a level is left or restarted.
	/// </summary>
	List<GameObject> activeGameObjects;

    /// <summary>
    /// Prefab names of the firework effects; SpawnEndFireworks picks one at random for each burst.
    /// </summary>
    private string[] fireworkExplosionEffects = {
        "Fireworks_Explosion_01",
        "Fireworks_Explosion_02",
        "Fireworks_Explosion_03",
        "Fireworks_Explosion_04"
    };
	
	/// <summary>
	/// Names of the states the game can be in. SetPauseButtonStates and SetRestartButtonStates
	/// store these values on buttons, which later pass them back to changeState.
	/// </summary>
	[System.Serializable]
	public enum StateName 
	{ 
		MainMenu, 
		Credits, 
		LevelSelect, 
		Manifest, 
		ManifestPause, 
		ManifestRestarting, 
		InGame, 
		InGamePause, 
		InGameSuccess, 
		InGameFailure, 
		Tutorial1, 
		Tutorial2, 
		Tutorial3, 
		Tutorial4, 
		Cutscene1, 
		Cutscene2, 
		Cutscene3, 
		Cutscene4, 
		Cutscene5,
		Cutscene6,
		Cutscene7,
		Options,
		Congrats
	};
	
	/// <summary>
	/// Plain steps take no argument and start GUI animations. Set-up steps receive the object that
	/// requested the change.
	/// </summary>
	private delegate void TransitionFunction();
	private delegate void TransitionSetUpFunction(GameObject caller);
	/// <summary>
	/// Pending steps of the transition in progress. changeState stores them, and the animation
	/// callbacks run and clear them.
	/// </summary>
	private TransitionSetUpFunction midTransitionFunction;
	private TransitionSetUpFunction afterTransitionFunction;
	private TransitionFunction secondTransitionFunction;
	
	/// <summary>
	/// A target state plus up to five optional steps. The constructor takes them as state, first,
	/// before, mid, second, after, which differs from the order they run: before and first run
	/// inside changeState, mid and second in animation1FinishCallback, and after in
	/// animation2FinishCallback once the state has committed. A transition with no second step
	/// commits at the end of animation1FinishCallback instead.
	/// </summary>
	private class Transition
	{
		public State transitionState;
		public TransitionFunction firstTransitionFunction, secondTransitionFunction;
		public TransitionSetUpFunction beforeTransitionFunction, midTransitionFunction, afterTransitionFunction;
		
		public Transition(State state, TransitionFunction firstTransition, TransitionSetUpFunction before, TransitionSetUpFunction mid, TransitionFunction secondTransition, TransitionSetUpFunction after)
		{
			this.transitionState = state;
			this.firstTransitionFunction = firstTransition;
			this.secondTransitionFunction = secondTransition;
			this.beforeTransitionFunction = before;
			this.midTransitionFunction = mid;
			this.afterTransitionFunction = after;
		}
	}
	
	/// <summary>
	/// A node of the flow. It holds one optional back transition, used by goBack, Escape and
	/// application pause, and a list of forward transitions; both are found by target name.
	/// </summary>
	private class State
	{
		public StateName name;
		private Transition backTransition;
		private List<Transition> forwardTransitions;
		
		public State(StateName stateName)
		{
			this.name = stateName;
			this.forwardTransitions = new List<Transition>();
		}
		
		public StateName getName()
		{
			return name;
		}
		
		public void setBackTransition(Transition transition)
		{
			this.backTransition = transition;
		}
		
		public Transition getBackTransition()
		{
			return backTransition;
		}
		
		public void addForwardTransition(Transition transition)
		{
			this.forwardTransitions.Add(transition);
		}
		
		public List<Transition> getForwardTransitions()
		{
			return forwardTransitions;
		}
		
		/// <summary>
		/// Checks the back transition first, then the forward list in insertion order, and returns
		/// the first one whose target has the given name. With no match it logs a warning and
		/// returns null, which changeState treats as no change.
		/// </summary>
		public Transition getTransitionByStateName(StateName stateName)
		{
			if (backTransition != null && backTransition.transitionState.getName() == stateName)
			{
				return backTransition;
			}
			foreach (Transition t in forwardTransitions)
			{
				if (t.transitionState.getName() == stateName)
				{
					return t;
				}
			}
			Debug.LogWarning("This state (" + name.ToString() + ") does not have a valid transition to: " + stateName.ToString());
			return null;
		}
	}
	
	//Intialization
	public void Awake()
	{
		//Used for the statics at the bottom, needed to make statics behave the way we want to
		instance = this;
		//Need to get the camera assigned in the editor so we can reference it
		this.CameraGame = Camera.mainCamera.gameObject;
		//Find and assign the NGUI camera without having to tie it to a specfic camera
		UICamera temp = FindObjectOfType(typeof(UICamera)) as UICamera;;
		// FindObjectOfType returns the first UICamera in the scene. With none, temp is null and
		// this line throws.
		this.CameraUI = temp.gameObject;
		
		// Created before any level runs so that AddCreatedGameObject always has a list to add to.
		activeGameObjects = new List<GameObject>();
		
		//Mainly for debugging, this just sanity checks to make sure the game was setup properly
		if (!this.ManifestGrid)
		{
			// The checks below only log. A missing reference still fails later where it is used,
			// as LevelButtonLoader and FadeOut do just below.
			Debug.LogWarning("Manifest Grid has not been assigned to");
		}
		if (!this.EmbarkButton)
		{
			Debug.LogWarning("Embark Button has not been assigned to");
		}
		if (!this.PauseButton)
		{
			Debug.LogWarning("Pause Button has not been assigned to");
		}
		if (!this.RestartButton)
		{
			Debug.LogWarning("Restart Button has not been assigned to");
		}
		if (!this.ScoreLabel)
		{
			Debug.LogWarning("Score Label has not been assigned to");
		}
		if (!this.MultiplierLabel)
		{
			Debug.LogWarning("Multiplier Label has not been assigned to");
		}
		if (!this.ProgressBoat)
		{
			Debug.LogWarning("Progress Boat has not been assigned to");
		}
		if (!this.LevelButtonLoader)
		{
			Debug.LogWarning("Level Button Loader has not been assigned to");
		}
		if (!this.IngamePanel)
		{
			Debug.LogWarning("In Game Panel has not been assigned to");
		}
		if (!this.FinalScoreLabel)
		{
			Debug.LogWarning("Final Score Label has not been assigned to");
		}
		if (!this.FadeOut)
		{
			Debug.LogWarning("Fade Out has not been assigned to");
		}
		if (!this.LevelSuccessHeading)
		{
			Debug.LogWarning("LevelSuccessHeading has not been assigned to");
		}
		if (!this.LevelFailHeading)
		{
			Debug.LogWarning("LevelFailHeading has not been assigned to");
		}
		if (!this.LeaveEarlyButton)
		{
			Debug.LogWarning("LeaveEarlyButton has not been assigned to");
		}
		
		// Cached once here; CalculateFinalBells indexes this list to update the level buttons.
		this.levelButtons = this.LevelButtonLoader.GetLevelButtons();
		
		fadeOutMaterial = FadeOut.renderer.material;
		// The overlay starts fully opaque and active, so the screen stays black until Start fades
		// in.
		fadeOutMaterial.color = new Color(fadeOutMaterial.color.r, fadeOutMaterial.color.g, fadeOutMaterial.color.b, 1f);
		FadeOut.SetActive(true);
		
		// Builds the state graph and makes MainMenu current. This must happen before Update or any
		// call to changeState.
		createStates();
		
		// Tags analytics with the main menu area; loadLevel later switches the area to the level.
		GA.SettingsGA.SetCustomArea("MainMenu");
	}
	
	/// <summary>
	/// Runs after every Awake, so the singletons it uses already exist. It places the menu dock and
	/// fades the overlay out of black.
	/// </summary>
	void Start()
	{
		this.LoadMainMenuGraphics();
		this.DoFading(true);
	}
	
	/// <summary>
	/// Subscribe and unsubscribe in pairs so that a disabled manager receives no alert callbacks.
	/// </summary>
	void OnEnable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
	}
	
	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
	}
	
	/// <summary>
	/// If the app is paused during the manifest or a run, the back transition of those states opens
	/// the pause menu. PauseButton is passed so that its icon is swapped.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			if (currentState.getName() == StateName.Manifest || currentState.getName() == StateName.InGame)
			{
				this.goBack(this.PauseButton);
			}
		}
	}
	
	//Called once per frame. Called ASAP when game seen.
	void Update ()
	{
		//If we have pressed start
		if (startMoving || finishRemovingCargo)
		{
			//Wait until the level is loaded
			if (wc)
			{
				// UpdateInGame runs while sailing and through the end tally, but only once SetUp
				// has fetched wc.
				UpdateInGame();
			}
		}
		
		if (currentlyFading)
		{
			// Alpha runs from fadeFrom to fadeTo over FadeOutTime. Mathf.Lerp clamps the fraction,
			// so the exact target is reached once the time is up. Time.time stops while
			// Time.timeScale is 0, which is why transitions unpause before they fade out.
			fadeOutMaterial.color = new Color(fadeOutMaterial.color.r, fadeOutMaterial.color.g, fadeOutMaterial.color.b, Mathf.Lerp(fadeFrom, fadeTo, (Time.time - fadeStartTime)/ this.FadeOutTime)); 
			
			// Completion compares against the clamped end values; for example, a fade in finishes
			// once alpha reaches 0.
			if ((fadeTo >= 1f && fadeOutMaterial.color.a >= 1f) || (fadeTo <= 0f && fadeOutMaterial.color.a <= 0f))
			{
				FadeComplete();
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (this.currentState.getName() == StateName.MainMenu)
			{
				// Marks the alert as the exit prompt; alertButtonClicked only quits while this is
				// set.
				this.currentlyPrompting = true;
				EtceteraAndroid.showAlert("Exit game", "Are you sure you want to exit Cargo Chaos?", "Yes", "No");
			}
			else if (this.currentState.getName() == StateName.Manifest || this.currentState.getName() == StateName.ManifestPause || this.currentState.getName() == StateName.InGame || this.currentState.getName() == StateName.InGamePause)
			{
				// In the manifest, the run and their paused forms, the back transition toggles
				// pause, so the pause button is passed for SetPaused to update its icon.
				this.goBack(this.PauseButton);
			}
			else
			{
				// Any other state uses its back transition with the manager as caller; states
				// without one ignore the key.
				this.goBack(this.gameObject);
			}
		}
	}
	
	//Generic static getter function
	public static GameManager getInstance()
	{
		return instance;
	}
	
	private void alertButtonClicked(string button)
	{
		// Quits only on the Yes button of the exit prompt; any button clears the prompt flag.
		if (this.currentlyPrompting && button == "Yes")
		{
			Application.Quit();
		}
		this.currentlyPrompting = false;
	}
	
	/// <summary>
	/// Ignored while another transition is in progress. Otherwise it locks, records the target,
	/// runs before(caller) and first() at once, and keeps the remaining steps for the animation
	/// callbacks. A target with no transition from the current state leaves the lock open and
	/// changes nothing.
	/// </summary>
	public void changeState(StateName stateName, GameObject caller)
	{
		//Change state
		if (this.readyToChangeStatue)
		{
			Transition p = currentState.getTransitionByStateName(stateName);
			if (p != null)
			{
				this.readyToChangeStatue = false;
				this.nextState = p.transitionState;
				// Each step is skipped once abortTransition is set, so a step that fails stops the
				// ones after it.
				if (p.beforeTransitionFunction != null && !abortTransition)
				{
					p.beforeTransitionFunction(caller);
				}
				if (p.firstTransitionFunction != null && !abortTransition)
				{
					p.firstTransitionFunction();
				}
				if (p.midTransitionFunction != null && !abortTransition)
				{
					// The wrapper ignores theCaller and forwards the caller captured here, so the
					// null that the callbacks pass never reaches the step itself.
					midTransitionFunction = delegate(GameObject theCaller) { p.midTransitionFunction(caller); };
				}
				if (p.secondTransitionFunction != null && !abortTransition)
				{	
					secondTransitionFunction = delegate() { p.secondTransitionFunction(); };
				}
				if (p.afterTransitionFunction != null && !abortTransition)
				{
					afterTransitionFunction = delegate(GameObject theCaller) { p.afterTransitionFunction(caller); };
				}
			}
		}
		// Handles an abort raised by a step run in this call or pending from earlier: it releases
		// the lock and drops the stored steps without committing nextState.
		if (abortTransition)
		{
			this.abortTransition = false;
			this.readyToChangeStatue = true;
			midTransitionFunction = null;
			afterTransitionFunction = null;
			secondTransitionFunction = null;
		}
	}
	
	//For level designer to add additional cargo
	public void spawnCargo(string name)
	{
		// Passes -1 for mass and both frictions and 1 point for failure and success on to
		// LevelGenerator.
		this.spawnCargo(name, -1, -1, -1, 1, 1);
	}
	
	public void spawnCargo(string name, float mass, float friction1, float friction2, int failPoints, int successPoints)
	{
		// Besides spawning the cargo, adds a manifest button for it.
		LevelGenerator.getInstance().SpawnCargo(name, mass, friction1, friction2, failPoints, successPoints);
		LevelGenerator.getInstance().AddCargoButton(name, -1, false);
	}
	
	//Just executes the back transition if it has one
	public void goBack(GameObject caller)
	{
		// Does nothing while a transition is in progress or when the state has no back transition;
		// otherwise it is a normal changeState to the back target.
		if (this.readyToChangeStatue)
		{
			Transition p = currentState.getBackTransition();
			if (p != null)
			{
				changeState(p.transitionState.getName(), caller);
			}
		}
	}
	
	/// <summary>
	/// Runs the stored mid step. It then either runs the second step, which leaves the transition
	/// waiting for animation2FinishCallback, or, if there is no second step or an abort was raised,
	/// commits nextState, clears the abort and releases the lock. Each step is cleared after it
	/// runs so that a repeated call does not run it twice.
	/// </summary>
	public void animation1FinishCallback()
	{
		if (midTransitionFunction != null && !abortTransition)
		{
			midTransitionFunction(null);
			midTransitionFunction = null;
		}
		if (secondTransitionFunction != null && !abortTransition)
		{
			secondTransitionFunction();
			secondTransitionFunction = null;
		}
		else
		{
			this.abortTransition = false;
			this.readyToChangeStatue = true;
			this.currentState = this.nextState;
			this.nextState = null;
		}
	}
	
	/// <summary>
	/// Commits nextState and releases the lock before running the after step. This lets the after
	/// step start another transition, as the restart chains and the first-level tutorial do.
	/// </summary>
	public void animation2FinishCallback()
	{
		this.abortTransition = false;
		this.readyToChangeStatue = true;
		this.currentState = this.nextState;
		this.nextState = null;
		if (afterTransitionFunction != null && !abortTransition)
		{	
			afterTransitionFunction(null);
			afterTransitionFunction = null;
		}
	}
	
	/// <summary>
	/// Before embarking, a cargo arriving on screen can change whether every cargo is in the boat,
	/// so the manifest buttons are rechecked; during a run this does nothing.
	/// </summary>
	public void cargoEnteredScreen(GameObject cargo)
	{
		//Called when NGUIcargo collides with the triggered collider that is acting as the screen area

		//Reset spawncargo function, enable things if appropriate etc
		if (!HasStarted())
		{
			checkAbleToSpawnCargo();
		}
	}
	
	/// <summary>
	/// Before the run, a dropped cargo is returned to the manifest. During the run it costs its
	/// failPoints, may reset the multiplier and may fail the level.
	/// </summary>
	public void cargoLeftScreen(GameObject cargo)
	{
		//This function is called when NGUIcargo no longer collides with the triggered collider that is acting as the screen area
		AudioController.Play("Cargo_Lost", 1f, 0f);
		if (!HasStarted())
		{
			string temp = cargo.transform.name;
			// Instantiated copies carry a (Clone) suffix; stripping it gives the prefab name the
			// manifest button needs, so Crate(Clone) becomes Crate.
			temp = temp.Replace("(Clone)", string.Empty);
			// Releases any hold on the cargo before it is destroyed.
			PickUpObject.getInstance().BreakJoint();
			//Destroy the cargo
			Destroy(cargo);
			// Adds the piece back to the manifest with a count of 1, then rechecks both button
			// groups.
			LevelGenerator.getInstance().AddCargoButton(temp, 1, true);
			//Check able to spawn cargo again
			checkAbleToSpawnCargo();
			//Check able to embark 
			checkAbleToEmbark();
		}
		else
		{
			// A composite cargo is located by its first sub-object rather than by its own
			// transform.
			CargoCompositeMaster cargoComMaster = cargo.GetComponent<CargoCompositeMaster>();
			
			//Show points deduction
			GameObject labelObj = (GameObject) Instantiate(Resources.Load("GUI/Label - Lose Points", typeof(GameObject)));
			labelObj.transform.parent = IngamePanel.transform;
			labelObj.transform.localPosition = Vector3.zero;
			AddCreatedGameObject(labelObj);
			UILabel newLabel = labelObj.GetComponent<UILabel>();
			newLabel.MakePixelPerfect();
			
			CargoSettingsInGame cSigSettings = cargo.GetComponent<CargoSettingsInGame>();
			
			newLabel.text = "-" + cSigSettings.failPoints;
			
			Vector3 screenPosition;
			if (cargoComMaster == null)
			{
				screenPosition = CameraGame.camera.WorldToScreenPoint(cargo.transform.position);
			}
			else
			{
				screenPosition = CameraGame.camera.WorldToScreenPoint(cargoComMaster.SubObjects[0].transform.position);
			}
			
			//Determine which screen edge was crossed, and adjust pivots/set positions accordingly
			if (screenPosition.y < 0)
			{
				// The edge tests run bottom, top, left, right, so a corner exit is shown on the
				// bottom or top edge. The other coordinate is clamped to 20 from the low side and
				// 30 from the high side; an adjusted x of 5 becomes 20. A cargo that matches no
				// edge keeps its label at the panel origin.
				newLabel.pivot = UIWidget.Pivot.Bottom;
				newLabel.transform.localPosition = new Vector3(Mathf.Clamp(Utilities.GetAdjustedScreenPosition(screenPosition.x), 20f, Utilities.GetAdjustedScreenWidth() - 30f), 0f, 0f);
			}
			else if (screenPosition.y > Screen.height)
			{
				newLabel.pivot = UIWidget.Pivot.Top;
				newLabel.transform.localPosition = new Vector3(Mathf.Clamp(Utilities.GetAdjustedScreenPosition(screenPosition.x), 20f, Utilities.GetAdjustedScreenWidth() - 30f), Utilities.GetAdjustedScreenHeight(), 0f);
			}
			else if (screenPosition.x < 0)
			{
				newLabel.pivot = UIWidget.Pivot.Left;
				newLabel.transform.localPosition = new Vector3(10f, Mathf.Clamp(Utilities.GetAdjustedScreenPosition(screenPosition.y), 20f, Utilities.GetAdjustedScreenHeight() - 30f), 0f);
			}
			else if (screenPosition.x > Screen.width)
			{
				newLabel.pivot = UIWidget.Pivot.Right;
				newLabel.transform.localPosition = new Vector3(Utilities.GetAdjustedScreenWidth() - 10f, Mathf.Clamp(Utilities.GetAdjustedScreenPosition(screenPosition.y), 20f, Utilities.GetAdjustedScreenHeight()- 30f), 0f);
			}
			// The label tweens from the edge toward a point 150 right of and 20 below the score
			// label, both in adjusted screen units.
			TweenPosition tPos = labelObj.GetComponent<TweenPosition>();
			tPos.from = newLabel.transform.localPosition;
			
			screenPosition = CameraUI.camera.WorldToScreenPoint(this.ScoreLabel.transform.position);
			
			tPos.to = new Vector3(Utilities.GetAdjustedScreenPosition(screenPosition.x) + 150f, Utilities.GetAdjustedScreenPosition(screenPosition.y) - 20f, 0f);
			tPos.enabled = true;
		
			// The score never drops below zero: a score of 3 with 5 failPoints becomes 0.
			score -= cSigSettings.failPoints;
			if (score < 0)
			{
				score = 0;
			}
			// Five-digit zero-padded display, so 42 shows as SCORE: 00042.
			ScoreLabel.text = string.Format("SCORE: {0:00000}", score);
			
			// The multiplier is reset only when the cargo's lost-multiplier flag is clear;
			// cargoEnteredBoat clears it during a run.
			if (!cSigSettings.GetLostMultiplier())
			{
				ResetMultiplier();
			}
			
			
			PickUpObject.getInstance().BreakJoint();
			Destroy(cargo);
			
			
			// With cargoOnScreenRequiredToPass at 2, the level fails when 2 or fewer objects are
			// counted on screen. The failure runs through Invoke after a short delay rather than
			// inside this trigger callback.
			if (InsideScreen.GetInstance().NumberOfObjectsInside() < cargoOnScreenRequiredToPass + 1)
			{
				Invoke("ChangeStateFailure", 0.01f);
			}
		
		}
	}
	
	public void cargoEnteredBoat(GameObject cargo)
	{		
		//Called when the cargo enters the Boat trigger
		//Check if we have started, if we haveneed to do multiplier stuff
		if (HasStarted())
		{
			//Since we are in game and cargo has entered the boat, reset the multiplier flag
			CargoSettingsInGame cargoInGameSettings = cargo.GetComponent<CargoSettingsInGame>();
			// Cargo without CargoSettingsInGame only logs a warning; its flag cannot be reset.
			if (cargoInGameSettings == null)
			{
				Debug.LogWarning("Could not find CargoSettingsInGame on cargo object: \"" + cargo.transform.name + "\"");
			}
			else
			{
				// With the flag cleared, a later loss of this cargo resets the multiplier.
				cargoInGameSettings.SetLostMultiplier(false);
			}
		}
		else
		{
			//If we have just spawned a piece of cargo and it is entered the boat
			this.checkAbleToSpawnCargo();
			// Before embarking, the boat's contents decide whether the manifest and embark buttons
			// are enabled.
			this.checkAbleToEmbark();
		}
		
	}
	
	public void cargoLeftBoat(GameObject cargo)
	{
		// Removing cargo from the boat before embarking can disable spawning and embarking until
		// it is back; during a run this does nothing.
		if (!HasStarted())
		{
			this.checkAbleToSpawnCargo();
			this.checkAbleToEmbark();
		}
	}
	
	//Check a number against an array to see if it is a cut scene level
	public StateName isCutsceneLevel(int levelNumber)
	{
		// Maps a level number to the cutscene shown before it: levels 1, 5, 10, 20 and 30 give
		// Cutscene1 to Cutscene5. For example, level 10 returns Cutscene3 and level 11 returns
		// Manifest.
		StateName name = StateName.Manifest;
		switch (levelNumber)
		{
			case 1:
				name = StateName.Cutscene1;
				break;
			case 5:
				name = StateName.Cutscene2;
				break;
			case 10:
				name = StateName.Cutscene3;
				break;
			case 20:
				name = StateName.Cutscene4;
				break;
			case 30:
				name = StateName.Cutscene5;
				break;
			default:
				name = StateName.Manifest;
				break;
		}
		return name;
	}
	
	/// <summary>
	/// Called by Update once the target alpha is reached. After a fade in, the overlay is
	/// deactivated so it no longer covers the screen; DoFading reactivates it for the next fade
	/// out.
	/// </summary>
	public void FadeComplete()
	{
		currentlyFading = false;
		if (fadeTo <= 0)
		{
			FadeOut.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the leave-early button for levels loaded after this call.
	/// </summary>
	public void SetCanLeaveEarly()
	{
		canLeaveEarly = true;
	}
	
	//Functions used by manifest buttons
	
	//Checks the number of cargo on manifest vs insideboat -  if they are the same enable manifest buttons, if they are different disable
	private void checkAbleToSpawnCargo()
	{
		// Equal counts mean every cargo on screen rests in the boat, so another piece may be
		// spawned. Otherwise the manifest buttons are disabled and greyed until the counts match
		// again.
		if (InsideScreen.GetInstance().NumberOfObjectsInside() == InsideBoat.GetInstance().NumberOfObjectsInside())
		{
			foreach(UIButton button in ManifestGrid.GetComponentsInChildren<UIButton>())
			{
				button.isEnabled = true;
				button.gameObject.GetComponentInChildren<UILabel>().color = Color.white;
			}
		}
		else
		{
			foreach(UIButton button in ManifestGrid.GetComponentsInChildren<UIButton>())
			{
				button.isEnabled = false;
				button.gameObject.GetComponentInChildren<UILabel>().color = Color.grey;
			}
		}
	}
	
	//Checks the number of cargo on manifest vs insideboat -  if they are the same AND the manifest grid is empty, enable the embark button, otherwise disable
	private void checkAbleToEmbark()
	{
		// GetComponentsInChildren includes the grid's own transform, so a length of 1 means no
		// active manifest buttons remain. Together with every cargo resting in the boat, this
		// enables embarking.
		if (InsideScreen.GetInstance().NumberOfObjectsInside() == InsideBoat.GetInstance().NumberOfObjectsInside() && ManifestGrid.GetComponentsInChildren<Transform>().Length == 1)
		{
			EmbarkButton.GetComponent<UIButton>().isEnabled = true;
			// Index 1 is the second sprite under the button, counting inactive ones; it carries
			// the enabled or greyed tint.
			EmbarkButton.GetComponentsInChildren<UISprite>(true)[1].color = Color.white;
			
			EmbarkButton.GetComponentInChildren<TweenColor>().to = Color.white;
		}
		else
		{
			EmbarkButton.GetComponentsInChildren<UISprite>(true)[1].color = Color.grey;
			EmbarkButton.GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	/// <summary>
	/// Builds every State and Transition, links them, then starts in MainMenu with menu audio.
	/// Transitions hold direct references to their target states, so each state must be created
	/// before the transitions that lead to it.
	/// </summary>
	private void createStates()
	{
		
		#region State volume constants
		//Main Menu
		State mmState = new State(StateName.MainMenu);
		
		//Options Menu
		State optState = new State(StateName.Options);
		
		//Credits Menu
		State credState = new State(StateName.Credits);
		
		//Level Select Menu
		State lsmState = new State(StateName.LevelSelect);
		
		//Manifest Menu
		State manState = new State(StateName.Manifest);
		State manPauseState = new State(StateName.ManifestPause);
		State manRestartingState = new State(StateName.ManifestRestarting);
		
		//The In Game View
		State inGameState = new State(StateName.InGame);
		State inGamePauseState = new State(StateName.InGamePause);
		State inGameSuccessState = new State(StateName.InGameSuccess);
		State inGameFailureState = new State(StateName.InGameFailure);
		
		//The In Game Tutorial view
		State tutorial1State = new State(StateName.Tutorial1);
		State tutorial2State = new State(StateName.Tutorial2);
		State tutorial3State = new State(StateName.Tutorial3);
		State tutorial4State = new State(StateName.Tutorial4);
		
		//Cutscene state
		State cut1State = new State(StateName.Cutscene1);
		State cut2State = new State(StateName.Cutscene2);
		State cut3State = new State(StateName.Cutscene3);
		State cut4State = new State(StateName.Cutscene4);
		State cut5State = new State(StateName.Cutscene5);
		
		//Congrats State
		State congratsState = new State(StateName.Congrats);
		
		#endregion
		
		#region Transition volume constants
		
		//Main Menu Transitions
		Transition mmToCredTrans = new Transition(credState, delegate() { GUITransitionManager.getInstance().OnMainMenuCreditsClick(); }, null, null, null, null);
		Transition credToMMTrans = new Transition(mmState, delegate() { GUITransitionManager.getInstance().OnCreditsBackClick(); }, null, null, null, null);
		Transition mmToOptTrans = new Transition(optState, delegate() { GUITransitionManager.getInstance().OnMainMenuOptionsClick(); }, null, null, null, null);
		Transition optToMMTrans = new Transition(mmState, delegate() { GUITransitionManager.getInstance().OnOptionsBackClick(); }, null, null, null, null);
		Transition mmToLSMTrans = new Transition(lsmState, delegate() { GUITransitionManager.getInstance().OnMainMenuLevelSelectClick(); }, null, null, null, null);	
		
		//Level Select Transitions
		Transition lsmToMMTrans = new Transition(mmState, delegate() { GUITransitionManager.getInstance().OnLevelSelectBackClick(); }, null, null, null, null);
		
		// Level select to a cutscene. Before stores the clicked level button, stops music and
		// fades out; first starts the GUI animation; mid loads and plays the cutscene and fades
		// in; second shows the cutscene UI. The level itself loads from lastLevelButtonClicked
		// when the cutscene ends.
		Transition lsmToCut1Trans = new Transition(cut1State, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart1(); }, 
					delegate(GameObject caller) { lastLevelButtonClicked = caller; AudioController.StopMusic(1f); DoFading(false); }, 
					delegate(GameObject caller) { loadCutscene(1); showCutscene(1); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneShow(); }, null);
		
		Transition lsmToCut2Trans = new Transition(cut2State, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart1(); }, 
					delegate(GameObject caller) { lastLevelButtonClicked = caller; AudioController.StopMusic(1f); DoFading(false); }, 
					delegate(GameObject caller) { loadCutscene(2); showCutscene(2); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneShow(); }, null);
						
		Transition lsmToCut3Trans = new Transition(cut3State, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart1(); }, 
					delegate(GameObject caller) { lastLevelButtonClicked = caller; AudioController.StopMusic(1f); DoFading(false); }, 
					delegate(GameObject caller) { loadCutscene(3); showCutscene(3); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneShow(); }, null);
						
		Transition lsmToCut4Trans = new Transition(cut4State, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart1(); }, 
					delegate(GameObject caller) { lastLevelButtonClicked = caller; AudioController.StopMusic(1f); DoFading(false); }, 
					delegate(GameObject caller) { loadCutscene(4); showCutscene(4); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneShow(); }, null);
		
		Transition lsmToCut5Trans = new Transition(cut5State, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart1(); }, 
					delegate(GameObject caller) { lastLevelButtonClicked = caller; AudioController.StopMusic(1f); DoFading(false); }, 
					delegate(GameObject caller) { loadCutscene(5); showCutscene(5); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneShow(); }, null);
						
		// Direct entry into a level. Mid loads the level from the clicked button, refreshes the
		// button states, swaps the title waves for the game waves and fades in. If loadLevel
		// aborts, the later steps are skipped.
		Transition lsmToManTrans = new Transition(manState, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart1(); }, 
					delegate(GameObject caller) { DoFading(false); }, 
					delegate(GameObject caller) { loadLevel(caller); checkAbleToSpawnCargo(); checkAbleToEmbark(); SetPauseButtonStates(true); SetRestartButtonStates(true); NGUITools.SetActive(this.LeaveEarlyButton, this.canLeaveEarly); AudioController.StopMusic(1f); AudioController.Stop("Title_Waves"); AudioController.Play("Game_Waves", 1f, 0f); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart2(); }, 
					null);		
		
		
		// Cutscene to manifest. It loads the level stored before the cutscene, and the after step
		// chains into Tutorial1 only for level 1, once Manifest has committed.
		Transition C1ToManTrans = new Transition(manState, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneHide(); }, 
					delegate(GameObject caller) { DoFading(false); }, 
					delegate(GameObject caller) { loadLevel(lastLevelButtonClicked); checkAbleToSpawnCargo(); checkAbleToEmbark(); SetPauseButtonStates(true); SetRestartButtonStates(true); NGUITools.SetActive(this.LeaveEarlyButton, this.canLeaveEarly); AudioController.Stop("Title_Waves"); AudioController.Play("Game_Waves", 1f, 0f); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart2(); }, 
					delegate(GameObject caller) { if (currentLevelNumber == 1) { changeState(StateName.Tutorial1, caller); } });
		
		Transition C2ToManTrans = new Transition(manState, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneHide(); }, 
					delegate(GameObject caller) { DoFading(false); }, 
					delegate(GameObject caller) { loadLevel(lastLevelButtonClicked); checkAbleToSpawnCargo(); checkAbleToEmbark(); SetPauseButtonStates(true); SetRestartButtonStates(true); NGUITools.SetActive(this.LeaveEarlyButton, this.canLeaveEarly); AudioController.Stop("Title_Waves"); AudioController.Play("Game_Waves", 1f, 0f); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart2(); }, 
					delegate(GameObject caller) { if (currentLevelNumber == 1) { changeState(StateName.Tutorial1, caller); } });
		
		Transition C3ToManTrans = new Transition(manState, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneHide(); }, 
					delegate(GameObject caller) { DoFading(false); }, 
					delegate(GameObject caller) { loadLevel(lastLevelButtonClicked); checkAbleToSpawnCargo(); checkAbleToEmbark(); SetPauseButtonStates(true); SetRestartButtonStates(true); NGUITools.SetActive(this.LeaveEarlyButton, this.canLeaveEarly); AudioController.Stop("Title_Waves"); AudioController.Play("Game_Waves", 1f, 0f); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart2(); }, 
					delegate(GameObject caller) { if (currentLevelNumber == 1) { changeState(StateName.Tutorial1, caller); } });
		
		Transition C4ToManTrans = new Transition(manState, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneHide(); }, 
					delegate(GameObject caller) { DoFading(false); }, 
					delegate(GameObject caller) { loadLevel(lastLevelButtonClicked); checkAbleToSpawnCargo(); checkAbleToEmbark(); SetPauseButtonStates(true); SetRestartButtonStates(true); NGUITools.SetActive(this.LeaveEarlyButton, this.canLeaveEarly); AudioController.Stop("Title_Waves"); AudioController.Play("Game_Waves", 1f, 0f); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart2(); }, 
					delegate(GameObject caller) { if (currentLevelNumber == 1) { changeState(StateName.Tutorial1, caller); } });
		
		Transition C5ToManTrans = new Transition(manState, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneHide(); }, 
					delegate(GameObject caller) { DoFading(false); }, 
					delegate(GameObject caller) { loadLevel(lastLevelButtonClicked); checkAbleToSpawnCargo(); checkAbleToEmbark(); SetPauseButtonStates(true); SetRestartButtonStates(true); NGUITools.SetActive(this.LeaveEarlyButton, this.canLeaveEarly); AudioController.Stop("Title_Waves"); AudioController.Play("Game_Waves", 1f, 0f); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnLevelSelectLevelClickPart2(); }, 
					delegate(GameObject caller) { if (currentLevelNumber == 1) { changeState(StateName.Tutorial1, caller); } });
		
		//Manifest Transitions
		Transition manToManPauseTrans = new Transition(manPauseState, delegate() { GUITransitionManager.getInstance().OnLevelPauseClick(); }, delegate(GameObject caller) { NGUITools.SetActive(this.ManifestGrid, false); SetPaused(true, caller); }, null, null, null);
		// Resuming from the manifest pause runs SetPaused in the mid step, after the GUI
		// animation, and shows the manifest grid that pausing hid.
		Transition manPauseToManTrans = new Transition(manState, delegate() { GUITransitionManager.getInstance().OnLevelPauseClick(); }, null, delegate(GameObject caller) { SetPaused(false, caller); NGUITools.SetActive(this.ManifestGrid, true); }, null, null);
		// Leaving from the manifest pause menu. Before unpauses so the fade can advance, stops
		// rain, logs the leave event and fades out; mid deletes level objects, resets the camera
		// and background, and restores menu audio.
		Transition manPauseToLSMTrans = new Transition(lsmState, delegate() { GUITransitionManager.getInstance().OnManifestPauseLevelSelectClick(); }, 
							delegate(GameObject caller) { 
								ResetToggled();
								SetPaused(false, this.pauseButton);
								NGUITools.SetActive(this.ManifestGrid, true);
								GA.API.Design.NewEvent("Level:Leave");
								if (this.isRaining)
								{
									AudioController.Stop("Rain", 1f);
								}
								DoFading(false); }, 
							delegate(GameObject caller) { 
								DeleteGameObjects();
								resetGameCamera();
								LevelGenerator.getInstance().ResetBackgroundSettings();
								AudioController.PlayMusic("Menu_Music"); 
								AudioController.Stop("Game_Waves");
								AudioController.Play("Title_Waves", 1f, 0f);
								DoFading(true); }, 
							delegate() { GUITransitionManager.getInstance().OnReturnToLevelSelectAnimation1Finish(); }, null);
		// The tutorial pauses the game through PauseButton so that its icon shows play.
		Transition manToTutorial1Trans = new Transition(tutorial1State, 
							delegate() { GUITransitionManager.getInstance().OnTutorialShow(); }, 
							delegate(GameObject caller) { SetPaused(true, this.PauseButton); }, null, null, null);
		
		// Tutorial pages move forward and back one at a time; only page 4 leads back to the
		// manifest.
		Transition tutorial1ToTutorial2Trans = new Transition(tutorial2State, delegate() { GUITransitionManager.getInstance().OnTutorialNextClick(); }, null, null, null, null);
		Transition tutorial2ToTutorial3Trans = new Transition(tutorial3State, delegate() { GUITransitionManager.getInstance().OnTutorialNextClick(); }, null, null, null, null);
		Transition tutorial3ToTutorial4Trans = new Transition(tutorial4State, delegate() { GUITransitionManager.getInstance().OnTutorialNextClick(); }, null, null, null, null);
		
		Transition tutorial4ToTutorial3Trans = new Transition(tutorial3State, delegate() { GUITransitionManager.getInstance().OnTutorialPreviousClick(); }, null, null, null, null);
		Transition tutorial3ToTutorial2Trans = new Transition(tutorial2State, delegate() { GUITransitionManager.getInstance().OnTutorialPreviousClick(); }, null, null, null, null);
        Transition tutorial2ToTutorial1Trans = new Transition(tutorial1State, delegate() { GUITransitionManager.getInstance().OnTutorialPreviousClick(); }, null, null, null, null);
		
		Transition tutorial4ToManifestTrans = new Transition(manState, delegate() { GUITransitionManager.getInstance().OnTutorialHide(); }, null, 
							delegate(GameObject caller) {SetPaused(false, this.PauseButton); NGUITools.SetActive(GUITransitionManager.getInstance().TutorialPanel, false);  }, null, null);
		
		// Restart from the manifest pause menu goes through ManifestRestarting. Mid reloads the
		// same level, the second step defers animation2FinishCallback to commit
		// ManifestRestarting, and the after step then requests Manifest.
		Transition manPauseToManRestartTrans = new Transition(manRestartingState, delegate() { GUITransitionManager.getInstance().OnLevelPauseClick(); }, 
							delegate(GameObject caller) { SetPaused(false, this.pauseButton); NGUITools.SetActive(ManifestGrid, true);
								if (this.isRaining)
								{
									AudioController.Stop("Rain", 1f);
								}
								GA.API.Design.NewEvent("Level:Restart");
								DoFading(false); }, 
							delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); DeleteGameObjects(); loadLevel(lastLevelButtonClicked); ResetToggled(); checkAbleToSpawnCargo(); checkAbleToEmbark(); NGUITools.SetActive(this.LeaveEarlyButton, this.canLeaveEarly); DoFading(true); },
							delegate() { Invoke("animation2FinishCallback", 0.01f); },  
							delegate(GameObject caller) { changeState(StateName.Manifest, caller); });				
		
		// The only way out of ManifestRestarting. The deferred call runs after changeState has
		// finished storing steps, and with none stored it simply commits Manifest.
		Transition manRestartToManTrans = new Transition(manState, delegate() { Invoke("animation1FinishCallback", 0.01f); }, null, null, null, null); 
		
		//In Game Transitions
		Transition manToInGameTrans = new Transition(inGameState, 
					delegate() { GUITransitionManager.getInstance().OnLevelManifestClick(); }, 
					delegate(GameObject caller) { SetUp(); }, 
					delegate(GameObject caller) { SetPauseButtonStates(false); SetRestartButtonStates(false); StartMoving(); LevelSuccessHeading.text = "LEVEL " + currentLevelNumber + " FINISHED"; LevelFailHeading.text = "LEVEL " + currentLevelNumber + " FAILED"; AudioController.PlayMusic("Game_Music"); AudioController.Play("Boat_Engine", 1f, 0f); }, 
					null, null);
		// Pausing a run also stops the engine sound; resuming plays it again after the GUI
		// animation.
		Transition inGameToInGamePauseTrans = new Transition(inGamePauseState, delegate() { GUITransitionManager.getInstance().OnLevelPauseClick(); }, delegate(GameObject caller) { SetPaused(true, caller); AudioController.Stop("Boat_Engine", 1f); }, null, null, null);
		Transition inGamePauseToInGameTrans = new Transition(inGameState, delegate() { GUITransitionManager.getInstance().OnLevelPauseClick(); }, null, delegate(GameObject caller) { SetPaused(false, caller); AudioController.Play("Boat_Engine", 1f); }, null, null);
		
		// Restart from the run pause menu goes straight to Manifest. Mid stops movement, deletes
		// level objects and reloads the same level.
		Transition inGamePauseToManRestartTrans = new Transition(manState, 
					delegate() { GUITransitionManager.getInstance().OnLevelPauseRestartClickPart1(); }, 
					delegate(GameObject caller) { SetPaused(false, pauseButton); AudioController.StopMusic(1f); if (this.isRaining) { AudioController.Stop("Rain", 1f);} GA.API.Design.NewEvent("Level:Restart"); DoFading(false); }, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); loadLevel(lastLevelButtonClicked); ResetToggled(); checkAbleToSpawnCargo(); checkAbleToEmbark(); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnLevelPauseRestartClickPart2(); }, null); 
		// Leaving a paused run for level select: before unpauses and fades out, and mid resets
		// movement, level objects, camera, background and audio.
		Transition InGamePauseToLSMTrans = new Transition(lsmState, 
					delegate() { GUITransitionManager.getInstance().OnLevelPauseLevelSelectClick(); }, 
					delegate(GameObject caller) { ResetToggled(); SetPaused(false, this.pauseButton); AudioController.StopMusic(1f); AudioController.PlayMusic("Menu_Music"); GA.API.Design.NewEvent("Level:Leave"); DoFading(false); }, 
					delegate(GameObject caller) { StopMoving(); DeleteGameObjects(); resetGameCamera(); LevelGenerator.getInstance().ResetBackgroundSettings(); AudioController.Stop("Game_Waves"); AudioController.Play("Title_Waves", 1f, 0f); if (this.isRaining) { AudioController.Stop("Rain", 1f); } DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnReturnToLevelSelectAnimation1Finish(); }, null);
		
		//In Game Success
		Transition inGamePauseToSuccessTrans = new Transition(inGameSuccessState, 
					delegate() { GUITransitionManager.getInstance().OnLevelSuccess(); }, 
					delegate(GameObject caller) { AudioController.StopMusic(1f); }, 
					delegate(GameObject caller) { StartCoroutine(ShowEndBells()); }, 
					null, null);
		
		// Back from the success screen leads to level select. Before stops the bell sequence so no
		// more bells or fireworks appear during the fade.
		Transition successToLSMTrans = new Transition(lsmState, 
					delegate() { GUITransitionManager.getInstance().OnLevelSuccessReturnToLevelSelectClick(); }, 
					delegate(GameObject caller) { StopEndBells(); DoFading(false); }, 
					delegate(GameObject caller) { DeleteGameObjects(); resetGameCamera(); LevelGenerator.getInstance().ResetBackgroundSettings(); AudioController.PlayMusic("Menu_Music"); AudioController.Stop("Game_Waves"); AudioController.Play("Title_Waves", 1f, 0f); if (this.isRaining) { AudioController.Stop("Rain", 1f);} DoFading(true); },  
					delegate() { GUITransitionManager.getInstance().OnReturnToLevelSelectAnimation1Finish(); }, null);
		// Restart from the success screen targets ManifestRestarting, reloads the same level in
		// mid, and chains on to Manifest in the after step.
		Transition successRestartToLSMTrans = new Transition(manRestartingState,delegate() { GUITransitionManager.getInstance().OnLevelSuccessReturnToLevelSelectClick(); }, 
					delegate(GameObject caller) { StopEndBells(); if (this.isRaining) { AudioController.Stop("Rain", 1f);} GA.API.Design.NewEvent("Level:Restart"); DoFading(false); }, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); loadLevel(lastLevelButtonClicked); ResetToggled(); checkAbleToSpawnCargo(); checkAbleToEmbark(); DoFading(true); },
					delegate() { GUITransitionManager.getInstance().OnLevelPauseRestartClickPart2(); },											
					delegate(GameObject caller) { changeState(StateName.Manifest, caller); });
		// Next level from the success screen. GetLevelButtons()[currentLevelNumber] is the
		// following level's button because the list is zero-based: after level 6 it reads index 6,
		// which is level 7.
		Transition successRestartToManTrans = new Transition(manState, delegate() { GUITransitionManager.getInstance().OnLevelSuccessReturnToLevelSelectClick(); }, 
					delegate(GameObject caller) { StopEndBells(); if (this.isRaining) { AudioController.Stop("Rain", 1f);} DoFading(false); }, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); loadLevel(GUILevelButtonLoader.getInstance().GetLevelButtons()[this.currentLevelNumber]); ResetToggled(); checkAbleToSpawnCargo(); checkAbleToEmbark(); DoFading(true); },
					delegate() { GUITransitionManager.getInstance().OnLevelPauseRestartClickPart2(); }, null);
		
		// Next level when that level has a cutscene. Its button becomes lastLevelButtonClicked,
		// the run objects are cleared and the cutscene plays; the cutscene's exit transition loads
		// that level.
		Transition successCut2Trans = new Transition(cut2State, 
					delegate() { GUITransitionManager.getInstance().OnLevelSuccessReturnToLevelSelectClick(); }, 
					delegate(GameObject caller) { lastLevelButtonClicked = GUILevelButtonLoader.getInstance().GetLevelButtons()[this.currentLevelNumber]; StopEndBells(); if (this.isRaining) { AudioController.Stop("Rain", 1f);}  AudioController.StopMusic(1f); DoFading(false);  }, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); ResetToggled(); loadCutscene(2); showCutscene(2); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneShow(); }, null);
		
		Transition successCut3Trans = new Transition(cut3State, 
					delegate() { GUITransitionManager.getInstance().OnLevelSuccessReturnToLevelSelectClick(); }, 
					delegate(GameObject caller) {  lastLevelButtonClicked = GUILevelButtonLoader.getInstance().GetLevelButtons()[this.currentLevelNumber]; StopEndBells(); if (this.isRaining) { AudioController.Stop("Rain", 1f);} AudioController.StopMusic(1f); DoFading(false); }, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); ResetToggled(); loadCutscene(3); showCutscene(3); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneShow(); }, null);
		
		Transition successCut4Trans = new Transition(cut4State, 
					delegate() { GUITransitionManager.getInstance().OnLevelSuccessReturnToLevelSelectClick(); }, 
					delegate(GameObject caller) { lastLevelButtonClicked = GUILevelButtonLoader.getInstance().GetLevelButtons()[this.currentLevelNumber]; StopEndBells(); if (this.isRaining) { AudioController.Stop("Rain", 1f);}  AudioController.StopMusic(1f); DoFading(false);  }, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); ResetToggled(); loadCutscene(4); showCutscene(4); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneShow(); }, null);
		
		Transition successCut5Trans = new Transition(cut5State, 
					delegate() { GUITransitionManager.getInstance().OnLevelSuccessReturnToLevelSelectClick(); }, 
					delegate(GameObject caller) { lastLevelButtonClicked = GUILevelButtonLoader.getInstance().GetLevelButtons()[this.currentLevelNumber]; StopEndBells(); if (this.isRaining) { AudioController.Stop("Rain", 1f);} AudioController.StopMusic(1f); DoFading(false); }, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); ResetToggled(); loadCutscene(5); showCutscene(5); DoFading(true); }, 
					delegate() { GUITransitionManager.getInstance().OnCutSceneShow(); }, null);
		
		// Success after the final level leads to Congrats, clearing the run and returning to menu
		// audio.
		Transition successCongratsTrans = new Transition(congratsState, 
					delegate() { GUITransitionManager.getInstance().OnLevelSuccessNextToCongratsClick(); }, 
					delegate(GameObject caller) { StopEndBells(); if (this.isRaining) { AudioController.Stop("Rain", 1f);} AudioController.StopMusic(1f); DoFading(false);}, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); ResetToggled(); DeleteGameObjects(); resetGameCamera(); LevelGenerator.getInstance().ResetBackgroundSettings(); AudioController.PlayMusic("Menu_Music"); AudioController.Stop("Game_Waves"); AudioController.Play("Title_Waves", 1f, 0f); if (this.isRaining) { AudioController.Stop("Rain", 1f);} DoFading(true);  }, 
					null, null);
		
		//Congrats Transition
		Transition congratsToCredsTrans = new Transition(credState, delegate() { GUITransitionManager.getInstance().OnCongratsToCreditsClick(); }, null, null, null, null);
		
		//Fail Transitions
		Transition inGamePauseToFailTrans = new Transition(inGameFailureState, 
					delegate() { GUITransitionManager.getInstance().OnLevelFailure(); }, 
					delegate(GameObject caller) { SetPaused(true, PauseButton); AudioController.StopMusic(1f); AudioController.Play("Fail_Noise", 1f, 0f); AudioController.Stop("Boat_Engine", 1f); AudioController.Play("Boat_Shutoff", 1f, 0f); }, 
					null, null, null);
		
		// Back from the failure screen unpauses first, because the failure transition paused the
		// game.
		Transition failToLSMTrans = new Transition(lsmState, 
					delegate() { GUITransitionManager.getInstance().OnLevelFailureReturnToLevelSelectClick(); }, 
					delegate(GameObject caller) { SetPaused(false, PauseButton); DoFading(false); }, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); ResetToggled(); resetGameCamera(); LevelGenerator.getInstance().ResetBackgroundSettings(); AudioController.PlayMusic("Menu_Music"); AudioController.Stop("Game_Waves"); AudioController.Play("Title_Waves", 1f, 0f); if (this.isRaining) { AudioController.Stop("Rain", 1f);} DoFading(true);  }, 
					delegate() { GUITransitionManager.getInstance().OnReturnToLevelSelectAnimation1Finish(); }, null);
		// Retry from the failure screen unpauses, reloads the same level through
		// ManifestRestarting and chains on to Manifest.
		Transition failRestartToLSMTrans = new Transition(manRestartingState,delegate() { GUITransitionManager.getInstance().OnLevelFailureReturnToLevelSelectClick(); }, 
					delegate(GameObject caller) { SetPaused(false, PauseButton); DoFading(false); }, 
					delegate(GameObject caller) { SetPauseButtonStates(true); SetRestartButtonStates(true); StopMoving(); DeleteGameObjects(); loadLevel(lastLevelButtonClicked); ResetToggled(); checkAbleToSpawnCargo(); checkAbleToEmbark(); DoFading(true); },
					delegate() { GUITransitionManager.getInstance().OnLevelPauseRestartClickPart2(); },											
					delegate(GameObject caller) { changeState(StateName.Manifest, caller); });
		
		#endregion
		
		#region Add Transitions to states
		//Main Menu transitions
		mmState.addForwardTransition(mmToOptTrans); 
		mmState.addForwardTransition(mmToLSMTrans); 
		mmState.addForwardTransition(mmToCredTrans); 
		
		// Credits can also go straight to level select, reusing the main menu transition and its
		// GUI animation.
		credState.addForwardTransition(mmToLSMTrans);
		credState.setBackTransition(credToMMTrans);
		
		optState.setBackTransition(optToMMTrans);	
		
		//Level Select Transitions
		lsmState.setBackTransition(lsmToMMTrans);
		lsmState.addForwardTransition(lsmToManTrans);
		lsmState.addForwardTransition(lsmToCut1Trans);
		lsmState.addForwardTransition(lsmToCut2Trans);
		lsmState.addForwardTransition(lsmToCut3Trans);
		lsmState.addForwardTransition(lsmToCut4Trans);
		lsmState.addForwardTransition(lsmToCut5Trans);
		
		cut1State.addForwardTransition(C1ToManTrans);
		cut2State.addForwardTransition(C2ToManTrans);
		cut3State.addForwardTransition(C3ToManTrans);
		cut4State.addForwardTransition(C4ToManTrans);
		cut5State.addForwardTransition(C5ToManTrans);
		
		//Manifest Transitions
		manState.addForwardTransition(manToInGameTrans);
		// The manifest's back transition is pause, which Escape and application pause both use.
		manState.setBackTransition(manToManPauseTrans);
		manState.addForwardTransition(manToTutorial1Trans);
		
		tutorial1State.addForwardTransition(tutorial1ToTutorial2Trans);
		tutorial2State.addForwardTransition(tutorial2ToTutorial3Trans);
		tutorial3State.addForwardTransition(tutorial3ToTutorial4Trans);
		tutorial4State.addForwardTransition(tutorial4ToTutorial3Trans);
		tutorial3State.addForwardTransition(tutorial3ToTutorial2Trans);
        tutorial2State.addForwardTransition(tutorial2ToTutorial1Trans);

		tutorial4State.addForwardTransition(tutorial4ToManifestTrans);											
						
		//Manifest Pause Transitions
		manPauseState.addForwardTransition(manPauseToManTrans);
		manPauseState.addForwardTransition(manPauseToLSMTrans);
		manPauseState.addForwardTransition(manPauseToManRestartTrans);
		// Back from the manifest pause menu resumes play; it is the same transition as the forward
		// resume.
		manPauseState.setBackTransition(manPauseToManTrans);							
		
		//Manifest Restarting						
		manRestartingState.addForwardTransition(manRestartToManTrans);
		
		//In Game Transitions
		inGameState.setBackTransition(inGameToInGamePauseTrans);
		// Success and failure can only be reached from the running state; FinishLevel and
		// ChangeStateFailure request them.
		inGameState.addForwardTransition(inGamePauseToSuccessTrans);							
		inGameState.addForwardTransition(inGamePauseToFailTrans);
		
		//In Game Pause Trasitions
		inGamePauseState.addForwardTransition(inGamePauseToInGameTrans);
		inGamePauseState.addForwardTransition(inGamePauseToManRestartTrans);						
		inGamePauseState.addForwardTransition(InGamePauseToLSMTrans);
		inGamePauseState.setBackTransition(inGamePauseToInGameTrans);
		
		//In game success transitions
		inGameSuccessState.setBackTransition(successToLSMTrans);
		inGameSuccessState.addForwardTransition(successRestartToLSMTrans);
		inGameSuccessState.addForwardTransition(successRestartToManTrans);
		
		inGameSuccessState.addForwardTransition(successCut2Trans);
		inGameSuccessState.addForwardTransition(successCut3Trans);
		inGameSuccessState.addForwardTransition(successCut4Trans);
		inGameSuccessState.addForwardTransition(successCut5Trans);
		
		inGameSuccessState.addForwardTransition(successCongratsTrans);
		
		// From Congrats only the back transition leads anywhere, to the credits.
		congratsState.setBackTransition(congratsToCredsTrans);
		
		//In game fail transitions
		inGameFailureState.setBackTransition(failToLSMTrans);
		inGameFailureState.addForwardTransition(failRestartToLSMTrans);
		#endregion
		
		// The game starts in the main menu.
		currentState = mmState;
		
		AudioController.PlayMusic("Menu_Music");
		AudioController.Play("Title_Waves", 1f, 0f);
	}
	
	/// <summary>
	/// Returns the camera to the origin in x and y while keeping its depth.
	/// </summary>
	private void resetGameCamera()
	{
		CameraGame.transform.localPosition = new Vector3(0f, 0f, CameraGame.transform.localPosition.z);
	}
	
	private void loadCutscene(int cutsceneNumber)
	{
		// Cutscenes load from a folder named by texture size percentage, and a 25 percent setting
		// reads from the 50 folder; cutscene 3 at 25 percent loads Cutscenes/50/Cutscene_3.
		string prefix = GUITextureLoader.getInstance().GetTextureSizePecentage();
		
		if (prefix == "25")
		{
			prefix = "50";
		}
		
		cutscene = (GameObject) Instantiate(Resources.Load("Cutscenes/" + prefix  + "/Cutscene_" + cutsceneNumber, typeof(GameObject)));
		// Kept inactive until showCutscene, which also hides the game camera.
		cutscene.SetActive(false);
	}
	
	private void showCutscene(int cutsceneNumber)
	{
		CameraGame.SetActive(false);
		cutscene.SetActive(true);
		Animation cutAnim = cutscene.animation;
		// The clip speed comes from CutsceneSpeeds at cutsceneNumber - 1, so cutscene 1 uses
		// element 0.
		cutAnim["Cutscene_" + cutsceneNumber].speed = this.CutsceneSpeeds[cutsceneNumber - 1];
		cutAnim.Play("Cutscene_" + cutsceneNumber);
	}
	
	/// <summary>
	/// Stops and destroys the cutscene, frees unused assets, restores the game camera and requests
	/// Manifest, which each cutscene state's only transition leads to.
	/// </summary>
	public void finishCutscene()
	{
		Animation cutAnim = cutscene.animation;
		cutAnim.Stop();
		
		// The cutscene's own camera is turned off at once; Destroy only removes the object at the
		// end of the frame.
		cutscene.GetComponentInChildren<Camera>().gameObject.SetActive(false);
		
		Destroy(cutscene);
		cutscene = null;
		Resources.UnloadUnusedAssets();
		
		CameraGame.SetActive(true);
		
		changeState(StateName.Manifest, this.gameObject);
	}
	
	//Generic function to return the level number
	public int getCurrentLevelNumber()
	{
		return currentLevelNumber;
	}
	
	/// <summary>
	/// Loads the level whose GUILevelButton sits on the caller and remembers the caller for
	/// restarts. Without that component it logs, raises abortTransition so that the rest of the
	/// transition is skipped, and leaves currentLevelNumber unchanged.
	/// </summary>
	private void loadLevel(GameObject caller)
	{
		this.lastLevelButtonClicked = caller;
		GUILevelButton button = caller.GetComponent<GUILevelButton>();
		if (button == null)
		{
			Debug.LogWarning("\"" + caller.transform.name + "\" called GameManager.loadLevel without an attached GUILevelButton");
			abortTransition = true;
			return;
		}
		currentLevelNumber = button.GetLevelNumber();
		
		// D2 pads to two digits, so level 7 gives Level 07 - Started.
		TestFlightSDK.PassCheckpoint("Level " + this.currentLevelNumber.ToString("D2") + " - Started");
		GA.SettingsGA.SetCustomArea("Level" + this.currentLevelNumber.ToString("D2"));
		GA.API.Design.NewEvent("Level:Start");
		
		LevelGenerator.getInstance().GenerateLevel(button.GetLevelFile());
	}
	
	/// <summary>
	/// Measures every run endpoint from the current positions. It must run before StartMoving; the
	/// manifest-to-run transition ensures this by calling it in its before step.
	/// </summary>
	private void SetUp()
	{
		wc = Waves.GetComponent<WaveCreator>();
		startPoint = Waves.transform.position;
		startPointBackgroundWaves = BackgroundWaves.transform.position;
		
		// orthographicSize times aspect is half the view width, so the waves stop 1.3 view widths
		// past the negative level end. With GetEndX 100, size 5 and aspect 1.5 the end is -100 +
		// 19.5 = -80.5, and the background waves end at -40.25.
		endPoint = new Vector3(-1f * wc.GetEndX() + 2.6f * CameraGame.camera.orthographicSize * CameraGame.camera.aspect, Waves.transform.position.y, Waves.transform.position.z);
		endPointBackgroundWaves = new Vector3(endPoint.x / 2f, BackgroundWaves.transform.position.y, BackgroundWaves.transform.position.z);
		
		cameraXStartPoint = CameraGame.transform.position.x;
		// The camera pans right by the boat body's width divided by 2.3.
		cameraXEndPoint = CameraGame.transform.position.x + Boat.transform.Find("Body").GetComponent<exSprite>().width/2.3f;
		
		// The progress boat spans the adjusted screen width less 96.5 on each side; a width of 960
		// gives -383.5 to 383.5.
		progressBoatStartPoint = -1f*Utilities.GetAdjustedScreenWidth()/2f + 96.5f;
		progressBoatEndPoint = -1 * progressBoatStartPoint;
		
		//Setup movement of waves
		if (wc)
		{
			// ScrollSpeed is used as the run's duration in seconds: the waves take this long to
			// reach endPoint.
			scrollTime = this.ScrollSpeed;
		}
		//Setup the collider physic friction
		if (this.BoatPhysics)
		{
			this.BoatPhysics.staticFriction = this.BoatFriction;
			this.BoatPhysics.dynamicFriction = this.BoatFriction;
		}
		
		//Setup movement of the dock if we have one
		if(Dock)
		{
			dockViewPort = Dock.GetComponent<exViewportPosition>();
			dockStartPoint = dockViewPort.x;
			// The dock's viewport x runs from its start value to the negative of it, for example
			// 0.3 to -0.3.
			dockEndPoint = -dockViewPort.x;
		}
		if (Finish)
		{
			finishViewPort = Finish.GetComponent<exViewportPosition>();
			finishStartPoint = finishViewPort.x;
			// The finish end point mirrors the start around 1, so 1.2 becomes 0.8.
			finishEndPoint = 1f - (finishViewPort.x - 1f);
		}
		
		if (ProgressBoat)
		{	
			ProgressBoat.transform.localPosition = new Vector3(progressBoatStartPoint, ProgressBoat.transform.localPosition.y, ProgressBoat.transform.localPosition.z);
		}
		
		levelLoaded = true;
	}
	
	private void StartMoving()
	{
		// Starts the run clock and flags and resets score and multiplier. It computes maxScore
		// from the boat's contents at embark time and starts the two score coroutines, which end
		// once startMoving clears.
		startTime = Time.time;
		startMoving = true;
		finishing = false;
		score = 0;
		multiplier = 0;
		maxScore = CalculateMaxScore();
		// The multiplier is already 0 here, so no break effect plays; this sets it to 1 when the
		// boat holds cargo and to 0 otherwise.
		ResetMultiplier();
		StartCoroutine(IncrementScore());
		StartCoroutine(IncrementMultiplier());
		Dock.SetActive(true);
		Finish.SetActive(false);
		
		// On level 30 only, the balloon is offset against the boat's local x and started.
		if (currentLevelNumber == 30 && PsychicBalloon != null)
		{
			PsychicBalloonControl pbCon = PsychicBalloon.GetComponent<PsychicBalloonControl>();
			if (pbCon == null)
			{
				Debug.LogWarning("Could not find psychic balloon control");
			}
			else
			{
				pbCon.SetXOffset(10f - Boat.transform.localPosition.x);
				pbCon.StartMovement();
			}
		}
	}
	
	private void StopMoving()
	{
		startMoving = false;
		// Puts the waves, the camera and the dock back at the positions SetUp recorded.
		Waves.transform.position = startPoint;
		Vector3 temp = new Vector3(cameraXStartPoint, CameraGame.transform.position.y, CameraGame.transform.position.z);
		CameraGame.transform.position = temp;
		if (Dock)
		{
			dockViewPort.x = dockStartPoint;
		}
		Dock.SetActive(true);
		Finish.SetActive(false);
	}
	
	private void UpdateInGame()
	{
		// Progress is measured in scaled time since startTime over scrollTime. Mathf.Lerp clamps,
		// so once ScrollSpeed seconds have passed the progress boat sits exactly at its end point,
		// and every later frame calls FinishLevel, which runs the removal tally.
		if (ProgressBoat.transform.localPosition.x == progressBoatEndPoint)
		{
			FinishLevel();
		}
		else
		{
			//Lerp the backgrounds transform between the two points
			Waves.transform.position = Vector3.Lerp(startPoint, endPoint, (Time.time - startTime)/ scrollTime);
			
			BackgroundWaves.transform.position = Vector3.Lerp(startPointBackgroundWaves, endPointBackgroundWaves, (Time.time - startTime)/ scrollTime);
			
			//Move the progress boat
			ProgressBoat.transform.localPosition = new Vector3(Mathf.Lerp(progressBoatStartPoint, progressBoatEndPoint, (Time.time - startTime)/ scrollTime), ProgressBoat.transform.localPosition.y, ProgressBoat.transform.localPosition.z);
			
			//Camera scroll
			Vector3 temp;
			
			if (finishing)
			{
				// While finishing, the camera pans back from its end to its start over twice
				// DockScrollSpeed, measured from finishStartTime.
				temp = new Vector3(Mathf.Lerp(cameraXEndPoint, cameraXStartPoint, (Time.time - finishStartTime) / (this.DockScrollSpeed * 2f)), CameraGame.transform.position.y, CameraGame.transform.position.z);
			}
			else
			{
				temp = new Vector3(Mathf.Lerp(cameraXStartPoint, cameraXEndPoint, (Time.time - startTime) / (this.DockScrollSpeed * 2f)), CameraGame.transform.position.y, CameraGame.transform.position.z);
			}
			
			CameraGame.transform.position = temp;
			
			//Lerp the paralax docks viewport location if we have one
			if(Dock)
			{
				dockViewPort.x = Mathf.Lerp(dockStartPoint, dockEndPoint, (Time.time - startTime) / this.DockScrollSpeed);
				// Exact equality holds once the clamped lerp reaches its end, DockScrollSpeed
				// seconds into the run.
				if (dockViewPort.x == dockEndPoint)
				{
					Dock.SetActive(false);
				}
			}
			if (!finishing)
			{
				// True once the waves come within 5 percent of GetEndX of endPoint: with GetEndX
				// 100 and endPoint -80.5 this triggers below -75.5.
				if (endPoint.x - Waves.transform.position.x > -1 * (wc.GetEndX() * 0.05f))
				{
					finishing = true;
					finishStartTime = Time.time;
				}
			}
			if (Finish)
			{
				if (finishing)
				{
					finishViewPort.x = Mathf.Lerp(finishStartPoint, finishEndPoint, (Time.time - finishStartTime) / DockScrollSpeed);
					// The finish marker is activated on the first frame its position moves off the
					// start.
					if (finishViewPort.x != finishStartPoint && (!Finish.activeSelf))
					{
						Finish.SetActive(true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// True only while sailing; false both before embarking and during the end tally.
	/// </summary>
	public bool HasStarted()
	{
		return startMoving;
	}
	
	public bool IsFinishingRemovingCargo()
	{
		return finishRemovingCargo;
	}
	
	//Reset the multiplier - called by cargo collision when cargo lost, or multiplier lost
	//Spawns a particle effect if the multiplier is greater than 1 - then decreases by 1
	public void ResetMultiplier()
	{
		// Above 1, a copy of the multiplier label's parent is spawned, tweened as a break effect
		// and registered for cleanup. The multiplier then becomes 1 if any cargo is in the boat,
		// otherwise 0.
		if (multiplier > 1)
		{
			GameObject origTemp = MultiplierLabel.transform.parent.gameObject;
			GameObject temp = (GameObject) Instantiate(origTemp);
			temp.transform.parent = origTemp.transform.parent;
			temp.transform.localScale = origTemp.transform.localScale;
			temp.transform.localPosition = origTemp.transform.localPosition;
			AddCreatedGameObject(temp);
			TweenPosition tPos = temp.GetComponent<TweenPosition>();
			TweenRotation tRot = temp.GetComponent<TweenRotation>();
			tPos.enabled = true;
			tRot.enabled = true;
			AudioController.Play("Multiplier_Break");
		}
		if (InsideBoat.GetInstance().NumberOfObjectsInside() > 0)
		{
			multiplier = 1;
		}
		else
		{
			multiplier = 0;
		}
		MultiplierLabel.text = string.Format("X {0}", multiplier);
	}
	
	/// <summary>
	/// Starts the rain sound when enabled; stopping it is left to the exit transitions, which check
	/// isRaining.
	/// </summary>
	public void SetRaining(bool isRaining)
	{
		this.isRaining = isRaining;
		if (isRaining)
		{
			AudioController.Play("Rain");
		}
	}
	
	/// <summary>
	/// Called every frame once the progress boat is at its end. The first call ends sailing and
	/// opens the tally. Later calls remove the last cargo on screen every CargoDisappearTime
	/// seconds and award its successPoints. Once none remain and a further half second has passed,
	/// they award bells and request InGameSuccess.
	/// </summary>
	private void FinishLevel()
	{
		//If start moving is active, we have just finished
		if (startMoving)
		{
			TestFlightSDK.PassCheckpoint("Level " + this.currentLevelNumber.ToString("D2") + " - Finished");
			//Stop moving
			startMoving = false;
			//Remove cargo
			finishRemovingCargo = true;
			lastCargoRemoveTime = Time.time;
			//Play boat off sound
			AudioController.Stop("Boat_Engine", 1f);
			AudioController.Play("Boat_Shutoff", 1f, 0f);
			
			GUITransitionManager.getInstance().PausePanel.SetActive(false);
		}
		//Otherwise we must be in the end-game bit, removing cargo
		else if (finishRemovingCargo && Time.time - lastCargoRemoveTime > CargoDisappearTime)
		{
			if (InsideScreen.GetInstance().NumberOfObjectsInside() == 0)
			{
				// With CargoDisappearTime at 0.5, success is requested no sooner than 1 second
				// after the last removal.
				if (Time.time - lastCargoRemoveTime > CargoDisappearTime + 0.5f)
				{
					CalculateFinalBells();
				
					finishRemovingCargo = false;
					changeState(StateName.InGameSuccess, this.gameObject);
				}
			}
			else
			{
				// Pieces are removed from the highest index down.
				GameObject objectToRemove = InsideScreen.GetInstance().GetObject(InsideScreen.GetInstance().NumberOfObjectsInside() - 1);
				CargoCompositeMaster cargoComMaster = objectToRemove.GetComponent<CargoCompositeMaster>();
			
				//Show points gained
				GameObject labelObj = (GameObject) Instantiate(Resources.Load("GUI/Label - Gain Points", typeof(GameObject)));
				labelObj.transform.parent = IngamePanel.transform;
				labelObj.transform.localPosition = Vector3.zero;
				AddCreatedGameObject(labelObj);
				UILabel newLabel = labelObj.GetComponent<UILabel>();
				newLabel.MakePixelPerfect();
			
				CargoSettingsInGame cSigSettings = objectToRemove.GetComponent<CargoSettingsInGame>();
			
				newLabel.text = "+" + cSigSettings.successPoints;
				newLabel.pivot = UIWidget.Pivot.Center;
			
				Vector3 screenPosition;
				if (cargoComMaster == null)
				{
					screenPosition = CameraGame.camera.WorldToScreenPoint(objectToRemove.transform.position);
				}
				else
				{
					screenPosition = CameraGame.camera.WorldToScreenPoint(cargoComMaster.SubObjects[0].transform.position);
				}
			
				// Unlike the loss label, this one starts centred on the cargo itself.
				newLabel.transform.localPosition = new Vector3(Utilities.GetAdjustedScreenPosition(screenPosition.x), Utilities.GetAdjustedScreenPosition(screenPosition.y), 0f);
			
				TweenPosition tPos = labelObj.GetComponent<TweenPosition>();
				tPos.from = newLabel.transform.localPosition;
			
				screenPosition = CameraUI.camera.WorldToScreenPoint(this.ScoreLabel.transform.position);
			
				tPos.to = new Vector3(Utilities.GetAdjustedScreenPosition(screenPosition.x) + 150f, Utilities.GetAdjustedScreenPosition(screenPosition.y) - 20f, 0f);
				tPos.enabled = true;
		
				score += cSigSettings.successPoints;
				ScoreLabel.text = string.Format("SCORE: {0:00000}", score);
			
				InsideScreen.GetInstance().RemoveObject(InsideScreen.GetInstance().NumberOfObjectsInside() - 1);
			
				// If the player is holding this cargo, directly or through a sub-object of a
				// composite, the hold is released before the cargo is destroyed.
				if (PickUpObject.getInstance().PickedUpObject)
				{
					
					CargoCompositeSub sub = PickUpObject.getInstance().PickedUpObject.GetComponent<CargoCompositeSub>();
					if (sub)
					{
						if (sub.MasterObject == objectToRemove)
						{
							PickUpObject.getInstance().BreakJoint();
						}
					}
					else if (PickUpObject.getInstance().PickedUpObject == objectToRemove)
					{
						PickUpObject.getInstance().BreakJoint();
					}
				}
			
				Destroy(objectToRemove);
				AudioController.Play("Score", 1f);
				lastCargoRemoveTime = Time.time;
			}
		}
	}
	
	private void CalculateFinalBells()
	{
		// Counts the thresholds the score strictly exceeds. With maxScore 109 and score 80, the
		// thresholds 0, 21.8, 43.6 and 76.3 are passed and 109 is not, giving 4 bells.
		numberOfBells = 0;
		foreach (float f in BellThresholds)
		{
			if (score > f * maxScore)
			{
				this.numberOfBells += 1;
			}
		}
# region Player Prefs
		//Score saving back
		if (numberOfBells > 0 && score > P31Prefs.getInt("Level" + this.currentLevelNumber.ToString("D2") + "_Score"))
		{
			
			// Saved only with at least one bell and a score strictly above the stored one, so ties
			// and zero-bell runs keep the old record. Level 7 writes Level07_Score and
			// Level07_Bells.
			P31Prefs.setInt("Level" + this.currentLevelNumber.ToString("D2") + "_Score", this.score);
			P31Prefs.setInt("Level" + this.currentLevelNumber.ToString("D2") + "_Bells", this.numberOfBells);
			// levelButtons is zero-based, so the current level is at currentLevelNumber - 1 and
			// the next one at currentLevelNumber. The last level has no next entry and skips the
			// unlock.
			GUILevelButton temp = levelButtons[currentLevelNumber - 1].GetComponent<GUILevelButton>();
			temp.SetScore(this.score);
			temp.SetNumberOFBells(this.numberOfBells);
			
			//Unlock next level, if it is not currently unlocked
			if (this.currentLevelNumber < levelButtons.Count)
			{
				P31Prefs.setBool("Level" + (currentLevelNumber + 1).ToString("D2") + "_Locked", false);
				temp = levelButtons[currentLevelNumber].GetComponent<GUILevelButton>();
				temp.SetLocked(false);
			}
			
			//Save PlayerPrefs
			P31Prefs.synchronize();
	
		}
# endregion
		//To next bell!
		if (numberOfBells == 5)
		{
			// With five bells every default threshold was passed, so there is no next threshold to
			// read.
			FinalScoreLabel.text = score + "\nPERFECT SCORE!";
		}
		else
		{
			// numberOfBells is also the index of the first threshold not yet passed. With maxScore
			// 109, score 80 and 4 bells this shows |ceil(80 - 109)| = 29.
			FinalScoreLabel.text = score + "\n" + Mathf.Abs(Mathf.CeilToInt(score - this.BellThresholds[numberOfBells] * this.maxScore)) + " TO NEXT BELL";
		}
		
		// The checkpoint and analytics event both record the bell count for the level.
		TestFlightSDK.PassCheckpoint("Level " + this.currentLevelNumber.ToString("D2") + " - " + this.numberOfBells + " Bells");
		
		GA.API.Design.NewEvent("Level:Pass:" + this.numberOfBells + "Bells");
		
	}
	
	IEnumerator ShowEndBells()
	{
		// Reveals one bell every BellShowTime seconds. StopEndBells ends the sequence at its next
		// wake, stopping the bell shown last. The fifth bell plays the big bell sound with ten
		// firework bursts, others one. The last bell shown asks for a review, and with zero bells
		// nothing happens.
		this.doEndBellStop = false;
		GUIShowEndBells bellShow = FindObjectOfType(typeof(GUIShowEndBells)) as GUIShowEndBells;
		if (bellShow == null)
		{
			Debug.LogWarning("Could not find GUIShowEndBells");
		}
		for (int i = 0; i < numberOfBells; i++)
		{
			// WaitForSeconds uses scaled time, so the sequence halts while Time.timeScale is 0.
			yield return new WaitForSeconds(BellShowTime);
			if (doEndBellStop)
			{
				if (i > 0)
				{
					bellShow.StopBell(i-1);
				}
				break;
			}
			else
			{
				bellShow.SetBell(i, true);
				
				if (i == 4)
				{
					AudioController.Play("Big_Bell");
				}
				else
				{
					AudioController.Play("Bell");
				}
			
				int numberOfFireworks = 1;
				if (i == 4)
				{
					numberOfFireworks = 10;
				}
				for (int j = 0; j < numberOfFireworks; j++)
				{
					// Bursts are staggered 0.15 seconds apart starting at 0.2, so ten bursts span
					// 0.2 to 1.55 seconds.
					Invoke("SpawnEndFireworks", 0.2f + (j * 0.15f));
				}
				
				//If last bell, show review panel
				if (i == numberOfBells - 1)
				{
					this.AskForReview();
				}
			}
		}
	}
	
	private void StopEndBells()
	{
		doEndBellStop = true;
	}
	
	private void SpawnEndFireworks()
	{
		// Invoke calls still pending when the bells stop will still fire, so each one checks
		// doEndBellStop first.
		if (doEndBellStop)
		{
			return;
		}
		// Integer Random.Range excludes its upper bound, so any of the four effects can be picked
		// and side is 0 or 1.
		int randomExplosionType = Random.Range(0, fireworkExplosionEffects.Length);
		float height = Random.Range(-200f, 300f);
		// x is picked from the left band between adjusted -450 and -300 and mirrored to the right
		// when side is 1; height ranges from -200 to 300.
		float xPos = Random.Range(Utilities.GetAdjustedGameScreenPosition(-450f), Utilities.GetAdjustedGameScreenPosition(-300f));
		int side = Random.Range(0, 2);
		//The exSprites don't always animate correctly on instantiate, hence reloading them every time
		GameObject animObj = (GameObject) Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/" + fireworkExplosionEffects[randomExplosionType], typeof(GameObject)));
		exScreenPosition temp = animObj.AddComponent<exScreenPosition>();
		temp.anchor = exPlane.Anchor.MidCenter;
		if (side == 0)
		{
			temp.x = xPos;
			temp.y = height;
		}
		else
		{
			temp.x = xPos * -1f;
			temp.y = height;
		}
		AudioController.Play("Firework", 0.5f);
	}
	
	IEnumerator IncrementScore()
	{
		// Adds the multiplier every ScoreIncrementTimer seconds while sailing, so with a
		// multiplier of 0 the score stays put.
		while (startMoving)
		{
			yield return new WaitForSeconds(ScoreIncrementTimer);
			score += 1 * multiplier;
			ScoreLabel.text = string.Format("SCORE: {0:00000}", score);
		}
	}
	
	IEnumerator IncrementMultiplier()
	{
		while (startMoving)
		{
			yield return new WaitForSeconds(MultiplierIncrementTimer);
			// Raises the multiplier by one per MultiplierIncrementTimer until it equals the number
			// of objects in the boat; from X 1 with three pieces it reaches X 3 after two steps.
			if (multiplier < InsideBoat.GetInstance().NumberOfObjectsInside())
			{
				multiplier += 1;
				MultiplierLabel.text = string.Format("X {0}", multiplier);
			}
		}
	}
	
	public void AddCreatedGameObject(GameObject item)
	{
		// Registers an object for DeleteGameObjects to remove.
		activeGameObjects.Add(item);
	}
	
	//Destroy any GameObjects alive in the scene that have been instantitated by Game Manager
	//This includes cargo, cargo labels etc.
	private void DeleteGameObjects()
	{
		foreach(GameObject element in activeGameObjects)
		{
			// Objects are destroyed immediately, before the reload that several transitions
			// perform right after this call.
			DestroyImmediate(element);
		}
		activeGameObjects.Clear();
		// Also hides the waves, moves them back to the origin and zeroes score and multiplier.
		Waves.GetComponent<WaveCreator>().HideWaves();
		Waves.transform.position = Vector3.zero;
		multiplier = 0;
		score = 0;
	}
	
	//The pause button gets called by sending the button as an argument - this ensures that the same pause button deactivates/reactivates
	private void SetPaused(bool isPaused, GameObject caller)
	{
		// Freezes or resumes scaled time and swaps the first sprite under caller, inactive ones
		// included, between the play and pause icons. The caller is kept in pauseButton, which
		// transitions without a caller of their own pass back here.
		UISprite[] pauseSprites = caller.GetComponentsInChildren<UISprite>(true);
		this.pauseButton = caller;
		
		if (pauseSprites.Length == 0)
		{
			Debug.LogWarning("Failed to find pause button sprite");
		}
		
		if (isPaused)
		{
			Time.timeScale = 0f;
			//Change sprite
			if (pauseSprites.Length > 0)
			{
				//Sprite
				pauseSprites[0].spriteName = "Pause_Play_Icon";
			}
		}
		else
		{
			Time.timeScale = 1f;
			//Change sprite
			if (pauseSprites.Length > 0)
			{
				//Sprite
				pauseSprites[0].spriteName = "Pause_Pause_Icon";
			}
		}
	}
	
	private void ResetToggled()
	{
		// Calls ResetToggled on every GUIOnClickChangeState in the scene.
		GUIOnClickChangeState[] t = (GUIOnClickChangeState[])FindObjectsOfType(typeof(GUIOnClickChangeState));
		foreach (GUIOnClickChangeState state in t)
		{
			state.ResetToggled();
		}
	}
	
	//Returns the maximum possible score for a given manifest/boat loop iteration
	private int CalculateMaxScore()
	{
		// Models the multiplier climbing from 1, one step per MultiplierIncrementTimer: for i from
		// 1 to n-1 it adds one step's points at multiplier i, then scores the remaining time at
		// multiplier n. With ScrollSpeed 30, timers of 2 and 1 and three pieces this gives 2 + 4,
		// then 26 seconds at 3 for 78, a total of 84.
		int outputScore = 0;
		
		int numberOfObjects = InsideBoat.GetInstance().NumberOfObjectsInside();
		float timeLeftover = this.ScrollSpeed;
		
		for (int i = 1; i < numberOfObjects; i++)
		{	
			if (timeLeftover > 0)
			{
				if (timeLeftover > this.MultiplierIncrementTimer)
				{
					outputScore += Mathf.FloorToInt((this.MultiplierIncrementTimer/this.ScoreIncrementTimer) * i);
					timeLeftover -= this.MultiplierIncrementTimer;
				}
				else //Case where the timeleftover time length is less than one
				{
					// When less than one step of time remains, only that remainder is scored and
					// the time budget is used up.
					outputScore += Mathf.FloorToInt((timeLeftover/ScoreIncrementTimer) * i);
					timeLeftover -= timeLeftover;
				}
			}
		}
		
		
		if (timeLeftover > 0)
		{		
			outputScore += Mathf.FloorToInt((timeLeftover/ScoreIncrementTimer) * numberOfObjects);
		}
		
		// Adds each boat piece's successPoints; three pieces at 10 points bring the example to
		// 114.
		for(int i = 0; i < InsideBoat.GetInstance().NumberOfObjectsInside(); ++i)
		{
			outputScore += InsideBoat.GetInstance().GetObject(i).GetComponent<CargoSettingsInGame>().successPoints;
		}
		
		// Five points are subtracted, so the example ends at 109.
		outputScore -= 5; //Compensates for inaccuracies and ensures 5 star levels are possible
		
		Debug.Log(outputScore);
		
		return outputScore;
	}
	
	//On transitions, set the pause/play button to the correct state
	private void SetPauseButtonStates(bool isManifest)
	{
		// Sets the pair of states the pause button toggles between: ManifestPause and Manifest
		// before embarking, InGamePause and InGame during a run.
		GUIOnClickChangeState temp = PauseButton.GetComponent<GUIOnClickChangeState>();
		
		if (isManifest)
		{
			temp.StateName1 = GameManager.StateName.ManifestPause;
			temp.StateName2 = GameManager.StateName.Manifest;
		}
		else
		{
			temp.StateName1 = GameManager.StateName.InGamePause;
			temp.StateName2 = GameManager.StateName.InGame;
		}
	}
	
	//Set the restart button to the correct state
	private void SetRestartButtonStates(bool isManifest)
	{
		// In the manifest, restart goes through ManifestRestarting; in a run it targets Manifest,
		// matching the transitions on the two pause states.
		GUIOnClickChangeState temp = RestartButton.GetComponent<GUIOnClickChangeState>();
		
		if (isManifest)
		{
			temp.StateName1 = GameManager.StateName.ManifestRestarting;
		}
		else
		{
			temp.StateName1 = StateName.Manifest;
		}
	}
	
	private void LoadMainMenuGraphics()
	{
		//Dock
		GameObject dock = (GameObject) Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/" + "Dock_Start", typeof(GameObject)));
		dock.transform.parent = GUITransitionManager.getInstance().MainMenuBackground.transform;
		exSprite dockSprite = dock.GetComponent<exSprite>();
		
		// orthographicSize times 2 times aspect is the view width in world units; the dock's left
		// edge is placed at the left edge of the screen, 12 units below centre.
		float worldWidth = CameraGame.camera.orthographicSize * 2f * CameraGame.camera.aspect;
		dock.transform.localPosition = new Vector3(worldWidth / -2f + dockSprite.width / 2f, -12f, dock.transform.localPosition.z);
	}
	
	private void DoFading(bool fadeIn)
	{
		// A fade in runs alpha from 1 to 0; a fade out activates the overlay and runs it from 0 to
		// 1. Update drives the alpha from fadeStartTime.
		if (fadeIn)
		{
			fadeFrom = 1f;
			fadeTo = 0f;
		}
		else
		{
			FadeOut.SetActive(true);
			fadeFrom = 0f;
			fadeTo = 1f;
		}
		fadeStartTime = Time.time;
		currentlyFading = true;
	}
	
	private void ChangeStateFailure()
	{
		// Invoked with a delay from cargoLeftScreen. It logs the fail event and requests
		// InGameFailure, which only the running state accepts.
		GA.API.Design.NewEvent("Level:Fail");
		changeState(StateName.InGameFailure, this.gameObject);
	}
	
	private void AskForReview()
	{
		// Shows the platform plugin's review prompt with fixed arguments; ShowEndBells calls this
		// after the last bell.
		EtceteraAndroid.askForReview(3, 0, 1, "Game review", "Enjoying Cargo Chaos? Take a moment and rate our game.", false);
	}
}

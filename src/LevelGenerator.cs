/*
 * Builds a playable level from an XML text asset and lays out its scene objects relative to the
 * camera's visible width. Awake records the singleton and the default background colours and wave
 * position, which ResetBackgroundSettings later restores, so Awake must run before any other call.
 * GenerateLevel parses the level-wide settings into fields, hands the boat speed to GameManager,
 * computes ratio and then calls CreateStaticObjects. CreateStaticObjects uses those fields to
 * build the manifest buttons, docks, boat, wave points, event creatures and background, and
 * SpawnCargo uses ratio, so both need GenerateLevel to have run first. Each object created here is
 * registered through GameManager.AddCreatedGameObject.
 */
using UnityEngine;

public class LevelGenerator : MonoBehaviour {
	
	
	public string LevelName = "Level01";
	public GameObject GameRoot;
	public GameObject ManifestGrid;
	public GameObject SunTop;
	public GameObject SunBottom;
	public RageSpline BackgroundGradientMid;
	public RageSpline BackgroundGradientTop;
	public RageSpline BackgroundGradientBottom;
	public GameObject BackgroundWave;	
	public GameObject Rain;
	public GameObject Stars;
	
	
	/// <summary>
	/// Set in Awake and returned by getInstance; it holds the most recently awakened
	/// LevelGenerator, or null before any Awake.
	/// </summary>
	private static LevelGenerator instance;
	
	private GameObject levelCamera;
	/// <summary>
	/// Visible width of the orthographic camera in world units, set in GenerateLevel. Dividing a
	/// width in the same units by it gives a fraction of the viewport width, e.g. size 5 and aspect
	/// 1.5 give 15.
	/// </summary>
	private float ratio;
	
	private TextAsset levelData;
	private XMLNode xmlNodes;
	private XMLNodeList xmlNodeList;
	
	private GameObject cargoParent;
	private Vector3 dockPosition;
	private float dockWidth;
	private bool showSunShafts;
	private bool sunShaftsAtBottom;
	private bool showRain;
	private bool showStars;
	private Color backgroundTopColour;
	private Color backgroundBottomColour;
	private float boatSpeed;
	private float boatFriction;
	/// <summary>
	/// These two flags are only copied onto the WaveCreator before its points are loaded.
	/// </summary>
	private bool isAbsoluteX;
	private bool isAbsoluteXLast2Points;
	
	/// <summary>
	/// Captured in Awake from the scene's inspector values so ResetBackgroundSettings can return to
	/// them after a level has recoloured the background.
	/// </summary>
	private Color defaultBackgroundTopColour;
	private Color defaultBackgroundBottomColour;
	private Vector3 defaultBackgroundWavePosition;
	
	public void Awake()
	{
		LevelGenerator.instance = this;
		
		//warnings for unassigned variables:
		if (GameRoot == null) Debug.LogWarning("GameRoot has not been assigned");
		if (ManifestGrid == null) Debug.LogWarning("ManifestGrid has not been assigned");
		if (SunTop == null) Debug.LogWarning("SunTop has not been assigned");
		if (SunBottom == null) Debug.LogWarning("SunBottom has not been assigned");
		if (BackgroundGradientMid == null) Debug.LogWarning("BackgroundGradientMid has not been assigned");
		if (BackgroundGradientTop == null) Debug.LogWarning("BackgroundGradientTop has not been assigned");
		if (BackgroundGradientBottom == null) Debug.LogWarning("BackgroundGradientBottom has not been assigned");
		if (BackgroundWave == null) Debug.LogWarning("BackgroundWave has not been assigned");
		if (Rain == null) Debug.LogWarning("Rain has not been assigned");
		if (Stars == null) Debug.LogWarning("Stars has not been assigned");
		
		// The warnings above only log; any unassigned field among those read or toggled below
		// still fails at its first use here.
		this.levelCamera = Camera.mainCamera.gameObject;
		this.defaultBackgroundTopColour = BackgroundGradientMid.fillColor1;
		this.defaultBackgroundBottomColour = BackgroundGradientMid.fillColor2;
		this.defaultBackgroundWavePosition = BackgroundWave.transform.position;
		// GameManager receives the wave object itself, so anything it does to that object shows up
		// here, and the position saved just above is what later resets restore.
		GameManager.getInstance().BackgroundWaves = BackgroundWave;
		
		this.BackgroundWave.SetActive(false);
		this.SunTop.SetActive(true);
		this.SunBottom.SetActive(false);
		this.Rain.SetActive(false);
		this.Stars.SetActive(false);
	}
	
	public static LevelGenerator getInstance() 
	{
		return LevelGenerator.instance;
	}
	
	//=========================================================================================
	// GameRoot - Object that parents everything in the world
	//          - Cargo items are children of this
	// ManifestGrid - 2DToolKit GUI Grid component that holds cargo buttons GUI Objects
	// SunTop - Sun Top prefab
	// SunBottom - Sun Bottom prefab
	// BackgroundGradientMid - background object that shows color change (set at edit/runtime), MOVING
	// BackgroundGradientTop - background object that shows color change (set at edit/runtime), FIXED
	// BackgroundGradientBottom - background object that shows color change (set at edit/runtime), FIXED
	// BackgroundWave - backgroupd clouds and Earth
	// Rain - play mode rain prefab
	// Star - play mode stars prefab
	//========================================================================================
	
	public void GenerateLevel(TextAsset level)
	{
		// Puts the camera back at x 0 before any ViewportToWorldPoint call, because those results
		// depend on where the camera is. Levels therefore lay out from the same origin on every
		// load, whatever scrolling happened before.
		this.levelCamera.transform.position = new Vector3(0, this.levelCamera.transform.position.y, this.levelCamera.transform.position.z);
		
		XMLParser xmlParser = new XMLParser();
		levelData = level;
		
		// A null asset stops here after the camera reset, leaving the settings of the previous
		// level and creating nothing.
		if (!levelData)
			return;
		
		xmlNodes = xmlParser.Parse(levelData.text);
		// Tags read without a null check are required: a missing one makes GetValue run on a null
		// node, and text that is not a boolean or number makes Parse throw. Either way the level
		// is only partly built.
		showSunShafts = bool.Parse(xmlNodes.GetNode("level>0>show_sun_shafts>0").GetValue("_text"));
		// Optional tags such as this one and show_stars default to false when absent.
		sunShaftsAtBottom = xmlNodes.GetNode("level>0>sun_shafts_at_bottom>0") == null ? false : bool.Parse(xmlNodes.GetNode("level>0>sun_shafts_at_bottom>0").GetValue("_text"));
		showRain = bool.Parse(xmlNodes.GetNode("level>0>show_rain>0").GetValue("_text"));
		showStars = xmlNodes.GetNode("level>0>show_stars>0") == null ? false : bool.Parse(xmlNodes.GetNode("level>0>show_stars>0").GetValue("_text"));
		boatSpeed = float.Parse(xmlNodes.GetNode("level>0>boat_speed>0").GetValue("_text"));
		boatFriction = float.Parse(xmlNodes.GetNode("level>0>boat_friction>0").GetValue("_text"));
		isAbsoluteX = bool.Parse(xmlNodes.GetNode("level>0>is_absolute_x>0").GetValue("_text"));
		isAbsoluteXLast2Points = bool.Parse(xmlNodes.GetNode("level>0>is_absolute_x_last_2_points>0").GetValue("_text"));
		
		XMLNode colNode = xmlNodes.GetNode("level>0>background_top_colour>0");
			// Each channel is written as 0 to 255 and scaled to Unity's 0 to 1 range, e.g. r="128"
			// becomes 128 / 255, about 0.502.
			backgroundTopColour = new Color(float.Parse(colNode.GetValue("@r")) / 255.0f, float.Parse(colNode.GetValue("@g")) / 255.0f, float.Parse(colNode.GetValue("@b")) / 255.0f, float.Parse(colNode.GetValue("@a")) / 255.0f);
		colNode = xmlNodes.GetNode("level>0>background_bottom_colour>0");
			backgroundBottomColour = new Color(float.Parse(colNode.GetValue("@r")) / 255.0f, float.Parse(colNode.GetValue("@g")) / 255.0f, float.Parse(colNode.GetValue("@b")) / 255.0f, float.Parse(colNode.GetValue("@a")) / 255.0f);
			
		GameManager.getInstance().ScrollSpeed = boatSpeed;
		
		// Must be computed before CreateStaticObjects, which uses it for every viewport placement.
		ratio = Camera.mainCamera.orthographicSize * 2.0f * Camera.mainCamera.aspect;
		
		CreateStaticObjects();		
	}
	
	/// <summary>
	/// Instantiates a cargo prefab, places it against the left screen edge and applies overrides. A
	/// negative mass, friction, failPoints or successPoints keeps the prefab's own value.
	/// </summary>
	public void SpawnCargo(string name, float mass, float friction1, float friction2, int failPoints, int successPoints) {
		// Prefabs are looked up in a folder named by the texture loader's size percentage, so the
		// same cargo name loads art at the current resolution.
		GameObject cargo = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/Cargo/" + name, typeof(GameObject))) as GameObject;
		cargo.transform.parent = GameRoot.transform;
		
		exSprite cargoSprite = cargo.GetComponentInChildren<exSprite>();
		// Half the sprite's width as a viewport fraction puts its centre so its left edge touches
		// the screen's left edge. A 3-unit sprite with ratio 15 gives x 0.1, and y 0.5 is
		// mid-screen.
		Vector3 pos = Camera.mainCamera.ViewportToWorldPoint(new Vector3(cargoSprite.width / ratio / 2.0f, 0.5f, Camera.mainCamera.nearClipPlane));			
		// Keeps the prefab's own z so depth ordering is unchanged.
		Vector3 cargoPos = new Vector3(pos.x, pos.y, cargo.transform.position.z);
		cargo.transform.position = cargoPos;
		
		
		CargoSettingsInGame cargoSettings = cargo.GetComponent<CargoSettingsInGame>() as CargoSettingsInGame;
		if (mass >= 0) {
			// Inactive children are included. Bodies without CargoMassPercentage get an equal
			// share, counted over all bodies: mass 10 across 4 plain bodies gives 2.5 each, while
			// a body with MassPercentage 0.5 gets 5.
			Rigidbody[]  allRigids = cargo.GetComponentsInChildren<Rigidbody>(true);
			foreach (Rigidbody rigid in allRigids) {
				//find cargo component
				CargoMassPercentage cmp = rigid.GetComponent<CargoMassPercentage>();
				if (cmp == null) {
					rigid.mass = mass / allRigids.Length;
				} else {
					rigid.mass = mass * cmp.MassPercentage;
				}
			}
		}
		
		//CargoFriction1 is the main one
		if (friction1 >= 0 && friction2 < 0) {
			CargoFriction1[] allFriction1 = cargo.GetComponentsInChildren<CargoFriction1>(true);
			Collider col1 = allFriction1[0].GetComponent<Collider>();
			
			// Writing to sharedMaterial changes the PhysicMaterial asset itself, so every collider
			// using that material takes the new value.
			col1.sharedMaterial.dynamicFriction = friction1;
			col1.sharedMaterial.staticFriction = friction1;
		} else if (friction1 >= 0 && friction2 >= 0) {
			CargoFriction1[] allFriction1 = cargo.GetComponentsInChildren<CargoFriction1>(true);
			CargoFriction2[] allFriction2 = cargo.GetComponentsInChildren<CargoFriction2>(true);
			
			Collider col1 = allFriction1[0].GetComponent<Collider>();
			Collider col2 = allFriction2[0].GetComponent<Collider>();
			
			col1.sharedMaterial.dynamicFriction = friction1;
			col1.sharedMaterial.staticFriction = friction1;
			col2.sharedMaterial.dynamicFriction = friction2;
			col2.sharedMaterial.staticFriction = friction2;
		}
		
		
		
		// cargoSettings is dereferenced only when a points override is given, so a prefab without
		// CargoSettingsInGame still spawns when both are negative.
		if (failPoints >= 0) cargoSettings.failPoints = failPoints;
		if (successPoints >= 0) cargoSettings.successPoints = successPoints;
		
		GameManager.getInstance().AddCreatedGameObject(cargo);
	}
	
	/// <summary>
	/// Passes -1 for every override, meaning the spawned cargo keeps its prefab settings.
	/// </summary>
	public GameObject AddCargoButton(string cargoName, int addCargoCount, bool repositionAfterAdd) {
		return AddCargoButton(cargoName, addCargoCount, repositionAfterAdd, -1, -1, -1, -1, -1);
	}
	
	/// <summary>
	/// Finds or creates the manifest button for a cargo and adjusts its count, which lives only in
	/// the label text as "X n". The overrides are stored on a button only when it is created;
	/// adding to an existing button leaves them unchanged.
	/// </summary>
	public GameObject AddCargoButton(string cargoName, int addCargoCount, bool repositionAfterAdd, float mass, float friction1, float friction2, int failPoints, int successPoints){
		GUIOnClickSpawnCargo[] allCargoButtons = ManifestGrid.GetComponentsInChildren<GUIOnClickSpawnCargo>(true);
		GameObject cargoButton = null;
		foreach (GUIOnClickSpawnCargo button in allCargoButtons) {
			// Instantiated buttons carry Unity's "(Clone)" suffix, so the prefab name plus that
			// suffix identifies an existing button. Inactive buttons are searched too, and if
			// several match, the last one wins.
			if (button.transform.name == ("Button - Manifest - " + cargoName + "(Clone)")) {
				cargoButton = button.gameObject;
			} else {
				continue;
			}
		}
		
		if (cargoButton == null) {
			cargoButton = Instantiate(Resources.Load("GUI/Button - Manifest - " + cargoName, typeof(GameObject))) as GameObject;
			cargoButton.transform.parent = ManifestGrid.transform;
			// Scale and position are reset so the UIGrid alone decides where the button sits once
			// it repositions.
			cargoButton.transform.localScale = Vector3.one;
			cargoButton.transform.localPosition = Vector3.zero;
		
			UILabel label = cargoButton.GetComponentsInChildren<UILabel>(true)[0];
			label.text = "X " + addCargoCount;
			
			CargoSettingsUIButton csui = cargoButton.GetComponentsInChildren<CargoSettingsUIButton>(true)[0];
			// Kept on the button so the values can reach SpawnCargo when it is clicked.
			csui.mass = mass;
			csui.friction1 = friction1;
			csui.friction2 = friction2;
			csui.failPoints = failPoints;
			csui.successPoints = successPoints;
			
			GameManager.getInstance().AddCreatedGameObject(cargoButton);
			// Only new buttons can trigger a reposition. Batch callers pass false and reposition
			// once at the end.
			if (repositionAfterAdd) {
				ManifestGrid.GetComponent<UIGrid>().Reposition();
			}
			return cargoButton;
		} else {
			UILabel label = cargoButton.GetComponentsInChildren<UILabel>(true)[0];
			// Substring(2) drops the "X " prefix. "X 3" with addCargoCount -1 gives 2, and a label
			// in any other format makes int.Parse throw.
			int newCount = int.Parse(label.text.Substring(2)) + addCargoCount;
			// A button comes back into view when its count rises from 0, and it is hidden once the
			// count reaches 0 or below. The label is still updated, so a negative count is kept.
			if (int.Parse(label.text.Substring(2)) == 0 && newCount > 0) cargoButton.SetActive(true);
			if (newCount <= 0) cargoButton.SetActive(false);
			label.text = "X " + newCount;
			return cargoButton;
		}
	}
	
	/// <summary>
	/// Returns the sun, weather, gradients and wave object to the state Awake captured. The fixed
	/// top and bottom strips get one flat colour each, matching the mid gradient's two ends.
	/// </summary>
	public void ResetBackgroundSettings() {
		SunTop.SetActive(true);
		SunBottom.SetActive(false);
		Rain.SetActive(false);
		Stars.SetActive(false);
		
		BackgroundGradientMid.fillColor1 = defaultBackgroundTopColour;
		BackgroundGradientMid.fillColor2 = defaultBackgroundBottomColour;
		// RefreshMesh is called after each pair of colour changes, which only show once the spline
		// mesh is rebuilt.
		BackgroundGradientMid.RefreshMesh();
		
		BackgroundGradientTop.fillColor1 = defaultBackgroundTopColour;
		BackgroundGradientTop.fillColor2 = defaultBackgroundTopColour;
		BackgroundGradientTop.RefreshMesh();
		
		BackgroundGradientBottom.fillColor1 = defaultBackgroundBottomColour;
		BackgroundGradientBottom.fillColor2 = defaultBackgroundBottomColour;
		BackgroundGradientBottom.RefreshMesh();
		
		BackgroundWave.transform.position = defaultBackgroundWavePosition;
		BackgroundWave.SetActive(false);
		Rain.SetActive(false);
	}
	
	/// <summary>
	/// Creates every object the level needs, in the order below. The boat placement reads dockWidth
	/// from the start dock, and the waves must be filled before CreateWaves, so these steps must
	/// keep their order.
	/// </summary>
	private void CreateStaticObjects() {
		GameObject insideScreen = Instantiate(Resources.Load("Game/InsideScreen", typeof(GameObject))) as GameObject;
		insideScreen.transform.parent = Camera.main.transform;
		// The offset is the negative of the camera's local z: with the camera at local z -10 the
		// object sits 10 units along the camera's local z, which is the parent's z 0 when the
		// camera is neither rotated nor scaled.
		insideScreen.transform.localPosition = new Vector3(0f, 0f, -1f * Camera.main.transform.localPosition.z);
		GameManager.getInstance().InsideScreenObject = insideScreen;
		GameManager.getInstance().AddCreatedGameObject(insideScreen);
		
		
		// The insideScreen variable is reused below for each newly created object, so GameManager
		// must already hold what it needs from the previous one.
		xmlNodeList = xmlNodes.GetNodeList("level>0>cargo");
		if (xmlNodeList != null && xmlNodeList.Count > 0) {
			foreach(XMLNode node in xmlNodeList) {
				//first look for any already existing Cargo button
				if (node.GetValue("@friction2") == null) {
					insideScreen = AddCargoButton(node.GetValue("@name"), int.Parse(node.GetValue("@count")), false, float.Parse(node.GetValue("@mass")), float.Parse(node.GetValue("@friction1")), -1, int.Parse(node.GetValue("@failPoints")), int.Parse(node.GetValue("@successPoints")));
				} else {
					insideScreen = AddCargoButton(node.GetValue("@name"), int.Parse(node.GetValue("@count")), false, float.Parse(node.GetValue("@mass")), float.Parse(node.GetValue("@friction1")), float.Parse(node.GetValue("@friction2")), int.Parse(node.GetValue("@failPoints")), int.Parse(node.GetValue("@successPoints")));
				}
			}
			// Each button was added without repositioning, so the grid is laid out once after the
			// whole list.
			ManifestGrid.GetComponent<UIGrid>().Reposition();
		} else {
			Debug.LogWarning("Failed to read the cargo XML node list");
		}

		
		
		//needed for cargo go under sea floor
		insideScreen = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/Dock_Start", typeof(GameObject))) as GameObject;
		insideScreen.transform.parent = GameRoot.transform;
		exSprite insideScreenSprite = insideScreen.GetComponent<exSprite>();
		var screenViewTweener = insideScreen.GetComponent<exViewportPosition>();
		if (!screenViewTweener)
			screenViewTweener = insideScreen.AddComponent<exViewportPosition>();
		// exViewportPosition keeps the dock at these viewport coordinates. Half its width as a
		// fraction puts its left edge on the screen's left edge, 20% up from the bottom.
		screenViewTweener.x = insideScreenSprite.width / ratio / 2.0f;
		screenViewTweener.y = 0.2f;
		GameManager.getInstance().Dock = insideScreen;
		dockPosition = Camera.mainCamera.ViewportToWorldPoint(new Vector3(screenViewTweener.x, screenViewTweener.y, Camera.mainCamera.nearClipPlane));
		// Stored in sprite width units and used below to put the boat just past this dock.
		dockWidth = insideScreenSprite.width;
		GameManager.getInstance().AddCreatedGameObject(insideScreen);
		
		//end of level, dock at the end
		insideScreen = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/Dock_Finish", typeof(GameObject))) as GameObject;
		insideScreen.transform.parent = GameRoot.transform;
		exSprite backdropSprite = insideScreen.GetComponent<exSprite>();
		screenViewTweener = insideScreen.GetComponent<exViewportPosition>();
		if (!screenViewTweener)
			screenViewTweener = insideScreen.AddComponent<exViewportPosition>();
		// Adding 1 puts the finish dock's left edge on the screen's right edge at the start, e.g.
		// 1 + 3 / 15 / 2 = 1.1.
		screenViewTweener.x = 1.0f + (backdropSprite.width / ratio / 2.0f);
		screenViewTweener.y = 0.3f;
		GameManager.getInstance().Finish = insideScreen;
		GameManager.getInstance().AddCreatedGameObject(insideScreen);
		
		//boat
		insideScreen = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/Boat", typeof(GameObject))) as GameObject;
		insideScreen.transform.parent = GameRoot.transform;
		exSprite boatSprite = insideScreen.GetComponentInChildren<exSprite>();
		// The x coordinate is the start dock's full width as a fraction plus a bit more than half
		// the boat's width, since it divides by 1.9 rather than 2. Dock 3, boat 2 and ratio 15
		// give 0.2 + 0.0702, so the boat's left edge sits slightly past the dock.
		Vector3 boatPos = Camera.mainCamera.ViewportToWorldPoint(new Vector3((dockWidth / ratio) + (boatSprite.width / ratio / 1.9f), 0.3f, Camera.mainCamera.nearClipPlane));
		Transform body = insideScreen.transform.FindChild("Body");
		insideScreen.transform.position = new Vector3(boatPos.x, boatPos.y, insideScreen.transform.position.z);
		// The first collider, inactive ones included, gets the level's boat friction through its
		// shared material.
		Collider boatCollider = insideScreen.GetComponentsInChildren<Collider>(true)[0];
		boatCollider.sharedMaterial.dynamicFriction = boatFriction;
		boatCollider.sharedMaterial.staticFriction = boatFriction;
		// The camera follows the Body child rather than the boat root.
		levelCamera.GetComponent<CameraFollow>().target = body;
		GameManager.getInstance().Boat = insideScreen;
		GameManager.getInstance().AddCreatedGameObject(insideScreen);
		
		// waves
		WaveCreator waves = this.gameObject.GetComponent<WaveCreator>();
		//clear any waves points (if restarting existing level, we don't want any points left over
		waves.wavePoints.Clear();
		// The flags are set before the points are loaded and CreateWaves runs.
		waves.isAbsoluteX = this.isAbsoluteX;
		waves.isAbsoluteXLast2Points = this.isAbsoluteXLast2Points;
		
		//control points
		xmlNodeList = xmlNodes.GetNodeList("level>0>wave_points>0>point");
		// Points are added in document order; each attribute is required and Parse throws on bad
		// text.
		foreach(XMLNode node in xmlNodeList) {
			WaveCreator.PointDetail pd = new WaveCreator.PointDetail();
			pd.UsePoint = bool.Parse(node.GetValue("@use"));
			pd.Editable = bool.Parse(node.GetValue("@editable"));
			pd.PointX = float.Parse(node.GetValue("@x"));
			pd.PointY = float.Parse(node.GetValue("@y"));			
			pd.PointControlX = float.Parse(node.GetValue("@controlX"));
			pd.PointControlY = float.Parse(node.GetValue("@controlY"));			
			waves.wavePoints.Add(pd);
		}
		// Runs only once the full list of points is in place.
		waves.CreateWaves();
		GameManager.getInstance().Waves = this.gameObject;
		
		// animated creatures 
		xmlNodeList = xmlNodes.GetNodeList("level>0>events>0>event");
		if (xmlNodeList != null) {
			foreach(XMLNode node in xmlNodeList) {
				GameObject squid = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/Events/" + node.GetValue("@name"), typeof(GameObject))) as GameObject;
				
				// The balloon is parented to the camera with unit scale, so it stays on screen;
				// its XML position attributes are not read.
				if (node.GetValue("@name").Equals("Psychic_Balloon")) {
					squid.transform.parent = Camera.main.transform;
					squid.transform.localScale = Vector3.one;
					GameManager.getInstance().PsychicBalloon = squid;
				} else {
					// Other creatures are placed in the local space of the first RageSpline among
					// this object's children, using appearX, y and z.
					squid.transform.parent = this.gameObject.GetComponentInChildren<RageSpline>().transform;
					squid.transform.localPosition = new Vector3(float.Parse(node.GetValue("@appearX")), float.Parse(node.GetValue("@y")), float.Parse(node.GetValue("@z")));
					
					// An empty marker at disappearX on the same spline is handed to SquidControl.
					// It is registered with GameManager so it is tracked like the creature.
					GameObject disappearPos = new GameObject(node.GetValue("@name") + "_Disappear");
					disappearPos.transform.parent = this.gameObject.GetComponentInChildren<RageSpline>().transform;
					disappearPos.transform.localPosition = new Vector3(float.Parse(node.GetValue("@disappearX")), 0.0f, 0.0f);
					squid.GetComponent<SquidControl>().SetDisappearObject(disappearPos.transform);
					GameManager.getInstance().AddCreatedGameObject(disappearPos);
				}
				GameManager.getInstance().AddCreatedGameObject(squid);
			}
		}
		
		
		
		//sun rays
		this.SunTop.SetActive(showSunShafts && !sunShaftsAtBottom);
		this.SunBottom.SetActive(showSunShafts && sunShaftsAtBottom);
		
		//background
		this.BackgroundGradientMid.fillColor1 = backgroundTopColour;
		this.BackgroundGradientMid.fillColor2 = backgroundBottomColour;
		this.BackgroundGradientMid.RefreshMesh();

		this.BackgroundGradientTop.fillColor1 = backgroundTopColour;
		this.BackgroundGradientTop.fillColor2 = backgroundTopColour;
		this.BackgroundGradientTop.RefreshMesh();
		
		this.BackgroundGradientBottom.fillColor1 = backgroundBottomColour;
		this.BackgroundGradientBottom.fillColor2 = backgroundBottomColour;
		this.BackgroundGradientBottom.RefreshMesh();		
		
		// Restores the wave object's position from Awake before showing it, so a restarted level
		// does not start with it where the last level left it.
		this.BackgroundWave.transform.position = defaultBackgroundWavePosition;
		this.BackgroundWave.SetActive(true);
		this.Rain.SetActive(showRain);
		this.Stars.SetActive(showStars);
		
		GameManager.getInstance().SetRaining(showRain);
		
		// background objects (if needed)
		xmlNodeList = xmlNodes.GetNodeList("level>0>background_objects>0>background_object");
		if (xmlNodeList != null) {
			foreach(XMLNode node in xmlNodeList) {
				GameObject backgroundObj = Instantiate(Resources.Load("Game/" + GUITextureLoader.getInstance().GetTextureSizePecentage() + "/Background_Objects/" + node.GetValue("@name"), typeof(GameObject))) as GameObject;
				backgroundObj.transform.parent = this.BackgroundWave.transform;
				// Parented to the wave object so they move with it; a local z of -2 fixes their
				// depth within it.
				backgroundObj.transform.localPosition = new Vector3(float.Parse(node.GetValue("@x")), float.Parse(node.GetValue("@y")), -2f);
				GameManager.getInstance().AddCreatedGameObject(backgroundObj);
			}
		}
	}
}

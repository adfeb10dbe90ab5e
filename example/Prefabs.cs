// The prefabs that the scripts load, for the 25, 50 and 100 tiers where the path has a tier:
// placeholders with the components the scripts look up, no art.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

public static class Prefabs
{
	/// <summary>
	/// Each tiered path gets one entry per tier here, so every asset that goes through Tiered is
	/// registered three times, under Game/25/, Game/50/ and Game/100/.
	/// </summary>
	public static readonly string[] Tiers = { "25", "50", "100" };
	/// <summary>
	/// CargoPrefab builds Bomb, Fireworks and Helium as composites and adds extra scripts for Box,
	/// Animal, TRex and Dynamite. Any other name added here gets only the common body, settings,
	/// friction and bang noise. The same name also goes into the manifest button's path and sprite.
	/// </summary>
	public static readonly string[] Cargo = { "Box", "Animal", "TRex", "Dynamite", "Bomb", "Fireworks", "Helium" };
	public static readonly string[] BackgroundObjects = { "Island", "Lighthouse" };

	/// <summary>
	/// For example, Tiered("Boat") gives Game/25/Boat, Game/50/Boat and Game/100/Boat, in the order
	/// of Tiers.
	/// </summary>
	static string[] Tiered(string path) { return Tiers.Select(t => "Game/" + t + "/" + path).ToArray(); }

	/// <summary>
	/// Hands Host.Asset a factory together with the path or paths it answers to. Each lambda
	/// captures the name it builds, so every path produces its own variant instead of sharing one.
	/// </summary>
	public static void Register()
	{
		Host.Asset(() => new Material { name = "RageSplineMaterial" }, "RageSplineMaterial");
		TextureLoader();
		Host.Asset(LevelButton, "GUI/Button - Level");
		// A foreach variable is a fresh variable on each pass, so each manifest lambda keeps its
		// own cargo name.
		foreach (string cargo in Cargo) Host.Asset(() => ManifestButton(cargo), "GUI/Button - Manifest - " + cargo);
		Host.Asset(() => PointsLabel("Label - Lose Points"), "GUI/Label - Lose Points");
		Host.Asset(() => PointsLabel("Label - Gain Points"), "GUI/Label - Gain Points");
		Host.Asset(InsideScreenTrigger, "Game/InsideScreen");
		// Start and finish docks share one factory and differ only in the name the lambda passes.
		Host.Asset(() => Dock("Dock_Start"), Tiered("Dock_Start"));
		Host.Asset(() => Dock("Dock_Finish"), Tiered("Dock_Finish"));
		Host.Asset(Boat, Tiered("Boat"));
		foreach (string cargo in Cargo) Host.Asset(() => CargoPrefab(cargo), Tiered("Cargo/" + cargo));
		Host.Asset(ExplodedFireworks, Tiered("Cargo/Fireworks_Exploded"));
		Host.Asset(Squid, Tiered("Events/Squid"));
		Host.Asset(Balloon, Tiered("Events/Psychic_Balloon"));
		// Each background object is only a named 6 by 4 sprite with no script.
		foreach (string name in BackgroundObjects) Host.Asset(() => { GameObject go = Obj(name, null); ExSprite(go, 6f, 4f); return go; }, Tiered("Background_Objects/" + name));
		Host.Asset(() => Explosion("Explosion"), Tiered("Explosion"));
		Host.Asset(() => Explosion("Explosion_Nuke"), Tiered("Explosion_Nuke"));
		// Builds the names Fireworks_Explosion_01 to Fireworks_Explosion_04. name is declared
		// inside the loop body, so each lambda keeps its own value.
		for (int i = 1; i <= 4; i++)
		{
			string name = "Fireworks_Explosion_0" + i;
			Host.Asset(() => FireworksEffect(name), Tiered(name));
		}
		// Cutscenes are registered only under the 50 and 100 paths, with no 25 variant.
		for (int n = 1; n <= 5; n++)
		{
			// The copy is needed because a for loop shares n across passes. Without it, every
			// cutscene lambda would run with n = 6 and index past the five sound pairs. The path
			// strings use n directly, since they are built at once.
			int number = n;
			Host.Asset(() => Cutscene(number), "Cutscenes/50/Cutscene_" + n, "Cutscenes/100/Cutscene_" + n);
		}
	}

	/// <summary>The texture loader with reference atlases and fonts, one replacement per tier, and the tier buttons.</summary>
	static void TextureLoader()
	{
		// The loop below fills both lists in SD, HD, SHD order. The loader fields read them back
		// by index 0, 1 and 2 in that same order.
		List<GameObject> atlases = new List<GameObject>(), fonts = new List<GameObject>();
		foreach (string tier in new[] { "SD", "HD", "SHD" })
		{
			// What Host.Asset returns for each tier's path is kept, so the loader prefab can point
			// at it.
			atlases.Add(Host.Asset(() => { GameObject a = Obj("Atlas_" + tier, null); Add<UIAtlas>(a); return a; }, "GUI/Atlas_" + tier));
			fonts.Add(Host.Asset(() => { GameObject f = Obj("Font_" + tier, null); Add<UIFont>(f); return f; }, "GUI/Font_" + tier));
		}
		// These two are registered with no path. The loader reaches them only through these
		// variables.
		UIAtlas referenceAtlas = Host.Asset(() => Add<UIAtlas>(Obj("Reference Atlas", null)));
		UIFont referenceFont = Host.Asset(() => Add<UIFont>(Obj("Reference Font", null)));
		// The factory closes over the lists and references above, so each loader it builds refers
		// to the same atlases and fonts.
		Host.Asset(() =>
		{
			GameObject root = Obj("_GUITextureLoader", null);
			// The layer is set before any children are created because Obj copies the parent's
			// layer. The info label and tier buttons therefore land on layer 5.
			root.layer = UILayer;
			GUITextureLoader loader = Add<GUITextureLoader>(root, l =>
			{
				l.ShowDebugControls = true;
				l.ReferenceAtlases = new List<UIAtlas> { referenceAtlas };
				l.SDAtlases = new List<GameObject> { atlases[0] };
				l.HDAtlases = new List<GameObject> { atlases[1] };
				l.SHDAtlases = new List<GameObject> { atlases[2] };
				l.ReferenceFonts = new List<UIFont> { referenceFont };
				l.SDFonts = new List<GameObject> { fonts[0] };
				l.HDFonts = new List<GameObject> { fonts[1] };
				l.SHDFonts = new List<GameObject> { fonts[2] };
				// This list starts empty and is filled by the loop below, one button per tier.
				l.ChangeTextureButtons = new List<UIButton>();
			});
			loader.InfoLabel = Label("Info Label", root, string.Empty, -400f, 300f);
			string[] tiers = { "SD", "HD", "SHD" };
			// The buttons sit 90 apart at y 200: SD at x -450, HD at -360, SHD at -270.
			for (int i = 0; i < tiers.Length; i++)
			{
				GameObject button = Button("Button - " + tiers[i], root, tiers[i], -450f + i * 90f, 200f);
				// The click calls SetTextureResolutionSDButton, HDButton or SHDButton on the root,
				// which holds the GUITextureLoader.
				CallFunction(button, root, "SetTextureResolution" + tiers[i] + "Button");
				loader.ChangeTextureButtons.Add(button.GetComponent<UIButton>());
			}
			return root;
		}, "_GUITextureLoader");
	}

	static GameObject LevelButton()
	{
		GameObject go = Button("Button - Level", null, "0");
		// This layer applies to the button and to the sprites added after this line. The
		// Background and Label made inside Button were created while the button was still on layer
		// 0.
		go.layer = UILayer;
		GUILevelButton b = Add<GUILevelButton>(go);
		// The number is the button's first label, which GUILevelButtonLoader writes.
		b.LevelNumberSprite = go.transform.Find("Label").gameObject;
		b.LockedSprite = Sprite("Locked", go, "Lock").gameObject;
		b.LargeGoldSprite = Sprite("Large Gold Bell", go, "Bell_Gold_Large").gameObject;
		b.SmallGreyBellSprites = new List<GameObject>();
		b.SmallGoldBellSprites = new List<GameObject>();
		// Four grey and four gold bells share each spot. x = -45 + 18i gives -27, -9, 9 and 27,
		// all at y -40.
		for (int i = 1; i <= 4; i++)
		{
			b.SmallGreyBellSprites.Add(Sprite("Grey Bell " + i, go, "Bell_Grey", -45f + i * 18f, -40f).gameObject);
			b.SmallGoldBellSprites.Add(Sprite("Gold Bell " + i, go, "Bell_Gold", -45f + i * 18f, -40f).gameObject);
		}
		return go;
	}

	static GameObject ManifestButton(string cargo)
	{
		// This button is built by hand rather than with Button. It gets a 120-unit square
		// collider, no background sprite, and a count label 50 below its icon.
		GameObject go = Obj("Button - Manifest - " + cargo, null);
		go.layer = UILayer;
		Add<UIButton>(go);
		Add<BoxCollider>(go, c => c.size = new Vector3(120f, 120f, 1f));
		Label("Count", go, "X 0", 0f, -50f);
		Sprite("Icon", go, "Cargo_" + cargo);
		Add<CargoSettingsUIButton>(go);
		Add<GUIOnClickSpawnCargo>(go, s => s.CargoName = cargo);
		return go;
	}

	static GameObject PointsLabel(string name)
	{
		GameObject go = Obj(name, null);
		go.layer = UILayer;
		Add<UILabel>(go);
		// The tween is created stopped, with from and to both at zero and a half-second duration.
		Slide(go, Vector3.zero, Vector3.zero).duration = 0.5f;
		return go;
	}

	static GameObject InsideScreenTrigger()
	{
		GameObject go = Obj("InsideScreen", null);
		// The trigger box is 22 by 16 by 10 around the origin and carries InsideScreen.
		Add<BoxCollider>(go, c => { c.isTrigger = true; c.size = new Vector3(22f, 16f, 10f); });
		Add<InsideScreen>(go);
		return go;
	}

	static GameObject Dock(string name)
	{
		GameObject go = Obj(name, null, 0f, 0f, 1f);
		ExSprite(go, 4f, 2f);
		return go;
	}

	/// <summary>The boat: a body with a sprite and collider, and the "Inside Boat" trigger.</summary>
	static GameObject Boat()
	{
		GameObject boat = Obj("Boat", null);
		GameObject body = Obj("Body", boat);
		ExSprite(body, 6f, 2f);
		// The hull is kinematic. Its collider is 1 unit tall, while its sprite is 2.
		Add<Rigidbody>(body, r => r.isKinematic = true);
		Add<BoxCollider>(body, c => { c.size = new Vector3(6f, 1f, 2f); c.sharedMaterial = new PhysicMaterial { name = "Boat Material" }; });
		// The "Inside Boat" trigger is a 5 by 2 by 2 box raised 1.5 above the boat's origin.
		GameObject inside = Obj("Inside Boat", boat, 0f, 1.5f);
		Add<BoxCollider>(inside, c => { c.isTrigger = true; c.size = new Vector3(5f, 2f, 2f); });
		Add<InsideBoat>(inside);
		return boat;
	}

	static void Settings(GameObject go)
	{
		// Every cargo prefab gets 5 fail points and 10 success points. Composites carry these on
		// the master, not on their parts.
		Add<CargoSettingsInGame>(go, s => { s.failPoints = 5; s.successPoints = 10; });
	}

	/// <summary>Each cargo script on its cargo; bombs, fireworks and helium are composites.</summary>
	static GameObject CargoPrefab(string name)
	{
		if (name == "Bomb" || name == "Fireworks" || name == "Helium")
		{
			GameObject master = Obj(name, null);
			CargoCompositeMaster m = Add<CargoCompositeMaster>(master);
			Settings(master);
			// The part is a 1-unit body at z 0.5 and the crate a 1.5-unit body at z -0.5. Body
			// puts each on the cargo layer, while the master stays on layer 0.
			GameObject part = Body(name + " Part", master, 1f, 0f, 0.5f), crate = Body(name + " Crate", master, 1.5f, 0f, -0.5f);
			m.SubObjects = new List<GameObject> { part, crate };
			// Each sub object gets a link back to the master that lists it.
			foreach (GameObject sub in m.SubObjects) Add<CargoCompositeSub>(sub, s => s.MasterObject = m);
			Add<CargoFriction1>(part);
			Add<CargoFriction2>(crate);
			if (name == "Bomb")
			{
				Add<CargoBomb>(part);
				// The bomb's part and crate carry 0.25 and 0.75 of the mass, which sum to 1.
				Add<CargoMassPercentage>(part, p => p.MassPercentage = 0.25f);
				Add<CargoMassPercentage>(crate, p => p.MassPercentage = 0.75f);
			}
			else if (name == "Fireworks") Add<CargoFireworks>(part);
			else
			{
				// Only the helium part ignores gravity. Its crate keeps the default.
				part.GetComponent<Rigidbody>().useGravity = false;
				Add<CargoHelium>(part);
			}
			return master;
		}
		// A single cargo is one 2-unit body at the origin.
		GameObject go = Body(name, null, 2f);
		Settings(go);
		Add<CargoFriction1>(go);
		Add<CargoBangNoise>(go);
		// Animal keeps CargoAnimal's default type, and only TRex sets AnimalType.TRex.
		if (name == "Box") Add<Buoyancy>(go, b => b.UseGravity = true);
		else if (name == "Animal") Add<CargoAnimal>(go);
		else if (name == "TRex") Add<CargoAnimal>(go, a => a.animalType = CargoAnimal.AnimalType.TRex);
		else if (name == "Dynamite") Add<CargoExplosive>(go);
		return go;
	}

	static GameObject ExplodedFireworks()
	{
		GameObject go = Body("Fireworks_Exploded", null, 1.5f);
		// Body put this object on the cargo layer. Here it goes back to the default layer 0.
		go.layer = 0;
		return go;
	}

	/// <summary>A squid with swinging, grabbing arms.</summary>
	static GameObject Squid()
	{
		GameObject squid = Obj("Squid", null);
		ExSprite(squid, 4f, 4f);
		Add<SquidControl>(squid);
		for (int i = 1; i <= 2; i++)
		{
			// The two legs hang at x -1 and 1, 2 units above the squid. Each is kinematic with a
			// 0.5 by 3 collider.
			GameObject leg = Obj("Squid Leg " + i, squid, i == 1 ? -1f : 1f, 2f);
			ExSprite(leg, 0.5f, 3f);
			Add<Rigidbody>(leg, r => r.isKinematic = true);
			Add<BoxCollider>(leg, c => c.size = new Vector3(0.5f, 3f, 2f));
			Add<SquidLeg>(leg);
			Add<SquidGrab>(leg);
		}
		return squid;
	}

	static GameObject Balloon()
	{
		// The balloon starts at (-6, 4, 10).
		GameObject go = Obj("Psychic_Balloon", null, -6f, 4f, 10f);
		ExSprite(go, 3f, 4f);
		Add<PsychicBalloonControl>(go);
		return go;
	}

	static GameObject Explosion(string name)
	{
		GameObject go = Obj(name, null, 0f, 0f, -2f);
		ExSprite(go, 4f, 4f);
		Add<Explosion>(go);
		return go;
	}

	/// <summary>A burst whose clip ends by destroying it.</summary>
	static GameObject FireworksEffect(string name)
	{
		GameObject go = Obj(name, null, 0f, 0f, -2f);
		ExSprite(go, 3f, 3f);
		Add<CallDestroyObject>(go);
		// Unity animation events call the named method on the animated object's scripts. The event
		// at the clip's one-second end therefore calls DestroyObject, with CallDestroyObject on
		// the same object.
		AnimationClip clip = new AnimationClip { name = "Burst", length = 1f };
		clip.AddEvent(new AnimationEvent { time = 1f, functionName = "DestroyObject" });
		Add<Animation>(go).AddClip(clip, "Burst");
		return go;
	}

	/// <summary>A cutscene: its camera, and a clip whose events play sounds and end with FinishCutscene.</summary>
	static GameObject Cutscene(int n)
	{
		// Each cutscene sits 100 units higher than the one before. Cutscene 3, for example, is at
		// y 300, so instances do not overlap.
		GameObject go = Obj("Cutscene_" + n, null, 0f, 100f * n);
		Add<CutsceneFinish>(go);
		Add<CutscenePlaySounds>(go);
		Add<Camera>(Obj("Cutscene Camera", go, 0f, 0f, -20f));
		ExSprite(Obj("Cutscene Frame", go), 16f, 12f);
		AnimationClip clip = new AnimationClip { name = "Cutscene_" + n, length = 4f };
		// There is one sound pair per cutscene, read as sounds[n - 1], so n must be between 1 and
		// 5.
		string[][] sounds = {
			new[] { "Babble_01", "Aha" }, new[] { "Bomb_Panic_CA", "Scream" }, new[] { "HMmmmm_CA", "Huge_AHA_CA" },
			new[] { "Chanting_CA", "Laughter_CA" }, new[] { "Psy_Talking_CA", "Laugh_of_Triumph" } };
		// The timeline runs: first sound plays at 0.5 s, second at 1.5 s, first stops at 2.5 s,
		// second fades at 3 s, and FinishCutscene fires at the 4 s end. For n = 2 that is
		// Play_Bomb_Panic_CA, then Play_Scream.
		clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "Play_" + sounds[n - 1][0] });
		clip.AddEvent(new AnimationEvent { time = 1.5f, functionName = "Play_" + sounds[n - 1][1] });
		clip.AddEvent(new AnimationEvent { time = 2.5f, functionName = "Stop_" + sounds[n - 1][0] });
		clip.AddEvent(new AnimationEvent { time = 3f, functionName = "StopWithFade_" + sounds[n - 1][1] });
		clip.AddEvent(new AnimationEvent { time = 4f, functionName = "FinishCutscene" });
		// The clip is not played on load and is stored under its own name, Cutscene_n.
		// CutsceneTest asks for it by that name.
		Add<Animation>(go, a => a.playAutomatically = false).AddClip(clip, clip.name);
		return go;
	}
}

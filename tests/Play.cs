using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the start does: its scenes and prefabs, its typed commands, fresh prefs each time.</summary>
public static class Play
{
	public static void Start(string scene = "Loader_Scene", params string[] prefs)
	{
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllLines(file, prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		Host.Reset();
		Scenes.Register();
		Host.LoadScene(scene);
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines) Commands.Run(line);
	}

	public static GameObject Find(string name, int n = 1) { return Commands.Find(name, n); }

	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	public static bool Active(string name) { return Find(name) != null; }

	public static string Text(string name) { return Get<UILabel>(name).text; }

	public static int Count(string text) { return Host.Output.Count(l => l.Contains(text)); }

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	/// <summary>The main menu, with every level unlocked.</summary>
	public static void MenuUnlocked()
	{
		Start();
		Run("wait 1", "click \"Button - Options\"", "wait 1", "click \"Button - Unlock All\"", "click \"Button - Options Back\"", "wait 1");
	}

	/// <summary>Level n's manifest, unlocked by a score on the level before, through level select (a cutscene plays first where the level has one).</summary>
	public static void Level(int n, params string[] prefs)
	{
		Start("Loader_Scene", prefs.Concat(new[] { "Level_Initialized\t1", "Level" + (n - 1).ToString("D2") + "_Score\t1" }).ToArray());
		Run("wait 1", "click \"Button - Play\"", "wait 1");
		if (n > 18) Run("click \"Button - Page Right\"", "wait 1");
		Run("click \"Button - Level(Clone)\" " + n, "wait 4");
	}

	/// <summary>Taps the cargo's manifest button and lands it in the boat.</summary>
	public static void Load(string cargo, int n = 1)
	{
		string name = cargo + "(Clone)#" + n;
		Run("click \"Button - Manifest - " + cargo + "(Clone)\"", "enter InsideScreen(Clone) " + name, "enter \"Inside Boat\" " + name, "wait 0.1");
	}

	/// <summary>Lands every cargo of the manifest in the boat.</summary>
	public static void LoadManifest()
	{
		foreach (string cargo in Prefabs.Cargo)
		{
			GameObject button = Find("Button - Manifest - " + cargo + "(Clone)");
			int count = button == null ? 0 : int.Parse(button.GetComponentInChildren<UILabel>().text.Substring(2));
			int landed = Enumerable.Range(1, 10).Count(i => Find(cargo + "(Clone)", i) != null);
			for (int i = 1; i <= count; i++) Load(cargo, landed + i);
		}
	}

	/// <summary>Level n (level 2: two boxes, an animal, dynamite) loaded and under way.</summary>
	public static void Sail(int n = 2)
	{
		Level(n);
		LoadManifest();
		Run("click \"Button - Embark\"", "wait 1");
	}

	public static GameManager.StateName State
	{
		get
		{
			object state = Field<object>(GameManager.getInstance(), "currentState");
			return (GameManager.StateName)state.GetType().GetField("name").GetValue(state);
		}
	}
}

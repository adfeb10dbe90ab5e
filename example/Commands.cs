// The start's typed commands: each line does what the engine's host would (taps, keys, touches,
// triggers, collisions, time). A name with spaces is written in double quotes; a name may end with
// #N to take the N-th active object of that name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Commands
{
	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	/// <summary>Splits a line into words; double quotes keep spaces.</summary>
	public static List<string> Words(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		foreach (char c in line)
		{
			if (c == '"') { quoted = !quoted; word = word ?? new StringBuilder(); }
			else if (char.IsWhiteSpace(c) && !quoted) { if (word != null) words.Add(word.ToString()); word = null; }
			else (word = word ?? new StringBuilder()).Append(c);
		}
		if (word != null) words.Add(word.ToString());
		return words;
	}

	/// <summary>The N-th (1-based) active scene object of that name, or null.</summary>
	public static GameObject Find(string name, int n = 1)
	{
		int hash = name.LastIndexOf('#');
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
		GameObject[] all = ((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))).Where(g => g.name == name).ToArray();
		return n >= 1 && n <= all.Length ? all[n - 1] : null;
	}

	static GameObject Need(string name, int n = 1)
	{
		GameObject go = Find(name, n);
		if (go == null) throw new ArgumentException("no active object named " + name + (n > 1 ? " #" + n : string.Empty));
		return go;
	}

	static float Number(string s) { return float.Parse(s, Invariant); }

	/// <summary>Runs one command line; false once the program should end.</summary>
	public static bool Run(string line)
	{
		List<string> w = Words(line);
		if (w.Count == 0 || w[0].StartsWith("//")) return true;
		try
		{
			switch (w[0])
			{
				case "wait": Host.Wait(Number(w[1])); break;
				case "click": Click(Need(w[1], w.Count > 2 ? int.Parse(w[2]) : 1)); break;
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
				case "answer": EtceteraAndroidManager.alertButtonClicked(w[1]); break;
				case "touch": Input.FingerDown(Number(w[1]), Number(w[2])); break;
				case "drag": Input.FingerMove(Number(w[1]), Number(w[2])); break;
				case "release": Input.FingerUp(); break;
				case "gui": GUI.Click(w[1]); break;
				case "enter": Host.Trigger(Need(w[1]), Need(w[2]), true); break;
				case "leave": Host.Trigger(Need(w[1]), Need(w[2]), false); break;
				case "hit": Host.Collide(Need(w[1]), w.Count > 3 ? Need(w[3]) : null, Number(w[2])); break;
				case "slide": Need(w[1]).GetComponent<UISlider>().sliderValue = Number(w[2]); break;
				case "background": Host.Broadcast("OnApplicationPause", true); break;
				case "foreground": Host.Broadcast("OnApplicationPause", false); break;
				case "show": Show(); break;
				case "quit": return false;
				default: Host.Print("Unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
		{
			Host.Print("Can't " + line.Trim() + ": " + e.Message);
		}
		return !Host.QuitRequested;
	}

	/// <summary>A tap: OnPress(true), OnPress(false), OnClick; a button that is not enabled takes none.</summary>
	public static void Click(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
		{
			Host.Print(go.name + " is not enabled");
			return;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Prints each active object that draws (label text, sprite), indented by depth.</summary>
	public static void Show()
	{
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			if (go.transform.parent == null) Show(go, 0);
		}
		foreach (string text in GUI.Drawn) Host.Print("[GUI] " + text);
	}

	static string Drawn(GameObject go)
	{
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		return label != null ? "\"" + label.text.Replace("\n", " / ") + "\"" : sprite != null ? "[" + sprite.spriteName + "]" : go.GetComponent<exSprite>() != null ? "[sprite]" : null;
	}

	/// <summary>An object that holds drawn ones is named too, so that each line has its place.</summary>
	static void Show(GameObject go, int depth)
	{
		if (!go.activeInHierarchy || !go.GetComponentsInChildren<Transform>().Any(t => Drawn(t.gameObject) != null)) return;
		Host.Print(new string(' ', depth * 2) + go.name + (Drawn(go) != null ? " " + Drawn(go) : string.Empty));
		foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
	}
}

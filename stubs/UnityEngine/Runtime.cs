// Stand-in for the engine's services: Time, Input, Screen, Application, Resources, PlayerPrefs,
// Debug and the immediate-mode GUI. The host sets the screen and the input between frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Fixed at 0.02 with no setter, whereas Unity's fixedDeltaTime defaults to 0.02 but can be
		/// set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }

		/// <summary>0 freezes time, deltaTime, WaitForSeconds and Invoke.</summary>
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance(float realSeconds)
		{
			realtimeSinceStartup += realSeconds;
			deltaTime = realSeconds * scale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			scale = 1f;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>Set by the host: a key is down for one frame; the first finger is also the mouse.</summary>
	public static class Input
	{
		static bool fingerDown, pressed, moved, released;
		static Vector2 fingerPosition;
		static TouchPhase phase;
		static readonly List<KeyCode> keys = new List<KeyCode>();
		static readonly List<KeyCode> keysThisFrame = new List<KeyCode>();

		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static void FingerDown(float x, float y)
		{
			fingerDown = pressed = true;
			released = false;
			fingerPosition = new Vector2(x, y);
		}

		public static void FingerMove(float x, float y)
		{
			moved = true;
			fingerPosition = new Vector2(x, y);
		}

		public static void FingerUp() { if (fingerDown) released = true; }

		internal static void BeginFrame()
		{
			keysThisFrame.Clear();
			keysThisFrame.AddRange(keys);
			keys.Clear();
			phase = pressed ? TouchPhase.Began : released ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary;
		}

		internal static void EndFrame()
		{
			if (phase == TouchPhase.Ended) fingerDown = released = false;
			if (phase == TouchPhase.Began) pressed = false;
			else moved = false;
		}

		internal static void Reset()
		{
			fingerDown = pressed = moved = released = false;
			keys.Clear();
			keysThisFrame.Clear();
		}

		public static int touchCount { get { return fingerDown ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return new Touch { position = fingerPosition, phase = phase };
		}

		public static Vector3 mousePosition { get { return fingerPosition; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && fingerDown && phase == TouchPhase.Began; }
		public static bool GetMouseButton(int button) { return button == 0 && fingerDown && phase != TouchPhase.Ended; }
		public static bool GetKeyDown(KeyCode key) { return keysThisFrame.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;

		/// <summary>
		/// Applies the size at once and ignores the fullscreen flag. Unity switches resolution when
		/// the current frame ends and honours the flag.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>A desktop player, not the editor.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }

		/// <summary>
		/// Prints a line and sets a flag for the host instead of ending the process, as Unity's
		/// Quit does in a player.
		/// </summary>
		public static void Quit()
		{
			Host.Print("Application.Quit");
			PlayerPrefs.Save();
			Host.QuitRequested = true;
		}

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>The Resources folder beside the program.</summary>
		public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>A registered prefab or material, else a text file; an unknown path gives null.</summary>
		public static Object Load(string path, Type type)
		{
			Object asset = Host.LoadAsset(path);
			if (asset != null) return type.IsInstanceOfType(asset) ? asset : null;
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
			return file == null ? null : Text(file);
		}

		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Path.Combine(Folder, path);
			if (!Directory.Exists(dir) || !type.IsAssignableFrom(typeof(TextAsset))) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).Select(Text).ToArray();
		}

		static TextAsset Text(string file)
		{
			return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
		}

		/// <summary>
		/// Does nothing here, whereas Unity unloads the assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Kept in a file outside the checkout: $PLAYERPREFS_FILE, else under the user's data folder.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static bool loaded;

		public static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				if (!string.IsNullOrEmpty(path)) return path;
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "PlayerPrefs.txt");
			}
		}

		internal static void Load()
		{
			values.Clear();
			loaded = true;
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		static string Get(string key)
		{
			if (!loaded) Load();
			string v;
			return values.TryGetValue(key, out v) ? v : null;
		}

		static void Set(string key, string value)
		{
			if (!loaded) Load();
			values[key] = value;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue)
		{
			float v;
			return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
		/// <summary>
		/// Newlines become spaces, so each entry stays on one line of the file; Unity stores the
		/// string as given.
		/// </summary>
		public static void SetString(string key, string value) { Set(key, value.Replace('\n', ' ')); }

		public static void Save()
		{
			if (!loaded) Load();
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void LogWarning(object message) { Host.Print("Warning: " + message); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	public class GUIStyle { }

	/// <summary>Immediate mode: Button and Toggle answer the one the host clicked, by its text.</summary>
	public static class GUI
	{
		static string clicked;
		static readonly List<string> drawn = new List<string>();
		static readonly List<string> drawnLastFrame = new List<string>();

		public static void Click(string text) { clicked = text; }

		/// <summary>The buttons and toggles drawn in the last frame.</summary>
		public static IEnumerable<string> Drawn { get { return drawnLastFrame; } }

		internal static void EndFrame()
		{
			drawnLastFrame.Clear();
			drawnLastFrame.AddRange(drawn);
			drawn.Clear();
			clicked = null;
		}

		static bool Take(string text)
		{
			drawn.Add(text);
			if (clicked != text) return false;
			clicked = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Take(text); }
		public static bool Toggle(Rect position, bool value, string text) { return Take(text) ? !value : value; }
		/// <summary>
		/// Box and Label draw nothing here, unlike Unity's, which draw on screen.
		/// </summary>
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
	}

	public static class GUILayout
	{
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void BeginVertical(GUIStyle style) { }
		public static void EndVertical() { }
	}
}

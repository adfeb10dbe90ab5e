// Stand-in for the engine's runtime: the scene's objects, scenes and prefabs, Instantiate, Destroy,
// the frame loop, messages by name, Invoke and coroutines. The start (the host) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Host
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;
		static string levelToLoad;

		/// <summary>Every line printed: logs, sounds, events, alerts.</summary>
		public static readonly List<string> Output = new List<string>();
		/// <summary>Exceptions thrown by scripts; each is also printed, and the frame goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static int FrameCount { get; private set; }
		public static string LoadedLevel { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static void Print(string line)
		{
			Output.Add(line);
			Console.WriteLine(line);
		}

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(go => go.Alive).ToArray(); }

		internal static void Register(GameObject go) { scene.Add(go); }

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			return null;
		}

		// ---- scenes and assets ----

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds an asset: objects made in build are kept out of the scene and never woken.</summary>
		public static T Asset<T>(Func<T> build, params string[] paths) where T : Object
		{
			int first = scene.Count;
			building++;
			T asset;
			try { asset = build(); }
			finally { building--; }
			foreach (GameObject go in scene.Skip(first).ToArray())
			{
				go.isAsset = true;
				scene.Remove(go);
			}
			foreach (string path in paths) assets[path] = asset;
			return asset;
		}

		internal static Object LoadAsset(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		/// <summary>Destroys what is not kept on load, builds the scene, then wakes it.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in SceneObjects().Where(g => ReferenceEquals(g.transform.parent, null) && !g.keptOnLoad)) DestroyNow(go);
			LoadedLevel = name;
			int first = scene.Count;
			building++;
			try { scenes[name](); }
			finally { building--; }
			GameObject[] created = scene.Skip(first).ToArray();
			Wake(created, false);
		}

		/// <summary>The scene is loaded at the end of the frame, the next one if none is running.</summary>
		internal static void RequestLoad(string name) { levelToLoad = name; }

		// ---- waking ----

		static IEnumerable<Behaviour> Behaviours(IEnumerable<GameObject> objects)
		{
			return objects.Where(go => go.Alive && go.activeInHierarchy).SelectMany(go => go.components.OfType<Behaviour>().ToArray());
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
		}

		/// <summary>Awake for each script that never woke, then OnEnable; together per script where eachAtOnce.</summary>
		static void Wake(IEnumerable<GameObject> objects, bool eachAtOnce)
		{
			List<Behaviour> woken = new List<Behaviour>();
			foreach (Behaviour b in Behaviours(objects))
			{
				if (!b.Alive || !b.gameObject.activeInHierarchy) continue;
				bool first = !b.awoken;
				b.awoken = true;
				if (first) Call(b, "Awake", null);
				if (eachAtOnce) { if (b.enabled && b.Alive) Call(b, "OnEnable", null); }
				else woken.Add(b);
			}
			foreach (Behaviour b in woken) if (b.enabled && b.Alive && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		internal static void Added(Component c)
		{
			GameObject go = c.gameObject;
			if (building > 0 || go.isAsset || !go.activeInHierarchy || !(c is Behaviour)) return;
			Behaviour b = (Behaviour)c;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && b.Alive) Call(b, "OnEnable", null);
		}

		internal static void Activated(GameObject go)
		{
			if (building > 0 || go.isAsset) return;
			Wake(Hierarchy(go).ToArray(), true);
		}

		internal static GameObject[] ActiveHierarchy(GameObject go)
		{
			return go.isAsset ? new GameObject[0] : Hierarchy(go).Where(g => g.activeInHierarchy).ToArray();
		}

		internal static void Deactivated(GameObject[] objects)
		{
			foreach (GameObject g in objects)
			{
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
				{
					if (b is MonoBehaviour) ((MonoBehaviour)b).routines.Clear();
					if (b.awoken && b.enabled && building == 0) Call(b, "OnDisable", null);
				}
			}
		}

		// ---- Instantiate ----

		/// <summary>Copies the hierarchy, names the copy "(Clone)", points references into the original at the copy.</summary>
		internal static GameObject Clone(GameObject original, Pose? pose)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyObjects(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
			{
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			Pose at = pose ?? new Pose { position = original.transform.position, rotation = original.transform.rotation };
			copy.transform.localPosition = at.position;
			copy.transform.localRotation = at.rotation;
			if (building == 0) Wake(Hierarchy(copy).ToArray(), true);
			return copy;
		}

		static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name, true);
			copy.layer = original.layer;
			copy.tag = original.tag;
			copy.activeSelfValue = original.activeSelfValue;
			map[original] = copy;
			foreach (Component c in original.components)
			{
				if (c.destroyed) continue;
				Component cc = copy.AddComponentInternal(c.GetType());
				map[c] = cc;
			}
			scene.Add(copy);
			Transform t = copy.transform;
			t.localPosition = original.transform.localPosition;
			t.localRotation = original.transform.localRotation;
			t.localScale = original.transform.localScale;
			t.parentValue = parent;
			if (!ReferenceEquals(parent, null)) parent.children.Add(t);
			foreach (Transform child in original.transform.children) CopyObjects(child.gameObject, t, map);
			return copy;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (Serialized(f) && !(from is Transform)) f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (value is Array)
			{
				Array a = (Array)value, copy = Array.CreateInstance(value.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value.GetType().IsSerializable && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsStatic) f.SetValue(copy, CopyValue(f.GetValue(value), map));
				}
				return copy;
			}
			return value;
		}

		// ---- Destroy ----

		internal static void DestroyAtEndOfFrame(Object o)
		{
			if (!ReferenceEquals(o, null) && !destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject)
			{
				GameObject go = (GameObject)o;
				// Destroying a GameObject calls OnDisable on its active scripts but never
				// OnDestroy, which Unity also sends to the scripts that had woken.
				Deactivated(ActiveHierarchy(go));
				foreach (GameObject g in Hierarchy(go).ToArray())
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					scene.Remove(g);
				}
				Transform parent = go.transform.parentValue;
				if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
			}
			else if (o is Component)
			{
				Component c = (Component)o;
				Behaviour b = c as Behaviour;
				// A destroyed component gets OnDisable here but no OnDestroy, unlike in Unity.
				if (b != null && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// ---- messages ----

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			}
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message by name, passing the value where the method takes one.</summary>
		internal static bool Call(Behaviour target, string name, object value)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { ps[0].ParameterType.IsInstanceOfType(value) ? value : Default(ps[0].ParameterType) };
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
			}
			return true;
		}

		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		static void Fail(Exception e)
		{
			Errors.Add(e);
			Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Sends the message to every active script in the scene.</summary>
		public static void Broadcast(string name, object value)
		{
			foreach (Behaviour b in Behaviours(SceneObjects()).ToArray()) if (b) Call(b, name, value);
		}

		// ---- coroutines ----

		internal static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
				{
					r.done = true;
					r.owner.routines.Remove(r);
					return;
				}
			}
			catch (Exception e)
			{
				r.done = true;
				r.owner.routines.Remove(r);
				Fail(e);
				return;
			}
			// Any yielded value other than WaitForSeconds just resumes the routine next frame.
			// That includes a nested coroutine or IEnumerator, WaitForEndOfFrame and
			// WaitForFixedUpdate, which Unity would wait on.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait != null ? Time.time + wait.seconds : 0f;
			r.resumeFrame = FrameCount + 1;
		}

		// ---- the frame ----

		/// <summary>One frame of 1/60 s: Start, FixedUpdate, Update, Invoke and coroutines, LateUpdate, OnGUI, destroys.</summary>
		public static void Step()
		{
			FrameCount++;
			// Every frame lasts exactly 1/60 s, and FixedUpdate runs once in it whenever timeScale
			// is above zero. Unity instead runs FixedUpdate on its own fixed step (0.02 s by
			// default), zero or more times a frame.
			Time.Advance(1f / 60f);
			Input.BeginFrame();
			try
			{
				foreach (Behaviour b in Live())
				{
					if (b.started || !b || !b.enabled || !b.gameObject.activeInHierarchy) continue;
					b.started = true;
					Call(b, "Start", null);
				}
				if (Time.timeScale > 0f) Send("FixedUpdate");
				Send("Update");
				foreach (MonoBehaviour mb in SceneObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray())
				{
					foreach (KeyValuePair<string, float> due in mb.invokes.Where(i => i.Value <= Time.time).ToArray())
					{
						mb.invokes.Remove(due);
						if (mb) Call(mb, due.Key, null);
					}
					foreach (Routine r in mb.routines.ToArray())
					{
						if (!mb || r.done || FrameCount < r.resumeFrame || Time.time < r.resumeAt) continue;
						Advance(r);
					}
				}
				Send("LateUpdate");
				// OnGUI is called once per frame here, while Unity calls it once per GUI event, so
				// several times a frame.
				Send("OnGUI");
				foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
				destroyQueue.Clear();
			}
			finally
			{
				GUI.EndFrame();
				Input.EndFrame();
			}
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				LoadScene(level);
			}
		}

		static Behaviour[] Live()
		{
			return Behaviours(SceneObjects()).Where(b => b.awoken && b.enabled).ToArray();
		}

		static void Send(string message)
		{
			foreach (Behaviour b in Live())
			{
				if (b && b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, message, null);
			}
		}

		/// <summary>Plays frames for the given seconds of real time.</summary>
		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		/// <summary>Clears the scene, the assets, the scenes, time, input and what was printed.</summary>
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects().Where(g => ReferenceEquals(g.transform.parent, null))) DestroyNow(go);
			scene.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			assets.Clear();
			Output.Clear();
			Errors.Clear();
			levelToLoad = null;
			LoadedLevel = null;
			QuitRequested = false;
			FrameCount = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Load();
		}
	}
}

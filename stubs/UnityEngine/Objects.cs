// Stand-in for the engine's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour. Destroyed objects compare equal to null; messages are found by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[SerializeField] string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.Alive; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Returns the bare name, unlike Unity, whose ToString adds the type in parentheses after
		/// the name.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Host.DestroyAtEndOfFrame(o); }
		public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			// Only a Component or a GameObject can be cloned here; any other Object, such as a
			// material, fails the GameObject cast and throws, whereas Unity clones any Object.
			if (original is Component) return Host.Clone(((Component)original).gameObject, null).GetComponent(original.GetType());
			return Host.Clone((GameObject)original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// A Component passed here fails the GameObject cast and throws. Unity instead clones
			// the component's object at that pose and returns the copied component.
			return Host.Clone((GameObject)original, new Pose { position = position, rotation = rotation });
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>Active scene objects only; the array is of the asked type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) found.Add(go);
				else foreach (Component c in go.components) if (type.IsInstanceOfType(c) && c) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	internal struct Pose
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isAsset;
		internal bool keptOnLoad;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponentInternal(typeof(Transform));
			Host.Register(this);
		}

		internal GameObject(string name, bool asCopy)
		{
			this.name = name;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return activeSelfValue && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			GameObject[] wasActive = Host.ActiveHierarchy(this);
			activeSelfValue = value;
			if (!value) Host.Deactivated(wasActive);
			else if (activeInHierarchy) Host.Activated(this);
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) where T : class
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T && !c.destroyed) found.Add(c as T);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, found);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type type = Host.FindType(className);
			if (type == null)
			{
				Debug.LogWarning("Can't add component because class '" + className + "' doesn't exist!");
				return null;
			}
			return AddComponent(type);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(need.type) == null) AddComponent(need.type);
			}
			Component c = AddComponentInternal(type);
			Host.Added(c);
			return c;
		}

		internal Component AddComponentInternal(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method on every script of the object, with the value where it takes one.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is Behaviour && c && Host.Call((Behaviour)c, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>The first active scene object with this name, or a path of names.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (go.name == name) return go;
				if (name.Contains("/") && ReferenceEquals(go.transform.parent, null))
				{
					Transform found = go.transform.Find(name.Substring(name.IndexOf('/') + 1));
					if (name.StartsWith(go.name + "/") && found != null) return found.gameObject;
				}
			}
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		internal override bool Alive { get { return !destroyed && owner.Alive; } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
		public Animation animation { get { return owner.animation; } }
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 worldPosition = position, worldScale = lossyScale;
				Quaternion worldRotation = rotation;
				if (!ReferenceEquals(parentValue, null)) parentValue.children.Remove(this);
				parentValue = value;
				if (!ReferenceEquals(value, null)) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = ReferenceEquals(value, null) ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
		}

		static float Divide(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root { get { return ReferenceEquals(parentValue, null) ? this : parentValue.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position
		{
			get { return ReferenceEquals(parentValue, null) ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = ReferenceEquals(parentValue, null) ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(parentValue, null) ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = ReferenceEquals(parentValue, null) ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return ReferenceEquals(parentValue, null) ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
			return ReferenceEquals(parentValue, null) ? inParent : parentValue.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = ReferenceEquals(parentValue, null) ? p : parentValue.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Divide(v.x, localScale.x), Divide(v.y, localScale.y), Divide(v.z, localScale.z));
		}

		/// <summary>A child by name, or by a path of names.</summary>
		public Transform Find(string name)
		{
			string first = name.Contains("/") ? name.Substring(0, name.IndexOf('/')) : name;
			foreach (Transform child in children)
			{
				if (child.name != first) continue;
				return first == name ? child : child.Find(name.Substring(first.Length + 1));
			}
			return null;
		}

		public Transform FindChild(string name) { return Find(name); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool enabledValue = true;
		internal bool awoken;
		internal bool started;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (awoken && owner.activeInHierarchy && !owner.isAsset) Host.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Routine> routines = new List<Routine>();
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		/// <summary>Runs to the first yield now; the rest runs in the frames after.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { body = routine, owner = this };
			routines.Add(r);
			Host.Advance(r);
			// The Coroutine returned here holds no link to its routine, unlike Unity's, which can
			// be passed to StopCoroutine to stop that routine.
			return new Coroutine();
		}

		/// <summary>Calls the method by name after the delay, in scaled time.</summary>
		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}
	}

	internal class Routine
	{
		public IEnumerator body;
		public MonoBehaviour owner;
		public float resumeAt;
		public int resumeFrame;
		public bool done;
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}

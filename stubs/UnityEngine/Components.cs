// Stand-in for the engine's built-in components: an orthographic Camera, renderers and materials,
// bounds-only physics (colliders, rigidbodies that keep their values, joints) and Animation clips
// with events. Nothing is simulated or drawn; trigger and collision events come from the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType(typeof(Camera))) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public float pixelWidth { get { return rect.width * Screen.width; } }
		public float pixelHeight { get { return rect.height * Screen.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		/// <summary>
		/// Always orthographic, and the camera's rotation is ignored; Unity projects through the
		/// camera's full transform and honours its perspective setting.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(
				rect.x * Screen.width + ((p.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * pixelWidth,
				rect.y * Screen.height + ((p.y - c.y) / orthographicSize + 1f) / 2f * pixelHeight,
				p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x * 2f - 1f) * orthographicSize * aspect, c.y + (v.y * 2f - 1f) * orthographicSize, c.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3((s.x - rect.x * Screen.width) / pixelWidth, (s.y - rect.y * Screen.height) / pixelHeight, s.z));
		}

		/// <summary>
		/// The ray starts on the near plane and always points along world +z, where Unity's ray
		/// follows the way the camera faces.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 s)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), Vector3.forward);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[SerializeField] bool instanced;

		/// <summary>The first read gives this renderer its own copy of the material.</summary>
		public Material material
		{
			get
			{
				if (!instanced)
				{
					sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					instanced = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				instanced = false;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;

		/// <summary>The rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		protected virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }

		/// <summary>World bounds from the local ones, the position and the scale; rotation is ignored.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBounds;
				Vector3 a = transform.TransformPoint(local.min), b = transform.TransformPoint(local.max);
				Bounds world = new Bounds();
				world.min = new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
				world.max = new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
				return world;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		protected override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		protected override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;

		/// <summary>
		/// The capsule always stands along local y here, while Unity's CapsuleCollider can also lie
		/// along x or z by its direction.
		/// </summary>
		protected override Bounds LocalBounds { get { return new Bounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); } }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;

		protected override Bounds LocalBounds { get { return sharedMesh != null ? sharedMesh.bounds : base.LocalBounds; } }
	}

	/// <summary>Keeps its values; forces change its velocity, nothing moves.</summary>
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 centerOfMass;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		/// <summary>A force over one physics step.</summary>
		public void AddForce(Vector3 force) { AddImpulse(force * Time.fixedDeltaTime); }

		void AddImpulse(Vector3 impulse)
		{
			if (!isKinematic) velocity += impulse / mass;
		}

		/// <summary>A push away from the centre, fading to none at the radius.</summary>
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 away = worldCenterOfMass - from;
			float distance = Vector3.Distance(worldCenterOfMass, explosionPosition);
			if (radius > 0f && distance > radius) return;
			float falloff = radius > 0f ? 1f - distance / radius : 1f;
			// The whole scaled force goes in as one velocity change, whereas Unity's
			// AddExplosionForce in its default Force mode scales it by the physics step as
			// AddForce does.
			AddImpulse(away.normalized * force * falloff);
		}
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class HingeJoint : Joint { }

	public class FixedJoint : Joint { }

	public class SpringJoint : Joint
	{
		public float spring = 2f;
		public float damper = 0.2f;
		public float minDistance;
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders(int layerMask)
		{
			return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		/// <summary>The nearest active collider whose bounds the ray crosses.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			// Colliders are tested as their world bounds boxes; a ray that starts inside a box
			// hits it at distance 0, whereas Unity does not report a collider the ray begins
			// inside.
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders(layerMask))
			{
				float enter;
				if (Enter(c.bounds, origin, direction, out enter) && enter <= distance && enter < best)
				{
					best = enter;
					hitInfo = new RaycastHit { collider = c, distance = enter, point = origin + direction * enter };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Enter(Bounds b, Vector3 o, Vector3 d, out float enter)
		{
			float near = 0f, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) { enter = 0f; return false; }
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			enter = near;
			return near <= far;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders(~0).Where(c =>
			{
				Bounds b = c.bounds;
				Vector3 nearest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
				return Vector3.Distance(nearest, position) <= radius;
			}).ToArray();
		}
	}

	public static partial class Host
	{
		static IEnumerable<Collider> Bodies(GameObject go)
		{
			return go.GetComponentsInChildren<Collider>().Where(c => !c.isTrigger && c.enabled);
		}

		/// <summary>Each collider of the object enters or leaves the trigger; both sides are told.</summary>
		public static void Trigger(GameObject trigger, GameObject other, bool enter)
		{
			Collider triggerCollider = trigger.GetComponent<Collider>();
			foreach (Collider body in Bodies(other).ToArray())
			{
				trigger.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", body, SendMessageOptions.DontRequireReceiver);
				if (body && triggerCollider) body.gameObject.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", triggerCollider, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>The object hits the other (or nothing) at that relative speed; both sides are told.</summary>
		public static void Collide(GameObject obj, GameObject other, float speed)
		{
			Collider mine = Bodies(obj).FirstOrDefault(), theirs = other != null ? Bodies(other).FirstOrDefault() : null;
			GameObject target = mine != null ? mine.gameObject : obj;
			target.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0f, speed, 0f), collider = theirs }, SendMessageOptions.DontRequireReceiver);
			if (theirs != null) theirs.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0f, -speed, 0f), collider = mine }, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;

		public float length { get { return clip.length; } }
	}

	/// <summary>Clips by name; Play plays the first, sending each event's function to the object when its time comes.</summary>
	public class Animation : Behaviour
	{
		public List<AnimationState> states = new List<AnimationState>();
		public bool playAutomatically = true;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		public bool Play()
		{
			return states.Count > 0 && Play(states[0].name);
		}

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			Stop();
			state.enabled = true;
			state.time = 0f;
			Fire(state, -1f, 0f);
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		void Start()
		{
			if (playAutomatically) Play();
		}

		void Update()
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				float before = s.time;
				s.time += Time.deltaTime * s.speed;
				Fire(s, before, s.time);
				// A state always stops at the end of its clip here; Unity keeps a clip going past
				// its end when its wrap mode loops.
				if (s.time >= s.length) s.enabled = false;
			}
		}

		void Fire(AnimationState s, float after, float upTo)
		{
			foreach (AnimationEvent e in s.clip.events.ToArray())
			{
				if (e.time > after && e.time <= upTo && s.enabled && this) gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): camera, physics bodies, colliders, renderers and audio.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get { foreach (Camera c in allCameras) if (c.tag == "MainCamera") return c; return null; }
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (Component c in Engine.SceneComponents()) if (c is Camera && ((Camera)c).enabled) found.Add((Camera)c);
				return found.ToArray();
			}
		}

		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		// Local direction of a screen point at depth 1 along the view axis.
		Vector3 ViewDirection(Vector3 p)
		{
			return new Vector3((2 * p.x / Screen.width - 1) * Tan * Aspect, (2 * p.y / Screen.height - 1) * Tan, 1f);
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * ViewDirection(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * (ViewDirection(position) * position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((v.x / v.z / Tan / Aspect + 1) * Screen.width / 2, (v.y / v.z / Tan + 1) * Screen.height / 2, v.z);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// Distance along the ray to the box, or -1 when it misses.
		internal float Intersect(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
			float[] lo = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
			float[] hi = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < lo[i] || os[i] > hi[i]) return -1f; continue; }
				float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return -1f;
			return Math.Max(near, 0f);
		}

		// World-aligned bounds of the box: min in [0], max in [1].
		internal Vector3[] Bounds()
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
				min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
				max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
			}
			return new[] { min, max };
		}
		internal bool Overlaps(BoxCollider other)
		{
			Vector3[] a = Bounds(), b = other.Bounds();
			return a[0].x < b[1].x && b[0].x < a[1].x && a[0].y < b[1].y && b[0].y < a[1].y && a[0].z < b[1].z && b[0].z < a[1].z;
		}
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

		// Nearest hit on a non-trigger box collider of an active object in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Component c in Engine.SceneComponents())
			{
				// Only box colliders, and no triggers, are hit in this stub. Unity hits any
				// collider type and, by default, triggers too.
				BoxCollider box = c as BoxCollider;
				if (box == null || box.isTrigger || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				float t = box.Intersect(ray);
				if (t >= 0 && t <= best)
				{
					best = t;
					hitInfo.collider = box;
					hitInfo.distance = t;
					hitInfo.point = ray.GetPoint(t);
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Kept but never applied in this stub, so no gravity acts. Unity pulls such a body down
		/// each physics step.
		/// </summary>
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public Vector3 velocity;

		// A force acts over one 0.02 s physics step, as in Unity's default ForceMode.
		public void AddForce(Vector3 force) { if (!isKinematic) velocity = velocity + force / mass * 0.02f; }

		bool PartOfThis(Transform t)
		{
			for (; t != null; t = t.parent) if (t == transform) return true;
			return false;
		}

		// Moves by the velocity; a move into a collider it did not touch before stops the body and
		// both objects get OnCollisionEnter.
		internal void Step()
		{
			BoxCollider box = GetComponent<BoxCollider>();
			if (isKinematic || velocity == Vector3.zero || box == null) return;
			List<BoxCollider> before = new List<BoxCollider>();
			List<BoxCollider> others = new List<BoxCollider>();
			foreach (Component c in Engine.SceneComponents())
			{
				BoxCollider o = c as BoxCollider;
				if (o == null || o.isTrigger || PartOfThis(o.transform)) continue;
				others.Add(o);
				if (box.Overlaps(o)) before.Add(o);
			}
			Vector3 from = transform.position;
			transform.position = from + velocity * Time.deltaTime;
			foreach (BoxCollider o in others)
			{
				if (before.Contains(o) || !box.Overlaps(o)) continue;
				transform.position = from;
				Rigidbody ob = o.gameObject.rigidbody;
				Vector3 rel = velocity - (ob != null && !ob.isKinematic ? ob.velocity : Vector3.zero);
				velocity = Vector3.zero;
				gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = rel }, SendMessageOptions.DontRequireReceiver);
				o.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = rel }, SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a shader here. Unity's Shader.Find gives null when no shader has that
		/// name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Material(Material source) { name = source.name; color = source.color; shader = source.shader; }
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		internal bool ownMaterial;

		// The first use gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIStyle { }

	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// Plays nothing: it keeps the volume and how long its clip has been playing.
	public class AudioSource : Behaviour
	{
		float m_volume = 1f;
		float playedAt = float.NegativeInfinity;
		public AudioClip clip;
		public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp(value, 0f, 1f); } }
		public bool isPlaying { get { return clip != null && Time.unscaledTime - playedAt < clip.length; } }
		public void Play()
		{
			playedAt = Time.unscaledTime;
			Debug.Log("AudioSource " + name + ": play " + (clip != null ? clip.name : "no clip") + " at volume " + m_volume);
		}
		public void PlayOneShot(AudioClip clip) { Debug.Log("AudioSource " + name + ": one shot " + (clip != null ? clip.name : "no clip") + " at volume " + m_volume); }
	}
}

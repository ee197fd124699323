// Stand-in for Unity's engine modules (time, saved settings, physics, animation, audio, camera, rendering,
// screen and input): only the members that the game's scripts and the example call. Nothing is drawn or
// played; physics knows only spheres that move by their velocity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
		internal static int frameCount;

		// A frame of 1/50 s, scaled by timeScale.
		internal static void Advance()
		{
			deltaTime = 0.02f * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	// Kept in PlayerPrefs.txt in the working folder, so that it lasts from one run to the next.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	// Every collider is a sphere around its object's position.
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders() => Object.FindObjectsOfType<Collider>();

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c => (c.transform.position - position).magnitude < radius + c.radius).ToArray();

		// The nearest sphere that the ray enters within maxDistance; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			foreach (var c in Colliders())
			{
				Vector3 o = origin - c.transform.position;
				float b = Vector3.Dot(o, d), inside = o.sqrMagnitude - c.radius * c.radius, disc = b * b - inside;
				if (inside <= 0 || disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0 || t > maxDistance || hitInfo.collider != null && t >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { collider = c, distance = t };
			}
			return hitInfo.collider != null;
		}

		// One physics step: bodies move, then triggers and collisions are sent to the scripts of both objects.
		internal static void Step()
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
				if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
			var cols = Colliders();
			var bodied = cols.Select(c => c.GetComponent<Rigidbody>() != null).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!bodied[i] && !bodied[j]) continue;
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
					now.Add((a, b));
					bool fresh = !touching.Contains((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						if (fresh) Both(a, b, "OnTriggerEnter");
						Both(a, b, "OnTriggerStay");
					}
					else if (fresh)
					{
						PlayerLoop.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						PlayerLoop.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger)) Both(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Both(Collider a, Collider b, string method)
		{
			PlayerLoop.Send(a.gameObject, method, b);
			PlayerLoop.Send(b.gameObject, method, a);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> ints;

		public void SetInteger(string name, int value) => (ints ??= new Dictionary<string, int>())[name] = value;
		public int GetInteger(string name) => ints != null && ints.TryGetValue(name, out int v) ? v : 0;
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name) => playing == name;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1;
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The active camera tagged MainCamera.
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
	}

	public class Material : Object { }

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { }
	}

	public class Renderer : Component
	{
		public Material material;
		public Bounds bounds => new Bounds(transform.position, Vector3.one);
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}

	public enum ScaleMode { ScaleToFit }

	// There is no renderer: nothing is drawn.
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) { }
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class GeometryUtility
	{
		// Left, right, bottom, top, near and far, their normals pointing inwards.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, f = t.forward, u = t.up, r = t.right;
			double v = camera.fieldOfView / 2 * Mathf.Deg2Rad, h = Math.Atan(Math.Tan(v) * Screen.width / Screen.height);
			float cv = (float)Math.Cos(v), sv = (float)Math.Sin(v), ch = (float)Math.Cos(h), sh = (float)Math.Sin(h);
			return new[] {
				new Plane(r * ch + f * sh, p), new Plane(-r * ch + f * sh, p),
				new Plane(u * cv + f * sv, p), new Plane(-u * cv + f * sv, p),
				new Plane(f, p + f * 0.3f), new Plane(-f, p + f * 1000) };
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => planes.All(pl =>
			Vector3.Dot(pl.normal, bounds.center) + pl.distance + Math.Abs(pl.normal.x * bounds.extents.x)
			+ Math.Abs(pl.normal.y * bounds.extents.y) + Math.Abs(pl.normal.z * bounds.extents.z) >= 0);
	}

	public enum TouchPhase { Began, Stationary }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// One finger, which the host puts down and lifts; as on a phone, it also holds the mouse button.
	public static class Input
	{
		static Vector2? finger;
		static bool held, wasHeld;

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];

		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonDown(int button) => held && !wasHeld;
		public static bool GetMouseButtonUp(int button) => wasHeld && !held;

		// At a point in pixels from the bottom left, or lifted with null.
		public static void SetFinger(Vector2? at) => finger = at;

		internal static void Next()
		{
			wasHeld = held;
			held = finger != null;
			if (!held)
			{
				touches = new Touch[0];
				return;
			}
			mousePosition = new Vector3(finger.Value.x, finger.Value.y, 0);
			touches = new[] { new Touch { position = finger.Value, phase = wasHeld ? TouchPhase.Stationary : TouchPhase.Began } };
		}
	}
}

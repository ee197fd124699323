// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members that the game's scripts and the example call. Unity itself is not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Alive(Object o) => (object)o != null && !o.destroyed;
		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static GameObject Instantiate(GameObject original) =>
			Instantiate(original, original.transform.position, original.transform.rotation);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var clone = original.Clone(null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			PlayerLoop.AwakeAll();
			return clone;
		}

		/// <summary>
		/// Takes effect at once here; Unity delays the actual destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject go) go.Kill();
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
			GameObject.all.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		// The loaded scene's objects, in the order they were made.
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag that isn't defined is set.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			if (c is Transform t)
			{
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() =>
			Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

		IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));

		internal GameObject Clone(Transform parent)
		{
			var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			go.transform.SetParent(parent);
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			foreach (var c in components.Where(c => !(c is Transform)))
			{
				// A shallow copy: fields that point at objects inside the copied tree still point
				// at the originals, whereas Unity's Instantiate redirects them to the clones.
				var copy = c.Copy();
				copy.gameObject = go;
				copy.awoken = copy.started = false;
				if (copy is MonoBehaviour m) m.routines = null;
				go.components.Add(copy);
			}
			foreach (var child in transform.children) child.gameObject.Clone(go.transform);
			return go;
		}

		internal void Kill()
		{
			if (destroyed) return;
			destroyed = true;
			all.Remove(this);
			foreach (var c in components) c.destroyed = true;
			foreach (var child in transform.children.ToArray()) child.gameObject.Kill();
			transform.parent?.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it calls no OnEnable or OnDisable, which Unity's enabled property
		/// does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Routine> routines;

		// Runs the coroutine to its first yield now; the player loop resumes it.
		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Routine(routine);
			(routines ??= new List<Routine>()).Add(r);
			r.Step();
		}

		public static void print(object message) => Console.WriteLine(message);
	}

	class Routine
	{
		readonly IEnumerator it;
		float at;
		int frame;
		internal bool done;

		internal Routine(IEnumerator it) { this.it = it; }

		// A yield waits at least for the next frame; WaitForSeconds counts scaled time.
		internal bool Ready => Time.frameCount > frame && Time.time >= at;

		internal void Step()
		{
			try { done = !it.MoveNext(); }
			catch (Exception e) { Console.WriteLine(e); done = true; }
			frame = Time.frameCount;
			at = !done && it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		// Keeps the world position and rotation, as Unity does.
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
		}

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(float x, float y, float z) => position + rotation * new Vector3(x, y, z);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class RectTransform : Transform { }

	public class ContextMenuAttribute : Attribute { public ContextMenuAttribute(string itemName) { } }
	public class HideInInspector : Attribute { }
	/// <summary>
	/// Has no effect here; in Unity, adding a component marked with it also adds the required type.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

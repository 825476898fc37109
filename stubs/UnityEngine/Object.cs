// Stands in for the engine's object model: Object, ScriptableObject, GameObject, Component, Behaviour,
// MonoBehaviour and the serialisation attributes. Activation follows the 3.x rules: each GameObject has its own
// active flag (a parent's flag does not switch its children; SetActiveRecursively does).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = System.Threading.Interlocked.Increment(ref lastId);
		internal bool destroyed;
		string objName;

		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return id; }

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn) return true;
			if (bn) return a.destroyed;
			if (an) return b.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Scene.pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }

		// Live objects only, as the engine: no templates loaded by Resources, no inactive objects.
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> live = Scene.objects.Where(g => g.activeNow);
			Object[] found = type == typeof(GameObject) ? live.ToArray() : live.SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
			Array a = Array.CreateInstance(type, found.Length);
			Array.Copy(found, a, found.Length);
			return (Object[])a;
		}
		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
	}

	public class ScriptableObject : Object
	{
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isActive = true, isTemplate, keepOnLoad;
		readonly Transform trans;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isTemplate = Scene.templateDepth > 0;
			trans = new Transform();
			Attach(trans);
			if (!isTemplate) Scene.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		internal bool activeNow { get { return isActive && !isTemplate && !destroyed; } }

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted here, while Unity raises an error for a tag that is not defined
		/// in its tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored here, while Unity only accepts layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string t) { return tag == t; }

		// Legacy (3.x) activation: this object only.
		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value) return;
				isActive = value;
				foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				{
					if (value) Scene.Awake(mb);
					else mb.StopAllCoroutines();
					Scene.Refresh(mb);
				}
			}
		}
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform c in transform) c.gameObject.SetActiveRecursively(state);
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb && !isTemplate) Scene.behaviours.Add(mb);
			return c;
		}
		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			if (c is MonoBehaviour mb) Scene.Awake(mb);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c; return null; }
		public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> l = new List<Component>();
			Collect(type, includeInactive, l);
			return l.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		void Collect(Type type, bool includeInactive, List<Component> l)
		{
			if (includeInactive || isActive) l.AddRange(components.Where(type.IsInstanceOfType));
			foreach (Transform c in transform.children) c.gameObject.Collect(type, includeInactive, l);
		}
		public Component GetComponentInChildren(Type type) { Component[] a = GetComponentsInChildren(type); return a.Length > 0 ? a[0] : null; }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		// Deprecated shortcuts.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Messages go to every behaviour of an active object, enabled or not, any visibility.
		public void SendMessage(string method, object value = null)
		{
			bool got = false;
			if (activeNow)
				foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
					if (!mb.destroyed && Messages.Call(mb, method, value)) got = true;
			if (!got) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject g in Scene.objects)
					if (g.activeNow && g.transform.parent == null && g.name == parts[0])
					{
						Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
						if (t != null && t.gameObject.activeNow) return t.gameObject;
					}
				return null;
			}
			return Scene.objects.FirstOrDefault(g => g.activeNow && g.name == name);
		}
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Scene.objects.Where(g => g.activeNow && g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public override string name { get { return go?.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }

		public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour mb) Scene.Refresh(mb); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Messages.Invoke(this, methodName, value, out bool found);
			if (!found) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return r is IEnumerator e ? Coroutines.Start(this, e, methodName) : null;
		}
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, null); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Coroutines.invokes.Add(new Coroutines.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate }); }
	}
}

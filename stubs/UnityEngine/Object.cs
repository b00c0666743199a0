// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// lifecycle, messages, destroy, instantiate and find as Unity documents them; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model. A GameObject keeps its components in a list whose first entry
	/// is the Transform its constructor adds, and destroyed objects compare equal to null. Messages
	/// reach their receivers through methods that Engine finds by reflection, and registration,
	/// queued destruction, cloning and waking are also left to Engine.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the short type name, as in "Cube (GameObject)", unlike Unity, which prints the
		/// namespace-qualified name, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (o != null) Engine.QueueDestroy(o, t); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (g != null) g.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static Object[] FindObjectsOfType(Type t)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.Live())
			{
				if (!g.activeInHierarchy) continue;
				if (t.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components) if (t.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, keepOnLoad, isPrefab;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			isPrefab = Engine.buildingPrefab;
			AddComponent(typeof(Transform));
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.activeSelf) return false;
				return !destroyed;
			}
		}

		/// <summary>Unity 3's own flag of this object alone; setting it wakes components on first activation.</summary>
		public bool active
		{
			get { return activeSelf && !destroyed; }
			set { activeSelf = value; Engine.WakeTree(this); }
		}

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
			Engine.WakeTree(this);
		}

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour) Engine.Added((Behaviour)c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponentsInChildren(Type t)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(t, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c);
		}
		void CollectInChildren(Type t, List<Component> found)
		{
			if (!activeSelf) return;
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			foreach (Transform child in transform) child.gameObject.CollectInChildren(t, found);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		/// <summary>Not sent to an inactive object, as Unity documents.</summary>
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			if (!Deliver(method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// Only this three-argument form exists here, unlike Unity, which also has one- and
		/// two-argument forms of BroadcastMessage.
		/// </summary>
		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			if (!Broadcast(method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + method + " has no receiver!");
		}

		bool Broadcast(string method, object value)
		{
			if (!activeInHierarchy) return false;
			bool any = Deliver(method, value);
			foreach (Transform child in new List<Transform>(transform.Children())) any |= child.gameObject.Broadcast(method, value);
			return any;
		}

		/// <summary>Calls the named method on every component that has it, enabled or not.</summary>
		internal bool Deliver(string method, object value)
		{
			bool any = false;
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), method);
				if (m == null) continue;
				any = true;
				Engine.Invoke(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			return any;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject g in Engine.Live())
				{
					if (g.name != parts[0] || g.transform.parent != null || !g.activeInHierarchy) continue;
					Transform t = g.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject g in Engine.Live()) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		T Get<T>() where T : Component { return GetComponent<T>(); }
		public Camera camera { get { return Get<Camera>(); } }
		public Collider collider { get { return Get<Collider>(); } }
		public AudioSource audio { get { return Get<AudioSource>(); } }
		public GUIText guiText { get { return Get<GUIText>(); } }
		public GUITexture guiTexture { get { return Get<GUITexture>(); } }
		public Animation animation { get { return Get<Animation>(); } }
		public Rigidbody rigidbody { get { return Get<Rigidbody>(); } }
	}

	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type t) { return owner.GetComponent(t); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component[] GetComponents(Type t) { return owner.components.FindAll(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public Component[] GetComponentsInChildren(Type t) { return owner.GetComponentsInChildren(t); }
		public void SendMessage(string method) { owner.SendMessage(method); }
		public void SendMessage(string method, object value) { owner.SendMessage(method, value); }
		public void SendMessage(string method, object value, SendMessageOptions options) { owner.SendMessage(method, value, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { owner.BroadcastMessage(method, value, options); }

		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }
		public GUIText guiText { get { return owner.guiText; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public Animation animation { get { return owner.animation; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
	}
}

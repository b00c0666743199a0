// Stand-in for the Unity engine's player loop: the host's side of this plain engine stand-in.
// It keeps the live objects, wakes and starts components, runs the frames on simulated time,
// applies destroys and scene loads at the end of a frame, and copies objects for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<Behaviour> behaviours = new List<Behaviour>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		internal static bool buildingPrefab;
		static string pendingLevel;

		/// <summary>Seconds of real time that one frame advances.</summary>
		public static float step = 0.02f;
		/// <summary>Builds the named scene's objects; the host registers it.</summary>
		public static Action<string> sceneBuilder;
		/// <summary>What scripts threw, as Unity's console would have shown it.</summary>
		public static List<Exception> errors = new List<Exception>();

		/// <summary>Clears every object and the clock, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); doomed.Clear(); errors.Clear();
			pendingLevel = null; building = false;
			Time.Reset(); Input.Reset();
			Application.loadedLevelName = string.Empty;
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && !g.isPrefab) yield return g;
		}

		/// <summary>The scene's objects that are active, roots first, as the host shows them.</summary>
		public static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in Live()) if (g.activeInHierarchy) list.Add(g);
			return list;
		}

		/// <summary>Host side: builds a template that neither runs nor is found; Instantiate copies it.</summary>
		public static GameObject Prefab(Func<GameObject> make)
		{
			buildingPrefab = true;
			try { return make(); }
			finally { buildingPrefab = false; }
		}

		internal static void Added(Behaviour b)
		{
			behaviours.Add(b);
			Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (building || b.awoken || b.destroyed || b.gameObject.isPrefab || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void WakeTree(GameObject g)
		{
			if (building || g.isPrefab || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (c is Behaviour) Wake((Behaviour)c);
			foreach (Transform child in g.transform) WakeTree(child.gameObject);
		}

		public static void LoadLevel(string name) { pendingLevel = name; }

		/// <summary>Destroys all but the kept objects and builds the named scene, then wakes it.</summary>
		static void BuildLevel(string name)
		{
			foreach (GameObject g in Live()) if (g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
			objects.RemoveAll(g => g.isPrefab);
			behaviours.RemoveAll(b => b.gameObject.isPrefab);
			Application.loadedLevelName = name;
			building = true;
			try
			{
				if (sceneBuilder != null) sceneBuilder(name);
			}
			finally { building = false; }
			for (int i = 0; i < behaviours.Count; i++) Wake(behaviours[i]);
		}

		static bool Runs(Behaviour b)
		{
			return b.awoken && b.enabled && !b.destroyed && !b.gameObject.isPrefab && b.gameObject.activeInHierarchy;
		}

		/// <summary>One frame: Start, FixedUpdate, Update, LateUpdate, then destroys and a pending scene load.</summary>
		public static void Frame()
		{
			Time.Advance(step);
			for (int i = 0; i < behaviours.Count; i++)
			{
				Behaviour b = behaviours[i];
				if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
			}
			Behaviour[] now = behaviours.ToArray();
			// FixedUpdate runs exactly once per frame here and is tied to step, whereas Unity runs
			// it on its own fixed timestep, zero or several times per frame.
			foreach (string phase in new[] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (Behaviour b in now) if (b.started && Runs(b)) Call(b, phase);
			EndOfFrame();
		}

		/// <summary>Runs frames for the given simulated real seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / step);
			for (int i = 0; i < frames; i++) Frame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
			{
				if (d.Value > Time.time) continue;
				doomed.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				BuildLevel(name);
			}
		}

		internal static void QueueDestroy(Object o, float t) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				c.destroyed = true;
				if (c is Behaviour && ((Behaviour)c).awoken) Call((Behaviour)c, "OnDestroy");
				c.gameObject.components.Remove(c);
				if (c is Behaviour) behaviours.Remove((Behaviour)c);
				return;
			}
			foreach (Transform child in g.transform) DestroyNow(child.gameObject);
			foreach (Component c in g.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
			g.destroyed = true;
			g.transform.destroyed = true;
			Transform parent = g.transform.parent;
			if (parent != null) parent.children.Remove(g.transform);
			objects.Remove(g);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		static void Call(Behaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			// The return value is dropped, so a Start written as an IEnumerator never runs its
			// body here, while Unity would run it as a coroutine.
			if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
		}

		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				errors.Add(inner);
				string where = inner.StackTrace == null ? string.Empty : inner.StackTrace.Split('\n')[0].Trim();
				Console.WriteLine(inner.GetType().Name + ": " + inner.Message + " " + where);
			}
		}

		/// <summary>Copies the whole hierarchy of an object; references into it point at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> made = new List<KeyValuePair<Component, Component>>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map, made);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> p in made) CopyFields(p.Value, p.Key, map);
			}
			finally { building = wasBuilding; }
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			WakeTree(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> made)
		{
			bool prefab = buildingPrefab;
			buildingPrefab = false;
			GameObject g = new GameObject(src.name);
			buildingPrefab = prefab;
			g.activeSelf = src.activeSelf; g.tag = src.tag;
			map[src] = g;
			map[src.transform] = g.transform;
			made.Add(new KeyValuePair<Component, Component>(src.transform, g.transform));
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = g.AddComponent(c.GetType());
				map[c] = nc;
				made.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			if (parent != null) g.transform.SetParentLocal(parent);
			foreach (Transform child in src.transform) CopyTree(child.gameObject, g.transform, map, made);
			return g;
		}

		static void CopyFields(Component to, Component from, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool engineType = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "awoken" || f.Name == "started" || f.Name == "children" || f.Name == "parentTransform") continue;
					// A script field is copied only when it is public and not NonSerialized;
					// Unity's Instantiate also copies private fields marked SerializeField, which
					// keep their defaults here.
					if (!engineType && (!f.IsPublic || f.IsNotSerialized)) continue;
					object v = f.GetValue(from);
					if (Copyable(f.FieldType) || engineType) f.SetValue(to, Remap(v, map));
				}
			}
		}

		/// <summary>
		/// Plain classes, even ones marked Serializable, are not copyable here, so such fields keep
		/// the new component's initial value, where Unity would copy them.
		/// </summary>
		static bool Copyable(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			return false;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object mapped;
			if (o != null && map.TryGetValue(o, out mapped)) return mapped;
			Array a = v as Array;
			if (a != null)
			{
				Array c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
				return c;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) c.Add(Remap(e, map));
				return c;
			}
			return v;
		}
	}
}

// Stand-in for the Unity engine's player loop: lifecycle messages, coroutines, scene loading and copies
// of objects. Engine is its inside; Host is the one class that faces the host program (the example or a
// test), which registers scenes and assets, starts a scene, steps frames and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Registers a scene: its name, its build index and the code that builds its objects.</summary>
		public static void RegisterScene(string name, int index, Action build) { Engine.scenes[index] = Tuple.Create(name, build); }
		/// <summary>Registers an asset for Resources.Load; made once, outside the scene.</summary>
		public static void RegisterAsset(string path, Func<Object> make)
		{
			Engine.loading = Engine.asset = true;
			try { Engine.assets[path] = make(); }
			finally { Engine.loading = Engine.asset = false; }
		}
		public static void Press(KeyCode key) { Input.pressed.Add(key); }
		public static bool QuitRequested { get { return Engine.quit; } }

		/// <summary>A fresh start: no scene, no assets, no prefs, time at zero.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToList()) Engine.Destroy(go);
			Engine.objects.Clear(); Engine.routines.Clear(); Engine.scenes.Clear(); Engine.assets.Clear();
			Engine.pending = null; Engine.quit = false;
			Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			PlayerPrefs.DeleteAll(); Physics.ignored.Clear(); AudioListener.volume = 1;
		}
		public static void Load(object scene) { Engine.Load(scene); }

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, then a level load asked for.</summary>
		public static void Step(float seconds = 0.02f)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Behaviour> live = Engine.Live().ToList();
			foreach (Behaviour b in live.Where(b => !b.started && Engine.Running(b)))
			{
				b.started = true;
				if (Engine.Call(b, "Start") is IEnumerator e) Engine.StartCoroutine((MonoBehaviour)b, e);
			}
			foreach (Behaviour b in live.Where(Engine.Running))
			{
				// This stub calls FixedUpdate exactly once per frame, before Update, and skips it
				// while timeScale is zero; Unity runs it on a fixed timestep, so a frame can get
				// none or several calls.
				if (Time.timeScale != 0) Engine.Call(b, "FixedUpdate");
				Engine.Call(b, "Update");
			}
			foreach (Coroutine c in Engine.routines.ToList())
			{
				if (!Engine.routines.Contains(c)) continue;
				bool ready = c.resumeTime >= 0 ? Time.time >= c.resumeTime : Time.frameCount >= c.resumeFrame;
				if (ready) Engine.Resume(c);
			}
			foreach (Behaviour b in live.Where(Engine.Running)) Engine.Call(b, "LateUpdate");
			Input.pressed.Clear();
			if (Engine.pending != null) { object scene = Engine.pending; Engine.pending = null; Engine.Load(scene); }
		}
		public static void Step(int frames, float seconds) { for (int i = 0; i < frames; i++) Step(seconds); }
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly Dictionary<int, Tuple<string, Action>> scenes = new Dictionary<int, Tuple<string, Action>>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static bool loading, asset, quit;
		internal static object pending;
		static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();

		internal static void Register(GameObject go) { if (!asset) { go.inScene = true; objects.Add(go); } }
		internal static IEnumerable<GameObject> Scene() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }
		internal static IEnumerable<Behaviour> Live() { return objects.ToList().SelectMany(g => g.components.OfType<Behaviour>()); }
		internal static bool Running(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy; }

		static MethodInfo[] Methods(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			if (!methods.TryGetValue(key, out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>Calls a message method by name, with the value when it takes one; an IEnumerator result is returned.</summary>
		internal static object Call(Component c, string name, object value = null, bool hasValue = false)
		{
			MethodInfo[] all = Methods(c.GetType(), name);
			MethodInfo m = all.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? all.FirstOrDefault();
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToList())
			{
				if (c.destroyed || Methods(c.GetType(), name).Length == 0) continue;
				received = true;
				if (Call(c, name, value, value != null) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			return received;
		}

		static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				if (c.destroyed || go.destroyed || !go.activeInHierarchy) return;
				if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
				if (c is Behaviour b && b.enabled && !c.destroyed && go.activeInHierarchy) Call(c, "OnEnable");
			}
		}
		static void Sleep(GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
				if (b.enabled && b.awoken) Call(b, "OnDisable");
			routines.RemoveAll(r => r.owner.gameObject == go);
		}

		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			List<Transform> subtree = go.transform.Subtree().ToList();
			bool[] before = subtree.Select(t => t.gameObject.activeInHierarchy).ToArray();
			foreach (Transform t in recursive ? subtree : subtree.Take(1)) t.gameObject.self = value;
			if (loading || !go.inScene) return;
			for (int i = 0; i < subtree.Count; i++)
			{
				GameObject g = subtree[i].gameObject;
				if (g.destroyed || before[i] == g.activeInHierarchy) continue;
				if (g.activeInHierarchy) Wake(g); else Sleep(g);
			}
		}

		internal static void Added(Component c)
		{
			if (loading || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) return;
			c.awoken = true;
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
		}

		internal static void Destroy(Object obj)
		{
			// Destruction takes effect at once in this stub and OnDestroy is never sent; Unity
			// delays destruction until after the current Update loop and then calls OnDestroy.
			if (!obj) return;
			if (obj is GameObject go)
			{
				List<Transform> subtree = go.transform.Subtree().ToList();
				if (go.inScene && !loading && go.activeInHierarchy) foreach (Transform t in subtree) Sleep(t.gameObject);
				foreach (Transform t in subtree)
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.parent = null;
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabled && c.gameObject.inScene && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		/// <summary>Instantiate: copies the object with its children and components, field values included;
		/// references into the original point into the copy.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			loading = wasLoading;
			if (!loading && copy.activeInHierarchy) foreach (Transform t in copy.transform.Subtree().ToList()) Wake(t.gameObject);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.self = source.self;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = go.AddComponent(c.GetType());
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			// Every instance field is copied, private and non-serialized ones included; Unity's
			// Instantiate copies only serialized fields and leaves the others at their defaults.
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					if (value is Array a && !(value is string))
					{
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
						value = copy;
					}
					f.SetValue(to, Remap(value, map));
				}
		}
		static object Remap(object value, Dictionary<object, object> map) { return value != null && map.TryGetValue(value, out object to) ? to : value; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			Resume(c);
			if (!c.done) routines.Add(c);
			return c;
		}

		internal static void Resume(Coroutine c)
		{
			routines.Remove(c);
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				if (!top.MoveNext()) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				// In this stub every yielded value other than WaitForSeconds or an IEnumerator
				// waits exactly one frame, WaitForFixedUpdate and Coroutine included; in Unity,
				// yielding a Coroutine waits until that coroutine finishes.
				c.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : -1;
				c.resumeFrame = Time.frameCount + 1;
				routines.Add(c);
				return;
			}
			c.done = true;
		}

		internal static void Load(object scene)
		{
			var entry = scenes.FirstOrDefault(s => s.Key.Equals(scene) || s.Value.Item1.Equals(scene));
			if (entry.Value == null) { Debug.Log("Application.LoadLevel(" + scene + "): no such scene is built here"); return; }
			foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) Destroy(go);
			objects.Clear();
			routines.Clear();
			Application.loadedLevel = entry.Key;
			Application.loadedLevelName = entry.Value.Item1;
			Debug.Log("Loading scene " + entry.Key + " \"" + entry.Value.Item1 + "\"");
			loading = true;
			try { entry.Value.Item2(); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToList()) if (!go.destroyed && go.activeInHierarchy) Wake(go);
			foreach (Component c in objects.ToList().SelectMany(g => g.components.ToList())) if (!c.destroyed) Call(c, "OnLevelWasLoaded", entry.Key, true);
		}
	}
}

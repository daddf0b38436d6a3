// Stand-in for the Unity engine's player loop and scene loading, with the calls that the host
// (example/) drives it by: it registers the scenes, loads the first and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds of one frame: the host runs the frames at this fixed length.</summary>
		public static float frameLength = 0.02f;
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static string activeScene;
		static string pendingScene;
		static bool loading;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> Scene() => objects.Where(g => g.inScene).ToList();

		public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

		internal static void RequestLoad(string name) {
			if (scenes.Any(s => s.name == name)) {
				pendingScene = name;
			} else {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			}
		}

		/// <summary>Replaces the scene's objects by the named scene's; Awake comes once all of them are built.</summary>
		public static void Load(string name) {
			foreach (GameObject g in Scene().Where(g => g.transform.parent == null)) { DestroyNow(g); }
			activeScene = name;
			loading = true;
			try {
				scenes.First(s => s.name == name).build();
			} finally {
				loading = false;
			}
			foreach (GameObject g in Scene().Where(g => g.transform.parent == null)) { Wake(g); }
		}

		/// <summary>Runs the frames of the given seconds of game time.</summary>
		public static void Run(float seconds) {
			// Unlike Unity, frames last a fixed frameLength of game time, not the real time that
			// passed.
			for (float t = 0; t < seconds - 1e-4f; t += frameLength) { Frame(); }
		}

		public static void Frame() {
			Time.deltaTime = frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			for (List<MonoBehaviour> fresh; (fresh = Live().Where(b => !b.started).ToList()).Count > 0;) {
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Call(b, "Start");
				}
			}
			if (Time.timeScale > 0) {
				// FixedUpdate runs once per frame here; Unity runs it at its own fixed step, zero
				// or more times a frame.
				Message("FixedUpdate");
				foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic)) {
					// Bodies only move by their velocity, with none of the gravity, collisions or
					// wheel forces that Unity's physics applies.
					body.transform.position += body.velocity * Time.deltaTime;
				}
			}
			Message("Update");
			foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) {
				invokes.Remove(i);
				if (i.owner) { Call(i.owner, i.method); }
			}
			foreach (var c in coroutines.ToList()) {
				(c.routine.Current as WWW)?.Wait();
				if (!c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext()) { coroutines.Remove(c); }
			}
			Message("LateUpdate");
			GUI.labels.Clear();
			Message("OnGUI");
			foreach (var d in destroys.Where(d => d.time <= Time.time).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				Load(name);
			}
		}

		static IEnumerable<MonoBehaviour> Live() => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList();

		static void Message(string method) {
			foreach (MonoBehaviour b in Live()) {
				if (b && b.enabled && b.gameObject.activeInHierarchy) { Call(b, method); }
			}
		}

		/// <summary>Calls a script's method by name, whatever its access; an exception is logged, as Unity does.</summary>
		internal static object Call(MonoBehaviour b, string method, params object[] args) {
			var key = (b.GetType(), method + args.Length);
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = b.GetType(); m == null && t != null; t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				}
				methods[key] = m;
			}
			try {
				return m?.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		/// <summary>Awake for the scripts of an active scene object that haven't had it.</summary>
		internal static void Wake(GameObject root) {
			if (loading || !root.inScene) { return; }
			foreach (GameObject g in root.Tree(false).ToList()) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
					if (!b.awoken && g.activeInHierarchy && g.inScene) {
						b.awoken = true;
						Call(b, "Awake");
					}
				}
			}
		}

		static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized &&
			(f.IsPublic || f.IsDefined(typeof(SerializeField)));

		/// <summary>As Unity's serializer leaves a script: null strings are empty, and null arrays have no entries.</summary>
		internal static void SerializerDefaults(Component c) {
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(Serialized)) {
				if (f.GetValue(c) != null) { continue; }
				if (f.FieldType == typeof(string)) { f.SetValue(c, ""); }
				if (f.FieldType.IsArray) { f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0)); }
			}
		}

		internal static void DestroyNow(Object o) {
			if (o is GameObject g) {
				foreach (GameObject x in g.Tree(true).ToList()) {
					x.destroyed = true;
					x.components.ForEach(c => c.destroyed = true);
					objects.Remove(x);
				}
				g.transform.parent?.children.Remove(g.transform);
			} else if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else if (o != null) {
				o.destroyed = true;
			}
		}

		/// <summary>A copy of a GameObject, or of a component's GameObject, with its children, components and
		/// serialized fields; references into the copied hierarchy point at the copies.</summary>
		internal static T Instantiate<T>(T original, Action<GameObject> place = null) where T : Object {
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) { return original; }
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList()) {
				CopyFields(pair.Key, pair.Value, map);
			}
			place?.Invoke(copy);
			Wake(copy);
			return (T) map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag };
			if (!source.activeSelf) { copy.SetActive(false); }
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			if (source.transform is RectTransform r) { ((RectTransform) copy.transform).sizeDelta = r.sizeDelta; }
			if (parent != null) { copy.transform.SetParent(parent, false); }
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				var added = (Component) Activator.CreateInstance(c.GetType(), true);
				added.gameObject = copy;
				copy.components.Add(added);
				map[c] = added;
			}
			foreach (Transform child in source.transform) { CopyTree(child.gameObject, copy.transform, map); }
			return copy;
		}

		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map) {
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType) {
				if (t == typeof(MonoBehaviour)) { continue; }
				bool script = t.Assembly != typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!script || Serialized(f)) { f.SetValue(copy, Remap(f.GetValue(source), map)); }
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object mapped)) { return mapped; }
			if (value is Array array) {
				var copy = (Array) array.Clone();
				for (int i = 0; i < copy.Length; i++) { copy.SetValue(Remap(copy.GetValue(i), map), i); }
				return copy;
			}
			return value;
		}
	}
}

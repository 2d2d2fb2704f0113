/*
 * Stand-in for the engine's player loop: the one shared world of scene objects, the frame loop
 * (Start, FixedUpdate while time runs, plain physics, Update, invokes, coroutines, end of frame,
 * destroys, scene loads), messages by name, Instantiate, and the scene builders that host/ registers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class World
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
		static readonly List<(string target, string method, object arg)> answers = new List<(string, string, object)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static string pendingScene;
		static bool building;

		public static int Frame { get; private set; }
		public static string ActiveScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void RegisterScene(string sceneName, Action build) { scenes[sceneName] = build; }

		public static void LoadScene(string sceneName) { pendingScene = sceneName; }

		// Builds a scene at once: every object not kept by DontDestroyOnLoad goes, then each active new
		// object is awoken once the whole scene stands.
		public static void LoadSceneNow(string sceneName)
		{
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.m_parent is null && !go.keep) DestroyNow(go);
			ActiveScene = sceneName;
			building = true;
			try { scenes[sceneName](); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.m_parent is null) Awaken(go);
		}

		// Leaves an empty world, for a new run in the same process.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			destroys.Clear();
			answers.Clear();
			Errors.Clear();
			pendingScene = ActiveScene = null;
			QuitRequested = false;
			Frame = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.Release();
			Input.EndFrame();
		}

		// Takes an object and its children out of the scene: a prefab, only ever copied.
		public static void MakePrefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb) behaviours.Remove(mb);
				if (c is Rigidbody rb) bodies.Remove(rb);
			}
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
		}

		// An answer of the Android SDK: a message to a scene object by name, at the start of the next frame.
		public static void SendMessageNextFrame(string objectName, string methodName, object arg)
		{
			answers.Add((objectName, methodName, arg));
		}

		public static bool HasPendingAnswers { get { return answers.Count > 0; } }

		public static void RunFrame()
		{
			Frame++;
			Time.time += Time.deltaTime;
			var due = answers.ToArray();
			answers.Clear();
			foreach (var (target, method, arg) in due)
			{
				GameObject go = GameObject.Find(target);
				if (go == null) Debug.Log("SendMessage: no active object named " + target + " for " + method);
				else Send(go, method, arg != null, arg);
			}
			foreach (MonoBehaviour mb in Live())
				if (!mb.started) { mb.started = true; Call(mb, "Start", false, null); }
			if (Time.timeScale > 0f) foreach (MonoBehaviour mb in Live().Where(b => b.started)) Call(mb, "FixedUpdate", false, null);
			foreach (Rigidbody rb in bodies.ToArray())
				if (!rb.destroyed && rb.gameObject.activeInHierarchy) rb.transform.position += rb.velocity * Time.deltaTime;
			foreach (MonoBehaviour mb in Live().Where(b => b.started)) Call(mb, "Update", false, null);
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed) mb.RunInvokes();
			foreach (MonoBehaviour mb in Live()) mb.RunRoutines(false);
			foreach (MonoBehaviour mb in Live()) mb.RunRoutines(true);
			foreach (var entry in destroys.ToArray())
			{
				if (entry.time > Time.time) continue;
				destroys.Remove(entry);
				DestroyNow(entry.target);
			}
			Input.EndFrame();
			if (pendingScene != null) LoadSceneNow(pendingScene);
		}

		// Runs frames for that many seconds of frames, whatever the time scale.
		public static void RunSeconds(float seconds)
		{
			for (int n = Mathf.RoundToInt(seconds / FrameTime); n > 0 && !QuitRequested; n--) RunFrame();
		}

		static MonoBehaviour[] Live()
		{
			return behaviours.Where(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy).ToArray();
		}

		public static GameObject FindActive(Predicate<GameObject> match)
		{
			return objects.Find(go => !go.destroyed && go.activeInHierarchy && match(go));
		}

		// Sends a message to every live script that has the method, as the engine does for OnApplicationPause.
		public static void SendToAll(string methodName, object arg)
		{
			foreach (MonoBehaviour mb in Live()) Call(mb, methodName, true, arg);
		}

		public static IEnumerable<GameObject> Roots { get { return objects.Where(go => go.transform.m_parent is null); } }

		internal static void Add(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		internal static void Added(Component c)
		{
			if (!c.m_go.inScene) return;
			if (c is Rigidbody rb) bodies.Add(rb);
			if (!(c is MonoBehaviour mb)) return;
			behaviours.Add(mb);
			if (!building && c.m_go.activeInHierarchy) Awaken(c.m_go);
		}

		internal static void Awaken(GameObject go)
		{
			if (building || !go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Call(mb, "Awake", false, null); }
			foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
		}

		// Deactivating an object ends the coroutines of its scripts and its children's.
		internal static void StopRoutines(GameObject go)
		{
			foreach (Component c in go.components) if (c is MonoBehaviour mb) mb.routines.Clear();
			foreach (Transform child in go.transform.children) StopRoutines(child.gameObject);
		}

		internal static void Destroy(Object target, float delay)
		{
			if (target is null) return;
			destroys.Add((target, Time.time + delay));
		}

		static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			if (target is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				go.transform.m_parent?.children.Remove(go.transform);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				objects.Remove(go);
			}
			else if (target is Component c)
			{
				c.m_go.components.Remove(c);
				if (c is MonoBehaviour mb) { behaviours.Remove(mb); mb.routines.Clear(); }
				if (c is Rigidbody rb) bodies.Remove(rb);
			}
			target.destroyed = true;
		}

		// Sends a message to every script of the object, as SendMessage does.
		internal static void Send(GameObject go, string methodName, bool hasArg, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) received |= Call(mb, methodName, hasArg, arg);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + go.name);
		}

		// Calls a method by name at any access level; an argument is turned into the parameter's type.
		internal static bool Call(MonoBehaviour target, string methodName, bool hasArg, object arg)
		{
			MethodInfo[] found = Methods(target.GetType(), methodName);
			if (found.Length == 0) return false;
			MethodInfo method = found.FirstOrDefault(m => (m.GetParameters().Length > 0) == hasArg) ?? found[0];
			ParameterInfo[] parameters = method.GetParameters();
			var args = new object[parameters.Length];
			for (int i = 0; i < args.Length; i++)
			{
				Type type = parameters[i].ParameterType;
				if (i == 0 && hasArg) args[i] = arg is string s && type != typeof(string) ? Convert.ChangeType(s, type, CultureInfo.InvariantCulture) : arg;
				else args[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : (type.IsValueType ? Activator.CreateInstance(type) : null);
			}
			try { method.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		static MethodInfo[] Methods(Type type, string methodName)
		{
			if (methods.TryGetValue((type, methodName), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == methodName));
			return methods[(type, methodName)] = list.ToArray();
		}

		// A script's exception is printed and the frame goes on, as in the engine.
		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		// Copies an object, its children and every component field; references into the copied
		// hierarchy point into the copy.
		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			building = wasBuilding;
			Awaken(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, isStatic = source.isStatic, m_active = source.m_active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.m_localPosition = source.transform.m_localPosition;
			go.transform.m_localEuler = source.transform.m_localEuler;
			go.transform.m_localScale = source.transform.m_localScale;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.m_parent = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		static void CopyFields(Component from, object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
			if (!(value is Array array)) return value;
			var clone = (Array)array.Clone();
			for (int i = 0; i < clone.Length; i++) clone.SetValue(Remap(clone.GetValue(i), map), i);
			return clone;
		}
	}
}

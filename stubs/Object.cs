/*
 * Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
 * (coroutines, invokes) and Transform. No engine code is here: objects live in the one shared World.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public override string ToString() { return name; }

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static T Instantiate<T>(T original) where T : Object { return World.Clone(original, null, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return World.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0f) { World.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, inScene, m_active = true;
		string m_tag = "Untagged";

		public bool isStatic;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { m_go = this };
			components.Add(transform);
			World.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get { return m_active && (transform.m_parent is null || transform.m_parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			if (value) World.Awaken(this);
			else World.StopRoutines(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.m_go = this;
			components.Add(c);
			World.Added(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.m_active) return;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed) found.Add(t);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, found);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// Any tag string is searched here, while the engine throws for a tag that is not
			// defined.
			return World.FindActive(go => go.tag == tag);
		}

		public static GameObject Find(string name)
		{
			return World.FindActive(go => go.name == name);
		}

		public void SendMessage(string methodName) { World.Send(this, methodName, false, null); }

		public void SendMessage(string methodName, object value) { World.Send(this, methodName, true, value); }
	}

	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go.transform; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
		public override string name { get { return m_go.name; } set { m_go.name = value; } }

		public T GetComponent<T>() { return m_go.GetComponent<T>(); }

		public void SendMessage(string methodName) { m_go.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal int frame;
		internal float resumeAt;
		internal bool endOfFrame, done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		readonly List<(string method, float time, float rate)> invokes = new List<(string, float, float)>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		internal void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { World.Report(e); more = false; }
			if (!more) { c.done = true; routines.Remove(c); return; }
			object wait = c.routine.Current;
			c.frame = World.Frame;
			c.endOfFrame = wait is WaitForEndOfFrame;
			c.resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		internal void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || c.endOfFrame != endOfFrame) continue;
				if (endOfFrame || (c.frame < World.Frame && Time.time >= c.resumeAt)) Step(c);
			}
		}

		public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time, -1f)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add((methodName, Time.time + time, repeatRate));
		}

		public void CancelInvoke() { invokes.Clear(); }

		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

		internal void RunInvokes()
		{
			foreach (var entry in invokes.ToArray())
			{
				int index = invokes.IndexOf(entry);
				if (index < 0 || Time.time < entry.time) continue;
				if (entry.rate < 0) invokes.RemoveAt(index);
				else invokes[index] = (entry.method, entry.time + entry.rate, entry.rate);
				World.Call(this, entry.method, false, null);
			}
		}
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 m_localPosition, m_localEuler, m_localScale = Vector3.one;

		public Transform parent { get { return m_parent; } set { SetParent(value); } }

		public Transform root { get { return m_parent is null ? this : m_parent.root; } }

		// Keeps the world position, as the engine does by default.
		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			m_parent?.children.Remove(this);
			m_parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }

		public Vector3 position
		{
			// Only the parent's position is added, unlike the engine, which also applies the
			// parent's rotation and scale: a child at local (1,0,0) under a parent at (5,0,0)
			// turned 90 degrees about y sits at (6,0,0) here.
			get { return m_parent is null ? m_localPosition : m_parent.position + m_localPosition; }
			set { m_localPosition = m_parent is null ? value : value - m_parent.position; }
		}

		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Quaternion localRotation { get { return Quaternion.Euler(m_localEuler); } set { m_localEuler = value.eulerAngles; } }

		public Vector3 eulerAngles
		{
			get
			{
				// Parent and child euler angles are summed rather than their rotations composed as
				// in the engine, which agrees only for turns about a single axis.
				Vector3 e = m_parent is null ? m_localEuler : m_parent.eulerAngles + m_localEuler;
				return new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f));
			}
			set { m_localEuler = m_parent is null ? value : value - m_parent.eulerAngles; }
		}

		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

		public Vector3 forward
		{
			get
			{
				// Built from the yaw alone, so pitch and roll never tilt it, unlike the engine's
				// forward.
				float yaw = eulerAngles.y * Mathf.Deg2Rad;
				return new Vector3(Mathf.Sin(yaw), 0f, Mathf.Cos(yaw));
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { m_localEuler += new Vector3(xAngle, yAngle, zAngle); }

		public Transform FindChild(string childName)
		{
			return children.Find(c => c.name == childName && !c.destroyed);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.Translate(position); } }
	}
}

// Stand-in for the Unity engine's object model (plain stand-in): objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }
		internal bool destroyed, dying;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t <= 0f) obj.dying = true;
			PlayerLoop.ScheduleDestroy(obj, t);
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)PlayerLoop.Clone(original, null, null); }
		public static Object Instantiate(Object original) { return PlayerLoop.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return PlayerLoop.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)PlayerLoop.Clone(original, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var go in PlayerLoop.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) list.Add(go);
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c) && c) list.Add(c);
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, keep, asset;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
		{
			foreach (var type in components) if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			PlayerLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfValue || destroyed) return false;
				var p = transform.parent;
				return p == null ? !asset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			var before = transform.AllGameObjects().Where(g => g.activeInHierarchy).ToList();
			activeSelfValue = value;
			PlayerLoop.ActiveChanged(this, before);
		}

		/// <summary>
		/// Any string is compared as it stands in this stub, unlike Unity, which reports an error
		/// for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { req.m_Type0, req.m_Type1 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			PlayerLoop.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return transform.GetComponent<T>(); }
		public Component GetComponent(Type t) { return transform.GetComponent(t); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() { return transform.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string method) { transform.SendMessage(method); }
		public void SendMessage(string method, object value) { transform.SendMessage(method, value); }
		/// <summary>
		/// The options are ignored in this stub: with RequireReceiver, Unity logs an error when no
		/// component has the method, while here nothing happens.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions options) { transform.SendMessage(method, value); }

		public static GameObject Find(string path)
		{
			foreach (var go in PlayerLoop.objects.ToList())
			{
				if (!go.activeInHierarchy) continue;
				if (path.Contains("/"))
				{
					var parts = path.TrimStart('/').Split('/');
					if (go.name != parts[parts.Length - 1]) continue;
					var t = go.transform; var ok = true;
					for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
					if (ok && (!path.StartsWith("/") || t.parent == null)) return go;
				}
				else if (go.name == path) return go;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws a UnityException.
			return PlayerLoop.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		static bool Alive(Component c) { return !c.destroyed; }
		static T As<T>(Component c) { return c is T t ? t : default(T); }

		public T GetComponent<T>() { return gameObject.components.Where(Alive).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type t) { return gameObject.components.FirstOrDefault(c => Alive(c) && t.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return gameObject.components.Where(Alive).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.AllGameObjects().Where(g => includeInactive || g.activeInHierarchy)
				.SelectMany(g => g.components.Where(Alive).OfType<T>()).ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			foreach (var c in gameObject.components.ToList())
				if (c is MonoBehaviour mb && !c.destroyed) PlayerLoop.Call(mb, method, value);
		}
		/// <summary>
		/// The options are ignored here too, so RequireReceiver never reports a missing receiver as
		/// it does in Unity.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions options) { SendMessage(method, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				PlayerLoop.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)PlayerLoop.Call(this, method, null)); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
		public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutines(this, routine); }
		public void StopCoroutine(string method) { PlayerLoop.StopCoroutines(this, method); }
		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, null); }

		public void Invoke(string method, float time) { PlayerLoop.invokes.Add(new PlayerLoop.Invocation { target = this, method = method, time = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string method, float time, float repeatRate) { PlayerLoop.invokes.Add(new PlayerLoop.Invocation { target = this, method = method, time = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { PlayerLoop.invokes.RemoveAll(i => i.target == (object)this); }
		public void CancelInvoke(string method) { PlayerLoop.invokes.RemoveAll(i => i.target == (object)this && i.method == method); }
		public bool IsInvoking(string method) { return PlayerLoop.invokes.Exists(i => i.target == (object)this && i.method == method); }

	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator root;
		internal object waiting;
		internal int stamp, fixedStamp, endStamp;
		internal float resumeAt;
		internal bool stopped, done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}

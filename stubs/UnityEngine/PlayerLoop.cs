// Stand-in for the Unity engine's player loop and scene loading (plain stand-in): the host registers a builder per
// scene and advances frames; messages, coroutines, Invoke, fixed steps and destroys run as the engine would run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Action> updaters = new List<Action>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		enum Phase { Fixed, Update, EndOfFrame }
		static int fixedStep, endOfFramePass;
		internal static string pendingLoad;

		/// <summary>Exceptions thrown by the game's messages, logged and kept as the engine keeps running.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		public static void AddUpdater(Action updater) { if (!updaters.Contains(updater)) updaters.Add(updater); }
		public static void RemoveUpdater(Action updater) { updaters.Remove(updater); }
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Makes a root object a prefab: an asset outside the scene that Instantiate copies.</summary>
		public static GameObject Prefab(GameObject go) { go.asset = true; return go; }

		/// <summary>The root objects of the loaded scenes, active or not.</summary>
		public static GameObject[] Roots() { return objects.Where(g => g.transform.parent == null && !g.asset).ToArray(); }

		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			Application.loadedLevelName = name;
			var before = new HashSet<GameObject>(objects);
			building = true;
			try { build(); } finally { building = false; }
			foreach (var go in objects.Where(g => !before.Contains(g)).ToList())
				if (go.activeInHierarchy)
					foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) if (!mb.awoken) Awaken(mb);
		}

		/// <summary>Destroys everything, even what DontDestroyOnLoad kept, and sets time, input and prefs back.</summary>
		public static void Reset()
		{
			// Twice: an OnDestroy may make a new root (a singleton's Instance asked for during the teardown).
			for (int pass = 0; pass < 2; pass++)
				foreach (var go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); invokes.Clear(); coroutines.Clear(); updaters.Clear(); destroys.Clear(); exceptions.Clear();
			pendingLoad = null;
			fixedStep = endOfFramePass = 0;
			Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Debug.lines.Clear(); Social.shown.Clear();
			Application.quitRequested = false;
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 1f / 60f) Frame();
		}

		public static void Frame(float seconds = 1f / 60f)
		{
			Time.BeginFrame(seconds);
			Input.BeginFrame();
			RunStarts();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.frameTime + 1e-5f)
			{
				fixedStep++;
				Time.fixedTime = fixedStep * Time.fixedDeltaTime;
				Time.inFixedStep = true;
				// Physics steps here before FixedUpdate is sent. Unity sends FixedUpdate first and
				// runs its physics update after it.
				Physics.Step(Time.fixedDeltaTime);
				Broadcast("FixedUpdate");
				Resume(Phase.Fixed);
				Time.inFixedStep = false;
				RunStarts();
			}
			Broadcast("Update");
			foreach (var inv in invokes.Where(i => i.time <= Time.time + 1e-5f).ToList())
			{
				if (!inv.target) { invokes.Remove(inv); continue; }
				if (inv.repeat < 0) invokes.Remove(inv); else inv.time += Mathf.Max(inv.repeat, 1e-4f);
				Call(inv.target, inv.method, null);
			}
			Resume(Phase.Update);
			foreach (var u in updaters.ToList()) Guard(u);
			Broadcast("LateUpdate");
			Resume(Phase.EndOfFrame);
			foreach (var d in destroys.Where(d => d.Value <= Time.time + 1e-5f).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLoad != null)
			{
				var name = pendingLoad;
				pendingLoad = null;
				foreach (var go in objects.ToList()) if (go.transform.parent == null && !go.keep && go.hideFlags != HideFlags.HideAndDontSave) DestroyNow(go);
				LoadScene(name);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
		}

		static void RunStarts()
		{
			for (var pending = Pending(); pending.Count > 0; pending = Pending())
				foreach (var mb in pending)
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
		}

		/// <summary>Behaviours not yet started; one destroyed before its first frame never starts.</summary>
		static List<MonoBehaviour> Pending() { return Live().Where(m => m.awoken && !m.started && m.enabled && !m.destroyed && !Dying(m)).ToList(); }

		static bool Dying(Component c)
		{
			if (c.dying) return true;
			for (var t = c.transform; t != null; t = t.parent) if (t.gameObject.dying) return true;
			return false;
		}

		static void Broadcast(string message)
		{
			foreach (var mb in Live())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message, null);
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { exceptions.Add(e); Debug.LogException(e); }
		}

		internal static object Call(MonoBehaviour mb, string method, object arg)
		{
			var m = Find(mb.GetType(), method);
			if (m == null) return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { exceptions.Add(e.InnerException); Debug.LogException(e.InnerException); return null; }
		}

		static MethodInfo Find(Type type, string method)
		{
			var key = type.FullName + "." + method;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == method && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}

		// Awake, OnEnable and OnDisable as objects come and go.

		static void Awaken(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake", null);
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable", null);
		}

		internal static void ComponentAdded(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && !building && c.gameObject.activeInHierarchy) Awaken(mb);
		}

		internal static void ActiveChanged(GameObject go, List<GameObject> before)
		{
			if (building) return;
			var after = go.transform.AllGameObjects().Where(g => g.activeInHierarchy).ToList();
			foreach (var g in before.Except(after))
			{
				foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
					StopCoroutines(mb, null);
				}
			}
			foreach (var g in after.Except(before))
				foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (!mb.awoken) Awaken(mb);
					else if (mb.enabled) Call(mb, "OnEnable", null);
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || building || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { if (mb.enabled) Awaken(mb); return; }
			Call(mb, mb.enabled ? "OnEnable" : "OnDisable", null);
		}

		// Destroy.

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			var go = obj as GameObject;
			if (go != null)
			{
				var all = go.transform.AllGameObjects().ToList();
				foreach (var g in all) foreach (var c in g.components.ToList()) DestroyComponent(c);
				foreach (var g in all) { g.destroyed = true; objects.Remove(g); }
				go.transform.DetachFromParent();
			}
			else if (obj is Component)
			{
				DestroyComponent((Component)obj);
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
				Call(mb, "OnDestroy", null);
				StopCoroutines(mb, null);
				invokes.RemoveAll(i => i.target == mb);
			}
			c.destroyed = true;
		}

		// Coroutines.

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, root = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, object which)
		{
			foreach (var co in coroutines.Where(c => c.owner == owner))
			{
				if (which == null || co.root == which || (which is string && co.root.GetType().Name.Contains("<" + which + ">")))
					co.stopped = true;
			}
		}

		/// <summary>Resumes the coroutines waiting for this phase that yielded before it began.</summary>
		static void Resume(Phase phase)
		{
			if (phase == Phase.EndOfFrame) endOfFramePass++;
			foreach (var co in coroutines.ToList())
			{
				var waits = co.waiting is WaitForFixedUpdate ? Phase.Fixed : co.waiting is WaitForEndOfFrame ? Phase.EndOfFrame : Phase.Update;
				if (co.done || co.stopped || waits != phase) continue;
				if (phase == Phase.Fixed ? co.fixedStamp >= fixedStep : phase == Phase.EndOfFrame ? co.endStamp >= endOfFramePass : co.stamp >= Time.frameCount) continue;
				if (co.waiting is Coroutine && !((Coroutine)co.waiting).done) continue;
				if (co.waiting is WaitForSeconds && co.resumeAt > Time.time + 1e-5f) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done || c.stopped);
		}

		static void Advance(Coroutine co)
		{
			while (!co.stopped && !co.owner.destroyed)
			{
				var top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { exceptions.Add(e); Debug.LogException(e); break; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) break;
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine && ((Coroutine)y).done) continue;
				co.waiting = y;
				co.stamp = Time.frameCount;
				co.fixedStamp = fixedStep;
				co.endStamp = endOfFramePass;
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			co.done = true;
		}

		// Instantiate: the whole hierarchy is cloned and its serialized fields copied, with references inside it remapped.

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			var created = new List<GameObject>();
			CloneObject(root, null, map, pairs, created);
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			var clone = (GameObject)map[root];
			clone.name = root.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			if (!building)
				foreach (var go in created)
					if (go.activeInHierarchy)
						foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) if (!mb.awoken) Awaken(mb);
			return (Object)map[original];
		}

		static void CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs, List<GameObject> created)
		{
			var go = new GameObject(src.name, src.transform is RectTransform);
			created.Add(go);
			go.activeSelfValue = src.activeSelfValue;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, go.transform));
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (var child in src.transform.children.ToList()) CloneObject(child.gameObject, go.transform, map, pairs, created);
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly) return false;
			if (f.IsPublic) return !f.IsNotSerialized;
			return f.IsDefined(typeof(SerializeField), true);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).enabledValue = ((Behaviour)src).enabledValue;
			for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			var type = value.GetType();
			if (type.IsArray)
			{
				var a = (Array)value;
				var copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && type.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) copy.Add(Remap(item, map));
				return copy;
			}
			if (type.IsClass && type != typeof(string) && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type))
			{
				var copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}

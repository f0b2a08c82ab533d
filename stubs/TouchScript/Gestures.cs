// Stand-in for the TouchScript gesture library (replacement: gestures recognised from the engine's Input).
using System;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Hit;

namespace TouchScript
{
	// One touch (mouse button 0 is id -1) as the recogniser follows it.
	internal class Pointer
	{
		internal int id;
		internal Vector2 start, position;
		internal float age;
		internal bool moved;
		internal readonly List<KeyValuePair<float, Vector2>> history = new List<KeyValuePair<float, Vector2>>();
		internal readonly List<Gestures.Gesture> gestures = new List<Gestures.Gesture>();
	}

	// Runs once a frame in the player loop: reads Input, finds what each new touch hits and tells its gestures.
	internal static class Recognizer
	{
		/// <summary>
		/// These limits are fixed, in screen pixels and seconds, for every gesture here, where
		/// TouchScript's TapGesture and FlickGesture each have their own time and distance
		/// settings.
		/// </summary>
		internal const float MoveThreshold = 10f, TapTime = 0.5f, FlickTime = 0.25f, FlickDistance = 50f;
		static readonly Dictionary<int, Pointer> pointers = new Dictionary<int, Pointer>();
		static readonly Action updater = Update;

		internal static void Ensure()
		{
			PlayerLoop.RemoveUpdater(updater);
			PlayerLoop.AddUpdater(updater);
		}

		static void Update()
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			if (Input.GetMouseButtonDown(0)) { End(-1, mouse); Begin(-1, mouse); }
			else if (pointers.ContainsKey(-1)) { if (Input.GetMouseButton(0)) Move(-1, mouse); else End(-1, mouse); }

			var seen = new HashSet<int>();
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.touches[i];
				seen.Add(t.fingerId);
				if (t.phase == TouchPhase.Began) { End(t.fingerId, t.position); Begin(t.fingerId, t.position); }
				else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) End(t.fingerId, t.position);
				else if (pointers.ContainsKey(t.fingerId)) Move(t.fingerId, t.position);
			}
			foreach (var p in new List<Pointer>(pointers.Values))
				if (p.id >= 0 && !seen.Contains(p.id)) End(p.id, p.position);
		}

		static void Begin(int id, Vector2 pos)
		{
			var p = new Pointer { id = id, start = pos, position = pos };
			p.history.Add(new KeyValuePair<float, Vector2>(0f, pos));
			pointers[id] = p;
			for (Transform t = HitObject(pos); t != null; t = t.parent)
				p.gestures.AddRange(t.GetComponents<Gestures.Gesture>());
			foreach (var g in Live(p)) g.Down(p);
		}

		static void Move(int id, Vector2 pos)
		{
			Pointer p = pointers[id];
			p.age += Time.unscaledDeltaTime;
			p.history.Add(new KeyValuePair<float, Vector2>(p.age, pos));
			if (pos == p.position) return;
			p.position = pos;
			if (Vector2.Distance(p.start, pos) > MoveThreshold) p.moved = true;
			foreach (var g in Live(p)) g.Moved(p);
		}

		static void End(int id, Vector2 pos)
		{
			if (!pointers.ContainsKey(id)) return;
			Move(id, pos);
			Pointer p = pointers[id];
			pointers.Remove(id);
			foreach (var g in Live(p)) g.Up(p);
		}

		static List<Gestures.Gesture> Live(Pointer p)
		{
			var list = new List<Gestures.Gesture>();
			foreach (var g in p.gestures)
				if (g != null && g.enabled && g.gameObject.activeInHierarchy) list.Add(g);
			return list;
		}

		// The nearest collider under the screen point whose object has no enabled Untouchable.
		internal static Transform HitObject(Vector2 pos)
		{
			// Only enabled 3D colliders seen from Camera.main can be hit here, where TouchScript
			// finds targets through its touch layers, which also cover 2D colliders and UI.
			Camera cam = Camera.main;
			if (cam == null) return null;
			Ray ray = cam.ScreenPointToRay(new Vector3(pos.x, pos.y, 0f));
			Transform best = null;
			float bestDistance = float.MaxValue;
			foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
			{
				RaycastHit hit;
				if (!c.enabled || !c.Raycast(ray, out hit, float.MaxValue) || hit.distance >= bestDistance) continue;
				Untouchable u = c.GetComponent<Untouchable>();
				if (u != null && u.enabled) continue;
				best = c.transform;
				bestDistance = hit.distance;
			}
			return best;
		}
	}
}

namespace TouchScript.Hit
{
	public class Untouchable : MonoBehaviour { }
}

namespace TouchScript.Gestures
{
	public abstract class Gesture : MonoBehaviour
	{
		internal Pointer current;

		public Vector2 ScreenPosition { get; protected set; }

		protected virtual void Awake() { Recognizer.Ensure(); }
		protected virtual void OnDisable() { current = null; }

		internal void Down(Pointer p)
		{
			// A gesture follows one pointer at a time and ignores any other until that one lifts,
			// where TouchScript gestures track several touches together.
			if (current != null) return;
			current = p;
			ScreenPosition = p.position;
			OnDown(p);
		}

		internal void Moved(Pointer p)
		{
			if (current != p) return;
			ScreenPosition = p.position;
			OnMoved(p);
		}

		internal void Up(Pointer p)
		{
			if (current != p) return;
			current = null;
			ScreenPosition = p.position;
			OnUp(p);
		}

		internal virtual void OnDown(Pointer p) { }
		internal virtual void OnMoved(Pointer p) { }
		internal virtual void OnUp(Pointer p) { }

		protected void Raise(EventHandler<EventArgs> handler)
		{
			if (handler != null) handler(this, EventArgs.Empty);
		}
	}

	public class TapGesture : Gesture
	{
		public event EventHandler<EventArgs> Tapped;

		internal override void OnUp(Pointer p)
		{
			if (p.moved || p.age > Recognizer.TapTime) return;
			for (Transform t = Recognizer.HitObject(p.position); t != null; t = t.parent)
				if (t == transform) { Raise(Tapped); return; }
		}
	}

	public class PressGesture : Gesture
	{
		public event EventHandler<EventArgs> Pressed;

		internal override void OnDown(Pointer p) { Raise(Pressed); }
	}

	public class ReleaseGesture : Gesture
	{
		public event EventHandler<EventArgs> Released;

		internal override void OnUp(Pointer p) { Raise(Released); }
	}

	public class PanGesture : Gesture
	{
		public event EventHandler<EventArgs> Panned;
		bool panning;

		internal override void OnDown(Pointer p) { panning = false; }

		internal override void OnMoved(Pointer p)
		{
			if (!p.moved) return;
			if (!panning) { panning = true; OnPanStarted(); }
			Raise(Panned);
		}

		internal override void OnUp(Pointer p)
		{
			if (panning) { panning = false; OnPanCompleted(); }
		}

		internal virtual void OnPanStarted() { }
		internal virtual void OnPanCompleted() { }
	}

	public class FlickGesture : Gesture
	{
		public event EventHandler<EventArgs> Flicked;

		public Vector2 ScreenFlickVector { get; private set; }

		// The move over the last FlickTime before the release, if long enough.
		internal override void OnUp(Pointer p)
		{
			if (!p.moved) return;
			Vector2 from = p.start;
			foreach (var h in p.history)
				if (h.Key <= p.age - Recognizer.FlickTime) from = h.Value;
			Vector2 v = p.position - from;
			if (v.magnitude < Recognizer.FlickDistance) return;
			ScreenFlickVector = v;
			Raise(Flicked);
		}
	}
}

namespace TouchScript.Gestures.Simple
{
	public class SimplePanGesture : PanGesture
	{
		public event EventHandler<EventArgs> PanStarted;
		public event EventHandler<EventArgs> PanCompleted;

		internal override void OnPanStarted() { Raise(PanStarted); }
		internal override void OnPanCompleted() { Raise(PanCompleted); }
	}
}

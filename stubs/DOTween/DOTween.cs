// Stand-in for the DOTween tweening library (replacement: tweens run in the player loop on scaled time).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only three eases exist in this stub, while DOTween offers many more curves.
	/// </summary>
	public enum Ease { Linear, InQuad, OutQuad }

	public abstract class Tween
	{
		internal float delay, duration, elapsed, startTime;
		internal bool speedBased, started, complete, killed, playing = true, nested;
		/// <summary>
		/// Defaults to Linear in this stub, unlike DOTween, whose default ease is OutQuad.
		/// </summary>
		internal Ease ease = Ease.Linear;
		internal TweenCallback onComplete;

		internal abstract bool TargetGone();
		internal virtual bool Moves(Transform t) { return false; }
		internal virtual void Begin() { }
		internal virtual void Apply(float t) { }

		// Moves the tween to its own time `to` (delay included).
		internal virtual void Goto(float to)
		{
			if (complete || killed) return;
			if (TargetGone()) { killed = true; return; }
			elapsed = to;
			if (elapsed < delay) return;
			if (!started) { started = true; Begin(); }
			float t = duration <= 0f ? 1f : Mathf.Min(1f, (elapsed - delay) / duration);
			Apply(Eased(t));
			if (t >= 1f) { complete = true; if (onComplete != null) onComplete(); }
		}

		internal float Eased(float t)
		{
			switch (ease)
			{
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return t * (2f - t);
				default: return t;
			}
		}
	}

	public class Tweener : Tween
	{
		readonly Transform target;
		readonly Func<Vector3> getter;
		readonly Action<Vector3> setter;
		readonly Func<Vector3, Vector3> end;
		Vector3 from, to;

		internal Tweener(Transform target, Func<Vector3> getter, Action<Vector3> setter, Func<Vector3, Vector3> end, float duration)
		{
			this.target = target; this.getter = getter; this.setter = setter; this.end = end; this.duration = duration;
			DOTween.Add(this);
		}

		internal override bool TargetGone() { return target == null; }
		internal override bool Moves(Transform t) { return target == t; }

		internal override void Begin()
		{
			from = getter(); to = end(from);
			if (speedBased) duration = duration > 0f ? Vector3.Distance(from, to) / duration : 0f;
		}

		internal override void Apply(float t) { setter(from + (to - from) * t); }
	}

	class Shaker : Tween
	{
		readonly Transform target;
		readonly float strength;
		readonly int vibrato;
		Vector3 origin, offset;
		int shake = -1;

		internal Shaker(Transform target, float duration, float strength, int vibrato)
		{
			this.target = target; this.duration = duration; this.strength = strength; this.vibrato = Mathf.Max(1, vibrato);
			DOTween.Add(this);
		}

		internal override bool TargetGone() { return target == null; }
		internal override bool Moves(Transform t) { return target == t; }
		internal override void Begin() { origin = target.position; }

		// vibrato shakes a second in random directions, fading out, back at the origin at the end.
		internal override void Apply(float t)
		{
			int n = (int)(t * duration * vibrato);
			if (n != shake)
			{
				shake = n;
				offset = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)).normalized;
			}
			target.position = t >= 1f ? origin : origin + offset * strength * (1f - t);
		}
	}

	public class Sequence : Tween
	{
		readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

		internal Sequence() { DOTween.Add(this); }

		public Sequence Append(Tween t) { return Insert(duration, t); }

		public Sequence Insert(float atPosition, Tween t)
		{
			t.nested = true;
			items.Add(new KeyValuePair<float, Tween>(atPosition, t));
			duration = Mathf.Max(duration, atPosition + t.delay + t.duration);
			return this;
		}

		internal override bool TargetGone()
		{
			foreach (var i in items) if (i.Value.killed || i.Value.TargetGone()) return true;
			return false;
		}

		internal override void Apply(float t)
		{
			float local = elapsed - delay;
			foreach (var i in items)
				if (local >= i.Key) i.Value.Goto(t >= 1f ? float.MaxValue : local - i.Key);
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> live = new List<Tween>();
		static readonly Action updater = Update;

		public static Sequence Sequence() { return new Sequence(); }

		internal static void Add(Tween t)
		{
			t.startTime = Time.time;
			live.Add(t);
			PlayerLoop.RemoveUpdater(updater);
			PlayerLoop.AddUpdater(updater);
		}

		internal static void Kill(Transform target)
		{
			foreach (var t in live) if (t.Moves(target)) t.killed = true;
		}

		static void Update()
		{
			foreach (var t in live.ToArray())
			{
				if (t.nested || t.complete || t.killed) { live.Remove(t); continue; }
				if (!t.playing || t.startTime == Time.time) continue;
				t.Goto(t.elapsed + Time.deltaTime);
			}
			if (live.Count == 0) PlayerLoop.RemoveUpdater(updater);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetSpeedBased<T>(this T t) where T : Tween { t.speedBased = true; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// Returns nothing in this stub and takes no complete flag, unlike DOTween's DOKill, which
		/// can complete the tweens first and returns how many it killed.
		/// </summary>
		public static void DOKill(this Transform target)
		{
			DOTween.Kill(target);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, () => target.position, v => target.position = v, _ => endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, () => target.position, v => { Vector3 p = target.position; p.x = v.x; target.position = p; }, p => new Vector3(endValue, p.y, p.z), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, () => target.localScale, v => target.localScale = v, _ => endValue, duration);
		}

		/// <summary>
		/// randomness and snapping are ignored in this stub, unlike DOTween, which uses randomness
		/// to bound the shake directions and snapping to round positions to whole numbers.
		/// </summary>
		public static Tween DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false)
		{
			return new Shaker(target, duration, strength, vibrato);
		}
	}
}

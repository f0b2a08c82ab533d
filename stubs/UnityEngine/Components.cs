// Stand-in for the Unity engine's camera, animation, rendering, audio and navigation components (plain stand-in):
// data holders that keep what they are told; nothing is drawn, played or solved.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		/// <summary>
		/// Read-only here and always the whole screen's width over height, where Unity's
		/// Camera.aspect can be set and otherwise follows the camera's viewport.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }

		Vector2 Half(float depth)
		{
			var h = orthographic ? orthographicSize : depth * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			var half = Half(local.z);
			return new Vector3((local.x / half.x + 1f) * 0.5f * Screen.width, (local.y / half.y + 1f) * 0.5f * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var half = Half(s.z);
			var local = new Vector3((s.x / Screen.width * 2f - 1f) * half.x, (s.y / Screen.height * 2f - 1f) * half.y, s.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			var near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			var far = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}
	}

	public static class GeometryUtility
	{
		/// <summary>Left, right, bottom, top, near and far planes, their normals pointing inside the frustum.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			float w = Screen.width, h = Screen.height, n = camera.nearClipPlane, f = camera.farClipPlane;
			System.Func<float, float, float, Vector3> p = (x, y, z) => camera.ScreenToWorldPoint(new Vector3(x, y, z));
			var inside = p(w / 2, h / 2, (n + f) / 2);
			var corners = new[] {
				new[] { p(0, 0, n), p(0, h, n), p(0, 0, f) }, new[] { p(w, 0, n), p(w, h, n), p(w, 0, f) },
				new[] { p(0, 0, n), p(w, 0, n), p(0, 0, f) }, new[] { p(0, h, n), p(w, h, n), p(0, h, f) },
				new[] { p(0, 0, n), p(w, 0, n), p(0, h, n) }, new[] { p(0, 0, f), p(w, 0, f), p(0, h, f) } };
			return corners.Select(c =>
			{
				var plane = new Plane(Vector3.Cross(c[1] - c[0], c[2] - c[0]), c[0]);
				return plane.GetDistanceToPoint(inside) < 0 ? new Plane(-plane.normal, -plane.distance) : plane;
			}).ToArray();
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (var plane in planes)
			{
				var c = bounds.center; var e = bounds.extents; var nrm = plane.normal;
				var far = c + new Vector3(nrm.x >= 0 ? e.x : -e.x, nrm.y >= 0 ? e.y : -e.y, nrm.z >= 0 ? e.z : -e.z);
				if (plane.GetDistanceToPoint(far) < 0) return false;
			}
			return true;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name, tag;
		public bool IsName(string n) { return name != null && name == n; }
		public bool IsTag(string t) { return tag != null && tag == t; }
	}

	/// <summary>Parameters, and per layer a current state and a transition the host starts; tags as the host names them.</summary>
	public class Animator : Behaviour
	{
		class Layer { public string current, next; public float end; }
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
		public readonly HashSet<string> triggers = new HashSet<string>();
		public Dictionary<string, string> stateTags = new Dictionary<string, string>();
		public float speed = 1f;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
		/// <summary>
		/// Triggers are only added here and nothing clears them, where Unity resets a trigger once
		/// a transition consumes it.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }

		Layer L(int layer)
		{
			Layer l;
			if (!layers.TryGetValue(layer, out l)) layers[layer] = l = new Layer();
			if (l.next != null && Time.time >= l.end) { l.current = l.next; l.next = null; }
			return l;
		}

		public void Play(string state) { Play(state, 0); }
		public void Play(string state, int layer) { var l = L(layer); l.current = state; l.next = null; }
		/// <summary>
		/// seconds is counted in Time.time here, where Unity's CrossFade reads the duration as a
		/// fraction of the state's length and CrossFadeInFixedTime is the one that takes seconds.
		/// </summary>
		public void CrossFade(string state, float seconds, int layer)
		{
			if (seconds <= 0f) { Play(state, layer); return; }
			var l = L(layer);
			l.next = state;
			l.end = Time.time + seconds;
		}
		public bool IsInTransition(int layer) { return L(layer).next != null; }
		AnimatorStateInfo Info(string state) { string t; return new AnimatorStateInfo { name = state, tag = state != null && stateTags.TryGetValue(state, out t) ? t : null }; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return Info(L(layer).current); }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return Info(L(layer).next); }

		/// <summary>For the host: each layer's state and transition, and the parameters set.</summary>
		public string Describe()
		{
			var s = string.Join(", ", layers.Keys.OrderBy(k => k).Select(k => { var l = L(k); return "layer " + k + " " + l.current + (l.next != null ? " -> " + l.next : ""); }));
			return s + " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A plain field that gives back the assigned Material itself, where Unity's
		/// Renderer.material makes a copy for this renderer on first access.
		/// </summary>
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
	}

	public class Mesh : Object { }
	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f, stoppingDistance, remainingDistance;
		public bool updateRotation = true, isStopped;
		public Vector3 desiredVelocity;
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
	}

	public enum TextureFormat { RGB24, RGBA32 }
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// ReadPixels and Apply do nothing here, where Unity copies pixels from the active render
		/// target into the texture and Apply uploads them to the GPU.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object { }

	/// <summary>The phone's sign-in service: records the screens asked for.</summary>
	public static class Social
	{
		public static readonly List<string> shown = new List<string>();
		public static void ShowAchievementsUI() { Debug.Log("Social: show achievements"); shown.Add("achievements"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social: show leaderboard"); shown.Add("leaderboard"); }
	}
}

// The host: Unity would load the scenes and feed them touches; here this program registers a builder for each scene the
// game loads by name, loads one, and plays it with host input read one command a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Invariant culture for every number parsed from host input, so "0.3" reads as three tenths
	/// whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo C = CultureInfo.InvariantCulture;

	public const string Help = @"Host input, one command a line:
  wait <seconds>                      play the scene on
  key <KeyCode>                       press a key for a frame (Escape is the phone's back button)
  click <x> <y>                       pointer down and up at a screen point
  hold <x> <y> <seconds>              pointer held at a screen point
  drag <x1> <y1> <x2> <y2> <seconds>  pointer pressed, moved and released
  press <path> <method>               a UI button's OnClick: call method on the object at path
  crossfade <path> <state> <seconds> <layer>   the animator controller's part
  show <path>                         what an object holds (paths: a/b/c; Item(Clone)#2 is the second so named)
  balance <itemId>                    a store balance";

	/// <summary>Registers every scene and loads the first one on a clean engine.</summary>
	public static void Start(string scene)
	{
		// Order matters: the engine is cleared first, the scene builders are registered before
		// LoadScene looks one up by name, and one frame then runs so the loaded scene has played a
		// frame before any host command.
		PlayerLoop.Reset();
		Scenes.Register();
		PlayerLoop.LoadScene(scene);
		PlayerLoop.Frame();
	}

	public static void Play(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped; every other line is echoed with
			// "> " before it runs, so output follows its command.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Do(line);
		}
	}

	public static void Do(string line)
	{
		// A null separator splits on any whitespace and drops empty entries, so "click  640 300"
		// gives three tokens; f parses token i and throws on a missing or non-numeric token.
		var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		Func<int, float> f = i => float.Parse(a[i], C);
		switch (a[0])
		{
			case "wait": PlayerLoop.Run(f(1)); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); PlayerLoop.Frame(); break;
			// Down and up go to separate frames, so a gesture sees the press on one frame and the
			// release on the next.
			case "click": Pointer(new Vector3(f(1), f(2)), true); PlayerLoop.Frame(); Pointer(new Vector3(f(1), f(2)), false); PlayerLoop.Frame(); break;
			case "hold": Pointer(new Vector3(f(1), f(2)), true); PlayerLoop.Run(f(3)); Pointer(new Vector3(f(1), f(2)), false); PlayerLoop.Frame(); break;
			case "drag": Drag(new Vector3(f(1), f(2)), new Vector3(f(3), f(4)), f(5)); break;
			case "press": Find(a[1]).SendMessage(a[2]); PlayerLoop.Frame(); break;
			// The layer is read as a float and truncated to int; no frame runs here, so the
			// crossfade plays out with the next command that advances time.
			case "crossfade": Find(a[1]).GetComponent<Animator>().CrossFade(a[2], f(3), (int)f(4)); break;
			case "show": Console.WriteLine(Show(a[1])); break;
			case "balance": Console.WriteLine("balance " + a[1] + " = " + StoreInventory.GetItemBalance(a[1])); break;
			default: Console.WriteLine("Unknown command. " + Help); break;
		}
	}

	static void Pointer(Vector3 position, bool held)
	{
		Input.hostPointerPosition = position;
		Input.hostPointerHeld = held;
	}

	static void Drag(Vector3 from, Vector3 to, float seconds)
	{
		Pointer(from, true);
		PlayerLoop.Frame();
		// About 60 steps per second, at least one: 0.3 s gives 18 moves, 0 s gives 1. With the
		// press and release frames a drag spans frames + 2 frames, and i/frames reaches 1 on the
		// last step, so the final move lands on the end point.
		int frames = Math.Max(1, (int)(seconds * 60f));
		for (int i = 1; i <= frames; i++)
		{
			Pointer(Vector3.Lerp(from, to, (float)i / frames), true);
			PlayerLoop.Frame();
		}
		Pointer(to, false);
		PlayerLoop.Frame();
	}

	/// <summary>An object by name or "a/b/c" path, active or not; "name#2" is the second of the siblings so named.</summary>
	public static GameObject Find(string path)
	{
		Transform found = null;
		// Each part is looked up among the scene roots first, then among the children of the
		// previous match; "Item(Clone)#2" skips one same-named sibling, and a name without # takes
		// the first.
		foreach (var part in path.Split('/'))
		{
			var name = part.Split('#');
			var among = found == null ? PlayerLoop.Roots().Select(g => g.transform) : found.Cast<Transform>();
			found = among.Where(t => t.name == name[0]).Skip(name.Length > 1 ? int.Parse(name[1]) - 1 : 0).FirstOrDefault();
			if (found == null) break;
		}
		// If any part is not found, the whole path string is tried with GameObject.Find; only when
		// that also fails does the call throw.
		if (found == null) found = GameObject.Find(path)?.transform;
		if (found == null) throw new ArgumentException("No object at " + path);
		return found.gameObject;
	}

	public static string Show(string path)
	{
		var go = Find(path);
		var s = path + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position;
		var cam = Camera.main;
		// The screen position is added only when a main camera exists, giving the point to use
		// with click or drag.
		if (cam != null) s += " screen " + cam.WorldToScreenPoint(go.transform.position);
		var text = go.GetComponent<Text>();
		if (text != null) s += " text \"" + text.text + "\"";
		var image = go.GetComponent<Image>();
		if (image != null) s += " image " + (image.enabled ? "" : "(disabled) ") + (image.sprite == null ? "blank" : image.sprite.name) + " alpha " + image.color.a + "/" + image.crossFadeAlpha;
		var button = go.GetComponent<Button>();
		if (button != null) s += " button " + (button.interactable ? "interactable" : "not interactable");
		var renderer = go.GetComponent<Renderer>();
		if (renderer != null) s += " renderer " + (renderer.enabled ? "enabled" : "disabled") + " material " + (renderer.material == null ? "none" : renderer.material.name);
		var cinematics = go.GetComponent<JUGCinematics>();
		if (cinematics != null)
			s += " juggler " + cinematics.activeJugglerIndex + " trick " + cinematics.GetTrickNumber() + (cinematics.PlayingCutscene ? " playing" : "") + (cinematics.LastTrickPlayed ? " last trick played" : "");
		var animator = go.GetComponent<Animator>();
		if (animator != null)
			s += " animator " + animator.Describe();
		return s;
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// Without a scene name only the usage and the command help print.
		if (args.Length == 0) { Console.WriteLine("Usage: dotnet run --project example -- Juggler|Store|Minigame < input\n" + Host.Help); return; }
		Host.Start(args[0]);
		Host.Play(Console.In);
	}
}

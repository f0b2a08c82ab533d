// The Minigame scene.
using UnityEngine;

public static partial class Scenes
{
	static void BuildMinigame()
	{
		Managers();
	}
}

// The Juggler scene: the main game.
using UnityEngine;

public static partial class Scenes
{
	static void BuildJuggler()
	{
		Managers();
	}
}

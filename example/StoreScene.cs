// The Store scene.
using UnityEngine;

public static partial class Scenes
{
	static void BuildStore()
	{
		Managers();
	}
}

// The Minigame scene: props thrown up from the bottom edge, kept up by touches below the line.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildMinigame()
	{
		Managers();
		// The host's choice, not the scene's: the same throws every run, so the example's input can click them.
		Random.InitState(8);
		// Orthographic, as ScreenToWorldPoint(z = 0) in the manager needs; 20 units high holds the highest 4 s throw (19.6).
		MainCamera(new Vector3(0f, 0f, -10f), true).orthographicSize = 10f;

		// A prop: a body on the root, one collider per part; each part (name, offset, size, gives gold, damages).
		JUGMinigameJugglerObject Prop(string name, params (string part, Vector2 offset, Vector2 size, bool gold, bool fire)[] parts)
		{
			var root = PlayerLoop.Prefab(Object(name));
			Add<Rigidbody2D>(root);
			foreach (var p in parts)
			{
				var go = Object(p.part, root.transform);
				Add<BoxCollider2D>(go, c => { c.offset = p.offset; c.size = p.size; });
				Add<JUGMinigameJugglerObjectPart>(go, j => { j.givesGold = p.gold; j.damages = p.fire; });
			}
			return Add<JUGMinigameJugglerObject>(root);
		}
		var ball = Prop("Ball", ("Ball", Vector2.zero, new Vector2(1.5f, 1.5f), false, false));
		var gold = Prop("GoldBall", ("Gold", Vector2.zero, new Vector2(1.5f, 1.5f), true, false));
		var club = Prop("Club", ("Club", Vector2.zero, new Vector2(0.8f, 2f), false, false));
		var fire = Prop("FireStick", ("Stick", Vector2.zero, new Vector2(0.6f, 2f), false, false), ("Fire", new Vector2(0f, 1.5f), new Vector2(1f, 1f), false, true));
		JUGMinigameJugglerObjectCreator.PrefabItemPair[] Free(JUGMinigameJugglerObject prefab) => new[] { new JUGMinigameJugglerObjectCreator.PrefabItemPair { prefab = prefab, itemId = "" } };

		var canvas = Object("Canvas").transform;
		var lifes = new Graphic[3];
		for (int i = 0; i < lifes.Length; i++) lifes[i] = Add<Image>(Object("Life" + i, canvas));
		var menu = Object("Menu", canvas);
		var alert = Inactive(Object("ExitAlert", canvas));
		Add<CKStoreAlert>(alert);
		// Buttons: Restart and Exit call the manager's OnRestartGame/OnExitGame, No the alert's RequestHide, Yes OnExitGame.
		foreach (var b in new[] { Object("Restart", menu.transform), Object("Exit", menu.transform), Object("Yes", alert.transform), Object("No", alert.transform) })
			Add<Button>(b);

		var manager = Object("MinigameManager");
		Add<JUGMinigameManager>(manager, m =>
		{
			m.jugglerObjectPrefab = ball; m.jugglerObjectGoldPrefab = gold; m.jugglerObjectFirePrefab = fire;
			m.lifesImages = lifes;
			m.lineLimitImage = (RectTransform)UI("LineLimit", canvas).transform; // UI(): StoreScene.cs
			m.menuAnimator = Add<Animator>(menu);
			m.goldText = Label("Gold", canvas, "0");
			m.gameOverGoldText = Label("GameOverGold", menu.transform);
			m.exitGameAlert = alert.transform;
		});
		var creator = manager.GetComponent<JUGMinigameJugglerObjectCreator>(); // added by the manager's RequireComponent
		creator.ballPrefabs = Free(ball);
		creator.goldBallPrefabs = Free(gold);
		creator.clubsPrefabs = Free(club);
		creator.fireStickPrefabs = Free(fire);
	}
}

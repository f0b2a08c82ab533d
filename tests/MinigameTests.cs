// The minigame (JUGMinigameManager, its objects, their parts and the creator) on the example's Minigame scene.
using System;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MinigameTests
{
	static JUGMinigameManager Manager { get { return Play.Get<JUGMinigameManager>("MinigameManager"); } }
	/// <summary>
	/// The private line limit is read by reflection as a fraction of the screen height, and the
	/// cast is needed because GetValue returns object.
	/// </summary>
	static float Line { get { return (float)typeof(JUGMinigameManager).GetField("lineLimitPercent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Manager); } }
	/// <summary>
	/// Counts the enabled images among Life0, Life1 and Life2, so the result runs from 0 to 3.
	/// </summary>
	static int Lifes { get { return Enumerable.Range(0, 3).Count(i => Play.Get<Image>("Canvas/Life" + i).enabled); } }
	static string Gold { get { return Play.Get<Text>("Canvas/Gold").text; } }
	static int Balance { get { return StoreInventory.GetItemBalance("gold"); } }
	static bool Menu(string state) { return Play.Get<Animator>("Canvas/Menu").GetCurrentAnimatorStateInfo(0).IsName(state); }
	/// <summary>
	/// Treats an object that can't be found the same as one that is inactive: either way it is not
	/// flying.
	/// </summary>
	static bool Flying(int i) { var go = GameObject.Find("JugglerObject" + i); return go != null && go.activeSelf; }
	/// <summary>
	/// Projects the centre of the part's collider bounds through the main camera, giving pixel
	/// coordinates on the screen.
	/// </summary>
	static Vector3 OnScreen(string path) { return Camera.main.WorldToScreenPoint(Play.Get<Collider2D>(path).bounds.center); }
	/// <summary>
	/// The click command takes whole pixels, so the coordinates are truncated rather than rounded.
	/// </summary>
	static void Click(Vector3 p) { Play.Do("click " + (int)p.x + " " + (int)p.y); }

	static void Until(Func<bool> done, float seconds = 30f)
	{
		// Time advances in steps of 1/60 s, so the default 30 s allows at most 1800 frames, and
		// the loop stops as soon as the condition holds.
		for (float t = 0f; !done() && t < seconds; t += 1f / 60f) PlayerLoop.Frame();
		// The condition is checked once more after the loop, so running out of time fails the test
		// instead of returning quietly.
		Assert.True(done(), "timed out");
	}

	/// <summary>Plays on until the part is on screen between the heights (pixels), then clicks it on a frame with no physics
	/// step (the props spin fast), so the click finds it where it was seen.</summary>
	static void ClickWhen(string part, float above, float below)
	{
		// The last term holds when the next fixed step (fixedTime + fixedDeltaTime) falls after
		// the next frame's time. The 1e-4 margin keeps float rounding from letting a physics step
		// slip into the frame that handles the click.
		Until(() => Play.Find(part).activeInHierarchy && OnScreen(part).y > above && OnScreen(part).y < below
			&& Time.fixedTime + Time.fixedDeltaTime > Time.time + 1f / 60f + 1e-4f);
		Click(OnScreen(part));
	}

	/// <summary>
	/// The 10-pixel floor keeps the click off the very bottom edge of the screen.
	/// </summary>
	static void ClickLow(string part, float below) { ClickWhen(part, 10f, below); }

	[Fact]
	public void Thrown_objects_are_kept_up_by_clicks_and_the_gold_reaches_the_store_at_game_over()
	{
		Play.Scene("Minigame");
		int before = Balance;
		// The first object is still on the ground 0.9 s after load, but by 1.1 s it is in the air
		// and rising.
		Play.Do("wait 0.9");
		Assert.False(Flying(0));
		Play.Do("wait 0.2");
		Assert.True(Flying(0) && Play.Get<Rigidbody2D>("JugglerObject0").velocity.y > 0f);
		Until(() => Flying(1));
		// Two touches on gold show "4", so each gold touch is worth 2, while the store balance
		// stays where it was until the game ends.
		ClickLow("JugglerObject1/Gold", 300f);
		ClickLow("JugglerObject1/Gold", 300f);
		Assert.Equal("4", Gold);
		Assert.Equal(before, Balance);

		// With no more clicks every object falls, and all three lives are lost before the menu
		// reaches GameOver.
		Until(() => Menu("GameOver"));
		Assert.Equal(0, Lifes);
		Assert.Equal("4", Play.Get<Text>("Canvas/Menu/GameOverGold").text);
		// Only at game over is the gold counted in the round added to the store's "gold" item.
		Assert.Equal(before + 4, Balance);
		Play.NoExceptions();
	}

	[Fact]
	public void Gold_parts_add_2_and_lower_the_line_to_its_minimum_and_a_touch_above_it_does_nothing()
	{
		Play.Scene("Minigame");
		// Setting this to 1.5 makes the second gold touch overshoot the minimum, so the clamp
		// becomes visible.
		Manager.touchesForMinLineLimit = 1.5f;
		Until(() => Flying(1));
		ClickLow("JugglerObject1/Gold", 360f);
		// The line starts at 0.5 and each touch lowers it by (0.5 − 0.1) / 1.5 ≈ 0.2667, which
		// leaves ≈ 0.2333. A second step would reach ≈ −0.033, so it is clamped to 0.1.
		Assert.Equal(0.5f - (0.5f - 0.1f) / 1.5f, Line, 4);
		Assert.Equal("2", Gold);
		// Line × 720 turns the current fraction into a pixel height, and the click has to land
		// below it to count.
		ClickLow("JugglerObject1/Gold", Line * 720f);
		Assert.Equal(0.1f, Line, 4);
		Assert.Equal("4", Gold);

		// The line is now at 0.1, so any point above 100 pixels is above it, and the touch must
		// change neither the gold nor the line.
		ClickWhen("JugglerObject1/Gold", 100f, 720f);
		Assert.Equal("4", Gold);
		Assert.Equal(0.1f, Line, 4);
		Play.NoExceptions();
	}

	[Fact]
	public void A_plain_part_is_thrown_again_and_lowers_the_line_and_a_fire_part_costs_a_life_and_resets_it()
	{
		Play.Scene("Minigame");
		Until(() => Flying(0));
		// A plain part lowers the line from 0.5 to 0.46 and costs no life.
		ClickLow("JugglerObject0/Stick", 300f);
		Assert.Equal(0.46f, Line, 4);
		Assert.Equal(3, Lifes);
		// A fire part takes the highest-numbered life image first, puts the line back to 0.5,
		// gives no gold, and still throws the object upward again.
		ClickLow("JugglerObject0/Fire", 300f);
		Assert.Equal(0.5f, Line, 4);
		Assert.False(Play.Get<Image>("Canvas/Life2").enabled);
		Assert.Equal(2, Lifes);
		Assert.Equal("0", Gold);
		Assert.True(Play.Get<Rigidbody2D>("JugglerObject0").velocity.y > 0f);
		Play.NoExceptions();
	}

	[Fact]
	public void An_object_that_falls_off_the_bottom_costs_one_life_and_is_thrown_again_after_1_5_s()
	{
		Play.Scene("Minigame");
		Until(() => Flying(0));
		var stick = Play.Find("JugglerObject0");
		// Nothing is clicked, so the stick falls off the bottom of the screen and its object is
		// deactivated.
		Until(() => !stick.activeSelf);
		Assert.Equal(2, Lifes);
		// It is still inactive 1.45 s later and active again by 1.55 s, thrown up from below 100
		// pixels without costing a further life.
		Play.Do("wait 1.45");
		Assert.False(stick.activeSelf);
		Play.Do("wait 0.1");
		Assert.True(stick.activeSelf && Play.Get<Rigidbody2D>("JugglerObject0").velocity.y > 0f);
		Assert.True(OnScreen("JugglerObject0/Stick").y < 100f);
		Assert.Equal(2, Lifes);
		Play.NoExceptions();
	}

	[Fact]
	public void Game_over_waits_for_every_object_to_leave_then_credits_the_gold_once_and_restart_starts_afresh()
	{
		Play.Scene("Minigame");
		int before = Balance;
		Until(() => Flying(1));
		ClickLow("JugglerObject1/Gold", 300f);
		// The last life goes while objects are still in the air, and neither the menu nor the gold
		// credit comes until they have all left.
		Until(() => Lifes == 0);
		Assert.True(Flying(0) || Flying(1));
		Assert.False(Menu("GameOver"));
		Assert.Equal(before, Balance);

		// Once both objects are gone the round ends a single time: 2 gold is credited and one
		// interstitial is shown.
		Until(() => Menu("GameOver"));
		Assert.False(Flying(0) || Flying(1));
		Assert.Equal(before + 2, Balance);
		Assert.Equal(1, AdMob.interstitialsShown);
		// Five more seconds bring no new throw, no second credit and no second ad.
		Play.Do("wait 5");
		Assert.False(Flying(0) || Flying(1));
		Assert.Equal(before + 2, Balance);
		Assert.Equal(1, AdMob.interstitialsShown);

		// Restart brings back three lives and zero gold, and throws again within 1.1 s.
		Play.Do("press MinigameManager OnRestartGame");
		Assert.True(Menu("Restart"));
		Assert.Equal(3, Lifes);
		Assert.Equal("0", Gold);
		Play.Do("wait 1.1");
		Assert.True(Flying(0));
		Play.NoExceptions();
	}

	[Fact]
	public void Escape_pauses_until_the_alert_closes_and_exit_loads_Juggler_with_time_running()
	{
		Play.Scene("Minigame");
		// The wait lets the first object get into the air before Escape is pressed, so the check
		// that its position holds still proves the game is paused.
		Play.Do("wait 1.5", "key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Find("Canvas/ExitAlert").activeSelf);
		var at = Play.Find("JugglerObject0").transform.position;
		Play.Do("wait 1");
		Assert.Equal(at, Play.Find("JugglerObject0").transform.position);
		// Hiding the alert restores a time scale of 1, and the object moves again.
		Play.Do("press Canvas/ExitAlert RequestHide", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(at, Play.Find("JugglerObject0").transform.position);

		// The game code is checked for exceptions while the minigame is still loaded. After that,
		// exit has to restore a time scale of 1 before Juggler is loaded.
		Play.Do("key Escape");
		Play.NoExceptions();
		Play.Do("press MinigameManager OnExitGame");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Juggler", Application.loadedLevelName);
	}
}

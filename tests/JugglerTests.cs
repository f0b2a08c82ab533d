// The example's Juggler scene played with host input, then the rules they rest on.
// Screen points: launcher 960 140, juggler 640 300, car 250 250, wind board 300..900 at 600 (see example/JugglerScene.cs).
using System.Linq;
using RootMotion.FinalIK;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test begins by loading the Juggler scene, through Start or Play.Scene directly, and some
/// load it again partway through. Inventory changes and Play.Do steps then act on that fresh scene.
/// </summary>
public class JugglerTests
{
	// The start cutscene's timeline brings the balls juggler to call for balls: the launcher is up 3.5 s later.
	const string CallForBalls = "crossfade Juggler01 Juggling0Balls 0.25 1";
	/// <summary>
	/// Drags along the whole wind board, from its left end (300) to its right end (900), at the
	/// board's height (600).
	/// </summary>
	const string Flick = "drag 300 600 900 600 0.15";
	/// <summary>
	/// Clicks the car's screen point. Two of these within a second make the claxon cutscene.
	/// </summary>
	const string Honk = "click 250 250";

	/// <summary>
	/// Reads Instance on every access instead of keeping a copy, so a test that reloads the scene
	/// uses whatever Instance is at that moment.
	/// </summary>
	static JUGCinematics Cinematics { get { return JUGCinematics.Instance; } }

	/// <summary>
	/// Loads the scene first, then runs the input steps in the order given.
	/// </summary>
	static void Start(params string[] input)
	{
		Play.Scene("Juggler");
		Play.Do(input);
	}


	/// <summary>
	/// True if the name appears anywhere in Play.Cutscenes(), not only as the latest one.
	/// </summary>
	static bool Played(string cutscene) { return Play.Cutscenes().Contains(cutscene); }

	/// <summary>
	/// Reads the "hidden" bool on the Animator at that path. The hide and show checks below go
	/// through this bool, not through activeSelf.
	/// </summary>
	static bool Hidden(string path) { return Play.Get<Animator>(path).GetBool("hidden"); }

	[Fact]
	public void Achievements_and_scores_buttons_open_the_gaming_platform_screens()
	{
		Start("press Canvas/AchievementsButton ShowAchievements", "press Canvas/ScoresButton ShowScores");
		// The order of the screens matches the order of the presses.
		Assert.Equal(new[] { "achievements", "leaderboard" }, Social.shown);
		Play.NoExceptions();
	}

	[Fact]
	public void Store_and_minigame_buttons_hide_the_banner_before_loading_and_quit_asks_the_phone_to_quit()
	{
		// The banner shows ten seconds after the scene loads, so 10.1 s is just past it.
		Start("wait 10.1");
		Assert.True(AdMob.bannerShown);
		Play.Do("press GameManager LoadStore");
		Assert.False(AdMob.bannerShown);
		Assert.Equal("Store", Application.loadedLevelName);
		// Returning loads the Juggler scene again, and the banner needs another 10.1 s from there,
		// so the ten-second count starts over with each load.
		Play.Do("press Canvas/Back RequestLoadScene");
		Assert.Equal("Juggler", Application.loadedLevelName);
		Play.Do("wait 10.1");
		Assert.True(AdMob.bannerShown);
		Play.Do("press GameManager LoadMinigame");
		Assert.False(AdMob.bannerShown);
		Assert.Equal("Minigame", Application.loadedLevelName);
		// Start reloads the Juggler scene before the quit press.
		Start("press GameManager ExitGame");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Game_starts_the_equipped_juggler_after_a_second_shows_the_banner_at_ten_and_Escape_asks_to_quit()
	{
		Start();
		// Cutscenes are blocked from the moment the scene loads until the start cutscene plays.
		Assert.True(Cinematics.disallowCutscenes);
		// At 0.9 s nothing has played. At 1.1 s (0.9 + 0.2) the start cutscene has, so it begins
		// between those two times.
		Play.Do("wait 0.9");
		Assert.Empty(Play.Cutscenes());
		Play.Do("wait 0.2");
		Assert.Equal(new[] { "Juggler01StartGame" }, Play.Cutscenes());
		Assert.False(Cinematics.disallowCutscenes);
		// Only the first juggler is active, because the balls juggler is the one equipped on a
		// fresh scene.
		Assert.Equal(new[] { true, false, false }, new[] { "Juggler01", "Juggler02", "Juggler03" }.Select(j => Play.Find(j).activeSelf));
		// The total time is now 1.1 + 8.8 = 9.9 s, still short of ten, so the banner is hidden.
		// After the next 0.2 s it reaches 10.1 s and the banner shows.
		Play.Do("wait 8.8");
		Assert.False(AdMob.bannerShown);
		Play.Do("wait 0.2");
		Assert.True(AdMob.bannerShown);
		Assert.False(Play.Find("Canvas/QuitGameAlert").activeSelf);
		Play.Do("key Escape");
		Assert.True(Play.Find("Canvas/QuitGameAlert").activeSelf);
		Play.NoExceptions();
	}

	[Fact]
	public void Switch_button_brings_in_the_next_owned_juggler_and_the_buttons_hide_until_its_cutscene_ends()
	{
		Start(Play.Started);
		// The clubs item is given after the game has started, so it is owned but the balls juggler
		// is still the equipped one.
		StoreInventory.GiveItem("character_clubs", 1);
		Assert.False(Hidden("Canvas/ChangeJuggler/SwitchJugglerButton"));
		Assert.True(Play.Find("Canvas/CoopButton").activeSelf);
		// Changing juggler both equips the next owned one and plays its ChangeToJuggler cutscene.
		Play.Do("press GameManager ChangeJuggler");
		Assert.True(StoreInventory.IsVirtualGoodEquipped("character_clubs"));
		Assert.Equal(1, Cinematics.activeJugglerIndex);
		Assert.Equal("Juggler02ChangeToJuggler", Play.Cutscenes().Last());
		Assert.Equal(new[] { false, true, false }, new[] { "Juggler01", "Juggler02", "Juggler03" }.Select(j => Play.Find(j).activeSelf));
		Assert.True(Hidden("Canvas/ChangeJuggler"));
		Assert.True(Hidden("Canvas/ChangeJuggler/SwitchJugglerButton"));
		Assert.False(Play.Get<Button>("Canvas/ChangeJuggler/SwitchJugglerButton").interactable);
		// The coop button calls the clubs juggler in: it goes once he is the one equipped.
		Assert.False(Play.Find("Canvas/CoopButton").activeSelf);
		// The switch button's hidden flag clears at 1.6 s, but the panel holding it stays hidden
		// until 3.1 s.
		Play.Do("wait 1.6");
		Assert.False(Hidden("Canvas/ChangeJuggler/SwitchJugglerButton"));
		Assert.True(Hidden("Canvas/ChangeJuggler"));
		Play.Do("wait 1.5");
		Assert.False(Hidden("Canvas/ChangeJuggler"));
		// A club served now goes to the clubs juggler's trick run.
		Play.Do("crossfade Juggler02 Juggling0Balls 0.25 1", "wait 4.5", Play.Serve, "wait 2");
		Assert.Equal(1, Cinematics.GetTrickNumber());
		Assert.Equal("Juggler02Trick1", Play.Cutscenes().Last());
		Play.NoExceptions();
	}

	[Fact]
	public void A_pan_on_the_raised_launcher_serves_a_ball_and_the_juggler_plays_his_first_trick()
	{
		Start(Play.Started, CallForBalls, "wait 4.5");
		var launcher = Play.Get<JUGCameraBallLauncher>("BallLauncher");
		// The launcher counts as raised when it is within 0.01 of the LauncherShow point.
		Assert.True(Vector3.Distance(Play.Find("LauncherShow").transform.position, launcher.transform.position) < 0.01f);
		Assert.Equal("balls_1", launcher.renderer.material.name);
		// A cutscene sends it down, and it comes back once the cutscene is over.
		Play.Do(Honk, Honk, "wait 1.2");
		Assert.True(launcher.IsHidden());
		Play.Do("wait 1.5");
		Assert.False(launcher.IsHidden());
		Play.Do(Play.Serve);
		// While a served ball is in flight, cutscenes are blocked. At 1.2 s the trick count is
		// still 0; by 1.7 s it is 1 and the block has lifted.
		Assert.True(Cinematics.disallowCutscenes);
		Play.Do("wait 1.2");
		Assert.Equal(0, Cinematics.GetTrickNumber());
		Play.Do("wait 0.5");
		Assert.Equal(1, Cinematics.GetTrickNumber());
		Assert.Equal("Juggler01Trick1", Play.Cutscenes().Last());
		Assert.True(launcher.IsHidden());
		Assert.False(Cinematics.disallowCutscenes);
		Play.NoExceptions();
	}

	[Fact]
	public void After_ten_idle_seconds_the_juggler_gets_bored_and_taps_on_him_and_on_a_car_bring_him_back()
	{
		// Boredom starts somewhere between 9.8 and 10.1 s after the call for balls.
		Start(Play.Started, CallForBalls, "wait 9.8");
		Assert.False(Played("Juggler01Bored"));
		Play.Do("wait 0.3");
		Assert.True(Played("Juggler01Bored"));
		// The bored cutscene's timeline: the bored state.
		var animator = Play.Get<Animator>("Juggler01");
		// The test sets the bored bool and plays the Bored crossfade itself, standing in for the
		// cutscene's timeline.
		animator.SetBool("bored", true);
		Play.Do("crossfade Juggler01 Bored 0.25 1", "wait 1.8");
		Assert.True(Cinematics.disallowCutscenes);
		Assert.False(Play.Find("WindBoard").activeSelf);
		// The click lands on the juggler's screen point (640 300) and sets the turnBack trigger.
		// Only the honk that follows clears bored and brings the wind board back.
		Play.Do("click 640 300", "wait 0.6");
		Assert.Contains("turnBack", animator.triggers);
		Play.Do(Honk, "wait 0.6");
		Assert.False(animator.GetBool("bored"));
		Assert.True(Play.Find("WindBoard").activeSelf);
		Play.Do(CallForBalls, "wait 0.5");
		Assert.False(Cinematics.disallowCutscenes);
		Play.NoExceptions();
	}

	[Fact]
	public void A_flick_on_the_wind_board_blows_the_balls_in_the_air_and_plays_the_wind_cutscene()
	{
		// A flick before any ball has been served starts the wind particles but does not play the
		// wind cutscene.
		Start(Play.Started, Flick);
		var wind = Play.Get<ParticleSystem>("WindBoard/Wind");
		Assert.True(wind.isPlaying);
		Assert.False(Played("Juggler01Wind"));
		Play.Do(CallForBalls, "wait 4.5", Play.Serve, "wait 2", "crossfade Juggler01 Juggling1Balls 0.25 1", "wait 2.5");
		Play.Do(Flick);
		Assert.Equal("Juggler01Wind", Play.Cutscenes().Last());
		// The wind cutscene ends the trick run, so the count drops back to 0.
		Assert.Equal(0, Cinematics.GetTrickNumber());
		// The wind pushes toward screen right (world +z) whatever ball is in the air during its two seconds.
		var push = 0f;
		for (int frame = 0; frame < 130; frame++)
		{
			PlayerLoop.Frame();
			// Keeps the largest z velocity of any ball seen across the 130 frames. Max throws on
			// an empty sequence, so this needs at least one ball in the scene on every frame.
			push = Mathf.Max(push, Object.FindObjectsOfType<JUGJugglerBall>().Max(b => b.rigidbody.velocity.z));
		}
		Assert.True(push > 3f, "push " + push);
		Assert.Contains("MasterAudio: play Wind", Debug.lines);
		Play.NoExceptions();
	}

	[Fact]
	public void Two_quick_honks_play_the_claxon_cutscene_the_clubs_juggler_turns_to_the_car_and_launched_cars_drive_away_and_come_back()
	{
		Play.Scene("Juggler");
		StoreInventory.GiveItem("character_clubs", 1);
		// The clubs juggler is equipped before Play.Started, so the game starts with him.
		StoreInventory.EquipVirtualGood("character_clubs");
		// The two honks are 0.3 s apart, inside the one-second window.
		Play.Do(Play.Started, Honk, "wait 0.3", Honk);
		Assert.Equal("Juggler02CarClaxon", Play.Cutscenes().Last());
		Assert.True(Play.Get<JUGCar>("Cars/Car1").irritating);
		var car = Play.Find("Cars/Car1").transform;
		var home = car.position;
		// The cutscene's timeline: the clubs juggler throws a club at the irritating car, its clip sending the events.
		Play.Do("crossfade Juggler02 ThrowClubToCar 0.25 1", "wait 0.3", "press Juggler02 RightLoadBallToThrowToCar", "wait 1");
		// Takes the club target, shifts it 2 back on z and flattens it to y = 0. Vector3.Angle
		// then treats that point as a direction from the world origin and compares it with the
		// juggler's facing.
		var aim = Play.Find("Cars/Car1/ClubTarget").transform.position + new Vector3(0f, 0f, -2f);
		aim.y = 0f;
		Assert.True(Vector3.Angle(aim, Play.Find("Juggler02").transform.forward) < 2f, "forward " + Play.Find("Juggler02").transform.forward);
		Play.Do("press Cars LaunchCars", "wait 0.5");
		// Half a second after launch the car is more than 1 unit left of its home position. Nine
		// seconds later it is back within 0.01.
		Assert.True(car.position.x < home.x - 1f);
		Play.Do("wait 9");
		Assert.True(Vector3.Distance(home, car.position) < 0.01f);
		Play.NoExceptions();
	}

	[Fact]
	public void After_the_last_trick_five_free_seconds_play_the_traffic_light_cutscene()
	{
		// A click on the juggler while in Juggling5Balls plays the last trick.
		Start(Play.Started, "crossfade Juggler01 Juggling5Balls 0.25 1", "wait 0.5", "click 640 300");
		Assert.Equal("Juggler01LastTrick", Play.Cutscenes().Last());
		Assert.True(Cinematics.LastTrickPlayed);
		Play.Do("crossfade Juggler01 Empty 0.25 1", "wait 1.6");
		Assert.False(Hidden("Trafficlight"));
		Assert.False(Hidden("Canvas/TrafficlightArrow"));
		// At 1.6 + 4.7 = 6.3 s the last trick is still the latest cutscene. By 6.8 s the traffic
		// light has played.
		Play.Do("wait 4.7");
		Assert.Equal("Juggler01LastTrick", Play.Cutscenes().Last());
		Play.Do("wait 0.5");
		Assert.Equal("Juggler01TrafficLight", Play.Cutscenes().Last());
		Play.Do("wait 0.1");
		// Once the traffic light plays, the last-trick flag clears and the light is hidden again.
		Assert.False(Cinematics.LastTrickPlayed);
		Assert.True(Hidden("Trafficlight"));
	}

	[Fact]
	public void The_balls_juggler_turns_his_head_to_the_girl_by_IK_and_back()
	{
		Start(Play.Started);
		var head = Play.Find("Juggler01/HeadTarget").transform;
		var rest = head.position;
		var look = Play.Get<LookAtIK>("Juggler01").solver;
		// The animator controller's part.
		Play.Get<Animator>("Juggler01").SetBool("lookAtGirl", true);
		Play.Do("wait 0.5");
		// Half a second after lookAtGirl is set, the weight is part way (between 0.3 and 0.7). At
		// 1.1 s it is fully 1.
		Assert.InRange(look.IKPositionWeight, 0.3f, 0.7f);
		Play.Do("wait 0.6");
		Assert.Equal(1f, look.IKPositionWeight);
		Assert.True(Vector3.Distance(Play.Find("Girl").transform.position, head.position) < 0.05f);
		Play.Get<Animator>("Juggler01").SetBool("lookAtGirl", false);
		Play.Do("wait 1.1");
		Assert.Equal(0f, look.IKPositionWeight);
		// With the weight back at 0, the head target returns to the exact position it started
		// from.
		Assert.Equal(rest, head.position);
		Play.NoExceptions();
	}

	// The rules.

	[Fact]
	public void The_equipped_juggler_starts_else_the_first()
	{
		Start();
		StoreInventory.GiveItem("character_fire", 1);
		// Equipping before the 1.1 s start makes the game pick index 2, the fire juggler.
		StoreInventory.EquipVirtualGood("character_fire");
		Play.Do("wait 1.1");
		Assert.Equal(2, Cinematics.activeJugglerIndex);
		Assert.Equal(new[] { "Juggler03StartGame" }, Play.Cutscenes());
		Assert.Equal(new[] { false, false, true }, new[] { "Juggler01", "Juggler02", "Juggler03" }.Select(j => Play.Find(j).activeSelf));
		Start();
		// With no juggler equipped, the game logs an error and falls back to index 0.
		StoreInventory.UnEquipVirtualGood("character_balls");
		Play.Do("wait 1.1");
		Assert.Contains("Error: No juggler equipped", Debug.lines);
		Assert.Equal(0, Cinematics.activeJugglerIndex);
		Assert.Equal(new[] { "Juggler01StartGame" }, Play.Cutscenes());
		Assert.True(Play.Find("Juggler01").activeSelf);
	}

	[Fact]
	public void ChangeJuggler_skips_a_juggler_not_owned_and_shows_the_buy_alert_when_neither_next_is_owned()
	{
		// Neither of the next two jugglers is owned, so the buy alert shows and no cutscene plays.
		Start(Play.Started, "press GameManager ChangeJuggler");
		Assert.True(Play.Find("Canvas/BuyJugglerAlert").activeSelf);
		Assert.Equal(new[] { "Juggler01StartGame" }, Play.Cutscenes());
		StoreInventory.GiveItem("character_fire", 1);
		// Once fire is owned, the change skips the unowned clubs juggler and goes straight to
		// index 2.
		Play.Do("press GameManager ChangeJuggler");
		Assert.Equal(2, Cinematics.activeJugglerIndex);
		Assert.Equal("Juggler03ChangeToJuggler", Play.Cutscenes().Last());
		Assert.True(StoreInventory.IsVirtualGoodEquipped("character_fire"));
	}

	[Fact]
	public void Cutscenes_waiting_for_a_free_moment_do_not_start_while_one_plays_or_cutscenes_are_disallowed()
	{
		Start("wait 1.1");
		var c = Cinematics;
		System.Action askAll = () => { c.PlayBoredCutscene(); c.PlayCarClaxionCutscene(); c.PlayTrafficLightCutscene(); c.PlayWindCutscene(); };
		Assert.True(c.PlayingCutscene);
		Assert.False(c.CanPlayCutscene());
		// Requests made while a cutscene is playing are dropped rather than queued. After 1.5 s
		// the cutscenes can play again, yet none of the four ever starts.
		askAll();
		Play.Do("wait 1.5");
		Assert.False(c.PlayingCutscene);
		Assert.True(c.CanPlayCutscene());
		c.disallowCutscenes = true;
		Assert.False(c.CanPlayCutscene());
		askAll();
		Assert.False(c.PlayingCutscene);
		Assert.Equal(new[] { "Juggler01StartGame" }, Play.Cutscenes());
		c.disallowCutscenes = false;
		// Once cutscenes are allowed, a request starts at once.
		c.PlayWindCutscene();
		Assert.True(c.PlayingCutscene);
		Assert.Equal("Juggler01Wind", Play.Cutscenes().Last());
	}

	[Fact]
	public void The_trick_run_counts_served_props_keeps_the_last_trick_and_ends_with_any_other_cutscene()
	{
		Start(Play.Started);
		var juggler = Play.Find("Juggler01");
		// Each message adds a trick straight away, with no wait in between. Skip(1) leaves out the
		// start cutscene.
		for (int i = 0; i < 3; i++) juggler.SendMessage("RequestPerformNextTrick");
		Assert.Equal(3, Cinematics.GetTrickNumber());
		Assert.Equal(new[] { "Juggler01Trick1", "Juggler01Trick2", "Juggler01Trick3" }, Play.Cutscenes().Skip(1));
		Cinematics.PlayLastTrickCutscene();
		Play.Do("wait 1.6");
		Assert.True(Cinematics.LastTrickPlayed);
		// The last trick does not change the count, which stays at 3.
		Assert.Equal(3, Cinematics.GetTrickNumber());
		// Past trick two the coop button shows.
		Assert.False(Hidden("Canvas/CoopButton"));
		Play.Do(Honk, Honk, "wait 0.1");
		Assert.Equal("Juggler01CarClaxon", Play.Cutscenes().Last());
		// Any other cutscene, here the claxon, resets the count to 0, clears the last-trick flag
		// and hides the coop button.
		Assert.Equal(0, Cinematics.GetTrickNumber());
		Assert.False(Cinematics.LastTrickPlayed);
		Assert.True(Hidden("Canvas/CoopButton"));
	}

	[Fact]
	public void Two_honks_within_a_second_make_the_car_irritating_for_five_seconds_and_honks_further_apart_do_not()
	{
		// These two honks are 1.1 s apart, too far for the claxon. The third honk comes 0.8 s
		// after the second and does trigger it.
		Start(Play.Started, Honk, "wait 1.1", Honk);
		var car = Play.Get<JUGCar>("Cars/Car1");
		Assert.Equal(new[] { "Juggler01StartGame" }, Play.Cutscenes());
		Assert.False(car.irritating);
		Play.Do("wait 0.8", Honk);
		Assert.Equal("Juggler01CarClaxon", Play.Cutscenes().Last());
		Assert.True(car.irritating);
		// At 4.8 s the car is still irritating; by 5.1 s it no longer is.
		Play.Do("wait 4.8");
		Assert.True(car.irritating);
		Play.Do("wait 0.3");
		Assert.False(car.irritating);
	}

	[Fact]
	public void The_traffic_light_waits_for_five_unbroken_free_seconds()
	{
		Start(Play.Started);
		Cinematics.PlayLastTrickCutscene();
		Play.Do("wait 4.5");
		// At 4.5 s the light is still showing, which leaves half a second before the five are up.
		Assert.False(Hidden("Trafficlight"));
		// A served ball in flight blocks cutscenes for a moment: the count starts again.
		Cinematics.disallowCutscenes = true;
		Play.Do("wait 0.5");
		Assert.True(Hidden("Trafficlight"));
		Cinematics.disallowCutscenes = false;
		// The count restarts when cutscenes are allowed again. At 4.8 s nothing has played; by 5.2
		// s the traffic light has.
		Play.Do("wait 4.8");
		Assert.Equal("Juggler01LastTrick", Play.Cutscenes().Last());
		Play.Do("wait 0.4");
		Assert.Equal("Juggler01TrafficLight", Play.Cutscenes().Last());
	}
}

// The jugglers' hands, props, music and IK, and the fire juggler, played in the example's Juggler scene
// with the host in the animator controller's part, then the rules they rest on.
using System;
using System.Linq;
using RootMotion.FinalIK;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class JugglingTests
{
	const string Into1 = "crossfade Juggler01 Juggling1Balls 0.25 1";
	const string Into3 = "crossfade Juggler01 Juggling3Balls 0.25 1";
	const string Leave = "crossfade Juggler01 Empty 0.25 1";

	static JUGCinematics Cinematics { get { return JUGCinematics.Instance; } }
	static JUGJugglerBallsManager Balls { get { return Play.Get<JUGJugglerBallsManager>("Juggler01/Balls"); } }
	static JUGJugglerBall Ball(int n)
	{
		var b = Balls.balls;
		return new[] { b.ball1, b.ball2, b.ball3, b.ball4, b.ball5, b.ball6 }[n - 1];
	}
	static Transform Bone(string juggler, string side) { return Play.Find(juggler + "/" + side + "Hand/Target/Bone").transform; }
	static string Names(System.Collections.Generic.IEnumerable<JUGJugglerBall> balls) { return string.Concat(balls.Select(b => b.name)); }
	static int Count(string line) { return Debug.lines.Count(l => l == line); }

	/// <summary>The scene with a juggler other than the first equipped before the game picks one.</summary>
	static void Start(string jugglerItem, params string[] input)
	{
		Play.Scene("Juggler");
		if (jugglerItem != null)
		{
			StoreInventory.GiveItem(jugglerItem, 1);
			StoreInventory.EquipVirtualGood(jugglerItem);
		}
		Play.Do(input);
	}

	/// <summary>Plays frame by frame until the condition holds (within the seconds given).</summary>
	static void Until(Func<bool> condition, float seconds = 5f)
	{
		for (float t = 0f; !condition(); t += 1f / 60f)
		{
			Assert.True(t < seconds, "not within " + seconds + " s");
			PlayerLoop.Frame();
		}
	}

	/// <summary>The hand of each release ("R" or "L"), in order, over the seconds played.</summary>
	static string Throws(float seconds)
	{
		var s = "";
		var balls = Enumerable.Range(1, 6).Select(Ball).ToArray();
		Transform right = Bone("Juggler01", "Right"), left = Bone("Juggler01", "Left");
		var held = balls.Select(b => b.transform.parent).ToArray();
		for (float t = 0f; t < seconds; t += 1f / 60f)
		{
			PlayerLoop.Frame();
			for (int i = 0; i < balls.Length; i++)
			{
				var now = balls[i].transform.parent;
				if (now == Balls.transform && !balls[i].rigidbody.isKinematic && (held[i] == right || held[i] == left)) s += held[i] == right ? "R" : "L";
				held[i] = now;
			}
		}
		return s;
	}

	static bool Dropped(string line) { return line.Contains("Missing catcher") || line.Contains("when expecting") || line.Contains("not ready"); }

	[Fact]
	public void Served_balls_are_juggled_with_one_ball_then_three_thrown_and_caught_by_the_hands()
	{
		Start(null, Play.Started, "crossfade Juggler01 Juggling0Balls 0.25 1", "wait 4.5", Play.Serve, "wait 2", Into1, "wait 6", Play.Serve, "wait 2", Into3);
		// Each hand's target goes no further than where it is sent: up to its throw point, down to its relax point.
		var targets = new[] { Play.Find("Juggler01/RightHand/Target").transform, Play.Find("Juggler01/LeftHand/Target").transform };
		for (int frame = 0; frame < 360; frame++)
		{
			PlayerLoop.Frame();
			foreach (var target in targets) Assert.InRange(target.localPosition.y, -0.151f, 0.101f);
		}
		Assert.Equal(new[] { "START RIGHT Juggling1Balls", "START LEFT Juggling1Balls", "STOP LEFT Juggling1Balls", "STOP RIGHT Juggling1Balls", "START RIGHT Juggling3Balls", "START LEFT Juggling3Balls" },
			Debug.lines.Where(l => l.StartsWith("START") || l.StartsWith("STOP")).Select(l => l.Split(" AT ")[0]));
		Assert.DoesNotContain(Debug.lines, Dropped);
		// Three balls in play, the rest still in the common queue; a throw every third of a second.
		Assert.Equal("456", Names(Balls.commonQueue));
		var three = Debug.lines.Skip(Debug.lines.FindIndex(l => l.StartsWith("START RIGHT Juggling3Balls")));
		Assert.InRange(three.Count(l => l == "MasterAudio: play ThrowBall"), 15, 17);
		Assert.Equal(2, Count("MasterAudio: next clip on Juggler01PlaylistController"));
		Play.NoExceptions();
	}

	[Fact]
	public void A_hold_starts_the_fire_jugglers_trick_and_his_fire_held_on_a_trigger_plays_its_result_scene()
	{
		Start("character_fire", Play.Started, "hold 640 360 0.3");
		Assert.Equal("Juggler03Trick1", Play.Cutscenes().Last());
		// The trick's timeline: the player aims the fire.
		Play.Do("crossfade Juggler03 FireUser 0.25 1", "wait 0.5");
		var flame = Play.Find("Juggler03/HeadTarget/FirePosition").GetComponentInChildren<ParticleSystem>();
		Assert.True(flame.isPlaying);
		Assert.True(flame.collider.enabled);
		Play.Do("hold 640 120 1.5");
		Assert.Equal("Juggler03FireHitCamera", Play.Cutscenes().Last());
		Assert.Equal(1, Count("Interrupting with FIRE_HIT_CAMERA_CUTSCENE"));
		// Back from the store well within the retrigger time, the scene's triggers fire again.
		Play.Do("press GameManager LoadStore", "wait 1", "press Canvas/Back RequestLoadScene", Play.Started, "hold 640 360 0.3", "crossfade Juggler03 FireUser 0.25 1", "wait 0.5", "hold 640 120 1.5");
		Assert.Equal(2, Count("Interrupting with FIRE_HIT_CAMERA_CUTSCENE"));
		Play.NoExceptions();
	}

	// The rules.

	[Fact]
	public void Entering_Juggling1Balls_throws_ball_1_from_the_right_hand_and_catches_it_back_on_time_into_that_hands_queue()
	{
		Start(null, Play.Started, Into1);
		var ball = Ball(1);
		var bone = Bone("Juggler01", "Right");
		Until(() => ball.transform.parent == bone);
		Until(() => !ball.rigidbody.isKinematic);
		var thrown = Time.fixedTime;
		var catcher = Play.Find("Juggler01/RightCatcher").transform.position;
		float top = ball.transform.position.y;
		var last = ball.transform.position;
		Until(() =>
		{
			if (ball.transform.parent == bone) return true;
			last = ball.transform.position;
			top = Mathf.Max(top, last.y);
			return false;
		});
		// Air time 0.5 s, caught three fixed steps early; the ball flew up and came down on the catcher.
		Assert.InRange(Time.fixedTime - thrown, 0.43f, 0.47f);
		Assert.True(top > catcher.y + 0.2f, "top " + top);
		Assert.True(Vector3.Distance(last, catcher) < 0.2f, "last " + last + " catcher " + catcher);
		Assert.True(ball.rigidbody.isKinematic);
		Assert.Equal("1", Names(Balls.rightHandQueue));
		Assert.Equal("", Names(Balls.leftHandQueue));
		Play.NoExceptions();
	}

	[Fact]
	public void Three_balls_alternate_hands_and_the_right_hand_stops_only_once_it_has_thrown_more_than_the_left()
	{
		Start(null, Play.Started, Into3);
		var throws = Throws(3f);
		Assert.StartsWith("RLRLRLRL", throws);
		Play.Do(Leave);
		throws += Throws(3f);
		Assert.Matches("^(RL)+R$", throws);
		Assert.Contains("STOP RIGHT Juggling3Balls", Debug.lines);
		Assert.Contains("STOP LEFT Juggling3Balls", Debug.lines);
		Assert.DoesNotContain(Debug.lines, Dropped);
	}

	[Fact]
	public void A_ball_caught_by_the_wrong_hand_is_refused_and_the_hand_keeps_waiting()
	{
		Start(null, Play.Started, Into1, "wait 0.5");
		var right = Play.Get<JUGJugglerHandPhysicsController>("Juggler01/RightHand");
		JUGJugglerBall one = Ball(1), two = Ball(2);
		Assert.False(right.notifier.OnBallReceived(two));
		Assert.Contains("Error: Hand RightHand not ready yet to catch ball 2", Debug.lines);
		Until(() => !one.rigidbody.isKinematic);
		Play.Do("wait 0.1");
		Assert.False(right.notifier.OnBallReceived(two));
		Assert.Contains("Error: Hand RightHand received 2, when expecting 1", Debug.lines);
		Assert.Equal("", Names(Balls.rightHandQueue));
		Until(() => one.transform.parent == Bone("Juggler01", "Right"), 0.5f);
		Assert.Equal("1", Names(Balls.rightHandQueue));
		Assert.False(Play.Get<JUGJugglerHandCatcher>("Juggler01/RightCatcher").AnyBallFalling);
	}

	[Fact]
	public void LetFallBalls_frees_every_ball_and_on_leaving_refills_the_common_queue_in_order_1_to_6()
	{
		Start(null, Play.Started, "crossfade Juggler01 Juggling0Balls 0.25 1", "wait 0.5", Into3, "wait 2");
		Assert.NotEqual("123456", Names(Balls.commonQueue));
		Play.Do("crossfade Juggler01 LetFallBalls 0.25 1", "wait 1");
		// Ball 1, in the air when the juggler let go, falls on.
		var y = Ball(1).transform.position.y;
		Play.Do("wait 0.2");
		Assert.True(Ball(1).transform.position.y < y - 0.5f);
		Assert.All(Enumerable.Range(1, 6).Select(Ball), b =>
		{
			Assert.True(b.fallingFree);
			Assert.False(b.rigidbody.isKinematic);
			Assert.Null(b.transform.parent);
		});
		Play.Do(Leave, "wait 0.5");
		Assert.Equal("123456", Names(Balls.commonQueue));
		Assert.Equal("", Names(Balls.rightHandQueue) + Names(Balls.leftHandQueue));
		Assert.False(Play.Get<JUGJugglerHandCatcher>("Juggler01/LeftCatcher").AnyBallFalling);
		Assert.All(Enumerable.Range(1, 6).Select(Ball), b => Assert.False(b.gameObject.activeSelf));
		Play.NoExceptions();
	}

	[Fact]
	public void After_a_let_fall_the_throwing_state_throws_a_copy_of_the_next_ball_that_reaches_its_target()
	{
		Start(null, Play.Started, "crossfade Juggler01 Juggling0Balls 0.25 1", "wait 0.5", Into3, "wait 2", "crossfade Juggler01 LetFallBalls 0.25 1", "wait 1", Leave, "wait 0.5");
		Play.Do("crossfade Juggler01 ThrowingBalls 0.25 1", "wait 0.5", "press Juggler01 RightLoadBallToThrow", "press Juggler01 RightThrowBall");
		var thrown = Play.Get<JUGJuggler01ExplosiveBall>("1(Clone)");
		var ball = thrown.transform;
		var closest = float.MaxValue;
		// Until it is gone, before its explode timer: the last position is where it was when it went.
		Until(() =>
		{
			closest = Mathf.Min(closest, Vector3.Distance(ball.position, thrown.target.position));
			return thrown == null;
		}, thrown.explodeTimer - 0.5f);
		Assert.True(closest < thrown.distanceToHit, "closest " + closest);
		// Its explosion shows at the target and is gone, object and all, two seconds later.
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Play.Do("wait 2.1");
		Assert.Null(GameObject.Find("Explosion(Clone)"));
		Play.NoExceptions();
	}

	[Fact]
	public void The_clubs_jugglers_final_trick_after_five_clubs_and_a_tap_throws_dances_and_catches_with_both_hands()
	{
		Start("character_clubs", Play.Started, "crossfade Juggler02 Juggling0Balls 0.25 1", "wait 4.5");
		for (int n = 1; n <= 5; n++) Play.Do(Play.Serve, "wait 2", "crossfade Juggler02 Juggling" + n + "Balls 0.25 1", "wait 6");
		int before = Debug.lines.Count;
		// The README's crossfade, longer than a hand's beat, so both hands of Juggling5Balls hand their clubs on.
		Play.Do("click 640 300", "crossfade Juggler02 JugglingTrickFinal 0.75 1");
		Assert.Equal("Juggler02LastTrick", Play.Cutscenes().Last());
		Until(() => Debug.lines.Contains("STOP RIGHT JugglingTrickFinal") && Debug.lines.Contains("STOP LEFT JugglingTrickFinal"), 6f);
		// A club that waits at a catcher logs every physics step.
		Assert.InRange(Debug.lines.Skip(before).Count(l => l.Contains("Missing catcher")), 0, 3);
		Play.NoExceptions();
	}

	[Fact]
	public void A_run_ending_at_trick_0_hands_the_hands_back_to_the_animator_and_refills_the_queue_while_a_trick_keeps_them()
	{
		var hand = new Func<IKEffector>(() => Play.Get<FullBodyBipedIK>("Juggler01").solver.rightHandEffector);
		Start(null, Play.Started, Into1, "wait 2", Into3, "wait 2");
		Assert.Equal(1f, hand().positionWeight);
		Play.Do(Leave, "wait 1.5");
		Assert.Equal(0f, hand().positionWeight);
		Assert.Equal(0f, Play.Get<FullBodyBipedIK>("Juggler01").solver.rightArmChain.bendConstraint.weight);
		Play.Do("wait 1.5");
		Assert.Equal("123456", Names(Balls.commonQueue));

		Start(null, Play.Started, Into1, "wait 2", Into3, "wait 2");
		// A served ball: the run goes on with the next trick.
		Cinematics.PlayNextTrickCutscene();
		Play.Do(Leave, "wait 3");
		Assert.Equal(1, Cinematics.GetTrickNumber());
		Assert.Equal(1f, hand().positionWeight);
		Assert.Equal("456", Names(Balls.commonQueue));
		Play.NoExceptions();
	}

	[Fact]
	public void The_music_manager_triggers_each_requested_clip_at_the_next_loop_boundary_and_no_more_than_maxClips()
	{
		Start(null, Play.Started, "crossfade Juggler01 Juggling0Balls 0.25 1", "wait 0.3");
		const string next = "MasterAudio: next clip on Juggler01PlaylistController";
		var music = Play.Get<JUGJugglerMusicManager>("Juggler01/Music");
		Assert.Equal("Juggler01", MasterAudio.Controller("Juggler01PlaylistController").PlaylistName);
		var boundary = music.FixedTimeForNextClip;
		music.RequestTriggerNextClip();
		Until(() => Time.fixedTime > boundary - 0.05f, 6f);
		Assert.Equal(0, Count(next));
		Play.Do("wait 0.1");
		Assert.Equal(1, Count(next));
		Assert.Equal(boundary + music.loopTime, music.FixedTimeForNextClip, 3);
		for (int i = 0; i < 10; i++) music.RequestTriggerNextClip();
		Play.Do("wait 1");
		Assert.Equal(1, Count(next));
		Play.Do("wait 4.2");
		// Clip 1 plays from the start: maxClips 6 leaves five to trigger.
		Assert.Equal(5, Count(next));
		Play.Do("wait 5.1");
		Assert.Equal(5, Count(next));
		// Started again while a fade and stop is under way, the music plays on at full volume.
		music.FadeAndStopJugglerMusic();
		Play.Do("wait 1");
		music.PlayJugglerMusic();
		Play.Do("wait 3");
		Assert.True(MasterAudio.Controller("Juggler01PlaylistController").IsPlaying);
		Assert.Equal(1f, MasterAudio.Controller("Juggler01PlaylistController").Volume);
	}

	[Fact]
	public void The_IK_controller_blends_a_hand_from_0_to_1_over_the_given_time_and_wont_start_from_a_part_way_weight()
	{
		// Juggling1Balls blends the right hand to IK over 0.4 s as it starts.
		Start(null, Play.Started, Into1);
		var solver = Play.Get<FullBodyBipedIK>("Juggler01").solver;
		var ik = Play.Get<JUGBodyIKController>("Juggler01");
		Until(() => Debug.lines.Any(l => l.StartsWith("START RIGHT")));
		Assert.Same(Play.Find("Juggler01/RightHand/Target").transform, solver.rightHandEffector.target);
		Play.Do("wait 0.2");
		Assert.InRange(solver.rightHandEffector.positionWeight, 0.4f, 0.6f);
		Assert.Equal(solver.rightHandEffector.positionWeight, solver.rightArmChain.bendConstraint.weight);
		Play.Do("wait 0.25");
		Assert.Equal(1f, solver.rightHandEffector.positionWeight);
		Assert.Equal(1f, solver.rightHandEffector.rotationWeight);
		// Half way back to the animator, a blend to IK does not start; the blend back goes on to 0.
		ik.StartCoroutine(ik.MoveRightHandByAnimatorCoroutine(0.4f));
		Play.Do("wait 0.2");
		var partWay = solver.rightArmChain.bendConstraint.weight;
		Assert.InRange(partWay, 0.4f, 0.6f);
		ik.StartCoroutine(ik.MoveRightHandByIKCoroutine(0.1f));
		Assert.Equal(partWay, solver.rightArmChain.bendConstraint.weight);
		Play.Do("wait 0.25");
		Assert.Equal(0f, solver.rightHandEffector.positionWeight);
		Assert.Equal(0f, solver.rightArmChain.bendConstraint.weight);
	}

	[Fact]
	public void A_club_makes_one_full_turn_over_its_flight()
	{
		Start("character_clubs", Play.Started, "crossfade Juggler02 Juggling1Balls 0.25 1");
		var club = Play.Get<JUGJugglerClub>("Juggler02/Clubs/1");
		var bone = Bone("Juggler02", "Right");
		Until(() => club.transform.parent == bone);
		Until(() => !club.rigidbody.isKinematic);
		var model = club.GetComponent<JUGJugglerClubModel>().clubModel;
		var turned = 0f;
		var before = model.localRotation;
		Until(() =>
		{
			turned += Quaternion.Angle(before, model.localRotation);
			before = model.localRotation;
			return club.transform.parent == bone;
		});
		// 360 degrees over the flight, give or take the one physics step the float times may add or drop.
		Assert.InRange(turned, 343f, 377f);
		Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, model.localRotation), 2);
		Play.NoExceptions();
	}

	[Fact]
	public void The_fire_follows_the_touch_on_its_plane_and_a_trigger_held_past_timeToTrigger_interrupts_once_until_timeToRetrigger()
	{
		Start("character_fire", Play.Started, "crossfade Juggler03 FireUser 0.25 1", "wait 0.6");
		var head = Play.Find("Juggler03/HeadTarget").transform;
		Input.hostTouches.Add(new Touch { position = new Vector2(400f, 300f), phase = TouchPhase.Moved });
		Play.Do("wait 0.1");
		Input.hostTouches.Clear();
		var screen = Camera.main.WorldToScreenPoint(head.position);
		Assert.True(Vector3.Distance(new Vector3(400f, 300f, 7.18f), screen) < 0.01f, "screen " + screen);

		const string underAttack = "Interrupting with FIRE_UNDER_ATTACK_CUTSCENE", fireBalls = "Interrupting with FIRE_BALLS_CUTSCENE";
		Play.Do("hold 250 420 0.8");
		Assert.Equal(0, Count(underAttack));
		// The fire stays where it was aimed.
		Play.Do("wait 0.4");
		Assert.Equal(1, Count(underAttack));
		Assert.Equal("Juggler03FireUnderAttack", Play.Cutscenes().Last());
		Play.Do("wait 2", "hold 1030 420 2", "hold 640 360 0.1");
		Assert.Equal(0, Count(fireBalls));
		Play.Do("wait 26");
		Play.Do("hold 1030 420 1.5");
		Assert.Equal(1, Count(fireBalls));
		Assert.Equal(1, Count(underAttack));
		Play.NoExceptions();
	}
}

// The screenshot maker and the small behaviours: no scene of the example holds them, so each test builds the fewest
// objects a scene would hold and plays them through the player loop.
using System;
using System.Collections;
using I2.Loc;
using UnityEngine;
using Xunit;

public class SmallBehaviourTests
{
	/// <summary>Builds objects as a scene load would: Awake and OnEnable come after the inspector fields are set.</summary>
	static void Scene(Action build)
	{
		// Every test registers its builder under the same scene name and then loads that scene, so
		// the objects are created inside the load.
		PlayerLoop.RegisterScene("SmallBehaviours", build);
		PlayerLoop.LoadScene("SmallBehaviours");
	}

	[Fact]
	public void Screenshot_hands_a_screen_sized_texture_to_the_listener_once_the_frame_has_ended()
	{
		PlayerLoop.Reset();
		// No maker has been placed here, so the instance getter creates one, and the check that
		// follows shows the new object is named after its type.
		var maker = SA_ScreenShotMaker.instance;
		Assert.Equal("SA_ScreenShotMaker", maker.name);
		Texture2D shot = null;
		var seenBeforeFrameEnd = false;
		// The listener stores the texture it receives. The updater notes whether the texture was
		// already there during the frame's updates, which shows it only arrives after the frame
		// has ended.
		maker.OnScreenshotReady += t => shot = t;
		PlayerLoop.AddUpdater(() => seenBeforeFrameEnd |= shot != null);
		maker.GetScreenshot();
		// Asking for a screenshot delivers nothing straight away.
		Assert.Null(shot);
		PlayerLoop.Frame();
		Assert.False(seenBeforeFrameEnd);
		Assert.Equal(new[] { Screen.width, Screen.height }, new[] { shot.width, shot.height });
		Play.NoExceptions();
	}

	[Fact]
	public void Singleton_takes_the_maker_placed_in_the_scene_before_making_one()
	{
		PlayerLoop.Reset();
		// Added before the first access, the placed maker is the one the singleton returns.
		var placed = new GameObject("Screenshots").AddComponent<SA_ScreenShotMaker>();
		Assert.Same(placed, SA_ScreenShotMaker.instance);
		Assert.False(SA_ScreenShotMaker.IsDestroyed);
		// Destroy takes effect on the next frame. After it, IsDestroyed reports true and the
		// instance getter supplies a different maker.
		UnityEngine.Object.Destroy(placed.gameObject);
		PlayerLoop.Frame();
		Assert.True(SA_ScreenShotMaker.IsDestroyed);
		Assert.NotSame(placed, SA_ScreenShotMaker.instance);
	}

	[Fact]
	public void Movers_turn_hold_their_rotation_ease_the_camera_and_fly_the_flock()
	{
		PlayerLoop.Reset();
		AUXRotate spinner = null, turned = null;
		CKFixedRotation upright = null;
		JUGInterpolatedCamera cam = null;
		JUGBirdFlock flock = null;
		Animation wings = null;
		Scene(() =>
		{
			spinner = new GameObject("Spinner").AddComponent<AUXRotate>();
			// Both spinners turn at 90 degrees per second, and the second one starts already
			// turned 90 degrees about y.
			spinner.rotationSpeed = 90f;
			turned = new GameObject("TurnedSpinner").AddComponent<AUXRotate>();
			turned.rotationSpeed = 90f;
			turned.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			upright = new GameObject("Sign").AddComponent<CKFixedRotation>();
			upright.rotation = new Vector3(0f, 30f, 0f);
			// The sign starts at 45 degrees about z, and the test later finds it held at its set
			// rotation of 30 degrees about y.
			upright.transform.rotation = Quaternion.Euler(0f, 0f, 45f);
			cam = new GameObject("Camera").AddComponent<JUGInterpolatedCamera>();
			flock = new GameObject("Flock").AddComponent<JUGBirdFlock>();
			flock.audioSource = flock.gameObject.AddComponent<AudioSource>();
			flock.clips = new[] { new AudioClip() };
			flock.startPoint = new GameObject("FlockStart").transform;
			flock.endPoint = new GameObject("FlockEnd").transform;
			// The flock flies from the origin to x = 10 over 2 s.
			flock.endPoint.position = new Vector3(10f, 0f, 0f);
			flock.flightDuration = 2f;
			var bird = new GameObject("Bird");
			bird.transform.SetParent(flock.transform);
			// The bird is given a random delay of up to 0.5 s, so its wings are still idle when
			// the scene loads and are playing by the 1 s mark.
			bird.AddComponent<JUGBird>().randomAnimDelay = 0.5f;
			wings = bird.AddComponent<Animation>();
		});
		Assert.False(wings.isPlaying);
		PlayerLoop.Frame();

		// A small camera move eases in by lerpFactor each frame; a long one reaches its place at once.
		cam.transform.position = new Vector3(0.5f, 0f, 0f);
		PlayerLoop.Frame();
		// Worked through with a factor of 0.2: the first frame gives 0 + 0.2 × 0.5 = 0.1 and the
		// second gives 0.1 + 0.2 × 0.4 = 0.18.
		Assert.Equal(0.1f, cam.transform.position.x, 3);
		PlayerLoop.Frame();
		Assert.Equal(0.18f, cam.transform.position.x, 3);
		cam.transform.position = new Vector3(5f, 0f, 0f);
		PlayerLoop.Frame();
		Assert.Equal(5f, cam.transform.position.x, 3);

		// This runs the loop until Time.time reaches 1 s, which is halfway through the 2 s flight,
		// so the flock sits at x = 5.
		PlayerLoop.Run(1f - Time.time);
		Assert.Equal(5f, flock.transform.position.x, 1);
		Assert.True(wings.isPlaying);
		// The spinner's rotation is expected to equal 90 × t degrees about the x axis, to within
		// 0.1 degrees.
		Assert.True(Quaternion.Angle(Quaternion.AngleAxis(90f * Time.time, Vector3.right), spinner.transform.rotation) < 0.1f);
		// One already turned spins about its own right axis too.
		Assert.True(Quaternion.Angle(Quaternion.Euler(0f, 90f, 0f) * Quaternion.AngleAxis(90f * Time.time, Vector3.right), turned.transform.rotation) < 0.1f);
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0f, 30f, 0f), upright.transform.rotation), 1);
		// After about 2.1 s the flight has finished at x = 10 and at least one clip has been
		// played.
		PlayerLoop.Run(1.1f);
		Assert.Equal(10f, flock.transform.position.x, 3);
		Assert.NotEmpty(flock.audioSource.played);
		Play.NoExceptions();
	}

	[Fact]
	public void Pooled_objects_despawn_after_their_time_or_on_disable_only_while_spawned()
	{
		PlayerLoop.Reset();
		GameObject timed = null, timedLoose = null;
		Scene(() =>
		{
			timed = new GameObject("Timed");
			// Both timed objects have a 1 s timer, but only one of them ever receives OnSpawned,
			// and only that one despawns.
			timed.AddComponent<CKDespawnAfterTime>().time = 1f;
			timedLoose = new GameObject("TimedLoose");
			timedLoose.AddComponent<CKDespawnAfterTime>().time = 1f;
		});
		// These two are created after the scene load, outside the builder.
		var onDisable = new GameObject("OnDisable").AddComponent<CKDespawnOnDisable>();
		var onDisableLoose = new GameObject("OnDisableLoose").AddComponent<CKDespawnOnDisable>();
		timed.SendMessage("OnSpawned");
		onDisable.SendMessage("OnSpawned");

		// The spawned object despawns between 0.9 s and 1.1 s, while the one that was never
		// spawned stays active.
		PlayerLoop.Run(0.9f);
		Assert.True(timed.activeSelf);
		PlayerLoop.Run(0.2f);
		Assert.False(timed.activeSelf);
		Assert.True(timedLoose.activeSelf);

		// Turning off the component deactivates its object only when that object was spawned.
		onDisable.enabled = false;
		onDisableLoose.enabled = false;
		Assert.False(onDisable.gameObject.activeSelf);
		Assert.True(onDisableLoose.gameObject.activeSelf);
		Play.NoExceptions();
	}

	[Fact]
	public void Character_parts_ragdoll_copy_their_pose_play_their_event_and_steer()
	{
		PlayerLoop.Reset();
		MasterAudio.SoundsPlayed.Clear();
		var enemy = new GameObject("Enemy");
		var animator = enemy.AddComponent<Animator>();
		var hips = new GameObject("Hips");
		hips.transform.SetParent(enemy.transform);
		var head = new GameObject("Head");
		head.transform.SetParent(hips.transform);
		var bodies = new[] { hips.AddComponent<Rigidbody>(), head.AddComponent<Rigidbody>() };
		// The bodies start out kinematic and without gravity, the way animated bones usually are.
		foreach (var b in bodies) { b.isKinematic = true; b.useGravity = false; }

		// The ragdoll hands the bodies to physics and stops the animator; an I2 EventCallback sends it back.
		var ragdoll = enemy.AddComponent<CKRagdoll>();
		ragdoll.root = hips.transform;
		ragdoll.EnableRagdoll();
		Assert.False(animator.enabled);
		Assert.All(bodies, b => Assert.True(!b.isKinematic && b.useGravity));
		// The callback calls DisableRagdoll by name on the ragdoll, which turns the animator back
		// on and makes the bodies kinematic again.
		new EventCallback { Target = ragdoll, MethodName = "DisableRagdoll" }.Execute();
		Assert.True(animator.enabled);
		Assert.All(bodies, b => Assert.True(b.isKinematic && !b.useGravity));

		// The death prefab takes the pose of each same-named child; its other children stay as spawned.
		hips.transform.position = new Vector3(1f, 2f, 3f);
		head.transform.localRotation = Quaternion.Euler(0f, 45f, 0f);
		head.transform.localScale = new Vector3(2f, 2f, 2f);
		var dead = new GameObject("EnemyDeath");
		var deadHips = new GameObject("Hips");
		deadHips.transform.SetParent(dead.transform);
		var deadHead = new GameObject("Head");
		deadHead.transform.SetParent(deadHips.transform);
		var cape = new GameObject("Cape");
		cape.transform.SetParent(dead.transform);
		enemy.AddComponent<CKKillableRagdollDeathPrefab>().DeathPrefabSpawned(dead.transform);
		Assert.Equal(head.transform.position, deadHead.transform.position);
		Assert.Equal(0f, Quaternion.Angle(head.transform.rotation, deadHead.transform.rotation), 1);
		Assert.Equal(new Vector3(2f, 2f, 2f), deadHead.transform.localScale);
		// Cape has no counterpart with the same name, so it stays at the origin.
		Assert.Equal(Vector3.zero, cape.transform.position);

		// An animation event plays the audio group at the character, for its own event only.
		var steps = enemy.AddComponent<CKMecanimEventToMasterAudio>();
		steps.onEvent = "Footstep";
		steps.audioGroup = "Steps";
		// The "Jump" event doesn't match onEvent and plays nothing, so exactly one sound is
		// recorded.
		enemy.SendMessage("OnMecanimEvent", "Jump");
		enemy.SendMessage("OnMecanimEvent", "Footstep");
		var played = Assert.Single(MasterAudio.SoundsPlayed);
		Assert.Equal("Steps", played.GroupName);
		Assert.Same(enemy.transform, played.Transform);

		// The walker stops inside the stopping distance and can't turn while "backward"; then both come back.
		var walker = new GameObject("Walker").AddComponent<CKMecanimNavMeshAgent>();
		// The test relies on adding the walker also leaving a NavMeshAgent and an Animator on its
		// object.
		var agent = walker.GetComponent<NavMeshAgent>();
		var legs = walker.GetComponent<Animator>();
		agent.stoppingDistance = 1f;
		// The 0.5 left to go is inside the stopping distance of 1, so the agent stops, and
		// "backward" freezes its turning, with the angular speed set to 0.
		agent.remainingDistance = 0.5f;
		agent.desiredVelocity = new Vector3(3f, 0f, 4f);
		legs.SetBool("backward", true);
		PlayerLoop.Frame();
		Assert.True(agent.isStopped && !agent.updateRotation);
		Assert.Equal(0f, agent.angularSpeed);
		// The velocity parameter is the length of the desired velocity (3, 0, 4), which is 5.
		Assert.Equal(5f, legs.GetFloat("velocity"), 3);
		// With 4 left to go and "backward" cleared, the agent moves and turns again at 120 degrees
		// per second.
		agent.remainingDistance = 4f;
		legs.SetBool("backward", false);
		PlayerLoop.Frame();
		Assert.True(!agent.isStopped && agent.updateRotation);
		Assert.Equal(120f, agent.angularSpeed);
		Play.NoExceptions();
	}

	[Fact]
	public void Translation_coroutines_run_and_guid_tables_mark_themselves_dirty()
	{
		PlayerLoop.Reset();
		var ran = false;
		// A local iterator that sets the flag after a 0.5 s wait. Running 0.6 s covers the wait.
		IEnumerator Later() { yield return new WaitForSeconds(0.5f); ran = true; }
		var host = CoroutineManager.pInstance;
		// Reading pInstance a second time returns the same host.
		Assert.Same(host, CoroutineManager.pInstance);
		host.StartCoroutine(Later());
		PlayerLoop.Run(0.6f);
		Assert.True(ran);

		var go = new GameObject("GUIDs");
		go.SetActive(false);
		var table = go.AddComponent<FG_GameObjectGUIDs>();
		// Each change starts with the static flag cleared, so each one has to set the flag on its
		// own.
		void Marks(Action change) { FG_GameObjectGUIDs._dirty = false; change(); Assert.True(FG_GameObjectGUIDs._dirty); }
		Marks(() => go.SetActive(true));
		Marks(() => table.enabled = false);
		// Destruction only takes effect on a frame, so a frame is run before the flag is checked.
		Marks(() => { UnityEngine.Object.Destroy(go); PlayerLoop.Frame(); });
		Play.NoExceptions();
	}
}

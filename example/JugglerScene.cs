// The Juggler scene: the main game, as its scene file would hold it.
// The camera stands at x=10 looking down -x, so screen right is world +z and the jugglers juggle in the y-z plane
// facing it. Screen points (1280x720) for host input:
//   juggler 640 300 (taps reach him only while bored or juggling five); the ball or club launcher, once raised,
//   960 140 (serve: drag 960 140 700 420 0.3); cars 250 250 and 1030 250; the wind board is the sky strip
//   x 200..1080, y 480..700 (flick: drag 300 600 900 600 0.15); fire triggers on the fire juggler's aiming plane:
//   640 120 hit camera, 250 420 under attack, 1030 420 fire balls.
// Button OnClicks: ChangeJuggler/SwitchJugglerButton -> GameManager.ChangeJuggler, StoreButton (also in BuyJugglerAlert) ->
//   GameManager.LoadStore, MinigameButton -> GameManager.LoadMinigame, QuitGameAlert/YesButton -> GameManager.ExitGame,
//   QuitGameAlert/NoButton -> QuitGameAlert.RequestHide, AchievementsButton.ShowAchievements, ScoresButton.ShowScores.
// The cutscenes' timelines (animator states, camera moves) are scene data the host plays; the change-to cutscenes show
// their juggler and hide the others.
using System;
using System.Linq;
using CinemaDirector;
using Newtonsoft.Json;
using RootMotion.FinalIK;
using TalroLor.Social;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using TouchScript.Hit;
using UnityEngine;
using UnityEngine.UI;
using Kind = JUGCinematics.CinematicType;

public static partial class Scenes
{
	// What the state behaviours of one juggler are wired to.
	class Rig
	{
		/// <summary>
		/// Filled in by Juggler&lt;T&gt;: the paired right/left fields are set in its hand loop,
		/// and props stays null for a juggler built without props.
		/// </summary>
		public JUGJuggler juggler;
		public Animator animator;
		public Transform root, headTarget, throwTo, rightBone, leftBone, rightCatch, leftCatch;
		public JUGBodyIKController ik;
		public JUGJugglerHandControllerBase right, left;
		public JUGJugglerHandCatcher rightCatcher, leftCatcher;
		public JUGJugglerBallsManager props;
		public JUGJugglerMusicManager music;
	}

	/// <summary>
	/// Builds the whole scene in one pass, ordered by use since each local function or value must
	/// exist before what takes it: prefabs and cinematics, UI, street, jugglers, launchers, state
	/// behaviours, and the game manager last with references to all three jugglers.
	/// </summary>
	static void BuildJuggler()
	{
		Managers();
		Add<CKSocialManager>(Object("SocialManager"));
		var cam = MainCamera(new Vector3(10f, 2f, 0f), false);
		// Turning -90° about up makes the camera look down -x; facing turns +90° so the stage and
		// jugglers look back at it along +x.
		cam.transform.rotation = Quaternion.AngleAxis(-90f, Vector3.up);
		Add<JUGInterpolatedCamera>(cam.gameObject);
		var facing = Quaternion.AngleAxis(90f, Vector3.up);
		var gameManager = Object("GameManager");

		// Depth is the distance from the camera along its view, so with the camera at x=10 a point
		// at depth d lies at world x = 10 - d: the fire triggers at depth 7.18 sit in the plane x
		// = 2.82.
		Vector3 At(float x, float y, float depth) { return cam.ScreenToWorldPoint(new Vector3(x, y, depth)); }
		GameObject Point(string name, Transform parent, Vector3 position) { var go = Object(name, parent); go.transform.position = position; return go; }
		ParticleSystem Particles(string name, Transform parent) { return Add<ParticleSystem>(Object(name, parent)); }
		BoxCollider Box(GameObject go, Vector3 size, bool trigger = false) { return Add<BoxCollider>(go, c => { c.size = size; c.isTrigger = trigger; }); }
		Animator Hidden(GameObject go) { var a = Add<Animator>(go); a.SetBool("hidden", true); return a; }
		// Items("balls") gives balls_1 through balls_6, the store item ids that the model, flame
		// and material lists below are keyed by.
		string[] Items(string kind) { return Enumerable.Range(1, 6).Select(i => kind + "_" + i).ToArray(); }
		GameObject Part(string name, Transform parent, string material)
		{
			var go = Object(name, parent);
			Add<MeshFilter>(go, f => f.mesh = new Mesh { name = name });
			Add<MeshRenderer>(go, r => r.material = new Material(material));
			return go;
		}
		// A prefab whose mesh and material both carry the item id as their name.
		Transform Model(string name) { return PlayerLoop.Prefab(Part(name, null, name)).transform; }
		ParticleSystem Flame(string name)
		{
			var go = PlayerLoop.Prefab(Object(name));
			go.tag = "Fire";
			// A trigger box with a kinematic rigidbody lets the flame take part in trigger
			// contacts without physics moving it.
			Box(go, Vector3.one * 0.5f, true);
			Add<Rigidbody>(go, b => b.isKinematic = true);
			Add<Untouchable>(go);
			return Add<ParticleSystem>(go);
		}

		// Prefabs: the models of the store's balls and clubs, explosions, fireworks, the fire of each fire item.
		string[] ballIds = Items("balls"), clubIds = Items("clubs"), fireIds = Items("fire");
		// Each model array lines up index for index with its id array; the prop model components
		// get both, as itemIds and itemPrefabs.
		var ballModels = ballIds.Select(Model).ToArray();
		var clubModels = clubIds.Select(Model).ToArray();
		var explosion = Add<ParticleSystem>(PlayerLoop.Prefab(Object("Explosion")));
		var firework = PlayerLoop.Prefab(Object("Firework")).transform;

		// Cinematics: per juggler a short cutscene of each kind it has, and its trick run.
		var cinematics = Add<JUGCinematics>(Object("Cinematics"));
		// Every cutscene made here lasts 1.5 s.
		Cutscene Cut(string name) { return Add<Cutscene>(Object(name, cinematics.transform), c => c.Duration = 1.5f); }
		// Turns a kind into a name part: FIRE_HIT_CAMERA_CUTSCENE splits to FIRE, HIT, CAMERA,
		// CUTSCENE, drops CUTSCENE and capitalises the rest into FireHitCamera.
		string Title(Kind k) { return string.Concat(k.ToString().Split('_').Where(w => w != "CUTSCENE").Select(w => w[0] + w.Substring(1).ToLower())); }
		// No juggler gets a first-trick cutscene; kinds from FIRE_HIT_CAMERA_CUTSCENE on, in the
		// enum's order, belong only to the fire juggler (index 2), which among the earlier kinds
		// lacks the last-trick, traffic-light and wind ones.
		bool Has(int j, Kind k)
		{
			if (k == Kind.FIRST_TRICK_CUTSCENE) return false;
			if (k >= Kind.FIRE_HIT_CAMERA_CUTSCENE) return j == 2;
			return j != 2 || (k != Kind.LAST_TRICK_CUTSCENE && k != Kind.TRAFFIC_LIGHT_CUTSCENE && k != Kind.WIND_CUTSCENE);
		}
		var names = new[] { "Juggler01", "Juggler02", "Juggler03" };
		var kinds = (Kind[])Enum.GetValues(typeof(Kind));
		// Each juggler's cutscenes array has one slot per kind in Enum.GetValues order, null where
		// Has says no, and is read below by (int)kind; the fire juggler gets one trick cutscene,
		// the others five.
		cinematics.jugglers = Enumerable.Range(0, 3).Select(j => new JUGCinematics.JugglerCutscenes
		{
			cutscenes = kinds.Select(k => Has(j, k) ? Cut(names[j] + Title(k)) : null).ToArray(),
			tricks = Enumerable.Range(1, j == 2 ? 1 : 5).Select(n => Cut(names[j] + "Trick" + n)).ToArray()
		}).ToArray();

		// UI.
		var canvas = Object("Canvas").transform;
		Button UiButton(string name, Transform parent) { return Add<Button>(Object(name, parent)); }
		// The panel's Animator, not a button, is what the game manager receives as
		// changeJugglerButton.
		var changePanel = Add<Animator>(Object("ChangeJuggler", canvas));
		var switchButton = UiButton("SwitchJugglerButton", changePanel.transform).gameObject;
		Hidden(switchButton);
		Add<JUGSwitchJugglerButton>(switchButton);
		// A world-space box at screen 100 640, one unit in front of the camera, handed to the coop
		// button as its back collider.
		var coopBack = Point("CoopButtonBack", null, At(100f, 640f, 1f));
		Box(coopBack, Vector3.one * 0.3f);
		var coop = UiButton("CoopButton", canvas).gameObject;
		Hidden(coop);
		Add<JUGCallForCoopActionButton>(coop, b => { b.jugglerItemId = "character_clubs"; b.backCollider = coopBack.transform; });
		Add<CKAchievementsButton>(UiButton("AchievementsButton", canvas).gameObject);
		Add<CKScoresButton>(UiButton("ScoresButton", canvas).gameObject);
		UiButton("StoreButton", canvas);
		UiButton("MinigameButton", canvas);
		GameObject Alert(string name, string message)
		{
			// Alerts start inactive; each carries a store alert component and a Message label.
			var go = Inactive(Object(name, canvas));
			Add<CKStoreAlert>(go);
			Label("Message", go.transform, message);
			return go;
		}
		var buyAlert = Alert("BuyJugglerAlert", "Get another juggler in the store");
		// Same name as the canvas StoreButton, so reach this one by the path
		// Canvas/BuyJugglerAlert/StoreButton; Canvas/StoreButton gives the other.
		UiButton("StoreButton", buyAlert.transform);
		var quitAlert = Alert("QuitGameAlert", "Quit the game?");
		UiButton("YesButton", quitAlert.transform);
		UiButton("NoButton", quitAlert.transform);
		// Fully transparent white until a state given it as its break-glass image changes it.
		var glass = Add<Image>(Object("BreakGlass", canvas), i => i.color = new Color(1f, 1f, 1f, 0f));
		var tapArrow = Hidden(Object("TapArrow", canvas));
		var lightArrow = Hidden(Object("TrafficlightArrow", canvas));

		// The street: where the jugglers stand, the girl, targets, the wind board, cars, the traffic light, birds.
		var stage = Object("Stage").transform;
		// The stage faces the camera and is the targetPosition given to the zero-prop and
		// wait-for-fire states.
		stage.rotation = facing;
		var girl = Point("Girl", null, At(1100f, 280f, 8f)).transform;
		var hitPoint = Point("CameraHitPoint", null, At(640f, 360f, 1f)).transform;
		var targets = Object("Targets").transform;
		// Three points across the top of the screen at depth 20; the firework states' timer arrays
		// each hold three values, one per target in this order.
		var fireworks = new[] { 300f, 640f, 980f }.Select((x, i) => Point("Firework" + (i + 1), targets, At(x, 660f, 20f)).transform).ToArray();
		for (int i = 1; i <= 2; i++)
		{
			// Balls targets at screen x 400 and 800, clubs targets 100 further right and 20
			// higher.
			Add<JUGJuggler01ThrowingBallsTarget>(Point("BallsTarget" + i, targets, At(i * 400f, 520f, 18f)));
			Add<JUGJuggler02ThrowingClubsTarget>(Point("ClubsTarget" + i, targets, At(i * 400f + 100f, 540f, 18f)));
		}

		var board = Point("WindBoard", null, At(640f, 590f, 9.5f));
		// With x as the view axis the box is 0.2 deep, 3.35 tall and 13.4 wide across the screen.
		Box(board, new Vector3(0.2f, 3.35f, 13.4f));
		Add<FlickGesture>(board);
		Add<PressGesture>(board);
		Add<ReleaseGesture>(board);
		Add<PanGesture>(board);
		var wind = Add<JUGWindBoard>(board, w => { w.windParticle = Particles("Wind", board.transform); w.pressWindParticle = Particles("PressWind", board.transform); });

		Transform Car(string name, Transform parent, Vector3 position)
		{
			var go = Point(name, parent, position);
			go.tag = "Car";
			// The Car tag, a 4 by 1.2 by 2 box and a tap gesture make each car tappable; its two
			// models start inactive with two wheels each, and its club target sits one unit above
			// it.
			Box(go, new Vector3(4f, 1.2f, 2f));
			Add<TapGesture>(go);
			Add<JUGCar>(go, c =>
			{
				c.rotationPerSecond = 360f;
				c.throwClubTarget = Object("ClubTarget", go.transform, new Vector3(0f, 1f, 0f)).transform;
				c.carModels = Enumerable.Range(1, 2).Select(m =>
				{
					var model = Inactive(Object("Model" + m, go.transform));
					return new JUGCar.CarModel { car = model.transform, wheels = Enumerable.Range(1, 2).Select(w => Object("Wheel" + w, model.transform).transform).ToArray() };
				}).ToArray();
			});
			return go.transform;
		}
		var cars = Object("Cars");
		var carList = new[] { Car("Car1", cars.transform, At(250f, 250f, 7f)), Car("Car2", cars.transform, At(1030f, 250f, 7f)) };
		Add<JUGCars>(cars, c => { c.cars = carList; c.carsVelocity = 20f; c.maxDelay = 0.2f; });
		var street = Object("Street").transform;
		// Street points share screen height 430: lane one runs from x -150 to 1430 at depth 15,
		// lane two the other way at depth 16, both ends off screen; each side car starts at its
		// lane's From point.
		Transform StreetPoint(string name, float x, float depth) { return Point(name, street, At(x, 430f, depth)).transform; }
		Add<JUGEnvironment>(street.gameObject, e =>
		{
			e.fromTransform1 = StreetPoint("From1", -150f, 15f); e.toTransform1 = StreetPoint("To1", 1430f, 15f);
			e.fromTransform2 = StreetPoint("From2", 1430f, 16f); e.toTransform2 = StreetPoint("To2", -150f, 16f);
			e.sideCar1 = Car("SideCar1", street, e.fromTransform1.position);
			e.sideCar2 = Car("SideCar2", street, e.fromTransform2.position);
		});

		var trafficlight = Point("Trafficlight", null, At(1180f, 330f, 9f));
		Hidden(trafficlight);
		Add<JUGTrafficlight>(trafficlight, t => { t.trafficlightArrow = lightArrow; t.cinematics = cinematics; });

		var fireTriggers = Object("FireTriggers").transform;
		// Unit trigger boxes in the plane at depth 7.18, the fire juggler's aiming plane, each
		// carrying the cutscene kind set as its result.
		void FireTrigger(string name, Kind result, float x, float y)
		{
			var go = Point(name, fireTriggers, At(x, y, 7.18f));
			Box(go, Vector3.one, true);
			Add<Untouchable>(go);
			Add<JUGFireTrigger>(go, f => f.resultSceneIndex = result);
		}
		FireTrigger("HitCamera", Kind.FIRE_HIT_CAMERA_CUTSCENE, 640f, 120f);
		FireTrigger("UnderAttack", Kind.FIRE_UNDER_ATTACK_CUTSCENE, 250f, 420f);
		FireTrigger("FireBalls", Kind.FIRE_BALLS_CUTSCENE, 1030f, 420f);

		var birds = Object("Birds");
		Add<JUGBirdFlock>(birds, f =>
		{
			f.audioSource = Add<AudioSource>(birds);
			f.clips = new[] { new AudioClip { name = "Tweet" } };
			// The flock's path runs from past the left edge to past the right, near the top of the
			// screen at depth 20.
			f.startPoint = Point("BirdsStart", null, At(-100f, 650f, 20f)).transform;
			f.endPoint = Point("BirdsEnd", null, At(1400f, 680f, 20f)).transform;
		});
		for (int i = 1; i <= 3; i++)
		{
			// Birds are spaced one unit apart along z, which is screen right.
			var bird = Object("Bird" + i, birds.transform, new Vector3(0f, 0f, i));
			Add<Animation>(bird);
			Add<JUGBird>(bird, b => b.randomAnimDelay = 0.5f);
		}

		// The jugglers: animator, agent, IK, music, two hands with their catchers, and six balls or clubs.
		Rig Juggler<T>(string name, string itemId, string props) where T : JUGJuggler
		{
			var r = new Rig();
			var go = Object(name);
			r.root = go.transform;
			r.root.rotation = facing;
			r.animator = Add<Animator>(go);
			// Starts on Idle in the base layer and Empty in layer 1, with both hands free.
			r.animator.Play("Idle", 0);
			r.animator.Play("Empty", 1);
			r.animator.SetBool("rightHandFree", true);
			r.animator.SetBool("leftHandFree", true);
			Add<NavMeshAgent>(go);
			r.juggler = Add<T>(go, j => { j.unlockStoreItemId = itemId; j.dazedParticles = Particles("Dazed", r.root); });
			Add<TapGesture>(go);
			Add<Untouchable>(go);
			// A box 2 tall centred 1 up covers the juggler from the feet to 2 units up and is what
			// taps on him hit.
			Add<BoxCollider>(go, c => { c.center = new Vector3(0f, 1f, 0f); c.size = new Vector3(0.8f, 2f, 0.8f); });
			Add<FullBodyBipedIK>(go);
			Add<LookAtIK>(go);
			r.ik = Add<JUGBodyIKController>(go);
			Add<JUGJugglerHeadIKActivator>(go);
			Add<CKMecanimNavMeshAgent>(go);
			Add<CKMecanimEventToMasterAudio>(go, e => { e.onEvent = "Step"; e.audioGroup = "Steps"; });
			r.music = Add<JUGJugglerMusicManager>(Object("Music", r.root), m =>
			{
				// Playlist names derive from the juggler name: Juggler01, Juggler01Add1 and
				// Juggler01Add2, each also with PlaylistController appended for its controller.
				m.jugglerPlaylistName = name; m.jugglerAdd1PlaylistName = name + "Add1"; m.jugglerAdd2PlaylistName = name + "Add2";
				m.jugglerPlaylistController = name + "PlaylistController";
				m.jugglerAdd1PlaylistController = name + "Add1PlaylistController";
				m.jugglerAdd2PlaylistController = name + "Add2PlaylistController";
			});
			r.headTarget = Object("HeadTarget", r.root, new Vector3(0f, 1.7f, 1f)).transform;
			r.throwTo = Object("ThrowTo", r.root, new Vector3(0f, 1.3f, 0.4f)).transform;
			// No pose is solved, so each hand bone rides on its IK target and a held prop follows the target.
			for (int i = 0; i < 2; i++)
			{
				var side = i == 0 ? "Right" : "Left";
				// Hands sit 0.25 either side of the root; catchers and catch positions go 1.2
				// times as far out, ±0.3, and 0.05 higher, each catcher on the same spot as its
				// catch position.
				var x = i == 0 ? 0.25f : -0.25f;
				var hand = Object(side + "Hand", r.root, new Vector3(x, 1.1f, 0.3f));
				var target = Object("Target", hand.transform);
				var bone = Object("Bone", target.transform);
				var controller = Add<JUGJugglerHandPhysicsController>(hand, h =>
				{
					h.handType = i == 0 ? HandType.RIGHT_HAND : HandType.LEFT_HAND;
					h.handTarget = target.transform;
					h.handBone = bone.transform;
					h.throwPosition = Object("Throw", hand.transform, new Vector3(0f, 0.1f, 0f)).transform;
					h.relaxPosition = Object("Relax", hand.transform, new Vector3(0f, -0.15f, 0f)).transform;
					h.notifier = Add<JUGJugglerHandNotifier>(hand);
					h.fakeBall = Add<JUGJugglerFakeBall>(Inactive(Object("FakeBall", bone.transform)));
				});
				var catcher = Add<JUGJugglerHandCatcher>(Object(side + "Catcher", r.root, new Vector3(x * 1.2f, 1.15f, 0.3f)));
				var catchPosition = Object(side + "CatchPosition", r.root, new Vector3(x * 1.2f, 1.15f, 0.3f)).transform;
				if (i == 0) { r.right = controller; r.rightBone = bone.transform; r.rightCatcher = catcher; r.rightCatch = catchPosition; }
				else { r.left = controller; r.leftBone = bone.transform; r.leftCatcher = catcher; r.leftCatch = catchPosition; }
			}
			if (props == null) return r;
			var manager = Object(props, r.root);
			// The prefix matches the names made below: with name Juggler01 and props Balls it is
			// Juggler01/Balls/, and the props are the objects 1 up to MAX_BALLS under that path.
			r.props = Add<JUGJugglerBallsManager>(manager, m => m.ballsPrefix = name + "/" + props + "/");
			var catchPoints = Object("CatchPoints", r.root).transform;
			// Prop n and catch point n are made together, and the prop's catch position is that
			// point.
			for (int n = 1; n <= JUGJugglerBallsManager.MAX_BALLS; n++)
			{
				var prop = Object(n.ToString(), manager.transform, new Vector3(0f, 1f, 0.3f));
				var catchPoint = Object(n.ToString(), catchPoints).transform;
				if (props == "Clubs")
				{
					Add<JUGJugglerClub>(prop, c => c.catchPosition = catchPoint);
					var model = Object("Model", prop.transform);
					Add<JUGJugglerClubModel>(prop, m => { m.clubPosition = model.transform; m.itemIds = clubIds; m.itemPrefabs = clubModels; });
				}
				else
				{
					Add<JUGJugglerBall>(prop, b => b.catchPosition = catchPoint);
					Add<JUGJugglerBallModel>(prop, m => { m.itemIds = ballIds; m.itemPrefabs = ballModels; });
				}
				// Props start kinematic, so physics leaves them in place until code changes that.
				prop.GetComponent<Rigidbody>().isKinematic = true;
			}
			return r;
		}
		var j1 = Juggler<JUGJuggler01>("Juggler01", "character_balls", "Balls");
		var j2 = Juggler<JUGJuggler02>("Juggler02", "character_clubs", "Clubs");
		// No props name, so j3.props stays null.
		var j3 = Juggler<JUGJuggler03>("Juggler03", "character_fire", null);
		// Each change-to cutscene's timeline brings its juggler on stage and takes the other two off.
		var rigs = new[] { j1, j2, j3 };
		for (int j = 0; j < 3; j++)
		{
			// The change-to cutscene is read by its int value from the per-kind array built above.
			var change = cinematics.jugglers[j].cutscenes[(int)Kind.CHANGE_TO_JUGGLER_CUTSCENE];
			change.show = new[] { rigs[j].root.gameObject };
			change.hide = rigs.Where(r => r != rigs[j]).Select(r => r.root.gameObject).ToArray();
		}
		// The wind board gets both prop managers; the fire juggler has none to give.
		wind.ballsManager = j1.props;
		wind.clubsManager = j2.props;

		// What each juggler wears, from its clothes category of the store: a Shirt, Trousers and Skin renderer with a
		// material per item of that kind (named as the item), and a part per other item (accessory, shoes), shown while equipped.
		var store = JsonConvert.DeserializeObject<CKStoreCategoriesInfo>(Resources.Load<TextAsset>("StoreCategories").text).categories;
		// Recursive: a category with subcategories yields every item id of its child categories,
		// looked up by name, while a leaf category's children are the item ids themselves.
		string[] Goods(string category) { var c = store.Find(k => k.name == category); return c.subcategories ? c.children.SelectMany(Goods).ToArray() : c.children; }
		foreach (var (r, clothes) in new[] { (j1, "_CLOTHES_BALLS"), (j2, "_CLOTHES_CLUBS"), (j3, "_CLOTHES_FIRE") })
		{
			var goods = Goods(clothes);
			foreach (var kind in new[] { "Shirt", "Trousers", "Skin" })
				Add<CKMaterialFromStore>(Part(kind, r.root, "default"), m =>
				{
					m.defaultMaterial = new Material("default");
					// For Shirt only ids containing _shirt_ count; each becomes a material named
					// as the id and paired with it.
					m.materials = goods.Where(id => id.Contains("_" + kind.ToLower() + "_")).Select(id => new CKMaterialFromStore.MaterialItemIDPair { material = new Material(id), itemId = id }).ToArray();
				});
			// Every good of none of the three kinds becomes its own part, named and given a
			// material after its id.
			foreach (var id in goods.Where(id => !new[] { "_shirt_", "_trousers_", "_skin_" }.Any(id.Contains)))
				Add<CKEnableFromStore>(Part(id, r.root, id), e => e.itemId = id);
		}

		// The launchers rise from below the screen to 960 140 and throw to the juggler's hands.
		var hide = Point("LauncherHide", null, At(960f, -120f, 4f)).transform;
		var show = Point("LauncherShow", null, At(960f, 140f, 4f)).transform;
		GameObject Launcher(string name)
		{
			var go = Point(name, null, hide.position);
			// At half scale the 1.5 box spans 0.75 in the world.
			go.transform.localScale = Vector3.one * 0.5f;
			Add<SimplePanGesture>(go);
			Add<MeshFilter>(go);
			Add<MeshRenderer>(go);
			Add<Rigidbody>(go, b => b.isKinematic = true);
			Box(go, Vector3.one * 1.5f);
			return go;
		}
		JUGCameraBallLauncher BallLauncher(string name, Rig to, Animator arrow)
		{
			var go = Launcher(name);
			Add<ParticleSystem>(go);
			// Both ball launchers draw from the balls juggler's manager; the Rig passed in decides
			// only where they throw and whom they notify.
			return Add<JUGCameraBallLauncher>(go, l =>
			{
				l.hidePosition = hide; l.showPosition = show; l.throwTo = to.throwTo; l.maxRandomTorque = 30f;
				l.ballsManager = j1.props; l.helpArrow = arrow; l.throwParticles = Particles("ThrowParticles", go.transform);
				l.notifyTo = to.root; l.notifyMessage = "RequestPerformNextTrick";
			});
		}
		var ballLauncher = BallLauncher("BallLauncher", j1, Hidden(Object("BallLauncherArrow", canvas)));
		var coopLauncher = BallLauncher("CoopBallLauncher", j2, Hidden(Object("CoopLauncherArrow", canvas)));
		// The coop launcher keeps the main one's setup but turns autoHide and notifyAndHide off
		// and sends BallLaunched to the clubs juggler instead of RequestPerformNextTrick.
		coopLauncher.autoHide = false;
		coopLauncher.notifyAndHide = false;
		coopLauncher.notifyMessage = "BallLaunched";
		var clubGo = Launcher("ClubLauncher");
		var clubLauncher = Add<JUGCameraClubLauncher>(clubGo, l =>
		{
			l.hidePosition = hide; l.showPosition = show; l.throwTo = j2.throwTo;
			l.ballsManager = j2.props; l.helpArrow = Hidden(Object("ClubLauncherArrow", canvas));
			l.throwParticles = Particles("ThrowParticles", clubGo.transform);
			l.helpParticles = new[] { Particles("Help1", clubGo.transform), Particles("Help2", clubGo.transform) };
			l.notifyTo = j2.root; l.notifyMessage = "RequestPerformNextTrick";
		});

		// The jugglers' fields and their animation-state behaviours, on the juggler's object with its Animator (which the
		// clips' animation events reach), each with its state.
		var one = (JUGJuggler01)j1.juggler;
		one.ballLauncher = ballLauncher;
		one.rightHandParticles = Particles("Particles", j1.rightBone);
		one.leftHandParticles = Particles("Particles", j1.leftBone);
		one.lookAtGirl = girl;
		one.headTarget = j1.headTarget;
		((JUGJuggler02)j2.juggler).clubLauncher = clubLauncher;

		// Adds a state behaviour to the juggler's root, where its Animator is, bound to a state
		// name and the juggler's IK controller; set runs after those two, and a given tag is
		// recorded in the animator's stateTags under that state.
		T State<T>(Rig r, string state, Action<T> set = null, string tag = null) where T : JUGJugglerAnimBase
		{
			if (tag != null) r.animator.stateTags[state] = tag;
			return Add<T>(r.root.gameObject, s => { s.mecanimState = state; s.bodyIKController = r.ik; if (set != null) set(s); });
		}
		void Hands(Rig r, JUGJugglerHandsAnimBase s) { s.rightHandController = r.right; s.leftHandController = r.left; }
		// Balls and Clubs add each hand's catcher, catch position and launcher on top of Hands.
		void Balls(JUGJuggler01HandsAnimBase s)
		{
			Hands(j1, s);
			s.rightHandCatcher = j1.rightCatcher; s.leftHandCatcher = j1.leftCatcher;
			s.rightHandCatchPosition = j1.rightCatch; s.leftHandCatchPosition = j1.leftCatch;
			s.ballLauncher = ballLauncher;
		}
		void Clubs(JUGJuggler02HandsAnimBase s)
		{
			Hands(j2, s);
			s.rightHandCatcher = j2.rightCatcher; s.leftHandCatcher = j2.leftCatcher;
			s.rightHandCatchPosition = j2.rightCatch; s.leftHandCatchPosition = j2.leftCatch;
			s.clubLauncher = clubLauncher;
		}
		var dances = new[] { "dance1", "dance2" };
		// Tag shared by the juggling states of one to five props and the final trick; the
		// zero-prop state is left untagged.
		const string J = "Juggling";

		State<JUGJuggler01Juggling0Balls>(j1, "Juggling0Balls", s => { s.ballsManager = j1.props; s.ballLauncher = ballLauncher; s.targetPosition = stage; });
		State<JUGJuggler01Juggling1Balls>(j1, "Juggling1Balls", Balls, J);
		State<JUGJuggler01Juggling2Balls>(j1, "Juggling2Balls", Balls, J);
		// Flight times as the scene tunes them: a prop must land after the catching hand's throw of that beat has left it
		// and before its next throw. With the code's defaults (three: 0.5 s, the left hand reading its next throw time
		// before the right sets it; four: left 0.4 s, landing as the right hand throws; the final tricks' long throws, balls
		// and clubs: 0.5 s, landing as the 3 s dance starts) props wait at the catchers.
		State<JUGJuggler01Juggling3Balls>(j1, "Juggling3Balls", s => { Balls(s); s.airTime = 0.75f; }, J);
		State<JUGJuggler01Juggling4Balls>(j1, "Juggling4Balls", s => { Balls(s); s.leftAireTime = 0.6f; }, J);
		State<JUGJuggler01Juggling5Balls>(j1, "Juggling5Balls", s => { Balls(s); s.tapArrow = tapArrow; }, J);
		State<JUGJuggler01JugglingTrickFinal>(j1, "JugglingTrickFinal", s =>
		{
			// Here the catch position fields take the catchers themselves, not the separate
			// catch-position objects the other states get.
			Hands(j1, s); s.rightHandCatchPosition = j1.rightCatcher; s.leftHandCatchPosition = j1.leftCatcher;
			s.danceTriggers = dances; s.musicManager = j1.music; s.tapArrow = tapArrow; s.longAirTime = 4.5f;
		}, J);
		State<JUGJuggler01LetFallBalls>(j1, "LetFallBalls", s => { s.ballsManager = j1.props; s.ballLauncher = ballLauncher; s.rightCatcher = j1.rightCatcher; s.leftCatcher = j1.leftCatcher; });
		State<JUGJuggler01ThrowingBalls>(j1, "ThrowingBalls", s => { s.ballsManager = j1.props; s.rightHandBone = j1.rightBone; s.leftHandBone = j1.leftBone; s.explosionPrefab = explosion; });
		State<JUGJuggler01ThrowingFireworks>(j1, "ThrowingFireworks", s =>
		{
			s.ballsManager = j1.props; s.rightHandBone = j1.rightBone; s.leftHandBone = j1.leftBone; s.explosionPrefab = explosion;
			// One explode time per firework target: 1.5, 2 and 2.5 s.
			s.targets = fireworks; s.targetsExplodeTimer = new[] { 1.5f, 2f, 2.5f };
		});
		State<JUGJuggler01HitCamera>(j1, "HitCamera", s => { s.ballsManager = j1.props; s.rightHandBone = j1.rightBone; s.leftHandBone = j1.leftBone; s.breakGlassImage = glass; });
		State<JUGJuggler01BoredInteraction>(j1, "Bored", s =>
		{
			s.ballsManager = j1.props; s.ballLauncher = ballLauncher; s.rightCatcher = j1.rightCatcher; s.leftCatcher = j1.leftCatcher;
			s.heartParticle = Particles("Hearts", j1.root); s.windBoard = board.transform;
		});

		// The clubs juggler's controller keeps the balls controller's state names (JUGJuggler02Juggling5Clubs asks for Juggling4Balls).
		State<JUGJuggler02Juggling0Clubs>(j2, "Juggling0Balls", s => { s.clubsManager = j2.props; s.clubLauncher = clubLauncher; s.targetPosition = stage; });
		State<JUGJuggler02Juggling1Clubs>(j2, "Juggling1Balls", Clubs, J);
		State<JUGJuggler02Juggling2Clubs>(j2, "Juggling2Balls", Clubs, J);
		State<JUGJuggler02Juggling3Clubs>(j2, "Juggling3Balls", s => { Clubs(s); s.airTime = 0.75f; }, J);
		State<JUGJuggler02Juggling4Clubs>(j2, "Juggling4Balls", s => { Clubs(s); s.leftAireTime = 0.6f; }, J);
		State<JUGJuggler02Juggling5Clubs>(j2, "Juggling5Balls", Clubs, J);
		State<JUGJuggler02JugglingTrickFinal>(j2, "JugglingTrickFinal", s =>
		{
			Hands(j2, s); s.rightHandCatchPosition = j2.rightCatcher; s.leftHandCatchPosition = j2.leftCatcher;
			s.danceTriggers = dances; s.musicManager = j2.music; s.longAirTime = 4.5f;
		}, J);
		State<JUGJuggler02LetFallBalls>(j2, "LetFallBalls", s => { s.clubsManager = j2.props; s.clubLauncher = clubLauncher; s.rightCatcher = j2.rightCatcher; s.leftCatcher = j2.leftCatcher; });
		State<JUGJuggler02ThrowingClubs>(j2, "ThrowingClubs", s => { s.clubsManager = j2.props; s.rightHandBone = j2.rightBone; s.leftHandBone = j2.leftBone; s.explosionPrefab = explosion; });
		State<JUGJuggler02ThrowingFireworks>(j2, "ThrowingFireworks", s =>
		{
			s.ballsManager = j2.props; s.rightHandBone = j2.rightBone; s.leftHandBone = j2.leftBone; s.explosionPrefab = explosion;
			s.fireworkPrefab = firework; s.targets = fireworks;
			// Destroy times, 1 s each, pair with the same three targets.
			s.targetsExplodeTimer = new[] { 1.5f, 2f, 2.5f }; s.targetsDestroyTimer = new[] { 1f, 1f, 1f };
		});
		State<JUGJuggler02ThrowClubToCar>(j2, "ThrowClubToCar", s => { s.clubsManager = j2.props; s.rightHandBone = j2.rightBone; s.leftHandBone = j2.leftBone; s.explosionPrefab = explosion; });
		State<JUGJuggler02HitBallsReady>(j2, "HitBallsReady", s =>
		{
			// The bat is an inactive child of the right hand bone; this state uses the coop
			// launcher, and its end cutscene is made here outside the cinematics lists.
			s.ballLauncher = coopLauncher; s.club = Inactive(Object("Bat", j2.rightBone)).transform; s.hitTarget = hitPoint;
			s.ballVelocity = 20f; s.breakGlassImage = glass; s.endCutscene = Cut("Juggler02CoopEnd"); s.musicManager = j2.music;
		});
		State<JUGJuggler02BoredInteraction>(j2, "Bored", s =>
		{
			s.clubsManager = j2.props; s.clubLauncher = clubLauncher; s.rightCatcher = j2.rightCatcher; s.leftCatcher = j2.leftCatcher;
			s.meditateParticle = Particles("Meditate", j2.root); s.windBoard = board.transform;
		});

		// The fire juggler breathes fire where his head aims: the flame hangs from the head target.
		var fire = Add<JUGJuggler03Fire>(Object("Fire", j3.root), f =>
		{
			f.firePosition = Object("FirePosition", j3.headTarget).transform;
			// One default flame prefab and one per fire id, each paired with its id and made by
			// Flame.
			f.defaultParticlePrefab = Flame("Flame");
			f.particlesPrefabs = fireIds.Select(id => new JUGJuggler03Fire.ParticleItemIDPair { particlePrefab = Flame("Flame_" + id), itemId = id }).ToArray();
		});
		var fireProps = Object("Props", j3.root, new Vector3(0f, 1.5f, 0.3f)).transform;
		for (int i = 1; i <= 3; i++)
		{
			// Three fire balls at local x -0.3, 0 and 0.3 ((i - 2) × 0.3) under the props object
			// that FireBalls gets as fireTo.
			var ball = Object("FireBall" + i, fireProps, new Vector3((i - 2) * 0.3f, 0f, 0f));
			Add<ParticleSystem>(ball);
			Add<TrailRenderer>(ball);
			Add<JUGJuggler03FireBallsTarget>(ball, t =>
			{
				t.defaultMaterial = new Material("Fire");
				t.materials = fireIds.Select(id => new JUGJuggler03FireBallsTarget.MaterialItemIDPair { material = new Material(id), itemId = id }).ToArray();
			});
		}
		State<JUGJuggler03WaitForFire>(j3, "WaitForFire", s => s.targetPosition = stage);
		State<JUGJuggler03FireUser>(j3, "FireUser", s => { s.headTarget = j3.headTarget; s.fireOrigin = fire.firePosition; });
		// The three fire result states share the tag fireResult.
		State<JUGJuggler03FireBalls>(j3, "FireBalls", s => { s.headTarget = j3.headTarget; s.fireTo = fireProps; s.musicManager = j3.music; }, "fireResult");
		State<JUGJuggler03HitCamera>(j3, "FireHitCamera", s => { s.headTarget = j3.headTarget; s.fireTo = hitPoint; s.breakGlassImage = glass; }, "fireResult");
		State<JUGJuggler03UnderAttack>(j3, "FireUnderAttack", null, "fireResult");
		State<JUGJuggler03BoredInteraction>(j3, "Bored", s => { s.bubblesParticle = Particles("Bubbles", j3.root); s.windBoard = board.transform; });

		foreach (var r in new[] { j1, j2, j3 })
		{
			// Each juggler's success cutscene takes its root name, giving for example
			// Juggler02CoopSuccess.
			State<JUGJugglerCallForCoopAction>(r, "CallForCoop", s => s.successCutscene = Cut(r.root.name + "CoopSuccess"));
			State<JUGJugglerAllGetMoney>(r, "GetMoney", s => { Hands(r, s); s.coinsParticle = Particles("Coins", r.root); });
		}

		// Added last, so every juggler, the panel, the alerts and the cinematics it points to
		// already exist.
		Add<JUGGameManager>(gameManager, m =>
		{
			m.jugglers = new[] { j1.juggler, j2.juggler, j3.juggler };
			m.changeJugglerButton = changePanel;
			m.buyJugglerAlert = buyAlert;
			m.cinematics = cinematics;
			m.quitGameAlert = quitAlert.transform;
		});
	}
}

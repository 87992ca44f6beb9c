// Builds the Game scene in code, as Unity loads it from its scene file: the objects that the scripts
// look for, joined by name, tag and inspector field, with the values the scripts expect. Art is blank.
using UnityEngine;

public static class GameScene {

	public const float RoadLength = 3000;
	// The screens sit far above the road, so that their boxes meet nothing there.
	static readonly Vector3 screens = new Vector3(0, 10000, 0);

	/// <summary>
	/// Creates a named object under parent (null puts it at the scene root), with position taken
	/// relative to that parent, so children follow their parent as it moves.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 position, string tag = "Untagged") {
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.parent = parent;
		made.transform.localPosition = position;
		return made;
	}

	/// <summary>
	/// Gives target a box collider x wide, y high and z deep, centred on the object; the scene's
	/// trigger check compares these boxes, so only objects given one can meet others.
	/// </summary>
	static void Box(GameObject target, float x, float y, float z) {
		target.AddComponent<Collider>().size = new Vector3(x, y, z);
	}

	/// <summary>
	/// A blank text object at its parent's position; the scripts only read and write its text.
	/// </summary>
	static TextMesh Text(string name, Transform parent) {
		return Make(name, parent, Vector3.zero).AddComponent<TextMesh>();
	}

	/// <summary>
	/// Runs when the Game level loads, building the whole scene before any script wakes, so every
	/// inspector field below is set by the time Awake and Start run; tilt only decides whether the
	/// tilt steering script runs.
	/// </summary>
	public static void Build(bool tilt) {
		// The horse: "Car" runs forward, its child "Armature" changes lane and jumps.
		GameObject car = Make("Car", null, Vector3.zero, "player");
		// A child of Car, so it stays 60 above and 150 behind the horse as Car moves; the
		// MainCamera tag is what Camera.mainCamera looks for.
		GameObject camera = Make("Main Camera", car.transform, new Vector3(0, 60, -150), "MainCamera");
		camera.AddComponent<Camera>();
		GameObject armature = Make("Armature", car.transform, Vector3.zero);
		Box(armature, 40, 20, 60);
		// A child of Car with no box, so it trails the horse by 500 along the road; obstacles,
		// star groups, riders and the speed-up all get it.
		Transform destroyer = Make("Destroyer", car.transform, new Vector3(0, 0, -500)).transform;
		// The shadow sits one unit below Car and follows the armature, which is the part that
		// changes lane and jumps.
		Make("Shadow", car.transform, new Vector3(0, -1, 0)).AddComponent<ShadowController>().followTarget = armature.transform;

		CarController1 cc = car.AddComponent<CarController1>();
		cc.maxSpeed = 60;
		cc.carTransform = car.transform;
		cc.armature = armature.transform;
		cc.gallop = car.AddComponent<AudioSource>();
		cc.hit = car.AddComponent<AudioSource>();
		// The tap-to-start screen is parked with the other screens, far from the road.
		cc.TapToStart = Make("TapToStart", null, screens);
		InputController input = car.AddComponent<InputController>();
		input.carController = cc;
		input.renderCam = camera.GetComponent<Camera>();
		cc.myScore = car.AddComponent<Score>();

		// These scripts sit on Armature, which carries the horse's box, so the trigger messages
		// for the horse reach them; CarController1 and CarCollider1 each hold the other.
		CarCollider1 carColl = armature.AddComponent<CarCollider1>();
		cc.carColl = carColl;
		carColl.cc = cc;
		carColl.canBeHit = true;
		carColl.smoke = armature.AddComponent<ParticleSystem>();
		carColl.carCam = camera;
		StarCollect1 starCollect = armature.AddComponent<StarCollect1>();
		starCollect.multiplierGUI = Text("Multiplier", null);
		starCollect.multiplierGUI.text = "x 1";
		starCollect.starBurst = armature.AddComponent<ParticleEmitter>();
		Accelerometer1 accel = armature.AddComponent<Accelerometer1>();
		accel.cc = cc;
		accel.carColl = carColl;
		accel.speed = 6;
		// Disabled unless the program was started with tilt, so its frame methods are skipped.
		accel.enabled = tilt;
		// Starts hidden; the speed-up script gets it.
		GameObject horseShoe = Make("HorseShoe", armature.transform, Vector3.zero);
		horseShoe.SetActive(false);

		// The endless road: the trigger moves the segment behind to the end of the one ahead.
		Transform road1 = Segment("Road1", 0), road2 = Segment("Road2", -RoadLength);
		// The horse meets this trigger when the armature's box overlaps it: half-depths 30 and 10
		// give a reach of 40, so while Car's z lies between 460 and 540.
		GameObject mapTrigger = Make("MapTrigger", null, new Vector3(0, 0, 500));
		Box(mapTrigger, 300, 100, 20);
		MapControl1 map = mapTrigger.AddComponent<MapControl1>();
		map.current = road1;
		map.next = road2;
		map.cc = cc;
		map.accel = accel;

		// Obstacles ride on the road segments and take a lane at Start.
		string[] obstacleNames = { "Barrels", "Fence", "Log", "Rocks" };
		for (int i = 0; i < obstacleNames.Length; i++) {
			// Even-numbered obstacles go on Road1 and odd ones on Road2, two to a segment, 1200
			// and 2400 along it; Barrels is at z 1200, Fence at -3000 + 1200 = -1800, Log at 2400
			// and Rocks at -600.
			GameObject obstacle = Make(obstacleNames[i], i % 2 == 0 ? road1 : road2, new Vector3(0, 0, 1200 + 1200 * (i / 2)));
			Box(obstacle, 40, 20, 40);
			Obstacle script = obstacle.AddComponent<Obstacle>();
			script.cc = cc;
			script.destroyer = destroyer;
		}

		// Star groups: the stars lie before the group's own trigger, inside its cone.
		for (int i = 0; i < 3; i++) {
			// Groups stand at z 2000, 5000 and 8000.
			GameObject group = Make("Stars" + (i + 1), null, new Vector3(0, 0, 2000 + 3000 * i));
			Box(group, 300, 100, 20);
			starsControl1 sc = group.AddComponent<starsControl1>();
			sc.destroyer = destroyer;
			sc.starsRenderer = new Renderer[5];
			for (int s = 0; s < 5; s++) {
				// The five stars lie at -400, -320, -240, -160 and -80 from their group, so the
				// first group's stars are at z 1600 to 1920.
				GameObject star = Make("star", group.transform, new Vector3(0, 1.084143f, -400 + 80 * s), "star");
				sc.starsRenderer[s] = star.AddComponent<Renderer>();
				Box(star, 30, 30, 30);
				star.AddComponent<StarRotationRandomizer>();
			}
			// The cone spans local z -500 to 0, covering all five stars (the last reaching -65)
			// and the group's own trigger at 0.
			GameObject cone = Make("Cone", group.transform, new Vector3(0, 0, -250), "starCone");
			Box(cone, 60, 100, 500);
			cone.AddComponent<ObsacleDetector>().sc = sc;
		}

		// AI riders ahead on the lanes.
		string[] riderNames = { "Enemy1", "enemy", "enemy" };
		for (int i = 0; i < riderNames.Length; i++) {
			// Riders take x -80, 0 and 80, one to a lane, 10 above the road, at z 3000, 5000 and
			// 7000; all share the enemy tag, though only the first is named Enemy1.
			GameObject rider = Make(riderNames[i], null, new Vector3(-80 + 80 * i, 10, 3000 + 2000 * i), "enemy");
			rider.AddComponent<Renderer>();
			Box(rider, 40, 40, 60);
			AIController ai = rider.AddComponent<AIController>();
			ai.destroyer = destroyer;
			ai.mats = new[] { new Material(), new Material() };
			ai.clampLimit = 80;
		}

		GameObject speedUp = Make("SpeedUp", null, Vector3.zero);
		Box(speedUp, 40, 40, 40);
		SpeedUp1 boost = speedUp.AddComponent<SpeedUp1>();
		boost.cc = cc;
		boost.destroyer = destroyer;
		boost.sound = speedUp.AddComponent<AudioSource>();
		boost.horseShoe = horseShoe;

		// The screens.
		GameObject hud = Make("HUD", null, screens);
		ScreenController screen = hud.AddComponent<ScreenController>();
		screen.scoreText = Text("ScoreText", hud.transform);
		screen.pauseScreen = Make("PauseScreen", hud.transform, Vector3.zero);
		screen.gameOverScreen = Make("GameOverScreen", hud.transform, Vector3.zero);
		// GameOver sits on the game-over screen, which is still active in the first frame, so its
		// Awake sets GameOver.instance before ScreenController.Start hides the screen.
		GameOver gameOver = screen.gameOverScreen.AddComponent<GameOver>();
		gameOver.best = Text("Best", screen.gameOverScreen.transform);
		gameOver.score = Text("Score", screen.gameOverScreen.transform);
		Progress progress = hud.AddComponent<Progress>();
		progress.bar = Make("StarBar", hud.transform, Vector3.zero).transform;
		// Progress.Start takes this height of 2 as the full bar, then shrinks the bar to zero.
		progress.bar.localScale = new Vector3(1, 2, 1);

		Results1 results = Make("Results", null, screens).AddComponent<Results1>();
		results.myScore = cc.myScore;
		results.sc = starCollect;
		results.fadingTap = Make("TapToContinue", results.transform, Vector3.zero);
		results.fadingTap.AddComponent<Animation>();
		// Set last, once the results screen exists, so the collider can hand over to it.
		carColl.result = results;

		GameObject fade = Make("Fade", null, screens);
		// Hidden at first; FadeToBlack.Show turns the renderer on.
		fade.AddComponent<Renderer>().enabled = false;
		fade.AddComponent<FadeToBlack>();
		GameObject pauseButton = Make("PauseButton", null, screens);
		pauseButton.AddComponent<PauseControl>();
		Box(pauseButton, 10, 10, 10);
		Make("Drag", null, screens).AddComponent<Drag>();
	}

	/// <summary>
	/// A segment runs from its start marker at z to its end marker RoadLength ahead, so Road2's end
	/// at 0 meets Road1's start and Road1 spans 0 to 3000.
	/// </summary>
	static Transform Segment(string name, float z) {
		Transform segment = Make(name, null, new Vector3(0, 0, z)).transform;
		Make("start", segment, Vector3.zero);
		Make("end", segment, new Vector3(0, 0, RoadLength));
		return segment;
	}
}

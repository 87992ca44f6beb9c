// Each test loads the example's Game scene, plays it through the engine stand-in's frames and input
// as a player would, and checks what the game's own scripts computed.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share cc and horse, which Load sets. xUnit builds a new instance for each test. The
/// assembly attribute runs tests one at a time because Load and the tests write static state such
/// as PlayerLoop.scenes, GameCenter.instance, Input.acceleration and Time.timeScale.
/// </summary>
public class GameTests {

	/// <summary>
	/// The controller on the object named Car. Each Load replaces it, so after a second Load it
	/// refers to the new scene's car.
	/// </summary>
	CarController1 cc;
	/// <summary>
	/// The car's armature. Lanes, heights and distances are all measured on it.
	/// </summary>
	Transform horse;

	/// <summary>
	/// Resets shared state before each load. Prefs go to a fresh temp file unless a path is passed,
	/// so a saved best survives only when the same path is given again. GameCenter is new, so
	/// submittedScore starts empty. Tilt starts at zero.
	/// </summary>
	void Load(bool tilt = false, string prefs = null) {
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		GameCenter.instance = new GameCenter();
		Input.acceleration = Vector3.zero;
		// A fixed seed makes every random draw repeat from run to run, including the shake offsets
		// in iTween.
		UnityEngine.Random.seed = 7;
		// The lambda rebuilds the scene on every load of "Game", including the restart in the
		// pause test. The tilt flag picks the tilt-steering start.
		PlayerLoop.scenes["Game"] = () => GameScene.Build(tilt);
		Application.LoadLevel("Game");
		PlayerLoop.Frame();
		cc = GameObject.Find("Car").GetComponent<CarController1>();
		horse = cc.armature;
	}

	/// <summary>
	/// Lets the tests read as seconds of game time rather than frame counts.
	/// </summary>
	static void Wait(float seconds) { PlayerLoop.Run(seconds); }

	// Puts a thing in the horse's lane, distance ahead of it, at the thing's own height.
	void Ahead(GameObject thing, float distance) {
		// Takes x and z from the horse and keeps the thing's own y. For example, a horse at (0, 0,
		// 900) with distance 150 puts the thing at (0, y, 1050).
		thing.transform.position = new Vector3(horse.position.x, thing.transform.position.y, horse.position.z + distance);
	}

	/// <summary>
	/// Only the rider named Enemy1. The rider test finds the others by the "enemy" tag.
	/// </summary>
	GameObject Rider() { return GameObject.Find("Enemy1"); }

	/// <summary>
	/// The order is fixed with Barrels first, and the lane test takes obstacles[0] as the barrels.
	/// </summary>
	static Obstacle[] Obstacles() {
		return new[] { "Barrels", "Fence", "Log", "Rocks" }.Select(name => GameObject.Find(name).GetComponent<Obstacle>()).ToArray();
	}

	/// <summary>
	/// With no input, the run starts and reaches its speed cap within 2 s. Calling StartGame again
	/// after StopGallop must leave the gallop silent.
	/// </summary>
	[Fact]
	public void RunStartsByItselfAndClimbsToTheCap() {
		Load();
		Wait(2);
		Assert.True(cc.started);
		Assert.Equal(cc.maxSpeed, cc.currSpeed);
		Assert.True(horse.position.z > 500);
		cc.StopGallop();
		GameObject.Find("Car").GetComponent<InputController>().StartGame();
		Assert.False(cc.gallop.isPlaying);
	}

	[Fact]
	public void DragChangesLaneAndOffRoadPlaysHitAndShakesCamera() {
		Load();
		Wait(2);
		Program.Swipe("left");
		Wait(1.5f);
		// The lanes sit at -80, 0 and 80, so one swipe left from the centre lands on -80.
		Assert.Equal(-80, horse.localPosition.x, 0);
		Program.Swipe("right");
		Program.Swipe("right");
		Wait(1.5f);
		Assert.Equal(80, horse.localPosition.x, 0);
		Assert.False(cc.hit.isPlaying);
		// A third swipe right from the right lane goes off the road. The horse stays at 80, the
		// hit sound plays, and the camera shakes and is level again after 1 s.
		Program.Swipe("right");
		Assert.True(cc.hit.isPlaying);
		Assert.NotEqual(Vector3.zero, Camera.mainCamera.transform.eulerAngles);
		Wait(1);
		Assert.Equal(80, horse.localPosition.x, 0);
		Assert.Equal(Vector3.zero, Camera.mainCamera.transform.eulerAngles);
	}

	[Fact]
	public void DragUpJumpsOverAnObstacleRefusingTurnsAndJumpsUntilLanded() {
		Load();
		Wait(2);
		Transform barrels = GameObject.Find("Barrels").transform;
		Ahead(barrels.gameObject, 150);
		// The jump mutes the gallop. The loop stops 50 short of the barrels, where the horse must
		// already be higher than 20.
		Program.Swipe("up");
		Assert.True(cc.gallop.mute);
		while (horse.position.z < barrels.position.z - 50) PlayerLoop.Frame();
		Assert.True(horse.position.y > 20, "the horse's box meets the obstacle's above its top");
		// A swipe left and a second swipe up made mid-air are both ignored. After landing, y is 0,
		// x is still 0 and the gallop plays again, and only then does a swipe left move the horse.
		Program.Swipe("left");
		Wait(0.3f);
		Program.Swipe("up");
		Wait(0.5f);
		Assert.Equal(0, horse.position.y);
		Assert.False(cc.gallop.mute);
		Assert.Equal(0, horse.position.x, 1);
		Program.Swipe("left");
		Wait(1);
		Assert.True(horse.position.x < -40);
	}

	[Fact]
	public void TiltSteersPastTheThresholdOnlyInTheTiltStart() {
		Load(tilt: true);
		Wait(2);
		// A tilt of 0.1 is under the steering threshold, while 0.5 either way moves the horse past
		// 30 in that direction. The second Load uses the swipe start, where 0.5 does nothing.
		Input.acceleration = new Vector3(0.1f, 0, 0);
		Wait(1);
		Assert.Equal(0, horse.position.x, 1);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Wait(1);
		Assert.True(horse.position.x > 30);
		Input.acceleration = new Vector3(-0.5f, 0, 0);
		Wait(2);
		Assert.True(horse.position.x < -30);
		Load();
		Wait(2);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Wait(1);
		Assert.Equal(0, horse.position.x, 1);
	}

	[Fact]
	public void HudShowsATenthOfTheDistanceUntilGameOver() {
		Load();
		Wait(3);
		TextMesh hud = ScreenController.instance.scoreText;
		// The HUD shows a tenth of z, truncated: at z 1234.5 it shows "123". After the game ends
		// the text stays frozen.
		Assert.Equal(((int)(cc.carTransform.position.z * 0.1f)).ToString(), hud.text);
		Ahead(Rider(), 50);
		Wait(0.1f);
		Assert.True(ScreenController.instance.isGameOver);
		string shown = hud.text;
		Wait(1);
		Assert.Equal(shown, hud.text);
	}

	[Fact]
	public void StarsAreHiddenCountedAndFillTheMultiplier() {
		Load();
		Wait(2);
		StarCollect1 stars = horse.GetComponent<StarCollect1>();
		// The obstacles are hidden so none can stop the horse or shift the stars. The loop waits
		// for the first star, whose renderer must then be hidden.
		foreach (Obstacle obstacle in Obstacles()) obstacle.gameObject.SetActive(false);
		GameObject group = GameObject.Find("Stars1");
		Ahead(group, 500);
		while (stars.totalStars == 0) PlayerLoop.Frame();
		Assert.False(group.GetComponent<starsControl1>().starsRenderer[0].enabled);
		Wait(1);
		// A group holds five stars. Ten stars give "x 2", and the next target becomes 13.
		Assert.Equal(5, stars.totalStars);
		Assert.Equal("x 1", stars.multiplierGUI.text);
		Ahead(group, 500);
		Wait(1.5f);
		Assert.Equal(10, stars.totalStars);
		Assert.Equal("x 2", stars.multiplierGUI.text);
		Assert.Equal(13, stars.starsRequired);
	}

	[Fact]
	public void TouchedGroupGoesAheadAndObstaclesInItsConeMoveTheStars() {
		Load();
		Wait(2);
		GameObject group = GameObject.Find("Stars1");
		starsControl1 sc = group.GetComponent<starsControl1>();
		Ahead(group, 100);
		float touchedAt = group.transform.position.z;
		Wait(0.5f);
		// Once touched, the group jumps 10000 ahead with all of its stars shown again.
		Assert.Equal(touchedAt + 10000, group.transform.position.z, 0);
		Assert.All(sc.starsRenderer, star => Assert.True(star.enabled));
		Transform fence = GameObject.Find("Fence").transform;
		// With the fence on star 0, star 2 is lifted to y 60 and star 4 to y 20.
		fence.position = sc.starsRenderer[0].transform.position;
		PlayerLoop.Frame();
		Assert.Equal(60, sc.starsRenderer[2].transform.localPosition.y);
		Assert.Equal(20, sc.starsRenderer[4].transform.localPosition.y);
		group.transform.position = new Vector3(0, 0, group.transform.position.z);
		Transform barrels = GameObject.Find("Barrels").transform;
		// Barrels in the centre lane at star 2's z push the whole group sideways to a side lane,
		// at x of plus or minus 80.
		barrels.position = new Vector3(0, 0, sc.starsRenderer[2].transform.position.z);
		PlayerLoop.Frame();
		Assert.Equal(80, Mathf.Abs(group.transform.position.x));
		// Left behind the destroyer, the group goes 10000 ahead once, 5 s later.
		float leftAt = horse.position.z - 1000;
		group.transform.position = new Vector3(0, 0, leftAt);
		Wait(5.5f);
		Assert.Equal(leftAt + 10000, group.transform.position.z, 0);
	}

	[Fact]
	public void RidersRunChangeLanesStepAsideFromStarsAndComeBack() {
		Load();
		GameObject rider = Rider();
		// Stars2 and Stars3 are switched off so that only Stars1 can meet the rider. Star 0 is
		// placed on the rider, who steps toward the centre within 0.1 s.
		GameObject.Find("Stars2").SetActive(false);
		GameObject.Find("Stars3").SetActive(false);
		GameObject group = GameObject.Find("Stars1");
		group.transform.position = rider.transform.position - group.GetComponent<starsControl1>().starsRenderer[0].transform.localPosition;
		float startZ = rider.transform.position.z;
		Wait(0.1f);
		Assert.True(rider.transform.position.x > -79, "stepped aside toward the centre");
		Wait(1);
		Assert.True(rider.transform.position.z > startZ + 200);
		// Hits are turned off so the run lasts 12 s. By then some other rider must have moved into
		// the centre or right lane.
		horse.GetComponent<CarCollider1>().canBeHit = false;
		Wait(12);
		Assert.Contains(GameObject.FindGameObjectsWithTag("enemy"), r => r != rider && r.transform.position.x > -40);
		Transform destroyer = GameObject.Find("Destroyer").transform;
		// A rider 10 behind the destroyer is sent 6800 beyond it in one frame.
		rider.transform.position = destroyer.position - new Vector3(0, 0, 10);
		PlayerLoop.Frame();
		Assert.Equal(destroyer.position.z + 6800, rider.transform.position.z, 0);
	}

	[Fact]
	public void ObstaclesKeepToLanesAndAvoidTheExemptLane() {
		float[] lanes = { -80, 0, 80 };
		Load();
		Obstacle[] obstacles = Obstacles();
		Assert.All(obstacles, o => Assert.Contains(o.transform.localPosition.x, lanes));
		Obstacle barrels = obstacles[0];
		Transform destroyer = GameObject.Find("Destroyer").transform;
		// Barrels left at x 33 near the destroyer return to a lane within 0.2 s.
		barrels.transform.position = new Vector3(33, 0, destroyer.position.z - 100);
		Wait(0.2f);
		Assert.Contains(barrels.transform.position.x, lanes);
		// Reposition(n) never puts the barrels in lane n. The 30 calls test each lane ten times.
		for (int i = 0; i < 30; i++) {
			barrels.Reposition(i % 3);
			Assert.NotEqual(lanes[i % 3], barrels.transform.position.x);
		}
	}

	[Fact]
	public void HittingARiderEndsTheRunWithResultsAndASavedBest() {
		string prefs = Path.GetTempFileName();
		Load(prefs: prefs);
		Wait(2);
		Ahead(Rider(), 50);
		Wait(0.1f);
		Assert.True(ScreenController.instance.isGameOver);
		Assert.True(ScreenController.instance.gameOverScreen.activeSelf);
		Assert.True(cc.isHit);
		int score = int.Parse(ScreenController.instance.scoreText.text);
		Assert.Equal("BEST : 0", GameOver.instance.best.text);
		// Swiping up after game over does not mute the gallop.
		Program.Swipe("up");
		Assert.False(cc.gallop.mute);
		Results1 results = GameObject.Find("Results").GetComponent<Results1>();
		// The results count up: the final score is not shown yet at 1.5 s. By 2.1 s it is shown,
		// submitted and ready to tap, and the fade animation is playing.
		Wait(1.5f);
		Assert.False(results.readyToTap);
		Assert.NotEqual(score.ToString(), GameOver.instance.score.text);
		Wait(0.6f);
		Assert.True(results.readyToTap);
		Assert.Equal("fade_Anim", results.fadingTap.animation.clipName);
		Assert.Equal(new Vector3(532, 36, 0), results.transform.localPosition);
		Assert.Equal(score.ToString(), GameOver.instance.score.text);
		Assert.Equal(score, GameCenter.instance.submittedScore);

		// With the same prefs file, the second run shows the first score as the best. The new
		// GameCenter has nothing submitted 0.1 s after that run's game over.
		Load(prefs: prefs);
		Wait(1);
		Ahead(Rider(), 50);
		Wait(0.1f);
		Assert.Equal("BEST : " + score, GameOver.instance.best.text);
		Assert.Equal(0, GameCenter.instance.submittedScore);
		Assert.Equal(score, PlayerPrefs.GetInt("highScore"));
	}

	[Fact]
	public void NoHitWhileCanBeHitIsOff() {
		Load();
		Wait(2);
		horse.GetComponent<CarCollider1>().canBeHit = false;
		Ahead(Rider(), 50);
		Wait(0.5f);
		Assert.False(ScreenController.instance.isGameOver);
	}

	[Fact]
	public void PauseStopsTimeResumeGoesOnRestartAndMenuLoadLevels() {
		Load();
		Wait(2);
		Program.Tap("pause");
		float z = horse.position.z;
		Wait(1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(ScreenController.instance.pauseScreen.activeSelf);
		Assert.Equal(z, horse.position.z);
		Assert.False(GameObject.Find("PauseButton").collider.enabled);
		Program.Tap("resume");
		Wait(1);
		Assert.True(GameObject.Find("PauseButton").collider.enabled);
		Assert.False(ScreenController.instance.pauseScreen.activeSelf);
		Assert.True(horse.position.z > z);
		Ahead(Rider(), 50);
		Wait(0.1f);
		// Pause does nothing after game over: time keeps its scale and no pause screen opens.
		Program.Tap("pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(ScreenController.instance.pauseScreen.activeSelf);
		// Restart reloads Game with a fresh run near the start. Menu then loads Menu, resets
		// timeScale to 1 and leaves no Car.
		Program.Tap("restart");
		Wait(1);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.False(ScreenController.instance.isGameOver);
		Assert.True(GameObject.Find("Car").transform.position.z < 500);
		Program.Tap("pause");
		Program.Tap("menu");
		Wait(1);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("Car"));
	}

	[Fact]
	public void PassingTheRoadTriggerMovesTheSegmentBehindAheadAndRaisesTheCap() {
		Load();
		Transform road1 = GameObject.Find("Road1").transform, road2 = GameObject.Find("Road2").transform;
		// The cap starts at 60 and goes up by 3 each time the horse passes a road trigger, to 63
		// and then 66. Each time, the segment behind moves one RoadLength past the other.
		Assert.Equal(60, cc.maxSpeed);
		Wait(2.5f);
		Assert.Equal(63, cc.maxSpeed);
		Assert.Equal(GameScene.RoadLength, road2.position.z);
		horse.GetComponent<CarCollider1>().canBeHit = false;
		while (horse.position.z < GameScene.RoadLength + 300) PlayerLoop.Frame();
		Wait(0.6f);
		Assert.Equal(66, cc.maxSpeed);
		Assert.Equal(2 * GameScene.RoadLength, road1.position.z);
	}

	[Fact]
	public void SpeedUpLiftsTheCapAndStopsHitsForEightSeconds() {
		Load();
		Wait(2);
		GameObject horseShoe = GameObject.Find("HorseShoe");
		Assert.Null(horseShoe);
		// The pickup, 30 ahead, is taken in one frame. It lifts the cap to the current speed plus
		// 100 and shows the HorseShoe: at speed 60 the cap becomes 160.
		Ahead(GameObject.Find("SpeedUp"), 30);
		PlayerLoop.Frame();
		int speed = cc.currSpeed;
		Assert.Equal(speed + 100, cc.maxSpeed);
		Assert.NotNull(GameObject.Find("HorseShoe"));
		Ahead(Rider(), 50);
		// A rider placed in the lane cannot end the run during the 8 s. Afterwards the cap falls
		// to speed plus 10 (70 in the same example), the HorseShoe goes away and hits count again.
		Wait(7.5f);
		Assert.False(ScreenController.instance.isGameOver);
		Wait(0.6f);
		Assert.Equal(speed + 10, cc.maxSpeed);
		Assert.Null(GameObject.Find("HorseShoe"));
		Assert.True(horse.GetComponent<CarCollider1>().canBeHit);
	}

	[Fact]
	public void ShadowFollowsTheHorsesX() {
		Load();
		Wait(2);
		Program.Swipe("left");
		Wait(0.5f);
		Assert.True(horse.position.x < -40);
		// The shadow's x must match the horse's x exactly after a lane change.
		Assert.Equal(horse.position.x, GameObject.Find("Shadow").transform.position.x);
	}
}

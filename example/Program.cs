// Does the host's part for the game scripts: registers the Game scene's builder, loads it as Unity
// would, runs its frames and feeds the input typed on standard input, one command a line, printing
// after each what the screen shows. Started with the argument "tilt", the horse also steers by tilt.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	const string Commands = "commands: wait SECONDS | swipe left|right|up|down | tilt X | tap pause|resume|restart|menu";

	public static void Main(string[] args) {
		bool tilt = args.Contains("tilt");
		PlayerLoop.scenes["Game"] = () => GameScene.Build(tilt);
		Application.LoadLevel("Game");
		PlayerLoop.Frame();
		Console.WriteLine(Commands);
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string word = words.Length > 1 ? words[1] : "";
			if (words[0] == "wait" && float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
				PlayerLoop.Run(seconds);
			else if (words[0] == "swipe" && new[] { "left", "right", "up", "down" }.Contains(word))
				Swipe(word);
			else if (words[0] == "tilt" && float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
				Input.acceleration = new Vector3(x, 0, 0);
			else if (words[0] == "tap" && new[] { "pause", "resume", "restart", "menu" }.Contains(word))
				Tap(word);
			else {
				Console.WriteLine(Commands);
				continue;
			}
			Console.WriteLine(Status());
		}
	}

	// A press that moves 200 pixels across the screen over five frames, then is released.
	public static void Swipe(string direction) {
		Vector3 step = direction == "left" ? new Vector3(-40, 0, 0) : direction == "right" ? new Vector3(40, 0, 0)
			: direction == "up" ? new Vector3(0, 40, 0) : new Vector3(0, -40, 0);
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Input.pressed = true;
		for (int i = 0; i < 5; i++) {
			Input.mousePosition += step;
			PlayerLoop.Frame();
		}
		Input.pressed = false;
		PlayerLoop.Frame();
	}

	// What the pause button and the pause screen's buttons call.
	public static void Tap(string button) {
		PauseControl pause = GameObject.Find("PauseButton").GetComponent<PauseControl>();
		if (button == "pause") pause.Show();
		else if (button == "resume") pause.Unpause();
		else if (button == "restart") pause.Restart();
		else pause.Menu();
	}

	public static string Status() {
		string shown = "level " + Application.loadedLevelName + " | time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture);
		GameObject car = GameObject.Find("Car");
		if (car == null) return shown;
		CarController1 cc = car.GetComponent<CarController1>();
		Vector3 horse = cc.armature.position;
		shown += string.Format(CultureInfo.InvariantCulture, " | horse x {0:0.0} height {1:0.0} run {2:0} | speed {3}/{4} | score {5}",
			horse.x, horse.y, horse.z, cc.currSpeed, cc.maxSpeed, ScreenController.instance.scoreText.text);
		StarCollect1 stars = cc.armature.GetComponent<StarCollect1>();
		shown += " | stars " + stars.totalStars + " " + stars.multiplierGUI.text;
		GameObject rider = GameObject.FindGameObjectsWithTag("enemy").Where(r => r.transform.position.z > horse.z)
			.OrderBy(r => r.transform.position.z).FirstOrDefault();
		if (rider != null) {
			string[] lanes = { "left", "centre", "right" };
			int lane = Mathf.Clamp((int)Math.Round(rider.transform.position.x / 80) + 1, 0, 2);
			shown += " | rider " + lanes[lane] + " " + (rider.transform.position.z - horse.z).ToString("0", CultureInfo.InvariantCulture) + " ahead";
		}
		shown += " | paused " + (ScreenController.instance.pauseScreen.activeSelf ? "yes" : "no");
		shown += " | game over " + (ScreenController.instance.gameOverScreen.activeSelf ? "yes" : "no");
		if (ScreenController.instance.isGameOver)
			shown += " | result " + GameOver.instance.score.text + " " + GameOver.instance.best.text;
		return shown;
	}
}

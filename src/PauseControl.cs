/*
 * Button handlers for the pause screen. Show freezes time and disables this object's collider
 * unless the game is over, and Unpause restores both. Restart and Menu reset the time scale, hide
 * the banner ad, set FadeToBlack's level to "Game" or "Menu" and show it. Restart also shows an ad
 * first.
 */
using UnityEngine;

public class PauseControl : MonoBehaviour {

	public int numOfGameLaunch;

	void Awake(){
		useGUILayout = false;
	}

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Restart(){

		// The time scale is restored because Show may have set it to 0.
		Time.timeScale = 1;
		ChartBoostAds.instance.ShowChartBoostAds("GameOver");
		androidAdmob.instance.HideAdMob();
		FadeToBlack.instance.level = "Game";

		FadeToBlack.instance.Show();
	
	}

	public void Menu(){
		androidAdmob.instance.HideAdMob();
		Time.timeScale = 1;
		FadeToBlack.instance.level = "Menu";

		FadeToBlack.instance.Show();
	
	}

	public void Unpause(){
		ScreenController.instance.TogglePause(1);
		Time.timeScale = 1;
		gameObject.collider.enabled = true;
	}

	public void Show(){

		if(!ScreenController.instance.isGameOver){
			gameObject.collider.enabled = false;
			ScreenController.instance.TogglePause(0);
			Time.timeScale = 0;
		}
	}
}

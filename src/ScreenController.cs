using UnityEngine;

public class ScreenController : MonoBehaviour {

	public static ScreenController instance;
	public bool isGameOver;
	public TextMesh scoreText;
	public GameObject pauseScreen;
	public GameObject gameOverScreen;

	void Awake(){
		instance = this;
	}

	// The screens stay up until the scene has woken them, so that their scripts get Awake.
	void Start () {
		TogglePause(1);
		ToggleGameOver(1);
	}

	public void SetScore(int score){
		scoreText.text = score.ToString();
	}

	// 0 shows the pause screen and 1 hides it.
	public void TogglePause(int state){
		pauseScreen.SetActive(state == 0);
	}

	// 0 shows the game-over screen and 1 hides it.
	public void ToggleGameOver(int state){
		gameOverScreen.SetActive(state == 0);
	}
}

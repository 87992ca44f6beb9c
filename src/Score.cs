using UnityEngine;

public class Score : MonoBehaviour {

	private Vector3 startPos;
	public int score;
	// Use this for initialization
	void Start () {
		score = 0;
		startPos =transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Straight-line distance from the start × 0.1, truncated, so 12345 units gives 1234.
		score = (int)(Vector3.Distance(transform.position,startPos) * 0.1f);

		// Stops updating the display after game over.
		if(!ScreenController.instance.isGameOver)
			ScreenController.instance.SetScore(score);

	}
}

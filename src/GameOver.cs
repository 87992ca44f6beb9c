/*
 * Exposes the game-over screen's best and score texts through instance after Awake.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public static GameOver instance;
	public TextMesh best;
	public TextMesh score;

	void Awake(){
		instance = this;
	}
}

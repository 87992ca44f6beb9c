using UnityEngine;

public class FadeToBlack : MonoBehaviour {

	public static FadeToBlack instance;
	public string level;
	public float fadeTime = 0.5f;

	void Awake(){
		instance = this;
	}

	// Shows the black overlay, then loads level once it has faded in.
	public void Show(){
		renderer.enabled = true;
		Invoke("LoadLevel", fadeTime);
	}

	void LoadLevel(){
		Application.LoadLevel(level);
	}
}

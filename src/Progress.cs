using UnityEngine;

public class Progress : MonoBehaviour {

	public static Progress instance;
	public Transform bar;
	public bool isGameover;
	private int count;
	private int multiplier = 1;
	private float fullHeight;

	void Awake(){
		instance = this;
	}

	void Start () {
		fullHeight = bar.localScale.y;
		bar.localScale = new Vector3(bar.localScale.x, 0, bar.localScale.z);
	}

	// Counts one star toward required. A full bar empties, raises the multiplier and returns true.
	public bool SetAmount(int required){
		count++;
		if(count >= required){
			count = 0;
			multiplier++;
		}
		bar.localScale = new Vector3(bar.localScale.x, fullHeight*count/required, bar.localScale.z);
		return count == 0;
	}

	public int GetMultiplier(){
		return multiplier;
	}
}

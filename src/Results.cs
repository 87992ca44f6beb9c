/*
 * Builds the end-of-run screen. Show slides this object to a fixed local position, and UpdateGUI
 * hides the listed objects and fills in the stars, distance and multiplier text. Total counts the
 * final score up over two seconds and saves a new high score. CarController calls all three on a
 * hit. Score and StarCollect are read from the object named "Car".
 */
using UnityEngine;
using System.Collections;

public class Results : MonoBehaviour {

	private Score myScore;
	private StarCollect sc;
	private int fadeCounter;
	public TextMesh starsGUI;
	public TextMesh multiplier;
	public TextMesh distanceGUI;
	public TextMesh totalScore;
	public bool readyToTap;
	public Transform[] objectsToHide;
	public GameObject fadingTap;
	
	// Use this for initialization
	void Awake(){
		
		
	}
	
	void Start () {
		myScore = GameObject.Find("Car").GetComponent(typeof(Score)) as Score;
		sc = GameObject.Find("Car").GetComponent(typeof(StarCollect)) as StarCollect;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void UpdateGUI(){

		for(int i=0;i<objectsToHide.Length;++i){
			objectsToHide[i].gameObject.SetActive(false);
		}
		starsGUI.text = sc.totalStars.ToString();
		distanceGUI.text = "Distance : " + myScore.score.ToString();
		multiplier.text = "Multiplier : " + sc.multiplier.ToString();
	}
	
	//Counts the total up and saves the highscore
	public IEnumerator Total(){
		
		// For example, multiplier 3, 40 stars and distance 500 give 3*(40+500) = 1620.
		int total = sc.multiplier * (sc.totalStars + myScore.score);
		Hashtable @params = new Hashtable();
		@params.Add("from", 0);
		@params.Add("to", total);
		// iTween calls updateFromValue by name with each tweened value, which writes it to
		// totalScore.
		@params.Add("onupdate", "updateFromValue");
		@params.Add("time", 2);
		iTween.ValueTo(gameObject,@params);

		//SAVE HIGHSCORE
		if (total > PlayerPrefs.GetInt("highScore"))
			PlayerPrefs.SetInt("highScore",total);
		
		// Once the two-second count-up ends, the tap prompt fades in and readyToTap is set.
		yield return new WaitForSeconds(2);
		fadingTap.animation.CrossFade("fade_Anim",0f);
		readyToTap = true;
		
	}
	
	public void updateFromValue(int newValue){
		totalScore.text = newValue.ToString();
	}
	
	public void Show(){

		Hashtable @params = new Hashtable();
		// The local position is tweened over 0.6 s with an ease-in-out quartic curve.
		@params.Add("position", new Vector3(532,36,0));
		@params.Add("easetype", "easeInOutQuart");
		@params.Add("time", 0.6f);
		@params.Add("islocal", true);


		iTween.MoveTo(gameObject,@params);
	}
}

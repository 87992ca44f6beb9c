using UnityEngine;
using System.Collections;

public class StarCollect : MonoBehaviour {

	public int multiplier;
	public TextMesh multiplierGUI;
	private bool grow;
	private float valToAdd;
	public int stars;
	public int totalStars;
	public TextMesh starsGUI;
	public Transform starsBar;
	public float starsGUIRatio;		//CHANGE SCALE OF THE GUI ON INSPECTOR NOT HERE! WHATEVER HAPPENS
	public int starsRequired;
	public ParticleEmitter starBurst;
	public AudioClip clip;
	// Use this for initialization
	void Start () {
		// The full bar height is read from the bar's own scale at start, overwriting this field.
		starsGUIRatio = starsBar.localScale.y;
		// Height = full × stars / starsRequired, so full 2 with 3 of 10 stars gives 0.6.
		// starsRequired must be positive.
		starsBar.localScale = new Vector3(starsBar.localScale.x, starsGUIRatio*stars/starsRequired,starsBar.localScale.z);

	}
	
	// Update is called once per frame
	void Update () {
		if(grow){
			// Reaching starsRequired empties the bar, resets the count and raises the multiplier by 1.
			// Each later fill needs 3 more stars.
			if(stars >= starsRequired){
				stars = 0;
				valToAdd = 0;
				starsBar.localScale = new Vector3(starsBar.localScale.x,0,starsBar.localScale.z);
				multiplier++;
				starsRequired+=3;
				multiplierGUI.text = "x "+multiplier.ToString();
				starBurst.Emit();
			}
			else{
				// The bar only animates while grow is set, which lasts until 0.6 seconds after the
				// latest star.
				float a = Mathf.Lerp(starsBar.localScale.y, valToAdd, 4*Time.deltaTime);
				starsBar.localScale = new Vector3(starsBar.localScale.x,a,starsBar.localScale.z);
				float b = Mathf.Clamp(starsBar.localScale.y, 0, starsGUIRatio);
				starsBar.localScale = new Vector3(starsBar.localScale.x,b,starsBar.localScale.z);
			}
			
		}
	
	}

	void OnTriggerEnter(Collider coll){

		if( coll.tag == "star"){

			totalStars++;
			stars++;

			StartCoroutine(UpdateGUI());
			// The star is deactivated so one contact counts once.
			coll.gameObject.SetActive(false);
		}
	}


	public IEnumerator UpdateGUI(){
		grow = true;
		int collected = totalStars;
		valToAdd = (starsGUIRatio*stars/starsRequired);
		starsGUI.text = totalStars.ToString();
		yield return new WaitForSeconds(0.6f);
		// A later star keeps the bar growing for its own 0.6 seconds.
		if(collected == totalStars)
			grow = false;
	}


}

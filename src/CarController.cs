/*
 * Moves the player car forward once started is set, adding one unit of speed per physics step up
 * to maxSpeed. Touching an "enemy" while canBeHit marks it hit, stops its animation and emits
 * smoke. It then has Results total the score, slide in and fill its text. After a hit, speed falls
 * by 15 per step toward zero.
 */
using UnityEngine;
using System.Collections;

public class CarController : MonoBehaviour {

	private Score myScore;
	private starsControl sc;
	private Results result;
	public bool canBeHit;
	public bool isHit;
	public bool started;
	public Transform carTransform;
	public int maxSpeed;
	public int currSpeed;
	public ParticleEmitter smoke;
	public GameObject TapToStart;


	public AudioClip[] clips;
	public AudioClip bgm;
	public GameObject tutsHolder;
	// Use this for initialization
	void Awake(){
	}

	void Start () {
		carTransform = transform;
		currSpeed = 0;
		myScore = gameObject.GetComponent(typeof(Score)) as Score;
		sc = GameObject.Find("Coins").GetComponent(typeof(starsControl)) as starsControl;
		result = GameObject.Find("Results").GetComponent(typeof(Results)) as Results;
	}

	void OnTriggerEnter(Collider coll){

		if(coll.tag == "enemy" && canBeHit){

			isHit = true;
			gameObject.animation.enabled = false;
			smoke.Emit();
			StartCoroutine(result.Total());
			result.Show();
			result.UpdateGUI();

		}
		if(gameObject.name == "Car" && coll.tag == "star"){
		
		}


	}

	void Update(){
	}


	public void Animate(){
		gameObject.animation.enabled = true;
	}

	void FixedUpdate() {

		//Moving the car forward
		if(started){
			// Distance per step is deltaTime*10*currSpeed; a 0.02 s step at currSpeed 50 gives 10
			// units.
			float dt = Time.deltaTime*10;
			if(!isHit){
				currSpeed++;
				currSpeed = Mathf.Clamp(currSpeed, 0, maxSpeed);
			}

			else{
				// For example, a speed of 100 drops to 10 after six steps and is clamped to 0 on
				// the seventh.
				currSpeed-=15;
				currSpeed = Mathf.Clamp(currSpeed, 0, maxSpeed);
			}

			carTransform.Translate(Vector3.forward*(dt*currSpeed));

			StartCoroutine(HideGUI());
		}

		
		Debug.DrawRay(transform.position, Vector3.forward * 7500, Color.cyan);
	}

	IEnumerator HideGUI(){

		// TapToStart is hidden 1.5 seconds after the run starts.
		yield return new WaitForSeconds(1.5f);
		TapToStart.SetActive(false);
	}
}

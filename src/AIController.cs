/*
 * Drives a traffic car that, once the player's CarController1 reports started, moves forward along
 * z and drifts toward one of three lane x positions picked by dir. A repeating timer picks a
 * random lane, and touching a "star" shifts it one lane right, wrapping from the last lane to the
 * first. When the car falls behind the destroyer transform, Reposition moves it far ahead.
 */
using UnityEngine;

public class AIController : MonoBehaviour {

	public Transform carTransform;
	public float clampLimit;
	public bool canMove;
	public Transform destroyer;

	public bool canPlaySound;
	public AudioClip[] clips;
	public Material[] mats;
	private float speed;
	private CarController1 cc;
	private int dir;
	/// <summary>
	/// Lane x centres indexed by dir, from 0 to 2.
	/// </summary>
	private float[] pos = new float[]{-80,0,80};

	// Use this for initialization
	void Start () {
		carTransform = transform;
		carTransform.localEulerAngles = new Vector3(270,0,0);
		gameObject.renderer.sharedMaterial = mats[Random.Range(0,mats.Length)];
		cc = GameObject.Find("Car").GetComponent(typeof(CarController1)) as CarController1;
		canMove = (Random.Range(0,2)==0)?true:false;
		speed = 25;
		// ChangeDir starts after 0.2 s and then repeats at a whole-second interval from 5 to 11,
		// picked once here.
		InvokeRepeating("ChangeDir",0.2f,Random.Range(5,12));
	}

	void OnTriggerEnter(Collider coll){

		if(coll.name == "star"){
			int tempDir = dir;

			for(int i=0;i<3;++i){
				if(i == tempDir){
					// The lane changes only while the car is more than 1000 units ahead of the
					// destroyer; for example dir 0 becomes 1 and dir 2 wraps to 0.
					if(!(transform.position.z <= destroyer.position.z+1000)){
						if(i== 0 || i == 1)
							dir++;
						if(i == 2)
							dir = 0;
					}		
				}
			}

			dir = Mathf.Clamp(dir,0,2);
		}
	}

	void FixedUpdate(){

		if(cc.started){

			// Lerp toward z+10 with t = deltaTime*speed; at speed 25 and a 0.02 s step t is 0.5,
			// so the car moves 5 units.
			transform.position = new Vector3(transform.position.x,transform.position.y,Mathf.Lerp(transform.position.z,transform.position.z+10,Time.deltaTime*speed));

			float tx = Mathf.Lerp(carTransform.position.x, pos[dir], Time.deltaTime*2);		
			carTransform.position = new Vector3(tx, carTransform.position.y, carTransform.position.z);
			float x1 = Mathf.Clamp(carTransform.position.x,-clampLimit,clampLimit);
			carTransform.position = new Vector3(x1,carTransform.position.y,carTransform.position.z);

			if(!(transform.position.z >= destroyer.position.z)){
				Reposition();
			}
		}	
	}

	void ChangeDir(){

		if(!(transform.position.z <= destroyer.position.z+900))
			dir = Random.Range(0,3);

		if(Random.Range(0,5) == 0 && canPlaySound && cc.started && !cc.isHit){
		}
	}

	void ChangeSpeed(){
		speed = Random.Range(23,30);

	}

	//When detected vehicle out of range
	public void Reposition(){
		// Respawns 6800 units ahead of the destroyer, in a random lane, at height 10.
		transform.position = new Vector3(pos[Random.Range(0,3)],10,destroyer.position.z+6800);
		canMove = (Random.Range(0,2)==0)?true:false;
		// Only the object named "Enemy1" gets a new random material on respawn.
		if(gameObject.name == "Enemy1")
			gameObject.renderer.sharedMaterial = mats[Random.Range(0,mats.Length)];
	}
}

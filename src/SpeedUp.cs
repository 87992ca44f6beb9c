/*
 * A speed pickup that sits in one of three lanes, placed 25000 to 29999 units ahead at start.
 * Touching the player sets the car's maxSpeed to its current speed plus 60 for 9 seconds, then to
 * that same starting speed plus 5. The pickup also jumps 50000 to 84999 units ahead of the player.
 * A "star" touch shifts it one lane right, wrapping 2 to 0. When it falls behind the destroyer, it
 * returns 40000 to 59999 units ahead.
 */
using UnityEngine;
using System.Collections;

public class SpeedUp : MonoBehaviour {

	private float[] pos = new float[]{-80,0,80};
	public Transform destroyer;
	private int dir;
	public AudioClip clip;
	private CarController cc;
	
	// Use this for initialization
	void Start () {
		transform.position = new Vector3(pos[Random.Range(0,3)],22,transform.position.z+Random.Range(25000,30000));
		cc = GameObject.FindGameObjectWithTag ("player").GetComponent(typeof(CarController)) as CarController;
		// dir is recovered from the x value, which matches exactly because x was copied from pos.
		dir = System.Array.IndexOf(pos, transform.position.x);

	}

	IEnumerator OnTriggerEnter(Collider coll){

		if(coll.tag == "star"){
			int tempDir = dir;
			
			for(int i=0;i<3;++i){
				if(i == tempDir){
					if(i== 0 || i == 1)
						dir++;
					if(i == 2)
						dir = 0;	
				}
			}
			
			dir = Mathf.Clamp(dir,0,2);
			transform.position = new Vector3(pos[dir],transform.position.y,transform.position.z);
		}

		if(coll.tag == "player"){
			// initial is captured before the wait, so the later limit depends on the speed at
			// pickup, not the boosted speed.
			int initial = cc.currSpeed;
			cc.maxSpeed = initial + 60;
			gameObject.transform.position = new Vector3(pos[Random.Range(0,3)],22,coll.transform.position.z+ Random.Range(50000,85000));
			yield return new WaitForSeconds(9);
			cc.maxSpeed = initial + 5;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!(transform.position.z >= destroyer.position.z)){
			transform.position = new Vector3(pos[Random.Range(0,3)],22,destroyer.position.z+Random.Range(40000,60000));
			dir = System.Array.IndexOf(pos, transform.position.x);
		}
	}
}

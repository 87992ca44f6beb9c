/*
 * Cycles a star group through three lanes. When the player touches it, it moves 10000 units
 * further ahead into a random lane at height 22, and 0.3 s later the player's audio pitch is set
 * to 1. Once it falls behind the destroyer, it returns 10000 units ahead of it at height 10.
 */
using UnityEngine;
using System.Collections;

public class starsControl : MonoBehaviour {

	private float[] pos = new float[]{-85,0,85};
	private int dir;
	private GameObject coins;
	public Transform destroyer;
	public float spawnPoint;
	
	void Start () {

		float xpos = pos[Random.Range(0,3)];
		transform.position = new Vector3(xpos,transform.position.y,transform.position.z);
	}

	IEnumerator OnTriggerEnter(Collider coll){

		if(coll.tag == "player"){
			gameObject.SetActive(true);

			// The whole-number lane index is stored as a float and cast back for the lookup.
			spawnPoint = Random.Range(0,3);

			transform.position = new Vector3(pos[(int)spawnPoint],22,transform.position.z+10000);

			yield return new WaitForSeconds(0.3f);
			coll.audio.pitch = 1;
		}


	}

	void FixedUpdate(){

		if(!(transform.position.z >= destroyer.position.z)){
			transform.position = new Vector3(pos[Random.Range(0,3)],10,destroyer.position.z+10000);
		}
	}
}

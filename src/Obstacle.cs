/*
 * Places an obstacle in one of three lanes, checking every 0.1 s once the run has started. When it
 * falls behind the destroyer, it moves to a random lane while its z stays unchanged. Entering a
 * "starCone" hands it to that object's ObsacleDetector: "Barrels" passes its local x, and other
 * obstacles pass their transform.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

	public CarController1 cc;
	private float[] pos = new float[]{-80,0,80};
	private float[] pos2 = new float[]{-40,40};
	private Transform thisTransform;
	private int layerMask = 8192;
	private int currPos;
	public Transform destroyer;
	public GameObject shadow;

	// Use this for initialization
	void Start () {

		thisTransform = transform;
		// Start sets the lane but not currPos, so currPos stays 0 until a Reposition call.
		thisTransform.localPosition = new Vector3(pos[Random.Range(0,3)],thisTransform.localPosition.y,thisTransform.localPosition.z);
		InvokeRepeating("Updates",0.1f,0.1f);
	}

	void Updates () {
		if(cc.started){
				if(!(thisTransform.position.z >= destroyer.position.z))
					Reposition();
		}
	}

	public void Reposition(){
		currPos = Random.Range(0,3);
		thisTransform.position = new Vector3(pos[currPos],thisTransform.position.y,thisTransform.position.z);
	}

	public void Reposition(int exemptPos){
		// Rerolls only while the lane equals exemptPos. If exemptPos already differs from currPos,
		// the current lane is kept.
		while (exemptPos == currPos)
			currPos = Random.Range(0,3);
		thisTransform.position = new Vector3(pos[currPos],thisTransform.position.y,thisTransform.position.z);
	}

	void OnTriggerEnter(Collider coll){

		if(coll.gameObject.tag == "starCone"){
			if (transform.name == "Barrels")
				coll.gameObject.GetComponent<ObsacleDetector>().Reposition(transform.localPosition.x);
			else
				coll.gameObject.GetComponent<ObsacleDetector>().Rearrange(transform);
		}
	}
}

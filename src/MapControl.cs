/*
 * Leapfrogs two road sections. When the player car enters this trigger, after 0.6 s the next
 * section and this trigger both move to the z of the current section's "end" child. The two
 * references then swap, so the process repeats on the following section. Each pass also raises the
 * car's maxSpeed by 3 and the accelerometer's maxSpeed by 0.5.
 */
using UnityEngine;
using System.Collections;

public class MapControl : MonoBehaviour {

	private CarController cc;
	private Accelerometer accel;
	public Transform current;
	public Transform next;
	public Transform currEnd;
	public Transform nextStart;

	// Use this for initialization
	void Start () {

		currEnd = current.FindChild("end");
		nextStart = next.FindChild("start");
		cc = GameObject.FindGameObjectWithTag("player").GetComponent(typeof(CarController)) as CarController;
		accel = GameObject.FindGameObjectWithTag("player").GetComponent(typeof(Accelerometer)) as Accelerometer;
	}

	void OnTriggerEnter(Collider coll){

		if(coll.name == "Car" && coll.tag == "player"){
			StartCoroutine(ApplyMap());
			cc.maxSpeed += 3;
			accel.maxSpeed += 0.5f;
		}

	}

	IEnumerator ApplyMap(){

		yield return new WaitForSeconds(0.6f);

		//Move the next map to the end of the current one
		Vector3 tempPos = next.position;
		tempPos.z = this.currEnd.position.z;
		next.position = tempPos;


		//Reset self map
		Vector3 tempPos2 = transform.position;
		// The trigger moves along with the road, so the car meets it again one section further on.
		tempPos2.z = this.currEnd.position.z;
		transform.position = tempPos2;

		Swap();

	}

	void Swap(){
		Transform temp = next;
		next = current;
		current = temp;
		// The end and start children are looked up again because current and next have swapped.
		currEnd = current.FindChild("end");
		nextStart = next.FindChild("start");
	}
}

/*
 * Steers the player's car between three lanes by device tilt, but only while its CarController is
 * started and not hit, easing x toward the chosen lane each frame. It also keeps the screen from
 * sleeping.
 */
using UnityEngine;

public class Accelerometer : MonoBehaviour {

	Vector2 acceleration = Vector2.zero;
	private CarController cc;
	private float[] pos = new float[]{-85,0,85};
	public Transform carTransform;
	public float clampLimit;
	public float maxSpeed;
	public float currSpeed;
	// Use this for initialization
	void Start () {
		carTransform = transform;
		currSpeed = maxSpeed;
		cc = gameObject.GetComponent(typeof(CarController)) as CarController;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 temp = Vector2.zero;
		temp.x = Input.acceleration.x;

		if(cc.started && !cc.isHit){
			// Tilt below -0.21 targets the left lane and above 0.21 the right lane. Between -0.16
			// and 0.16 it targets the centre lane. A tilt such as 0.18 matches no branch, so the
			// car keeps its current x.
			if(!(temp.x >= -0.21f)){
				// With t = deltaTime*9 at 60 fps, the car covers about 15% of the remaining
				// distance each frame.
				float x = Mathf.Lerp(carTransform.position.x, pos[0], (Time.deltaTime*9));		
				carTransform.position = new Vector3(x, carTransform.position.y, carTransform.position.z);
			}
			if(!(temp.x <= 0.21f)){
				float x = Mathf.Lerp(carTransform.position.x, pos[2], (Time.deltaTime*9));		
				carTransform.position = new Vector3(x, carTransform.position.y, carTransform.position.z);
			}
			else if(!(temp.x <= -0.16f) && !(temp.x >= 0.16f)){
				float x = Mathf.Lerp(carTransform.position.x, pos[1], (Time.deltaTime*9));		
				carTransform.position = new Vector3(x, carTransform.position.y, carTransform.position.z);
			}
		}
	}
}

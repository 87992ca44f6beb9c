using UnityEngine;

public class StarRotationRandomizer : MonoBehaviour {

	public float degreesPerSecond = 180f;
	private bool spinning;

	// The star starts spinning about its y axis after time seconds.
	public void Rotate(float time){
		Invoke("Spin", time);
	}

	void Spin(){
		spinning = true;
	}

	void Update () {
		if(spinning)
			transform.localEulerAngles = transform.localEulerAngles + new Vector3(0, degreesPerSecond*Time.deltaTime, 0);
	}
}

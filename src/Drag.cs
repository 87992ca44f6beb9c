using UnityEngine;

public class Drag : MonoBehaviour {

	public enum direction { NONE, UP, DOWN, LEFT, RIGHT }
	public static direction selectedDirection = direction.NONE;
	public float threshold = 50f;
	private bool pressed;
	private Vector3 beganPos;

	// A press that has moved past threshold pixels gives the direction of its larger axis until it ends.
	void Update () {
		if(!Input.GetMouseButton(0)){
			pressed = false;
			selectedDirection = direction.NONE;
			return;
		}
		if(!pressed){
			pressed = true;
			beganPos = Input.mousePosition;
		}
		Vector3 moved = Input.mousePosition - beganPos;
		if(moved.magnitude < threshold)
			selectedDirection = direction.NONE;
		else if(Mathf.Abs(moved.x) > Mathf.Abs(moved.y))
			selectedDirection = moved.x > 0 ? direction.RIGHT : direction.LEFT;
		else
			selectedDirection = moved.y > 0 ? direction.UP : direction.DOWN;
	}
}

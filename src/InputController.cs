/*
 * Turns directional input into CarController1 commands: right and left turn the car, up makes it
 * jump and down does nothing. LateUpdate reads Drag.selectedDirection and sets isActive, so a held
 * direction acts only once. It rearms only after the direction returns to NONE. No input is
 * handled once ScreenController reports game over. Start also launches the car's run coroutine.
 */
using UnityEngine;

public class InputController : MonoBehaviour {

	public Camera renderCam;
	public float swipeTimeThreshold = 0.7f;
	public float swipeDistanceThreshold = 1f;
	public CarController1 carController;
	private Vector2 beganPos=Vector2.zero;
	private Vector2 endedPos=Vector2.zero;
	private Vector2 movedPos=Vector2.zero;
	private float beganTime; 
	private float swipeThreshold;
	public bool isActive;

	// Use this for initialization
	void Start () {
		// The threshold is dpi times swipeDistanceThreshold. When the dpi is reported as 0, a
		// quarter of the screen width is used instead.
		if(Screen.dpi > 0)swipeThreshold = Screen.dpi*swipeDistanceThreshold;
		else swipeThreshold = Screen.width/4f;
		StartCoroutine(carController.StartRun());
	}

	void OnEnable(){
	}

	void OnDisable(){
	}

	public void StartGame(){
		StartCoroutine(carController.StartRun());
	}

	//Checks the swipe direction of the player
	public void CheckSwipeDirection(){
		float directionX = endedPos.x-beganPos.x;
		float directionY = endedPos.y-beganPos.y;
		
			// The larger axis wins. A tie goes to the vertical case, so zero movement counts as
			// SwipeDown.
			if(Mathf.Abs(directionX) > Mathf.Abs(directionY)){
				if(directionX > 0)
					SwipeRight();
				else
					SwipeLeft();
			}
			else{
				if(directionY > 0)
					SwipeUp();
				else
					SwipeDown();
			}
	}

	//Activates swipe up
	public void SwipeUp(){
		carController.Jump();
	}
	
	public void SwipeDown(){
	}

	public void SwipeLeft(){
		carController.TurnLeft();
	}
	
	public void SwipeRight(){
		carController.TurnRight();
	}

	void LateUpdate(){


		// Returning here leaves isActive and the car untouched for the rest of the game.
		if(ScreenController.instance.isGameOver)return;


		if(Drag.selectedDirection == Drag.direction.RIGHT && !isActive){

			carController.TurnRight();
			isActive = true;

		}
		else if(Drag.selectedDirection == Drag.direction.LEFT && !isActive){
			carController.TurnLeft();
			isActive = true;
		}
		else if(Drag.selectedDirection == Drag.direction.UP && !isActive){
			carController.Jump();
			isActive = true;
		}
		else if(Drag.selectedDirection == Drag.direction.DOWN && !isActive){
			isActive = true;
		}
		else if (Drag.selectedDirection == Drag.direction.NONE){
			isActive = false;
		}

	}
}

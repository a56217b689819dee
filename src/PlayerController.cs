/*
 * Flies the player's aircraft each frame from device tilt and runs three roll tricks from
 * on-screen touch buttons. Start lays out the buttons and takes the current accelerometer reading
 * as the neutral pose. While PlayerHandler reports no game over, Update moves forward, steers from
 * tilt relative to that pose, lets the calibration button retake it, and toggles and animates the
 * tricks. PlayerHandler reads the isLeft, isRight and isInvers flags when a gate is entered, and
 * at most one of them is on at a time.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

public float speed;
public float turnSpeed;
public float riseSpeed;

/// <summary>
/// Accelerometer reading treated as level flight; steering uses the difference from it.
/// </summary>
private Vector3 defAcc;

public GameObject airplane;

public GUITexture accButton;
public GUITexture leftButton;
public GUITexture rightButton;
public GUITexture inversButton;

public bool isLeft;
public bool isRight;
public bool isInvers;

public PlayerHandler playerHandler;

	// Use this for initialization
	void Start () {
		defAcc = Input.acceleration;

		// Screen.width is an int, so this divides as integers: a 960-pixel-wide screen gives 64.
		float buttonSize = Screen.width/15;

		// accButton
		accButton.pixelInset = new Rect (0, 0, buttonSize, buttonSize);
		accButton.transform.localPosition = new Vector3 (0.05f, 0.05f, 0.0f);

		// leftButton
		leftButton.pixelInset = new Rect (-3*buttonSize - 30, 0, buttonSize, buttonSize);
		// The last three buttons share the bottom-right anchor and use negative insets to sit in a
		// row to its left with 15-pixel gaps; with size 64 they span -222..-158, -143..-79 and
		// -64..0.
		leftButton.transform.localPosition = new Vector3 (0.95f, 0.05f, 0.0f);

		// rightButton
		rightButton.pixelInset = new Rect (-2*buttonSize - 15 , 0, buttonSize, buttonSize);
		rightButton.transform.localPosition = new Vector3 (0.95f, 0.05f, 0.0f);
		
		// inversButton
		inversButton.pixelInset = new Rect (-buttonSize , 0, buttonSize, buttonSize);
		inversButton.transform.localPosition = new Vector3 (0.95f, 0.05f, 0.0f);

		isLeft = false;
		isRight = false;
		isInvers = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Controller runs before Tricks, so on a win the flags are cleared before trick touches
		// are read in the same frame.
		if(!playerHandler.isGameOver){
			Move ();
			Controller ();
			ResetAcc ();
			Tricks ();
		}
	}

	void Move() {
		// Moves speed units per frame, not scaled by time, so distance covered follows the frame
		// rate.
		transform.Translate(Vector3.forward * speed);
	}

	void Controller() {
		Vector2 v = new Vector2 (Input.acceleration.x - defAcc.x, Input.acceleration.y - defAcc.y);
		// After the finish, tilt is ignored: (0, -0.3) gives no yaw, a climb of 0.3 × riseSpeed
		// per frame and the model pitched to -21 degrees.
		if (playerHandler.isWin) {
			v = new Vector2(0.0f, -0.3f);
			isLeft = false;
			isRight = false;
			isInvers = false;
		} 
		transform.Rotate (Vector3.up * turnSpeed * v.x);

		transform.Translate (Vector3.up * riseSpeed * -v.y);

		// Only the visual model tilts: an x difference of 0.2 yaws turnSpeed × 0.2 degrees per
		// frame and rolls the model to -8 degrees.
		airplane.transform.localRotation = Quaternion.Euler (v.y * 70, 0, 40 * -v.x);
	}

	void ResetAcc() {
		if (Input.touches.Length > 0) {
			for(int i = 0 ; i < Input.touchCount ; i++) {
				if(accButton.HitTest(Input.GetTouch(i).position)){
					if(Input.GetTouch(i).phase == TouchPhase.Began ){
						// Only the first frame of a touch recalibrates, so holding the button does
						// not keep resetting.
						defAcc = Input.acceleration;
					}
				}
			}
		}
	}

	void Tricks() {
		// Left - Right - Invers
		if (Input.touches.Length > 0) {
			for(int i = 0 ; i < Input.touchCount ; i++) {
				// A button is accepted only while the other two flags are off; a blocked touch
				// falls through to the next button's test.
				if(leftButton.HitTest(Input.GetTouch(i).position) && !isRight && !isInvers) {
					if(Input.GetTouch(i).phase == TouchPhase.Began ) {
					// pressed
						if( !isLeft ) {
							isLeft = true;
							// Raising the button from y 0.05 to 0.07 marks it pressed; heading is
							// kept while pitch and roll are cleared.
							leftButton.transform.localPosition = new Vector3 (0.95f, 0.07f, 0.0f);
							transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 0);
						}else{
							isLeft = false;
							leftButton.transform.localPosition = new Vector3 (0.95f, 0.05f, 0.0f);
							// Switching off jumps roll to the trick's end pose of 90, from which
							// the level-out code below steps back toward 0.
							transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 90);
						}
					} 
				}else if(rightButton.HitTest(Input.GetTouch(i).position) && !isLeft && !isInvers){
					if(Input.GetTouch(i).phase == TouchPhase.Began ) {
							// pressed
						if( !isRight ) {
							isRight = true;
							rightButton.transform.localPosition = new Vector3 (0.95f, 0.07f, 0.0f);
							transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 0);
						} else{
							isRight = false;
							rightButton.transform.localPosition = new Vector3 (0.95f, 0.05f, 0.0f);
							transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 270);
						}
					} 
				}else if(inversButton.HitTest(Input.GetTouch(i).position) && !isLeft && !isRight){
					if(Input.GetTouch(i).phase == TouchPhase.Began ) {
							// pressed
						if( !isInvers ) {
							isInvers = true;
							inversButton.transform.localPosition = new Vector3 (0.95f, 0.07f, 0.0f);
							transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 0);
						} else{
							isInvers = false;
							inversButton.transform.localPosition = new Vector3 (0.95f, 0.05f, 0.0f);
							transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 180);
						}
					} 
				}
			}
		}

		if (isLeft) {
			// Steps 5 degrees a frame and snaps to 90 once within 5: from 0 that takes 18 frames.
			if(transform.localRotation.eulerAngles.z < 90) {
				transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z + 5);
				if(Mathf.Abs(90 - transform.localRotation.eulerAngles.z) < 5) {
					transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 90);
				}
			} 
		}else if(isRight){
			// Euler angles read back in 0..360, so -5 from 0 shows as 355; the test admits the
			// starting 0 and keeps decreasing until the snap at 270.
			if(transform.localRotation.eulerAngles.z == 0 || transform.localRotation.eulerAngles.z > 270) {
				transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z - 5);
				if(Mathf.Abs(270 - transform.localRotation.eulerAngles.z) < 5) {
					transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 270);
				}
			} 
		}else if(isInvers){
			if(transform.localRotation.eulerAngles.z < 180) {
				transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z + 5);
				if(Mathf.Abs(180 - transform.localRotation.eulerAngles.z) < 5) {
					transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 180);
				}
			}
		}

		// With no trick on, roll returns to 0: near level it snaps, up to 90 it steps down, from
		// 180 up it steps toward 360; a roll strictly between 90 and 180 matches no branch and
		// stays.
		if (!isLeft && !isRight && !isInvers) {
			if(transform.localRotation.eulerAngles.z != 0) {
				if(transform.localRotation.eulerAngles.z < 5 || transform.localRotation.eulerAngles.z > 355) {
					transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, 0);	
				} else if (transform.localRotation.eulerAngles.z <= 90){
					transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z - 5);
					if(Mathf.Abs(transform.localRotation.eulerAngles.z) < 6) {
						transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, 0);
                               }
				} else if (transform.localRotation.eulerAngles.z >= 180){
					transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z + 5);
					if(Mathf.Abs(360 - transform.localRotation.eulerAngles.z) < 6) {
						transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, 0);
					}
				}
			}
		}
	}
}

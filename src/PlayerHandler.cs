/*
 * Holds the round's state for the player object: it shows the plane chosen in PlayerPrefs, places
 * the player at the chosen level's spawner, scores gates met through triggers, and times the run
 * from start gate to finish gate. PlayerController reads isGameOver and isWin each frame, and this
 * class reads its trick flags when a gate is entered. Either ending waits three seconds and then
 * loads a scene, saving level, score and time first on a win.
 */
using UnityEngine;
using Assets.Scripts.Movement;

public class PlayerHandler : MonoBehaviour {

public bool isGameOver;
public bool isWin;

public Transform explosion;

private int selectedPlane;
public GameObject plane1;
public GameObject plane2;
public GameObject plane3;

public GameObject propeller;

public GameObject camera;

public PlayerController playerController;

public int points;
public GUIText attentionText;
public GUIText pointText;
public GUIText timeText;
public GUIText msgText;

private bool isStart;
private float playerTime;
private int currentLevel;

public GameObject[] spawners;

public AudioClip explosionSound;
public AudioClip okSound;
public AudioClip wrongSound;
public AudioSource planeSound;

/// <summary>
/// Zero until an ending is reached, then the Time.time at which the next scene loads.
/// </summary>
private float endTimer; 

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;

		points = 0;
		endTimer = 0;

		isGameOver = false;

		// select plane
		selectedPlane = PlayerPrefs.GetInt ("Airplane", 1);
		// A stored value outside 1..3 disables nothing, leaving all three models active.
		switch (selectedPlane) {
			case 1: 
				plane2.SetActive(false);
				plane3.SetActive(false);
				break;
			case 2: 
				plane1.SetActive(false);
				plane3.SetActive(false);
				break;
			case 3:  
				plane1.SetActive(false); 
				plane2.SetActive(false);
				break;
		}

		// timer
		attentionText.text = string.Empty;
		timeText.text = "time 0.00";
		isStart = false;
		playerTime = 0f;
		msgText.text = string.Empty;

		// level
		currentLevel = PlayerPrefs.GetInt ("Level", 1);
		// Level n uses spawners[n - 1], so the stored Level must lie in 1..spawners.Length.
		transform.localPosition = spawners [currentLevel - 1].transform.localPosition;
		transform.localRotation = spawners [currentLevel - 1].transform.localRotation;
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
		}

		pointText.text = "score " + points.ToString ();
		if(isStart){
			// While racing, playerTime holds the start gate's Time.time, so this shows elapsed
			// seconds.
			timeText.text = "time " + (Time.time - playerTime).ToString ("F2");

		}
		if(isWin){
			msgText.color = Color.green;
			msgText.text = "Level Completed";
			// Zero marks the first frame of the ending: a win at Time.time 42 sets 45, and the
			// scene loads on the first frame after 45.
			if(endTimer == 0){
				endTimer = Time.time + 3f;
			}else if(endTimer < Time.time){
				// save
				PlayerPrefs.SetInt("currentLevel", currentLevel);
				PlayerPrefs.SetInt("currentScore", points);
				// By now playerTime is the run's duration, converted at the finish gate.
				PlayerPrefs.SetFloat("currentTime", playerTime);
				PlayerPrefs.Save();

				Application.LoadLevel("endScene");
			}
		}else if(isGameOver){
			msgText.color =  Color.red;
			msgText.text = "Game Over";
			planeSound.Stop ();
			if(endTimer == 0){
				endTimer = Time.time + 3f;
			}else if(endTimer < Time.time){
				Application.LoadLevel("Selector");
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Gate") {
			// trick
			if(other.gameObject.GetComponent<GateScript>().trickType == Trick.left && playerController.isLeft) {
				points++;
				audio.PlayOneShot(okSound);
			}else if(other.gameObject.GetComponent<GateScript>().trickType == Trick.right && playerController.isRight) {
				points++;
				audio.PlayOneShot(okSound);
			}else if(other.gameObject.GetComponent<GateScript>().trickType == Trick.flip && playerController.isInvers) {
				points++;
				audio.PlayOneShot(okSound);
			}else if(other.gameObject.GetComponent<GateScript>().trickType == Trick.none && !playerController.isInvers && !playerController.isLeft && !playerController.isRight) {
				points++;
				audio.PlayOneShot(okSound);
			}else if(other.gameObject.GetComponent<GateScript>().trickType == Trick.finish) {
				// Finish counts only after a start gate and turns the start timestamp into elapsed
				// seconds.
				if(isStart){
					isWin = true;
					isStart = false;
					playerTime = Time.time - playerTime;
					audio.PlayOneShot(okSound);
				}
			}else if(other.gameObject.GetComponent<GateScript>().trickType == Trick.start) {
				isStart = true;
				playerTime = Time.time;
			    audio.PlayOneShot(okSound);
			}else {
				audio.PlayOneShot(wrongSound);
			}

			// destroy
			other.gameObject.GetComponent<GateScript>().isDestroy = true;
		} else if(other.tag == "Attention" || other.tag == "Endworld") {
				attentionText.text = string.Empty;
		} else {
			// Any other tag counts as a collision.
			PlaneDestroyed();
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.tag == "Attention") {
			attentionText.text = " You are leaving the race track!";
		} else if (other.tag == "Endworld") {
			// Leaving Endworld is fatal, while leaving Attention only shows a warning.
			PlaneDestroyed();
		}
	}

	void PlaneDestroyed() {
		audio.PlayOneShot(explosionSound);
		isGameOver = true;

		plane1.SetActive(false);
		plane2.SetActive(false);
		plane3.SetActive(false);
		propeller.SetActive(false);

		Transform exp = Instantiate (explosion, transform.localPosition, transform.localRotation) as Transform;
		exp.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
		                          
		camera.transform.Translate (Vector3.back * 3);
	}
}

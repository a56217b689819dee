/*
 * Level 1 label on the selector, active whatever Unlocked holds: green while Level is 1, white
 * otherwise, and a new touch on it stores 1 under Level.
 */
using UnityEngine;

public class level1s : MonoBehaviour {

	int level;
	int unlocked;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		unlocked = PlayerPrefs.GetInt ("Unlocked");

		// Re-read each frame, so the highlight follows taps on other level labels.
		level = PlayerPrefs.GetInt("Level");

		if (level == 1) {
						guiText.color = Color.green;
				} else {
						guiText.color = Color.white;
				}

		if (Input.touches.Length > 0) {
						for (int i = 0; i < Input.touchCount; i++) {
								if (guiText.HitTest (Input.GetTouch (i).position)) {
										if (Input.GetTouch (i).phase == TouchPhase.Began) {
												PlayerPrefs.SetInt ("Level", 1);
												PlayerPrefs.Save ();						
										}
								}
						}
				}
	}
}

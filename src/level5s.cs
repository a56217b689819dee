/*
 * Level 5 label that works only when Unlocked is 1: green while Level is 5, white otherwise, and a
 * new touch on it stores 5 under Level and saves.
 */
using UnityEngine;

public class level5s : MonoBehaviour {

	int level;
	int unlocked;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		unlocked = PlayerPrefs.GetInt ("Unlocked");

		if (unlocked == 1) {

		level = PlayerPrefs.GetInt("Level");
		
		if (level == 5) {
			guiText.color = Color.green;
		} else {
			guiText.color = Color.white;
		}
		
		if (Input.touches.Length > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				if (guiText.HitTest (Input.GetTouch (i).position)) {
					if (Input.GetTouch (i).phase == TouchPhase.Began) {
						PlayerPrefs.SetInt ("Level", 5);
						PlayerPrefs.Save ();						
					}
				}
			}
		}}
	}
}

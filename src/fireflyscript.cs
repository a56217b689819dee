/*
 * Selector label for airplane 3, responding only when Unlocked is 1: green while Airplane is 3,
 * white otherwise, and a new touch on it stores 3 under Airplane.
 */
using UnityEngine;

public class fireflyscript : MonoBehaviour {

	int airplane;
	int unlocked;


	// Use this for initialization
	void Start () {
		airplane = PlayerPrefs.GetInt("Airplane");
		
		
	}
	
	// Update is called once per frame
	void Update () {
		unlocked = PlayerPrefs.GetInt ("Unlocked");
		if (unlocked == 1) {
			// Re-read each frame, so the highlight follows taps on other plane labels.
			airplane = PlayerPrefs.GetInt ("Airplane");
			if (airplane == 3) {
				guiText.color = Color.green;
			} else {
				guiText.color = Color.white;
			}
			
			if (Input.touches.Length > 0) {
				for (int i = 0; i < Input.touchCount; i++) {
					if (guiText.HitTest (Input.GetTouch (i).position)) {
						if (Input.GetTouch (i).phase == TouchPhase.Began) {
							PlayerPrefs.SetInt ("Airplane", 3);
							PlayerPrefs.Save ();						
						}
					}
				}
			}
		}
	}
}

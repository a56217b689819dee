/*
 * Seeds default PlayerPrefs on first launch, then acts as the start button: Escape quits, and a
 * new touch on this GUIText loads the Selector scene.
 */
using UnityEngine;

public class TouchbuttonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (! PlayerPrefs.HasKey ("Level")) {
			SetGame (); 
		} 
	}

	void SetGame() {
		// Clears any other keys before writing plane 1, level 1 and Unlocked 0.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("Airplane", 1);
		PlayerPrefs.SetInt ("Level", 1);
		PlayerPrefs.SetInt ("Unlocked", 0);
		PlayerPrefs.Save ();
		}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();}

		if (Input.touches.Length > 0) {
			for(int i = 0 ; i < Input.touchCount ; i++) {
				if(guiText.HitTest(Input.GetTouch(i).position)) {
					if(Input.GetTouch(i).phase == TouchPhase.Began ) {
						Application.LoadLevel("Selector");
						}}}}
	}
}

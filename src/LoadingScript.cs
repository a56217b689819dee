/*
 * Shows a splash screen for five seconds, then loads the playerScene scene; meanwhile a touch
 * beginning on the background opens a store search page.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour {
	string levelString;
	float timer;
	
	public GUITexture bg;
	
	// Use this for initialization
	void Start () {
		// The deadline is absolute game time: a Start at 2.0 s gives 7.0 s.
		timer = Time.time+5;
		levelString = "playerScene";
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touches.Length > 0){
			for (int i = 0; i < Input.touchCount; i++){
				if (bg.HitTest(Input.GetTouch(i).position)){
					if (Input.GetTouch(i).phase == TouchPhase.Began){
						Application.OpenURL("market://search?q=pub:Fennorex");
					}	
				}
			}
		}
		if (Time.time > timer){
			Application.LoadLevel(levelString);
		}
	}
}

using UnityEngine;

public class helpbutton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touches.Length > 0) {
			for(int i = 0 ; i < Input.touchCount ; i++) {
				// Only a touch that begins on this text opens the help scene.
				if(guiText.HitTest(Input.GetTouch(i).position)) {
					if(Input.GetTouch(i).phase == TouchPhase.Began ) {
						Application.LoadLevel("help");
					}}}}
	}
}

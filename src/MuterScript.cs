/*
 * Toggles a mute setting kept in PlayerPrefs under "Mute" as a bool string, and shows it on the
 * attached GUIText as green ON or red OFF.
 */
using UnityEngine;

public class MuterScript : MonoBehaviour {
	private bool isMute;
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey("Mute")){
			// bool.Parse accepts only True or False in any case; any other stored string throws.
			isMute = bool.Parse(PlayerPrefs.GetString("Mute"));
		}
		else {
			isMute = false;
			PlayerPrefs.SetString("Mute", isMute.ToString());
			PlayerPrefs.Save();
		}
		if (isMute){
			guiText.text = "Mute ON";
			guiText.color = Color.green;
		}
		else{
			guiText.text = "Mute OFF";
			guiText.color = Color.red;			
			}
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touches.Length <= 0){
		}
		else {
			for (int i = 0; i < Input.touchCount; i++){
				if (guiText.HitTest(Input.GetTouch(i).position)){
					if (Input.GetTouch(i).phase == TouchPhase.Began){
						if (isMute){
							guiText.text = "Mute OFF";
							guiText.color = Color.red;
							isMute = false;
						}
						else {
							guiText.text = "Mute ON";
							guiText.color = Color.green;
							isMute = true;
						}
						// Saved on each toggle, so two touches beginning on the label in one frame
						// flip it back.
						PlayerPrefs.SetString("Mute", isMute.ToString());
						PlayerPrefs.Save();
						
					}
				}
				
			}
		}
	}
}

using UnityEngine;

public class CompletedScript : MonoBehaviour {
	public GUIText levelText;
	public GUIText scoreText;
	public GUIText timeText;
	public GUIText menuBt;
	public GUITexture shareBt;
	public InteractiveConsole ic;
	
	private bool isShare;
	
	// Use this for initialization
	void Start () {
		int lev = PlayerPrefs.GetInt("currentLevel");
		int sco = PlayerPrefs.GetInt("currentScore");
		float time = PlayerPrefs.GetFloat("currentTime");
		levelText.text = "level "+lev.ToString();
		scoreText.text = "score "+sco.ToString();
		// F2 shows two decimals, e.g. 12.3456 shows "time 12.35".
		timeText.text = "time "+time.ToString("F2");
		isShare = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("MainMenu");
		}
		if (Input.touches.Length > 0){
			// A share whose ShareButton call returned false is retried each frame with a touch;
			// only success, first or retried, sets Unlocked.
			if (isShare){
				if (ic.ShareButton()){
					isShare = false;
					PlayerPrefs.SetInt("Unlocked",1);
				}
			}
			for (int i = 0; i < Input.touchCount; i++){
				// A touch on the menu button is never also tested against share.
				if (menuBt.guiText.HitTest(Input.GetTouch(i).position)){
					if (Input.GetTouch(i).phase == TouchPhase.Began){
						// Clears the run's level, score and time before the selector loads.
						PlayerPrefs.SetInt("currentLevel",0);
						PlayerPrefs.SetInt("currentScore",0);
						PlayerPrefs.SetFloat("currentTime", 0);
						PlayerPrefs.Save();
						Application.LoadLevel("Selector");
					}
				}
				else if (shareBt.guiTexture.HitTest(Input.GetTouch(i).position)){
					if (Input.GetTouch(i).phase == TouchPhase.Began){
						if (!ic.ShareButton()){
							isShare = true;
						}
						else {
							PlayerPrefs.SetInt("Unlocked",1);
						}
					}
				}
			}		
		}
	}
}

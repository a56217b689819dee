using UnityEngine;

public class PublicVarsScript : MonoBehaviour {
	public static bool isMute;
	
	// Use this for initialization
	void Start () {
		isMute = false;
		// Survives scene loads; Start resets the static flag to false.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class LevelHandler : MonoBehaviour {
	public GameObject[] levels;
	
	// Use this for initialization
	void Start () {
		// Level is 1-based, levels 0-based: Level 2 keeps levels[1].
		int lev = PlayerPrefs.GetInt("Level",1);
		lev--; // -1 pq lev 1:	is  tutorial e 2: (Elements[1])
		for (int i = 0; i < levels.Length; i++){
			if (i != lev){
				levels[i].SetActive(false);	
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

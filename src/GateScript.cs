using UnityEngine;
using Assets.Scripts.Movement;

public class GateScript : MonoBehaviour {
	public Trick trickType;
	public bool isDestroy;
	// Use this for initialization
	void Start () {
		isDestroy = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Setting isDestroy removes the gate on its next Update.
		if (isDestroy){
			Destroy(gameObject);
		}
	}
}

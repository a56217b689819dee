using UnityEngine;

public class AnimPropeller : MonoBehaviour {
	public bool isMove;
	public float speed;
	
	// Use this for initialization
	void Start () {
		isMove = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (isMove){
			// Turns speed degrees per frame, so spin rate follows frame rate.
			gameObject.transform.Rotate(Vector3.up*speed);
		}
	}

}

using UnityEngine;


public class BubbleMovment : MonoBehaviour {
	public float speed = 0.1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Arrow keys move the object by speed per frame, so speed depends on frame rate.
		Vector3 shift = transform.position;
		if (Input.GetKey(KeyCode.LeftArrow)) {
			shift.x -= speed;
		}
		if (Input.GetKey(KeyCode.RightArrow)) {
			shift.x +=speed;
		}
		if (Input.GetKey(KeyCode.UpArrow)) {
			shift.y +=speed;
		}
		if (Input.GetKey(KeyCode.DownArrow)) {
			shift.y-=speed;
		}
		transform.position = shift;
	}
}

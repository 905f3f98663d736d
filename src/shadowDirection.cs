using UnityEngine;

public class shadowDirection : MonoBehaviour {

	private Quaternion initial;
	private Vector3 pos;
	// Use this for initialization
	void Awake () {
		initial = transform.rotation;
		pos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Restores the start rotation and height every frame, leaving only x and z free to move.
		transform.rotation = initial;
		Vector3 v = transform.position;
		v.y = pos.y;
		transform.position = v;
	}
}

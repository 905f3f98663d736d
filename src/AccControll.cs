/*
 * Steers the object sideways from the device's tilt each frame, doing nothing while the game is
 * paused, and clamps its x position between leftMax and rightMax.
 */
using UnityEngine;

public class AccControll : MonoBehaviour {

	[SerializeField]
	float movex;
	
	[SerializeField]
	float iPx;

	public float leftMax;
	public float rightMax;

	public float inertia;

	public float speed = 0.5f;

	public float moveThreshold = 0.1f;

	public void Nitro (bool use) {
		if (use) {
			inertia = 0.08f;
		} else {
			inertia = 0f;
		}
	}

	void Update () {
		if (PauseButton.isPaused)
			return;

		movex = 0f;
		if (inertia > 0) {
			// With inertia set, tilt builds up in iPx at inertia squared per frame, so 0.08 adds
			// 0.0064 times acceleration.x each frame. Without it, iPx follows the raw tilt.
			iPx += inertia * inertia *  Input.acceleration.x;
		} else {
			iPx = Input.acceleration.x;
		}
		if (Mathf.Abs (iPx) > moveThreshold) {
			// Only the tilt beyond the dead zone moves the object. For example, iPx 0.3 with
			// threshold 0.1 and speed 0.5 gives 0.1.
			movex = Mathf.Sign (iPx)* (Mathf.Abs (iPx) - moveThreshold)* speed;
			transform.Translate (movex,0f,0f);
		}

		Vector3 temp = transform.position;
		if (transform.position.x > rightMax) {
			temp.x = rightMax;
		}

		if (transform.position.x < leftMax) {
			temp.x = leftMax;
		}
		
		transform.position = temp;
	}
}

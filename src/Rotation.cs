/*
 * Rotates the object each frame about axis, scaled by speed and frame time.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {

	public Vector3 axis;
	public float speed = 1;
	void Update () {
		transform.Rotate(axis.x*Time.deltaTime*speed,axis.y*Time.deltaTime*speed,axis.z*Time.deltaTime*speed);
	}
}

/*
 * Holds a direction and a speed of 150 and does nothing per frame.
 */
using UnityEngine;

public class RoadMover : MonoBehaviour {

	public Vector3 direction;
	public float speed = 150f;
		
	void Start () 
	{
	
	}

	void Update () {
	
	}
}

/*
 * During gameplay, moves this object sideways toward the target's x each LateUpdate, keeping the y
 * and z it had at Start. It tilts carBody and carMain by how far this object lags behind the
 * target, with each tilt clamped to its own range.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	// The target we are following
	public Transform target;
	public GameObject carBody;
	public GameObject carMain;
	private Quaternion initialQuat;
	private Quaternion initialQuatBody;
	private Quaternion initialQuatMain;
	[HideInInspector]
	public float sideVelocity;
	public float strength = 2;
	public Vector2 wheelClamp = new Vector2(-30,30);
	public float wheelRotationMultiplier = 2F;
	public Vector2 bodyClamp = new Vector2(-30,30);
	public float bodyRotationMultiplier = 1F;
	public Vector2 yawClamp = new Vector2(-30,30);
	public float yawRotationMultiplier = 0.5F;


	void Start() {
		pos = transform.position;
		if(carBody)
			initialQuatBody = carBody.transform.localRotation;
		if(carMain)
			initialQuatMain = carMain.transform.rotation;
	}
	private Vector3 pos;
	void  LateUpdate (){

		if(!PlayerCarManager.Instance().gamePlay) {
			return;
		}

		if(!target) {
			return;
		}


		float side = target.position.x;
		float camSide= transform.position.x;
		// Lerp uses t = strength * deltaTime. At strength 2 and 0.02 s per frame, x closes 4% of
		// the remaining gap each frame.
		camSide = Mathf.Lerp(camSide,side,strength * Time.deltaTime);

		pos.x = camSide;
		transform.position = pos;

		sideVelocity = -(side - camSide); //need such formula
		if(carBody) {
			// Resetting to the initial rotation before Rotate keeps the tilt from building up over
			// frames.
			carBody.transform.localRotation = initialQuatBody;
			carBody.transform.Rotate(0,0,-Mathf.Clamp(sideVelocity*bodyRotationMultiplier,bodyClamp.x,bodyClamp.y));
		}
		if(carMain) {
			carMain.transform.rotation = initialQuatMain;
			carMain.transform.Rotate(0,0,-Mathf.Clamp(sideVelocity*yawRotationMultiplier,yawClamp.x,yawClamp.y));
		}


	}
}

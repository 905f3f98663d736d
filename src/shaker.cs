/*
 * Starts at the indicator's initial position. Each frame, when a target is set, it adds strength
 * times (indicator start - current indicator position), so it moves opposite to the indicator.
 * With useFollow, its base z also eases toward the target's z, clamped to ±maxOffset, plus the
 * offset from Start, while x and y stay at the indicator's start. With no target, Update only
 * records deltaOffset.
 */
using UnityEngine;

public class shaker : MonoBehaviour {

	public  Transform indicator;
	public float strength;
	private Vector3 indicatorInitPos;
	public Vector3 deltaOffset;
	public Transform target;
	public float maxOffset = 20F;
	private Vector3 lastPos;
	private float initCenterZ;
	private Vector3 delta;
	public float damping = 2F;
	public bool useFollow = true;
	// Use this for initialization
	void Start () {

		indicatorInitPos = indicator.transform.position;
		transform.position = indicatorInitPos;
		if(target != null){
			delta = transform.position-target.transform.position;
		}	else{
			delta = Vector3.zero;
		}
		lastPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		deltaOffset = indicatorInitPos-indicator.transform.position;
		if(!target) return;

		// A zero offset is re-read from the current position on the first frame that has a target.
		if(delta.magnitude == 0F){
			delta = transform.position-target.transform.position;
		}
		Vector3 followCoords = target.position;
		followCoords.z = Mathf.Clamp(followCoords.z, -maxOffset, maxOffset);
		Vector3 target_pos = followCoords+delta;
		Vector3 currentMainPos = lastPos;
		currentMainPos.x = indicatorInitPos.x;
		currentMainPos.y = indicatorInitPos.y;
		currentMainPos.z = Mathf.Lerp(currentMainPos.z,target_pos.z,damping*Time.deltaTime);
		lastPos = currentMainPos;
		if(!useFollow){
			lastPos = indicatorInitPos;
		}
		transform.position = lastPos +deltaOffset*strength;
	}
}

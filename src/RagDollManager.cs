/*
 * Collects every rigidbody under this object at start and switches them together between kinematic
 * and physics-driven, starting kinematic by default.
 */
using UnityEngine;

public class RagDollManager : MonoBehaviour {

	public GameObject rootBone;
	public bool deactivateOnStart = true;

	Rigidbody[] rigs;

	void Start ()
	{
		rigs = transform.GetComponentsInChildren<Rigidbody>();
		if (deactivateOnStart)
			activateRB(false);
	}

	void Update () {
	
	}

	public void activateRB(bool val)
	{
		foreach (var rig in rigs) {
			rig.isKinematic = !val;
		}
	}
}

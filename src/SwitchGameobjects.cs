/*
 * On click, deactivates one object and activates another.
 */
using UnityEngine;

public class SwitchGameobjects : MonoBehaviour {

	public GameObject disable;
	public GameObject enable;

	void OnClick () {
		disable.SetActive(false);
		enable.SetActive(true);
	}
}

/*
 * On click, disables one UI panel component and enables another.
 */
using UnityEngine;

public class SwitchUIPanels : MonoBehaviour {

	public UIPanel disable;
	public UIPanel enable;

	void OnClick () {
		disable.enabled = false;
		enable.enabled = true;
	}
}

/*
 * Turns nitro on while the button is pressed and off on release, unless the game is paused or the
 * car controller is disabled.
 */
using UnityEngine;

public class NitroButton : MonoBehaviour {

	protected virtual void OnPress (bool pressed) {
		if(PauseButton.isPaused)
			return;
		if(!CarController.Instance.enabled) {
			return;
		}
		if(pressed) {
			PlayerCarManager.Instance().enableNitro();
		} else {
			PlayerCarManager.Instance().disableNitro();
		}
	}
}

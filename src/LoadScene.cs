/*
 * On click, clears the pause flag, restores normal time scale and loads the named scene.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

	public string SceneName;

	void OnClick () {
		PauseButton.isPaused = false;
		Time.timeScale = 1f;
		Application.LoadLevel(SceneName);
	}
}

/*
 * Eases the game into and out of pause on click by driving Time.timeScale from an animation curve
 * on unscaled real time, with a grayscale effect rising alongside. The static isPaused flag, read
 * by other scripts, turns on as soon as pausing starts and off as soon as resuming starts.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {



	public AnimationCurve curveStartPause;
	public AnimationCurve curveEndPause;

	public GameObject label;






	float lastTick = 0f;
	float val;

	bool isPausing;
	bool dePausing;


	public static bool isPaused = false;

	void OnClick () {

		lastTick = Time.realtimeSinceStartup;

		if (isPaused)
		{
			dePausing = true;
			isPausing = false;
			dePause();
		}
		else
		{
			dePausing = false;
			isPausing = true;
		}
	}

	void Pause ()
	{
		if (label)
			label.SetActive(true);
		if (Camera.main.gameObject.GetComponent<iTween>())
		{
			Camera.main.gameObject.GetComponent<iTween>().isRunning = false;
		}

		SFXManager.instance.Pause(true);
	}

	void dePause ()
	{
		if (label)
			label.SetActive(false);
		if (Camera.main.gameObject.GetComponent<iTween>())
		{
			Camera.main.gameObject.GetComponent<iTween>().isRunning = true;
		}
		SFXManager.instance.Pause(false);
	}

	void Update () {
		if (isPausing)
		{
			// val counts real seconds along the curve, measured from lastTick so it keeps moving
			// while timeScale drops toward zero.
			val += Time.realtimeSinceStartup - lastTick;

			Time.timeScale = curveStartPause.Evaluate(val);
			lastTick = Time.realtimeSinceStartup;

			// The curve's last key time marks full pause. Reaching it shows the label, stops the
			// camera tween and pauses sound.
			float time = curveStartPause[curveStartPause.length-1].time;
			if (val >= time)
			{
				isPausing = false;
				val = time;
				Pause();
			}
			isPaused = true;
		}
		if (dePausing)
		{
			val -= Time.realtimeSinceStartup - lastTick;

			Time.timeScale = curveStartPause.Evaluate(val);
			lastTick = Time.realtimeSinceStartup;

			if (val <= 0)
			{
				dePausing = false;
			}

			isPaused = false;
		}

		// Grayscale power is twice val, so 0.5 seconds into the curve gives 1.
		Camera.main.gameObject.GetComponent<GrayscaleEffect>().Power = val * 2f;
		
	}



	
}

using UnityEngine;

public class AlterPlaybackForASequence : MonoBehaviour 
{
	public USSequencer sequence;
	private float runningTime;
	
	// Update is called once per frame
	void Update () 
	{
		runningTime +=Time.deltaTime;
		// For the first 5 seconds, the playback rate drops by 1 per second.
		if(!sequence || runningTime > 5)
			return;

		sequence.PlaybackRate -= Time.deltaTime * 1.0f;
	}
}

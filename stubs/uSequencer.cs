// Stand-in for uSequencer's USSequencer: the sequence's clock only; its timeline content is not rebuilt.
using UnityEngine;

public class USSequencer : MonoBehaviour {
	public float Duration = 1f;
	public float RunningTime;
	public float PlaybackRate = 1f;
	public bool IsPlaying { get; private set; }

	public void Play () {
		RunningTime = 0;
		IsPlaying = true;
		Debug.Log("sequence: play " + name);
	}

	/// <summary>Running time moves by deltaTime x PlaybackRate and stops at either end.</summary>
	void Update () {
		if (!IsPlaying)
			return;
		RunningTime = Mathf.Clamp(RunningTime + Time.deltaTime * PlaybackRate, 0, Duration);
		if (RunningTime >= Duration || RunningTime <= 0 && PlaybackRate < 0)
			IsPlaying = false;
	}
}

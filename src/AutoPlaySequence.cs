/*
 * Plays the assigned sequence once, after delay seconds counted only in frames where this
 * component is enabled and updating.
 */
using UnityEngine;

public class AutoPlaySequence : MonoBehaviour 
{
	public float delay = 1.0f;
	public USSequencer sequence;
	
	private float currentTime;
	private bool hasPlayed;
	
	void Start()
	{
		if(!sequence)
		{
			Debug.LogError("You have added an AutoPlaySequence, however you haven't assigned it a sequence", gameObject);
			return;
		}
	}
	
	void Update () 
	{
		if(hasPlayed)
			return;
		
		currentTime+=Time.deltaTime;
		// After the first Play, hasPlayed stops both the timer and any replay. With no sequence,
		// the timer keeps counting but nothing plays.
		if(currentTime >= delay && sequence)
		{
			sequence.Play();
			hasPlayed = true;
		}
	}
}

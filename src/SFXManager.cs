/*
 * Plays the game's music and sound effects. Start loops the menu theme on Music and publishes the
 * component as instance; the public methods then stop, pause or swap clips on the three sources as
 * game events call them. One-shot clips play through PlayClipAtPoint at the world origin.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour {

	public AudioClip bikeLoop;
	public AudioClip nitroOn;
	public AudioClip nitroOff;
	public AudioClip nitroOff_shift;
	public AudioClip nitroLoop;
	public AudioClip startGame;
	public AudioClip endGame;
	public AudioClip MenuSoundTheme;

	public AudioSource Music;
	public AudioSource bikeAdditional;
	public AudioSource motorSource;

	public static SFXManager instance;

	// Use this for initialization
	void Start () {
		instance = this;
		Music.clip = MenuSoundTheme;
		Music.loop = true;
		Music.Play();
	}

	public void StartGameSFXs(){
		Music.Stop();
		AudioSource.PlayClipAtPoint(startGame,Vector3.zero);
	}

	public void Crash() {
		Music.Stop();
		bikeAdditional.Stop();
		motorSource.Stop();
		AudioSource.PlayClipAtPoint(endGame,Vector3.zero);
	}

	public void Pause(bool on) {
		if(on) {
			bikeAdditional.Pause();
			motorSource.Pause();
		} else {
			bikeAdditional.Play();
			motorSource.Play();
		}
	}

	public void Nitro(bool on) {
		if(on) {
			AudioSource.PlayClipAtPoint(nitroOn,Vector3.zero);
			bikeAdditional.clip = nitroLoop;
			bikeAdditional.loop = true;
			bikeAdditional.Play();

		} else {
			AudioSource.PlayClipAtPoint(nitroOff_shift,Vector3.zero);
			// Switching nitro off plays nitroOff once without looping, replacing the nitro loop on
			// the same source.
			bikeAdditional.clip = nitroOff;
			bikeAdditional.loop = false;
			bikeAdditional.Play();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}

// Stand-in for the Unity engine's sound device, animation and rendering (UnityEngine): a sound
// prints one line, an animation state moves with time, renderers and particles keep state only.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>A named blank placeholder.</summary>
	public class AudioClip : Object {
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		public void Play () { Say("play", clip, loop); }
		public void Stop () { Say("stop", clip, false); }
		public void Pause () { Say("pause", clip, false); }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Say("play", clip, false); }

		static void Say (string verb, AudioClip clip, bool loop) {
			Console.WriteLine("sound: " + verb + " " + (clip ? clip.name : "nothing") + (loop ? " (loop)" : ""));
		}
	}

	public class AnimationState {
		public float time, speed = 1, length;
	}

	/// <summary>Each frame the playing state's time moves by speed x deltaTime within 0..length.</summary>
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] { get { return states[name]; } }
		public void AddClip (string name, float length) { states[name] = new AnimationState { length = length }; }
		public bool Play (string name) { playing = states[name]; return true; }

		void Update () {
			if (playing != null)
				playing.time = Mathf.Clamp(playing.time + playing.speed * Time.deltaTime, 0, playing.length);
		}
	}

	public class Material { public Vector2 mainTextureOffset; }

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}
}

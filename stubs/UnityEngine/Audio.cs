// Stand-in for the Unity engine: AudioSource, AudioClip. Playing prints one line, `audio: <clip> <volume>`.
using System.Globalization;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Clips are blank: one second long unless set.
		public float length = 1f;
		public int samples, channels = 1, frequency = 44100;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		bool playing;
		float started;

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			started = Time.time;
			if (!mute) Engine.Log("audio: " + clip.name + " " + volume.ToString(CultureInfo.InvariantCulture));
		}
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c != null && !mute) Engine.Log("audio: " + c.name + " " + (volume * volumeScale).ToString(CultureInfo.InvariantCulture));
		}
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void UnPause() { if (clip != null) { playing = true; } }
		public float time { get { return isPlaying ? Time.time - started : 0f; } set { started = Time.time - value; } }
		public bool isPlaying => playing && clip != null && (loop || Time.time - started < clip.length);
	}
}

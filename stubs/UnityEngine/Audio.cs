// Stand-in for the Unity engine: AudioSource, AudioClip. Playing prints one line, `audio: <clip> <volume>`.
using System.Globalization;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Clips are blank: one second long unless set.
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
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
		public void Stop() { playing = false; }
		public bool isPlaying => playing && clip != null && (loop || Time.time - started < clip.length);
	}
}

/*
 * Plays the game's sounds on a pool of AudioSources on its own object, and the music on one more,
 * looping. Effects play only while Vars.snd is 1 (Play returns null otherwise); music only while
 * Vars.bgm is 1: Update stops it when bgm goes off and starts the last music again when it comes
 * back on, so the option and pause panels only change Vars.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : Singleton<AudioManager> {

	List<AudioSource> sources = new List<AudioSource>();
	AudioSource music;

	public AudioSource Play (AudioClip clip, float volume = 1) {
		if(Vars.snd != 1)
			return null;

		AudioSource source = null;
		foreach(AudioSource s in sources) {
			if(!s.isPlaying) {
				source = s;
				break;
			}
		}
		if(source == null) {
			source = gameObject.AddComponent<AudioSource>();
			source.playOnAwake = false;
			sources.Add(source);
		}

		source.clip = clip;
		source.volume = volume;
		source.Play();
		return source;
	}

	public void Stop (AudioSource source) {
		if(source != null)
			source.Stop();
	}

	public void PlayMusic (AudioClip clip, float volume) {
		if(music == null) {
			music = gameObject.AddComponent<AudioSource>();
			music.playOnAwake = false;
			music.loop = true;
		}
		music.clip = clip;
		music.volume = volume;
		if(Vars.bgm == 1)
			music.Play();
		else
			music.Stop();
	}

	public void StopMusic () {
		if(music == null)
			return;
		music.Stop();
		music.clip = null;
	}

	// Effects playing now.
	public int AudioCount () {
		int count = 0;
		foreach(AudioSource s in sources) {
			if(s.isPlaying)
				count++;
		}
		return count;
	}

	void Update () {
		if(music == null || music.clip == null)
			return;
		if(Vars.bgm != 1 && music.isPlaying)
			music.Stop();
		else if(Vars.bgm == 1 && !music.isPlaying)
			music.Play();
	}
}

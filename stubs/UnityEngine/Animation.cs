// Stand-in for the Unity engine: Animation, AnimationState, AnimationClip, WrapMode, Animator.
// Clips are art and are not here: these keep the state the code sets and reads back, and move nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		public bool legacy = true;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f, weight = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		internal float started;
		public float length => clip != null ? clip.length : 1f;
		public float time { get { return enabled ? (Time.time - started) * speed : 0f; } set { started = Time.time - (speed != 0 ? value / speed : 0); } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
		internal bool Playing => enabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || Math.Abs(time) < length);
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		// Per instance: a clone starts with states of its own.
		Dictionary<string, AnimationState> statesMap; int statesOf;
		Dictionary<string, AnimationState> states { get { if (statesMap == null || statesOf != GetInstanceID()) { statesMap = new Dictionary<string, AnimationState>(); statesOf = GetInstanceID(); } return statesMap; } }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
				return s;
			}
		}
		public void AddClip(AnimationClip c, string name) { this[name].clip = c; }
		public int GetClipCount() => states.Count;
		public bool Play() => Play(clip != null ? clip.name : "");
		public bool Play(string name)
		{
			foreach (AnimationState o in states.Values) o.enabled = false;
			AnimationState s = this[name];
			s.enabled = true;
			s.started = Time.time;
			return true;
		}
		public bool Play(string name, PlayMode mode) => Play(name);
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
		public void Stop(string name) { this[name].enabled = false; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.started = Time.time; }
		public void Sample() { }
		public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && s.Playing;
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.Playing) return true; return false; } }
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion;
		// Per instance: a clone starts with parameters of its own.
		Dictionary<int, object> paramMap; HashSet<int> triggerSet; int paramsOf;
		Dictionary<int, object> parameters { get { Own(); return paramMap; } }
		HashSet<int> triggers { get { Own(); return triggerSet; } }
		void Own() { if (paramMap == null || paramsOf != GetInstanceID()) { paramMap = new Dictionary<int, object>(); triggerSet = new HashSet<int>(); paramsOf = GetInstanceID(); } }
		// The last state asked for by Play, as a hash (and its name when known).
		public int stateHash;
		public string stateName;

		public static int StringToHash(string name) => (int)Crc.Compute(System.Text.Encoding.UTF8.GetBytes(name ?? ""));
		public void Play(string name) { Play(name, -1, float.NegativeInfinity); }
		public void Play(string name, int layer) { Play(name, layer, float.NegativeInfinity); }
		public void Play(string name, int layer, float normalizedTime) { stateName = name; stateHash = StringToHash(name); }
		public void Play(int hash) { Play(hash, -1, float.NegativeInfinity); }
		public void Play(int hash, int layer) { Play(hash, layer, float.NegativeInfinity); }
		public void Play(int hash, int layer, float normalizedTime) { stateName = null; stateHash = hash; }
		public void CrossFade(string name, float duration) { Play(name); }
		public void SetTrigger(string name) { triggers.Add(StringToHash(name)); }
		public void SetTrigger(int id) { triggers.Add(id); }
		public void ResetTrigger(string name) { triggers.Remove(StringToHash(name)); }
		public void ResetTrigger(int id) { triggers.Remove(id); }
		public bool IsTriggerSet(string name) => triggers.Contains(StringToHash(name));
		public void SetBool(string name, bool v) { parameters[StringToHash(name)] = v; }
		public void SetBool(int id, bool v) { parameters[id] = v; }
		public bool GetBool(string name) => GetBool(StringToHash(name));
		public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && v is bool b && b;
		public void SetInteger(string name, int v) { parameters[StringToHash(name)] = v; }
		public void SetInteger(int id, int v) { parameters[id] = v; }
		public int GetInteger(string name) => GetInteger(StringToHash(name));
		public int GetInteger(int id) => parameters.TryGetValue(id, out object v) && v is int i ? i : 0;
		public void SetFloat(string name, float v) { parameters[StringToHash(name)] = v; }
		public void SetFloat(int id, float v) { parameters[id] = v; }
		public float GetFloat(string name) => GetFloat(StringToHash(name));
		public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0f;
	}

	// CRC-32 (as PNG uses it); also gives Animator.StringToHash a fixed value per name.
	internal static class Crc
	{
		static readonly uint[] table = Make();
		static uint[] Make() { var t = new uint[256]; for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; t[n] = c; } return t; }
		public static uint Compute(byte[] data, int start = 0, int count = -1)
		{
			uint c = 0xFFFFFFFF;
			if (count < 0) count = data.Length - start;
			for (int i = start; i < start + count; i++) c = table[(c ^ data[i]) & 0xFF] ^ (c >> 8);
			return c ^ 0xFFFFFFFF;
		}
	}
}

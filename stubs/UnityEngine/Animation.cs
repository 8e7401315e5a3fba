// Stand-in for the Unity engine: Animation, AnimationState, Animator.
// Clips are art and are not here: these keep the state the code sets and reads back, and move nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		// Per instance: a clone starts with states of its own.
		Dictionary<string, AnimationState> statesMap; int statesOf;
		Dictionary<string, AnimationState> states { get { if (statesMap == null || statesOf != GetInstanceID()) { statesMap = new Dictionary<string, AnimationState>(); statesOf = GetInstanceID(); } return statesMap; } }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play(string name) => true;
		public void Stop() { }
	}

	public class Animator : Behaviour
	{
		// Per instance: a clone starts with parameters of its own.
		Dictionary<int, object> paramMap; int paramsOf;
		Dictionary<int, object> parameters { get { if (paramMap == null || paramsOf != GetInstanceID()) { paramMap = new Dictionary<int, object>(); paramsOf = GetInstanceID(); } return paramMap; } }
		// The last state asked for by Play by name (null when asked by hash).
		public string stateName;

		public static int StringToHash(string name) => (name ?? "").GetHashCode();
		public void Play(string name) { stateName = name; }
		public void Play(int hash) { stateName = null; }
		public void SetBool(string name, bool v) { parameters[StringToHash(name)] = v; }
		public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out object v) && v is bool b && b;
		public void SetInteger(string name, int v) { parameters[StringToHash(name)] = v; }
	}
}

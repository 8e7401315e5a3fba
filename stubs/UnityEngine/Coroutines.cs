// Stand-in for the Unity engine: coroutine yield instructions, Coroutine and AsyncOperation.
using System.Collections;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// isDone and progress change only when Engine loads the scene, so progress goes straight from
	/// 0 to 1; Unity's progress rises during the load, and its operation also has
	/// allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
		internal Coroutine waiter;

		internal void Stop() { done = true; Engine.routines.Remove(this); }

		// runs to the next yield and records what it waits for
		internal void Advance() {
			if (done) return;
			bool more;
			try { more = it.MoveNext(); }
			catch (System.Exception e) { Engine.Report(e); more = false; }
			if (done) return;
			if (!more) {
				Stop();
				if (waiter != null && !waiter.done && waiter.owner) waiter.Advance();
				return;
			}
			frame = Time.frameCount;
			wait = it.Current;
			if (wait is IEnumerator) wait = Engine.StartRoutine(owner, (IEnumerator)wait);
			if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
			Coroutine child = wait as Coroutine;
			if (child != null) { if (child.done) wait = null; else child.waiter = this; }
		}

		internal bool Ready(bool endOfFrame) {
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || frame >= Time.frameCount) return false;
			if (wait is WaitForSeconds) return Time.time >= until - 0.0001f;
			if (wait is Coroutine) return false;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}
	}
}

// Stand-in for Vuforia: TrackableBehaviour and its event handler; the example changes a target's status with SetStatus.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		Status status = Status.NOT_FOUND;
		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
		{
			handlers.Add(handler);
		}

		// What the camera does when it finds or loses the target.
		public void SetStatus(Status s)
		{
			Status previous = status;
			status = s;
			foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, s);
		}
	}
}

// Stand-in for Vuforia's image-target tracking. Not Vuforia's code: a target holds its name and
// status, and the host, in the tracker's part, changes the status with ChangeStatus.
using System.Collections.Generic;
using UnityEngine;

public interface ITrackableEventHandler {
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour {
	public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

	/// <summary>The image target's name, set by the host as the editor would.</summary>
	public string TrackableName;
	Status status = Status.UNKNOWN;
	readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

	public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler) {
		handlers.Add(trackableEventHandler);
	}

	/// <summary>Stand-in only: the tracker sees the target in a new status and tells every handler.</summary>
	public void ChangeStatus(Status newStatus) {
		Status previous = status;
		status = newStatus;
		foreach (ITrackableEventHandler handler in handlers.ToArray()) handler.OnTrackableStateChanged(previous, newStatus);
	}
}

/*
 * Shows or hides a tracked target's content as the tracker reports it. Start registers this object
 * with the TrackableBehaviour on the same GameObject. After that, each status change arrives
 * through OnTrackableStateChanged. A status of DETECTED or TRACKED counts as found, and every
 * other status counts as lost. Found enables all child renderers and colliders and activates the
 * optional userInterface object, and lost reverses both.
 */
using UnityEngine;

public class emptyGUITrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    public TrackableBehaviour mTrackableBehaviour;
    public GameObject userInterface;
    
	void Start()
	{
		// Overwrites any inspector value. If the GameObject has no TrackableBehaviour, nothing is
		// registered and no callbacks arrive.
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
	}

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // The previous status is ignored, so a change from DETECTED to TRACKED runs the found path
        // again.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    private void OnTrackingFound()
    {        
        // Enable rendering:
				if(userInterface != null) {
					userInterface.SetActive(true);
				}
        
        // The true argument includes components on inactive children, so content hidden earlier is
        // re-enabled too.
        UnityEngine.Renderer[] rendererComponents = GetComponentsInChildren<UnityEngine.Renderer>(true);
        UnityEngine.Collider[] colliderComponents = GetComponentsInChildren<UnityEngine.Collider>(true);

        // Enable rendering:
        foreach (UnityEngine.Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        // Enable colliders:
        foreach (UnityEngine.Collider component in colliderComponents)
        {
            component.enabled = true;
        }
        
        UnityEngine.Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }

    private void OnTrackingLost()
    {        
        // Disable rendering:
		if(userInterface != null) {			
			// Deactivating the whole object hides all of its children, not only renderers.
			userInterface.SetActive(false);
		}
		
        // Colliders are disabled along with renderers, so raycasts stop hitting hidden content.
        UnityEngine.Renderer[] rendererComponents = GetComponentsInChildren<UnityEngine.Renderer>(true);
        UnityEngine.Collider[] colliderComponents = GetComponentsInChildren<UnityEngine.Collider>(true);

        // Disable rendering:
        foreach (UnityEngine.Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (UnityEngine.Collider component in colliderComponents)
        {
            component.enabled = false;
        }
        
        UnityEngine.Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
}

using UnityEngine;
using System.Diagnostics;

/// <summary>
/// Shows a target's content while it is tracked. It counts each detection and totals the tracked
/// seconds in PlayerPrefs under "&lt;name&gt;counter" and "&lt;name&gt;timer".
/// </summary>
public class DataMiningTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    public TrackableBehaviour mTrackableBehaviour;
    private float timer;
    private int counter;
    private Stopwatch s;

	void Start()
	{
		s = new Stopwatch();
		timer = 0f;
		counter = 0;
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
			// Restarted when a sighting begins, so the stopwatch measures only the current sighting;
			// going from detected to tracked leaves it running.
			if(!s.IsRunning) {
				s.Reset();
				s.Start();
			}
			
			// Runs only on the first detection in this run. Stored totals from earlier runs are
			// loaded so this run adds to them rather than replacing them.
			if(counter == 0) {
				if(PlayerPrefs.HasKey(mTrackableBehaviour.TrackableName+"timer")) {
					timer = PlayerPrefs.GetFloat(mTrackableBehaviour.TrackableName+"timer");
				}
				if(PlayerPrefs.HasKey(mTrackableBehaviour.TrackableName+"counter")) {
					counter = PlayerPrefs.GetInt(mTrackableBehaviour.TrackableName+"counter");
				}
			}
			
			counter ++;
			
		
        // Enable rendering:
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
    	s.Stop();
    	// The fraction is kept: a 2900 ms sighting adds 2.9 s.
    	timer += (s.ElapsedMilliseconds / 1000f);
		UnityEngine.Debug.Log("ImageTarget "+ mTrackableBehaviour.TrackableName +" last detected duration : "+ (s.ElapsedMilliseconds / 1000) + " seconds.");
		UnityEngine.Debug.Log("Detected "+counter+" times since application launch, total detected duration: "+timer + " seconds ");
		
		// Saved on every loss, so the totals survive if the app is killed before quitting. Nothing
		// is saved before the first detection has loaded the stored totals (counter is 0 until
		// then), so they are never overwritten with zeros.
		if(counter > 0) {
			PlayerPrefs.SetFloat(mTrackableBehaviour.TrackableName+"timer",timer);
			PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName+"counter",counter);
		}
		
        // Disable rendering:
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

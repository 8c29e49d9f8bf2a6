/*
 * Shows and hides this image target's content as tracking finds and loses it, and keeps totals for
 * this target across runs. Found states run OnTrackingFound, which turns on the interface,
 * renderers and colliders, starts timing and loads stored totals on the first find. Every other
 * state runs OnTrackingLost, which hides them and calls StopDTM to add the sighting's time and
 * write the totals to PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class shortTallManTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES 
    
    /// <summary>
    /// Count of share events, loaded from and saved under the target's Shared key.
    /// </summary>
    private int shared;
    /// <summary>
    /// Total detected seconds across runs, grown by each StopDTM call.
    /// </summary>
    private float sTimer;
    /// <summary>
    /// Number of found-status calls, stored ones included; zero means the stored totals are not
    /// loaded yet.
    /// </summary>
    private int counter;
    private System.Diagnostics.Stopwatch sStopwatch;
	
    #endregion // PRIVATE_MEMBER_VARIABLES

    #region PUBLIC_MEMBER_VARIABLES

    public TrackableBehaviour mTrackableBehaviour;
    public GameObject userInterface;

    #endregion // PUBLIC_MEMBER_VARIABLES



    #region UNTIY_MONOBEHAVIOUR_METHODS
    
    void Start()
    {
        shared = 0;

        sStopwatch = new System.Diagnostics.Stopwatch();

        sTimer = 0;

        counter = 0;

        // The inspector value is replaced by this object's component; with none, the handler is
        // never registered and gets no tracking calls.
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }
    
    #endregion // UNTIY_MONOBEHAVIOUR_METHODS


    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // DETECTED, TRACKED and EXTENDED_TRACKED count as found; every other status is handled as
        // a loss.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    /// <summary>
    /// A share counted before the first find is replaced by any stored Shared value when the totals
    /// load.
    /// </summary>
    public void OnSharedEvent()
    {
        shared++;
    }

    #endregion // PUBLIC_METHODS
    
    
    
    #region PRIVATE_METHODS

    private void OnTrackingFound()
    {
        if (userInterface != null)
        {
            userInterface.SetActive(true);
        }
        // Reset comes before Start so the measured duration covers only this sighting. A
        // change of found status within a sighting leaves the running stopwatch alone.
        if (!sStopwatch.IsRunning)
        {
            sStopwatch.Reset();
            sStopwatch.Start();
        }

        // Loads only while counter is still zero; the increment below makes it at least one, so
        // this runs once per run.
        if (counter == 0)
        {
            if (PlayerPrefs.HasKey(mTrackableBehaviour.TrackableName + "timer"))
            {
                sTimer = PlayerPrefs.GetFloat(mTrackableBehaviour.TrackableName + "timer");
            }
            if (PlayerPrefs.HasKey(mTrackableBehaviour.TrackableName + "counter"))
            {
                counter = PlayerPrefs.GetInt(mTrackableBehaviour.TrackableName + "counter");
            }
            if (PlayerPrefs.HasKey(mTrackableBehaviour.TrackableName + "Shared"))
            {
                shared = PlayerPrefs.GetInt(mTrackableBehaviour.TrackableName + "Shared");
            }
        }

        // Every found-status call counts, so DETECTED followed by TRACKED adds two.
        counter++;
        
        // Enable rendering:
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        // With true, components on inactive children are gathered too, for both renderers and
        // colliders.
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        // Enable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName +	" found");
        
    }


    private void OnTrackingLost()
    {
        if (userInterface != null)
        {
            userInterface.SetActive(false);
        }

        // Stops timing and saves the totals before the content is hidden.
        StopDTM();

        // Disable rendering:
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = false;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName +	" lost");
    }

    public void StopDTM()
    {
        sStopwatch.Stop();
        // The fraction is kept: 2,999 ms adds 2.999 seconds.
        sTimer = sTimer + (sStopwatch.ElapsedMilliseconds / 1000f);

        // Integer division truncates the logged value: 2,999 ms is logged as 2 seconds.
        UnityEngine.Debug.Log("ImageTarget " + mTrackableBehaviour.TrackableName + " last detected duration : " + (sStopwatch.ElapsedMilliseconds / 1000) + " seconds.");
        UnityEngine.Debug.Log("Detected " + counter + " times since application launch, total detected duration: " + sTimer + " seconds ");

        // Nothing is saved before the first sighting has loaded the stored totals (counter is 0
        // until then), so they are never overwritten with zeros.
        if (counter == 0) return;

        // Each key is the target's name plus a suffix, so every image target keeps its own totals;
        // the suffixes must match the loads in OnTrackingFound.
        PlayerPrefs.SetFloat(mTrackableBehaviour.TrackableName + "timer", sTimer);
        PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName + "counter", counter);
        PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName + "Shared", shared);
    }

    #endregion // PRIVATE_METHODS
}

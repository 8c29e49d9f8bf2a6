using UnityEngine;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class tallManTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES 
    
    private int shared;
    private float sTimer;
    private int counter;
    private System.Diagnostics.Stopwatch sStopwatch;
	
    #endregion // PRIVATE_MEMBER_VARIABLES



    #region PUBLIC_MEMBER_VARIABLES

    public TrackableBehaviour mTrackableBehaviour;
    public GameObject userInterface;
    public GameObject smallestWoman;
    
    /// <summary>
    /// Set once a sighting longer than one second has been counted on loss.
    /// </summary>
    private bool savedHit;
    private bool totalsLoaded;

    #endregion // PUBLIC_MEMBER_VARIABLES



    #region UNTIY_MONOBEHAVIOUR_METHODS

    void Start()
    {
        shared = 0;
    
        sStopwatch = new System.Diagnostics.Stopwatch();

        sTimer = 0;

        counter = 0;

        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            // Without this registration Vuforia never calls OnTrackableStateChanged for this
            // target.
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
        // Detected, tracked and extended-tracked count as found. Any other status counts as lost.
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
        // Reset comes before Start so the duration covers only this sighting. A change of
        // found status within a sighting leaves the running stopwatch alone.
        if (!sStopwatch.IsRunning)
        {
            sStopwatch.Reset();
            sStopwatch.Start();
        }

        // Saved totals load once, on the first find of this session.
        if (!totalsLoaded)
        {
            totalsLoaded = true;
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

        // Enable rendering:
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        // Passing true includes inactive children in both arrays.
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
        // Only sightings longer than one second raise the detection count. For example, 800 ms is
        // not counted but still adds 0.8 s to the timer.
        if (sStopwatch.ElapsedMilliseconds > 1000)
        {
            counter++;
            savedHit = true;
         }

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
        // The fraction is kept: 1,500 ms adds 1.5 seconds.
        sTimer = sTimer + (sStopwatch.ElapsedMilliseconds / 1000f);

        UnityEngine.Debug.Log("ImageTarget " + mTrackableBehaviour.TrackableName + " last detected duration : " + (sStopwatch.ElapsedMilliseconds / 1000) + " seconds.");
        UnityEngine.Debug.Log("Detected " + counter + " times since application launch, total detected duration: " + sTimer + " seconds ");

        // Nothing is saved before the first sighting has loaded the stored totals, so they are never
        // overwritten with zeros.
        if (!totalsLoaded) return;

        // Each key is the target name plus timer, counter or Shared, so targets keep separate
        // totals.
        PlayerPrefs.SetFloat(mTrackableBehaviour.TrackableName + "timer", sTimer);
        PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName + "counter", counter);
        PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName + "Shared", shared);
    }

    void OnApplicationQuit()
    {
        // Counts and saves the current sighting, with its time, if it is over one second and no loss
        // has counted one yet in this run.
        if(sStopwatch.ElapsedMilliseconds > 1000 && savedHit== false)
        {
            counter++;
            StopDTM();
        }

    }


    #endregion // PRIVATE_METHODS
}

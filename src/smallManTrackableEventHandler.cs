using UnityEngine;
using System.Diagnostics;


/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class smallManTrackableEventHandler : MonoBehaviour,
                                            ITrackableEventHandler
{
    #region PUBLIC_MEMBER_VARIABLES
    
    public TrackableBehaviour mTrackableBehaviour;
    public GameObject userInterface;
    public GameObject smallestWoman;

    private bool savedHit;
    private bool totalsLoaded;
    private int shared;
    float timer;
    int counter;
    Stopwatch s;
   
    #endregion // PUBLIC_MEMBER_VARIABLES



    #region UNTIY_MONOBEHAVIOUR_METHODS

	void Start()
	{
        shared = 0;
        // Create the stopwatch before registering, since the state callbacks use it.
        s = new Stopwatch();
        timer = 0;
        counter = 0;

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
        // DETECTED, TRACKED and EXTENDED_TRACKED all count as found. Any other status hides the
        // content and ends the timed sighting. A found call within a sighting keeps its stopwatch.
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


    #endregion // PUBLIC_METHODS

    #region P31
    /// <summary>
    /// The share count reaches storage only when StopDTM runs at the next tracking loss.
    /// </summary>
    public void OnSharedEvent()
    {
        shared++;
    }
    #endregion

    #region PRIVATE_METHODS

    void OnTrackingFound()
    {
        //IN THIS PART THE CONTENT IS ENABLED

        if (userInterface != null)
        {
            userInterface.SetActive(true);
        }

        // A change from detected to tracked is the same sighting, so a running stopwatch goes on.
        if (!s.IsRunning)
        {
            s.Reset();
            s.Start();
        }
        // Saved totals are read once, on the first sighting of this session. Keys are the trackable
        // name plus a suffix and must match the ones StopDTM writes.
        if (!totalsLoaded)
        {
            totalsLoaded = true;
            if (PlayerPrefs.HasKey(mTrackableBehaviour.TrackableName + "timer"))
            {
                timer = PlayerPrefs.GetFloat(mTrackableBehaviour.TrackableName + "timer");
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
        // With true, inactive children are included and switched as well.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Enable rendering:
        foreach(Renderer component in rendererComponents)
		{
			component.enabled = true;
		}

        // Enable colliders:
        foreach(Collider component in colliderComponents)
		{
			component.enabled = true;
		}
        
        UnityEngine.Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }


	void OnTrackingLost()
	{
        if (userInterface != null)
        {
            userInterface.SetActive(false);
        }
        // A sighting adds to the count only if it lasted over one second.
        if (s.ElapsedMilliseconds > 1000)
        {
            counter++;
            savedHit = true;
        }
        StopDTM();
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Disable rendering:
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = false;
        }

        UnityEngine.Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }

    public void StopDTM()
    {
        s.Stop();
        // The fraction is kept: 2500 ms adds 2.5 seconds.
        timer += s.ElapsedMilliseconds/1000f;
        UnityEngine.Debug.Log("ImageTarget " + mTrackableBehaviour.TrackableName + " last detected duration : " + (s.ElapsedMilliseconds / 1000) + " seconds.");
        UnityEngine.Debug.Log("Detected " + counter + " times since application launch, total detected duration: "+timer+" seconds ");
        // Nothing is saved before the first sighting has loaded the stored totals, so they are never
        // overwritten with zeros.
        if (!totalsLoaded) return;
        PlayerPrefs.SetFloat(mTrackableBehaviour.TrackableName + "timer", timer);
        PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName + "counter", counter);
        PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName + "Shared", shared);

        
    }

    void OnApplicationQuit()
    {
        // An open sighting over one second is counted at quit, and saved with its time, only if none
        // was counted earlier this session.
        if (s.ElapsedMilliseconds > 1000 && !savedHit)
        {
            counter++;
            StopDTM();
        }
    }

    #endregion
}

using UnityEngine;
using System.Diagnostics;


/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class humanTrackableEventHandler : MonoBehaviour,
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
        // The stopwatch must exist before registering, because the state callbacks read it.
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
        // These three statuses count as found. Any other status hides the content and closes the
        // timed sighting. Going from DETECTED to TRACKED keeps timing the same sighting.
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
    /// Shares are only written to storage in StopDTM, so a share persists at the next tracking
    /// loss.
    /// </summary>
    public void OnSharedEvent()
    {
        shared++;
    }
    #endregion

    #region PRIVATE_METHODS

    /// <summary>
    /// smallestWoman must be assigned and carry a HeadLookController. userInterface may be left
    /// empty.
    /// </summary>
    void OnTrackingFound()
    {
        //IN THIS PART THE CONTENT IS ENABLED
        smallestWoman.GetComponent<HeadLookController>().enabled = true;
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
        // Stored totals are loaded once, on the first sighting of this session. Keys are the
        // trackable name plus a suffix and must match those written in StopDTM.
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
        // Passing true includes inactive children, so they are toggled too.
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
        smallestWoman.GetComponent<HeadLookController>().enabled = false;
        if (userInterface != null)
        {
            userInterface.SetActive(false);
        }
        // Only sightings longer than one second add to the count.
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
        // The fraction is kept, so a 2500 ms sighting adds 2.5.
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
        // A sighting over one second still open at quit is counted, and saved with its time, only if
        // no sighting was counted earlier this session.
        if (s.ElapsedMilliseconds > 1000 && !savedHit)
        {
            counter++;
            StopDTM();
        }
    }

    #endregion
}

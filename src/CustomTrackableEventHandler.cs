using UnityEngine;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class CustomTrackableEventHandler : MonoBehaviour,
                                            ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
    
    public TrackableBehaviour mTrackableBehaviour;
    
    #endregion // PRIVATE_MEMBER_VARIABLES

    #region PRIVATE_MEMBER_VARIABLES

    /// <summary>
    /// Counts up every frame in Update.
    /// </summary>
    private float mSecondsSinceLost = 0.0f;
    private int shared;
    private float sTimer;
    private int counter;
    private System.Diagnostics.Stopwatch sStopwatch;

    #endregion // PRIVATE_MEMBER_VARIABLES

    #region UNTIY_MONOBEHAVIOUR_METHODS

    public GameObject snakeModel;
    public GameObject turnTable;
    public GameObject snakeHead;
    public Transform controller;
    public Transform flareTrigger;

    public Transform backgroundAudioClip;
    public GameObject snakeGUI;

    void Start()
    {
        shared = 0;

        sStopwatch = new System.Diagnostics.Stopwatch();
        
        sTimer = 0;

        counter = 0;

        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        // Hides the GUI, renderers and colliders until the target is first found.
        OnTrackingLost();
    }

    // Update is called once per frame
    void Update()
    {
        mSecondsSinceLost += Time.deltaTime;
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
        // Detected, tracked and extended-tracked count as found. Any other status hides the snake,
        // resets it and stops the music.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
                       
            //Make sure background music plays
            if(!backgroundAudioClip.audio.isPlaying)
            {
                
                backgroundAudioClip.GetComponent<AudioSource>().Play();
            }

            

        }
        else
        {
            OnTrackingLost();
            
            // Runs snakeReset by name on the Controller. DontRequireReceiver means a missing
            // method raises no error.
            controller.GetComponent<Controller>().SendMessage("snakeReset", SendMessageOptions.DontRequireReceiver);
            backgroundAudioClip.GetComponent<AudioSource>().Stop();
            // Head-look stays off while the target is hidden. pauseHeadControl turns it back on
            // after the next snakeOpen finishes.
            controller.gameObject.GetComponent<Controller>().SwitchHeadControl(false);
            

        }

    }

    #endregion // PUBLIC_METHODS

    //shares
    public void OnSharedEvent()
    {
        // The share count is saved under the target name plus "Shared" on the next loss.
        shared += 1;
    }



    #region PRIVATE_METHODS

    private void OnTrackingFound()
    {
        //activate GameUI
        //external Script to make sure UI only loads when OnTrackingFound
        //otherwise UI coule SetActive offscreen, creating lots of onscreen problems
        if (snakeGUI != null)
        {
            snakeGUI.SetActive(true);
        }
        
        // Reset comes before Start so the duration covers only this sighting. A change of
        // found status within a sighting leaves the running stopwatch alone.
        if (!sStopwatch.IsRunning)
        {
            sStopwatch.Reset();
            sStopwatch.Start();
        }

        // Saved totals load only on the first sighting after launch, while counter is 0. Later
        // sightings keep the in-memory values.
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


        counter++;
        
        // Enable rendering:
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
        // Without a true argument only active children are included, so renderers on inactive
        // objects stay as they were.
        Collider[] colliderComponents = GetComponentsInChildren<Collider>();

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        // Enable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }
        
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName +
            	" found");

    }


    private void OnTrackingLost()
    {
        //fail safe for OnTrackingFound script, turn off the GUI
        if (snakeGUI !=null)
        {
            snakeGUI.SetActive(false);
        }

        StopDTM();

        // Disable rendering:
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
        Collider[] colliderComponents = GetComponentsInChildren<Collider>();
        
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = false;
        }


        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName +
            	" lost");
    }
    public void StopDTM()
    {
        sStopwatch.Stop();
        // The fraction is kept: 2,999 ms adds 2.999 seconds.
        sTimer = sTimer + (sStopwatch.ElapsedMilliseconds / 1000f);

        UnityEngine.Debug.Log("ImageTarget " + mTrackableBehaviour.TrackableName + " last detected duration : " + (sStopwatch.ElapsedMilliseconds / 1000) + " seconds.");
        UnityEngine.Debug.Log("Detected " + counter + " times since application launch, total detected duration: " + sTimer + " seconds ");

        // Nothing is saved before the first sighting has loaded the stored totals (counter is 0
        // until then), so they are never overwritten with zeros.
        if (counter == 0) return;

        // The keys are the target name plus timer, counter or Shared, and are read back in
        // OnTrackingFound.
        PlayerPrefs.SetFloat(mTrackableBehaviour.TrackableName + "timer", sTimer);
        PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName + "counter", counter);
        PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName + "Shared", shared);
    }

    #endregion // PRIVATE_METHODS
}

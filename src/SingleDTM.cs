/*
 * Keeps one target's total viewing time, view count and share count and saves them to PlayerPrefs.
 * The keys are the target name plus "timer", "counter" and "Shared", which DMController reads.
 * Awake zeroes the fields, and Start starts the stopwatch, loads the stored totals and counts one
 * more view. StopDTM runs on quit or when called directly. mTrackableBehaviour must be assigned in
 * the inspector because it is never looked up.
 */
using UnityEngine;
using System.Diagnostics;

public class SingleDTM : MonoBehaviour
{
  	private int shared;
	private float timer;
    private int counter;
    private Stopwatch s;
    public TrackableBehaviour mTrackableBehaviour;
	// Use this for initialization
	void Awake () {
		shared = 0;

		s = new Stopwatch();
		timer = 0f;
		counter = 0;
	}

    void Start()
    {
		 
			s.Reset();
			s.Start();
			
			// Always true here, since Awake has just set counter to 0.
			if(counter == 0) {
				if(PlayerPrefs.HasKey(mTrackableBehaviour.TrackableName+"timer")) {
					timer = PlayerPrefs.GetFloat(mTrackableBehaviour.TrackableName+"timer");
				}
				if(PlayerPrefs.HasKey(mTrackableBehaviour.TrackableName+"counter")) {
					counter = PlayerPrefs.GetInt(mTrackableBehaviour.TrackableName+"counter");
				}
				
				if(PlayerPrefs.HasKey(mTrackableBehaviour.TrackableName+"Shared")) {
					shared = PlayerPrefs.GetInt(mTrackableBehaviour.TrackableName+"Shared");
				}
			}
			
			counter ++;
    }

    public void OnSharedEvent ()
    {
      // Only changes memory; the value is stored at the next StopDTM.
      shared += 1;        
    }

	
	void OnApplicationQuit () {
		StopDTM ();
	}
	
	public void StopDTM() {	
        s.Stop();
    	// The fraction of the last second is kept.
    	timer += (s.ElapsedMilliseconds / 1000f);
		UnityEngine.Debug.Log("ImageTarget "+ mTrackableBehaviour.TrackableName +" last detected duration : "+ (s.ElapsedMilliseconds / 1000) + " seconds.");
		UnityEngine.Debug.Log("Detected "+counter+" times since application launch, total detected duration: "+timer + " seconds ");

		// Overwrites the stored totals with the running ones, which already include what Start
		// loaded.
		PlayerPrefs.SetFloat(mTrackableBehaviour.TrackableName+"timer",timer);
		PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName+"counter",counter);
		PlayerPrefs.SetInt(mTrackableBehaviour.TrackableName+"Shared",shared);
	}
}

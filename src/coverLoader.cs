/*
 * When this object's renderer becomes visible, shows a progress dialog, waits a frame and starts
 * loading sceneName asynchronously.
 */
using UnityEngine;
using System.Collections;

public class coverLoader : MonoBehaviour {
	
	public string sceneName;
	
	private bool isRunning;
	
	void Update() {
		if(renderer.isVisible && !isRunning) {
			StartCoroutine(Loader());
		}
	}
	IEnumerator Loader() {
		// Prevents Update from starting a second load.
		isRunning = true;
		EtceteraAndroid.showProgressDialog("Activity","Loading...");
		yield return null;
		Application.LoadLevelAsync(sceneName);
	}
}

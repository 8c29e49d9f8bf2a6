/*
 * When this object's renderer becomes visible, shows a progress dialog, waits a frame, restores
 * normal time scale and loads sceneName.
 */
using UnityEngine;
using System.Collections;

public class backToMain : MonoBehaviour {
	
	public string sceneName;

	private bool isRunningAndVisible;

	void Update() {
		if(renderer.isVisible && !isRunningAndVisible) {
			StartCoroutine(Loader());
		}
	}
	IEnumerator Loader() {
		// Set first so later Update frames do not start another load.
		isRunningAndVisible = true;
		EtceteraAndroid.showProgressDialog("Activity","Loading...");
		yield return null;
		Time.timeScale = 1;
		Application.LoadLevel(sceneName);
	}
}

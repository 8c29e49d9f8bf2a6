/*
 * When its renderer first becomes visible, shows a loading dialog and loads the bodyparts scene.
 */
using UnityEngine;
using System.Collections;

public class bdTrigger : MonoBehaviour {
	private bool bodyParts=true;
	// Update is called once per frame
	void Update () {
		if (this.renderer.isVisible&&bodyParts)
			StartCoroutine(Loader());
	}
	
	IEnumerator Loader(){
		// Cleared at once so Update starts this only once.
		bodyParts=false;
		EtceteraAndroid.showProgressDialog("Activity","Loading...");
		yield return null;
		Application.LoadLevelAsync("bodyparts");
	}
}

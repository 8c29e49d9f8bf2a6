/*
 * If an ARCamera object exists at startup, destroys it after 0.1 seconds and loads myScene 0.3
 * seconds later; otherwise nothing is loaded.
 */
using UnityEngine;
using System.Collections;

public class vuforiaDisabler : MonoBehaviour {

public string myScene;
public GameObject vuforia;
private bool isDestroyed;

	void Awake() {

		vuforia = GameObject.Find("ARCamera");

	}


	void Start () {
	
		if(vuforia != null){
		StartCoroutine(cameraEnabler());
		}

	}

	IEnumerator cameraEnabler(){

		yield return new WaitForSeconds(0.1f);

		Destroy(vuforia);

		yield return new WaitForSeconds(0.3f);

		Application.LoadLevel(myScene);

	}

}

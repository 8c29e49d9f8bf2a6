/*
 * Passes trigger contacts from objects tagged CameraTarget on to the Controller on controller. It
 * starts that Controller's flare-in coroutine by name on enter, its flare-loop coroutine on each
 * stay callback, and its flare-out coroutine on exit.
 */
using UnityEngine;

public class FlareTrigger : MonoBehaviour {

public Transform controller;
public Transform theCamera;

	void Awake () {

	
     // Needs an object tagged MainCamera in the scene when Awake runs.
     theCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;

    

	}


	void OnTriggerEnter(Collider collider) {

		if(collider.transform.gameObject.CompareTag("CameraTarget")) {
		
			controller.GetComponent<Controller>().StartCoroutine("playSnakeFlareIn");

		}
	}

	void OnTriggerStay(Collider collider){
		if(collider.transform.gameObject.CompareTag("CameraTarget")) {
		
			controller.GetComponent<Controller>().StartCoroutine("playSnakeFlareLoop");

		}
	}

	void OnTriggerExit(Collider collider) {

		if(collider.transform.gameObject.CompareTag("CameraTarget")) {
		
			controller.GetComponent<Controller>().StartCoroutine("playSnakeFlareOut");

		}
	}




}

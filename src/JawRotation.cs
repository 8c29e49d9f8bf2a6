/*
 * Each late update adds a turn about the local x axis equal to the camera distance clamped to
 * 5–10, so the rotation builds up, and logs that distance.
 */
using UnityEngine;

public class JawRotation : MonoBehaviour {

public Transform theCamera;

	void Start () {
	}
	
	void Update () {
	
	}



	void LateUpdate(){
	

		transform.RotateAroundLocal(Vector3.right,Mathf.Clamp(Vector3.Distance(theCamera.position,transform.position),5.0f,10.0f));
		Debug.Log(Vector3.Distance(theCamera.position,transform.position));

	}

}

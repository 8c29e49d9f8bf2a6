/*
 * Each late update points this object's forward axis straight at target's position.
 */
using UnityEngine;

public class ModelRotate : MonoBehaviour {


	public Transform target;

	public float targetAngle;


	void Start () {
		
	}
	
	void Update () {
	
	}

	void LateUpdate(){

	
		transform.rotation = Quaternion.LookRotation(target.position - transform.position); // --- MAIN FOLLOW SNAKE

	}
}

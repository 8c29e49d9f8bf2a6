/*
 * Adds mouse movement into currentDirection with each axis clamped to -1..1 (0.8 plus 0.5 gives
 * 1), then turns this object to face target.
 */
using UnityEngine;

public class SnakeController : MonoBehaviour {


	public Transform target;
	
	public Vector3 currentDirection = Vector3.forward;
	
	
	private void LateUpdate(){

		currentDirection.x = Mathf.Clamp(
			currentDirection.x + Input.GetAxis("Mouse X"),
			-1f, 1f);

		currentDirection.y = Mathf.Clamp(
			currentDirection.y + Input.GetAxis("Mouse Y"),
			-1f, 1f);	        

		transform.rotation = Quaternion.LookRotation(target.position - transform.position); // --- MAIN FOLLOW SNAKE

	}
}

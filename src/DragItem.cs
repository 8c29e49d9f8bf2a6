/*
 * Moves its object in X and Y with a one-finger drag, scaled by speed and frame time.
 */
using UnityEngine;
using System.Collections;// Allow the use of IEnumerators.

public class DragItem : MonoBehaviour {
	
	public float speed;
	public bool isMirrored;
	private float myX;
	private float myY;

	// Update is called once per frame
	void Update () {
		
		if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Moved) {
			if(isMirrored){
				myX = Input.touches[0].deltaPosition.x * speed * Time.deltaTime;
			}else{
				// Unmirrored reverses X: delta 10, speed 2, frame 0.02 s gives -0.4.
				myX = -(Input.touches[0].deltaPosition.x * speed * Time.deltaTime);
			}
			myY = Input.touches[0].deltaPosition.y * speed * Time.deltaTime;
			transform.Translate(new Vector3(myX,myY,0));
		}
	}
}

using UnityEngine;
using System.Collections;// Allow the use of IEnumerators.

public class DragItem1 : MonoBehaviour {
	
	public float speed;
	private float myX;
	private float myY;
	
	// Update is called once per frame
	void Update () {
		
		// Only a moving finger moves it; a finger held still leaves it where it is.
		if (Input.touchCount == 1 ) {
			if (Input.touches[0].phase == TouchPhase.Moved){
				myX = Input.touches[0].deltaPosition.x * speed * Time.deltaTime;
				myY = Input.touches[0].deltaPosition.y * speed * Time.deltaTime;
				transform.Translate(new Vector3(myX,myY,0));
			}
		}
	}
}

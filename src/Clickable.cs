/*
 * Pressing a clickable-tagged object starts its parent's snakeOpen animation immediately.
 */
using UnityEngine;

public class Clickable : MonoBehaviour {
		
	void OnMouseDown () {
		if(CompareTag("clickable"))
			transform.parent.animation.CrossFadeQueued("snakeOpen", 0.5f, QueueMode.PlayNow);
	}
	
}

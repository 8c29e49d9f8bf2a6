using UnityEngine;

/// <summary>
/// Pinch zoom that scales this object evenly on all three axes, limited by minScale and maxScale.
/// </summary>
public class ZoomPitch : MonoBehaviour {
	public float minScale;
	public float maxScale;
	public float factor;
	public float magnitude;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// This is the length of the scale vector. A uniform scale s gives s·√3, so (1,1,1) gives
		// about 1.73, and the limits are compared against this length.
		magnitude = transform.localScale.magnitude; 
		// If there are two touches on the device...
		if(Input.touchCount == 2) {
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;
			
        	// If the scale is at least the minimum and the touches are moving together...
			if(transform.localScale.magnitude >= minScale && deltaMagnitudeDiff <= 0) {
				// The limit is checked before the step is applied, so a single frame can carry the
				// scale past minScale or maxScale.
				transform.localScale += new Vector3(deltaMagnitudeDiff*factor,deltaMagnitudeDiff*factor,deltaMagnitudeDiff*factor);
			}
		
			// If the scale is at most the maximum and the touches are moving apart...
			if(transform.localScale.magnitude <= maxScale && deltaMagnitudeDiff > 0) {
				transform.localScale += new Vector3(deltaMagnitudeDiff*factor,deltaMagnitudeDiff*factor,deltaMagnitudeDiff*factor);
			}
			
		}
	}
}

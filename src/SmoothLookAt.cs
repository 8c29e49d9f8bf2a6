using UnityEngine;

//a script to attach to a gameobject to make it look at another object
//the with values to dampen how quickly the target is looked at 
//it can be left to look directly without damping if wanted

[AddComponentMenu("Camera-Control/Smooth Look At CS")]

public class SmoothLookAt : MonoBehaviour {
	 
	public Transform target;
	private Color color;
	private Transform _myTransform;     // cached transform of the object
	public float damping = 6.0f;
	public bool smooth = true;
	public float minDistance = 10.0f;
	public string property = string.Empty;
	private float alpha = 1.0f;
	
	void Awake()
	{
		_myTransform = this.transform;                                  // store the transform in our variable
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	void LateUpdate () {
		// The test uses Unity's object check, so an unassigned or destroyed target skips all
		// turning.
		if (target) {
			// Each frame the rotation covers smoothDeltaTime * damping of the remaining angle; at
			// 60 fps with damping 6 that is about a tenth.
			if (smooth)
			{
				// rotate the object to look at the target point
		        Quaternion rotPoint = Quaternion.LookRotation( target.position - _myTransform.position );
				
		        // interpolate position, rotation
		        _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotPoint, Time.smoothDeltaTime * damping);
			}
			else
			{
				// Without smoothing, the object's negative z axis is aimed straight at the target
				// in one step.
				Quaternion toRotation = Quaternion.FromToRotation(-Vector3.forward, (target.position - _myTransform.position).normalized);
				_myTransform.rotation = toRotation;
				
				var distance = Vector3.Distance(target.position, _myTransform.position);
				
				// Alpha eases toward 0 inside minDistance and back toward 1 beyond it, about 3% of
				// the gap per frame at 60 fps.
				if (distance < minDistance) 
				{ 
					alpha = Mathf.Lerp(alpha, 0.0f, Time.smoothDeltaTime * 2);
				}
				else
				{ 
					alpha = Mathf.Lerp(alpha, 1.0f, Time.smoothDeltaTime * 2);
				}
			} 
		}
	}
}

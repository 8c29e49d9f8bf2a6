using UnityEngine;

public class SnakeWiggler : MonoBehaviour {
	
	
	public float amount;
	
	
	void Start () {
		
	}
	
	void LateUpdate(){
		
		
		// Clamp(1,1,amount) is amount when it is below 1, else 1; y and z are zeroed each frame.
		transform.position = new Vector3(transform.position.x * Mathf.Clamp(1,1,amount),0,0);
		
		
	}

}

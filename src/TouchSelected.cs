/*
 * Exposes this object's transform through Selected; the Unity callbacks do nothing.
 */
using UnityEngine;

public class TouchSelected : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}

	public Transform Selected(){
		
		return transform; }
}

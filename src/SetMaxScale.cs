using UnityEngine;

/// <summary>
/// Only stores a maximum scale value for other scripts; it applies no limit itself.
/// </summary>
public class SetMaxScale : MonoBehaviour {

	public float myMaxScale;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

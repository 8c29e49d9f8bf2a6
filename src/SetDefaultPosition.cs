/*
 * Records the object's starting world position and local scale in Start so reset can put both back
 * later.
 */
using UnityEngine;

public class SetDefaultPosition : MonoBehaviour {

	public float myXpos,myYpos,myZpos,myXscale,myYscale,myZscale;
	public Vector3 myDefaultPosition;
	public Vector3 myDefaultScale;

	// Use this for initialization
	void Start () {
		myXpos = transform.position.x;
		myYpos = transform.position.y;
		myZpos = transform.position.z;
		myXscale = transform.localScale.x;
		myYscale = transform.localScale.y;
		myZscale = transform.localScale.z;
		myDefaultPosition = new Vector3(myXpos,myYpos,myZpos);
		myDefaultScale = new Vector3(myXscale,myYscale,myZscale);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Restores the values captured in Start; position is set in world space and scale locally,
	/// matching how they were read.
	/// </summary>
	void reset(){
		transform.position = myDefaultPosition;
		transform.localScale = myDefaultScale;
	}
}

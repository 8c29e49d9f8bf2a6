/*
 * Loads the texture named by the received string from the Resources folder "eventPictures" and
 * puts it on this object's material.
 */
using UnityEngine;

public class pictureSelection : MonoBehaviour {
	
	public Texture2D eventImage;
	
	/// <summary>
	/// Called by name through SendMessage from clickEvent.
	/// </summary>
	void changeMaterial(string imageNameValue) {
		// Returns null if no such texture exists, and null is then assigned.
		eventImage = Resources.Load("eventPictures/"+imageNameValue, typeof(Texture2D)) as Texture2D;
			
		renderer.material.mainTexture = eventImage;
	}
}

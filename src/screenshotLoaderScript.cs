/*
 * Sizes its object to the screen, closes the progress dialog, then textures it with Screenshot.png
 * from persistent storage.
 */
using UnityEngine;
using System.Collections;

public class screenshotLoaderScript : MonoBehaviour {
	public float scaleFactor;
	private string imagePath;
	// Use this for initialization
	IEnumerator Start() {
		scaleFactor=1.7f;
		// A 1000x600 screen gives X 1.7 and Z 1.02; Y is zero.
		this.transform.localScale=new Vector3(((float)Screen.width/1000)*scaleFactor,0,((float)Screen.height/1000)*scaleFactor);
		EtceteraAndroid.hideProgressDialog();
		string url = "file://" + Application.persistentDataPath + "/Screenshot.png";
		WWW www = new WWW(url);
		yield return www;
		this.renderer.material.mainTexture = www.texture;
	}
}

/*
 * Closes the progress dialog, then textures its object with Screenshot.png from persistent
 * storage, keeping its scale.
 */
using UnityEngine;
using System.Collections;

public class screenshotLoaderScript2 : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		EtceteraAndroid.hideProgressDialog();
		string url = "file://" + Application.persistentDataPath + "/Screenshot.png";
		WWW www = new WWW(url);
		yield return www;
		this.renderer.material.mainTexture = www.texture;
	}
}

/*
 * Shows ScreenshotFoot.jpg scaled to the screen, copies it to the gallery as Foot.png, then
 * returns to 2_addParts five seconds later.
 */
using UnityEngine;
using System.Collections;

public class screenshotLoaderScript3 : MonoBehaviour {
	public float scaleFactor;
	
	IEnumerator Start() {
		scaleFactor=1.7f;
		EtceteraAndroid.hideProgressDialog();
		this.transform.localScale=new Vector3(((float)Screen.width/1000)*scaleFactor,0,((float)Screen.height/1000)*scaleFactor);
		
		string url = "file://" + Application.persistentDataPath + "/ScreenshotFoot.jpg";
		WWW www = new WWW(url);
		// Resumes once the file request finishes, so the texture below is available.
		yield return www;
		this.renderer.material.mainTexture = www.texture;
		StartCoroutine("PauseAndGoBack");
		EtceteraAndroid.saveImageToGallery(Application.persistentDataPath + "/ScreenshotFoot.jpg","Foot.png");
	}
	
	IEnumerator PauseAndGoBack(){
		yield return new WaitForSeconds(5.0f);
		Application.LoadLevel("2_addParts");	
	}
}

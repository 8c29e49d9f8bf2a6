/*
 * Handles touches on visible "eventButton" objects hit by a raycast from the main camera. When a
 * touch begins, it plays a click, stores the object's name and sets buttonUp on the second
 * material. When a touch ends, it sets buttonDown and pauses the planet's spinner. It then asks
 * the picture viewer to show the stored image, plays a tween, and re-enables the spinner one
 * second later. Start needs objects tagged "planet" and "factpicture" to exist.
 */
using UnityEngine;
using System.Collections;

public class clickEvent : MonoBehaviour {

	// Use this for initialization
	
	public Texture2D buttonUp;
	public Texture2D buttonDown;
	
	/// <summary>
	/// Static, so every instance shares it; the latest began touch sets it.
	/// </summary>
	public static string imageName;
	
	private Vector2 touchPos;
	private GameObject animatedEarth;
	private GameObject pictureViewer;
	
	public AudioClip click;
	
	private DraggableObjectSpinner dragger;
	
	void Start () {
		
		animatedEarth = GameObject.FindWithTag("planet");
		pictureViewer = GameObject.FindWithTag("factpicture");
		dragger = animatedEarth.GetComponent<DraggableObjectSpinner>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
            // Every current touch is tested each frame, so two fingers can trigger both branches
            // in one frame.
            foreach (Touch touch in Input.touches) {
				touchPos = touch.position;
				Ray ray = UnityEngine.Camera.main.ScreenPointToRay(touchPos);
				RaycastHit hit = new RaycastHit();
				
				if(Physics.Raycast(ray, out hit, Mathf.Infinity)) {
						if(touch.phase == TouchPhase.Began && hit.collider.tag == "eventButton" && hit.collider.tag != "planet" && hit.collider.gameObject.renderer.isVisible) {
							audio.PlayOneShot(click);
							imageName = hit.collider.gameObject.name;

							// Requires the renderer to have at least two materials.
							hit.collider.gameObject.renderer.materials[1].SetTexture("_MainTex",buttonUp);
						} else if(touch.phase == TouchPhase.Ended && hit.collider.tag == "eventButton" && hit.collider.tag != "planet" && hit.collider.gameObject.renderer.isVisible) {
							hit.collider.gameObject.renderer.materials[1].SetTexture("_MainTex",buttonDown);
							dragger.enabled = false;
							StartCoroutine(hitAction());
						}
				}
				
			}
		}
	}
	
	IEnumerator hitAction(){
		pictureViewer.SendMessage("changeMaterial", imageName);
		GetComponent<UIButtonTween>().Play (true);
		
		// The spinner stays disabled for this second, while the tween plays.
		yield return new WaitForSeconds(1.0f);
		dragger.enabled = true;
	}
}

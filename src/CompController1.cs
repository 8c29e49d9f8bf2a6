/*
 * Runs a photo-decoration screen. The user takes a photo through the EtceteraAndroid plugin, and
 * it becomes testPlane's texture; the user then shows overlay parts from bodyParts with checkboxes
 * and drags, flips and pinch-scales the selected one by touch. lastTouchedObject is the shared
 * selection that Switch, OnTouchDown, OnTouch, OnBinButton, Flip, OnResetButton and PintchAndScale
 * read or write, and oldTouchedObject lets a drag start only once that selection is confirmed.
 * Saving runs captureScreenShot, which hides the UI, captures the screen, copies the file to
 * external storage and the gallery, resets the scene and asks whether to share;
 * OnAlertButtonClicked acts on the answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class CompController1 : MonoBehaviour {
    
    /// <summary>
    /// Kept as a field so the screenshot's bytes can be read after the coroutine yields on this
    /// request.
    /// </summary>
    WWW www;
    /// <summary>
    /// Per-save gallery name made from the current time as day-month-year then hour.minute.second.
    /// </summary>
    string filename;

    private string url = string.Empty;
    public static string screenshotFilename = "Screenshot.png"; // a file name to store the texture
    public GameObject dtmSensor;

	public UITexture testPlane;
	private string imagePath;

	public float scaleFactor;

	/// <summary>
	/// The eight part checkboxes map by position to bodyParts: face 0, mouth 1, afro 2, eyes 3,
	/// beard 4, mohican 5, nose 6, tongue 7. OnBinButton and Switch rely on that order.
	/// </summary>
	public UICheckbox beardButton;
	public UICheckbox mohicanButton;
	public UICheckbox noseButton;
	public UICheckbox tongueButton;
    public UICheckbox faceButton;
	public UICheckbox mouthButton;
	public UICheckbox afroButton;
	public UICheckbox eyesButton;
	public GameObject GarrarioLogo;
    public GameObject GarrarioSite;
    public UIButton cameraButton;
    public UIButton saveButton;
    public UIButton binButton;
    public UIButton resetPartButton;
    /// <summary>
    /// Hidden during capture and shown again afterwards through SwitchButtons.
    /// </summary>
    public GameObject[] UIButtons;
	public UICheckbox flipItemButton;



	/// <summary>
	/// Index 0 is the fallback selection whenever nothing else is chosen. OnTouchDown matches a
	/// part by its collider, and dragging moves the part's parent transform.
	/// </summary>
	public GameObject[] bodyParts;
	public GameObject[] crosshairs;

	/// <summary>
	/// These tweens play forward when a photo loads and in reverse after a save.
	/// </summary>
	public TweenPosition leftContainer;
	public TweenPosition bottomContainer;
	public TweenPosition binContainer;
	public TweenPosition pictureContainer;
    public TweenPosition closeContainer;

	public string CurrentLanguage;

	
	public Texture2D initTex;
	public Camera bodyCamera;

    /// <summary>
    /// Smallest x the dragged part's parent is pushed back to; see OnTouch.
    /// </summary>
    public float xLimit = -0.65f;
	
	/// <summary>
	/// Current selection; ResetBodyParts sets it to bodyParts[0] in Awake when bodyParts is not
	/// empty, before any input arrives.
	/// </summary>
	Transform lastTouchedObject;
	/// <summary>
	/// Selection as of the previous touch. OnTouch moves a part only when this equals
	/// lastTouchedObject, so after a selection change the first drag frame only arms the move.
	/// </summary>
	Transform oldTouchedObject;
	UICheckbox lastTouchedButton;

	/// <summary>
	/// Compared against localScale.magnitude rather than one axis. A uniform scale s has magnitude
	/// s·√3, so scale 1 reads about 1.732.
	/// </summary>
	public float minScale;
	public float maxScale;
	public float factor;

	/// <summary>
	/// Refreshed every frame in Update; captureScreenShot shows the logo objects only when this is
	/// not "portraitGUI".
	/// </summary>
	string portraitOriented;
	public GameObject shareManager;
	
	//PRIVATE
	
	private float myX;
	private float myY;
	private Collider[] partsColliders;

	Vector3 pos;



		
	/// <summary>
	/// Shows the placeholder texture and hides every part, leaving bodyParts[0] as the selection
	/// before Start runs.
	/// </summary>
	void  Awake (){

		//assign the initial tex

		testPlane.mainTexture = initTex;
        ResetBodyParts();
	}
	


	void Start () {
	
        url = Application.persistentDataPath + "/Screenshot.png"; // store the path
        // The tag lookup replaces any inspector value; if no object has the tag this becomes null,
        // which openXcodeSharePage checks.
        shareManager = GameObject.FindGameObjectWithTag("shareManager");

        EtceteraAndroid.hideProgressDialog ();
        // Part checkboxes and edit buttons stay off until imageLoaded turns them on after a photo
        // arrives.
        DisableButtons();

        GarrarioLogo.SetActive(false);
        GarrarioSite.SetActive(false);
	}
	

	
	public void OnCameraButton () {
			
		// The coroutine only hides parts and opens the camera prompt; the picture itself arrives
		// later through imageLoaded.
		StartCoroutine("getPicture");					
				
	}


    public void OnResetButton()
    {
        // BroadcastMessage reaches the selected part and all of its children. DontRequireReceiver
        // keeps the call silent when none of them handles "reset".
        lastTouchedObject.BroadcastMessage("reset", SendMessageOptions.DontRequireReceiver);
        Debug.Log("reset positions button pressed");
    }

    /// <summary>
    /// Stops the sensor object, shows a progress dialog and loads another scene.
    /// </summary>
    private void OnClose()
    {
        dtmSensor.SendMessage("StopDTM");
        EtceteraAndroid.showProgressDialog("Loading", "Main Feature");
        Application.LoadLevel("vuforiaInstantiator");
    }
	/// <summary>
	/// Hides the selected part and unticks its checkbox by comparing the part's name with bodyParts
	/// in index order; the first name match wins, so parts need distinct names.
	/// </summary>
	public void OnBinButton () {
		
		if (lastTouchedObject != null){
			
			lastTouchedObject.gameObject.SetActive(false);
			
			if (lastTouchedObject.gameObject.name == bodyParts[0].gameObject.name){
				
				faceButton.isChecked = false;
				
			}else if(lastTouchedObject.gameObject.name == bodyParts[1].gameObject.name){
				
				mouthButton.isChecked = false;
				
			}else if(lastTouchedObject.gameObject.name == bodyParts[2].gameObject.name){
				
				afroButton.isChecked = false;
				
			}else if(lastTouchedObject.gameObject.name == bodyParts[3].gameObject.name){
				
				eyesButton.isChecked = false;
				
			}else if(lastTouchedObject.gameObject.name == bodyParts[4].gameObject.name){
				
				beardButton.isChecked = false;
				
			}else if(lastTouchedObject.gameObject.name == bodyParts[5].gameObject.name){
				
				mohicanButton.isChecked = false;
				
			}else if(lastTouchedObject.gameObject.name == bodyParts[6].gameObject.name){
				
				noseButton.isChecked = false;
				
			}else if(lastTouchedObject.gameObject.name == bodyParts[7].gameObject.name){
				
				tongueButton.isChecked = false;
				
			} 
			
			Debug.Log(lastTouchedObject);
			
		}
	}




	public void OnSaveButton () {
		

				StartCoroutine("captureScreenShot");
			Debug.Log("Save Button Pressed");
		
	}	

    /// <summary>
    /// UICheckbox.current tells which checkbox fired. Unticked gives texture scale (-1,-1) and
    /// ticked gives (1,-1), so Y stays -1 and only X mirrors between the two states.
    /// </summary>
    public void Flip()
    {
        UICheckbox checkbox = UICheckbox.current;

        if (checkbox == flipItemButton && !checkbox.isChecked)
        {
            lastTouchedObject.renderer.material.mainTextureScale = new Vector2(-1,-1);
        }
        else if (checkbox == flipItemButton && checkbox.isChecked)
        {
            lastTouchedObject.renderer.material.mainTextureScale = new Vector2(1,-1);
        } 

        
    }

	void Update () {
		
		if(Input.deviceOrientation == DeviceOrientation.Portrait){
			
			portraitOriented = "portraitGUI";
			
		}else{
			
			portraitOriented = "landscapeLeftGUI";
		}
		        
		// With exactly one finger, Began goes to OnTouchDown, each Moved frame goes to OnTouch and
		// Ended goes to OnTouchUp; Stationary frames do nothing. Three or more fingers are
		// ignored.
		if (Input.touchCount == 1) {
			
			if (Input.GetTouch(0).phase == TouchPhase.Began){
				
				OnTouchDown();
			
			}
			
			if (Input.GetTouch(0).phase == TouchPhase.Moved){
				
				OnTouch();
			}
			
			if (Input.GetTouch(0).phase == TouchPhase.Ended){
				
				OnTouchUp();
			}
			
			
        } else if(Input.touchCount == 2) {
			
			PintchAndScale();
            
        }
		
	
		
		
		if (Application.platform == RuntimePlatform.Android){
			
			// GetKey is true on every frame the key is held, so these calls can repeat until the
			// scene actually changes.
			if (Input.GetKey(KeyCode.Escape)) {
            dtmSensor.SendMessage("StopDTM");
		    EtceteraAndroid.showProgressDialog ("Loading Main Feature", "Please Wait");
			Application.LoadLevel("menu");
			}
			
			
		}
		
		
    }
	
	/// <summary>
	/// Casts a ray from bodyCamera up to 10 units. A hit tagged BodyParts selects the matching
	/// part, any other hit selects bodyParts[0], and a miss keeps the current selection. Every part
	/// is then told whether to show its crosshair.
	/// </summary>
	void OnTouchDown(){
		
		
		Ray ray = bodyCamera.ScreenPointToRay(Input.GetTouch(0).position);// get the mouse position from the screen and send it to the ray method
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10)){ // cast the ray and check if there is an hit
		
			if (hit.collider.tag == "BodyParts"){ // if any of the bodyparts have been hit then check which one as been selected
				
				for (int i = 0; i < bodyParts.Length; i++){//cycle through the bodyparts

					if(bodyParts[i].collider == hit.collider){ // compare the (selected)bodyPart collider to the body part colliders
						
						if (bodyParts[i].collider != lastTouchedObject){ // if the body part is not the same as the last touched 
							
							oldTouchedObject = lastTouchedObject;// the old touched object becomes the last touched object 
							
						}
						
						lastTouchedObject = bodyParts[i].transform; // the last touched becomes the (selected)bodyPart transform
						
						break;
					}

				}
				
					 
			} else {
				
				lastTouchedObject = bodyParts[0].transform;// if no bodypart has been selected then assign  the body to the last touched 
				
			}


		} 
		
		//check if the body parts (all the body parts) are not the same as the lastTouchedObject if not send crosshair message to the body part

		for (int i = 0; i < bodyParts.Length; i++){
			// Matching is by name, so every part sharing the selection's name shows a crosshair.
			if (bodyParts[i].name == lastTouchedObject.name){
				
				bodyParts[i].SendMessage("ShowCrosshair", true, SendMessageOptions.DontRequireReceiver);
			} else {
				
				bodyParts[i].SendMessage("ShowCrosshair", false, SendMessageOptions.DontRequireReceiver);
			}	
		}
		
		
		
		
		
	}




    /// <summary>
    /// Called on checkbox changes; UICheckbox.current identifies the sender. A ticked box activates
    /// its part and selects it. An unticked box hides its part and selects bodyParts[0], and the
    /// face box selects bodyParts[0] either way. Any other sender, such as the flip box, matches no
    /// branch.
    /// </summary>
    public void Switch ()
    {

        UICheckbox checkbox = UICheckbox.current;
        Debug.Log(checkbox.name);

        if (checkbox == faceButton && checkbox.isChecked)
        {
            bodyParts[0].SetActive(true);
            lastTouchedObject = bodyParts[0].transform;
        }
        else if (checkbox == mouthButton && checkbox.isChecked)
        {
            bodyParts[1].SetActive(true);
            lastTouchedObject = bodyParts[1].transform;
        }
        else if (checkbox == afroButton && checkbox.isChecked)
        {
            bodyParts[2].SetActive(true);
            lastTouchedObject = bodyParts[2].transform;
        }
        else if (checkbox == eyesButton && checkbox.isChecked)
        {
            bodyParts[3].SetActive(true);
            lastTouchedObject = bodyParts[3].transform;
        }        
        else if (checkbox == beardButton && checkbox.isChecked)
        {
            bodyParts[4].SetActive(true);
            lastTouchedObject = bodyParts[4].transform;
        }
        else if (checkbox == mohicanButton && checkbox.isChecked)
        {
            bodyParts[5].SetActive(true);
            lastTouchedObject = bodyParts[5].transform;
        }
        else if (checkbox == noseButton && checkbox.isChecked)
        {
            bodyParts[6].SetActive(true);
            lastTouchedObject = bodyParts[6].transform;
        }
        else if (checkbox == tongueButton && checkbox.isChecked)
        {
            bodyParts[7].SetActive(true);
            lastTouchedObject = bodyParts[7].transform;
        }
        else if (checkbox == faceButton && !checkbox.isChecked)
        {
            bodyParts[0].SetActive(false);
            lastTouchedObject = bodyParts[0].transform;
        }
        else if (checkbox == mouthButton && !checkbox.isChecked)
        {
            bodyParts[1].SetActive(false);
            lastTouchedObject = bodyParts[0].transform;
        }
        else if (checkbox == afroButton && !checkbox.isChecked)
        {
            bodyParts[2].SetActive(false);
            lastTouchedObject = bodyParts[0].transform;
        }
        else if (checkbox == eyesButton && !checkbox.isChecked)
        {
            bodyParts[3].SetActive(false);
            lastTouchedObject = bodyParts[0].transform;
        }
        else if (checkbox == beardButton && !checkbox.isChecked)
        {
            bodyParts[4].SetActive(false);
            lastTouchedObject = bodyParts[0].transform;
        }
        else if (checkbox == mohicanButton && !checkbox.isChecked)
        {
            bodyParts[5].SetActive(false);
            lastTouchedObject = bodyParts[0].transform;
        }
        else if (checkbox == noseButton && !checkbox.isChecked)
        {
            bodyParts[6].SetActive(false);
            lastTouchedObject = bodyParts[0].transform;
        }
        else if (checkbox == tongueButton && !checkbox.isChecked)
        {
            bodyParts[7].SetActive(false);
            lastTouchedObject = bodyParts[0].transform;
        }

        


    }
	
		

	
	void onButtonTouched(UIButton sender){

	}
/// <summary>
/// Photos from the camera and from the album both end in imageLoaded. OnDisable removes the same
/// handlers, so a disabled controller gets no plugin callbacks.
/// </summary>
void OnEnable()
	{
		EtceteraAndroidManager.photoChooserSucceededEvent += imageLoaded;
		EtceteraAndroidManager.photoChooserCancelledEvent += imageNotLoaded;
		EtceteraAndroidManager.albumChooserSucceededEvent += imageLoaded;
		
		// Alert dialog with multiple buttons
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
		
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		EtceteraAndroidManager.photoChooserSucceededEvent -= imageLoaded;
		EtceteraAndroidManager.photoChooserCancelledEvent -= imageNotLoaded;
		EtceteraAndroidManager.albumChooserSucceededEvent -= imageLoaded;
		
		// Alert dialog with multiple buttons
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}
	
		
	/// <summary>
	/// Waits two seconds of scaled time, then hides the progress dialog.
	/// </summary>
	public IEnumerator hideActivityView(){
		
			yield return new WaitForSeconds(2) ;
			EtceteraAndroid.hideProgressDialog ();

	}

	/// <summary>
	/// Plays all five container tweens forward and turns the controls on. It then scales the image
	/// at the given path with factor 1.0 and loads it as testPlane's texture. The parameter hides
	/// the imagePath field, which stays unset.
	/// </summary>
	public void imageLoaded( string imagePath )
		{

		leftContainer.enabled = true;
		leftContainer.Play(true);
		
		bottomContainer.enabled = true;
		bottomContainer.Play(true);
		
		
		binContainer.enabled = true;
		binContainer.Play(true);
		
		pictureContainer.enabled = true;
		pictureContainer.Play(true);
		
        closeContainer.enabled = true;
		closeContainer.Play(true);

        EnableButtons();
		
			EtceteraAndroid.scaleImageAtPath (imagePath,1.0f);
			testPlane.mainTexture = EtceteraAndroid.textureFromFileAtPath( imagePath );
		Debug.Log("STICAZZI");
		
		}
	

	public void imageNotLoaded (){

		Debug.Log("NOT LOADED");
	}
	
	
	
	
	 /// <summary>
	 /// Hiding every part gives the new photo an empty overlay. The photo arrives later through the
	 /// events subscribed in OnEnable, and the single yield only makes this a coroutine.
	 /// </summary>
	 IEnumerator getPicture(){

		//disable all the bodyparts			
		for(int i = 0; i<bodyParts.Length; i++){
			bodyParts[i].SetActive(false);
		}	
		Debug.Log("starting photo");
		// Take a photo with a specific file name. The file name will be appended with .jpg/.png on Android and .png on iOS. 		
		EtceteraAndroid.promptToTakePhoto( "image.jpg" );

		Debug.Log("got to photo");
		Debug.Log("Done");
	
		yield return null;
		
	}
	
	
	/// <summary>
	/// Returns the inspector value unchanged.
	/// </summary>
	float checkScreenFormatandSetScaleFactor (){

		return scaleFactor;

	}

	void scaleImagePlane (){



	}


   
    



	/// <summary>
	/// Sets every object in UIButtons active or inactive together.
	/// </summary>
	public void SwitchButtons (bool b){
		
		
			foreach (GameObject obj in UIButtons){
			
				obj.SetActive(b);
		
				}
			
			
	}
	
	IEnumerator captureScreenShot() {
		
        //set custom language

        PlayerPrefs.SetString("Language", CurrentLanguage);

		SwitchButtons(false);

		// Landscape captures get the logo objects; portrait captures do not.
		if (portraitOriented == "portraitGUI") {

			
		} else {
		
			GarrarioLogo.SetActive(true);
            GarrarioSite.SetActive(true);

            }
			
		//hide the crosshair for clean screenshot
		
			for (int i = 0; i < crosshairs.Length; i++){
				
				crosshairs[i].gameObject.SetActive(false);
				
			}
		
		
		//wait 25 frames
			
		for (int i = 0; i<25; i++) {
			// Frame waits let the hidden and shown objects render before the capture request.
			yield return null;
		}

		//save the screenshot
		
		Application.CaptureScreenshot("Screenshot.png");
        // After the first capture request and two seconds, any file at
        // persistentDataPath/Screenshot.png is deleted and the screen is captured again.
        yield return new WaitForSeconds(2);

        string DocumentsPath = Application.persistentDataPath;

        if (System.IO.File.Exists(DocumentsPath + "/Screenshot.png"))
        {
            System.IO.File.Delete(DocumentsPath + "/Screenshot.png");
        }
        //wait 25 frames

        for (int i = 0; i < 25; i++)
        {
            yield return null;
        }

        // The readback below expects this capture at persistentDataPath/Screenshot.png after the
        // following frame waits and one-second pause.
        Application.CaptureScreenshot("Screenshot.png");

        EtceteraAndroid.showProgressDialog("Saving SnapShot...", string.Empty);
        //wait 25 frames


        for (int i = 0; i < 25; i++)
        {
            yield return null;
        }

		//reset
		
		testPlane.mainTexture = initTex;
		// Restores the placeholder, hides parts, shows buttons and hides logos; part checkboxes
		// stay ticked until ResetButtons runs from the alert handler.
		ResetBodyParts();
		
		SwitchButtons(true);
		
		GarrarioLogo.SetActive(false);
        GarrarioSite.SetActive(false);
		
		//animate the buttons back onscren
		
		yield return null;
		
		// Reverse plays run with zero delay, but the close container waits 2. After 25 frames the
		// delays go back to 2 for four containers and 0 for close, so the next forward play in
		// imageLoaded brings the close container in first.
		leftContainer.delay = 0;
		leftContainer.Play(false);
		
		bottomContainer.delay = 0;
		bottomContainer.Play(false);
		
		
		binContainer.delay = 0;
		binContainer.Play(false);
		
		pictureContainer.delay = 0;
		pictureContainer.Play(false);
		
		closeContainer.delay = 2;
		closeContainer.Play(false);

        for (int i = 0; i < 25; i++)
        {
            yield return null;
        }

		leftContainer.delay = 2;
		bottomContainer.delay = 2;
		binContainer.delay = 2;
		pictureContainer.delay = 2;	
		closeContainer.delay = 0;


        // Makes sure the output folder exists before the write below.
        if (!System.IO.Directory.Exists("/mnt/sdcard/zaldedex2014/"))
        {
            System.IO.Directory.CreateDirectory("/mnt/sdcard/zaldedex2014/");
        }

        yield return new WaitForSeconds(1);




        string imagePath = "file://" + Application.persistentDataPath + "/Screenshot.png";
        filename = string.Format("{0}_{1:dd-MM-yy_HH.mm.s}.png", "zaldedex2014", System.DateTime.Now);

        www = new WWW(imagePath);

        yield return www;

        System.IO.File.WriteAllBytes("/sdcard/zaldedex2014/" + filename, www.bytes);
        // Yielding a plain byte array only waits one frame.
        yield return www.bytes;

        // The result decides between the share prompt and an error alert. Button presses come back
        // through OnAlertButtonClicked, which compares these exact titles.
        if (EtceteraAndroid.saveImageToGallery("/sdcard/zaldedex2014/" + filename, filename))
        {
            EtceteraAndroid.showAlert("Image Saved", "Your image has been saved on your Photo Album, do you want to share it?", "SHARE IT", "NO THANKS");
            EtceteraAndroid.hideProgressDialog();
        }
        else
        {
            EtceteraAndroid.showAlert("Error", "Please try again", "Dismiss");
            EtceteraAndroid.hideProgressDialog();
        }
		
		
	}
	
	/// <summary>
	/// Deactivates every part and leaves bodyParts[0] selected; with an empty array the selection
	/// is left unchanged.
	/// </summary>
	void ResetBodyParts(){
		
		for(int i = 0; i < bodyParts.Length; i++){
			
			bodyParts[i].SetActive(false);
			lastTouchedObject = bodyParts[0].transform;
			
		}
		
	}


    /// <summary>
    /// Unticks all eight part checkboxes; the flip checkbox keeps its state.
    /// </summary>
    void ResetButtons()
    {
        beardButton.isChecked = false;
        mohicanButton.isChecked = false;
        noseButton.isChecked = false;
        tongueButton.isChecked = false;
        faceButton.isChecked = false;
        mouthButton.isChecked = false;
        afroButton.isChecked = false;
        eyesButton.isChecked = false;

    }
	
	/// <summary>
	/// Checkboxes are switched off through the component's enabled flag, and buttons through
	/// UIButton.isEnabled.
	/// </summary>
	void DisableButtons(){
		
		
	beardButton.GetComponent<UICheckbox>().enabled = false;
	mohicanButton.GetComponent<UICheckbox>().enabled = false;
	noseButton.GetComponent<UICheckbox>().enabled = false;
	tongueButton.GetComponent<UICheckbox>().enabled = false;
    faceButton.GetComponent<UICheckbox>().enabled = false;
	mouthButton.GetComponent<UICheckbox>().enabled = false;
	afroButton.GetComponent<UICheckbox>().enabled = false;
	eyesButton.GetComponent<UICheckbox>().enabled = false;
	flipItemButton.GetComponent<UICheckbox>().enabled = false;
    
    binButton.GetComponent<UIButton>().isEnabled = false;
    saveButton.GetComponent<UIButton>().isEnabled = false;
    resetPartButton.GetComponent<UIButton>().isEnabled = false;
		
	}
	
	
	/// <summary>
	/// Exact counterpart of DisableButtons for the same twelve controls.
	/// </summary>
	void EnableButtons(){
		
		
	beardButton.GetComponent<UICheckbox>().enabled = true;
	mohicanButton.GetComponent<UICheckbox>().enabled = true;
	noseButton.GetComponent<UICheckbox>().enabled = true;
	tongueButton.GetComponent<UICheckbox>().enabled = true;
    faceButton.GetComponent<UICheckbox>().enabled = true;
	mouthButton.GetComponent<UICheckbox>().enabled = true;
	afroButton.GetComponent<UICheckbox>().enabled = true;
	eyesButton.GetComponent<UICheckbox>().enabled = true;
	flipItemButton.GetComponent<UICheckbox>().enabled = true;
    
    binButton.GetComponent<UIButton>().isEnabled = true;
    saveButton.GetComponent<UIButton>().isEnabled = true;
    resetPartButton.GetComponent<UIButton>().isEnabled = true;


    }

	/// <summary>
	/// Marks the selection as confirmed when the finger lifts, so the next drag on it moves
	/// straight away.
	/// </summary>
	void OnTouchUp(){
		
		
		oldTouchedObject = lastTouchedObject;
		
	}
	
	
	/// <summary>
	/// Moves the selection only when the ray hits that transform itself and it is confirmed.
	/// Example: 30 px of finger travel in a 0.016 s frame gives 30 × 0.22 × 0.016 ≈ 0.106 units.
	/// </summary>
	void OnTouch(){
		
		
		Ray ray = bodyCamera.ScreenPointToRay(Input.GetTouch(0).position);// get the mouse position from the screen and send it to the ray method
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10)){ // cast the ray and check if there is an hit
		
			if (hit.transform == lastTouchedObject){// compare the hit part with the last touched
				
					if (oldTouchedObject == lastTouchedObject){// if ObjectTouched is the same as the objects being tocuhed move them around 
					
						myX = (Input.touches[0].deltaPosition.x * 0.22f) * Time.deltaTime;
						myY = (Input.touches[0].deltaPosition.y * 0.22f) * Time.deltaTime;

 
					    Vector3 pos = Vector3.zero;

                        //check if the chosen part is beyond the x limits so that it can stop dragging the body
                        if (lastTouchedObject.parent.position.x < xLimit)
                        {
                            
                            // Past the limit, x becomes the gap back to it. A parent at -0.70 with
                            // limit -0.65 gets +0.05, returning to the limit in one frame while y
                            // still follows the finger, as long as the parent is unrotated.
                            pos = new Vector3(xLimit - lastTouchedObject.parent.position.x, myY, 0);
                        }
                        else
                        {
                            
                            pos = new Vector3(myX, myY, 0);
                        }

                        

						lastTouchedObject.parent.Translate(pos);
						lastTouchedObject.SendMessage("ShowCrosshair", true, SendMessageOptions.DontRequireReceiver);
						
					}else{
						
						// First moved frame after a selection change only arms dragging for the
						// next one.
						oldTouchedObject = lastTouchedObject; // set the current touched object to the old touched object, only to start moving the next time the user touches  
					}


			} 

		
	}
}
	
    /// <summary>
    /// diff is this frame's change in finger distance in pixels. Shrinking happens only while
    /// magnitude is at least minScale, and growing only while it is at most maxScale. Example:
    /// fingers 200 px apart, previously 190, gives diff 10; with factor 0.001 each axis grows by
    /// 0.01.
    /// </summary>
    void PintchAndScale(){

		if (lastTouchedObject != null){	
		

		Touch touchZero = Input.GetTouch(0);
		Touch touchOne = Input.GetTouch(1);
 		
  		Vector2 touch0 = touchZero.position;
		Vector2 touch1 = touchOne.position;

		Vector2 touch0Old = touchZero.position - Input.GetTouch(0).deltaPosition;
 		Vector2 touch1Old = touch1 - Input.GetTouch(1).deltaPosition;

			if (lastTouchedObject.localScale.magnitude >= minScale){
				
					Vector2 offset = touch0 - touch1;    
				Vector2 prevOffset = touch0Old - touch1Old;
				
						
							float diff = (offset.magnitude - prevOffset.magnitude);
						
					

							if (diff <= 0) {
								
								lastTouchedObject.localScale += new Vector3((diff * factor), (diff * factor), (diff * factor));				

							}


			}
			
			
			
			if (lastTouchedObject.localScale.magnitude <= maxScale){
				
					Vector2 offset = touch0 - touch1;    
				Vector2 prevOffset = touch0Old - touch1Old;
				
						
							float diff = (offset.magnitude - prevOffset.magnitude);
						
					

							if (diff > 0) {
								
								lastTouchedObject.localScale += new Vector3((diff * factor), (diff * factor), (diff * factor));
								
								
							}


			}
			
		
		
		}

}


    /// <summary>
    /// "SHARE IT" notifies the sensor object and starts sharing. "NO THANKS" unticks and disables
    /// the controls, so a new photo is needed before editing again. Any other title, such as
    /// "Dismiss", does nothing.
    /// </summary>
    public void OnAlertButtonClicked(string buttonTitle)
    {
		if (buttonTitle == "SHARE IT"){
			
			
			EtceteraAndroid.hideProgressDialog();
			dtmSensor.SendMessage("OnSharedEvent");
            StartCoroutine(openXcodeSharePage());
			
		}
		if (buttonTitle == "NO THANKS"){
			
			
			EtceteraAndroid.hideProgressDialog();
            ResetButtons();
            DisableButtons();
			
		}
    }

    /// <summary>
    /// Waits half a second after hiding the dialog. If a share manager was found, it unticks the
    /// part boxes and sends OnSnapshot; otherwise nothing else happens.
    /// </summary>
    IEnumerator openXcodeSharePage()
    {
        EtceteraAndroid.hideProgressDialog();
        yield return new WaitForSeconds(0.5f);

        if (shareManager != null)
        {
            ResetButtons();
            shareManager.SendMessage("OnSnapshot");
        }

    }

}

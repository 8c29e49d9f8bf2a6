/*
 * OnSwitch shows the LOAD alert only when PlayerPrefs holds a key named by productToLoad;
 * otherwise it shows a MAIN MENU prompt. OnAlertButtonClicked acts on the chosen button title,
 * loading either sceneToLoad or the menu scene behind a progress dialog.
 */
using UnityEngine;

public class switchProduct : MonoBehaviour {

	public string sceneToLoad;
	public string message;
	public string productToLoad;
	public string loadingMessage;

#region Event Registration

/// <summary>
/// The handler is subscribed only while this component is enabled, so clicks that arrive while it
/// is disabled are not handled here.
/// </summary>
void OnEnable()
{
EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
}

void OnDisable()
{
EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;  
}


#endregion

	void Awake () {
	
	}
	
	void Update () {
	
	}


	void OnSwitch(){
		if (PlayerPrefs.HasKey(productToLoad)){
		EtceteraAndroid.showAlert("Change Record", message,  "Cancel", "LOAD");

		}
		else{

			EtceteraAndroid.showAlert("Attention", "This feature is available as a separate purchase, you can buy it on the main menu", "Cancel", "MAIN MENU");


		}
	
	}

	public void OnAlertButtonClicked( string buttonTitle )
	{
		if(buttonTitle == "LOAD")
		{
			EtceteraAndroid.showProgressDialog("Activity", loadingMessage);

			Application.LoadLevel(sceneToLoad);
		
		}

		if(buttonTitle == "MAIN MENU")
		{
			EtceteraAndroid.showProgressDialog("Activity", "Loading Main Menu...");
			
			Application.LoadLevel("menu");
			
		}

		if(buttonTitle == "Cancel")
		{
		
		Debug.Log("Nothing");

		
		}

	}

}

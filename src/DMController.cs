/*
 * Sends each configured image target's stored usage figures to a server and then opens the menu
 * scene. Start collects the per-run device fields: the OS is fixed to "Android", IP and country
 * are read from PlayerPrefs, and the device model and a local timestamp are taken at launch. It
 * then starts StartData. StartData runs PostSession once per qualifying target and waits for each
 * call to finish before starting the next. PostSession reports whether the request succeeded only
 * through the shared sessionPosted field, so the calls must stay sequential.
 */
using UnityEngine;
using System.Collections;
using System;

public class DMController : MonoBehaviour {
	
	public string[] imageTargets;
	public string addScoreURL;
	/// <summary>
	/// Only used as the last part of the hash input; it never appears in the URL.
	/// </summary>
	private string secretKey = "YOUR_SECRET_KEY"; 
	private string sendData_url;
	public string appName;
	
	private string osSystem;
	private string ipNumber;
	private string userDeviceModel;
	private string date;
	private string countryName;
	/// <summary>
	/// Holds only the outcome of the most recent PostSession call. StartData reads it right after
	/// that call ends.
	/// </summary>
	private bool sessionPosted;
	// Use this for initialization
	void Start () {
		Resources.UnloadUnusedAssets();
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		osSystem = "Android";
		ipNumber = PlayerPrefs.GetString("IPADDRESS");
		userDeviceModel = SystemInfo.deviceModel;
		
		// Fourteen digits, year down to second, in local time. The same value is sent for every
		// target in this run.
		date = System.DateTime.Now.ToString("yyyyMMddHHmmss");
		
		countryName = PlayerPrefs.GetString("CountryName");
		
		StartCoroutine(StartData());
		
	}
	 
	IEnumerator StartData ()
	{
		// A target that lacks a stored counter or timer is skipped; the menu scene loads once every
		// report has gone out.
		foreach (string imageTargetName in imageTargets)
		{
			
			if(PlayerPrefs.HasKey(imageTargetName+"counter") && PlayerPrefs.HasKey(imageTargetName+"timer")) {
				int counter = PlayerPrefs.GetInt(imageTargetName+"counter");
				
					// A stored counter of zero or less is not sent, and its keys are left in
					// place.
					if(counter > 0) {
					
						// Shared is read with GetInt, which returns 0 when the key is absent; it
						// is not required like counter and timer.
						yield return StartCoroutine(PostSession(appName, osSystem, countryName, ipNumber, imageTargetName, PlayerPrefs.GetFloat(imageTargetName+"timer"), counter, userDeviceModel, date, PlayerPrefs.GetInt(imageTargetName+"Shared")));
						
						// Cleared only once the server has taken them, so the figures stay stored
						// while the request is in flight and after a failed one.
						if(sessionPosted) {
							PlayerPrefs.DeleteKey(imageTargetName+"timer");
							PlayerPrefs.DeleteKey(imageTargetName+"counter");
							PlayerPrefs.DeleteKey(imageTargetName+"Shared");
						}
						
					}
			}
		
		}
		// Reached whether or not any post succeeded.
		Application.LoadLevel("menu");
		yield return null;
	}
	
	IEnumerator PostSession (string appName, string osSystem, string countryName, string ipNumber, string imageTargetname, float timer, int counter, string userDeviceModel, string date, int shared)
	{
		string myCounter = counter.ToString();
		
		// The cast applies to timer before dividing, so the fraction is dropped first. For
		// example, 3725.6 becomes 3725, giving hours 1, minutes 62 - 60 = 2 and seconds 3725 -
		// 3600 - 120 = 5, formatted as "01:02:05".
		int hours = (int) timer / 3600;
		string myHours = hours.ToString();
		Debug.Log(myHours);
		int minutes = (int)timer / 60 - hours * 60;
		string myMinutes = minutes.ToString();
		Debug.Log(myMinutes);
		int seconds = (int)timer - hours * 3600 - minutes * 60;
		string mySeconds = seconds.ToString();
		Debug.Log(mySeconds);
		
		string myTimer = String.Format("{0:00}:{1:00}:{2:00}", hours , minutes , seconds);
		
		// The hash covers the unescaped values in this order, with the timer in its formatted
		// text, then the key. Changing the order or any formatting changes the hash.
		string hash = md5Functions.Md5Sum(appName + osSystem + countryName + ipNumber + imageTargetname + myTimer + myCounter + userDeviceModel + date + shared + secretKey);
		
		// Every parameter starts with '&', so addScoreURL is expected to already carry a query
		// part. Counter, Shared and hash are appended without escaping.
		string sendData_url = addScoreURL + "&AppName=" + WWW.EscapeURL(appName) + "&OS=" + WWW.EscapeURL(osSystem) + "&Country=" + WWW.EscapeURL(countryName) + "&IP=" + WWW.EscapeURL(ipNumber) + "&Marker=" + WWW.EscapeURL(imageTargetname) + "&Timer=" + WWW.EscapeURL(myTimer) + "&Counter=" + counter + "&Device=" + WWW.EscapeURL(userDeviceModel) + "&Date=" + WWW.EscapeURL(date) + "&Shared=" + shared + "&hash=" + hash ;
		
		Debug.Log("sendData_url : " + sendData_url);
		
		WWW hs_post = new WWW(sendData_url);
		// Suspends until the request completes.
		yield return hs_post;
		
		// Success means only that WWW reported no error; the response body is not checked.
		sessionPosted = string.IsNullOrEmpty(hs_post.error);
		if(sessionPosted) {
			Debug.Log("Loading with Data");
			
		} else {
			Debug.Log("Loading with ERROR Data");
			
		}
	}
}

/*
 * Works out the player's country and then loads a configured scene. Locate is the entry point: it
 * resets the result fields, takes a given code, a saved one or one from an IP geolocation request,
 * resolves the names through the attached CountryData, and sets done and success. A resolved
 * country is stored in PlayerPrefs and the scene loads after two seconds, while an unresolved one
 * loads the scene at once.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

[RequireComponent(typeof(CountryData))]
public class CountryDetection : MonoBehaviour
{
	public string geonamesUsername = string.Empty;

	public string countryCode = string.Empty;

	public string countryName = string.Empty;

	public string continentName = string.Empty;

	public string flagPath = "flags/";

	public Vector2 flagDimensions = new Vector2(56f, 42f);

	public string statusMessage = string.Empty;

	public string sceneToLoad;

	public CountryData countryData;

	public bool autoStart;

	public bool saveCountryCode;

	public float lng;

	public float lat;

	public Texture2D flagTexture;

	public bool done;

	public bool success;

	/// <summary>
	/// Holds the offset in the response text where the address begins, not an address.
	/// </summary>
	public int ipaddress;

	public string ipaddessformat;

	private void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Shows a native progress dialog, then falls back to the CountryData on this object, which
	/// RequireComponent guarantees exists.
	/// </summary>
	private void Awake()
	{
		EtceteraAndroid.showProgressDialog("Loading...", "Please Wait.");
		if (countryData == null)
		{
			countryData = gameObject.GetComponent<CountryData>();
		}
		if (autoStart)
		{
			StartCoroutine(Locate());
		}
	}

	public void LocateNow()
	{
		StartCoroutine(Locate(string.Empty, true));
	}

	public IEnumerator Locate()
	{
		yield return StartCoroutine(Locate(string.Empty, true));
	}

	public IEnumerator Locate(string useCountryCode)
	{
		yield return StartCoroutine(Locate(useCountryCode, false));
	}

	public IEnumerator Locate(string useCountryCode, bool loadSavedData)
	{
		statusMessage = "Locating...";
		countryCode = useCountryCode;
		countryName = string.Empty;
		continentName = string.Empty;
		flagTexture = null;
		statusMessage = string.Empty;
		done = false;
		success = false;
		// A given code also seeds lng and lat from the country table when the code is listed
		// there, and "UK" is mapped to "GB" first.
		if (!string.IsNullOrEmpty(countryCode))
		{
			if (countryCode == "UK")
			{
				countryCode = "GB";
			}
			int countryID = countryData.GetCountryID(countryCode);
			if (countryID >= 0)
			{
				lng = countryData.countryInfo[countryID].lng;
				lat = countryData.countryInfo[countryID].lat;
			}
		}
		// With loadSavedData set, a stored code overwrites countryCode but still passes through
		// the checks below, so a valid stored code skips the IP request while an empty or "XX" one
		// triggers it.
		if (!loadSavedData || !LoadSavedCountryCode() || string.IsNullOrEmpty(useCountryCode))
		{
			if (countryCode == string.Empty || countryCode == "XX")
			{
				yield return StartCoroutine(GetCountryCodeViaIP());
			}
			// "XX" marks failure, and the scene loads here; the else-if at the end excludes "XX"
			// so the scene does not load twice.
			if (countryCode == string.Empty || countryCode == "XX")
			{
				statusMessage = "Could not determine Location";
				countryCode = "XX";
				loadSceneWithoutCountry ();
			}
		}
		success = LoadData(countryCode);
		done = true;
		Debug.Log("CountryDetection.Locate: " + ((!success) ? "Could not locate." : "Located!") + " - " + countryCode + ", " + countryName + ", " + continentName);
		if(success)
		{
			PlayerPrefs.SetString("CountryCode",countryCode);
			StartCoroutine(loadSceneWithCountry());
		}
		else if (countryCode != "XX")
		{
			// A code that is not in the country table opens the scene as a failed lookup does.
			loadSceneWithoutCountry ();
		}
	}

	public bool LoadSavedCountryCode()
	{
		if (!saveCountryCode)
		{
			return false;
		}
		if (PlayerPrefs.HasKey("CountryCode"))
		{
			countryCode = PlayerPrefs.GetString("CountryCode");
			return true;
		}
		return false;
	}

	public bool LoadData(string useCountryCode)
	{
		countryCode = useCountryCode;
		continentName = countryData.GetContinentName(useCountryCode);
		countryName = countryData.GetCountryName(useCountryCode);
		flagTexture = null;
		// A code counts as found only when both names resolve and it is neither empty nor "XX".
		if (continentName != string.Empty && countryName != string.Empty && countryCode != string.Empty && countryCode != "XX")
		{
			return true;
		}
		return false;
	}

	public IEnumerator GetCountryCodeViaIP()
	{
		string url = "http://www.geoplugin.net/json.gp";
		WWW www = new WWW(url);
		// Polls every 0.2 seconds and gives up after about 8 seconds or on an error; a timed-out
		// request leaves isDone false, so the code becomes "XX".
		float startTime = Time.time;
		while (!www.isDone)
		{
			if (!string.IsNullOrEmpty(www.error) || Time.time - startTime > 8f)
			{
				break;
			}
			yield return new WaitForSeconds(0.2f);
		}
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
		}
		if (www.isDone && www.error == null && www.text != null)
		{
			// Each value is read by offset: the key length plus 3 skips the closing quote, colon
			// and opening quote, so for "countryCode":"FR" the two characters taken are FR.
			countryCode = www.text.Substring(www.text.IndexOf("countryCode") + 11 + 3, 2);
			Debug.Log ("CountryCode from IP: " + countryCode);
			int lpos = www.text.IndexOf("longitude") + 9 + 3;
			// Stops one character before the comma, which drops the quote that ends a quoted
			// number.
			int llen = www.text.IndexOf(',', lpos) - 1;
			if (!float.TryParse(www.text.Substring(lpos, llen - lpos), NumberStyles.Any, CultureInfo.InvariantCulture, out lng))
			{
				lng = 0f;
			}
			lpos = www.text.IndexOf("latitude") + 8 + 3;
			llen = www.text.IndexOf(',', lpos) - 1;
			string latTxt = www.text.Substring(lpos, llen - lpos);
			// 10 is the 7-character key plus 3; the address runs to its closing quote.
			ipaddress = www.text.IndexOf("request") + 10;
			ipaddessformat = www.text.Substring(ipaddress, www.text.IndexOf('"', ipaddress) - ipaddress);
			PlayerPrefs.SetString("IPADDRESS",ipaddessformat);
			if (!float.TryParse(latTxt, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
			{
				lat = 0f;
			}
		}
		else
		{
			countryCode = "XX";
		}
	}
	private IEnumerator loadSceneWithCountry()
	{
		PlayerPrefs.SetString("CountryName",countryName);
		// Waits two seconds before loading, after storing the country name for the next scene.
		yield return new WaitForSeconds(2);
		Debug.Log ("loaded with Country");
		Application.LoadLevel(sceneToLoad);
	}
	private void loadSceneWithoutCountry()
	{
		Debug.Log ("loaded with NO Country");
		Application.LoadLevel(sceneToLoad);
	}
	
}

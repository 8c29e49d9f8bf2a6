/*
 * Starts an automatic lookup, then lets the player type a code on the touch keyboard, which starts
 * a fresh Locate with that code.
 */
using UnityEngine;

public class DisplayCountry : MonoBehaviour
{
	public CountryDetection countryDetection;

	public TouchScreenKeyboard keyboard;

	private string inputCC = string.Empty;

	public Vector2 offset = new Vector2(10f, 10f);

	private void Awake()
	{
		StartCoroutine(countryDetection.Locate());
	}

	private void Start()
	{
		// The phone's keyboard takes a country code in place of the IP lookup.
		keyboard = TouchScreenKeyboard.Open(inputCC);
	}

	private void Update()
	{
		if (keyboard != null && keyboard.done)
		{
			inputCC = keyboard.text;
			keyboard = null;
			ProcessManualInput();
		}
	}

	private void ProcessManualInput()
	{
		Debug.Log("ProcessManualInput");
		// Only the first two characters count, upper-cased, so "fr" becomes "FR"; shorter input is
		// sent as "XX".
		if (inputCC.Length >= 2)
		{
			StartCoroutine(countryDetection.Locate(inputCC.Substring(0, 2).ToUpper()));
			return;
		}
		StartCoroutine(countryDetection.Locate("XX"));
	}
}

/*
 * Loads the menu level as soon as this object starts.
 */
using UnityEngine;

public class mainSceneLoader : MonoBehaviour {
	
	void Start () {
		Application.LoadLevel("menu");
	}
	
	void OnLevelWasLoaded()
	{
	}
}

using UnityEngine;

public class CrosshairBehaviour : MonoBehaviour {

	public GameObject crosshair;
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows the crosshair when true and hides it otherwise.
	/// </summary>
	private void ShowCrosshair(bool b)
	{
		if(b == false)
		{
			crosshair.SetActive(false);
		}
		else if(b == true)
		{
			crosshair.SetActive(true);
		}
	}
}

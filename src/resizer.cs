using UnityEngine;

public class resizer : MonoBehaviour {
	private float H;
	private float W;
	public float ratioX;
	public float ratioY;
	
	// Use this for initialization
	void Awake () {
		H = Screen.width;
		W = Screen.height;
		// Width over height; 1080x1920 gives 0.5625.
		ratioX = H/W;
		ratioY = W/H;
	}
	
	// Update is called once per frame
	void Update () {
		// Zero Z scale flattens the object.
		transform.localScale = new Vector3 (ratioX, ratioY, 0);
	}
}

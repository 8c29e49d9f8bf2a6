using UnityEngine;

public class resizer : MonoBehaviour {
	private float H;
	private float W;
	public float ratioX;
	public float ratioY;
	
	// Use this for initialization
	void Awake () {
		W = Screen.width;
		H = Screen.height;
		// Width over height; 1080x1920 gives 0.5625.
		ratioX = W/H;
		ratioY = H/W;
	}
	
	// Update is called once per frame
	void Update () {
		// Zero Z scale flattens the object.
		transform.localScale = new Vector3 (ratioX, ratioY, 0);
	}
}

using UnityEngine;

/// <summary>
/// Places this object at the camera's local position plus the offsets, scaled by frame time and
/// smooth.
/// </summary>
public class FollowCamera : MonoBehaviour {
	
	public Camera mcamera;
		public int smooth;
	public float posX;
    public float posY;
    public float posZ;



	void Start () {
	}
	
	void Update () {

		// The whole sum is multiplied by deltaTime*smooth, so the result shrinks toward the origin
		// on fast frames.
		transform.position = new Vector3(mcamera.transform.localPosition.x + posX,mcamera.transform.localPosition.y + posY,mcamera.transform.localPosition.z + posZ) * Time.deltaTime * smooth;

	}
}

using UnityEngine;

/// <summary>
/// Moves this object toward the camera's local position plus the offsets, by frame time times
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

		// Each frame closes deltaTime*smooth of the distance, all of it once that reaches 1.
		transform.position = Vector3.Lerp(transform.position, new Vector3(mcamera.transform.localPosition.x + posX,mcamera.transform.localPosition.y + posY,mcamera.transform.localPosition.z + posZ), Time.deltaTime * smooth);

	}
}

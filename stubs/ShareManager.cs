// Stand-in for the social-sharing service's manager, the object tagged shareManager: it hands the
// saved screenshot to the phone's share sheet, here printed.
using System.IO;
using UnityEngine;

public class ShareManager : MonoBehaviour {
	/// <summary>The file last handed to the share sheet.</summary>
	public string shared;

	void OnSnapshot() {
		shared = Path.Combine(Application.persistentDataPath, "Screenshot.png");
		Debug.Log("[share] " + shared);
	}
}

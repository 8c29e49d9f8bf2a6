/*
 * When an object tagged snake enters, plays venomTexture's tween forward with a sound, then plays
 * it back after one second.
 */
using UnityEngine;
using System.Collections;

public class LiteVenomTrigger : MonoBehaviour {

	public AudioSource myAudio;
	public TweenAlpha venomTexture;

	private bool isRunning;


	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) {


		if(other.gameObject.tag == "snake") {
	
			StartCoroutine("Fade");
	
			Debug.Log("VENOM ON");
	
		}
	
	}



	private IEnumerator Fade() {


		// A call that finds the flag already set skips the fade entirely.
		if(isRunning == false) {

		isRunning = true;

		venomTexture.Play(true);

		audio.Play();


			yield return new WaitForSeconds(1f);

			venomTexture.Play(false);

		}

		isRunning = false;

	}
}

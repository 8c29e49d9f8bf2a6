/*
 * When an object tagged CameraTarget enters the trigger, plays the attack animation at once and
 * shows venomImage for half a second. Every entry also queues idle_alt to follow once the running
 * clips finish. Start resets venomImage to origImage and hides it.
 */
using UnityEngine;
using System.Collections;

public class SnakeAttackBehaviour : MonoBehaviour {


public GameObject AnimationController;
public string attackAnimation;
	

public GameObject venomImage;

public Texture2D origImage;
public Texture2D swappedImage;




	void Start () {

		venomImage.renderer.material.mainTexture = origImage;
		venomImage.SetActive(false);

	}
	
	void Update () {
		

	}


	void OnTriggerEnter(Collider colliderObj){

			// attackAnimation is overwritten only when this object is tagged FrontCollider;
			// otherwise the inspector value is played.
			if (transform.CompareTag("FrontCollider")){

			attackAnimation = "attack";

			}

		if (colliderObj.gameObject.GetComponentInChildren<Transform>().CompareTag("CameraTarget")){		

			Debug.Log("SNAKE ATTACK!!");

			StartCoroutine(venomSwap());
			

			Debug.Log("HIT");

		}

		AnimationController.animation.CrossFadeQueued("idle_alt", 1, QueueMode.CompleteOthers);


	}

	IEnumerator venomSwap(){

		AnimationController.animation.CrossFadeQueued(attackAnimation, 1, QueueMode.PlayNow);

		venomImage.SetActive(true);

		yield return new WaitForSeconds(0.5f);

		venomImage.SetActive(false);

	}


}

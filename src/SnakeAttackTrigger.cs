/*
 * Plays attack immediately when a CameraTarget-tagged object enters while idle_alt is playing;
 * every entry then queues idle_alt to follow once the other clips complete.
 */
using UnityEngine;

public class SnakeAttackTrigger : MonoBehaviour {

public GameObject AnimationController;
public string attackAnimation;


	void Start () {
		

	}
	
	void Update () {
	
	}


	void OnTriggerEnter(Collider colliderObj){
		
		if (colliderObj.gameObject.GetComponentInChildren<Transform>().CompareTag("CameraTarget") && AnimationController.animation.IsPlaying("idle_alt")){		
			
			Debug.Log("SNAKE ATTACK!!");
			
			AnimationController.animation.CrossFadeQueued("attack", 1, QueueMode.PlayNow);
			
			
			Debug.Log("HIT");
			
		}
		AnimationController.animation.CrossFadeQueued("idle_alt", 1, QueueMode.CompleteOthers);

	}
}

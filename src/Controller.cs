using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the snake's Animation clips from touch input. snakeOut records whether the snake has left
/// the basket.
/// </summary>
public class Controller : MonoBehaviour {

	public Transform animationController;
	public bool snakeOut;
	public Transform arcamera;
	public GameObject snakeModel;

	// Use this for initialization
	void Start () {
		snakeOut = false;

		// The basket idle starts at launch with the snake marked as not out.
		StartCoroutine("playBasketIdle", 0.5f);

	}
	
	// Update is called once per frame
	void Update () {
        //one finger for pick up snake
		if(Input.touchCount == 1 && snakeOut ==false && gameObject.renderer.isVisible)
		{
		    	// StartCoroutine runs up to the first yield at once, so snakeOut is already true
		    	// next frame and this branch fires once per opening.
		    	StartCoroutine("playSnakeOpen");
                StartCoroutine("pauseHeadControl");
		}
		//one finger for attacking
		else if((Input.touchCount == 1 && snakeOut && animationController.animation.IsPlaying("idle_alt")||
			Input.touchCount == 1 && snakeOut && animationController.animation.IsPlaying("flareIn")||
            Input.touchCount == 1 && snakeOut && animationController.animation.IsPlaying("flareOut")||
            Input.touchCount == 1 && snakeOut && animationController.animation.IsPlaying("flareLoop")) && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			// An attack happens only while the snake is out and idling or flaring, once for each new
			// touch. idle_alt is queued to follow it.
			StartCoroutine("playSnakeAttack");
			
		}
	}

	IEnumerator playSnakeOpen()
	{
	
		animationController.animation.CrossFade("snakeOpen", 0.5f);
		// CompleteOthers makes idle_alt wait until snakeOpen has finished.
		animationController.animation.CrossFadeQueued("idle_alt", 0.5f, QueueMode.CompleteOthers);

		snakeOut = true;

		yield return null;
	}
	

	IEnumerator playSnakeAttack()
	{
		animationController.animation.CrossFade("attack", 0.5f);
		animationController.animation.CrossFadeQueued("idle_alt", 0.5f, QueueMode.CompleteOthers);
		
		snakeOut= true;
		
		yield return null;
	}
	
	IEnumerator playBasketIdle()
	{
			animationController.animation.Play("basketIdle");
			snakeOut = false;
		yield return null;

	}
	
	/// <summary>
	/// This is called by name through SendMessage from CustomTrackableEventHandler on tracking
	/// loss. Renaming it stops the reset without any error.
	/// </summary>
	IEnumerator snakeReset()
	{
		animationController.animation.Play("C4D Animation Take");
		// The basket idle follows the reset clip, and snakeOut is cleared so the next touch opens
		// the basket again.
		animationController.animation.CrossFadeQueued("basketIdle", 0.5f);
		snakeOut= false;
		yield return null;
	}

    IEnumerator playSnakeFlareIn()
    {
        if (animationController.animation.IsPlaying("idle_alt"))
        {
            animationController.animation.CrossFade("flareIn", 0.5f);
        }

        yield return null;
    }

    IEnumerator playSnakeFlareOut()
    {
        if (animationController.animation.IsPlaying("flareLoop"))
        {
            animationController.animation.CrossFade("flareOut",0.3f);
            animationController.animation.CrossFadeQueued("idle_alt", 0.5f, QueueMode.CompleteOthers);
        }
             
        yield return null;
    }

    IEnumerator playSnakeFlareLoop()
    {
        if (animationController.animation.IsPlaying("idle_alt"))
        {
            animationController.animation.CrossFade("flareLoop", 0.3f);
        }

        yield return null;
    }

    IEnumerator pauseHeadControl()
    {
        //get the length of the opening animation and wait that amount
        yield return new WaitForSeconds(animationController.animation.GetClip("snakeOpen").length);
        SwitchHeadControl(true);
        yield return null;
    }

    //switch the script controlling head movements on or off
    public void SwitchHeadControl(bool b)
    {
        //head movement
        snakeModel.GetComponent<HeadLookController>().enabled = b;
    }
}

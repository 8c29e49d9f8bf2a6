using UnityEngine;
using System.Collections;

//This is the first of two Scripts of our animation. This script allows the user to interact with the 3D Model using the players Touch.
public class player : MonoBehaviour {

    private bool isRunning;
    public AudioSource helloSound;

    private Vector2 touchPos;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)

            {
                // Every pass reads touch 0. The first start sets isRunning before the next pass,
                // so a frame starts at most one greeting.
                touchPos = Input.GetTouch(0).position;
                Ray ray = Camera.main.ScreenPointToRay(touchPos);
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(ray, out hit) && hit.collider.tag == "shortestwoman" && !isRunning)
                {
                    // The coroutine is started by name, so the method must stay named hello.
                    StartCoroutine("hello");
                }
            }
        }

    }

    System.Collections.IEnumerator hello()
    {
        isRunning = true;

        animation["hello"].layer = 1;
        animation["hello"].wrapMode = WrapMode.Once;
        animation.CrossFade("hello", 1.0f);
        
        helloSound.audio.Play();

        // Further taps are ignored until the clip's full length has passed.
        yield return new WaitForSeconds(animation["hello"].clip.length);

        isRunning = false;

        animation["hello"].layer = 5;
        animation["hello"].wrapMode = WrapMode.Loop;

        animation.CrossFade("idle", 1.0f);
    }
}

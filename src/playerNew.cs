using UnityEngine;
using System.Collections;

//This is the first of two Scripts of our animation. This script allows the user to interact with the 3D Model using the players Touch.
public class playerNew : MonoBehaviour {

    private bool isRunning;

    private Vector2 touchPos;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)

            {
                // All passes use touch 0, and isRunning is set before the next pass, so one
                // greeting at most starts per frame.
                touchPos = Input.GetTouch(0).position;
                Ray ray = Camera.main.ScreenPointToRay(touchPos);
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(ray, out hit) && hit.collider.tag == "shortestwoman" && !isRunning)
                {
                    // Started by name, so the method must keep the name hello.
                    StartCoroutine("hello");
                }
            }
        }

    }

    System.Collections.IEnumerator hello()
    {
        isRunning = true;

        // Layer 1 with Once plays the greeting a single time over lower layers.
        animation["hello"].layer = 1;
        animation["hello"].wrapMode = WrapMode.Once;
        animation.CrossFade("hello", 1.0f);

        // Taps are ignored for the clip's whole length.
        yield return new WaitForSeconds(animation["hello"].clip.length);

        isRunning = false;

        animation["hello"].layer = 5;
        animation["hello"].wrapMode = WrapMode.Loop;

        animation.CrossFade("idle", 1.0f);
    }
}

/*
 * Plays one looping pose animation on a character chosen from a set of inspector flags, and for
 * walkers also moves the object back and forth. Start picks the clip and, when walking is chosen,
 * launches a coroutine that flips the shared isForward flag every 7 to 10 seconds. Update reads
 * that flag each frame to move the character and mirror its scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character_Animation : MonoBehaviour
{
    public bool Setting;
    public bool Setting_Talk;
    public bool Idle;
    public bool Stand_Talk;
    public bool Mitting;
    public bool Phone_Talk;
    public bool Walk;

    private Vector3 characterPos;

    /// <summary>
    /// Z scale captured at Start; Update rebuilds a uniform scale from it while walking, so any
    /// differing X or Y scale set in the scene is replaced.
    /// </summary>
    private float Get_Scale;

    private bool isForward = true;
    void Start()
    {
        characterPos = gameObject.transform.position;
        Get_Scale = transform.localScale.z;
        // Flags are tested in this order and the first true one wins. With no flag set the
        // character idles. With Idle and Walk both set it plays idle, Update still moves it
        // forward, but the direction never flips because the coroutine is not started.
        if (Setting == true)
        {
            GetComponent<Animation>().Play("sitting");
        }
        else if (Setting_Talk == true)
        {
            GetComponent<Animation>().Play("sit_talk");
        }
        else if (Idle == true)
        {
            GetComponent<Animation>().Play("idle");
        }
        else if (Stand_Talk == true)
        {
            GetComponent<Animation>().Play("talk");
        }
        else if (Mitting == true)
        {
            GetComponent<Animation>().Play("meeting");
        }
        else if (Phone_Talk == true)
        {
            GetComponent<Animation>().Play("talk_on_phone");
        }
        else if (Walk == true)
        {
            GetComponent<Animation>().Play("walking");
          
            StartCoroutine("waitFor_Walk");
        }
        else
        {
            GetComponent<Animation>().Play("idle");
        }
    }

    void Update()
    {
        if (Walk == true)
        {
            if (isForward)
            {
                // Translate moves in local space at 2 units per second, scaled by frame time so
                // the speed does not depend on frame rate.
                gameObject.transform.Translate(Vector3.forward * Time.deltaTime * 2);
            }
            else if (!isForward)
            {
                gameObject.transform.Translate(Vector3.back * Time.deltaTime * 2);
            }

            if (isForward)
            {
                gameObject.transform.localScale = new Vector3(Get_Scale, Get_Scale, Get_Scale);
            }
            else if (!isForward)
            {
                // Negating only Z mirrors the model along its length so it turns to match the
                // backward movement.
                gameObject.transform.localScale = new Vector3(Get_Scale, Get_Scale, -Get_Scale);
            }
        }

    }

    IEnumerator waitFor_Walk()
    {

        // The integer overload of Random.Range excludes the maximum, so the wait is 7, 8, 9 or 10
        // whole seconds.
        int RR = Random.Range(7, 11);
        yield return new WaitForSeconds(RR);
        if (isForward)
        {
            isForward = false;

        }
        else
        {
            isForward = true;
            
        }
        // Starts a new instance of itself rather than looping, so the direction keeps flipping as
        // long as the object runs coroutines, with a fresh random wait each round.
        StartCoroutine("waitFor_Walk");
    }
}

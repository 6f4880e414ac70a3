/*
 * Blinks a signal light forever: it turns on after 0.5 s and off after another 0.5 s, then the
 * coroutine restarts itself by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SignalControlScript : MonoBehaviour {

    public GameObject signalObject;

    // Use this for initialization
    void Start() {
        StartCoroutine("waitForsignalBlink");
    }

    IEnumerator waitForsignalBlink() {
        yield return new WaitForSeconds(0.5f);
        signalObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        signalObject.SetActive(false);
        StartCoroutine("waitForsignalBlink");
    }
}

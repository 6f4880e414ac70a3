/*
 * Blinks the object's Halo: it turns on after half a second and off after another half second,
 * then the coroutine restarts itself, so each blink cycle lasts one second.
 */
using UnityEngine;
using System.Collections;

public class RedLight : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("waitForsignalBlink");
    }

    IEnumerator waitForsignalBlink()
    {
        yield return new WaitForSeconds(.5f);
        Behaviour halo = (Behaviour)GetComponent("Halo");
        halo.enabled = true;
        yield return new WaitForSeconds(0.5f);
        halo.enabled = false;
        StartCoroutine("waitForsignalBlink");

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Destroys its own game object once more than 0.75 seconds of frame time have added up.
 */
using UnityEngine;

public class rocketLifetime : MonoBehaviour
{
    private float lifeTime = 0.0f;
    // Update is called once per frame
    void Update()
    {
        lifeTime += Time.deltaTime;
        if (lifeTime > 0.75f)
        {
            DestroyObject(this.gameObject);
        }
    }
}

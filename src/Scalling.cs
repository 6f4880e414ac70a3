/*
 * Pulses the object's scale between about 1 and 1.3. It lerps toward 1.3 until x reaches 1.2, then
 * toward 1 until x falls to 1.05, and repeats.
 */
using UnityEngine;

public class Scalling : MonoBehaviour
{

    private bool Scaling = false;
    public float Speed = 0.025f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Scaling)
        {
            // Speed is the share of the remaining gap closed per frame; 0.025 takes a scale of 1
            // to 1.0075 on the first frame.
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1.3f, 1.3f, 1.3f), Speed);

            if (transform.localScale.x >= 1.2f)
            {
                Scaling = false;
            }
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1f, 1f, 1f), Speed);

            if (transform.localScale.x <= 1.05f)
            {
                Scaling = true;
            }
        }
    }
}

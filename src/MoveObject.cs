/*
 * Makes an object bob along its local x axis. Start records the start x and an end x that lies
 * Distance to the right (Left) or to the left (right). A looping coroutine flips Move every
 * delay_Time seconds, and Update eases toward the start while Move is true and toward the end
 * while it is false.
 */
using UnityEngine;

using System.Collections;

public class MoveObject : MonoBehaviour
{

    private float st, end;
    private bool Move = true;
    public float Distance = 20f, delay_Time = 0.4f, Speed = 5f;
    public bool Left = true, right;

    // Use this for initialization
    void Start()
    {

        st = transform.localPosition.x;


        if (Left)
        {
            // If neither Left nor right is set, end keeps its default of 0.
            end = transform.localPosition.x + Distance;

        }
        else if (right)
        {
            end = transform.localPosition.x - Distance;

        }



        StartCoroutine(Delay_Move());


    }
    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(Delay_Move());


    }
    // Update is called once per frame
    void Update()
    {



        if (Move)
        {

            // Lerps by deltaTime * Speed; for example, Speed 5 at 60 fps closes about 8% of the
            // gap per frame.
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(st, transform.localPosition.y, transform.localPosition.z), Time.deltaTime * Speed);


        }
        else
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(end, transform.localPosition.y, transform.localPosition.z), Time.deltaTime * Speed);
        }

    }


    IEnumerator Delay_Move()
    {
        Move = false;

        yield return new WaitForSeconds(delay_Time);
        Move = true;

        yield return new WaitForSeconds(delay_Time);


        StartCoroutine(Delay_Move());
    }
}

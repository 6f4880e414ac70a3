/*
 * Moves one coach along its own waypoint path once AITrainScript sets isAIStart. It uses the same
 * 7-unit reach radius and Look_Obj turning as the train, but always moves at 35 units per second.
 * Start clears isAIStart, so a coach stays still until the train switches it on.
 */
using UnityEngine;

public class AI_Coach : MonoBehaviour
{

    public Transform[] path;
    public bool isAIStart;

    private int currentPoint;
    public Transform Look_Obj;

    private float reachDistance = 7.0f;
    private float TurnSpeed = 3.0f;

    private void Start()
    {
        isAIStart = false;
    }

    private void Update()
    {
        if (!isAIStart)
        {
            return;
        }

        float distance = 0;
        if (currentPoint < path.Length)
        {
            distance = Vector3.Distance(path[currentPoint].position, gameObject.transform.position);
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, path[currentPoint].position, Time.deltaTime * 35);

            if (Look_Obj != null)
            {
                M_path();
            }
            else
            {
                var rotation = Quaternion.LookRotation(path[currentPoint].position - gameObject.transform.position);
                gameObject.transform.LookAt(path[currentPoint].transform);
            }
        }

        // While a target exists, the index advances only within 7 units of it. Past the last
        // waypoint, distance stays 0 and no movement is done.
        if (distance <= reachDistance)
        {
            currentPoint++;
        }
    }

    /// <summary>
    /// Look_Obj's own position and rotation are overwritten every frame, because it serves only as
    /// the turn target for the lerp.
    /// </summary>
    void M_path()
    {
        Look_Obj.position = gameObject.transform.position;
        Look_Obj.LookAt(path[currentPoint].transform);
        transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
    }

    void OnDrawGizmos()
    {
        iTween.DrawPath(path, Color.white);
    }
}

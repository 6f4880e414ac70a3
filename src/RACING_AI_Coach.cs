/*
 * Moves one AI coach along its own waypoint array at half its Train_Speed per second, the same way
 * the AI train moves. It does nothing until isAIStart is set; the AI train sets that flag every
 * frame and pushes speed to each coach on its speed steps.
 */
using UnityEngine;

public class RACING_AI_Coach : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector and not sorted here, so it must already be in travel order.
    /// </summary>
    public Transform[] path;
    public bool isAIStart;
    private int currentPoint;
    private float reachDistance = 7;
    private float TurnSpeed = 3f;
    public Transform Look_Obj;
    public float Train_Speed = 70;

    // Start is called before the first frame update
    void Start()
    {
        isAIStart = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isAIStart == false)
        {
            return;
        }
        float distance = 0;
        if (currentPoint < path.Length)
        {
            distance = Vector3.Distance(path[currentPoint].position, gameObject.transform.position);

            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, path[currentPoint].position, Time.deltaTime * (Train_Speed * 0.5f));
            if (Look_Obj != null)
            {
                M_path();
            }
            else
            {
                Quaternion targetrotation = Quaternion.LookRotation(path[currentPoint].position - gameObject.transform.position);
                gameObject.transform.LookAt(path[currentPoint].transform);
            } 
        }
        // distance stays 0 past the last waypoint, so the index keeps rising and the coach stays
        // put.
        if (distance <= reachDistance)
        {
            currentPoint++;
        }
    }
    private void M_path()
    {
        Look_Obj.position = gameObject.transform.position;
        Look_Obj.LookAt(path[currentPoint].transform);
        transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
    }
    private void OnDrawGizmos()
    {
        iTween.DrawPath(path, Color.white);
    }
}

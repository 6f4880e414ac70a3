/*
 * Drives a scripted opponent train along an ordered array of waypoint Transforms and switches its
 * coaches on and off to match. Each frame, Update first syncs every AI_Coach's isAIStart flag with
 * the train's own state, the end of the path and GameManager.isGameOver. Then, while the train
 * runs, it moves toward the current waypoint and advances the index once close enough. Start
 * publishes the component through the static instance so other scripts can set isAITrainStart, and
 * signalOnForUserTrain only swaps the red and green light objects.
 */
using UnityEngine;
using DG.Tweening;

public class AITrainScript : MonoBehaviour {
    public static AITrainScript instance;
    public Transform[] path;
    public GameObject redLight;
    public GameObject greenLight;
    [HideInInspector] public bool isAITrainStart;

    private int currentPoint;
    public Transform Look_Obj;
    public GameObject[] Coach;

    private float reachDistance = 7.0f;
    private float TurnSpeed = 3.0f;

    // Use this for initialization
    void Start () {
        instance = this;
        isAITrainStart = false;
    }

    void Update() {
        // Coaches are switched on every frame while the train runs. They are then forced off below
        // if the path is finished or the game is over, since the later write in the same frame
        // wins.
        if (isAITrainStart) {
            for (int i = 0; i < Coach.Length; i++) {
                Coach[i].GetComponent<AI_Coach>().isAIStart = true;
            }
        }

        // path completed
        if (path.Length <= currentPoint)
        {
            for (int i = 0; i < Coach.Length; i++)
            {
                Coach[i].GetComponent<AI_Coach>().isAIStart = false;
            }
        }

        // game over
        if (GameManager.isGameOver)
        {
            // Clearing the flag here makes the early return below stop the train in the same frame
            // the game ends.
            isAITrainStart = false;
            for (int i = 0; i < Coach.Length; i++)
            {
                Coach[i].GetComponent<AI_Coach>().isAIStart = false;
            }
        }

        if (!isAITrainStart) {
            return;
        }

        float distance = 0;
        if (currentPoint < path.Length) {
            distance = Vector3.Distance(path[currentPoint].position, gameObject.transform.position);
            // Paths with fewer than 5 waypoints move at 75 units per second, longer ones at 35.
            // For example, at 60 fps a step on a short path is 1.25 units.
            if (path.Length < 5)
            {
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, path[currentPoint].position, Time.deltaTime * 75);
            }
            else
            {
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, path[currentPoint].position, Time.deltaTime * 35);
            }

            if (Look_Obj != null) {
                M_path();
            }
            else {
                var rotation = Quaternion.LookRotation(path[currentPoint].position - gameObject.transform.position);
                gameObject.transform.LookAt(path[currentPoint].transform);
            }
        }
        else {

        }

        // The 7-unit reach radius is larger than one movement step, so the index moves on before
        // the train has to land exactly on a waypoint.
        if (distance <= reachDistance) {
            currentPoint++;
        }
    }

    public void signalOnForUserTrain() {
        if (redLight != null) {
            redLight.SetActive(false);
        }
        if (greenLight) {
            greenLight.SetActive(true);
        }
    }

    /// <summary>
    /// Look_Obj is placed on the train and aimed at the waypoint, and its rotation becomes the lerp
    /// target. At 60 fps the train turns about 3/60, or 5%, of the remaining angle each frame.
    /// </summary>
    void M_path() {
        Look_Obj.position = gameObject.transform.position;
        Look_Obj.LookAt(path[currentPoint].transform);
        transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
    }

    void OnDrawGizmos() {
        iTween.DrawPath(path, Color.white);
    }
}

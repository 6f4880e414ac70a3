/*
 * Collects round-turn waypoints from triggers. Entering "roundstart" adds that transform to the
 * train's roundPath, resets currentPoint and sets turn, which makes NewTrain follow roundPath.
 * While turn is set, each "turn"-tagged trigger is appended in the order entered, and "roundend"
 * clears the list. NewTrain reads the static instance, which is set in Start.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RoundPathFollower : MonoBehaviour
{
    public string pathname = "demo";
    public bool turn = false;
    NewTrain train;
    public static RoundPathFollower instance;
    void Start()
    {
        // Requires an object tagged "train" that has a NewTrain component when Start runs.
        train = GameObject.FindGameObjectWithTag("train").GetComponent<NewTrain>();
        instance = this;
    }



    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("roundstart"))
        {
            train.roundPath.Add(other.transform);
            Debug.Log("round started");
            train.currentPoint = 0;
            turn = true;
        }
        else if (other.name.Equals("roundend"))
        {
            Debug.Log("round turn end");
            turn = false;
            train.roundPath.Clear();
        }
        if (turn)
        {
            if (other.tag.Equals("turn"))
            {
                Debug.Log(other.name + " founded and added");
                train.roundPath.Add(other.transform);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Fails the level when the player's train enters this trigger while the green light is off.
 */
using UnityEngine;

public class Signal_Missing : MonoBehaviour
{
    public GameObject Green_Light;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("Train"))
        {
            // activeSelf reads only the light's own flag, so a light under an inactive parent
            // still counts as green. The game-over flag and the reason are set before gameOver is
            // called.
            if (Green_Light.activeSelf == false)
            {
                GameManager.isGameOver = true;
                GameManager.failReason = "Signal Missed";
                Debug.Log(gameObject + " in signal missed");
                GeneralFunctions.instance.gameOver();
                Debug.Log("Level Fail.......");
            }
            else
            {
                Debug.Log("Level Not Fail");
            }

        }
    }
}

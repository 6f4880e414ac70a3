/*
 * Advances the shared next-station index when the player's train, named "Train", enters this
 * trigger, never past the last station: with TotalStation 5, it stops at 4.
 */
using UnityEngine;

public class Train_NextStation : MonoBehaviour
{

    

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("Train"))
        {
            if (Station_Distance_Count.NextStation < Station_Distance_Count.TotalStation-1)
            {
                Station_Distance_Count.NextStation++;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
    }
    private void OnTriggerExit(Collider other)
    {
    }
}

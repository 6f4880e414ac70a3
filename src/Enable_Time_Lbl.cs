/*
 * Each frame shows the remaining FREECOIN_ENABLE_TIME as mm:ss on the attached Text, or clears it
 * at 0 or below. For example, 125 seconds shows as 02:05.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enable_Time_Lbl : MonoBehaviour
{

    float minutes;
    float seconds;
    float secTimer;

    void Start()
    {

    }

    void Update()
    {

        secTimer = PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME");

        minutes = Mathf.Floor(secTimer / 60f);
        seconds = Mathf.Floor(secTimer % 60f);

        if (secTimer > 0)
        {
            GetComponent<Text>().text = "" + minutes.ToString("00") + ":" + seconds.ToString("00");

        }
        else
        {
            GetComponent<Text>().text = "";

        }
    }

}

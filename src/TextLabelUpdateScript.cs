/*
 * Fills a UI Text once, at Start, with a value chosen by the object's own name, such as station
 * names, round and level numbers or the fail reason. Values that change later are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLabelUpdateScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Shows the limit as min-max; for example, 40 and 80 give "40-80".
        if (gameObject.name.Equals("SpeedLimitTxt"))
        {
            gameObject.GetComponent<Text>().text = string.Empty + GameManager.speedLimit_Min + "-" + GameManager.speedLimit;
        }
        else if (gameObject.name.Equals("aiName"))
        {
            // Integer Random.Range excludes its top, so every entry of aiNames can be picked and
            // the index stays in range.
            gameObject.GetComponent<Text>().text = text.aiNames[Random.Range(0, text.aiNames.Length)];
        }
        else if (gameObject.name.Equals("fromStationName"))
        {
            gameObject.GetComponent<Text>().text = string.Empty + GameManager.fromStationName;
        }
        else if (gameObject.name.Equals("toStationName"))
        {
            gameObject.GetComponent<Text>().text = string.Empty + GameManager.toStationName;
        }
        else if (gameObject.name.Equals("MatchName"))
        {
            // A missing PlayerPrefs key falls back to 0 wins here, and to match 1 and round 1
            // below.
            gameObject.GetComponent<Text>().text = "Round Wins: " + PlayerPrefs.GetInt(text.player_wining_for_match, 0);
        }
        else if (gameObject.name.Equals("ObservationLbl"))
        {
            gameObject.GetComponent<Text>().text = string.Empty + GameManager.msgDisplay;
        }
        else if (gameObject.name.Equals("totalTimeDisplay"))
        {
            gameObject.GetComponent<Text>().text = string.Empty + GameManager.totalTimeDisplay;
        }
        else if (gameObject.name.Equals("totalStationDisplay"))
        {
            gameObject.GetComponent<Text>().text = string.Empty + GameManager.totalStartion;
        }
        else if (gameObject.name.Equals("Level_From_To_Station"))
        {
            gameObject.GetComponent<Text>().text = string.Empty + GameManager.fromStationName + " To " + GameManager.toStationName;
        }
        else if (gameObject.name.Equals("Match"))
        {
            gameObject.GetComponent<Text>().text = "Match " + PlayerPrefs.GetInt(text.cur_m, 1);
        }
        else if (gameObject.name.Equals("Round"))
        {
            gameObject.GetComponent<Text>().text = "Round " + PlayerPrefs.GetInt(text.cur_r, 1);
        }
        else if (gameObject.name.Equals("Level_No_Show"))
        {
            // levelNo counts from zero, so 0 shows as "Level 1".
            gameObject.GetComponent<Text>().text = "Level " + (GameManager.levelNo + 1);
        }
        else if (gameObject.name.Equals("Level_No"))
        {
            gameObject.GetComponent<Text>().text = string.Empty + (GameManager.levelNo + 1);
        }
        else if (gameObject.name.Equals("Fail_Reason_TXT"))
        {
            gameObject.GetComponent<Text>().text = string.Empty + GameManager.failReason;
        }
        else if (gameObject.name.Equals("Exc_Percent_TXT"))
        {
            // The "0" format rounds to a whole number; for example, 57.6 becomes "58%".
            gameObject.GetComponent<Text>().text = string.Empty + GamePlayManager.Train_Slider_Val.ToString("0") + "%";
        }
        else if (gameObject.name.Equals("NEED_Upgrade"))
        {
            // Both branches write the same text, so the fail reason does not change this label.
            if (GameManager.failReason == "Time Over")
            {
                gameObject.GetComponent<Text>().text = "Upgrade your train & complete this level";
            }
            else
            {
                gameObject.GetComponent<Text>().text = "Upgrade your train & complete this level";
            }
        }
    }
}

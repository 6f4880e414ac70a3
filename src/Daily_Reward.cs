/*
 * Runs a seven-step daily XP reward cycle stored in PlayerPrefs. INC_VALUE holds the current step,
 * ACCEPT_DAY the local date of the last claim, and TOTAL_XP the saved XP. Start shows the free-XP
 * button when today differs from the last claim, and Update re-reads the saved state each frame to
 * set the displayed reward. The accept button hides the canvas, and after a one-second wait the
 * matching DayN method credits the XP and advances the step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class Daily_Reward : MonoBehaviour
{
    /// <summary>
    /// Both days are held as yyyy-MM-dd strings, so comparing the strings is a plain same-day test.
    /// </summary>
    string Current_Day;
    string Accept_Day;
    public Text XP_REWARD_TXT;
    public Text Get_REWARD_Anim_TXT;
    public Animation Get_REWARD_Anim;
    public GameObject DailyXP_Canvas;
    public GameObject FREE_XP_BTN;
    int Increse_Val = 1;
    int XP_Reward_Value = 1;
    void Start()
    {
      
        Current_Day = DateTime.Now.ToString("yyyy-MM-dd");
        Accept_Day = PlayerPrefs.GetString("ACCEPT_DAY"); ;
        Debug.Log("Current Day :" + Current_Day);

        // GetInt returns 0 for a missing key, so this runs only on a first launch. Here 100 serves
        // as a nonzero marker so the step is not reset to 1 again.
        if(PlayerPrefs.GetInt("FIRSTTIME_SET")==0)
        {
            PlayerPrefs.SetInt("INC_VALUE", 1);
            PlayerPrefs.SetInt("FIRSTTIME_SET", 100);
        }

        // Update has not run yet, so Increse_Val still holds its initial 1, and the button depends
        // only on whether the last claim was on another date.
        if(Increse_Val > 0)
        {
            if(Current_Day != Accept_Day)
            {
                FREE_XP_BTN.SetActive(true);
            }
            else
            {
                FREE_XP_BTN.SetActive(false);
            }
        }
        else
        {
            FREE_XP_BTN.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Current_Day = DateTime.Now.ToString("yyyy-MM-dd");
        Accept_Day = PlayerPrefs.GetString("ACCEPT_DAY");
        Increse_Val = PlayerPrefs.GetInt("INC_VALUE");
        // Steps 1 to 7 map to 500 plus 250 per step after the first; for example, step 4 gives 500
        // + 3 × 250 = 1250. Any other stored value leaves the previous reward unchanged.
        if (Increse_Val == 1)
        {
            XP_Reward_Value = 500;
        }
        else if (Increse_Val == 2)
        {
            XP_Reward_Value = 750;
        }
        else if (Increse_Val == 3)
        {
            XP_Reward_Value = 1000;
        }
        else if (Increse_Val == 4)
        {
            XP_Reward_Value = 1250;
        }
        else if (Increse_Val == 5)
        {
            XP_Reward_Value = 1500;
        }
        else if (Increse_Val == 6)
        {
            XP_Reward_Value = 1750;
        }
        else if (Increse_Val == 7)
        {
            XP_Reward_Value = 2000;
        }
       
        XP_REWARD_TXT.text = "+" + XP_Reward_Value + " XP";
        Get_REWARD_Anim_TXT.text = "+" + XP_Reward_Value + " XP";
    }

    void Day1()
    {
        if (Increse_Val == 1)
        {
            // Only inequality with the stored date is checked, so a claim on any other date, even
            // after several skipped days, advances to the next step.
            if (Current_Day != Accept_Day)
            {
                PlayerPrefs.SetInt("INC_VALUE", 2);
                PlayerPrefs.SetString("ACCEPT_DAY", Current_Day);
                // Adds the reward Update computed for this step to the saved total; TICK_VAL then
                // records which step was claimed.
                PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + XP_Reward_Value);
                PlayerPrefs.SetInt("TICK_VAL", 1);
              
            }
        }
    }
    void Day2()
    {
        if (Increse_Val == 2)
        {
            if (Current_Day != Accept_Day)
            {
                PlayerPrefs.SetInt("INC_VALUE", 3);
                PlayerPrefs.SetString("ACCEPT_DAY", Current_Day);
                PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + XP_Reward_Value);
                PlayerPrefs.SetInt("TICK_VAL", 2);
                
            }
        }
    }

    void Day3()
    {
        if (Increse_Val == 3)
        {
            if (Current_Day != Accept_Day)
            {
                PlayerPrefs.SetInt("INC_VALUE", 4);
                PlayerPrefs.SetString("ACCEPT_DAY", Current_Day);
                PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + XP_Reward_Value);
                PlayerPrefs.SetInt("TICK_VAL", 3);
               
            }
        }
    }

    void Day4()
    {
        if (Increse_Val == 4)
        {
            if (Current_Day != Accept_Day)
            {
                PlayerPrefs.SetInt("INC_VALUE", 5);
                PlayerPrefs.SetString("ACCEPT_DAY", Current_Day);
                PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + XP_Reward_Value);
                PlayerPrefs.SetInt("TICK_VAL", 4);
                
            }
        }
    }
    void Day5()
    {
        if (Increse_Val == 5)
        {
            if (Current_Day != Accept_Day)
            {
                PlayerPrefs.SetInt("INC_VALUE", 6);
                PlayerPrefs.SetString("ACCEPT_DAY", Current_Day);
                PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + XP_Reward_Value);
                PlayerPrefs.SetInt("TICK_VAL", 5);
               
            }
        }
    }

    void Day6()
    {
        if (Increse_Val == 6)
        {
            if (Current_Day != Accept_Day)
            {
                PlayerPrefs.SetInt("INC_VALUE", 7);
                PlayerPrefs.SetString("ACCEPT_DAY", Current_Day);
                PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + XP_Reward_Value);
                PlayerPrefs.SetInt("TICK_VAL", 6);
               
            }
        }
    }
    void Day7()
    {
        if (Increse_Val == 7)
        {
            if (Current_Day != Accept_Day)
            {
                // The seventh claim wraps the step back to 1, restarting the cycle at 500 XP.
                PlayerPrefs.SetInt("INC_VALUE", 1);
                PlayerPrefs.SetString("ACCEPT_DAY", Current_Day);
                PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + XP_Reward_Value);
                PlayerPrefs.SetInt("TICK_VAL", 7);
               
            }
        }
    }


    public void BT_RewardAccept()
    {
        GameObject _Sound = GameObject.Find("SOUND");

        if (_Sound)
        {
            _Sound.GetComponent<Sound_Manager>().BT_GetReward_Sound();
        }
        StartCoroutine(Reward_Plus());

        // The reward animation and the canvas hide happen at once, while the XP is saved only
        // after Reward_Plus finishes its one-second wait.
        Get_REWARD_Anim.Play();

        DailyXP_Canvas.SetActive(false);
    }


    IEnumerator Reward_Plus()
    {
        yield return new WaitForSeconds(1);
        // Dispatches on the step that Update last read from PlayerPrefs, and each DayN repeats the
        // check. With step 3 and a new date, Day3 adds 1000 XP and moves the step to 4.
        if (Increse_Val == 1)
        {
            Day1();
        }
        else if (Increse_Val == 2)
        {
            Day2();
        }
        else if (Increse_Val == 3)
        {
            Day3();
        }
        else if (Increse_Val == 4)
        {
            Day4();
        }
        else if (Increse_Val == 5)
        {
            Day5();
        }
        else if (Increse_Val == 6)
        {
            Day6();
        }
        else if (Increse_Val == 7)
        {
            Day7();
        }
    }

}

/*
 * Keeps a countdown, stored in PlayerPrefs as FREECOIN_ENABLE_TIME seconds, that also runs while
 * the app is paused or closed. On pause or quit, the current time is saved as EXIT_TIME and
 * FOUCUS_SSS is set to 1. The next Update that sees this flag subtracts the elapsed wall-clock
 * seconds and restarts the one-second coroutine that ticks the rest down. Enable_Time_Lbl reads
 * the same key to display the remaining time.
 */
using UnityEngine;
using System.Collections;
using System;

public class Counter : MonoBehaviour
{

    public static float timeLeft_Tap10X;

    DateTime CurrentDate;

    void Start()
    {

        // One_Time_SET stays 0 until it is set here, so the countdown and the flag are cleared
        // only on the very first run.
        if (PlayerPrefs.GetInt("One_Time_SET") == 0)
        {
            PlayerPrefs.SetFloat("FREECOIN_ENABLE_TIME", 0);
            PlayerPrefs.SetInt("FOUCUS_SSS", 0);
            PlayerPrefs.SetInt("One_Time_SET", 1);
        }
       
        timeLeft_Tap10X = PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME");
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("FOUCUS_SSS") == 1)
        {

            PlayerPrefs.SetInt("FOUCUS_SSS", 0);

            CurrentDate = System.DateTime.Now;

            // EXIT_TIME holds the decimal text of DateTime.ToBinary. If that key is empty,
            // Convert.ToInt64 throws.
            Int64 temp = Convert.ToInt64(PlayerPrefs.GetString("EXIT_TIME"));

            DateTime oldDate = DateTime.FromBinary(temp);

            TimeSpan difference = CurrentDate.Subtract(oldDate);

            float Second_Diff = (float)difference.TotalSeconds;
            float Min_Diff = (float)difference.TotalMinutes;


            if (timeLeft_Tap10X > 0)
            {

                // Example: 600 seconds left and 250 seconds away gives 350, and the ticker
                // restarts. With 150 left and 200 away the result is -50, which is clamped to 0
                // below.
                PlayerPrefs.SetFloat("FREECOIN_ENABLE_TIME", timeLeft_Tap10X - (int)Second_Diff);
                timeLeft_Tap10X = PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME");

                if (timeLeft_Tap10X > 0)
                {

                    FreeCoin_Wait_Enable();

                }
                else
                {

                    PlayerPrefs.SetFloat("FREECOIN_ENABLE_TIME", 0);
                }


            }

            Debug.Log("Sec Diff : " + Second_Diff);
            Debug.Log("Min Diff : " + Min_Diff);

        }
    }

    public void FreeCoin_Disable()
    {

        StartCoroutine(Coin_WaitDelay());
        // Starts a one-hour countdown. The coroutine's first tick comes one second later and reads
        // this value.
        PlayerPrefs.SetFloat("FREECOIN_ENABLE_TIME", 3600);

    }

    void FreeCoin_Wait_Enable()
    {

        StopAllCoroutines();
        StartCoroutine(Coin_WaitDelay());
        PlayerPrefs.SetFloat("FREECOIN_ENABLE_TIME", timeLeft_Tap10X);

    }

    /// <summary>
    /// Each run waits one second, lowers the stored value by one and starts a new run of itself,
    /// stopping once the value is 0 or less.
    /// </summary>
    IEnumerator Coin_WaitDelay()
    {

        yield return new WaitForSeconds(1);

        if (PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME") <= 0)
        {

            StopCoroutine(Coin_WaitDelay());

        }
        else
        {

            PlayerPrefs.SetFloat("FREECOIN_ENABLE_TIME", PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME") - 1);
            StartCoroutine(Coin_WaitDelay());

        }
    }

    void OnApplicationQuit()
    {
        // If the flag is already 1, EXIT_TIME is left alone, so elapsed time is still measured
        // from the first unhandled exit.
        if (PlayerPrefs.GetInt("FOUCUS_SSS") == 0)
        {

            PlayerPrefs.SetString("EXIT_TIME", System.DateTime.Now.ToBinary().ToString());
            timeLeft_Tap10X = PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME");

            if (timeLeft_Tap10X > 0)
            {
                PlayerPrefs.SetFloat("FREECOIN_ENABLE_TIME", timeLeft_Tap10X);

            }

            PlayerPrefs.SetInt("FOUCUS_SSS", 1);

        }
        else
        {

            PlayerPrefs.SetInt("FOUCUS_SSS", 1);
        }
    }

    void OnApplicationPause()
    {
        // Same steps as OnApplicationQuit, so a pause also records EXIT_TIME for the next Update
        // to use.
        if (PlayerPrefs.GetInt("FOUCUS_SSS") == 0)
        {

            PlayerPrefs.SetString("EXIT_TIME", System.DateTime.Now.ToBinary().ToString());
            timeLeft_Tap10X = PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME");

            if (timeLeft_Tap10X > 0)
            {
                PlayerPrefs.SetFloat("FREECOIN_ENABLE_TIME", timeLeft_Tap10X);

            }

            PlayerPrefs.SetInt("FOUCUS_SSS", 1);

        }
        else
        {

            PlayerPrefs.SetInt("FOUCUS_SSS", 1);
        }
    }
}

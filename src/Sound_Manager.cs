/*
 * Shared sound player kept across scenes; other scripts find it by the object name SOUND. Each
 * play method checks a PlayerPrefs switch first, SoundOnOff for effects and MusicOnOff for
 * gameplay music, where 0 means on. It also runs a free-coin countdown stored in PlayerPrefs and
 * the XP gate for opening a level, which spends 100 TOTAL_XP and loads the Loading scene.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Sound_Manager : MonoBehaviour
{
    public AudioSource BT_Sound, BT_Sound_2, BT_Buy_Sound, Loading_Sound, Reward_Sound, LVL_Complete, loseSound;

    public static Sound_Manager instance;
    public AudioSource Playarea_BG;
    public GameObject LVL_Require_XP_Canvas, Not_Enough_Can;
    // Use this for initialization
    void Awake()
    {
        // Keeps the screen awake; this runs on every Awake, including copies that are about to be
        // destroyed.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The first instance survives scene loads; any later copy destroys its own GameObject, so
        // only one sound player exists.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);

        }
    }
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
   
    public void FreeCoin_Disable()
    {
        StartCoroutine(Coin_WaitDelay());
        // Setting the value after StartCoroutine still works, because the coroutine's first check
        // comes a second later. From 180 and one tick per second, it reaches 0 after about three
        // minutes.
        PlayerPrefs.SetInt("FREECOIN_ENABLE_TIME", 180);
       
    }
    IEnumerator Coin_WaitDelay()
    {
        yield return new WaitForSeconds(1f);
        if (PlayerPrefs.GetInt("FREECOIN_ENABLE_TIME") <= 0)
        {
            StopCoroutine(Coin_WaitDelay());
        }
        else
        {
            PlayerPrefs.SetInt("FREECOIN_ENABLE_TIME", PlayerPrefs.GetInt("FREECOIN_ENABLE_TIME") - 1);
            StartCoroutine(Coin_WaitDelay());
        }
    }

    //////GAMEPLAY
    public void Game_PlaySound_Start()
    {
        // MusicOnOff 0 means music is on; the loop starts at volume 0.6.
        if (PlayerPrefs.GetInt("MusicOnOff") == 0)
        {
            Playarea_BG.Play();
            Playarea_BG.volume = 0.6f;
        }
    }

    public void Game_PlaySound_Stop()
    {
        if (Playarea_BG.isPlaying)
        {
            Playarea_BG.Stop();
        }
    }

    public void BT_CLICK_Sound()
    {
        // SoundOnOff 0 means effects are on; every effect method below uses the same check.
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            BT_Sound.Play();

        }

    }

    public void Alert_Open_Sound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            BT_Sound_2.Play();

        }

    }

    public void BT_BUY_CLICK_Sound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            BT_Buy_Sound.Play();

        }

    }
    public void BT_Unlock_LVL_Sound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {

        }
    }

    public void Loading_SC_Sound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            Loading_Sound.Play();

        }
    }

    public void Loading_SC_Sound_Stop()
    {
        if (Loading_Sound.isPlaying)
        {
            Loading_Sound.Stop();

        }
    }

    public void Rain_Sound_Start()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {

        }
    }
    public void Rain_Sound_Stop()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {

        }
    }

    public void BT_GetReward_Sound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            Reward_Sound.Play();

        }
    }
    public void BT_XP_NOT_Sound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {

        }
    }
    public void LVL_Complete_Sound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            LVL_Complete.Play();
        }
    }

    public void GameOver_Sound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            loseSound.Play();
        }
    }

    public void BT_XP_Require_For_LVL_OPEN()
    {
        BT_CLICK_Sound();
       

        // The gate needs at least 100 XP; with less, the not-enough panel opens instead.
        if (PlayerPrefs.GetInt("TOTAL_XP") >= 100)
        {
            LVL_Require_XP_Canvas.SetActive(true);
        }
        else
        {
            Not_Enough_Can.SetActive(true);



        }
    }
    public void BT_FreeXP()
    {
        BT_CLICK_Sound();
        Not_Enough_Can.SetActive(false);
    }
    public void BT_XP_Require_Claim()
    {
        BT_CLICK_Sound();
        LVL_Require_XP_Canvas.SetActive(false);
        // The balance is checked again before spending, so 100 is deducted only if it is still
        // covered (130 becomes 30). The Loading scene then loads the level for
        // GameManager.levelNo.
        if (PlayerPrefs.GetInt("TOTAL_XP") >= 100)
        {
            PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") - 100);
            Application.LoadLevel("Loading");

        }
    }




}

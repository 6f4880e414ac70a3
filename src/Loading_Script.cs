/*
 * Starts loading the scene "level" + GameManager.levelNo in the background and shows a percentage
 * driven by a coroutine, not by load progress. The scene activates only once that counter reaches
 * 99. Start also resets speed, game-over and stop state and switches the sounds.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Loading_Script : MonoBehaviour
{

    AsyncOperation async = null;
    public Image Fill_Bar;

    float counter = 0;
    public Text Count_TXT;


    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;

        GameObject Sound = GameObject.Find("SOUND");
        if (Sound) { Sound.GetComponent<Sound_Manager>().Rain_Sound_Stop(); Sound.GetComponent<Sound_Manager>().Loading_SC_Sound(); }

        async = Application.LoadLevelAsync("level" + GameManager.levelNo);
        GameManager.speed = 0;
        GameManager.isGameOver = false;
        GameManager.isTrainStop = false;
        StartCoroutine(LoadNewScene());
        // Activation stays held back until LoadNewScene releases it at 99.
        async.allowSceneActivation = false;
    }



    // Update is called once per frame
    void Update()
    {

        Count_TXT.text = string.Empty + counter + " %";

        Fill_Bar.fillAmount = counter / 100;


    }

    IEnumerator LoadNewScene()
    {

        // A wait shorter than a frame still yields at least one frame, so the counter rises by
        // about one per frame.
        yield return new WaitForSeconds(0.003f);
        counter += 1;

        if (counter >= 99)
        {
            async.allowSceneActivation = true;
            StopCoroutine(LoadNewScene());
        }
        else
        {
            StartCoroutine(LoadNewScene());
        }

    }
}

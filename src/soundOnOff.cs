/*
 * Placed on overlay panels. Enabling the panel stops the game music of the "SOUND" object's
 * Sound_Manager and the train loop. Disabling restarts them only when pause is set, and restarts
 * the train loop only if music is on and the game is not over.
 */
using UnityEngine;

public class soundOnOff : MonoBehaviour
{
    public bool gameOver;
    public bool pause;
    public bool roundPanel;
    public bool matchPanel;
    public bool tournamentPanel;

    GameObject go;
    public NewTrain train;

    /// <summary>
    /// Looks up the sound object and train once in Awake, so OnEnable can use them; each one is
    /// skipped if it is null.
    /// </summary>
    private void Awake()
    {
        go = GameObject.Find("SOUND");
        train = FindObjectOfType<NewTrain>();

    }

    void Start()
    {

    }

    void OnEnable()
    {
        if (go != null)
        {
            go.GetComponent<Sound_Manager>().Game_PlaySound_Stop();
        }
        if(train!=null)
        {
            train.trainSound.Stop();
        }
    }

    void OnDisable()
    {
        if (pause)
        {
            if (go != null)
            {
                go.GetComponent<Sound_Manager>().Game_PlaySound_Start();
            }
            if (GameManager.isMusicOnOff() && !GameManager.isGameOver)
            {
                if (train != null)
                    train.trainSound.Play();
            }
        }
    }
}

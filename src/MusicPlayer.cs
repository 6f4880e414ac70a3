/*
 * Plays background music from this object's AudioSource and publishes a static instance that
 * GeneralFunctions calls on music toggles and scene loads. totalMusic[0] is used by the on/off
 * toggle and totalMusic[1] when loading. When music is off, playback is paused rather than
 * stopped. Start also stops the rain sound.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

    public static MusicPlayer instance;

    public AudioClip[] totalMusic;

    AudioSource audio;

    // Use this for initialization
    void Start () {
        instance = this;
        audio = new AudioSource();
        audio = gameObject.GetComponent<AudioSource>();
        audio.Play();

        GameObject go = GameObject.Find("SOUND");
        if (go)
        {
            go.GetComponent<Sound_Manager>().Rain_Sound_Stop();
        }
    }

    public void musicPlayerOnOff()
    {
        if (!GameManager.isMusicOnOff() && totalMusic.Length!=0)
        {
            audio.Pause();
        }
        else
        {
            audio.clip = totalMusic[0];
            audio.UnPause();
        }
    }
    public void loadingSceneMusic()
    {
        if (!GameManager.isMusicOnOff() && totalMusic.Length != 0)
        {
            audio.Pause();
        }
        else
        {
            audio.clip = totalMusic[1];
            audio.Play();
        }
    }
}

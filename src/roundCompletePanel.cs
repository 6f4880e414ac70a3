/*
 * On Start, hides the button and shows the win or lose image according to win_lose. After 1.5 s of
 * scaled time, so it waits while timeScale is 0, it hides that image and shows the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class roundCompletePanel : MonoBehaviour
{
    public bool win_lose;
    public GameObject win;
    public GameObject lose;
    public GameObject button;
    void Start()
    {
        button.SetActive(false);
        if(win_lose)
        {
            win.SetActive(true);
        }
        else
        {
            lose.SetActive(true);
        }

        StartCoroutine(buttons());
    }

    void Update()
    {
        
    }
    IEnumerator buttons()
    {
        yield return new WaitForSeconds(1.5f);
        if (win_lose)
        {
            win.SetActive(false);
        }
        else
        {
            lose.SetActive(false);
        }
        button.SetActive(true);
        
    }
}

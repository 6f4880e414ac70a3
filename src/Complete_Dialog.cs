/*
 * Result dialog that shows one to three stars from the game's accuracy score whenever it is
 * enabled, and hides the win object 1.5 seconds after it first starts. It also handles the
 * double-XP button. The press handler only plays a click sound, while the separate completion
 * method credits the XP and locks the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Complete_Dialog : MonoBehaviour
{
    public GameObject[] Fill_Star_Obj;
    public Button BT_DoubleXP;

    public GameObject win;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(hide());
    }
    IEnumerator hide()
    {
        yield return new WaitForSeconds(1.5f);
     
            win.SetActive(false);

    }

    /// <summary>
    /// Unity calls OnEnable each time the dialog is shown, and before Start on the first
    /// activation, so the stars reflect the accuracy at that moment.
    /// </summary>
    private void OnEnable()
    {
        Star_Calculation();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    void Star_Calculation()
    {

        // Thresholds: 80 and up gives three stars, 60 to 79 two, and below 60 one. For example, an
        // accuracy of 75 fails the first test and passes the second, lighting stars 0 and 1.
        if (GameManager.accuracy >= 80)
        {
            if (Fill_Star_Obj[0] != null)
            {
                Fill_Star_Obj[0].SetActive(true);
                Fill_Star_Obj[1].SetActive(true);
                Fill_Star_Obj[2].SetActive(true);
            }
        }
        else if (GameManager.accuracy >= 60)
        {
            if (Fill_Star_Obj[0] != null)
            {
                Fill_Star_Obj[0].SetActive(true);
                Fill_Star_Obj[1].SetActive(true);
                Fill_Star_Obj[2].SetActive(false);
            }

        }
        else if (GameManager.accuracy < 60)
        {
           
            if (Fill_Star_Obj[0] != null)
            {
                Fill_Star_Obj[0].SetActive(true);
                Fill_Star_Obj[1].SetActive(false);
                Fill_Star_Obj[2].SetActive(false);
            }

        }
    }
    
    public void BT_Double_XP()
    {
        GameObject _Sound = GameObject.Find("SOUND");
        if (_Sound)
        {
            _Sound.GetComponent<Sound_Manager>().BT_CLICK_Sound();
        }
    }
    public void BT_Double_XP_Completed()
    {
        BT_DoubleXP.interactable = false;
        BT_DoubleXP.GetComponent<Scalling>().enabled = false;
        // Adds the current level XP to the saved total, then doubles Lvl_XP. With Lvl_XP at 100,
        // TOTAL_XP grows by 100 and Lvl_XP becomes 200.
        PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + GameManager.Lvl_XP);
        GameManager.Lvl_XP = GameManager.Lvl_XP * 2;
    }
}

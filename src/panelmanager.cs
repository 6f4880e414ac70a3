/*
 * Controls the menu popups. Start shows at most one of them: the rate panel when "canrate" is 1,
 * "rated" is not 2 and "lastscreen" is nonzero; otherwise, a 1-in-4 chance of the share panel
 * under the same "lastscreen" test. It then writes 0 to "lastscreen", so these popups only follow
 * a screen that set it. Escape opens the exit panel when nothing is open; otherwise it closes the
 * first open panel in the order settings, rate, tournament, share, exit.
 */
using UnityEngine;

public class panelmanager : MonoBehaviour
{
    private int rate;
    public GameObject settingpanel;
    public GameObject tournamentpanel;
    public GameObject exitpanel;
    public GameObject rateuspanel;
    public GameObject sharepanel;
    private void Start()
    {
        
       rate = PlayerPrefs.GetInt("canrate", 0);

        Debug.Log("lastlevel                                  " + PlayerPrefs.GetInt("lastscreen", 0));
        Debug.Log("rated                                      " + PlayerPrefs.GetInt("rated", 0));
        if (rate == 1)
        {
            if (PlayerPrefs.GetInt("rated", 0) != 2)
            {
                if (PlayerPrefs.GetInt("lastscreen", 0) != 0)
                {
                    rateuspanel.SetActive(true);
                }
            }
        }
        if(!rateuspanel.activeInHierarchy)
        {
            // Random.Range with float bounds returns a value from 0 to 4, and below 1 is about a
            // 25% chance.
            if(Random.Range(0f,4f)<1f)
            {
                if (PlayerPrefs.GetInt("lastscreen", 0) != 0)
                    sharepanel.SetActive(true);

            }
        }

        PlayerPrefs.SetInt("lastscreen", 0);
    }
    private void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("lastscreen", 0);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!settingpanel.activeInHierarchy && !tournamentpanel.activeInHierarchy && !exitpanel.activeInHierarchy && !rateuspanel.activeInHierarchy && !sharepanel.activeInHierarchy)
            {
                exitpanel.SetActive(true);
            }

            else if (settingpanel.activeInHierarchy)
            {
                settingpanel.SetActive(false);
            }
            else if (rateuspanel.activeInHierarchy)
            {
                rateuspanel.SetActive(false);
            }
            else if (tournamentpanel.activeInHierarchy)
            {
                tournamentpanel.SetActive(false);
            }
            else if (sharepanel.activeInHierarchy)
            {
                sharepanel.SetActive(false);
            }
            else if (exitpanel.activeInHierarchy)
            {
                exitpanel.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Counts declines. Only the fourth decline matches == 4, and setting "rated" to 2 stops the
    /// rate panel for good.
    /// </summary>
    public void noRate()
    {
        PlayerPrefs.SetInt("norate", PlayerPrefs.GetInt("norate", 0) + 1);
        if (PlayerPrefs.GetInt("norate", 0) == 4)
        {
            PlayerPrefs.SetInt("rated", 2);
        }
    }
    /// <summary>
    /// Increments "rated" from 0 to 1 to 2 and then stops, since 2 is the value that suppresses the
    /// prompt.
    /// </summary>
    public void rated()
    {
        if(PlayerPrefs.GetInt("rated",0)!=2)
        {
            PlayerPrefs.SetInt("rated", PlayerPrefs.GetInt("rated", 0) + 1);
        }
    }
}

/*
 * Shows the result marks for one tournament's three matches of five rounds each, read from
 * PlayerPrefs once in Start.
 */
using UnityEngine;

public class tournamentGuiManager : MonoBehaviour
{
    public int tournament;
    /// <summary>
    /// Only indexes 0 and 1 exist, so any stored round result other than the unplayed value 3 must
    /// be 0 or 1.
    /// </summary>
    public Sprite[] checkmarks =new Sprite[2];
    /// <summary>
    /// Five marks per match, one for each round; each needs an Image component.
    /// </summary>
    public GameObject[] match1 = new GameObject[5];
    public GameObject[] match2 = new GameObject[5];
    public GameObject[] match3 = new GameObject[5];
    void Start()
    {
        updateTournamentPanel();
    }

    void Update()
    {
       
    }
    void updateTournamentPanel()
    {
        // The tournament shows marks only if "Completed_Tournament", which defaults to 1, is at
        // least its number. Values outside 1 to 3 match no case and change nothing.
        if (PlayerPrefs.GetInt(text.com_t, 1) >= tournament)
        {
            switch (tournament)
            {
                // Tournament n uses levelname[3(n-1)], [3(n-1)+1] and [3(n-1)+2] for match1 to
                // match3. Here those are Level0, Level1 and Level2.
                case 1:
                    for (int i = 0; i < 5; i++)
                    {
                        int j = i + 1;
                        // The key is the level prefix plus the round number. A missing key reads
                        // 3, which means unplayed, so its mark stays hidden.
                        if (PlayerPrefs.GetInt(text.levelname[0] + j, 3) != 3)
                        {
                            match1[i].SetActive(true);
                            // The stored result chooses the checkmark sprite, for example 1
                            // selects checkmarks[1].
                            match1[i].GetComponent<UnityEngine.UI.Image>().sprite = checkmarks[PlayerPrefs.GetInt(text.levelname[0] + j, 3)];
                        }
                        if (PlayerPrefs.GetInt(text.levelname[1] + j, 3) != 3)
                        {
                            match2[i].SetActive(true);
                            match2[i].GetComponent<UnityEngine.UI.Image>().sprite = checkmarks[PlayerPrefs.GetInt(text.levelname[1] + j, 3)];
                        }
                        if (PlayerPrefs.GetInt(text.levelname[2] + j, 3) != 3)
                        {
                            match3[i].SetActive(true);
                            match3[i].GetComponent<UnityEngine.UI.Image>().sprite = checkmarks[PlayerPrefs.GetInt(text.levelname[2] + j, 3)];
                        }
                    }
                    break;
                // Tournament 2 uses Level3 to Level5. For example, match2 round 4 reads the key
                // "Level44".
                case 2:
                    for (int i = 0; i < 5; i++)
                    {
                        int j = i + 1;
                        if (PlayerPrefs.GetInt(text.levelname[3] + j, 3) != 3)
                        {
                            match1[i].SetActive(true);
                            match1[i].GetComponent<UnityEngine.UI.Image>().sprite = checkmarks[PlayerPrefs.GetInt(text.levelname[3] + j, 3)];
                        }
                        if (PlayerPrefs.GetInt(text.levelname[4] + j, 3) != 3)
                        {
                            match2[i].SetActive(true);
                            match2[i].GetComponent<UnityEngine.UI.Image>().sprite = checkmarks[PlayerPrefs.GetInt(text.levelname[4] + j, 3)];
                        }
                        if (PlayerPrefs.GetInt(text.levelname[5] + j, 3) != 3)
                        {
                            match3[i].SetActive(true);
                            match3[i].GetComponent<UnityEngine.UI.Image>().sprite = checkmarks[PlayerPrefs.GetInt(text.levelname[5] + j, 3)];
                        }
                    }
                    break;
                // Tournament 3 uses Level6 to Level8.
                case 3:
                    for (int i = 0; i < 5; i++)
                    {
                        int j = i + 1;
                        if (PlayerPrefs.GetInt(text.levelname[6] + j, 3) != 3)
                        {
                            match1[i].SetActive(true);
                            match1[i].GetComponent<UnityEngine.UI.Image>().sprite = checkmarks[PlayerPrefs.GetInt(text.levelname[6] + j, 3)];
                        }
                        if (PlayerPrefs.GetInt(text.levelname[7] + j, 3) != 3)
                        {
                            match2[i].SetActive(true);
                            match2[i].GetComponent<UnityEngine.UI.Image>().sprite = checkmarks[PlayerPrefs.GetInt(text.levelname[7] + j, 3)];
                        }
                        if (PlayerPrefs.GetInt(text.levelname[8] + j, 3) != 3)
                        {
                            match3[i].SetActive(true);
                            match3[i].GetComponent<UnityEngine.UI.Image>().sprite = checkmarks[PlayerPrefs.GetInt(text.levelname[8] + j, 3)];
                        }
                    }
                    break;
            }
        }
    }
}

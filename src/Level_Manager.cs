/*
 * Drives the level select screen. Start reads the current level for the chosen train type, paints
 * star images and lock states for ten level buttons, totals the stars, and writes each level's
 * star requirement into its label. Update keeps the highlight on the saved current level and shows
 * the star total out of 30. Unlock_Animation and Wait_Unlock_Animation pick a target left offset
 * for Level_Panel by level index, and Update then eases the panel toward it each frame. TRAIN_TYPE
 * 1 selects the _IND save keys; any other value selects the _PAK keys.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Level_Manager : MonoBehaviour
{

    public RectTransform Level_Panel;

    /// <summary>
    /// Target offsetMin.x for Level_Panel, used by Update while isnextpress is true.
    /// </summary>
    private float lft_riht;
    private bool isBackPressed, isnextpress = false;
    /// <summary>
    /// Indexed by a level's star count from GameManager.getStarCalculate, so it needs one texture
    /// per possible count.
    /// </summary>
    public Texture[] totalStar_Img;
    public RawImage[] starLevel;


    /// <summary>
    /// One entry per level; starCalculate indexes these and LVL_BTN from 0 to 9, so each array
    /// needs at least ten entries.
    /// </summary>
    public GameObject[] SelectedLvl_Obj;
    public GameObject[] Lock_Obj;
    public GameObject[] Star_Obj;

    public Button[] LVL_BTN;
    /// <summary>
    /// Index 0 is the border for unlocked boxes, index 1 the border for locked ones.
    /// </summary>
    public Texture[] LVL_BOX_Border;

    public Text[] Total_Star_TXT, NeedStar_TXT;

    private int Achive_Star;

    public GameObject[] Selection_Title;

    private int Current_LVL;
    private float xx = 1f;
    private float yy = 80f;
    // Use this for initialization
    void Start()
    {
        Check_STAR_VALUE();
        StartCoroutine(Wait_Unlock_Animation());


    }


    public void Check_STAR_VALUE()
    {
        if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
        {
            // GameManager.levelNo is set here before starCalculate; Loading_Script later loads the
            // scene named "level" plus this number.
            GameManager.levelNo = PlayerPrefs.GetInt("CURRENT_LVL_IND");
        }
        else
        {
            GameManager.levelNo = PlayerPrefs.GetInt("CURRENT_LVL_PAK");
        }

        starCalculate();

        if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
        {
            Selection_Title[0].SetActive(true);
            Selection_Title[1].SetActive(false);
        }
        else
        {
            Selection_Title[0].SetActive(false);
            Selection_Title[1].SetActive(true);
        }
        // Reset before summing so that calling Check_STAR_VALUE again does not add to the old
        // total.
        Achive_Star = 0;

        for (int i = 0; i < starLevel.Length; i++)
        {
            Achive_Star = Achive_Star + (GameManager.getStarCalculate(i));
        }

        Debug.Log("Total Star :" + Achive_Star);

        // Stored so Update can show the total every frame without summing again.
        PlayerPrefs.SetInt("ALL_LVL_STAR", Achive_Star);


        // Requirements are rewritten on every call; they rise from 0 for level 0 to 25 for level
        // 9.
        PlayerPrefs.SetInt("LVL_0_NeedStar", 0);
        PlayerPrefs.SetInt("LVL_1_NeedStar", 2);
        PlayerPrefs.SetInt("LVL_2_NeedStar", 4);
        PlayerPrefs.SetInt("LVL_3_NeedStar", 7);
        PlayerPrefs.SetInt("LVL_4_NeedStar", 8);
        PlayerPrefs.SetInt("LVL_5_NeedStar", 10);
        PlayerPrefs.SetInt("LVL_6_NeedStar", 13);
        PlayerPrefs.SetInt("LVL_7_NeedStar", 17);
        PlayerPrefs.SetInt("LVL_8_NeedStar", 21);
        PlayerPrefs.SetInt("LVL_9_NeedStar", 25);


        // The key is built per index; for example, i = 3 reads LVL_3_NeedStar and shows 7. Any
        // label past index 9 reads PlayerPrefs' default of 0.
        for (int i = 0; i < NeedStar_TXT.Length; i++)
        {
            string key = "LVL_" + i + "_NeedStar";


            NeedStar_TXT[i].text = string.Empty + PlayerPrefs.GetInt(key);
        }


    }

    public void starCalculate()
    {
        // The texture is chosen by star count; for example, a level with 2 stars shows
        // totalStar_Img[2].
        for (int i = 0; i < starLevel.Length; i++)
        {
            starLevel[i].texture = totalStar_Img[GameManager.getStarCalculate(i)];
        }
        // Levels up to and including getLevelUnlocked() are open. With 3 unlocked, indices 0 to 3
        // lose their lock and 4 to 9 stay locked.
        for (int i = 0; i < 10; i++)
        {

            if (GameManager.getLevelUnlocked() >= i)
            {
                Lock_Obj[i].SetActive(false);
                Star_Obj[i].SetActive(true);

                // Only the Button component is toggled, so a locked box stays visible but ignores
                // clicks.
                LVL_BTN[i].enabled = true;

                LVL_BTN[i].GetComponent<RawImage>().texture = LVL_BOX_Border[0];
            }
            else
            {
                Lock_Obj[i].SetActive(true);
                Star_Obj[i].SetActive(false);

                LVL_BTN[i].enabled = false;
                LVL_BTN[i].GetComponent<RawImage>().texture = LVL_BOX_Border[1];
            }
        }

    }

    /// <summary>
    /// Picks the panel target from Current_LVL, which Update refreshes from PlayerPrefs every
    /// frame. Levels 0 and 1 share -40; level 3, for example, gives -960.
    /// </summary>
    public void Unlock_Animation()
    {

        if ((Current_LVL) == 9)
        {
            isnextpress = true;
            lft_riht = -3260 + 50;

        }
        else if ((Current_LVL) == 8)
        {
            isnextpress = true;
            lft_riht = -3210;

        }
        else if ((Current_LVL) == 7)
        {
            isnextpress = true;
            lft_riht = -2760;

        }
        else if ((Current_LVL) == 6)
        {
            isnextpress = true;
            lft_riht = -2310;

        }
        else if ((Current_LVL) == 5)
        {
            isnextpress = true;
            lft_riht = -1860;

        }
        else if ((Current_LVL) == 4)
        {
            isnextpress = true;
            lft_riht = -1410;

        }
        else if ((Current_LVL) == 3)
        {
            isnextpress = true;
            lft_riht = -960;

        }
        else if ((Current_LVL) == 2)
        {
            isnextpress = true;
            lft_riht = -510;

        }
        else if ((Current_LVL) == 1)
        {
            isnextpress = true;
            lft_riht = -40;

        }
        else
        {
            isnextpress = true;
            lft_riht = -40;

        }

        // offsetMax jumps straight to 3260 plus the target (level 3: 3260 - 960 = 2300), while
        // Update eases offsetMin toward the target.
        Level_Panel.offsetMax = new Vector2(3260 + lft_riht, 0);


    }

    /// <summary>
    /// After a 0.1 s wait, runs the same slide only once per level index. A LEVEL_n_ANIMATION value
    /// of 0 means the slide has not been shown, and it is set to 1 before sliding.
    /// </summary>
    IEnumerator Wait_Unlock_Animation()
    {
        yield return new WaitForSeconds(0.1f);
        int INDEX = GameManager.getLevelUnlocked();
        String LVL_ANI_STR = "LEVEL_" + INDEX + "_ANIMATION";


        if (PlayerPrefs.GetInt(LVL_ANI_STR) == 0)
        {

            PlayerPrefs.SetInt(LVL_ANI_STR, 1);

            if (INDEX == 9)
            {
                isnextpress = true;
                lft_riht = -3260 + 50;

            }
            else if (INDEX == 8)
            {
                isnextpress = true;
                lft_riht = -3210;

            }
            else if (INDEX == 7)
            {
                isnextpress = true;
                lft_riht = -2760;

            }
            else if (INDEX == 6)
            {
                isnextpress = true;
                lft_riht = -2310;

            }
            else if (INDEX == 5)
            {
                isnextpress = true;
                lft_riht = -1860;

            }
            else if (INDEX == 4)
            {
                isnextpress = true;
                lft_riht = -1410;

            }
            else if (INDEX == 3)
            {
                isnextpress = true;
                lft_riht = -960;

            }
            else if (INDEX == 2)
            {
                isnextpress = true;
                lft_riht = -510;

            }
            else if (INDEX == 1)
            {
                isnextpress = true;
                lft_riht = -40;

            }
            else
            {
                isnextpress = true;
                lft_riht = -40;

            }

            Level_Panel.offsetMax = new Vector2(3260 + lft_riht, 0);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
        {
            Current_LVL = PlayerPrefs.GetInt("CURRENT_LVL_IND");
        }
        else
        {
            Current_LVL = PlayerPrefs.GetInt("CURRENT_LVL_PAK");
        }

        if (isnextpress)
        {

            // Snaps and stops once offsetMin.x is within 10 of the target; for a target of -960
            // that is anywhere from -970 to -950. The Lerp below still runs in that same frame.
            if (Level_Panel.offsetMin.x - 10 <= lft_riht)
            {
                if (Level_Panel.offsetMin.x + 10 >= lft_riht)
                {
                    isnextpress = false;
                    Level_Panel.offsetMax = new Vector2(3260 + lft_riht, 0);

                }

            }

            // Closes a tenth of the remaining gap each frame regardless of frame time, so the
            // panel approaches the target in shrinking steps.
            Level_Panel.offsetMin = Vector2.Lerp(Level_Panel.offsetMin, new Vector2(lft_riht, 0), 0.1f);
        }


        // Highlights are rebuilt only when the current level's marker is hidden. Current_LVL must
        // be a valid index into SelectedLvl_Obj.
        if (!SelectedLvl_Obj[Current_LVL].activeSelf)
        {
            for (int i = 0; i < SelectedLvl_Obj.Length; i++)
            {
                SelectedLvl_Obj[i].SetActive(false);
            }
            SelectedLvl_Obj[Current_LVL].SetActive(true);
        }

        Total_Star_TXT[0].text = string.Empty + PlayerPrefs.GetInt("ALL_LVL_STAR") + "/30";

        Total_Star_TXT[1].text = string.Empty + PlayerPrefs.GetInt("ALL_LVL_STAR") + "/30";



    }
}

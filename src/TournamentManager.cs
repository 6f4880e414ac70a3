/*
 * Drives a three-panel tournament carousel. OnEnable resets the carousel, unlocks tournaments from
 * saved progress and scrolls to the saved current tournament. left and right, called from the
 * arrow keys or the next and previous buttons, move the panel holder and restyle the panels and
 * dots. settournament uses PlayerPrefs to decide whether the chosen tournament starts at once,
 * asks first through confirmationPanel, or is blocked by notCurrentTournamnet. When it switches
 * tournaments it stages t, m and r and sets cont, and continueTournament later writes them into
 * the current-tournament keys.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TournamentManager : MonoBehaviour
{
    [SerializeField]
    Button[] Tournaments;

    public GameObject notCurrentTournamnet;
    public GameObject[] panels = new GameObject[3];
    public GameObject[] dots;
    [SerializeField] GameObject[] locks;
    //Variables for screen swipe
    public float minSwipeDistY;
    public Button next, previous;

    public float minSwipeDistX;

    //Button managemnet
    public GameObject confirmationPanel;
    public GameObject homepanel;

    private Vector2 startPos;

    /// <summary>
    /// Index of the centered panel, kept between 0 and 2 by left and right.
    /// </summary>
    int counter;
    public GameObject panelholder;
    public int tournament;

    private void OnEnable()
    {
        // The overlays are closed first because right() below does nothing while either one is
        // active.
        notCurrentTournamnet.SetActive(false);
        confirmationPanel.SetActive(false);
        // A duration of 0 snaps the holder to the first panel at once, matching counter 0.
        panelholder.transform.DOLocalMoveX(0, 0);
        counter = 0;
        scaleTournamentPanels(0);
        panels[1].GetComponent<Image>().DOFade(0.3f,0);
        panels[2].GetComponent<Image>().DOFade(0.3f,0);
        panels[0].GetComponent<Image>().DOFade(1f,0);

        // x is the number of unlocked tournaments, or 1 if nothing is saved. For example, x = 2
        // leaves the first two buttons usable and hides the third behind its lock. locks must be
        // at least as long as Tournaments.
        int x = PlayerPrefs.GetInt(text.com_t, 1);
        for (int i = 0; i < Tournaments.Length; i++)
        {
            if (i < x)
            {
                Tournaments[i].interactable = true;
                Tournaments[i].gameObject.SetActive(true);
                locks[i].SetActive(false);
            }
            else
            {
                Tournaments[i].interactable = false;
                Tournaments[i].gameObject.SetActive(false);
                locks[i].SetActive(true);
            }
        }
        if (counter == 0)
        {
            previous.interactable = false;
            next.interactable = true;
        }
        // Scrolls to the saved current tournament: a value of 2 moves one panel right and 3 moves
        // two. Any other value leaves panel 0 centered.
        if (PlayerPrefs.GetInt(text.cur_t, 1) == 2 && counter != 1)
        {
            right();
            Debug.Log("left");
        }
        else if (PlayerPrefs.GetInt(text.cur_t, 1) == 3 && counter != 2)
        {
            right(); right();
            Debug.Log("double lefft");
        }
        else
        {
            // No scroll happened, so panel 0 and its dot are grown here instead, with the panel
            // growing over 1.5 seconds.
            panels[counter].transform.DOScale(1.5f, 1.5f);
            dots[counter].transform.DOScale(0.5f, 0.5f);
        }
        
    }
    void Start()
    {
    }

    /// <summary>
    /// Passes the tournament picked most recently in settournament, which is 0 until one is picked.
    /// </summary>
    public void resetdata()
    {
        GeneralFunctions.instance.resetTournament(tourna);
    }
    /// <summary>
    /// Values staged by settournament from the chosen tournament's saved keys. continueTournament
    /// copies them into text.cur_t, text.cur_m and text.cur_r.
    /// </summary>
    public int t,m,r;
    public int tourna;
    /// <summary>
    /// True only while the staged t, m and r are waiting to be written by continueTournament.
    /// </summary>
    public bool cont;
    /// <summary>
    /// Chooses by the button's name, "1", "2" or "3"; any other name changes nothing. Each branch
    /// sets tourna and GameManager.levelNo (0, 3 or 6) and clears cont.
    /// </summary>
    public void settournament(Button x)
    {
        if (x.name.Equals("1"))
        {
            // This local counter shadows the carousel field, so the field is left untouched here.
            int counter = 0;
            tourna = 1;
            cont = false;
            // If the chosen tournament is the current one, it plays at once when cur_m and cur_r
            // are both 1, and otherwise asks on confirmationPanel.
            if (PlayerPrefs.GetInt(text.cur_t, 1) == 1 && PlayerPrefs.GetInt(text.cur_m,1) == 1 && PlayerPrefs.GetInt(text.cur_r, 1) == 1)
            {
                GameManager.levelNo = 0;
                GeneralFunctions.instance.buttonClicked("playBtn");
            }
            else if (PlayerPrefs.GetInt(text.cur_t, 1) == 1 )
            {
                GameManager.levelNo = 0;
                confirmationPanel.SetActive(true);
            }
            else if (PlayerPrefs.GetInt(text.cur_t, 1) != 1)
            {
                GameManager.levelNo = 0;
                // Counts which of the five keys text.levelname[2] + 1 to 5 hold the value 1;
                // unsaved keys read as 3 and are not counted. For example, three such keys give
                // counter 3, which blocks the switch with notCurrentTournamnet.
                for (int i = 0; i < 5; i++)
                {
                    if (PlayerPrefs.GetInt(text.levelname[2] + (i + 1), 3) == 1)
                    {
                        counter+=1;
                    }
                }
                if (counter >= 3)
                {
                    notCurrentTournamnet.SetActive(true);
                }
                else
                {
                    // The switch is allowed: this tournament's saved values are staged with r
                    // reset to 1, and cont is set so continueTournament will make them current.
                    t = PlayerPrefs.GetInt(text.t1, 1);
                    m = PlayerPrefs.GetInt(text.m1, 1);
                    r = 1;
                    cont = true;
                    // Plays at once when both m and the round key read 1; otherwise
                    // confirmationPanel asks first.
                    if (m == 1 && PlayerPrefs.GetInt(text.r1, 1) == 1)
                    {
                        GeneralFunctions.instance.buttonClicked("playBtn");
                    }
                    else
                    {
                        confirmationPanel.SetActive(true);
                    }
                }
            }
        }
        else if (x.name.Equals("2"))
        {
            int counter = 0;
            tourna = 2;
            cont = false;
            if (PlayerPrefs.GetInt(text.cur_t, 1) == 2 && PlayerPrefs.GetInt(text.cur_m, 1) == 1 && PlayerPrefs.GetInt(text.cur_r, 1) == 1)
            {
                GameManager.levelNo = 3;
                GeneralFunctions.instance.buttonClicked("playBtn");
            }
            else if (PlayerPrefs.GetInt(text.cur_t, 1) == 2)
            {
                GameManager.levelNo = 3;
                confirmationPanel.SetActive(true);
            }
            else if (PlayerPrefs.GetInt(text.cur_t, 1) != 2)
            {
                GameManager.levelNo = 3;
                // Same check as for tournament 1, over the text.levelname[5] keys.
                for (int i = 0; i < 5; i++)
                {
                    if (PlayerPrefs.GetInt(text.levelname[5] + (i + 1), 3) == 1)
                    {
                        counter+=1;
                    }
                }
                if (counter >= 3)
                {
                    notCurrentTournamnet.SetActive(true);
                }
                else
                {
                    t = PlayerPrefs.GetInt(text.t2, 1);
                    m = PlayerPrefs.GetInt(text.m2, 1);
                    r = 1;
                    cont = true;

                    if (m == 1 && PlayerPrefs.GetInt(text.r2, 1) == 1)
                    {
                        GeneralFunctions.instance.buttonClicked("playBtn");
                    }
                    else
                    {
                        confirmationPanel.SetActive(true);
                    }
                }
            }
        }
        else if (x.name.Equals("3"))
        {
            tourna = 3;
            int counter = 0;
            cont = false;
            if (PlayerPrefs.GetInt(text.cur_t,1) == 3 && PlayerPrefs.GetInt(text.cur_m, 1) == 1 && PlayerPrefs.GetInt(text.cur_r, 1) == 1)
            {
                GameManager.levelNo = 6;
                GeneralFunctions.instance.buttonClicked("playBtn");
            }
            else if (PlayerPrefs.GetInt(text.cur_t, 1) == 3)
            {
                GameManager.levelNo = 6;
                confirmationPanel.SetActive(true);
            }
            else if (PlayerPrefs.GetInt(text.cur_t, 1) != 3)
            {
                GameManager.levelNo = 6;
                // Same check as for tournament 1, over the text.levelname[8] keys.
                for (int i = 0; i < 5; i++)
                {
                    if (PlayerPrefs.GetInt(text.levelname[8] + (i + 1), 3) == 1)
                    {
                        counter+=1;
                    }
                }
                if (counter >= 3)
                {
                    notCurrentTournamnet.SetActive(true);
                }
                else
                {
                    t = PlayerPrefs.GetInt(text.t3, 1);
                    m = PlayerPrefs.GetInt(text.m3, 1);
                    r = 1;
                    cont = true;

                    if (m == 1 && PlayerPrefs.GetInt(text.r3, 1) == 1)
                    {
                        GeneralFunctions.instance.buttonClicked("playBtn");
                    }
                    else
                    {
                        confirmationPanel.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the staged values into the current-tournament keys before calling Continue, then
    /// clears cont so a later call does not write them again. With nothing staged it only calls
    /// Continue.
    /// </summary>
    public void continueTournament()
    {
        if (cont)
        {
            PlayerPrefs.SetInt(text.cur_t, t);
            PlayerPrefs.SetInt(text.cur_m, m);
            PlayerPrefs.SetInt(text.cur_r, r);
            GeneralFunctions.instance.Continue();
            cont = false;
        }
        else
        {
            GeneralFunctions.instance.Continue();
        }
    }

    public void left()
    {
        // Movement is ignored while either overlay is open.
        if (confirmationPanel.activeInHierarchy || notCurrentTournamnet.activeInHierarchy)
        {
            return;
        }
        counter--;
        // Clamping keeps counter at 0 when the first panel is already centered.
        counter = Mathf.Clamp(counter, 0, 2);
        if (counter == 0)
        {
            // The panel holder's local x positions are 0, -1190 and -2380, one 1190-unit step per
            // panel, each tweened over 0.5 seconds.
            if (panelholder.transform.position.x != 0)
            {
                panelholder.transform.DOLocalMoveX(0, 0.5f);
                scaleTournamentPanels(counter);
            }
        }
        else if (counter == 1)
        {
            if (panelholder.transform.position.x != -1190)
            {
                panelholder.transform.DOLocalMoveX(-1190, 0.5f);
                scaleTournamentPanels(counter);
            }
        }
        // previous is disabled on the first panel, and moving left always re-enables next.
        if (counter == 0)
        {
            previous.interactable = false;
        }
        next.interactable = true;
    }
    public void right()
    {
        if (confirmationPanel.activeInHierarchy || notCurrentTournamnet.activeInHierarchy)
        {
            return;
        }
        counter++;
        // Clamping keeps counter at 2 when the last panel is already centered.
        counter = Mathf.Clamp(counter, 0, 2);
        if (counter == 1)
        {
            if (panelholder.transform.position.x != -1190)
            {
                panelholder.transform.DOLocalMoveX(-1190, 0.5f);
                scaleTournamentPanels(counter);
            }
        }
        else if (counter == 2)
        {
            if (panelholder.transform.position.x != -(2 * 1190))
            {
                panelholder.transform.DOLocalMoveX(-(2 * 1190), 0.5f);
                scaleTournamentPanels(counter);
            }
        }
        // Moving right always re-enables previous; next is disabled on the last panel.
        previous.interactable = true;
        if (counter == 2)
        {
            next.interactable = false;
        }
    }

    /// <summary>
    /// Styles panel x as selected (scale 1.5, fully opaque, dot 0.5) and every other panel as
    /// unselected (scale 0.7, alpha 0.3, dot 0.3). dots must be at least as long as panels.
    /// </summary>
    private void scaleTournamentPanels(int x)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            if (i == x)
            {
                panels[i].transform.DOScale(new Vector2(1.5f, 1.5f), 0.5f);
                panels[i].GetComponent<Image>().DOFade(1f, 0.5f);
                dots[i].transform.DOScale(0.5f,0.2f);
            }
            else
            {
                panels[i].transform.DOScale(new Vector2(0.7f, 0.7f), 0.5f);
                panels[i].GetComponent<Image>().DOFade(0.3f, 0.5f);
                dots[i].transform.DOScale(0.3f,0.2f);
            }
        }
    }

    /// <summary>
    /// Keys mirror the on-screen buttons, and only the first matching branch runs each frame.
    /// Pressing P erases all saved PlayerPrefs.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayerPrefs.DeleteAll();

        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            left();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            right();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && confirmationPanel.activeInHierarchy == true)
        {
            confirmationPanel.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && confirmationPanel.activeInHierarchy == false && notCurrentTournamnet.activeInHierarchy == false)
        {
            homepanel.SetActive(true);
            gameObject.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) &&  notCurrentTournamnet.activeInHierarchy == true)
        {
            notCurrentTournamnet.SetActive(false);
        }
    }
}

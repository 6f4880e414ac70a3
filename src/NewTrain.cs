/*
 * Drives the player's train along lists of waypoint transforms and runs its two booster abilities.
 * Start builds the main path from every "demo"-tagged object, ordered by z. RightToRight and
 * LeftToLeft rebuild the branch lists, and RoundPathFollower fills roundPath. Each frame after the
 * game starts, Update picks one list by priority, moves the train toward the entry at
 * currentPoint, turns it, and moves to the next index once the train is within a speed-dependent
 * radius. Every 0.2 s, Update also charges the speed and oil gauges, which are shown as image
 * fills. When a gauge is full its button is enabled, and speeeedUp or oilthrow spends it; a
 * coroutine ends the effect after 3 or 5 real seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityStandardAssets.CrossPlatformInput;

public class NewTrain : MonoBehaviour
{
    /// <summary>
    /// Radius within which the current waypoint counts as reached. Update overwrites it from
    /// GameManager.speed on every frame, so the value 6 here only holds until the first Update.
    /// </summary>
    private float reachDistance = 6f;
    /// <summary>
    /// Used as the Lerp fraction per second in the turning helpers. At 60 fps, 3 × 1/60 = 0.05, so
    /// each frame closes 5% of the remaining angle to the target heading.
    /// </summary>
    private float TurnSpeed = 3f;

    #region sounds
    public AudioSource matchWinSound;
    public AudioSource roundWinSound;
    public AudioSource tournameentWinSound;
    public AudioSource trainSound;
    public AudioSource speedBoostSound;
    public AudioSource OilBoostSound;
    public AudioSource tapSound;


    public GameObject minmapparticle;
    #endregion

    #region others

    public string totalTurns;

    /// <summary>
    /// Branch waypoints, filled by RightToRight and ordered nearest-first from where the train
    /// stood when it was called.
    /// </summary>
    public List<Transform> firstRightPath;
    public List<Transform> firstLeftPath;
    /// <summary>
    /// Waypoints for a round turn. RoundPathFollower adds to it and clears it as its triggers are
    /// entered; while that component's turn flag is set, Update follows this list first.
    /// </summary>
    public List<Transform> roundPath;
    public List<Transform> path;


    /// <summary>
    /// Index into whichever list Update selects on a frame. It only grows here, and
    /// RoundPathFollower sets it back to 0 when a round starts. The selected list must hold an
    /// element at this index whenever Update reaches the movement code.
    /// </summary>
    public int currentPoint;
    /// <summary>
    /// Remembers that Update already started trainSound, so Play is not called again on every
    /// frame.
    /// </summary>
    private bool isSoundOn = false;
    private bool speedSound = false;
    private bool oilSound = false;

    public float speed2;
    /// <summary>
    /// While oilaveche is true, speedUpSlider drops by oileffect/100 on every frame. For example, 5
    /// gives a drop of 0.05 per frame.
    /// </summary>
    public float oileffect;

    #endregion

    #region Effects

    /// <summary>
    /// Helper transform placed on the train and aimed at the waypoint; its rotation is the heading
    /// the train eases toward. When it is null, the train turns to face the waypoint at once.
    /// </summary>
    public Transform Look_Obj;
    public GameObject speedeffect;
    /// <summary>
    /// True for 3 real seconds after speeeedUp. During that time Update holds GameManager.speed at
    /// 79 on every frame.
    /// </summary>
    public bool speedbooster;

    //OilThrowing

    public bool oilbooster;
    /// <summary>
    /// Shown for the 5 real seconds that oilbooster stays true after oilthrow.
    /// </summary>
    public GameObject oilpipe;
    #endregion

    #region Buttom
    public Button oilboosterbtn;
    public Button speedboosterbtn;

    /// <summary>
    /// True means the gauge is not ready. Update sets it false once the fill reaches 1, and using
    /// the booster sets it true again.
    /// </summary>
    bool speedcooled;
    bool oilcooled;
    #endregion

    #region for cars

    /// <summary>
    /// Actual movement rate in units per second, which is half of GameManager.speed.
    /// </summary>
    public float trainspeed;
    
    #endregion


    #region for imge fill amounts

    /// <summary>
    /// Charge gauges for the two boosters. Their fillAmount is both the display and the ready test.
    /// </summary>
    public Image speed;
    public Image oil;

    #endregion
    /// <summary>
    /// Becomes true on the first frame after the game starts, so the one-time reset in Update runs
    /// only once.
    /// </summary>
    public bool first = false;

    /// <summary>
    /// Time of the last gauge tick, compared against Time.time to space ticks 0.2 s apart.
    /// </summary>
    public float _speedtime;
    public float _speedtimeoil;

    public bool oilaveche;


    /// <summary>
    /// Ordering by z ascending assumes the main route runs along +z. For example, waypoints at z =
    /// 10, -5 and 30 become -5, 10, 30. The branch lists are emptied so they only hold what
    /// RightToRight and LeftToLeft add later.
    /// </summary>
    void Start()
    {
        minmapparticle.SetActive(false);
        path.Clear();
        // Both boosters start locked with empty gauges, so each must charge from 0.
        oilcooled = true;
        speedcooled = true;
        speed.fillAmount = 0;
        oil.fillAmount = 0;
        firstLeftPath.Clear();
        firstRightPath.Clear();
        GameObject[] objs = GameObject.FindGameObjectsWithTag("demo");
        foreach (GameObject name in objs)
        {
            path.Add(name.transform);
        }
        path = path.OrderBy(x => x.position.z).ToList();
    }
    /// <summary>
    /// Writes 0 to the "lastscreen" key that panelmanager reads to decide whether to show its rate
    /// or share panel.
    /// </summary>
    private void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("lastscreen", 0);
    }

    public void matchwin()
    {
        if (GameManager.isMusicOnOff() == true)
            StartCoroutine(playsound(2));
    }
    /// <summary>
    /// Waits 1.5 s of unscaled time, so the wait still ends while Time.timeScale is 0. It then
    /// plays the round (1), match (2) or tournament (3) sound; any other value plays nothing. The
    /// music setting is checked by the caller before the wait, not after it.
    /// </summary>
    IEnumerator playsound (int a)
    {
        yield return new WaitForSecondsRealtime(1.5f);

        if (a == 1)
            roundWinSound.Play();
        else if (a == 2)
            matchWinSound.Play();
        else if (a == 3)
            tournameentWinSound.Play();

    }
    public void tournamentwin()
    {
        if (GameManager.isMusicOnOff() == true)
            StartCoroutine(playsound(3));
    }
    public void roundwin()
    {
        if (GameManager.isMusicOnOff() == true)
            StartCoroutine(playsound(1));
    }

    /// <summary>
    /// In-place bubble sort by distance from this train's current position, nearest first. It swaps
    /// only on a strict greater-than, so equal distances keep their order. Lists with 0 or 1
    /// entries are left unchanged. For example, distances 8, 3, 5 become 3, 8, 5, then 3, 5, 8 in
    /// the first pass, and the second pass changes nothing.
    /// </summary>
    public void sort(List<Transform> path)
    {
        for (int write = 0; write < path.Count - 1; write++)
        {
            for (int sort = 0; sort < (path.Count - 1 - write); sort++)
            {
                if (Vector3.Distance(path.ElementAt(sort).position, transform.position) > Vector3.Distance(path.ElementAt(sort + 1).position, transform.position))
                {
                    Transform lower = path[sort];
                    path[sort] = path[sort + 1];
                    path[sort + 1] = lower;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds firstRightPath from all objects carrying the given tag, sorted nearest-first from
    /// the train's position at the moment of the call.
    /// </summary>
    public void RightToRight(string right)
    {

        Debug.Log("right function called");
        firstRightPath.Clear();
        GameObject[] objs = GameObject.FindGameObjectsWithTag(right);
        foreach (GameObject name in objs)
        {
            firstRightPath.Add(name.transform);
        }



        sort(firstRightPath);

    }
    /// <summary>
    /// Same as RightToRight, but fills firstLeftPath.
    /// </summary>
    public void LeftToLeft(string left)
    {

        Debug.Log("left function called");
        firstLeftPath.Clear();
        GameObject[] objs = GameObject.FindGameObjectsWithTag(left);
        foreach (GameObject name in objs)
        {
            firstLeftPath.Add(name.transform);
        }
        sort(firstLeftPath);

    }
    void Update()
    {
        // Thresholds are tested from the top down. For example, speed 150 gives 7, speed 100 gives
        // 5 and speed 50 gives 3. A faster train leaves each waypoint from further away.
        if (GameManager.speed >= 160)
        {
            reachDistance = 8f;
        }
        else if (GameManager.speed >= 140)
        {
            reachDistance = 7f;
        }
        else if (GameManager.speed >= 120)
        {
            reachDistance = 6f;
        }
        else if (GameManager.speed >= 70)
        {
            reachDistance = 5f;
        }
        else
        {
            reachDistance = 3f;
        }

        // Starts the loop once when speed is at least 1, music is on, and the game is neither
        // paused nor over.
        if (GameManager.speed >= 1 && isSoundOn == false && GameManager.isMusicOnOff() == true && GameManager.isGamePause == false && GameManager.isGameOver == false)
        {
            isSoundOn = true;
            trainSound.Play();
        }
        else if ((GameManager.speed == 0 && isSoundOn == true && GameManager.isMusicOnOff() == true) || GameManager.isGamePause == true || GameManager.isGameOver == true)
        {
            isSoundOn = false;
            trainSound.Stop();
        }

        // After game over, the sound logic above still runs, but movement and gauge charging stop.
        if (GameManager.isGameOver == true)
            return;

        if (GamePlayManager.instance.game_started)
        {
            // On the first started frame, speed and the slider are zeroed and the gauge timer
            // begins.
            if (first==false)
            {
                GameManager.speed = 0;
                GamePlayManager.instance.speedUpSlider.value = 0;
                first = true;
                _speedtime = Time.time;
            }

            float distance = 0;
            // Each tick adds 0.008, so going from 0 to 1 takes 125 ticks, which is at least 25 s.
            // Ticks happen at most once per frame, so a low frame rate makes charging slower.
            // Image clamps fillAmount to the range 0 to 1, so a full gauge stays at 1.
            if (first && (Time.time - _speedtime) > 0.2f)
            {
                _speedtime = Time.time;
                // While full, this runs again on every tick, so the button keeps being set
                // interactable.
                if (speed.fillAmount >= 1)
                {
                    speedcooled = false;
                    speedboosterbtn.interactable = true;
                }
                if (speed.fillAmount < 1.1)
                {
                    
                    speed.fillAmount += .008f;
                }
                if (oil.fillAmount >= 1)
                {
                    oilcooled = false;
                    oilboosterbtn.interactable = true;

                    // Calls the oil tutorial on each tick while the oil gauge is full and the
                    // tutorial key still reads 0.
                    if (PlayerPrefs.GetInt(text.tutorial, 0) == 0)
                    {
                        GamePlayManager.instance.oiltutorial();
                    }
                }
                if (oil.fillAmount < 1.1)
                {
                    oil.fillAmount += .008f;
                }
            }
           
            // Priority is round turn first, then first right turn, then first left turn, and the
            // main path otherwise.
            List<Transform> track = path;
            if (RoundPathFollower.instance.turn)
            {
                track = roundPath;
            }
            else if (GameManager.isFirstRightTurn)
            {
                track = firstRightPath;
            }
            else if (GameManager.isFirstLeftTurn)
            {
                track = firstLeftPath;
            }
            // Distance is measured before this frame's move, so the reach test at the end of
            // Update uses the pre-move gap.
            distance = Vector3.Distance(track[currentPoint].position, this.gameObject.transform.position);

            if (oilaveche)
                GamePlayManager.instance.speedUpSlider.value -= (oileffect/100);

            // Holds speed at 79 on every boosted frame and asks GamePlayManager to apply it.
            if (speedbooster)
            {
                GameManager.speed = 79;
                GamePlayManager.instance.increaseOrDecreaseTrainSpeed();
            }


            
            // Step size is deltaTime × speed × 0.5. For example, speed 80 at deltaTime 0.02 moves
            // 0.8 units. MoveTowards stops at the target and never passes it.
            this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, track[currentPoint].position, Time.deltaTime * (GameManager.speed * 0.5f));
            speed2 = GameManager.speed;
            trainspeed =GameManager.speed*0.5f;

            // The turning helper is chosen by comparing list references with the same priority as
            // the selection above.
            if(Look_Obj != null)
            {
                if (track == roundPath)
                {
                    roundturn();
                }
                else if (track == firstRightPath)
                {
                    M_firstRightPath();
                }
                else if (track == firstLeftPath)
                {
                    M_firstLeftPath();
                }
                else
                {
                    M_path();
                }
            }
            else
            {
                Quaternion lastRotation = Quaternion.LookRotation(track[currentPoint].position - this.gameObject.transform.position);
        
                this.gameObject.transform.LookAt(track[currentPoint].transform);
            }

            // At most one waypoint is advanced per frame, even when several lie inside the radius.
            if (distance <= reachDistance)
            {
                currentPoint++;
            }
        }
    }


	/// <summary>
	/// Slows a touching AI train by 0.6 once on contact while the oil booster is active.
	/// </summary>
	private void OnTriggerEnter(Collider other)
    {

        if (other.tag.Equals("aitrain"))
        {
            if (oilbooster)
            {
                Debug.Log("ai speed slow");
                other.gameObject.GetComponent<RACING_AITrainScript>().Train_Speed -= .6f;
            }
        }
    }
    /// <summary>
    /// Runs on every physics step while the colliders overlap. At 50 steps per second, that drains
    /// 30 from Train_Speed per second.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag.Equals("aitrain"))
        {
            if (oilbooster)
            {
                Debug.Log("ai speed slow");
                other.gameObject.GetComponent<RACING_AITrainScript>().Train_Speed -= .6f;
            }
        }
    }

    /// <summary>
    /// Checks the sound setting, while the other effects here check the music setting.
    /// </summary>
    public void tapsound ()
    {
        if (GameManager.isSoundOnOff() == true && GameManager.isGamePause == false && GameManager.isGameOver == false)
        {
            tapSound.Play();
        }
    }



    IEnumerator oileffect1()
    {
        yield return new WaitForSeconds(.2f);
    }

    /// <summary>
    /// Sets the AI train's speed to 55 only if the oil booster is still active when the train
    /// leaves the trigger.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if(other.tag.Equals("aitrain"))
        {
            if(oilbooster)
            {
                Debug.Log("ai speed slow");
                other.gameObject.GetComponent<RACING_AITrainScript>().Train_Speed = 55;
            }
        }
    }
    /// <summary>
    /// Works only while the oil gauge is full. It empties the gauge, disables the button and turns
    /// on the pipe and booster. Refilling takes at least 25 s, longer than the 5 s effect, so two
    /// oilthroW coroutines never overlap.
    /// </summary>
    public void oilthrow()
    {
        if (!oilcooled)
        {
            if (GameManager.isMusicOnOff() == true && GameManager.isGamePause == false && GameManager.isGameOver == false)
            {
                oilSound = true;
                OilBoostSound.Play();
            }
            oilboosterbtn.interactable = false;

            oilcooled = true;
            oil.fillAmount = 0;
            oilbooster = true;
            oilpipe.SetActive(true);
            StartCoroutine(oilthroW());

        }
        else { return; }

    }

    public void stop_allSounds()
    {

        OilBoostSound.Stop();
        speedBoostSound.Stop();
        trainSound.Stop();
    }
    /// <summary>
    /// The pipe and booster are always cleared after 5 real seconds. The oil sound is stopped only
    /// if music is on and the game is neither paused nor over at that moment.
    /// </summary>
    IEnumerator oilthroW()
    {
        yield return new WaitForSecondsRealtime(5);
        if (GameManager.isMusicOnOff() == true && GameManager.isGamePause == false && GameManager.isGameOver == false)
        {
            oilSound = false;
            OilBoostSound.Stop();
        }
        
        oilpipe.SetActive(false);
        oilbooster = false;
    }



    /// <summary>
    /// Requires a full speed gauge with GamePlayManager's oil and nospeed flags both false. It sets
    /// the slider to 12 for the boost.
    /// </summary>
    public void speeedUp()
    {
        if (!speedcooled && !GamePlayManager.instance.oil && !GamePlayManager.instance.nospeed)
        {
            if (GameManager.isMusicOnOff() == true && GameManager.isGamePause == false && GameManager.isGameOver == false)
            {
                speedSound = true;
                speedBoostSound.Play();
            }
            speedboosterbtn.interactable = false;

            minmapparticle.SetActive(true);
            speedcooled = true;
            speedeffect.SetActive(true);
            speed.fillAmount = 0;
            speedbooster = true;
            GamePlayManager.instance.speedUpSlider.value = 12;
            StartCoroutine(speedup());

        }
        else
        { return; }
    }

    /// <summary>
    /// After 3 real seconds, the slider is set to 10 and the boost flag, effect and minimap
    /// particle are turned off.
    /// </summary>
    IEnumerator speedup()
    {
        yield return new WaitForSecondsRealtime(3f);
        GamePlayManager.instance.speedUpSlider.value =10;
        if (GameManager.isMusicOnOff() == true && GameManager.isGamePause == false && GameManager.isGameOver == false)
        {
            speedSound = false;
            speedBoostSound.Stop();
        }

        minmapparticle.SetActive(false);
        speedbooster = false;
        speedeffect.SetActive(false);
    }
    /// <summary>
    /// Moves Look_Obj onto the train, aims it at the waypoint, and eases the train toward that
    /// heading only while speed is above 0, so a stopped train keeps its facing. The three helpers
    /// below differ only in which list they read.
    /// </summary>
    void M_path()
    {
        Look_Obj.position = this.gameObject.transform.position;
        Look_Obj.LookAt(path[currentPoint].transform);
        if (GameManager.speed > 0)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }
    void M_firstRightPath()
    {
        Look_Obj.position = this.gameObject.transform.position;
        Look_Obj.LookAt(firstRightPath[currentPoint].transform);
        if (GameManager.speed > 0)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }
    void M_firstLeftPath()
    {
        Look_Obj.position = this.gameObject.transform.position;
        Look_Obj.LookAt(firstLeftPath[currentPoint].transform);
        if (GameManager.speed > 0)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }
    void roundturn()
    {
        Look_Obj.position = this.gameObject.transform.position;
        Look_Obj.LookAt(roundPath[currentPoint].transform);
        if (GameManager.speed > 0)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }

    /// <summary>
    /// Draws the main and branch paths in the editor; roundPath is not drawn.
    /// </summary>
    private void OnDrawGizmos()
    {
        iTween.DrawPath(path.ToArray(), Color.white);
        iTween.DrawPath(firstRightPath.ToArray(), Color.white);
        iTween.DrawPath(firstLeftPath.ToArray(), Color.white);
    }
}

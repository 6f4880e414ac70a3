/*
 * Drives an AI rival train along waypoints tagged "aipath" and sets its speed, which it also
 * pushes to its coaches. Start gathers and sorts the waypoints and starts a periodic slowdown.
 * Update charges two meters while the game runs, starts the speed coroutine once isAITrainStart
 * turns on, and moves and turns the train toward the current waypoint. A full speed meter fires a
 * timed boost. A full oil meter arms an oil drop, which is thrown when the player's train, tagged
 * "train", touches this trigger; while they overlap it slows that train and drains its speed
 * slider.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RACING_AITrainScript : MonoBehaviour
{
    /// <summary>
    /// Set to the last instance whose Start ran, so other scripts reach the running AI train
    /// through it.
    /// </summary>
    public static RACING_AITrainScript instance;

    /// <summary>
    /// Waypoints in travel order; Start rebuilds this list from tagged objects, so anything
    /// assigned in the Inspector is discarded.
    /// </summary>
    public List<Transform> path;
    public GameObject minmapparticle, windeffect;
    public bool isAITrainStart;
    /// <summary>
    /// Index of the waypoint being driven toward; it keeps rising after the last one, which marks
    /// the path as finished.
    /// </summary>
    private int currentPoint;
    /// <summary>
    /// World distance at which a waypoint counts as reached, so the train switches target up to 7
    /// units before arriving.
    /// </summary>
    private float reachDistance = 7;
    private float TurnSpeed = 3f;
    public bool SpeedDECRE = true;
    /// <summary>
    /// speedbooster and oilbooster are true only while a boost or an oil drop is active;
    /// speedcooled is true while the speed meter cannot fire.
    /// </summary>
    public bool speedbooster, speedcooled, oilbooster;
    /// <summary>
    /// True while the oil meter is charging; Update clears it once oilboosterbtn passes 1, which
    /// arms oilthrow.
    /// </summary>
    private bool oilcooled;

    /// <summary>
    /// Speed value shared with the coaches; the movement step uses half of it per second, so 69.5
    /// moves about 34.75 units a second.
    /// </summary>
    public float Train_Speed = 69.5f;
    public float Train_Speed_MAX = 69.5f;

    public Transform Look_Obj;

    public GameObject oil;

    public GameObject[] Coach;
    public bool not_touched;
    public bool SpeedBool;
    public bool RandomMAX_SPEED;
    public float[] Train_RandomSpeed;
    public bool speedflag;
    /// <summary>
    /// Meters run from 0 to about 1.1 and rise by 0.008 on each 0.2 s tick; passing 1 fires the
    /// boost or arms the oil, and firing resets the meter to 0.
    /// </summary>
    public float speedboosterbtn;
    public float oilboosterbtn;
    public bool first;
    public float _speedtime;
    public float trainspeed;
    /// <summary>
    /// slowRoutine holds only the speed_slow run started in Start; speedRoutine keeps
    /// Increase_Speed from being started twice.
    /// </summary>
    private Coroutine speedRoutine, slowRoutine;
   
    private void OnTriggerEnter(Collider other)
    {
        // Throws oil the moment the player's train touches this trigger, but only once the oil
        // meter has armed it.
        if(other.tag.Equals("train") && oilcooled==false)
        {
            oilthrow();
        }

        // Checked after the throw, so a throw made by this same contact applies the slowdown at
        // once; oileffect goes to the object FindWithTag returns, while oilaveche goes to the
        // touching collider's NewTrain.
        if (oilbooster == true && other.tag.Equals("train"))
        {
            GameObject.FindWithTag("train").GetComponent<NewTrain>().oileffect = 1f;
            other.GetComponent<NewTrain>().oilaveche = true;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag.Equals("train") && oilcooled == false)
        {
            oilthrow();
        }

        // While oil is active, each physics step of contact keeps the effect on and takes 0.01 off
        // the speed-up slider, so 50 steps, one second at Unity's default 0.02 s fixed step, drain
        // 0.5.
        if (oilbooster == true)
        {
            if (other.tag.Equals("train"))
            {
                other.GetComponent<NewTrain>().oilaveche = true;
                GameObject.FindWithTag("train").GetComponent<NewTrain>().oileffect = 1f;
                GamePlayManager.instance.speedUpSlider.value -= 0.01f;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Leaving clears the oil effect whether or not oil was active.
        if (other.tag.Equals("train"))
        {
            GameObject.FindWithTag("train").GetComponent<NewTrain>().oileffect = 0f;
            other.GetComponent<NewTrain>().oilaveche = false;
        }
    }
    /// <summary>
    /// Sets speedflag 8 scaled seconds after the AI train first starts.
    /// </summary>
    IEnumerator count()
    {
        yield return new WaitForSeconds(8);
        speedflag = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Boost visuals start hidden, and both meters start empty and locked, so neither boost nor
        // oil can fire until Update has charged them.
        minmapparticle.SetActive(false);
        windeffect.SetActive(false);
        oilcooled = true;
        speedcooled = true;
        speedboosterbtn = 0f;
        oilboosterbtn = 0f;
        instance = this;
        isAITrainStart = false;
        // Waypoints are re-collected and sorted by world z, ascending, so the track must advance
        // along +z; OrderBy is stable, so points with equal z keep the order the find returned.
        path.Clear();
        GameObject[] GO = GameObject.FindGameObjectsWithTag("aipath");
        foreach (GameObject go in GO)
        {
            path.Add(go.transform);
        }
        path = path.OrderBy(x => x.position.z).ToList();
        // speed_slow runs for the whole life of the object but subtracts speed only while
        // game_started is true.
        slowRoutine = StartCoroutine(speed_slow());
    }

    // Update is called once per frame
    void Update()
    {
        // Meter charging runs on its own 0.2 s clock, whether or not the AI train is moving.
        if(GamePlayManager.instance.game_started)
        {
            if(first==false)
            {
                first = true;
                _speedtime = Time.time;
            }
            // Each tick adds 0.008 while a meter is below 1.1; from 0, 126 ticks reach 1.008, so a
            // full charge takes at least about 25 s.
            if(first==true && Time.time - _speedtime >0.2f)
            {
                _speedtime = Time.time;

                // The full check comes before the add, so the boost fires on the tick after the
                // meter passes 1.
                if (speedboosterbtn > 1)
                {
                    speedcooled = false;
                    speeedUp();
                }
                if (speedboosterbtn < 1.1)
                {
                    speedboosterbtn += 0.008f;
                }
                // A full oil meter only arms the drop; the throw itself waits for contact in the
                // trigger callbacks.
                if(oilboosterbtn>1)
                {
                    oilcooled = false;
                }
                if (oilboosterbtn < 1.1)
                {
                    oilboosterbtn += 0.008f;
                }
            }
        }
        if (isAITrainStart == true)
        {
            // SpeedBool makes this startup block run once per start; it is reset whenever the
            // train stops, so the next start runs the block again.
            if(SpeedBool==false)
            {
                
                SpeedBool = true;
                if(Application.loadedLevelName != text.levelname[0] && slowRoutine == null)
                {
                    StartCoroutine(speed_slow());
                }
                if (speedRoutine == null)
                {
                    speedRoutine = StartCoroutine(Increase_Speed());
                }
                // first is shared with the game_started block above; if that block has already set
                // it, count is not started here.
                if (first == false)
                {
                    first = true;
                    StartCoroutine(count());
                }

            }
            // Coaches move only while this flag is set; the path-end and game-over checks below
            // run later in the same frame and can switch them off again.
            for (int i = 0; i < Coach.Length; i++)
            {
                Coach[i].GetComponent<RACING_AI_Coach>().isAIStart = true;
            }
        }
        else
        {
            
            for (int i = 0; i < Coach.Length; i++)
            {
                Coach[i].GetComponent<RACING_AI_Coach>().isAIStart = false;
            }
        }
        // Once every waypoint is passed, the coaches stop even though the engine's own flag stays
        // on.
        if(path.Count <= currentPoint)
        {
            for (int i = 0; i < Coach.Length; i++)
            {
                Coach[i].GetComponent<RACING_AI_Coach>().isAIStart = false;
            }
        }
        if (GameManager.isGameOver)
        {
            isAITrainStart = false;
            for (int i = 0; i < Coach.Length; i++)
            {
                Coach[i].GetComponent<RACING_AI_Coach>().isAIStart = false;
            }
        }
        // A stopped train has its speed and its coaches' speed zeroed, so Increase_Speed builds
        // speed up from 0 on the next start.
        if (isAITrainStart == false)
        {
            Train_Speed = 0;
            SpeedBool = false;
            for (int i = 0; i < Coach.Length; i++)
            {
                Coach[i].GetComponent<RACING_AI_Coach>().Train_Speed = 0;
            }
            return;
        }
        
        // Stays 0 when the path is finished, which keeps the reach test true, so the index keeps
        // rising each frame.
        float distance = 0;

        if (currentPoint < path.Count)
        {
            distance = Vector3.Distance(path[currentPoint].position, gameObject.transform.position);

            // MoveTowards never overshoots the waypoint; at Train_Speed 70 and a 0.02 s frame, the
            // train moves 0.7 units.
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, path[currentPoint].position, Time.deltaTime * (Train_Speed * 0.5f));
            trainspeed = Train_Speed * 0.5f;

            // With Look_Obj set, the heading eases toward the waypoint; without it, the train
            // snaps to face the waypoint.
            if (Look_Obj != null)
            {
                M_path();
            }
            else
            {
                Quaternion targetrotation = Quaternion.LookRotation(path[currentPoint].position - gameObject.transform.position);
                gameObject.transform.LookAt(path[currentPoint].transform);
            }
        }

        if (distance <= reachDistance)
        {
            

            currentPoint++;

        }


    }
    IEnumerator speedtimer()
    {
        yield return new WaitForSecondsRealtime(0.2f);
        if (speedboosterbtn > 1)
        {
            speedcooled = false;
        }
        if (speedboosterbtn < 1.1)
        {
            speedboosterbtn += 0.008f;
            StartCoroutine(speedtimer());
        }
    }
    /// <summary>
    /// Drops oil only when armed. It disarms and empties the meter, so charging starts over, and
    /// shows the oil object for 7 seconds.
    /// </summary>
    public void oilthrow()
    {
        if(oilcooled==false)
        {
            oilcooled = true;
            oilboosterbtn = 0f;
            oilbooster = true;
            oil.SetActive(true);
            StartCoroutine(oilthroW());
        }
        
    }
    IEnumerator oilthroW()
    {
        // A realtime wait, so the oil lasts 7 s of wall time even if timeScale changes.
        yield return new WaitForSecondsRealtime(7);
        oil.SetActive(false);
        oilbooster = false;
    }
    /// <summary>
    /// Fires only after Update has cleared speedcooled. It shows the boost effects for 4 real
    /// seconds, during which both Increase_Speed branches hold Train_Speed at 77; trainspeed is
    /// overwritten on the next moving frame.
    /// </summary>
    public void speeedUp()
    {
        if (speedcooled == false)
        {
            speedcooled = true;
            minmapparticle.SetActive(true);
            windeffect.SetActive(true);
            speedboosterbtn = 0f;
            speedbooster = true;
            trainspeed = 76;
            StartCoroutine(speedup1());
        }
    }
    IEnumerator speedup1()
    {
        yield return new WaitForSecondsRealtime(4);
        minmapparticle.SetActive(false);
        windeffect.SetActive(false);
        speedbooster = false;
    }
    /// <summary>
    /// Clears not_touched 0.3 s after each speed step in Increase_Speed sets it.
    /// </summary>
    IEnumerator touched()
    {
        yield return new WaitForSeconds(0.3f);
        not_touched = false;
    }
    /// <summary>
    /// Waits out any pause in real time, then after 1.5 scaled seconds lowers Train_Speed by 3.5 if
    /// the game has started, and starts a fresh copy of itself, so it repeats indefinitely.
    /// </summary>
    IEnumerator speed_slow()
    {
        while (GameManager.isGamePause)
        {
            yield return new WaitForSecondsRealtime(0.15f);
        }
        yield return new WaitForSeconds(1.5f);
        if (GamePlayManager.instance.game_started)
        {
            Train_Speed -= 3.5f;
        }
        StartCoroutine(speed_slow());
    }
    public IEnumerator Increase_Speed()
    {

        // The first level in text.levelname uses a cap tied to trainMaxSoeed; every other level
        // uses a random cap and a tap-rate timer.
        if(Application.loadedLevelName == text.levelname[0])
        {
            while (true)
            {
                while (GameManager.isGamePause)
                {
                    yield return new WaitForSecondsRealtime(0.15f);
                }
                yield return new WaitForSecondsRealtime(0.15f);
                // Integer Random.Range excludes its top, so the cap is trainMaxSoeed minus 3, 4 or
                // 5; with a max of 80, the train climbs 2 per 0.15 s until it reaches 75 to 77.
                // While the boost effect is visible, speed is held at 77 instead.
                if (Train_Speed < GamePlayManager.instance.trainMaxSoeed - UnityEngine.Random.Range(3, 6) && minmapparticle.activeInHierarchy == false)
                {
                    if (speedbooster)
                    {
                        Train_Speed = 77;
                    }
                    else
                    {
                        Train_Speed = Train_Speed + 2;
                    }
                    for (int i = 0; i < Coach.Length; i++)
                    {
                        Coach[i].GetComponent<RACING_AI_Coach>().Train_Speed = Train_Speed;
                        Debug.Log(Train_Speed);
                    }
                }
                else
                {
                    if (minmapparticle.activeInHierarchy == true)
                    {
                        Train_Speed = 77;
                        for (int i = 0; i < Coach.Length; i++)
                        {
                            Coach[i].GetComponent<RACING_AI_Coach>().Train_Speed = Train_Speed;
                        }
                    }
                }
            }
        }
        else
        {
            while (true)
            {
                while (GameManager.isGamePause)
                {
                    yield return new WaitForSecondsRealtime(0.15f);
                }

                // The cap is 65 to 70, or 69 to 72 once the player has more than 2 round wins, and
                // is drawn afresh each step.
                int limit = UnityEngine.Random.Range(65, 71);
                if(PlayerPrefs.GetInt(text.player_wining_for_match, 0) > 2)
                {
                    limit = UnityEngine.Random.Range(69, 73);
                }
                // The boost pins speed at 77, above either cap, so the +2.5 step is skipped while
                // it lasts.
                if (speedbooster)
                {
                    Train_Speed = 77;
                    for (int i = 0; i < Coach.Length; i++)
                    {
                        Coach[i].GetComponent<RACING_AI_Coach>().Train_Speed = Train_Speed;
                    }
                }
                if (Train_Speed < limit)
                {
                    not_touched = true;
                    StartCoroutine(touched());
                    Train_Speed = Train_Speed + 2.5f;

                    for (int i = 0; i < Coach.Length; i++)
                    {
                        Coach[i].GetComponent<RACING_AI_Coach>().Train_Speed = Train_Speed;
                    }
                }
                // The step interval mimics tapping: 1 over the stored taps per second plus -2 to
                // 4, floored at 1 tap. For example, 6 taps plus 2 gives 0.125 s, and 0 taps plus
                // anything from -2 to 1 gives 1 s.
                float taptime = 1 / Mathf.Max(1f, PlayerPrefs.GetFloat(text.tapPerSecond, 0) + UnityEngine.Random.Range(-2, 5));
                if (PlayerPrefs.GetInt(text.player_wining_for_match, 0) > 2)
                {
                    taptime = 1 / Mathf.Max(1f, PlayerPrefs.GetFloat(text.tapPerSecond, 0) + UnityEngine.Random.Range(-2, 5));
                }

                yield return new WaitForSecondsRealtime(taptime);
            }
        }
       
    }

    public void Speed_Limit()
    {
        StartCoroutine(Decrease_Speed());
    }
    IEnumerator Decrease_Speed()
    {
        yield return new WaitForSeconds(0.9f);
    }
    /// <summary>
    /// Moves the helper to the train, aims it at the current waypoint, then turns the train 3 ×
    /// deltaTime of the way toward that heading, about 6% per 0.02 s frame.
    /// </summary>
    private void M_path()
    {
        Look_Obj.position = gameObject.transform.position;
        Look_Obj.LookAt(path[currentPoint].transform);
        transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
    }

    /// <summary>
    /// Draws the sorted waypoint path in the editor through iTween.
    /// </summary>
    private void OnDrawGizmos()
    {
        iTween.DrawPath(path.ToArray(), Color.white);
    }
}

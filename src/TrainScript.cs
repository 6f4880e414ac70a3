/*
 * Moves a train object along waypoint Transforms every frame, choosing which waypoint array to
 * follow from the totalTurns layout string and from turn flags read from GameManager. Update first
 * maps GameManager.speed to an arrival radius and to the engine sound's pitch and play/stop state,
 * then returns early on game over. Otherwise the matching layout block reads the turn flags to
 * pick one array, steps the position toward that array's element at currentPoint, and faces it
 * either directly or through a Look_Obj helper method that eases the rotation. One currentPoint
 * index, shared by every array and bounded only by path.Count, advances whenever the measured
 * distance is within the arrival radius.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-frame mover for the train; this class only reads the GameManager speed, pause, game-over,
/// music and turn flags and never writes them, so which leg is followed is decided entirely outside
/// it.
/// </summary>
public class TrainScript : MonoBehaviour {
    /// <summary>
    /// Engine sound; its pitch is rewritten every frame from the speed, and Play/Stop are gated by
    /// isSoundOn so the clip is not restarted each frame.
    /// </summary>
    public AudioSource trainSound;
    /// <summary>
    /// Layout key compared with Equals against fixed strings in Update; it must not be null, and a
    /// value matching none of the blocks leaves the train unmoved while the sound logic still runs.
    /// </summary>
    public string totalTurns;
    /// <summary>
    /// Turn legs share currentPoint with path, so while a leg is active its array needs an element
    /// at every index the counter reaches there, or indexing throws.
    /// </summary>
    public Transform[] firstRightPath;
    public Transform[] firstLeftPath;
    public Transform[] secondRightPath;
    public Transform[] secondLeftPath;
    public Transform[] thirdLeftPath;
    public Transform[] thirdRightPath;
    public Transform[] fourthRightPath;
    /// <summary>
    /// Final leg of every layout and the only leg of "100"; its Count is the sole bound checked
    /// before any array is indexed.
    /// </summary>
    public List< Transform > path;
    /// <summary>
    /// Waypoint index shared by path and all turn arrays; it only ever increases, so switching legs
    /// keeps the same position number rather than restarting at zero.
    /// </summary>
    private int currentPoint;
    /// <summary>
    /// Arrival radius; the start value is replaced by the speed bands in Update before it is first
    /// used.
    /// </summary>
    private float reachDistance = 6.0f;
    /// <summary>
    /// True after trainSound.Play has been called and false after Stop, so each start or stop
    /// happens once per change rather than every frame.
    /// </summary>
    private bool isSoundOn;
    public bool demo;
    /// <summary>
    /// Multiplier on Time.deltaTime giving the Lerp fraction in the M_ helpers; larger values turn
    /// the train toward its waypoint faster.
    /// </summary>
    private float TurnSpeed = 3.0f;
    /// <summary>
    /// Optional helper transform; when assigned, turning is eased through the M_ methods, and when
    /// null the train snaps to face the waypoint with LookAt.
    /// </summary>
    public Transform Look_Obj;
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        
        // Faster trains cover more ground per frame, so the arrival radius grows with speed to
        // keep a waypoint from being stepped past without counting; bands are checked from the
        // top, so speed 150 fails >=160 and gets 7.0, speed 100 gets 5.0 and speed 40 gets 3.0.
        if (GameManager.speed >= 160) {
            reachDistance = 8.0f;
        } else if (GameManager.speed >= 140) {
            reachDistance = 7.0f;
        } else if (GameManager.speed >= 120) {
            reachDistance = 6.0f;
        } else if (GameManager.speed >= 70) {
            reachDistance = 5.0f;
        } else {
            reachDistance = 3.0f;
        }

        // Pitch rises linearly up to speed 50 and is capped at 1.0 above it; for example speed 25
        // gives 25 / 50 = 0.5, and speed 0 gives pitch 0.
        if (GameManager.speed <= 50.0f) {
            trainSound.pitch = GameManager.speed / 50.0f;
        } else {
            trainSound.pitch = 1.0f;
        }
        // Starts the sound only when moving at speed 1 or more, not already playing, music
        // enabled, and neither paused nor over; isSoundOn blocks repeated Play calls on later
        // frames.
        if(GameManager.speed >= 1 && !isSoundOn && GameManager.isMusicOnOff() && !GameManager.isGamePause && !GameManager.isGameOver) {
            isSoundOn = true;
            trainSound.Play();
        } else if((GameManager.speed == 0 &&  isSoundOn) && GameManager.isMusicOnOff() || GameManager.isGamePause || GameManager.isGameOver) {
            isSoundOn = false;
            trainSound.Stop();
        }
        
        // Game over is checked after the sound block, so the Stop above runs on the game-over
        // frame before movement is skipped; from then on the train stays where it is.
        if (GameManager.isGameOver) {
            return;
        }
        // "1L" layout: follows firstLeftPath while GameManager.isFirstRightTurn is false and
        // switches to path once that flag is true; this block keys on the right-turn flag, not the
        // left one.
        if(totalTurns.Equals("1L")) {
            // dist starts at 0, so on a frame where no branch measures a distance the arrival test
            // below still passes and currentPoint advances.
            float dist=0.0f;
            // Guards indexing with path.Count only; once currentPoint reaches path.Count no
            // movement happens, though in this block the arrival test sits outside the guard and
            // keeps raising the index.
            if(currentPoint < path.Count) {
                // Each frame measures the distance before moving, so the arrival test uses the gap
                // at the start of the frame rather than after the step.
                if(!GameManager.isFirstRightTurn) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    // Step length is deltaTime times half the speed, and MoveTowards never
                    // overshoots the target; at speed 100 and a 0.02 s frame the train moves 100 *
                    // 0.5 * 0.02 = 1.0 unit, and at speed 0 it does not move.
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    // With Look_Obj present the rotation is eased toward the waypoint; without it
                    // the LookAt below turns the train to face it instantly.
                    if(Look_Obj != null) {
                        Debug.Log("left turn if condion");
                        M_firstLeftPath();
                    }
                    else
                    {
                        // The quaternion built here is not used afterwards; the facing actually
                        // comes from the LookAt on the next line.
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                        Debug.Log("left turn else condion");
                    }
                }
                else if(GameManager.isFirstRightTurn) {
                    // After the switch, the same currentPoint is used on path, so the train heads
                    // to path's element at the index it had reached on the turn leg.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if(Look_Obj != null) {
                        Debug.Log("right turn if condion");
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                        Debug.Log("right turn if condion");
                    }
                }
            }
            // Arrival test: with reachDistance 6.0 a waypoint 5.5 units away counts as reached and
            // the next frame targets currentPoint + 1.
            if (dist <= reachDistance) {
                currentPoint++;

            }
        } else if(totalTurns.Equals("1L_Turn")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // Exactly one of the two branches runs each frame, since the second tests the
                // negation of the first condition.
                if(!GameManager.isFirstLeftTurn) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if(Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn) {
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if(Look_Obj != null) {
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }

                }
            }
            // Outside the path.Count guard, so with no branch running dist stays 0 and
            // currentPoint keeps counting upward each frame.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        } else if(totalTurns.Equals("1L2R")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // Leg selection is a check on the whole flag combination; a combination not
                // listed, such as isFirstRightTurn set without isFirstLeftTurn here, matches no
                // branch and the train holds still.
                if(!GameManager.isFirstRightTurn && !GameManager.isFirstLeftTurn) {
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(!GameManager.isFirstRightTurn && GameManager.isFirstLeftTurn) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null)  {
                        M_firstLeftPath();
                    } 
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isFirstLeftTurn) {
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }


            }
            // Shared arrival test for whichever leg ran; it advances the one index used by all
            // three arrays.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        } else if(totalTurns.Equals("1R2L")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // The flags must be set in order, right first then left; isFirstLeftTurn alone
                // matches no branch in this block and leaves the train stopped.
                if(!GameManager.isFirstRightTurn && !GameManager.isFirstLeftTurn) {
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && !GameManager.isFirstLeftTurn) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isFirstLeftTurn) {
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_path();
                    } else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }

            }
            // Same advance rule as the other blocks: within reachDistance, or no branch ran and
            // dist stayed 0.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        } else if(totalTurns.Equals("1L2L3L")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // First leg runs only while all three left-turn flags are false.
                if(!GameManager.isFirstLeftTurn && !GameManager.isSecondLeftTurn && !GameManager.isThirdLeftTurn) {
                    // Wraps just the distance and move steps so an out-of-range currentPoint on
                    // firstLeftPath can be reported with its value.
                    try{
                        dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                        transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    }catch(System.Exception) {
                        // Logs the index that failed, which shows how far the shared counter ran
                        // past firstLeftPath's length.
                        Debug.Log("value of counter at exception---------------->>>>>>>"+currentPoint);
                        // Rethrows the original exception, so the frame still aborts after the log
                        // line is written.
                        throw;
                    }
                    if (Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && !GameManager.isSecondLeftTurn && !GameManager.isThirdLeftTurn) {
                    // Second leg follows secondLeftPath once only isFirstLeftTurn is set; the
                    // index carries over from the first leg rather than restarting.
                    dist = Vector3.Distance (secondLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(secondLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isSecondLeftTurn && !GameManager.isThirdLeftTurn) {
                    // Third leg needs the first two left flags set and the third clear.
                    dist = Vector3.Distance (thirdLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, thirdLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_thirdLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(thirdLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(thirdLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isSecondLeftTurn && GameManager.isThirdLeftTurn) {
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }

            }
            // Single advance step shared by the four legs of this layout.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        } else if(totalTurns.Equals("1R2L3R4L")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // Each leg condition fixes all four flags, so legs follow only when the flags are
                // set in the order right, left, second right, second left.
                if(!GameManager.isFirstRightTurn && !GameManager.isFirstLeftTurn && !GameManager.isSecondRightTurn && !GameManager.isSecondLeftTurn) {
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && !GameManager.isFirstLeftTurn && !GameManager.isSecondRightTurn && !GameManager.isSecondLeftTurn) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isFirstLeftTurn && !GameManager.isSecondRightTurn && !GameManager.isSecondLeftTurn) {
                    // Third leg after the first right and first left turns; it reads
                    // secondRightPath at the shared index.
                    dist = Vector3.Distance (secondRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondRightPath[currentPoint].position - transform.position);
                        transform.LookAt(secondRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isFirstLeftTurn && GameManager.isSecondRightTurn && !GameManager.isSecondLeftTurn) {
                    // Fourth leg, with isSecondLeftTurn still clear; secondLeftPath needs elements
                    // at the indices reached here.
                    dist = Vector3.Distance (secondLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(secondLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isFirstLeftTurn && GameManager.isSecondRightTurn && GameManager.isSecondLeftTurn) {
                    // Final leg once all four turn flags for this layout are set.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                 if (Look_Obj != null) {
                        M_path();
                 }
                 else
                 {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                 }

                }
                // In this layout the arrival test sits inside the path.Count guard, so
                // currentPoint stops at path.Count; with 10 points it never goes past 10.
                if (dist <= reachDistance) {
                    currentPoint++;
                }
            }
        
        } else if(totalTurns.Equals("100")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {

                // Only path is read here, so the turn arrays may be empty in this layout.
                dist = Vector3.Distance (path[currentPoint].position, transform.position);
                transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                if (Look_Obj != null) {
                    M_path();
                }
                else
                {
                    Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                    transform.LookAt(path[currentPoint]);
                }

                // Inside the guard, so the counter stops at path.Count and the train rests at the
                // last waypoint it reached.
                if (dist <= reachDistance) {
                    currentPoint++;
                }
            }
        
        } else if(totalTurns.Equals("1R2R3R4R")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // Right-turn flags are tested as a cumulative prefix: none set, then first only,
                // first and second, first three, and all four.
                if(!GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    // Second leg; the index reached on firstRightPath is reused on
                    // secondRightPath.
                    dist = Vector3.Distance (secondRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondRightPath[currentPoint].position - transform.position);
                        transform.LookAt(secondRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    // Third leg reads GameManager.isThridRightTurn as its own flag; thirdRightPath
                    // must hold elements at the indices reached here.
                    dist = Vector3.Distance (thirdRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, thirdRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_thirdRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(thirdRightPath[currentPoint].position - transform.position);
                        transform.LookAt(thirdRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    // Fourth leg, active while only isFourthRightTurn of the four is still clear.
                    dist = Vector3.Distance (fourthRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, fourthRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_fourthRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(fourthRightPath[currentPoint].position - transform.position);
                        transform.LookAt(fourthRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && GameManager.isThridRightTurn && GameManager.isFourthRightTurn) {
                    // All four right turns done; the train continues on path.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }
                // Inside the guard, like the "1R2L3R4L" and "100" blocks, so currentPoint stops at
                // path.Count.
                if (dist <= reachDistance) {
                    currentPoint++;
                }
            }
        } else if(totalTurns.Equals("1L2R3R")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // First leg while none of the three flags is set.
                if(!GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn ) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn) {
                    // Second leg once the left turn is done, heading along firstRightPath.
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn) {
                    // Third leg after both first turns; secondRightPath is read at the shared
                    // index.
                    dist = Vector3.Distance (secondRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondRightPath[currentPoint].position - transform.position);
                        transform.LookAt(secondRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && GameManager.isSecondRightTurn) {
                    // All three flags set; the rest of the run uses path.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }
            }
            // Outside the guard in this block, so the index keeps rising after path ends, but the
            // guard above prevents any indexing.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        
        } else if(totalTurns.Equals("1L2R3L4L")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // First leg needs all four flags clear; the later legs each require one more flag
                // in the listed order.
                if(!GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondLeftTurn && !GameManager.isThirdLeftTurn) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondLeftTurn && !GameManager.isThirdLeftTurn) {
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && !GameManager.isSecondLeftTurn && !GameManager.isThirdLeftTurn) {
                    // Third leg, after the first left and first right turns.
                    dist = Vector3.Distance (secondLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(secondLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && GameManager.isSecondLeftTurn && !GameManager.isThirdLeftTurn) {
                    // Fourth leg reads thirdLeftPath while isThirdLeftTurn is clear.
                    dist = Vector3.Distance (thirdLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, thirdLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_thirdLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(thirdLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(thirdLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && GameManager.isSecondLeftTurn && GameManager.isThirdLeftTurn) {
                    // All four flags set; the train finishes on path.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }
            }
            // Shared arrival step; like the other blocks, a frame where no leg ran still advances
            // because dist stayed 0.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        } else if(totalTurns.Equals("1R2L3R")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // First leg while none of the three flags is set.
                if(!GameManager.isFirstRightTurn && !GameManager.isFirstLeftTurn && !GameManager.isSecondRightTurn) {
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && !GameManager.isFirstLeftTurn && !GameManager.isSecondRightTurn) {
                    // Second leg after the first right turn, following firstLeftPath.
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isFirstLeftTurn && !GameManager.isSecondRightTurn) {
                    // Third leg after the first right and left turns, following secondRightPath.
                    dist = Vector3.Distance (secondRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondRightPath[currentPoint].position - transform.position);
                        transform.LookAt(secondRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isFirstLeftTurn && GameManager.isSecondRightTurn) {
                    // All three flags set; the train moves along path.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }
            }
            // Arrival step outside the guard, as in most blocks.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        
        } else if(totalTurns.Equals("1R2R3L4L5R")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // Five flags are tested together; each later leg requires exactly the earlier ones
                // set, in the order first right, second right, first left, second left, third
                // right.
                if(!GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isFirstLeftTurn && !GameManager.isSecondLeftTurn && !GameManager.isThridRightTurn) {
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isFirstLeftTurn && !GameManager.isSecondLeftTurn && !GameManager.isThridRightTurn) {
                    dist = Vector3.Distance (secondRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondRightPath[currentPoint].position - transform.position);
                        transform.LookAt(secondRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && !GameManager.isFirstLeftTurn && !GameManager.isSecondLeftTurn && !GameManager.isThridRightTurn) {
                    // Third leg follows firstLeftPath after both right turns are done.
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && GameManager.isFirstLeftTurn && !GameManager.isSecondLeftTurn && !GameManager.isThridRightTurn) {
                    // Fourth leg follows secondLeftPath after the first left turn.
                    dist = Vector3.Distance (secondLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(secondLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && GameManager.isFirstLeftTurn && GameManager.isSecondLeftTurn && !GameManager.isThridRightTurn) {
                    // Fifth leg follows thirdRightPath, keyed on GameManager.isThridRightTurn.
                    dist = Vector3.Distance (thirdRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, thirdRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_thirdRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(thirdRightPath[currentPoint].position - transform.position);
                        transform.LookAt(thirdRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && GameManager.isFirstLeftTurn && GameManager.isSecondLeftTurn && GameManager.isThridRightTurn) {
                    // All five flags set; the train finishes on path.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }
            }
            // Advances the shared index for whichever of the six legs ran.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        } else if(totalTurns.Equals("1L2R3R4R")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // First leg while all five flags checked here are clear.
                if(!GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                                M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    // Second leg after the left turn, following firstRightPath.
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    // Third leg after the left and first right turns.
                    dist = Vector3.Distance (secondRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondRightPath[currentPoint].position - transform.position);
                        transform.LookAt(secondRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    // Fourth leg follows thirdRightPath while isThridRightTurn is still clear.
                    dist = Vector3.Distance (thirdRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, thirdRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                                M_thirdRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(thirdRightPath[currentPoint].position - transform.position);
                        transform.LookAt(thirdRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    // Path is followed once the first four flags are set and isFourthRightTurn is
                    // clear; setting that flag too matches no branch in this block.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }
            }
            // Arrival step outside the guard; with no branch running dist stays 0 and the index
            // advances each frame.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        } else if(totalTurns.Equals("1L2R3R4R5R")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // First leg needs all five flags clear, matching the previous layout's first
                // condition.
                if(!GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && !GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    dist = Vector3.Distance (secondRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_secondRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondRightPath[currentPoint].position - transform.position);
                        transform.LookAt(secondRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && !GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    // Fourth leg follows thirdRightPath until isThridRightTurn is set.
                    dist = Vector3.Distance (thirdRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, thirdRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_thirdRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(thirdRightPath[currentPoint].position - transform.position);
                        transform.LookAt(thirdRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && GameManager.isThridRightTurn && !GameManager.isFourthRightTurn) {
                    // Fifth leg: the first four flags set and isFourthRightTurn clear, heading
                    // along fourthRightPath.
                    dist = Vector3.Distance (fourthRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, fourthRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                                M_fourthRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(fourthRightPath[currentPoint].position - transform.position);
                        transform.LookAt(fourthRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && GameManager.isSecondRightTurn && GameManager.isThridRightTurn && GameManager.isFourthRightTurn) {
                    // All five flags set; the rest of the run is on path.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                                M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }
            }
            // Shared arrival step for this layout's six legs.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        } else if(totalTurns.Equals("1L2R3L")) {
            float dist=0.0f;
            if(currentPoint < path.Count) {
                // First leg while none of the three flags is set.
                if(!GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondLeftTurn) {
                    dist = Vector3.Distance (firstLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(firstLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && !GameManager.isFirstRightTurn && !GameManager.isSecondLeftTurn) {
                    // Second leg after the left turn, following firstRightPath.
                    dist = Vector3.Distance (firstRightPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, firstRightPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                        M_firstRightPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(firstRightPath[currentPoint].position - transform.position);
                        transform.LookAt(firstRightPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && !GameManager.isSecondLeftTurn) {
                    // Third leg after both first turns, following secondLeftPath.
                    dist = Vector3.Distance (secondLeftPath[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, secondLeftPath[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                                M_secondLeftPath();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(secondLeftPath[currentPoint].position - transform.position);
                        transform.LookAt(secondLeftPath[currentPoint]);
                    }
                } else if(GameManager.isFirstLeftTurn && GameManager.isFirstRightTurn && GameManager.isSecondLeftTurn) {
                    // All three flags set; the train continues on path.
                    dist = Vector3.Distance (path[currentPoint].position, transform.position);
                    transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * (GameManager.speed*0.5f));
                    if (Look_Obj != null) {
                                M_path();
                    }
                    else
                    {
                        Quaternion LookRotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
                        transform.LookAt(path[currentPoint]);
                    }
                }
            }
            // Last layout's arrival step; after this block Update ends for the frame.
            if (dist <= reachDistance) {
                currentPoint++;
            }
        }
    }

    /// <summary>
    /// Eases the train toward facing path's current waypoint; the seven M_ helpers below follow the
    /// same steps, each reading its own array at currentPoint.
    /// </summary>
    private void M_path() {
        // Look_Obj is moved onto the train first so its LookAt direction runs from the train's
        // position to the waypoint.
        Look_Obj.position = transform.position;
        // Look_Obj now holds the target rotation; the train is not turned instantly, which is the
        // difference from the LookAt fallback in Update.
        Look_Obj.LookAt(path[currentPoint]);
        // Turning only happens while moving, so a stopped train keeps its heading even if the
        // waypoint lies off to the side.
        if(GameManager.speed >0) {
            // Lerp covers deltaTime * TurnSpeed of the remaining angle each frame; at 0.02 s that
            // is 0.02 * 3 = 0.06, so about 6% of the gap closes per frame and the turn slows as it
            // nears the target.
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }

    /// <summary>
    /// Same easing as M_path, aimed at firstRightPath's current element; firstRightPath must hold
    /// an element at currentPoint.
    /// </summary>
    private void M_firstRightPath() {
        Look_Obj.position = transform.position;
        Look_Obj.LookAt(firstRightPath[currentPoint]);
        if(GameManager.speed >0) {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }

    /// <summary>
    /// Same easing aimed at firstLeftPath's current element; it runs after Update has already
    /// stepped the position toward that element.
    /// </summary>
    private void M_firstLeftPath() {
        Look_Obj.position = transform.position;
        Look_Obj.LookAt(firstLeftPath[currentPoint]);
        if(GameManager.speed >0) {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }

    /// <summary>
    /// Same easing aimed at secondRightPath's current element.
    /// </summary>
    private void M_secondRightPath() {
        Look_Obj.position = transform.position;
        Look_Obj.LookAt(secondRightPath[currentPoint]);
        if(GameManager.speed >0) {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }

    /// <summary>
    /// Same easing aimed at secondLeftPath's current element.
    /// </summary>
    private void M_secondLeftPath() {
        Look_Obj.position = transform.position;
        Look_Obj.LookAt(secondLeftPath[currentPoint]);
        if(GameManager.speed >0) {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }

    /// <summary>
    /// Same easing aimed at thirdLeftPath's current element.
    /// </summary>
    private void M_thirdLeftPath() {
        Look_Obj.position = transform.position;
        Look_Obj.LookAt(thirdLeftPath[currentPoint]);
        if(GameManager.speed >0) {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }

    /// <summary>
    /// Same easing aimed at thirdRightPath's current element.
    /// </summary>
    private void M_thirdRightPath() {
        Look_Obj.position = transform.position;
        Look_Obj.LookAt(thirdRightPath[currentPoint]);
        if(GameManager.speed >0) {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }

    /// <summary>
    /// Same easing aimed at fourthRightPath's current element; like the other helpers, it leaves
    /// Look_Obj placed at the train's position and facing the waypoint.
    /// </summary>
    private void M_fourthRightPath() {
        Look_Obj.position = transform.position;
        Look_Obj.LookAt(fourthRightPath[currentPoint]);
        if(GameManager.speed >0) {
            transform.rotation = Quaternion.Lerp(transform.rotation, Look_Obj.rotation, Time.deltaTime * TurnSpeed);
        }
    }
}

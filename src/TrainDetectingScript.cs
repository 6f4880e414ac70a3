/*
 * Turns named scene triggers into game events and round scoring for a train game. Each instance
 * acts by its own GameObject name, and the colliding object's name decides which branch runs. The
 * player train is "Train", the scripted AI is "AITrain" and the race opponent is "RACING_AITrain".
 * Branches set GameManager statics (speedLimit, isTrainStop, failReason, isGameOver), toggle
 * GeneralFunctions turn flags or call GamePlayManager. Round markers score the race through
 * PlayerPrefs keys in the text class: current track/match/round, a match win count, completed
 * progress and per-track snapshots. OnTriggerExit ends the game if the train leaves the end point
 * without stopping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using DG.Tweening;
/// <summary>
/// Unity raises the trigger callbacks below only when one of the two colliders is a trigger and at
/// least one object has a Rigidbody. Every branch compares GameObject names, so renaming an object
/// in a scene changes which branch it takes.
/// </summary>
public class TrainDetectingScript : MonoBehaviour
{
    /// <summary>
    /// Set when this instance has stopped the train at an end point or round marker. It blocks a
    /// second TrainEndPoint stop and the racing AI's end-point game over. OnTriggerExit clears it
    /// when the train leaves after stopping.
    /// </summary>
    bool isStopFlag;

    /// <summary>
    /// Set on this instance when AITrain enters it as "Racing_AI_START". The
    /// Racing_AI_Speed_Decrese and Racing_AI_STOP branches read the flag of their own instance.
    /// </summary>
    bool Racing_START_CHECK;

    /// <summary>
    /// Debounce guards for the Right and Left turn checks. Each is set when its check starts and
    /// cleared two seconds later by toggleFlag, so repeated enters in that window start no second
    /// coroutine.
    /// </summary>
    bool left1, right1;

    /// <summary>
    /// Marks that this round marker has already scored a finish, whether by the player or the
    /// racing AI. The first train to reach it decides the round and the later one is ignored.
    /// </summary>
    public bool detected;

    PlayerPrefs p;
    /// <summary>
    /// Holds the completed-track value read in Start (default 0), used only to set the "canrate"
    /// key.
    /// </summary>
    int i;


    /// <summary>
    /// Round result panel. Its roundCompletePanel.win_lose is set before the panel is activated,
    /// true for a player round win and false for a loss.
    /// </summary>
    public GameObject roundPanel;

    /// <summary>
    /// Caption on the round panel, set to the win or lose text when a round ends.
    /// </summary>
    public TextMeshProUGUI winText;
    /// <summary>
    /// Runs once per instance when the scene starts. It prepares the round keys, hides finish
    /// markers for other rounds and writes the "canrate" and "lastscreen" keys.
    /// </summary>
    private void Start()
    {



        // Current round from PlayerPrefs, defaulting to 1 when the key has never been written.
        int rounds = PlayerPrefs.GetInt(text.cur_r, 1);

        // At the start of a match, each per-round record key (text.f_r with 1 to 5 appended) is
        // reset to 3. A finish later overwrites the current round's key with 1 when the player
        // arrives first or 0 when the racing AI does.
        if (rounds == 1)
        {
            for (int i = 1; i <= 5; i++)
            {
                PlayerPrefs.SetInt(text.f_r + i, 3);
            }
        }

        // Keeps only the finish marker for the current round. With rounds = 3, objects named
        // Round1, Round2 and Round4 deactivate and Round3 stays active. An object named Round5, or
        // any other name, is not affected by this chain.
        if (gameObject.name.Equals("Round1") && rounds != 1)
        {
            this.gameObject.SetActive(false);
        }
        else if (gameObject.name.Equals("Round2") && rounds != 2)
        {
            this.gameObject.SetActive(false);
        }
        else if (gameObject.name.Equals("Round3") && rounds != 3)
        {
            this.gameObject.SetActive(false);

        }
        else if (gameObject.name.Equals("Round4") && rounds != 4)
        {
            this.gameObject.SetActive(false);

        }



        // Completed-track value, defaulting to 0 when unset.
        i = PlayerPrefs.GetInt(text.com_t, 0);


        // "canrate" is first cleared, then set to 1 when at least one track is recorded as
        // completed (value 1 or more). A missing key leaves it 0.
        PlayerPrefs.SetInt("canrate", 0);

        if (i >= 1)
        {
            PlayerPrefs.SetInt("canrate", 1);
        }

        // Written by every instance on each scene start.
        PlayerPrefs.SetInt("lastscreen", 1);
    }
    /// <summary>
    /// Several independent if blocks follow, not one else-if chain, so one enter can run more than
    /// one of them. For example, Train entering "Round2" records the station name in the first
    /// block and scores the round further down. Everything is chosen by this object's name and the
    /// other object's name.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Player train branch: speed-limit signs, scripted events and turn markers. Any name not
        // listed falls through to the station name.
        if (other.gameObject.name.Equals("Train"))
        {


            if (gameObject.name.Equals("180"))
            {
                // Speed-limit trigger names are the limit value itself; the matching number is
                // stored in the shared GameManager.speedLimit.
                GameManager.speedLimit = 180;
            }
            else if (gameObject.name.Equals("150"))
            {
                GameManager.speedLimit = 150;

            }
            else if (gameObject.name.Equals("120"))
            {
                GameManager.speedLimit = 120;

            }
            else if (gameObject.name.Equals("100"))
            {
                GameManager.speedLimit = 100;

            }
            else if (gameObject.name.Equals("80"))
            {
                GameManager.speedLimit = 80;

            }
            else if (gameObject.name.Equals("50"))
            {
                GameManager.speedLimit = 50;

            }


            else if (gameObject.name.Equals("Complet"))
            {
                // Reaching the trigger named "Complet" flags the game as completed through the
                // static GameManager field.
                GameManager.isGameCompleted = true;
            }
            else if (gameObject.name.Equals("AITrainStart"))
            {
                // The scripted AI train is driven by numeric commands: 1 from AITrainStart and 2
                // from AITrainStop here, and 3 from SignalOn in the AITrain branch below.
                GamePlayManager.instance.aiTrainTravels(1);
            }
            else if (gameObject.name.Equals("AITrainStop"))
            {
                GamePlayManager.instance.aiTrainTravels(2);
            }
            else if (gameObject.name.Equals("GameOver"))
            {
                Debug.Log(gameObject + " in train detecting script");
                // A GameOver trigger ends the game directly; failReason is not touched here.
                GeneralFunctions.instance.gameOver();
            }
            else if (gameObject.name.EndsWith("Right"))
            {
                GeneralFunctions.instance.isFirstRight = !GeneralFunctions.instance.isFirstRight;
                // The turn check starts only when no right check is pending and
                // GameManager.isFirstRightTurn is true. It then sets right1 and schedules its
                // reset with toggleFlag(1).
                if (!right1 && GameManager.isFirstRightTurn != false)
                {
                    right1 = true;
                    Debug.Log("Turn_Check_Right");
                    StartCoroutine(toggleFlag(1));
                }

            }
            else if (gameObject.name.EndsWith("Left"))
            {
                // Same pattern for names ending in "Left": isFirstLeft flips on each enter, and
                // toggleFlag(0) clears left1 after two seconds.
                GeneralFunctions.instance.isFirstLeft = !GeneralFunctions.instance.isFirstLeft;
                if (!left1 && GameManager.isFirstLeftTurn != false)
                {
                    left1 = true;
                    Debug.Log("Turn_Check_Left");
                    StartCoroutine(toggleFlag(0));
                }

            }
            else if (gameObject.name.Equals("ThirdRight"))
            {
                GeneralFunctions.instance.isThirdRight = !GeneralFunctions.instance.isThirdRight;
            }
            else if (gameObject.name.Equals("FourthRight"))
            {
                GeneralFunctions.instance.isFourthRight = !GeneralFunctions.instance.isFourthRight;
            }
            else if (gameObject.name.Equals("ThirdLeft"))
            {
                GeneralFunctions.instance.isThirdLeft = !GeneralFunctions.instance.isThirdLeft;
            }

            else if (gameObject.name.Equals("BoatStart"))
            {
                // Flips isAITrainStart on the boat's AITrainScript, so a second pass through
                // BoatStart undoes the first.
                GamePlayManager.instance.boatObject.GetComponent<AITrainScript>().isAITrainStart
                = !GamePlayManager.instance.boatObject.GetComponent<AITrainScript>().isAITrainStart;
            }
            else if (gameObject.name.Equals("PlaneStart"))
            {
                // Same toggle for the flying plane's AITrainScript.
                GamePlayManager.instance.FlyingPlaneObj.GetComponent<AITrainScript>().isAITrainStart
                = !GamePlayManager.instance.FlyingPlaneObj.GetComponent<AITrainScript>().isAITrainStart;
            }
            else if (gameObject.name.Equals("RightHandOn"))
            {
                // The tutorial coroutine is started by its method name on GamePlayManager. In
                // Unity, a coroutine started by string can be stopped by the same string, which
                // RightHandOff relies on.
                GamePlayManager.instance.StartCoroutine(nameof(GamePlayManager.instance.waitForRightHandTutorial));
            }
            else if (gameObject.name.Equals("RightHandOff"))
            {
                // Stops the pending right-hand tutorial by name and hides its hand object, even if
                // the coroutine had already finished.
                GamePlayManager.instance.StopCoroutine(nameof(GamePlayManager.instance.waitForRightHandTutorial));
                GamePlayManager.instance.rightHandObject.SetActive(false);
            }
            else if (gameObject.name.Equals("LeftHandOn"))
            {
                // Left-hand tutorial counterpart of RightHandOn, stopped by name at LeftHandOff.
                GamePlayManager.instance.StartCoroutine(nameof(GamePlayManager.instance.waitForLeftHandTutorial));
            }
            else if (gameObject.name.Equals("LeftHandOff"))
            {
                GamePlayManager.instance.StopCoroutine(nameof(GamePlayManager.instance.waitForLeftHandTutorial));
                GamePlayManager.instance.leftHandObject.SetActive(false);
            }
            else
            {
                // Any other trigger name, including TrainEndPoint and Round markers, is stored as
                // the new station name.
                GameManager.newStationName = gameObject.name;
            }
        }

        

        // racing

        if (other.gameObject.name.Equals("AITrain"))
        {



            // Scripted AI train entering a signal trigger sends command 3 to aiTrainTravels.
            if (gameObject.name.Equals("SignalOn"))
            {

                GamePlayManager.instance.aiTrainTravels(3);
            }

            if (gameObject.name.Equals("Racing_AI_START") )
            {
                // The flag is set before the racing AI is started, so later entries on this
                // instance see it.
                Racing_START_CHECK = true;
                GamePlayManager.instance.Racing_AI_START();
            }


        }
        if (other.gameObject.name.Equals("RACING_AITrain"))
        {


           
            // The speed decrease applies only while this instance's Racing_START_CHECK is unset.
            if (gameObject.name.Equals("Racing_AI_Speed_Decrese") && !Racing_START_CHECK)
            {

                GamePlayManager.instance.RAcing_AI_Speed_Limit();

            }

            // Without the flag the racing AI is stopped here. With it, the same trigger starts the
            // racing AI instead.
            if (gameObject.name.Equals("Racing_AI_STOP") && !Racing_START_CHECK)
            {

                GamePlayManager.instance.Racing_AI_STOP();
            }

            else if(gameObject.name.Equals("Racing_AI_STOP") && Racing_START_CHECK)
            {
                GamePlayManager.instance.Racing_AI_START();
            }
        }



        // Collision check between train parts. When this object is an engine, coach or obstruction
        // body and the other object is "Engine_New" or "Couch_body", an accident is reported.
        if (gameObject.name.Equals("Engine_New")|| gameObject.name.Equals("Coach") || gameObject.name.Equals("Obstruct") || gameObject.name.Equals("Couch_body3215") || gameObject.name.Equals("Train_body") || gameObject.name.Equals("Engine_New123"))
        {
            if (other.gameObject.name.Equals("Engine_New") || other.gameObject.name.Equals("Couch_body"))
            {


                GamePlayManager.instance.trainAccedent();
                // failReason is assigned after trainAccedent has already been called.
                GameManager.failReason = "Train Crash";
                Debug.Log("train crashed with " + gameObject.name);


            }
        }
        if (other.gameObject.name.Equals("Train"))
        {


            // Player reaches a station end point. The first entry stops the train and finishes the
            // round. isStopFlag blocks further entries until OnTriggerExit resets it.
            if (gameObject.name.Equals("TrainEndPoint"))
            {
                if (!isStopFlag)
                {
                    GameManager.isTrainStop = true;
                    isStopFlag = true;
                   

                    GeneralFunctions.instance.RoundFinish();


                }
            }
        }
        if (other.gameObject.name.Equals("Train"))
        {

            // Player finish at a round marker. detected makes the first arrival, player or racing
            // AI, decide the round.
            if (gameObject.name.StartsWith("Round") && detected == false)
            {

                // Records 1 (player won) under the round key for the current round, and copies the
                // current match and track into the f_m and f_t keys. The GetInt calls without a
                // default return 0 when a key is missing.
                PlayerPrefs.SetInt(text.f_r + PlayerPrefs.GetInt(text.cur_r, 1), 1);
                PlayerPrefs.SetInt(text.f_m, PlayerPrefs.GetInt(text.cur_m));
                PlayerPrefs.SetInt(text.f_t, PlayerPrefs.GetInt(text.cur_t));



           



                // Here other is the player train, so its own NewTrain silences its sounds.
                other.gameObject.transform.GetComponent<NewTrain>().stop_allSounds();

                detected = true;



                GameObject.FindWithTag("gameplaymanager").GetComponent<GamePlayManager>().tapPerSecondCalculation();


                // The match win count is incremented before any check below, so the tests count
                // this round as won.
                PlayerPrefs.SetInt(text.player_wining_for_match, PlayerPrefs.GetInt(text.player_wining_for_match, 0) + 1);


                // 3 round wining 
                if (gameObject.name.StartsWith("Round") && gameObject.name.Equals("Round5") == false && PlayerPrefs.GetInt(text.player_wining_for_match, 0) <= 2)
                {

                    // check weather he is going to lose game

                    if ((PlayerPrefs.GetInt(text.player_wining_for_match, 0) + (5 - PlayerPrefs.GetInt(text.cur_r, 1))) <= 2)
                    {
                        // Runs for markers other than Round5 with at most two wins. The formula
                        // adds the wins to the rounds left (5 - cur_r) and gives up when that sum
                        // cannot exceed 2. For example, cur_r 4 with 1 win gives 1 + 1 = 2, a
                        // loss. cur_r 2 with 1 win gives 1 + 3 = 4, so play goes on. The
                        // Round5-or-more-than-two-wins block below covers every other case, so
                        // exactly one of the two runs per finish.
                        Debug.Log("player lose block");
                        // On a lost match, the scene-plus-round key is set to 0, round and win
                        // count are reset, and the game ends. The return skips savePreferences and
                        // the daily-mode snapshot at the end of this branch.
                        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + PlayerPrefs.GetInt(text.cur_r, 1), 0);
                        PlayerPrefs.SetInt(text.cur_r, 1);
                        PlayerPrefs.SetInt(text.player_wining_for_match, 0);
                        GeneralFunctions.instance.gameOver();
                        return;
                    }

                    else
                    {
                        // Round won with the match still open: the scene-plus-round key is set to
                        // 1, and cur_r advances only while below 5.
                        if (PlayerPrefs.GetInt(text.cur_r, 1) < 5)
                        {
                            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + PlayerPrefs.GetInt(text.cur_r, 1), 1);

                            PlayerPrefs.SetInt(text.cur_r, PlayerPrefs.GetInt(text.cur_r, 1) + 1);
                        }


                        // Marks the train as stopped, both in GameManager and on this instance.
                        GameManager.isTrainStop = true;
                            isStopFlag = true;


                        // add a round win lable


                       

                        roundPanel.GetComponent<roundCompletePanel>().win_lose = true;

                        // Runs after cur_r has advanced, so completed progress can move to the
                        // next round. For example, cur_r 2 becomes 3, and if com is not ahead,
                        // com_r becomes 3.
                        savePreferences();


                        // Shows the round panel (win_lose already true), sets its caption, plays
                        // the completion sound and lets the player train and GeneralFunctions
                        // finish the round.
                        roundPanel.SetActive(true);
                        winText.text = "You win the Round";

                        FindObjectOfType<Sound_Manager>().LVL_Complete_Sound();


                        other.GetComponent<NewTrain>().roundwin();

                        GeneralFunctions.instance.RoundFinish();
                    }
                }



                // 5 th round

                if (gameObject.name.Equals("Round5")|| PlayerPrefs.GetInt(text.player_wining_for_match, 0) > 2)
                {

                    // check player gaoing to lose fucture round

                    if ((PlayerPrefs.GetInt(text.player_wining_for_match, 0) + (5 - PlayerPrefs.GetInt(text.cur_r, 1))) <= 2)
                    {

                        // Round5, or more than two wins, with the same remaining-rounds test. For
                        // example, Round5 at cur_r 5 with 2 wins gives 2 + 0 = 2, a lost match.
                        Debug.Log("player lose block");

                        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + PlayerPrefs.GetInt(text.cur_r, 1), 0);
                        PlayerPrefs.SetInt(text.cur_r, 1);
                        PlayerPrefs.SetInt(text.player_wining_for_match, 0);

                        GeneralFunctions.instance.gameOver();



                        // Per-track snapshot: for track 1, 2 or 3 the t, m and r keys get the
                        // track number, current match and current round. On this path cur_r has
                        // already been reset, so the round key receives 1.
                        if (PlayerPrefs.GetInt(text.cur_t, 1) == 1)
                        {

                            PlayerPrefs.SetInt(text.t1, 1);
                            PlayerPrefs.SetInt(text.m1, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r1, PlayerPrefs.GetInt(text.cur_r, 1));
                        }
                        else if (PlayerPrefs.GetInt(text.cur_t, 1) == 2)
                        {

                            PlayerPrefs.SetInt(text.t2, 2);
                            PlayerPrefs.SetInt(text.m2, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r2, PlayerPrefs.GetInt(text.cur_r, 1));
                        }
                        else if (PlayerPrefs.GetInt(text.cur_t, 1) == 3)
                        {

                            PlayerPrefs.SetInt(text.t3, 3);
                            PlayerPrefs.SetInt(text.m3, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r3, PlayerPrefs.GetInt(text.cur_r, 1));
                        }

                        // Returning skips savePreferences and the second snapshot after this
                        // block.
                        return;
                    }

                    else
                    {
                        // match win

                        if (PlayerPrefs.GetInt(text.player_wining_for_match, 0) > 2)
                        {

                          
                            // Match won: the round is marked 1 for this scene. While cur_m is
                            // below 3, the match advances, the round restarts and com_r is set to
                            // 1.
                            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + PlayerPrefs.GetInt(text.cur_r, 1), 1);
                            if (PlayerPrefs.GetInt(text.cur_m, 1) < 3)
                            {
                                PlayerPrefs.SetInt(text.cur_m, PlayerPrefs.GetInt(text.cur_m, 1) + 1);
                                PlayerPrefs.SetInt(text.cur_r, 1);

                                PlayerPrefs.SetInt(text.com_r, 1);


                            }



                            // The scenes at levelname indices 2 and 5 advance the track: round and
                            // match reset to 1 and cur_t increments, for example 1 to 2.
                            if (SceneManager.GetActiveScene().name == text.levelname[2])
                            {
                                PlayerPrefs.SetInt(text.cur_r, 1);
                                PlayerPrefs.SetInt(text.cur_m, 1);
                                PlayerPrefs.SetInt(text.cur_t, PlayerPrefs.GetInt(text.cur_t, 1) + 1);

                                // com_t is only raised, never lowered. With the default 1, a
                                // missing key counts as track 1 and gets raised to 2.
                                if (2 > PlayerPrefs.GetInt(text.com_t, 1))
                                {
                                    PlayerPrefs.SetInt(text.com_t, 2);
                                    PlayerPrefs.SetInt(text.com_m, 1);
                                    PlayerPrefs.SetInt(text.com_r, 1);
                                }





                            }
                            else if (SceneManager.GetActiveScene().name == text.levelname[5])
                            {


                                PlayerPrefs.SetInt(text.cur_r, 1);
                                PlayerPrefs.SetInt(text.cur_m, 1);
                                PlayerPrefs.SetInt(text.cur_t, PlayerPrefs.GetInt(text.cur_t, 1) + 1);

                                // Same raise for index 5: com_t becomes 3 when it is lower, with
                                // match and round progress set back to 1.
                                if (3 > PlayerPrefs.GetInt(text.com_t, 1))
                                {
                                    PlayerPrefs.SetInt(text.com_t, 3);
                                    PlayerPrefs.SetInt(text.com_m, 1);
                                    PlayerPrefs.SetInt(text.com_r, 1);
                                }

                            }
                            else if (SceneManager.GetActiveScene().name == text.levelname[8])
                            {

                                GeneralFunctions.instance.tournament_Complete();
                                FindObjectOfType<Sound_Manager>().LVL_Complete_Sound();


                                other.GetComponent<NewTrain>().tournamentwin();

                            }

                            // Second dispatch on the scene name picks the celebration. Indices 2,
                            // 5 and 8 get the tournament-complete flow with tournamentwin; any
                            // other scene gets levelCompleted and matchwin.
                            if (SceneManager.GetActiveScene().name == text.levelname[2])
                            {
                                GeneralFunctions.instance.tournament_Complete();

                                // show a popup of track 2 complete
                                FindObjectOfType<Sound_Manager>().LVL_Complete_Sound();

                                other.GetComponent<NewTrain>().tournamentwin();


                            }
                            else if (SceneManager.GetActiveScene().name == text.levelname[5])
                            {
                                GeneralFunctions.instance.tournament_Complete();

                                FindObjectOfType<Sound_Manager>().LVL_Complete_Sound();

                                other.GetComponent<NewTrain>().tournamentwin();

                            }
                            else if (SceneManager.GetActiveScene().name == text.levelname[8])
                            {
                                GeneralFunctions.instance.tournament_Complete();
                               
                                FindObjectOfType<Sound_Manager>().LVL_Complete_Sound();

                                other.GetComponent<NewTrain>().tournamentwin();
                            }
                          

                            else
                            {
                              
                               GeneralFunctions.instance.levelCompleted();
                                FindObjectOfType<Sound_Manager>().LVL_Complete_Sound();
                                other.GetComponent<NewTrain>().matchwin();


                            }

                           




                            // The win count is cleared once the match is won, so the next match
                            // starts from 0.
                            PlayerPrefs.SetInt(text.player_wining_for_match,0);
                        }

                        else
                        {
                            // match lose

                            Debug.Log("player lose block");
                            // Match lost without the early return, so savePreferences and the
                            // snapshot below still run after gameOver.
                            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + PlayerPrefs.GetInt(text.cur_r, 1), 0);
                            PlayerPrefs.SetInt(text.cur_r, 1);
                            PlayerPrefs.SetInt(text.player_wining_for_match, 0);
                            GeneralFunctions.instance.gameOver();



                        }


                    }



                }

                // Reached by every player finish that did not return. Completed progress is
                // updated first, then the current track, match and round are copied into that
                // track's t, m and r keys.
                Debug.Log("abc");
                savePreferences();

                // for daily modes 
                if (PlayerPrefs.GetInt(text.cur_t, 1) == 1)
                {

                    // For track 1 the snapshot stores 1, cur_m and cur_r. Tracks 2 and 3 use their
                    // own keys, and any other cur_t value writes nothing.
                    PlayerPrefs.SetInt(text.t1, 1);
                    PlayerPrefs.SetInt(text.m1, PlayerPrefs.GetInt(text.cur_m, 1));
                    PlayerPrefs.SetInt(text.r1, PlayerPrefs.GetInt(text.cur_r, 1));
                }
                else if (PlayerPrefs.GetInt(text.cur_t, 1) == 2)
                {

                    PlayerPrefs.SetInt(text.t2, 2);
                    PlayerPrefs.SetInt(text.m2, PlayerPrefs.GetInt(text.cur_m, 1));
                    PlayerPrefs.SetInt(text.r2, PlayerPrefs.GetInt(text.cur_r, 1));
                }
                else if (PlayerPrefs.GetInt(text.cur_t, 1) == 3)
                {

                    PlayerPrefs.SetInt(text.t3, 3);
                    PlayerPrefs.SetInt(text.m3, PlayerPrefs.GetInt(text.cur_m, 1));
                    PlayerPrefs.SetInt(text.r3, PlayerPrefs.GetInt(text.cur_r, 1));
                }
            }
        }



        if (other.gameObject.name.Equals("RACING_AITrain"))
        {

            // Racing AI finish at a round marker, sharing the detected guard with the player
            // branch above.
            if (gameObject.name.StartsWith("Round") && detected == false)
            {

                // save for daily modes

                PlayerPrefs.SetInt(text.f_r + PlayerPrefs.GetInt(text.cur_r, 1), 0);
                // The round key for this round has just been written as 0 (AI won). Match and
                // track are copied as in the player branch.
                PlayerPrefs.SetInt(text.f_m, PlayerPrefs.GetInt(text.cur_m));
                PlayerPrefs.SetInt(text.f_t, PlayerPrefs.GetInt(text.cur_t));


                // Here other is the racing AI, so the player's NewTrain is found in the scene
                // instead.
                FindObjectOfType<NewTrain>().stop_allSounds();
                detected = true;

                // Unlike the player branch, the train is marked stopped before the outcome is
                // decided.
                GameManager.isTrainStop = true;
                isStopFlag = true;

                GameObject.FindWithTag("gameplaymanager").GetComponent<GamePlayManager>().tapPerSecondCalculation();


                // For markers other than Round5 the match may already be lost. The win count is
                // unchanged by an AI round, so for example cur_r 3 with 0 wins gives 0 + 2 = 2, a
                // loss.
                if (gameObject.name.StartsWith("Round") && gameObject.name.Equals("Round5") == false)
                {


                    if ((PlayerPrefs.GetInt(text.player_wining_for_match, 0) + (5 - PlayerPrefs.GetInt(text.cur_r, 1))) <= 2)
                    {
                        Debug.Log("player lose block");
                        // Lost match: the round key is set to 0, round and wins are reset, the
                        // game ends, and the snapshot then stores round 1 before returning.
                        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + PlayerPrefs.GetInt(text.cur_r, 1), 0);
                        PlayerPrefs.SetInt(text.cur_r, 1);
                        PlayerPrefs.SetInt(text.player_wining_for_match, 0);

                        GeneralFunctions.instance.gameOver();

                        if (PlayerPrefs.GetInt(text.cur_t, 1) == 1)
                        {

                            PlayerPrefs.SetInt(text.t1, 1);
                            PlayerPrefs.SetInt(text.m1, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r1, PlayerPrefs.GetInt(text.cur_r, 1));
                        }
                        else if (PlayerPrefs.GetInt(text.cur_t, 1) == 2)
                        {

                            PlayerPrefs.SetInt(text.t2, 2);
                            PlayerPrefs.SetInt(text.m2, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r2, PlayerPrefs.GetInt(text.cur_r, 1));
                        }
                        else if (PlayerPrefs.GetInt(text.cur_t, 1) == 3)
                        {

                            PlayerPrefs.SetInt(text.t3, 3);
                            PlayerPrefs.SetInt(text.m3, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r3, PlayerPrefs.GetInt(text.cur_r, 1));
                        }

                        return;
                    }


                    else
                    {
                        // Round lost but match still open: the scene-plus-round key is set to 0
                        // and cur_r advances. For example, cur_r 2 with 1 win gives 1 + 3 = 4 > 2,
                        // so cur_r becomes 3.
                        if (PlayerPrefs.GetInt(text.cur_r, 1) < 5)
                        {
                            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + PlayerPrefs.GetInt(text.cur_r, 1), 0);

                            PlayerPrefs.SetInt(text.cur_r, PlayerPrefs.GetInt(text.cur_r, 1) + 1);
                        }

                        // save for daily modes


                        if (PlayerPrefs.GetInt(text.cur_t, 1) == 1)
                        {

                            // The snapshot is taken after cur_r advanced, so it stores the next
                            // round to play.
                            PlayerPrefs.SetInt(text.t1, 1);
                            PlayerPrefs.SetInt(text.m1, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r1, PlayerPrefs.GetInt(text.cur_r, 1));
                        }
                        else if (PlayerPrefs.GetInt(text.cur_t, 1) == 2)
                        {

                            PlayerPrefs.SetInt(text.t2, 2);
                            PlayerPrefs.SetInt(text.m2, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r2, PlayerPrefs.GetInt(text.cur_r, 1));
                        }
                        else if (PlayerPrefs.GetInt(text.cur_t, 1) == 3)
                        {

                            PlayerPrefs.SetInt(text.t3, 3);
                            PlayerPrefs.SetInt(text.m3, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r3, PlayerPrefs.GetInt(text.cur_r, 1));
                        }


                        GameManager.isTrainStop = true;
                        isStopFlag = true;

                      

                        // for panel title

                        roundPanel.GetComponent<roundCompletePanel>().win_lose = false;

                        // Shows the round panel with win_lose false, the lose caption and the
                        // game-over sound. RoundFinish then runs as after a player round win.
                        roundPanel.SetActive(true);
                        winText.text = "You lose the round";

                        FindObjectOfType<Sound_Manager>().GameOver_Sound();


                        GeneralFunctions.instance.RoundFinish();

                    }
                }


                // Round5 reached first by the racing AI. The scene-plus-round key is set to 0;
                // this GetInt defaults cur_r to 0 rather than 1.
                if (gameObject.name.StartsWith("Round5") == true)
                {
                    PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + PlayerPrefs.GetInt(text.cur_r, 0), 0);

                    // On round 5 the remaining-rounds term is 0, so fewer than three wins means
                    // the match is lost.
                    if ((PlayerPrefs.GetInt(text.player_wining_for_match, 0) + (5 - PlayerPrefs.GetInt(text.cur_r, 1))) <= 2)
                    {
                        Debug.Log("player lose block");
                        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + PlayerPrefs.GetInt(text.cur_r, 1), 0);
                        PlayerPrefs.SetInt(text.cur_r, 1);
                        PlayerPrefs.SetInt(text.player_wining_for_match, 0);
                        GeneralFunctions.instance.gameOver();


                        if (PlayerPrefs.GetInt(text.cur_t, 1) == 1)
                        {

                            PlayerPrefs.SetInt(text.t1, 1);
                            PlayerPrefs.SetInt(text.m1, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r1, PlayerPrefs.GetInt(text.cur_r, 1));
                        }
                        else if (PlayerPrefs.GetInt(text.cur_t, 1) == 2)
                        {

                            PlayerPrefs.SetInt(text.t2, 2);
                            PlayerPrefs.SetInt(text.m2, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r2, PlayerPrefs.GetInt(text.cur_r, 1));
                        }
                        else if (PlayerPrefs.GetInt(text.cur_t, 1) == 3)
                        {

                            PlayerPrefs.SetInt(text.t3, 3);
                            PlayerPrefs.SetInt(text.m3, PlayerPrefs.GetInt(text.cur_m, 1));
                            PlayerPrefs.SetInt(text.r3, PlayerPrefs.GetInt(text.cur_r, 1));
                        }

                        return;
                    }
                    else
                    {


                        // At least three player wins means the match still counts as won even
                        // though the AI took this round. Progress advances as in the player's
                        // match-win path.
                        if (PlayerPrefs.GetInt(text.player_wining_for_match, 0) > 2)
                        {
                            
                           
                            if (PlayerPrefs.GetInt(text.cur_m, 1) < 3)
                            {
                                PlayerPrefs.SetInt(text.cur_m, PlayerPrefs.GetInt(text.cur_m, 1) + 1);
                                PlayerPrefs.SetInt(text.cur_r, 1);

                                PlayerPrefs.SetInt(text.com_r, 1);


                            }



                            // Same track advance as the player path for levelname indices 2 and 5:
                            // round and match reset, cur_t increments, and com_t is raised when
                            // lower.
                            if (SceneManager.GetActiveScene().name == text.levelname[2])
                            {
                                PlayerPrefs.SetInt(text.cur_r, 1);
                                PlayerPrefs.SetInt(text.cur_m, 1);
                                PlayerPrefs.SetInt(text.cur_t, PlayerPrefs.GetInt(text.cur_t, 1) + 1);

                                if (2 > PlayerPrefs.GetInt(text.com_t, 1))
                                {
                                    PlayerPrefs.SetInt(text.com_t, 2);
                                    PlayerPrefs.SetInt(text.com_m, 1);
                                    PlayerPrefs.SetInt(text.com_r, 1);
                                }





                            }
                            else if (SceneManager.GetActiveScene().name == text.levelname[5])
                            {


                                PlayerPrefs.SetInt(text.cur_r, 1);
                                PlayerPrefs.SetInt(text.cur_m, 1);
                                PlayerPrefs.SetInt(text.cur_t, PlayerPrefs.GetInt(text.cur_t, 1) + 1);

                                if (3 > PlayerPrefs.GetInt(text.com_t, 1))
                                {
                                    PlayerPrefs.SetInt(text.com_t, 3);
                                    PlayerPrefs.SetInt(text.com_m, 1);
                                    PlayerPrefs.SetInt(text.com_r, 1);
                                }

                            }
                            else if (SceneManager.GetActiveScene().name == text.levelname[8])
                            {

                                // At levelname index 8, progress is saved and the method returns
                                // with no celebration and no snapshot.
                                savePreferences();
                                return;

                            }
                            else
                            {
                                // Any other scene restarts at round 1, even when cur_m was already
                                // 3 and the match advance above was skipped.
                                PlayerPrefs.SetInt(text.cur_r, 1);
                            }

                            // Celebration by scene: tournament flow for indices 2 and 5,
                            // levelCompleted and matchwin otherwise. Each calls the NewTrain found
                            // in the scene.
                            if (SceneManager.GetActiveScene().name == text.levelname[2])
                            {
                                GeneralFunctions.instance.tournament_Complete();
                               
                                // show a popup of track 2 complete
                                FindObjectOfType<Sound_Manager>().LVL_Complete_Sound();

                                FindObjectOfType<NewTrain>().tournamentwin();


                            }
                            else if (SceneManager.GetActiveScene().name == text.levelname[5])
                            {
                                GeneralFunctions.instance.tournament_Complete();
                                FindObjectOfType<Sound_Manager>().LVL_Complete_Sound();

                                FindObjectOfType<NewTrain>().tournamentwin();

                            }
                           
                            else
                            {
                               

                                GeneralFunctions.instance.levelCompleted();
                                FindObjectOfType<Sound_Manager>().LVL_Complete_Sound();
                                FindObjectOfType<NewTrain>().matchwin();


                            }

                           
                        
                           
                            

                            PlayerPrefs.SetInt(text.player_wining_for_match, 0);     // reset to 0 for the next one



                            
                                // for saving single time modes
                                if (PlayerPrefs.GetInt(text.cur_t, 1) == 1)
                                {

                                    // Snapshot of the advanced track, match and round for the
                                    // current track number.
                                    PlayerPrefs.SetInt(text.t1, 1);
                                    PlayerPrefs.SetInt(text.m1, PlayerPrefs.GetInt(text.cur_m, 1));
                                    PlayerPrefs.SetInt(text.r1, PlayerPrefs.GetInt(text.cur_r, 1));
                                }
                                else if (PlayerPrefs.GetInt(text.cur_t, 1) == 2)
                                {

                                    PlayerPrefs.SetInt(text.t2, 2);
                                    PlayerPrefs.SetInt(text.m2, PlayerPrefs.GetInt(text.cur_m, 1));
                                    PlayerPrefs.SetInt(text.r2, PlayerPrefs.GetInt(text.cur_r, 1));
                                }
                                else if (PlayerPrefs.GetInt(text.cur_t, 1) == 3)
                                {

                                    PlayerPrefs.SetInt(text.t3, 3);
                                    PlayerPrefs.SetInt(text.m3, PlayerPrefs.GetInt(text.cur_m, 1));
                                    PlayerPrefs.SetInt(text.r3, PlayerPrefs.GetInt(text.cur_r, 1));
                                }

                            // Returns before the savePreferences call at the end of this branch,
                            // so completed progress is not updated on this path.
                            return;



                        }
                        else
                        {
                            // Fewer than three wins: match lost. Round and win count reset, the
                            // snapshot stores round 1, and the game ends; execution then reaches
                            // savePreferences.
                            PlayerPrefs.SetInt(text.cur_r, 1);
                            PlayerPrefs.SetInt(text.player_wining_for_match, 0);     // reset to 0 for the next one

                            // save for daily modes
                            if (PlayerPrefs.GetInt(text.cur_t, 1) == 1)
                            {

                                PlayerPrefs.SetInt(text.t1, 1);
                                PlayerPrefs.SetInt(text.m1, PlayerPrefs.GetInt(text.cur_m, 1));
                                PlayerPrefs.SetInt(text.r1, PlayerPrefs.GetInt(text.cur_r, 1));
                            }
                            else if (PlayerPrefs.GetInt(text.cur_t, 1) == 2)
                            {

                                PlayerPrefs.SetInt(text.t2, 2);
                                PlayerPrefs.SetInt(text.m2, PlayerPrefs.GetInt(text.cur_m, 1));
                                PlayerPrefs.SetInt(text.r2, PlayerPrefs.GetInt(text.cur_r, 1));
                            }
                            else if (PlayerPrefs.GetInt(text.cur_t, 1) == 3)
                            {

                                PlayerPrefs.SetInt(text.t3, 3);
                                PlayerPrefs.SetInt(text.m3, PlayerPrefs.GetInt(text.cur_m, 1));
                                PlayerPrefs.SetInt(text.r3, PlayerPrefs.GetInt(text.cur_r, 1));
                            }

                            GeneralFunctions.instance.gameOver();

                        }
                    }
                }

                // Reached by the racing AI round-loss paths that did not return.
                savePreferences();

            }
        }


        // Racing AI reaching a station end point first ends the game with an empty failReason.
        // isStopFlag keeps this from firing after this instance has already stopped the train.
        if (other.gameObject.name.Equals("RACING_AITrain"))
        {
            if (gameObject.name.Equals("TrainEndPoint"))
            {
                if (!isStopFlag)
                {
                    GameManager.isTrainStop = true;
                    isStopFlag = true;
                    GameManager.isGameOver = true;
                    GameManager.failReason = string.Empty;
                    Debug.Log(gameObject + " in train detecting script 2");
                    GeneralFunctions.instance.gameOver();
                }
            }
        }





    }



    /// <summary>
    /// Raises completed progress to the current position when it is not behind. Track, match and
    /// round must each be at least their completed value, and missing keys default to 1. With
    /// current (1,2,3) and completed (1,2,2) all three pass and com_r becomes 3. With current
    /// (1,2,1) and completed (1,1,3) the round test fails and nothing is written, even though the
    /// match is ahead.
    /// </summary>
    public void savePreferences()
    {
        if (PlayerPrefs.GetInt(text.cur_t, 1) >= PlayerPrefs.GetInt(text.com_t, 1))
        {
            if (PlayerPrefs.GetInt(text.cur_m, 1) >= PlayerPrefs.GetInt(text.com_m, 1))
            {
                if (PlayerPrefs.GetInt(text.cur_r, 1) >= PlayerPrefs.GetInt(text.com_r, 1))
                {
                    PlayerPrefs.SetInt(text.com_r, PlayerPrefs.GetInt(text.cur_r, 1));
                    PlayerPrefs.SetInt(text.com_m, PlayerPrefs.GetInt(text.cur_m, 1));
                    PlayerPrefs.SetInt(text.com_t, PlayerPrefs.GetInt(text.cur_t, 1));
                }
            }
        }

    }

    /// <summary>
    /// Clears a turn debounce after two seconds: 1 clears right1 and any other value clears left1.
    /// The value it receives is set by its callers.
    /// </summary>
    IEnumerator toggleFlag(int i)
    {
        yield return new WaitForSeconds(2f);
        if (i == 1)
            right1 = false;
        else
            left1 = false;
    }

    private void OnTriggerStay(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
        // Player leaving a station end point. If the train never stopped inside it, the game ends
        // with "Station Missed".
        if (other.gameObject.name.Equals("Train") && gameObject.name.Equals("TrainEndPoint"))
        {
            if (GameManager.isTrainStop != true)
            {
                GameManager.isGameOver = true;
                GameManager.failReason = "Station Missed";
                GeneralFunctions.instance.gameOver();

            }
            else if (GameManager.isTrainStop == true)
            {
                // The train stopped and is now leaving, so both the instance flag and the shared
                // stop flag are cleared for the next station.
                isStopFlag = false;
                GameManager.isTrainStop = false;
            }
        }
        else if (other.gameObject.name.Equals("Train"))
        {
            // Leaving any trigger whose name ends in "Right" clears isFirstRight. After the flip
            // on enter, the flag is true only while the train is inside.
            if (gameObject.name.EndsWith("Right"))
            {
                GeneralFunctions.instance.isFirstRight = false;
            }
            else if (gameObject.name.Equals("SecondRight"))
            {
                GeneralFunctions.instance.isSecondRight = false;
            }
            else if (gameObject.name.Equals("ThirdRight"))
            {
                GeneralFunctions.instance.isThirdRight = false;
            }
            else if (gameObject.name.Equals("FourthRight"))
            {
                GeneralFunctions.instance.isFourthRight = false;
            }
            else if (gameObject.name.EndsWith("Left"))
            {
                // Leaving any trigger whose name ends in "Left" clears isFirstLeft, mirroring the
                // Right case.
                GeneralFunctions.instance.isFirstLeft = false;
                Debug.Log("Turn_Check_Left");
            }
            else if (gameObject.name.Equals("SecondLeft"))
            {
                GeneralFunctions.instance.isSecondLeft = false;
            }
            else if (gameObject.name.Equals("ThirdLeft"))
            {
                GeneralFunctions.instance.isThirdLeft = false;
            }
        }
    }
}

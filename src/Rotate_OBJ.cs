/*
 * Spins an object every frame about one chosen axis, in the direction set by Left or right. With
 * level set, it spins at a fixed Speed. Otherwise it spins only while the game has started and is
 * neither over nor paused: at Speed plus the player train's speed, or, for ai objects, at the AI
 * train's trainspeed. Random_Rotation starts a coroutine that flips the direction every 2 to 5
 * seconds. Axis flags are checked Z, then Y, then X, so only the first one set takes effect.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Rotate_OBJ : MonoBehaviour
{

    /// <summary>
    /// level selects the fixed-speed mode, which ignores all gameplay state.
    /// </summary>
    public bool level, right;


    /// <summary>
    /// ai takes the spin rate from the AI train script instead of from GameManager.speed.
    /// </summary>
    public bool Rot_Y, Rot_X, ai;

    public float Speed = 2f;
    /// <summary>
    /// Left is checked before right, so with both true the object turns the positive way; with
    /// neither set it stays still.
    /// </summary>
    public bool Left = true, Rot_Z = true;
    public bool Random_Rotation = false;
    /// <summary>
    /// Seconds between direction flips; integer Random.Range excludes its upper bound, so the value
    /// is 2 to 5.
    /// </summary>
    private int DelayTime = 2;
    public RACING_AITrainScript aiscript;
    // Use this for initialization
    void Start()
    {
        // Replaces any Inspector value with the first RACING_AITrainScript found in the scene.
        aiscript = FindObjectOfType<RACING_AITrainScript>();
        DelayTime = UnityEngine.Random.Range(2, 6);
        if (Random_Rotation)
        {

            StartCoroutine(Circle_LeftRight());
        }


    }

    // Update is called once per frame
    void Update()
    {

        if (level)
        {
            //LEVEL COMPLETE RotZ START
            if (Rot_Z)
            {
                if (Left)
                {

                    // Rotation is in degrees per frame; for example, Speed 2 at 60 fps gives 120°
                    // per second.
                    transform.Rotate(0, 0, Speed);
                }
                else if (right)
                {
                    transform.Rotate(0, 0, -Speed);
                }

            }
            else if (Rot_Y)
            {
                if (Left)
                {
                    transform.Rotate(0, Speed, 0);
                }
                else if (right)
                {
                    transform.Rotate(0, -Speed, 0);
                }

            }
            else if (Rot_X)
            {
                if (Left)
                {
                    transform.Rotate(Speed, 0, 0);
                }
                else if (right)
                {
                    transform.Rotate(-Speed, 0, 0);
                }

            }
        }
        else
        {
            //PLAY_AREA RotZ START
            try
            {
                // The player branch requires speed of at least 1, so these objects stay still
                // while the train is stopped. For example, Speed 2 with train speed 3 turns 5° per
                // frame.
                if (GamePlayManager.instance.game_started && GameManager.speed >= 1 && !ai && !GameManager.isGameOver && !GameManager.isGamePause)
                {
                    if (Rot_Z)
                    {
                        if (Left)
                        {
                            transform.Rotate(0, 0, Speed + GameManager.speed);
                        }
                        else if (right)
                        {
                            transform.Rotate(0, 0, -(Speed + GameManager.speed));
                        }

                    }
                    else if (Rot_Y)
                    {
                        if (Left)
                        {
                            transform.Rotate(0, Speed + GameManager.speed, 0);
                        }
                        else if (right)
                        {
                            transform.Rotate(0, -(Speed + GameManager.speed), 0);
                        }

                    }
                    else if (Rot_X)
                    {
                        if (Left)
                        {
                            transform.Rotate(Speed + GameManager.speed, 0, 0);
                        }
                        else if (right)
                        {
                            transform.Rotate(-(Speed + GameManager.speed), 0, 0);
                        }
                    }
                }
                else if (ai && GamePlayManager.instance.game_started && !GameManager.isGameOver && !GameManager.isGamePause)
                {
                    // The AI branch has no minimum-speed check and uses trainspeed alone; Speed is
                    // ignored here.
                    if (Rot_Z)
                    {
                        if (Left)
                        {
                            transform.Rotate(0, 0, aiscript.trainspeed);
                        }
                        else if (right)
                        {
                            transform.Rotate(0, 0, -aiscript.trainspeed);
                        }
                    }
                    else if (Rot_Y)
                    {
                        if (Left)
                        {
                            transform.Rotate(0, aiscript.trainspeed, 0);
                        }
                        else if (right)
                        {
                            transform.Rotate(0, -aiscript.trainspeed, 0);
                        }
                    }
                    else if (Rot_X)
                    {
                        if (Left)
                        {
                            transform.Rotate(aiscript.trainspeed, 0, 0);
                        }
                        else if (right)
                        {
                            transform.Rotate(-aiscript.trainspeed, 0, 0);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is printed and then rethrown unchanged, so the error still leaves
                // Update.
                Console.WriteLine(e);
                throw;
            }
            
        }



    }




    /// <summary>
    /// Flips Left and right after the current delay, draws a new delay, and restarts itself. The
    /// loop ends only when the object is disabled or destroyed.
    /// </summary>
    IEnumerator Circle_LeftRight()
    {
        

        yield return new WaitForSeconds(DelayTime);


        DelayTime = UnityEngine.Random.Range(2, 6);
        if (Left)
        {
            Left = false;
            right = true;
        }
        else
        {
            Left = true;
            right = false;
        }

        StartCoroutine(Circle_LeftRight());
    }



}

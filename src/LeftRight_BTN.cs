/*
 * Turns a UI slider into a spring-loaded steering control. While the pointer is up, the slider
 * snaps back to 5 every frame; dragging it to 6 or more counts as a right input, and to 4 or less
 * as a left input. Each input first checks one-shot flags on GeneralFunctions.instance that say
 * which turn is available, then records the turn in GameManager's static flags so later turns can
 * chain. Only the first turn on each side actually redirects the train, using a path name built
 * from the per-side name arrays. Point_Down and Point_UP must be wired to the slider's pointer
 * events.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LeftRight_BTN : MonoBehaviour
{

    /// <summary>
    /// True between Point_Down and Point_UP; while false, Update forces the slider back to its
    /// centre value.
    /// </summary>
    private bool BTN_PRESS;
    public Slider LFT_RGT;
    public int leftTurnCount = 0;
    public int rightTurnCount = 0;

    public RoundPathFollower pathtaker;
    /// <summary>
    /// Found by the train tag in Start, except in the scene named Level0, where it stays unset.
    /// </summary>
    private NewTrain train;
    // Use this for initialization
    void Start()
    {


        if (!Application.loadedLevelName.Equals(text.levelname[0]))
        {
            train = GameObject.FindGameObjectWithTag("train").GetComponent<NewTrain>();
        }

    }

    /// <summary>
    /// Path-name prefixes indexed by the turn counters; for example, the first right turn uses
    /// numberOfRightTurns[0] + "Right". A counter grows by one per applied turn, so it must stay
    /// below the array length.
    /// </summary>
    public string[] numberOfLeftTurns = new string[5];
    public string[] numberOfRightTurns = new string[5];


    // Update is called once per frame
    void Update()
    {
        if (!BTN_PRESS)
        {
            LFT_RGT.value = 5;
        }


        // 5 is the neutral position, so a value strictly between 4 and 6 triggers nothing.
        if (LFT_RGT.value >= 6)
        {


            // Each flag is cleared as soon as it is used, so holding the slider over many frames
            // applies the turn only once.
            if (GeneralFunctions.instance.isFirstRight)
            {
                GameManager.isFirstRightTurn = true;
                GameManager.isFirstLeftTurn = false;


                GeneralFunctions.instance.isFirstRight = false;


                // Stops RoundPathFollower's own turning before the train is put on the new path
                // and its point index is reset to 0.
                RoundPathFollower.instance.turn = false;
                train.RightToRight(numberOfRightTurns[rightTurnCount] + "Right");
                train.currentPoint = 0;
                rightTurnCount++;

            }
            else if (GeneralFunctions.instance.isSecondRight && GameManager.isFirstRightTurn)
            {
                
                // Later right turns require the previous one to be recorded in GameManager, so
                // they chain in order; they only set flags and do not move the train.
                GameManager.isSecondRightTurn = true;
                GeneralFunctions.instance.isSecondRight = false;
            }
            else if (GeneralFunctions.instance.isThirdRight && GameManager.isSecondRightTurn)
            {
                
                GameManager.isThridRightTurn = true;
               GeneralFunctions.instance.isThirdRight=false;
            }

            else if (GeneralFunctions.instance.isFourthRight && GameManager.isThridRightTurn)
            {
                GameManager.isFourthRightTurn = true;
                GeneralFunctions.instance.isFourthRight = false;
            }
      
        }


        if (LFT_RGT.value <= 4)
        {


            if (GeneralFunctions.instance.isFirstLeft)
            {
                GameManager.isFirstLeftTurn = true;
                GameManager.isFirstRightTurn = false;
                GeneralFunctions.instance.isFirstLeft = false;


                RoundPathFollower.instance.turn = false;


                train.LeftToLeft(numberOfLeftTurns[leftTurnCount] + "Left");
                train.currentPoint = 0;


                leftTurnCount++;

            }
            else if (GameManager.isFirstLeftTurn && GeneralFunctions.instance.isSecondLeft)
            {
                // The left side chains only up to the third turn, each step requiring the one
                // before it.
                GameManager.isSecondLeftTurn = true;
                GeneralFunctions.instance.isSecondLeft = false;
            }
            else if (GeneralFunctions.instance.isThirdLeft && GameManager.isSecondLeftTurn)
            {
               
                GameManager.isThirdLeftTurn = true;
               GeneralFunctions.instance.isThirdLeft=false;
            }

           
        }

    }


    /// <summary>
    /// Hook for the slider's pointer-down event; Point_UP is the matching pointer-up hook.
    /// </summary>
    public void Point_Down()
    {
        BTN_PRESS = true;
    }

    public void Point_UP()
    {
        BTN_PRESS = false;
    }
}

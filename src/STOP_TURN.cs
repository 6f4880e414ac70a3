/*
 * Locks the left and right turn buttons when the player's train reaches a turn point whose turn
 * was not enabled. Each trigger is identified by its own object name, which picks one of seven
 * flags on GeneralFunctions; a false flag disables both buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class STOP_TURN : MonoBehaviour
{
    

    /// <summary>
    /// Only a collider whose object is named exactly "Train" counts, and a trigger with any name
    /// outside the seven listed does nothing.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("Train"))
        {
            if (gameObject.name.Equals("FirstRight"))
            {
                if (GeneralFunctions.instance.isFirstRight == false)
                {
                    TURN_BTN_Disable();
                }
            }
            else if (gameObject.name.Equals("SecondRight"))
            {
                if (GeneralFunctions.instance.isSecondRight == false)
                {
                    TURN_BTN_Disable();
                }
            }
            else if (gameObject.name.Equals("ThirdRight"))
            {
                if (GeneralFunctions.instance.isThirdRight == false)
                {
                    TURN_BTN_Disable();
                }
            }
            else if (gameObject.name.Equals("FourthRight"))
            {
                if (GeneralFunctions.instance.isFourthRight == false)
                {
                    TURN_BTN_Disable();
                }
            }
            else if (gameObject.name.Equals("FirstLeft"))
            {
                if (GeneralFunctions.instance.isFirstLeft == false)
                {
                    TURN_BTN_Disable();
                }
                Debug.Log("Turn_Check_Left");
            }
            else if (gameObject.name.Equals("SecondLeft"))
            {
                if (GeneralFunctions.instance.isSecondLeft == false)
                {
                    TURN_BTN_Disable();
                }
            }
            else if (gameObject.name.Equals("ThirdLeft"))
            {
                if (GeneralFunctions.instance.isThirdLeft == false)
                {
                    TURN_BTN_Disable();
                }
            }
        }
    }

    /// <summary>
    /// Both buttons are looked up by name on every call. GameObject.Find sees only active objects,
    /// so a hidden button is skipped; each button found is made non-interactive and stops being a
    /// raycast target, so taps pass through it. Nothing in this class turns them back on.
    /// </summary>
    private void TURN_BTN_Disable()
    {
        GameObject LBTN = GameObject.Find("LBtn");
        if (LBTN)
        {
            LBTN.GetComponent<Button>().interactable = false;
            LBTN.GetComponent<Image>().raycastTarget = false;
        }

        GameObject RBTN = GameObject.Find("RBtn");
        if (RBTN)
        {
            RBTN.GetComponent<Button>().interactable = false;
            RBTN.GetComponent<Image>().raycastTarget = false;
        }
    }

    private void OnTriggerStay(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }
}

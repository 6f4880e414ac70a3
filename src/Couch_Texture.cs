/*
 * Swaps one material slot on this object's renderer for a train-specific material chosen from the
 * saved TRAIN_TYPE, with the Extra_Couch flag inverting the choice.
 */
using UnityEngine;

public class Couch_Texture : MonoBehaviour
{
    public Material[] mats;

    public Material[] NEW_Matirial;
    public bool Extra_Couch;
    public int Matirial_POS =1;
    void Start()
    {
        int SelectedTrain = PlayerPrefs.GetInt("SELECTED_TRAIN");
        SelectedTrain = PlayerPrefs.GetInt("TRAIN_TYPE");
        if(SelectedTrain==0)
        {
            SelectedTrain = 1;
        }

        // With TRAIN_TYPE 1, a normal couch uses NEW_Matirial[0] and an extra couch
        // NEW_Matirial[1]. Any other value, including a missing key read as 0, gives the reverse.
        if(Extra_Couch==true)
        {
            if(PlayerPrefs.GetInt("TRAIN_TYPE")==1)
            {
                SelectedTrain = 2;
            }
            else
            {
                SelectedTrain = 1;
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
            {
                SelectedTrain = 1;
            }
            else
            {
                SelectedTrain = 2;
            }
        }


       
        // The materials getter returns an array copy, so the edited array must be assigned back
        // for the swap to show.
        mats = GetComponent<Renderer>().materials;
       mats[Matirial_POS] = NEW_Matirial[SelectedTrain - 1];
        GetComponent<Renderer>().materials = mats;
    }
	
    
    void Update()
    {
        
    }
}

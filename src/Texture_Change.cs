/*
 * Swaps one material slot on this renderer at start: it copies the material array, puts the
 * selected train's NEW_Matirial[Value - 1] at Matirial_POS, and assigns the array back.
 */
using UnityEngine;

public class Texture_Change : MonoBehaviour {



	public Material[] mats;
	public Material[] NEW_Matirial;
	public bool Extra_Engine;
	public int Matirial_POS = 1;




	// Use this for initialization
	void Start () {

		int Value = PlayerPrefs.GetInt ("SELECTED_TRAIN");
        if(PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
        {
            Value = PlayerPrefs.GetInt("SELECTED_TRAIN");
        }
        else
        {
            Value = PlayerPrefs.GetInt("SELECTED_TRAIN") - 3;
        }
        
		if(Value < 1){Value = 1;}
		if(Extra_Engine){int rand = Random.Range(1,4); Value = rand;}


        
		mats = GetComponent<Renderer>().materials;
        // Matirial_POS must be a valid slot index for this renderer.
        mats[Matirial_POS] = NEW_Matirial[Value - 1];


        
        

        // The array must be assigned back, because Renderer.materials returns a copy.
        GetComponent<Renderer>().materials = mats;


	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

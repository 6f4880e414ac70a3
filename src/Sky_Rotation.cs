/*
 * Sets the skybox _Rotation to twice the elapsed time each frame and asks the shared sound object
 * for rain when the scene starts.
 */
using UnityEngine;

public class Sky_Rotation : MonoBehaviour {
	

	void Start () {
		
		GameObject Sound = GameObject.Find("SOUND");
		if (Sound) { Sound.GetComponent<Sound_Manager>().Rain_Sound_Start(); }



	}

	// Update is called once per frame
	void Update () {
		RenderSettings.skybox.SetFloat("_Rotation", Time.time * 2f);
	}
		
}

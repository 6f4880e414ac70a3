/*
 * Fills two minimap sliders with the player's and the AI train's progress toward the station
 * picked by the saved text.cur_r value, a 1-based index into Station that defaults to 1. Start
 * records each train's starting distance. Update sets each slider to 1 minus the current distance
 * over the starting one.
 */
using UnityEngine;

public class Station_Distance_Count : MonoBehaviour {


	public Transform[] Station;
	public Transform Train;
	public Transform Aitrain;
	/// <summary>
	/// Static fields outlive the scene, so Start resets NextStation to 0.
	/// </summary>
	public static int NextStation = 0;
	public static int TotalStation;
	public UnityEngine.UI.Slider[] minimap = new UnityEngine.UI.Slider[2];


	private float distance1 , distance2 ;

	// Use this for initialization
	void Start () {
		NextStation = 0;
		TotalStation = Station.Length;
		distance1 = Vector3.Distance(Station[PlayerPrefs.GetInt(text.cur_r,1)-1].position, Train.position);
		distance2 = Vector3.Distance(Station[PlayerPrefs.GetInt(text.cur_r,1)-1].position, Aitrain.position);


	}
	
	// Update is called once per frame
	void Update () {

		if(minimap[0].value <(1-(Vector3.Distance(Station[PlayerPrefs.GetInt(text.cur_r,1)-1].position, Train.position)/distance1))){
			// A slider is only ever raised: starting 200 away and now 50 away gives 0.75, and
			// backing off never lowers it.
			minimap[0].value =1f-(Vector3.Distance(Station[PlayerPrefs.GetInt(text.cur_r,1)-1].position, Train.position)/distance1);
		}
		if(minimap[1].value <(1-(Vector3.Distance(Station[PlayerPrefs.GetInt(text.cur_r,1)-1].position, Aitrain.position)/distance2))){
			minimap[1].value =1f-(Vector3.Distance(Station[PlayerPrefs.GetInt(text.cur_r,1)-1].position, Aitrain.position)/distance2);
		}

	}
}

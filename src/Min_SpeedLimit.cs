using UnityEngine;

public class Min_SpeedLimit : MonoBehaviour {
    public int Min_Speed_Limit;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}	
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("Train"))
        {
            GameManager.speedLimit_Min = Min_Speed_Limit;
        }
    }
}

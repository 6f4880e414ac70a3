/*
 * Stores camera position transforms and an interior camera transform set in the Inspector; it runs
 * no logic.
 */
using UnityEngine;


public class Player_EngineType_Check : MonoBehaviour
{
   

    public Transform[] Cam_POS;

    public Transform Intiriar_CAMERA_Obj;
    // Use this for initialization
    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
}

/*
 * Shows the engine picture for the current level on this RawImage and reassigns it every frame to
 * follow GameManager.levelNo. The array needs an entry for every level number.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Train_Img : MonoBehaviour
{

  public Texture[] Train_Engine_IMG;
  
    // Use this for initialization
    void Start()
    {
        GetComponent<RawImage>().texture = Train_Engine_IMG[GameManager.levelNo];
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<RawImage>().texture = Train_Engine_IMG[GameManager.levelNo];
    }
}

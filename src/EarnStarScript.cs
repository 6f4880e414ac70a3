/*
 * Whenever the object is enabled, sets each level image to totalStar[n], where n is that level's
 * saved star count from GameManager, so totalStar needs an entry for every count including 0. It
 * then logs the sum.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EarnStarScript : MonoBehaviour
{
    public Sprite[] totalStar;
    public Image[] starLevel;

    void OnEnable()
    {
        starCalculate();

        int  totalstar = 0;
        for (int i = 0; i < starLevel.Length; i++)
        {
            totalstar += GameManager.getStarCalculate(i);
        }
        Debug.Log("Total Star :" + totalstar);
    }

    public void starCalculate()
    {
        for (int i = 0; i < starLevel.Length; i++)
        {
            starLevel[i].sprite = totalStar[GameManager.getStarCalculate(i)];
        }
    }

}

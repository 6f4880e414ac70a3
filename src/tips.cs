/*
 * Shows one randomly chosen entry of tipsText in the text label when the object starts.
 */
using UnityEngine;
using TMPro;
public class tips : MonoBehaviour
{
    public TextMeshProUGUI text;
    public string[] tipsText;

    // Start is called before the first frame update
    void Start()
    {
        text.text = tipsText[Random.Range(0, tipsText.Length)];
    }

    // Update is called once per frame
    void Update()
    {

    }
}

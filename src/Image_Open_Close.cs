/*
 * Fades a RawImage or Text alpha back and forth over one second with PingPong, and can also blink
 * the RawImage on and off every half second through a coroutine that restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Image_Open_Close : MonoBehaviour
{
	public bool TXT;
	public bool RAW_IMG_ON_OFF;
	public bool RAW_IMG = true;

	private void Start()
	{
		if (RAW_IMG_ON_OFF)
		{
			StartCoroutine("waitForBlink");
		}
	}

	/// <summary>
	/// Unity stops coroutines when the object is deactivated, so the blink is restarted here.
	/// </summary>
	private void OnEnable()
	{
		if (RAW_IMG_ON_OFF)
		{
			StartCoroutine("waitForBlink");
		}
	}

	private void Update()
	{
		float t = Mathf.PingPong(Time.time * 1f, 1f);
		if (RAW_IMG)
		{
			GetComponent<RawImage>().color = new Color(255f, 255f, 255f, t);
		}
		else if (TXT)
		{
			GetComponent<Text>().color = new Color(180f / 255f, 1f, 0f, t);
		}
	}

	private IEnumerator waitForBlink()
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<RawImage>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		GetComponent<RawImage>().enabled = true;
		StartCoroutine("waitForBlink");
	}
}

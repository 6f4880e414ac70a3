/*
 * Runs a train selection and upgrade screen whose state lives entirely in PlayerPrefs: per-train
 * stat values, maximums, upgrade slot counts, owned flags, the selected train and the shared
 * TOTAL_XP balance. Start seeds defaults once, and then Update re-reads the prefs for the train in
 * the static TRAIN_INDEX every frame to redraw bars, prices, button states and the lock overlay.
 * Button handlers move TRAIN_INDEX inside its group (1–3 or 4–6, chosen by TRAIN_TYPE) and spend
 * XP on trains, stat upgrades or level entry. They leave the redraw to the next Update, and the
 * upgrade handlers use the prices that Update last computed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Engine_UPGRADE : MonoBehaviour
{
	public Image[] Fill_Bar;
	public Image[] UPG_BT_Fill_Bar;
	public Text[] BUY_TXT_Value;
	public Text XP_TXT;
	public Text XP_TXT2;
	public Text Train_Buy_TXT;
	public GameObject Video_IMG;
	public GameObject Video_IMG2;
	public Button FreeXP_BT;
	public Button FreeXP_BT2;
	public Button E_Next_BT;
	public Button E_Prev_BT;
	public Button[] Upgrade_BT;
	public Button Next_BT;
	public GameObject Next_BT_Arrow;
	public GameObject Train_Lock_Obj;
	public RawImage Train_Engine;
	public Texture[] Train_Engine_IMG;
	public Animation XP_Animation;
	public Animation XP_Animation2;
	public Animation HomeScreen_Animation;
	public Animation Setting_Ani;
	public Animation Info_Ani;
	public GameObject Setting_Canvas;
	public GameObject Info_Canvas;
	public GameObject Buy_Canvas;
	public GameObject LVL_Require_XP_Canvas;
	public Text Train_Buy_Require_TXT;
	private float Control_Val;
	private float Speed_Val;
	private float Brake_Val;
	private int Train_Buy_Price;
	public GameObject[] Selection_Title;
	/// <summary>
	/// Per-slot XP step in each stat's upgrade price; Start replaces these defaults with 250, 215
	/// and 287 before any Update reads them.
	/// </summary>
	private float Price_Control = 25f;
	private float Price_speed = 25f;
	private float Price_brake = 25f;
	/// <summary>
	/// Steps per stat: fill bars divide a slot count by this, and a stat counts as maxed once its
	/// slot reaches it.
	/// </summary>
	private float TOTAL_UPGRADE_SLOT = 6f;
	/// <summary>
	/// One-based train number from 1 to 6, saved to SELECTED_TRAIN, and used minus one to index
	/// Train_Engine_IMG.
	/// </summary>
	public static int TRAIN_INDEX = 1;

	private void Start()
	{
		// WaitForSeconds in the close coroutines uses scaled time, so a timeScale left at zero
		// would stall them.
		Time.timeScale = 1f;
		Price_Control = 250f;
		Price_speed = 215f;
		Price_brake = 287f;
		TOTAL_UPGRADE_SLOT = 6f;
		GameObject sound = GameObject.Find("SOUND");
		if (sound)
		{
			sound.GetComponent<Sound_Manager>().Game_PlaySound_Stop();
		}
		// GetInt yields 0 for a missing key, so this block runs only until the marker is set to
		// 100 at the end.
		if (PlayerPrefs.GetInt("FIRST_TIME_VALUES") == 0)
		{
			// Trains 4–6 repeat the numbers of trains 1–3; each stat has a current value, a MAX
			// and a SLOT count, while accuracy has only a slot.
			PlayerPrefs.SetInt("TRAIN_1_SPEED", 70);
			PlayerPrefs.SetInt("TRAIN_1_SPEED_MAX", 120);
			PlayerPrefs.SetFloat("TRAIN_1_SPEED_SLOT", 2f);
			PlayerPrefs.SetInt("TRAIN_1_BRAKE", 5);
			PlayerPrefs.SetInt("TRAIN_1_BRAKE_MAX", 15);
			PlayerPrefs.SetFloat("TRAIN_1_BRAKE_SLOT", 1f);
			PlayerPrefs.SetInt("TRAIN_1_CONTROL", 100);
			PlayerPrefs.SetInt("TRAIN_1_CONTROL_MAX", 150);
			PlayerPrefs.SetFloat("TRAIN_1_CONTROL_SLOT", 2f);
			PlayerPrefs.SetFloat("TRAIN_1_ACCURACY_SLOT", 1f);
			PlayerPrefs.SetInt("TRAIN_2_SPEED", 90);
			PlayerPrefs.SetInt("TRAIN_2_SPEED_MAX", 160);
			PlayerPrefs.SetFloat("TRAIN_2_SPEED_SLOT", 3f);
			PlayerPrefs.SetInt("TRAIN_2_BRAKE", 8);
			PlayerPrefs.SetInt("TRAIN_2_BRAKE_MAX", 17);
			PlayerPrefs.SetFloat("TRAIN_2_BRAKE_SLOT", 2f);
			PlayerPrefs.SetInt("TRAIN_2_CONTROL", 100);
			PlayerPrefs.SetInt("TRAIN_2_CONTROL_MAX", 150);
			PlayerPrefs.SetFloat("TRAIN_2_CONTROL_SLOT", 3f);
			PlayerPrefs.SetFloat("TRAIN_2_ACCURACY_SLOT", 4f);
			PlayerPrefs.SetInt("TRAIN_3_SPEED", 110);
			PlayerPrefs.SetInt("TRAIN_3_SPEED_MAX", 220);
			PlayerPrefs.SetFloat("TRAIN_3_SPEED_SLOT", 4f);
			PlayerPrefs.SetInt("TRAIN_3_BRAKE", 10);
			PlayerPrefs.SetInt("TRAIN_3_BRAKE_MAX", 20);
			PlayerPrefs.SetFloat("TRAIN_3_BRAKE_SLOT", 2f);
			PlayerPrefs.SetInt("TRAIN_3_CONTROL", 100);
			PlayerPrefs.SetInt("TRAIN_3_CONTROL_MAX", 150);
			PlayerPrefs.SetFloat("TRAIN_3_CONTROL_SLOT", 3f);
			PlayerPrefs.SetFloat("TRAIN_3_ACCURACY_SLOT", 5f);
			PlayerPrefs.SetInt("TRAIN_4_SPEED", 70);
			PlayerPrefs.SetInt("TRAIN_4_SPEED_MAX", 120);
			PlayerPrefs.SetFloat("TRAIN_4_SPEED_SLOT", 2f);
			PlayerPrefs.SetInt("TRAIN_4_BRAKE", 5);
			PlayerPrefs.SetInt("TRAIN_4_BRAKE_MAX", 15);
			PlayerPrefs.SetFloat("TRAIN_4_BRAKE_SLOT", 1f);
			PlayerPrefs.SetInt("TRAIN_4_CONTROL", 100);
			PlayerPrefs.SetInt("TRAIN_4_CONTROL_MAX", 150);
			PlayerPrefs.SetFloat("TRAIN_4_CONTROL_SLOT", 2f);
			PlayerPrefs.SetFloat("TRAIN_4_ACCURACY_SLOT", 1f);
			PlayerPrefs.SetInt("TRAIN_5_SPEED", 90);
			PlayerPrefs.SetInt("TRAIN_5_SPEED_MAX", 160);
			PlayerPrefs.SetFloat("TRAIN_5_SPEED_SLOT", 3f);
			PlayerPrefs.SetInt("TRAIN_5_BRAKE", 8);
			PlayerPrefs.SetInt("TRAIN_5_BRAKE_MAX", 17);
			PlayerPrefs.SetFloat("TRAIN_5_BRAKE_SLOT", 2f);
			PlayerPrefs.SetInt("TRAIN_5_CONTROL", 100);
			PlayerPrefs.SetInt("TRAIN_5_CONTROL_MAX", 150);
			PlayerPrefs.SetFloat("TRAIN_5_CONTROL_SLOT", 3f);
			PlayerPrefs.SetFloat("TRAIN_5_ACCURACY_SLOT", 4f);
			PlayerPrefs.SetInt("TRAIN_6_SPEED", 110);
			PlayerPrefs.SetInt("TRAIN_6_SPEED_MAX", 220);
			PlayerPrefs.SetFloat("TRAIN_6_SPEED_SLOT", 4f);
			PlayerPrefs.SetInt("TRAIN_6_BRAKE", 10);
			PlayerPrefs.SetInt("TRAIN_6_BRAKE_MAX", 20);
			PlayerPrefs.SetFloat("TRAIN_6_BRAKE_SLOT", 2f);
			PlayerPrefs.SetInt("TRAIN_6_CONTROL", 100);
			PlayerPrefs.SetInt("TRAIN_6_CONTROL_MAX", 150);
			PlayerPrefs.SetFloat("TRAIN_6_CONTROL_SLOT", 3f);
			PlayerPrefs.SetFloat("TRAIN_6_ACCURACY_SLOT", 5f);
			// Trains 1 and 4 start owned, matching the zero buy price Update assigns them.
			PlayerPrefs.SetInt("TRAIN_1_BUY", 1);
			PlayerPrefs.SetInt("TRAIN_2_BUY", 0);
			PlayerPrefs.SetInt("TRAIN_3_BUY", 0);
			PlayerPrefs.SetInt("TRAIN_4_BUY", 1);
			PlayerPrefs.SetInt("TRAIN_5_BUY", 0);
			PlayerPrefs.SetInt("TRAIN_6_BUY", 0);
			PlayerPrefs.SetInt("SELECTED_TRAIN", 1);
			PlayerPrefs.SetInt("UnlockedLevel", 0);
			PlayerPrefs.SetInt("UnlockedLevel_PAK", 0);
			PlayerPrefs.SetInt("TOTAL_XP", 1000);
			PlayerPrefs.SetInt("FIRST_TIME_VALUES", 100);
		}
		TRAIN_INDEX = PlayerPrefs.GetInt("SELECTED_TRAIN");
		HomeScreen_Animation.Play();
	}

	private void Update()
	{
		string speedSlot = "TRAIN_" + TRAIN_INDEX + "_SPEED_SLOT";
		string brakeSlot = "TRAIN_" + TRAIN_INDEX + "_BRAKE_SLOT";
		string controlSlot = "TRAIN_" + TRAIN_INDEX + "_CONTROL_SLOT";
		string accuracySlot = "TRAIN_" + TRAIN_INDEX + "_ACCURACY_SLOT";
		// Fill is slot over slots, e.g. speed slot 2 of 6 gives 0.333.
		Fill_Bar[0].fillAmount = PlayerPrefs.GetFloat(speedSlot) / TOTAL_UPGRADE_SLOT;
		Fill_Bar[1].fillAmount = PlayerPrefs.GetFloat(brakeSlot) / TOTAL_UPGRADE_SLOT;
		Fill_Bar[2].fillAmount = PlayerPrefs.GetFloat(controlSlot) / TOTAL_UPGRADE_SLOT;
		Fill_Bar[3].fillAmount = PlayerPrefs.GetFloat(accuracySlot) / TOTAL_UPGRADE_SLOT;
		// The button bars cover only speed, brake and control, with no accuracy bar.
		UPG_BT_Fill_Bar[0].fillAmount = PlayerPrefs.GetFloat(speedSlot) / TOTAL_UPGRADE_SLOT;
		UPG_BT_Fill_Bar[1].fillAmount = PlayerPrefs.GetFloat(brakeSlot) / TOTAL_UPGRADE_SLOT;
		UPG_BT_Fill_Bar[2].fillAmount = PlayerPrefs.GetFloat(controlSlot) / TOTAL_UPGRADE_SLOT;
		XP_TXT.text = string.Empty + PlayerPrefs.GetInt("TOTAL_XP");
		XP_TXT2.text = string.Empty + PlayerPrefs.GetInt("TOTAL_XP");
		// Price grows by one step per bought slot, e.g. train 1 speed at slot 2 costs 250 + 215 ×
		// 2 = 680 XP and brake at slot 1 costs 230 + 287 = 517.
		Speed_Val = 250f + Price_speed * PlayerPrefs.GetFloat(speedSlot);
		Brake_Val = 230f + Price_brake * PlayerPrefs.GetFloat(brakeSlot);
		Control_Val = 220f + Price_Control * PlayerPrefs.GetFloat(controlSlot);
		// A maxed stat shows no price.
		if (PlayerPrefs.GetFloat(speedSlot) >= TOTAL_UPGRADE_SLOT)
		{
			BUY_TXT_Value[0].text = string.Empty;
		}
		else
		{
			BUY_TXT_Value[0].text = string.Empty + Speed_Val + " XP";
		}
		if (PlayerPrefs.GetFloat(brakeSlot) >= TOTAL_UPGRADE_SLOT)
		{
			BUY_TXT_Value[1].text = string.Empty;
		}
		else
		{
			BUY_TXT_Value[1].text = string.Empty + Brake_Val + " XP";
		}
		if (PlayerPrefs.GetFloat(controlSlot) >= TOTAL_UPGRADE_SLOT)
		{
			BUY_TXT_Value[2].text = string.Empty;
		}
		else
		{
			BUY_TXT_Value[2].text = string.Empty + Control_Val + " XP";
		}
		if (PlayerPrefs.GetFloat(speedSlot) >= TOTAL_UPGRADE_SLOT)
		{
			Upgrade_BT[0].interactable = false;
		}
		else
		{
			Upgrade_BT[0].interactable = true;
		}
		if (PlayerPrefs.GetFloat(brakeSlot) >= TOTAL_UPGRADE_SLOT)
		{
			Upgrade_BT[1].interactable = false;
		}
		else
		{
			Upgrade_BT[1].interactable = true;
		}
		if (PlayerPrefs.GetFloat(controlSlot) >= TOTAL_UPGRADE_SLOT)
		{
			Upgrade_BT[2].interactable = false;
		}
		else
		{
			Upgrade_BT[2].interactable = true;
		}
		// The price depends on the position within a group, and an index outside 1–6 keeps the
		// previous price.
		if (TRAIN_INDEX == 1 || TRAIN_INDEX == 4)
		{
			Train_Buy_Price = 0;
		}
		else if (TRAIN_INDEX == 2 || TRAIN_INDEX == 5)
		{
			Train_Buy_Price = 1500;
		}
		else if (TRAIN_INDEX == 3 || TRAIN_INDEX == 6)
		{
			Train_Buy_Price = 2200;
		}
		Train_Buy_TXT.text = string.Empty + Train_Buy_Price + " XP";
		Train_Buy_Require_TXT.text = string.Empty + Train_Buy_Price + " XP";
		// Needs TRAIN_INDEX in 1..6 and at least six textures.
		Train_Engine.texture = Train_Engine_IMG[TRAIN_INDEX - 1];
		// Runs after the slot-based button flags, so for a train that is not owned its disabling
		// of the upgrade buttons wins each frame.
		Check_BUY_OR_NOT();
		// An unset key reads as 0, so the free XP buttons are enabled by default; only FreeXP_BT
		// is null-checked, and the other three references are assumed assigned whenever it is.
		if (PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME") <= 0f)
		{
			if (FreeXP_BT != null)
			{
				FreeXP_BT.interactable = true;
				FreeXP_BT2.interactable = true;
				Video_IMG.GetComponent<Scalling>().enabled = true;
				Video_IMG2.GetComponent<Scalling>().enabled = true;
				FreeXP_BT.GetComponent<Animation>().enabled = true;
				FreeXP_BT2.GetComponent<Animation>().enabled = true;
			}
		}
		else if (FreeXP_BT != null)
		{
			FreeXP_BT.interactable = false;
			FreeXP_BT2.interactable = false;
			Video_IMG.GetComponent<Scalling>().enabled = false;
			Video_IMG2.GetComponent<Scalling>().enabled = false;
			FreeXP_BT.GetComponent<Animation>().enabled = false;
			FreeXP_BT2.GetComponent<Animation>().enabled = false;
		}
	}

	/// <summary>
	/// Grants 500 XP without checking the timer itself and relies on the button being
	/// non-interactable while FREECOIN_ENABLE_TIME is positive.
	/// </summary>
	public void BT_FreeXP()
	{
		BT_Sound();
		PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + 500);
		GameObject sound = GameObject.Find("SOUND");
		if (sound)
		{
			sound.GetComponent<Counter>().FreeCoin_Disable();
		}
	}

	public void BT_Home_SC_Animation()
	{
		HomeScreen_Animation.Play();
	}

	public void BT_Setting_IN_Animation()
	{
		Setting_Ani.Play("ScaleIn_Ani");
	}

	public void BT_Setting_OUT_Animation()
	{
		Setting_Ani.Play("ScaleOut_Ani");
		StartCoroutine(Setting_Close());
	}

	/// <summary>
	/// The 0.4 s wait lets ScaleOut_Ani play before the canvas is hidden.
	/// </summary>
	private IEnumerator Setting_Close()
	{
		yield return new WaitForSeconds(0.4f);
		Setting_Canvas.SetActive(false);
	}

	public void BT_Info_IN_Animation()
	{
		Info_Ani.Play("ScaleIn_Ani");
	}

	public void BT_Info_OUT_Animation()
	{
		Info_Ani.Play("ScaleOut_Ani");
		StartCoroutine(Info_Close());
	}

	private IEnumerator Info_Close()
	{
		yield return new WaitForSeconds(0.4f);
		Info_Canvas.SetActive(false);
	}

	/// <summary>
	/// Jumps to train 1, the first of group 1, so Next is enabled and Prev disabled.
	/// </summary>
	public void BT_IndianTrain()
	{
		BT_Sound();
		PlayerPrefs.SetInt("TRAIN_TYPE", 1);
		TRAIN_INDEX = 1;
		PlayerPrefs.SetInt("SELECTED_TRAIN", TRAIN_INDEX);
		if (TRAIN_INDEX == 1 || TRAIN_INDEX == 4)
		{
			E_Next_BT.interactable = true;
			E_Prev_BT.interactable = false;
		}
		Selection_Title[0].SetActive(true);
		Selection_Title[1].SetActive(false);
	}

	/// <summary>
	/// Jumps to train 4, the first of group 2.
	/// </summary>
	public void BT_PakistaniTrain()
	{
		BT_Sound();
		PlayerPrefs.SetInt("TRAIN_TYPE", 2);
		TRAIN_INDEX = 4;
		PlayerPrefs.SetInt("SELECTED_TRAIN", TRAIN_INDEX);
		if (TRAIN_INDEX == 1 || TRAIN_INDEX == 4)
		{
			E_Next_BT.interactable = true;
			E_Prev_BT.interactable = false;
		}
		Selection_Title[0].SetActive(false);
		Selection_Title[1].SetActive(true);
	}

	/// <summary>
	/// Steps forward within the group: TRAIN_TYPE 1 caps at 3, and any other type caps at 6. For
	/// example, type 1 at index 2 moves to 3 and then disables Next.
	/// </summary>
	public void BT_NEXT()
	{
		BT_Sound();
		E_Next_BT.interactable = true;
		E_Prev_BT.interactable = true;
		if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
		{
			if (TRAIN_INDEX < 3)
			{
				TRAIN_INDEX++;
			}
		}
		else if (TRAIN_INDEX < 6)
		{
			TRAIN_INDEX++;
		}
		if (TRAIN_INDEX == 3 || TRAIN_INDEX == 6)
		{
			E_Next_BT.interactable = false;
			E_Prev_BT.interactable = true;
		}
		PlayerPrefs.SetInt("SELECTED_TRAIN", TRAIN_INDEX);
	}

	/// <summary>
	/// Mirror of BT_NEXT, with a floor of 1 for TRAIN_TYPE 1 and 4 otherwise; reaching the floor
	/// disables Prev.
	/// </summary>
	public void BT_PREV()
	{
		BT_Sound();
		E_Next_BT.interactable = true;
		E_Prev_BT.interactable = true;
		if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
		{
			if (TRAIN_INDEX > 1)
			{
				TRAIN_INDEX--;
			}
		}
		else if (TRAIN_INDEX > 4)
		{
			TRAIN_INDEX--;
		}
		if (TRAIN_INDEX == 1 || TRAIN_INDEX == 4)
		{
			E_Next_BT.interactable = true;
			E_Prev_BT.interactable = false;
		}
		PlayerPrefs.SetInt("SELECTED_TRAIN", TRAIN_INDEX);
	}

	/// <summary>
	/// Only opens the confirmation canvas. An already owned train also lands in the else branch and
	/// plays the not-enough feedback.
	/// </summary>
	public void BT_Train_Buy()
	{
		BT_Sound();
		string key = "TRAIN_" + TRAIN_INDEX + "_BUY";
		if (PlayerPrefs.GetInt(key) == 0 && PlayerPrefs.GetInt("TOTAL_XP") >= Train_Buy_Price)
		{
			Buy_Canvas.SetActive(true);
		}
		else
		{
			XP_NOT_Enough();
		}
	}

	/// <summary>
	/// Re-checks both conditions because XP can change while the canvas is open, then deducts the
	/// price and marks the train owned; from then on Check_BUY_OR_NOT keeps the lock hidden.
	/// </summary>
	public void BT_Train_Buy_Claim()
	{
		string key = "TRAIN_" + TRAIN_INDEX + "_BUY";
		if (PlayerPrefs.GetInt(key) == 0 && PlayerPrefs.GetInt("TOTAL_XP") >= Train_Buy_Price)
		{
			PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") - Train_Buy_Price);
			PlayerPrefs.SetInt(key, 1);
			Next_BT.interactable = true;
			Train_Lock_Obj.SetActive(false);
			BT_BuySound();
			Buy_Canvas.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the lock and disables Next and the upgrades for a train that is not owned; for an
	/// owned train it enables each upgrade whose slot is below the cap.
	/// </summary>
	private void Check_BUY_OR_NOT()
	{
		string key = "TRAIN_" + TRAIN_INDEX + "_BUY";
		if (PlayerPrefs.GetInt(key) == 1)
		{
			Train_Lock_Obj.SetActive(false);
			Next_BT.interactable = true;
			Upgrade_BT[0].interactable = PlayerPrefs.GetFloat("TRAIN_" + TRAIN_INDEX + "_SPEED_SLOT") < TOTAL_UPGRADE_SLOT;
			Upgrade_BT[1].interactable = PlayerPrefs.GetFloat("TRAIN_" + TRAIN_INDEX + "_BRAKE_SLOT") < TOTAL_UPGRADE_SLOT;
			Upgrade_BT[2].interactable = PlayerPrefs.GetFloat("TRAIN_" + TRAIN_INDEX + "_CONTROL_SLOT") < TOTAL_UPGRADE_SLOT;
			Next_BT_Arrow.GetComponent<MoveObject>().enabled = true;
		}
		else
		{
			Train_Lock_Obj.SetActive(true);
			Next_BT.interactable = false;
			Upgrade_BT[0].interactable = false;
			Upgrade_BT[1].interactable = false;
			Upgrade_BT[2].interactable = false;
			Next_BT_Arrow.GetComponent<MoveObject>().enabled = false;
		}
	}

	/// <summary>
	/// Each upgrade closes an equal share of the remaining gap, using integer division. For train 1
	/// speed 70 with max 120 at slot 2: 70+50/4=82, 82+38/3=94, 94+26/2=107, 107+13/1=120. The last
	/// step always lands on the max, and the slot check keeps the divisor at least 1.
	/// </summary>
	public void BT_Upgrade_Speed()
	{
		BT_Sound();
		string key = "TRAIN_" + TRAIN_INDEX + "_SPEED";
		string maxKey = "TRAIN_" + TRAIN_INDEX + "_SPEED_MAX";
		string slotKey = "TRAIN_" + TRAIN_INDEX + "_SPEED_SLOT";
		if (PlayerPrefs.GetInt("TOTAL_XP") >= Speed_Val && PlayerPrefs.GetFloat(slotKey) < TOTAL_UPGRADE_SLOT)
		{
			// Speed_Val is whole for whole slot counts, so the cast loses nothing.
			PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") - (int)Speed_Val);
			PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + (PlayerPrefs.GetInt(maxKey) - PlayerPrefs.GetInt(key)) / (int)(TOTAL_UPGRADE_SLOT - PlayerPrefs.GetFloat(slotKey)));
			PlayerPrefs.SetFloat(slotKey, PlayerPrefs.GetFloat(slotKey) + 1f);
			Debug.Log("Speed...TRAIN.." + TRAIN_INDEX + "..." + PlayerPrefs.GetInt(key));
			BT_BuySound();
		}
		else if (PlayerPrefs.GetFloat(slotKey) < TOTAL_UPGRADE_SLOT)
		{
			XP_NOT_Enough();
		}
	}

	/// <summary>
	/// Same gap-closing scheme as speed, applied to brake with Brake_Val as the price.
	/// </summary>
	public void BT_Upgrade_Brake()
	{
		BT_Sound();
		string key = "TRAIN_" + TRAIN_INDEX + "_BRAKE";
		string maxKey = "TRAIN_" + TRAIN_INDEX + "_BRAKE_MAX";
		string slotKey = "TRAIN_" + TRAIN_INDEX + "_BRAKE_SLOT";
		if (PlayerPrefs.GetInt("TOTAL_XP") >= Brake_Val && PlayerPrefs.GetFloat(slotKey) < TOTAL_UPGRADE_SLOT)
		{
			PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") - (int)Brake_Val);
			PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + (PlayerPrefs.GetInt(maxKey) - PlayerPrefs.GetInt(key)) / (int)(TOTAL_UPGRADE_SLOT - PlayerPrefs.GetFloat(slotKey)));
			PlayerPrefs.SetFloat(slotKey, PlayerPrefs.GetFloat(slotKey) + 1f);
			Debug.Log("Break...TRAIN.." + TRAIN_INDEX + "..." + PlayerPrefs.GetInt(key));
			BT_BuySound();
		}
		else if (PlayerPrefs.GetFloat(slotKey) < TOTAL_UPGRADE_SLOT)
		{
			XP_NOT_Enough();
		}
	}

	/// <summary>
	/// Same scheme again for control, priced by Control_Val.
	/// </summary>
	public void BT_Upgrade_Control()
	{
		BT_Sound();
		string key = "TRAIN_" + TRAIN_INDEX + "_CONTROL";
		string maxKey = "TRAIN_" + TRAIN_INDEX + "_CONTROL_MAX";
		string slotKey = "TRAIN_" + TRAIN_INDEX + "_CONTROL_SLOT";
		if (PlayerPrefs.GetInt("TOTAL_XP") >= Control_Val && PlayerPrefs.GetFloat(slotKey) < TOTAL_UPGRADE_SLOT)
		{
			PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") - (int)Control_Val);
			PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + (PlayerPrefs.GetInt(maxKey) - PlayerPrefs.GetInt(key)) / (int)(TOTAL_UPGRADE_SLOT - PlayerPrefs.GetFloat(slotKey)));
			PlayerPrefs.SetFloat(slotKey, PlayerPrefs.GetFloat(slotKey) + 1f);
			Debug.Log("Control....TRAIN.." + TRAIN_INDEX + "..." + PlayerPrefs.GetInt(key));
			BT_BuySound();
		}
		else if (PlayerPrefs.GetFloat(slotKey) < TOTAL_UPGRADE_SLOT)
		{
			XP_NOT_Enough();
		}
	}

	/// <summary>
	/// Entry to GameManager.levelNo costs 100 XP once per group, tracked by a separate LEVEL_ or
	/// LEVEL_PAK_ flag. Unpaid with enough XP opens the confirmation, unpaid without it shows the
	/// warning, and paid loads the Loading scene.
	/// </summary>
	public void BT_LVL_Require_XP()
	{
		string key;
		if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
		{
			key = "LEVEL_" + GameManager.levelNo + "_FREE_ENTRY";
		}
		else
		{
			key = "LEVEL_PAK_" + GameManager.levelNo + "_FREE_ENTRY";
		}
		if (PlayerPrefs.GetInt(key) == 0)
		{
			if (PlayerPrefs.GetInt("TOTAL_XP") >= 100)
			{
				LVL_Require_XP_Canvas.SetActive(true);
				return;
			}
			XP_NOT_Enough();
			GameObject sound = GameObject.Find("SOUND");
			if (sound)
			{
				sound.GetComponent<Sound_Manager>().Not_Enough_Can.SetActive(true);
			}
		}
		else
		{
			Application.LoadLevel("Loading");
		}
	}

	/// <summary>
	/// Deducts 100 XP and sets the same flag BT_LVL_Require_XP checks, but loads no scene itself.
	/// </summary>
	public void BT_LVL_Require_XP_Claim()
	{
		if (PlayerPrefs.GetInt("TOTAL_XP") >= 100)
		{
			PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") - 100);
			string key;
			if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
			{
				key = "LEVEL_" + GameManager.levelNo + "_FREE_ENTRY";
			}
			else
			{
				key = "LEVEL_PAK_" + GameManager.levelNo + "_FREE_ENTRY";
			}
			PlayerPrefs.SetInt(key, 1);
		}
	}

	public void Reset_Upgrade()
	{
	}

	/// <summary>
	/// Each sound helper does nothing when no SOUND object exists.
	/// </summary>
	private void BT_Sound()
	{
		GameObject sound = GameObject.Find("SOUND");
		if (sound)
		{
			sound.GetComponent<Sound_Manager>().BT_CLICK_Sound();
		}
	}

	private void BT_BuySound()
	{
		GameObject sound = GameObject.Find("SOUND");
		if (sound)
		{
			sound.GetComponent<Sound_Manager>().BT_BUY_CLICK_Sound();
		}
	}

	/// <summary>
	/// Plays both XP warning animations even when the sound object is absent.
	/// </summary>
	private void XP_NOT_Enough()
	{
		XP_Animation.Play();
		XP_Animation2.Play();
		GameObject sound = GameObject.Find("SOUND");
		if (sound)
		{
			sound.GetComponent<Sound_Manager>().BT_XP_NOT_Sound();
		}
	}

	private void BT_Alert_Sound()
	{
	}
}

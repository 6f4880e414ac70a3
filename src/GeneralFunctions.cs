/*
 * Drives a game scene's buttons, the back/Escape key, pause and resume, camera switching, turn
 * signals, braking, level selection and level-end flow. Most state lives outside the class:
 * GameManager statics hold speed, turn flags and route data, and PlayerPrefs keys from text hold
 * the tournament, match, round and win counts. Start consumes one-shot PlayerPrefs flags that the
 * previous scene set just before it loaded, then fills route details for GameManager.levelNo.
 * Every scene change goes through loadingSceneLoaded, which resets time scale and speed and then
 * loads the "Loading" scene on a later frame. Level-end methods score the run, may unlock the next
 * level, and show an interstitial after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;


using TMPro;
using UnityEngine.UI;
using System;

public class GeneralFunctions : MonoBehaviour 
{

    /// <summary>
    /// Set in Start, so it points at the most recently started copy; other scripts reach this
    /// component through it.
    /// </summary>
    public static GeneralFunctions instance;

    /// <summary>
    /// Update reads whether this is active to decide whether Escape pauses or resumes.
    /// </summary>
    public GameObject pause_panel;
	public GameObject tournament_panel;
	/// <summary>
	/// Indices used here: 0 and 1 are swapped after an upgrade click, 2 is game over, 3 is level or
	/// round complete, 4 is pause and 5 is the exit confirmation.
	/// </summary>
	public GameObject[] popupBG;
	
    /// <summary>
    /// lockLevel, unlockLevel and starLevel are parallel arrays indexed by level number;
    /// setLockUnlockButtons reveals a prefix of them.
    /// </summary>
    public GameObject[] lockLevel;
    public GameObject[] unlockLevel;
    public GameObject[] starLevel;

    /// <summary>
    /// Exactly one of these is enabled after any camera change; cameraCounter remembers which one,
    /// and index 2 is forced while in a tunnel.
    /// </summary>
    public Camera[] variousTrainCamera;

    public Text[] detailsTxt;

    /// <summary>
    /// Sound on uses [0] and off uses [1]; music on uses [2] and off uses [3].
    /// </summary>
    [Header("Sound&Music OnOff")]
    public Sprite[] changeSoundButtons;

    [Header("Sound&Music OnOff")]
    public Sprite[] levelCompleteStar;

    [Header("Sound&Music OnOff")]
    public Sprite[] loadingSprite;

    [Header("Sound&Music OnOff")]
    public Sprite[] lightOnOff;

    public AudioSource hornSound;
    public AudioSource travelSound;
    public AudioSource breakSound;

    public AudioClip buttonClip;

    public GameObject soundButton, musicButton;

    public GameObject fogLight;

    public Image levelStarImg;
    public Image loadingImg;
    public Image lightImg;

    public bool pausedflag;
    /// <summary>
    /// The "SOUND" object cached in Start; pause and resume reach its Sound_Manager only if it was
    /// found.
    /// </summary>
    GameObject go;

    /// <summary>
    /// Each flag lets one press of RBtn or LBtn raise the matching GameManager turn flag, and that
    /// press clears it. Start clears all of them. Every turn after the first also needs the
    /// previous GameManager turn flag, so turns must be taken in order.
    /// </summary>
    public bool isFirstRight, isSecondRight, isFirstLeft, isSecondLeft, isThirdLeft, isThirdRight, isFourthRight;

    /// <summary>
    /// True between BreakClicked and BreakRelease, while the brake is held.
    /// </summary>
    public bool uiclicked;

    /// <summary>
    /// cameraCounter is the active camera index, which is restored on tunnel exit; loadIndex is the
    /// next loading frame.
    /// </summary>
    int cameraCounter, loadIndex;

    /// <summary>
    /// isBackBtnPressed stays true while the exit popup is open, so Update doesn't open it again
    /// until gameExit clears it.
    /// </summary>
    bool isBackBtnPressed, isLightOn;

    NewTrain train;

	
	static Dictionary<string,int > gh;
	
	
    void Start() 
	{
	
		go = GameObject.Find("SOUND");
		
		train = FindObjectOfType<NewTrain>();
  
		
		// Logs the saved win count and progress; missing keys read as 0 for wins and 1 for the
		// other values.
		Debug.Log("=-------------------------------"+PlayerPrefs.GetInt(text.player_wining_for_match,0));
		
		Debug.Log(PlayerPrefs.GetInt(text.com_t,1)+"  "+PlayerPrefs.GetInt(text.com_m,1)+"  "+PlayerPrefs.GetInt(text.com_r,1));
		
		
		Debug.Log(PlayerPrefs.GetInt(text.cur_t,1)+"  "+PlayerPrefs.GetInt(text.cur_m,1)+"  "+PlayerPrefs.GetInt(text.cur_r,1));

        instance = this;
        isBackBtnPressed = false;
        isLightOn = true;

        if (lightImg)
        {
            lightImg.sprite = lightOnOff[0];
        }

        isFirstRight = false;
        isSecondRight = false;
        isFirstLeft = false;
        isSecondLeft = false;
        isThirdLeft = false;
        isThirdRight = false;
        isFourthRight = false;

        // Keeps the device screen awake for the whole session.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        onOffMusicSound();

        // NEXT_LVL_CLICK is set by nextBtn and Upgrade_SCR_CLICK by upgradeBtn just before a scene
        // change; each is reset here so it acts once. If both are set, only the first is consumed
        // on this start.
        if (PlayerPrefs.GetInt("NEXT_LVL_CLICK") == 1)
        {
            PlayerPrefs.SetInt("NEXT_LVL_CLICK", 0);
        }
        else if (PlayerPrefs.GetInt("Upgrade_SCR_CLICK") == 1)
        {
            PlayerPrefs.SetInt("Upgrade_SCR_CLICK", 0);
            // After an upgrade click the home scene opens on the second popup instead of the
            // first.
            popupBG[0].SetActive(false);
            popupBG[1].SetActive(true);
        }

        GameObject obj = GameObject.Find("SOUND");
        if (obj)
        {
            // Stops the loading-screen sound on the persistent sound object once this scene
            // starts.
            obj.GetComponent<Sound_Manager>().Loading_SC_Sound_Stop();
        }

        AudioListener.volume = 1;

       

        // Ensures GameManager route data matches levelNo as soon as the scene opens.
        nextLeveldetails();
    }
	
	/// <summary>
	/// Acts only at match 1, round 1; missing keys default to 1. Tournament n writes 3 to the keys
	/// levelname[3(n-1)] to levelname[3(n-1)+2], each suffixed 1 to 5. For example, tournament 2
	/// writes levelname[3]+"1" through levelname[5]+"5", which is 15 keys. Values other than 1 to 3
	/// change nothing.
	/// </summary>
	public void resetTournament(int tournament)
	{
		int m= PlayerPrefs.GetInt(text.cur_m,1);
		int r= PlayerPrefs.GetInt(text.cur_r,1);
		
		if(m == 1 && r == 1)
		{
			switch(tournament)
			{
				case 1:
					for(int i=0;i<5;i++)
					{
						int j=i+1;
						PlayerPrefs.SetInt(text.levelname[0] + j, 3);
						PlayerPrefs.SetInt(text.levelname[1] + j, 3);
						PlayerPrefs.SetInt(text.levelname[2] + j, 3);
					}
					break;
				case 2:
					for(int i=0;i<5;i++)
					{
						int j=i+1;
						PlayerPrefs.SetInt(text.levelname[3] + j, 3);
						PlayerPrefs.SetInt(text.levelname[4] + j, 3);
						PlayerPrefs.SetInt(text.levelname[5] + j, 3);
					}
					break;
				case 3:
					for(int i=0;i<5;i++)
					{
						int j=i+1;
						PlayerPrefs.SetInt(text.levelname[6] + j, 3);
						PlayerPrefs.SetInt(text.levelname[7] + j, 3);
						PlayerPrefs.SetInt(text.levelname[8] + j, 3);
					}
					break;}
		}
	}
	
	public void Hide_BannerADS()
	{
		StartCoroutine (Hide_Banner_Delay ());
	}
	IEnumerator Hide_Banner_Delay()
	{
		yield return new WaitForSeconds (0.1f);
	}
	
	/// <summary>
	/// Reverses the playBtn mapping: tournament 1, 2 and 3 give offsets -1, 2 and 5, and an unknown
	/// tournament gives 0. levelNo is the offset plus the match number, so tournament 2, match 3
	/// gives levelNo 5.
	/// </summary>
	public void Continue()
	{
		
		int t=0;
		
		if(PlayerPrefs.GetInt(text.cur_t,1) == 1)
			t=-1;
		
		else if(PlayerPrefs.GetInt(text.cur_t,1) == 2)
			t=2;
		
		else if(PlayerPrefs.GetInt(text.cur_t,1) == 3)
			t=5;
	
		Debug.Log("-------------->>>>>>>>  "+t+PlayerPrefs.GetInt(text.cur_m,1));
		
		 GameManager.levelNo=t+ PlayerPrefs.GetInt(text.cur_m,1);

        loadingSceneLoaded();
	}	

    /// <summary>
    /// Three separate Escape checks run each frame. Key-down plays the click, the middle block
    /// handles pausing or the exit popup, and the last block toggles pause.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            buttonSoundOnOff();
        }
		
		// In gameplay scenes, once the countdown shows "GO" and no exit popup is open, releasing
		// Escape pauses. The scene-name checks run first, so GamePlayManager is never touched in
		// the loading, home or train scenes.
		if (!(Application.loadedLevelName.Equals("LoadingScene") || Application.loadedLevelName.Equals("HomeScene")||Application.loadedLevelName.Equals("TrainScene")) && !isBackBtnPressed && Input.GetKeyUp(KeyCode.Escape) && (GamePlayManager.instance.countdown.text == "GO"))
        {
            buttonClicked("pause");
            buttonSoundOnOff();
        }
        else if (!(Application.loadedLevelName.Equals("LoadingScene") || isBackBtnPressed || Application.loadedLevelName.Equals("HomeScene")))
        {
            if (Input.GetKeyUp(KeyCode.Home) || Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Menu))
            {
                buttonSoundOnOff();
                isBackBtnPressed = true;
                popupBG[5].SetActive(true); 
            }
        }
		
		// Outside the home scene, Escape toggles pause, but pausing is refused while any
		// "turn"-tagged object is active.
		if (Input.GetKeyUp (KeyCode.Escape) && Application.loadedLevelName != "HomeScene")
		{
			bool isFlag = false;
			
			if (!pause_panel.activeInHierarchy && (GamePlayManager.instance.countdown.text == "GO"))
			{
				// FindGameObjectsWithTag returns an empty array when nothing matches, so the loop
				// simply leaves isFlag false.
				GameObject[] info = GameObject.FindGameObjectsWithTag("turn");
				
				if(info != null)
				{
					foreach(GameObject go in info)
					{
						if(go.activeInHierarchy == true)
						{
							isFlag = true;
						}
					}
				}
				
				if(!isFlag)
				{
					buttonSoundOnOff();
					buttonClicked("pauseBtn");
				}
			}
			else if(pause_panel.activeInHierarchy)
			{
				buttonClicked("resumeBtn");
				buttonSoundOnOff();
			}
		}
    }
	

    /// <summary>
    /// true quits the application and false closes the exit popup. Either way the back key can open
    /// the popup again.
    /// </summary>
    public void gameExit(bool isFlag)
    {
        buttonSoundOnOff();
        if (isFlag)
        {
            Application.Quit();
        }
        else if (!isFlag)
        {
            popupBG[5].SetActive(false);
        }
        isBackBtnPressed = false;
    }

    /// <summary>
    /// Locks every level and hides every star, then unlocks the first getLevelUnlocked() entries,
    /// capped at 9. With 4 unlocked, indices 0 to 3 open. The arrays must hold as many entries as
    /// the loop reaches.
    /// </summary>
    void setLockUnlockButtons()
    {
        foreach (GameObject g in lockLevel)
        {
            g.SetActive(true);
        }

        foreach (GameObject g in starLevel)
        {
            g.SetActive(false);
        }

		for (int i = 0; i < GameManager.getLevelUnlocked () && i < 9; i++)
        {
            lockLevel[i].SetActive(false);
            unlockLevel[i].SetActive(true);
            starLevel[i].SetActive(true);
        }

        detailsOfLevels();
    }

    /// <summary>
    /// Requests the scene named "level" plus levelNo (for example "level3"), then runs the retryBtn
    /// path, which starts the loading-scene coroutine.
    /// </summary>
    public void nextRound()
    {
        Application.LoadLevel("level" + GameManager.levelNo);
        buttonClicked("retryBtn");

        buttonSoundOnOff();
    }

    public void home()
    {
        buttonClicked("homeBtn");
        buttonSoundOnOff();


        ShowAds();
    }

    /// <summary>
    /// Handles button actions by name. Each call plays the click first, some cases play it again,
    /// and unknown names do nothing else.
    /// </summary>
    public void buttonClicked(string name)
    {
        buttonSoundOnOff();

        switch (name)
        {
			 case "homeBtn":
                Time.timeScale = 1;
                Application.LoadLevel("HomeScene");
				ShowAds();
				break;
			
            case "hornBtn":

                if (GameManager.isSoundOnOff() && hornSound)
                {
                    hornSound.Play();
                }

                break;
            //------------------------
            case "playBtn":

                buttonSoundOnOff();
                // The PlayerPrefs writes below still land before the scene change, because
                // loadingSceneLoaded only starts a coroutine that loads on a later frame.
                loadingSceneLoaded();
				
				// A new match starts with zero wins.
				PlayerPrefs.SetInt(text.player_wining_for_match, 0);
	
				// levelNo 0 to 8 sets tournament levelNo/3+1, match levelNo%3+1 and round 1; for
				// example, levelNo 5 gives tournament 2, match 3. Any other levelNo leaves saved
				// progress unchanged.
				if(GameManager.levelNo==0)
				{
					PlayerPrefs.SetInt(text.cur_t, 1);
					PlayerPrefs.SetInt(text.cur_m, 1);
					PlayerPrefs.SetInt(text.cur_r, 1);
				}
				else if(GameManager.levelNo==1)
				{
					PlayerPrefs.SetInt(text.cur_t, 1);
					PlayerPrefs.SetInt(text.cur_m, 2);
					PlayerPrefs.SetInt(text.cur_r, 1);					
				}
				else if(GameManager.levelNo==2)
				{
					PlayerPrefs.SetInt(text.cur_t, 1);
					PlayerPrefs.SetInt(text.cur_m, 3);
					PlayerPrefs.SetInt(text.cur_r, 1);					
				}
				else if(GameManager.levelNo==3)
				{
					PlayerPrefs.SetInt(text.cur_t, 2);
					PlayerPrefs.SetInt(text.cur_m, 1);
					PlayerPrefs.SetInt(text.cur_r, 1);					
				}
				else if(GameManager.levelNo==4)
				{
					PlayerPrefs.SetInt(text.cur_t, 2);
					PlayerPrefs.SetInt(text.cur_m, 2);
					PlayerPrefs.SetInt(text.cur_r, 1);					
				}
				else if(GameManager.levelNo==5)
				{
					PlayerPrefs.SetInt(text.cur_t, 2);
					PlayerPrefs.SetInt(text.cur_m, 3);
					PlayerPrefs.SetInt(text.cur_r, 1);					
				}
				else if(GameManager.levelNo==6)
				{
					PlayerPrefs.SetInt(text.cur_t, 3);
					PlayerPrefs.SetInt(text.cur_m, 1);
					PlayerPrefs.SetInt(text.cur_r, 1);						
				}
				else if(GameManager.levelNo==7)
				{
					PlayerPrefs.SetInt(text.cur_t, 3);
					PlayerPrefs.SetInt(text.cur_m, 2);
					PlayerPrefs.SetInt(text.cur_r, 1);						
				}
				else if(GameManager.levelNo==8)
				{
					PlayerPrefs.SetInt(text.cur_t, 3);
					PlayerPrefs.SetInt(text.cur_m, 3);
					PlayerPrefs.SetInt(text.cur_r, 1);						
				}
                break;

            case "retryBtn":
                loadingSceneLoaded();

                break;

            case "pauseBtn":
                buttonSoundOnOff();
                // Time scale 0 also stalls scaled-time waits, so brake, ad and loading coroutines
                // freeze while paused.
                Time.timeScale = 0;
                GameManager.isGamePause = true;
                if (go)
                {
                    go.GetComponent<Sound_Manager>().Game_PlaySound_Start();
                }
                popupBG[4].SetActive(true);



                break;

            case "resumeBtn":
                buttonSoundOnOff();
                Time.timeScale = 1;
                AudioListener.volume = 1;
                GameManager.isGamePause = false;
                if (go)
                {
                    go.GetComponent<Sound_Manager>().Game_PlaySound_Stop();
                }
                popupBG[4].SetActive(false);

                break;

            case "lightBtn":
                // Each press flips between the fog light hidden with sprite [0] and the fog light
                // shown with sprite [1].
                if (isLightOn)
                {
                    lightImg.sprite = lightOnOff[1];
                    fogLight.SetActive(true);
                    isLightOn = false;
                }
                else if (!isLightOn)
                {
                    lightImg.sprite = lightOnOff[0];
                    fogLight.SetActive(false);
                    isLightOn = true;
                }
                break;

            case "RBtn":
                // Only the first eligible branch fires per press. While isFirstRight is set, a
                // press takes the first turn and nothing else, and the second turn needs another
                // press.
                if (isFirstRight)
                {
                    GameManager.isFirstRightTurn = true;
                    isFirstRight = false;
                }
                else if (isSecondRight && GameManager.isFirstRightTurn)
                {
                    GameManager.isSecondRightTurn = true;
                    isSecondRight = false;
                }
                else if (isThirdRight && GameManager.isSecondRightTurn)
                {
                    GameManager.isThridRightTurn = true;
                    isThirdRight = false;
                }
                else if (isFourthRight && GameManager.isThridRightTurn)
                {
                    GameManager.isFourthRightTurn = true;
                    isFourthRight = false;
                }
                break;

            case "LBtn":
                if (isFirstLeft)
                {
                    GameManager.isFirstLeftTurn = true;
                    isFirstLeft = false;
                }
                else if (GameManager.isFirstLeftTurn && isSecondLeft)
                {
                    GameManager.isSecondLeftTurn = true;
                    isSecondLeft = false;
                }
                else if (isThirdLeft && GameManager.isSecondLeftTurn)
                {
                    GameManager.isThirdLeftTurn = true;
                    isThirdLeft = false;
                }
                break;

            // Turns all cameras off, then advances with wrap-around. With 3 cameras, counter 2
            // becomes 3, then resets to 0.
            case "cameraBtn":

                foreach (Camera c in variousTrainCamera)
                {
                    c.enabled = false;
                }

                cameraCounter++;

                if (cameraCounter >= variousTrainCamera.Length)
                {
                    cameraCounter = 0;
                }
                variousTrainCamera[cameraCounter].enabled = true;
                break;

            case "BreakClicked":
                uiclicked = true;
                if (GameManager.isSoundOnOff() && breakSound)
                {
                    breakSound.Play();
                }
                // Started by name so that BreakRelease can stop it with StopCoroutine by the same
                // name.
                StartCoroutine("waitForEmargencyBreak");
                break;

            case "BreakRelease":
                uiclicked = false;
                StopCoroutine("waitForEmargencyBreak");
                break;

            case "exitBtn":

                isBackBtnPressed = true;
                buttonSoundOnOff();

                popupBG[5].SetActive(true); 
                break;

            // Advances levelNo and saves it under a key that depends on TRAIN_TYPE: 1 uses the IND
            // key and any other value the PAK key. NEXT_LVL_CLICK then tells the next scene's
            // Start that it was opened this way.
            case "nextBtn":

                buttonSoundOnOff();
                GameManager.isGameOver = false;
                GameManager.levelNo++;			
					if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
					{
						PlayerPrefs.SetInt("CURRENT_LVL_IND", GameManager.levelNo);
					}
					else
					{
						PlayerPrefs.SetInt("CURRENT_LVL_PAK", GameManager.levelNo);
					}                
                GameManager.isTrainStop = false;
                loadingSceneLoaded();
                PlayerPrefs.SetInt("NEXT_LVL_CLICK", 1);
                break;

            case "upgradeBtn":
                Application.LoadLevel("HomeScene");
                // The home scene's Start reads this flag to open popupBG[1].
                PlayerPrefs.SetInt("Upgrade_SCR_CLICK", 1);

                break;
                
            case "rateUsBtn":
                buttonSoundOnOff();
                Application.OpenURL(GameManager.gameURL);
                break;

            case "shareBtn":
                buttonSoundOnOff();
                break;

        }
    }

    /// <summary>
    /// Runs once a second while the brake is held. Above 20, speed drops by the selected train's
    /// TRAIN_&lt;n&gt;_BRAKE value, and the slider drops by 0.5 if that value is under 10 or by 1
    /// otherwise. Above 10, speed drops by 10. At 10 or below it stops. Example with brake 8: 35,
    /// then 27, then 19, then 9, then stop.
    /// </summary>
    IEnumerator waitForEmargencyBreak()
    {
		int INDEX = PlayerPrefs.GetInt("SELECTED_TRAIN");
        string BRAKE_KEY = "TRAIN_" + INDEX + "_BRAKE";

        if (GameManager.speed > 20)
        {
            GameManager.speed -= PlayerPrefs.GetInt(BRAKE_KEY);

            if (PlayerPrefs.GetInt(BRAKE_KEY) < 10) {
                GamePlayManager.instance.speedUpSlider.value -= 0.5f;
            }
            else {
                GamePlayManager.instance.speedUpSlider.value -= 1;
            }
            yield return new WaitForSeconds(1);
            // Restarts itself by name instead of looping, so each link can be cancelled by name
            // from BreakRelease.
            StartCoroutine("waitForEmargencyBreak");
        }
        else if (GameManager.speed > 10)
        {
            GameManager.speed -= 10;
            GamePlayManager.instance.speedUpSlider.value -= 1;
            yield return new WaitForSeconds(1);
            StartCoroutine("waitForEmargencyBreak");
        }
    }
    /// <summary>
    /// Forces camera 2 and disables the camera button so it can't cycle; cameraCounter is left
    /// untouched so exit restores the player's choice.
    /// </summary>
    public void Camera_Tunnel_Enter()
    {
        foreach (Camera c in variousTrainCamera)
        {
            c.enabled = false;
        }
        variousTrainCamera[2].enabled = true;

        GameObject go = GameObject.Find("CameraBtn");
        if (go)
        {
            go.GetComponent<Button>().interactable = false;
        }
    }
    public void Camera_Tunnel_Exit()
    {
        foreach (Camera c in variousTrainCamera)
        {
            c.enabled = false;
        }
        variousTrainCamera[cameraCounter].enabled = true;

        GameObject go = GameObject.Find("CameraBtn");
        if (go)
        {
            go.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Time scale goes back to 1 first so that the load coroutine can run even when called while
    /// paused; speed starts at 5 for the next scene.
    /// </summary>
    void loadingSceneLoaded()
    {

        if (MusicPlayer.instance)
        {
            MusicPlayer.instance.loadingSceneMusic();
        }

        Time.timeScale = 1;
        GameManager.speed = 5;
        StartCoroutine("waitForLavelLoading");
    }
    /// <summary>
    /// Shows the next frame every 0.25 seconds, wrapping loadIndex to 0 past the last sprite, and
    /// restarts itself so it cycles until stopped.
    /// </summary>
    IEnumerator waitForLoadingScene()
    {
        yield return new WaitForSeconds(0.25f);

        loadingImg.sprite = loadingSprite[loadIndex];

        loadIndex++;

        if (loadIndex >= loadingSprite.Length)
        {
            loadIndex = 0;
        }

        StartCoroutine("waitForLoadingScene");
    }
    IEnumerator waitForLavelLoading()
    {

        // Waiting zero seconds still defers the load to a later frame, so the caller finishes
        // first.
        yield return new WaitForSeconds(0);
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Saves the chosen level under the same TRAIN_TYPE-dependent key as nextBtn, then refreshes
    /// route data.
    /// </summary>
    public void levelSelect(int no)
    {
        GameManager.levelNo = no;
				if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
				{
					PlayerPrefs.SetInt("CURRENT_LVL_IND", GameManager.levelNo);
				}
				else
				{
					PlayerPrefs.SetInt("CURRENT_LVL_PAK", GameManager.levelNo);
				}
        nextLeveldetails();
    }

    /// <summary>
    /// Writes "JOURNEY-" plus levelNo+1 for levelNo 0 to 9; any other value leaves the text as it
    /// was.
    /// </summary>
    void detailsOfLevels()
    {
		     if (GameManager.levelNo == 0)
        {
					detailsTxt[0].text="JOURNEY-1";
					
        }
        else if (GameManager.levelNo == 1)
        {
					detailsTxt[0].text="JOURNEY-2";
					
        }
        else if (GameManager.levelNo == 2)
        {
					detailsTxt[0].text="JOURNEY-3";
					
        }
        else if (GameManager.levelNo == 3)
        {
					detailsTxt[0].text="JOURNEY-4";
					
        }
        else if (GameManager.levelNo == 4)
        {
					detailsTxt[0].text="JOURNEY-5";
					
        }
				else if (GameManager.levelNo == 5)
        {
					detailsTxt[0].text="JOURNEY-6";

					
        }
        else if (GameManager.levelNo == 6)
        {
					detailsTxt[0].text="JOURNEY-7";
					
        }
        else if (GameManager.levelNo == 7)
        {
					detailsTxt[0].text="JOURNEY-8";
					
        }
        else if (GameManager.levelNo == 8)
        {
					detailsTxt[0].text="JOURNEY-9";
					
        }
        else if (GameManager.levelNo == 9)
        {
				detailsTxt[0].text="JOURNEY-10";
					
        }
		
		nextLeveldetails();
    }

    /// <summary>
    /// Fills GameManager's station names, display time and station count for levelNo 0 to 9; any
    /// other value keeps the previous route data.
    /// </summary>
    void nextLeveldetails()
    {
        if (GameManager.levelNo == 0)
        {
            GameManager.fromStationName = "DELHI";
            GameManager.toStationName = "PANJAB";
            GameManager.totalTimeDisplay = "01:30";
            GameManager.totalStartion = 1;
        }
        else if (GameManager.levelNo == 1)
        {
            GameManager.fromStationName = "DELHI";
            GameManager.toStationName = "INDORE";
            GameManager.totalTimeDisplay = "02:00";
            GameManager.totalStartion = 1;
        }
        else if (GameManager.levelNo == 2)
        {
            GameManager.fromStationName = "KOTA";
            GameManager.toStationName = "AHMEDABAD";
            GameManager.totalTimeDisplay = "02:20";
            GameManager.totalStartion = 1;
        }
        else if (GameManager.levelNo == 3)
        {
            GameManager.fromStationName = "MANALI";
            GameManager.toStationName = "JAMMU";
            GameManager.totalTimeDisplay = "02:00";
            GameManager.totalStartion = 1;
        }
        else if (GameManager.levelNo == 4)
        {
            GameManager.fromStationName = "NAGPUR";
            GameManager.toStationName = "PUNA";
            GameManager.totalTimeDisplay = "02:25";
            GameManager.totalStartion = 1;
        }
	    else if (GameManager.levelNo == 5)
        {
            GameManager.fromStationName = "KANPUR";
            GameManager.toStationName = "ODISHA";
            GameManager.totalTimeDisplay = "02:40";
            GameManager.totalStartion = 1;
        }
        else if (GameManager.levelNo == 6)
        {
            GameManager.fromStationName = "KOLKATA";
            GameManager.toStationName = "KERALA";
            GameManager.totalTimeDisplay = "02:15";
            GameManager.totalStartion = 1;
        }
        else if (GameManager.levelNo == 7)
        {
            GameManager.fromStationName = "LUCKNOW";
            GameManager.toStationName = "AHMEDABAD";
            GameManager.totalTimeDisplay = "05:37";
            GameManager.totalStartion = 1;
        }
        else if (GameManager.levelNo == 8)
        {
            GameManager.fromStationName = "LEH";
            GameManager.toStationName = "UTTRAKHAND";
            GameManager.totalTimeDisplay = "06:26";
            GameManager.totalStartion = 1;
        }
        else if (GameManager.levelNo == 9)
        {
            GameManager.fromStationName = "RANCHI";
            GameManager.toStationName = "CHANDIGARH";
            GameManager.totalTimeDisplay = "07:10";
            GameManager.totalStartion = 1;
        }
    }
	
	/// <summary>
	/// Marks the game over, shows popupBG[2] and schedules the interstitial.
	/// </summary>
	public void gameOver()
	{
		FindObjectOfType<Sound_Manager>().GameOver_Sound();
		
		GameManager.isGameOver = true;
		popupBG[2].SetActive(true);
		


		StartCoroutine(Int_ADS_Delay());
	}

	 /// <summary>
	 /// Marks the game over every time, but shows the completion popup and advances the match
	 /// number by one only when the saved round is 6.
	 /// </summary>
	 public void RoundFinish()
    {
        GameManager.isGameOver = true;
		if(PlayerPrefs.GetInt(text.cur_r,1) == 6)
		{
			popupBG[3].SetActive(true);
			PlayerPrefs.SetInt(text.cur_m, PlayerPrefs.GetInt(text.cur_m,1)+1);
		}
	
		StartCoroutine(Int_ADS_Delay());
    }
	public void tournament_Complete()
	{
		// Scoring runs first, so ALL_LVL_STAR already includes this run when the unlock check
		// reads it.
		scoreCalculation();

		GameManager.isGameOver = true;
		tournament_panel.SetActive(true);

		GameObject go = GameObject.Find("SOUND");
		if (go)
		{
			go.GetComponent<Sound_Manager>().LVL_Complete_Sound();
		}

		int currrentCompleteLVL = GameManager.levelNo + 1;
		string key = ("LVL_" + currrentCompleteLVL + "_NeedStar");

		// Unlocks one more level only if the star total reaches LVL_<levelNo+1>_NeedStar (0 when
		// unset), the finished level is at or beyond the unlocked count, and fewer than 10 are
		// unlocked. Replaying an earlier level unlocks nothing.
		if (PlayerPrefs.GetInt("ALL_LVL_STAR") >= PlayerPrefs.GetInt(key) && GameManager.levelNo >= GameManager.getLevelUnlocked() && GameManager.getLevelUnlocked() < 10)
		{
			GameManager.setLevelUnlocked(GameManager.getLevelUnlocked()+1);
		}

	StartCoroutine(Int_ADS_Delay());
	}
	
    /// <summary>
    /// Same flow as tournament_Complete, but shows popupBG[3] instead of the tournament panel.
    /// </summary>
    public void levelCompleted()
    {
        scoreCalculation();

        GameManager.isGameOver = true;
        popupBG[3].SetActive(true);
		
        GameObject go  = GameObject.Find("SOUND");
            if (go)
        {
            go.GetComponent<Sound_Manager>().LVL_Complete_Sound();
        }


        int currrentCompleteLVL = GameManager.levelNo + 1;
        string key = ("LVL_" + currrentCompleteLVL + "_NeedStar");

        if (PlayerPrefs.GetInt("ALL_LVL_STAR") >= PlayerPrefs.GetInt(key) && GameManager.levelNo >= GameManager.getLevelUnlocked() && GameManager.getLevelUnlocked() < 10)
        {
            GameManager.setLevelUnlocked(GameManager.getLevelUnlocked()+1);
        }

        StartCoroutine(Int_ADS_Delay());
    }

    /// <summary>
    /// The two-second wait uses scaled time, so the ad waits while the game is paused.
    /// </summary>
    IEnumerator Int_ADS_Delay()
    {
        yield return new WaitForSeconds(2);
		FBAds.instance.ShowInterstitial();
	}

    /// <summary>
    /// A win count of 3, 4 or 5 gives 1, 2 or 3 stars and 250, 500 or 1000 XP. Any other count
    /// leaves starEarn and Lvl_XP unchanged, and that Lvl_XP is still added to TOTAL_XP. The win
    /// count is then reset.
    /// </summary>
    void scoreCalculation()
    {
        if(PlayerPrefs.GetInt(text.player_wining_for_match,0) == 3)
        {
            GamePlayManager.instance.starEarn = 1;
            GameManager.Lvl_XP = 250;
        }
        else if(PlayerPrefs.GetInt(text.player_wining_for_match,0) == 4)
        {
            GamePlayManager.instance.starEarn = 2;
            GameManager.Lvl_XP = 500;
        }
        else if(PlayerPrefs.GetInt(text.player_wining_for_match,0) == 5)
        {
            GamePlayManager.instance.starEarn = 3;
            GameManager.Lvl_XP = 1000;
        }

        PlayerPrefs.SetInt(text.player_wining_for_match,0);

        PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + GameManager.Lvl_XP);

        // Keeps each level's best star count, then stores the sum over levels 0 to 9 in
        // ALL_LVL_STAR.
        if (GameManager.getStarCalculate(GameManager.levelNo) < GamePlayManager.instance.starEarn)
        {
            GameManager.setStarCalculate(GameManager.levelNo, GamePlayManager.instance.starEarn);
        }

        int totalStar = 0;
        for (int i = 0; i < 10; i++)
        {
            totalStar += GameManager.getStarCalculate(i);
        }
        Debug.Log("Total LVL Star :" + totalStar);

        PlayerPrefs.SetInt("ALL_LVL_STAR", totalStar);

    }

    public void buttonSoundOnOff()
    {

        if (GameManager.isSoundOnOff() && buttonClip)
        {
            // Plays the click once at the main camera's position, only when sound is enabled and a
            // clip is assigned.
            AudioSource.PlayClipAtPoint(buttonClip, Camera.main.transform.position);
        }
    }

    /// <summary>
    /// Returns early in scenes that lack either button; otherwise it matches both sprites to the
    /// saved settings and lets MusicPlayer apply the music setting.
    /// </summary>
    void onOffMusicSound()
    {
        if (!soundButton || !musicButton)
            return;

        if (GameManager.isSoundOnOff())
        {
            soundButton.GetComponent<Image>().sprite = changeSoundButtons[0];
        }
        else if (!GameManager.isSoundOnOff())
        {
            soundButton.GetComponent<Image>().sprite = changeSoundButtons[1];
        }
        if (GameManager.isMusicOnOff())
        {
            musicButton.GetComponent<Image>().sprite = changeSoundButtons[2];
        }
        else if (!GameManager.isMusicOnOff())
        {
            musicButton.GetComponent<Image>().sprite = changeSoundButtons[3];

        }

        if (MusicPlayer.instance)
        {
            MusicPlayer.instance.musicPlayerOnOff();
        }
    }

    /// <summary>
    /// Flips the setting, passing 1 when sound is currently on and 0 when it is off, and shows the
    /// sprite for the new state. The click plays afterwards, so it follows the new setting.
    /// </summary>
    public void soundOnOff()
    {
        if (GameManager.isSoundOnOff())
        {
            GameManager.setSoundOnOff(1);
            soundButton.GetComponent<Image>().sprite = changeSoundButtons[1];

        }
        else if (!GameManager.isSoundOnOff())
        {

            GameManager.setSoundOnOff(0);
            soundButton.GetComponent<Image>().sprite = changeSoundButtons[0];

        }
        buttonSoundOnOff();
    }

    /// <summary>
    /// Flips the music setting the same way, then has MusicPlayer pause or resume to match.
    /// </summary>
    public void musicOnOff()
    {
        if (GameManager.isMusicOnOff())
        {
            GameManager.setMusicOnOff(1);
            musicButton.GetComponent<Image>().sprite = changeSoundButtons[3];

        }
        else if (!GameManager.isMusicOnOff())
        {

            GameManager.setMusicOnOff(0);
            musicButton.GetComponent<Image>().sprite = changeSoundButtons[2];
        }

        if (MusicPlayer.instance)
        {
            MusicPlayer.instance.musicPlayerOnOff();
        }
       
    }
    public void ShowAds()
    {
        FBAds.instance.ShowInterstitial();
    }

}

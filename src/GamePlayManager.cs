/*
 * Runs one train race in a Unity scene. Start resets GameManager's turn and game flags, then plays
 * an intro of round banners and a 3-2-1-GO countdown before it switches to the train camera,
 * starts a once-per-second timer and starts a repeating slider decay. Player taps raise a slider,
 * the slider is turned into a whole-number top speed, and GameManager.speed is stepped one unit at
 * a time toward that top speed. Tutorial prompts pause play by setting Time.timeScale to 0 and
 * GameManager.isGamePause, and the resume handlers undo both. Other public methods start, stop or
 * limit the AI trains, show station stops and play the crash sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour
{
	public static GamePlayManager instance;
	[HideInInspector]
	public int starEarn;
	[HideInInspector]
	public int secTimer;
	public GameObject tapButtonHead, speedBoosterHand, oilBoosterHand;
	/// <summary>
	/// Scales the slider value into the top speed; see trainSpeedslider for the arithmetic.
	/// </summary>
	public int trainMaxSoeed=70;
	int maxSpeed;
	int accuCount;
	string secondTimer;
	float currentSliderValue;
	float minutes;
	float seconds;
	int cameraIndex;
	int aiIndex;
	public TextMeshProUGUI tutorialText;
	public GameObject textOfTutorial,matchround;
	public AudioSource countSound;
	public GameObject		roundpanel;
	public TextMeshProUGUI	countdown;
	public Camera[] cameraObject;
	public bool not_touched,game_started;
	public Slider speedUpSlider;
    public GameObject waitingObject,blastObject,cylenderObject,boatObject;
    public GameObject FlyingPlaneObj;
    public GameObject leftHandObject,rightHandObject;
	public static float Train_Slider_Val;
	public GameObject Racing_Train_Obj;
	/// <summary>
	/// Lets Racing_AI_STOP act only once. Racing_AI_START also clears it, so after a start a later
	/// stop does nothing until Start sets it true again.
	/// </summary>
	bool RACING_AI_STOP_BOOL=true;
	float trainspeed;
	private void Start()
	{
		// In the scene named by the first entry of text.levelname, the tutorial prompts start
		// hidden until waitForGreenLight decides whether to show them.
		if (Application.loadedLevelName == text.levelname[0]) {
			textOfTutorial.SetActive (false);
			speedBoosterHand.SetActive (false);
			tapButtonHead.SetActive (false);
			oilBoosterHand.SetActive (false);

		}
		instance = this;
		RACING_AI_STOP_BOOL = true;
		GameManager.isFirstRightTurn = false;
		GameManager.isFirstLeftTurn = false;
		GameManager.isSecondRightTurn = false;
		GameManager.isSecondLeftTurn = false;
        GameManager.isThirdLeftTurn = false;
        GameManager.isThridRightTurn = false;
        GameManager.isFourthRightTurn = false;
        GameManager.isGameCompleted = false;
		aiIndex = 0;
        GameManager.accuracy = 100;
        GameManager.speedLimit_Min = 0;
        GameManager.Lvl_XP = 0;
		// Starts the intro. "GO" appears about 5.7 seconds later (1.2 + 0.3 + 1.2 + 3 × 1), and
		// the timer starts one second after that.
		lightHandling();

        GameObject Sound_Manage = GameObject.Find("SOUND");

        if (Sound_Manage)
        {
            Sound_Manage.GetComponent<Sound_Manager>().Loading_SC_Sound_Stop();
            Sound_Manage.GetComponent<Sound_Manager>().Game_PlaySound_Start();
        }
		
	}

	/// <summary>
	/// Sets the top speed from the speed slider.
	/// </summary>
	public void trainSpeedslider()
	{
		// The cast applies to the product and the division by 10 is then integer division. For
		// example, a slider value of 0.5 with trainMaxSoeed 70 gives (int)35 / 10 = 3.
		maxSpeed = (int)(speedUpSlider.value * trainMaxSoeed) / 10;
		// With a factor of 70, values below about 0.14 already give 0. This check keeps the speed
		// at zero under 0.1 for larger factors too, e.g. 0.05 × 200 = 10, which would otherwise
		// give 1.
		if (speedUpSlider.value < 0.1f)
		{
			maxSpeed = 0;
		}
		increaseOrDecreaseTrainSpeed();
	}

	public void increaseOrDecreaseTrainSpeed()
	{
		// Both directions restart the same stepping chain, so any pending steps are cancelled
		// before new ones begin. If the slider did not change, nothing is scheduled.
		if (currentSliderValue > speedUpSlider.value)
		{
			CancelInvoke("waitForSpeedLabelIncrease");
			Invoke("waitForSpeedLabelIncrease", 0f);
		}
		else if (currentSliderValue < speedUpSlider.value)
		{
			CancelInvoke("waitForSpeedLabelIncrease");
			Invoke("waitForSpeedLabelIncrease", 0f);
		}
		// Stored so that the next call can tell whether the slider moved.
		currentSliderValue = speedUpSlider.value;
	}

	/// <summary>
	/// Counts a tap and moves the speed slider up a quarter, unless a speed boost is on.
	/// </summary>
	public void speedupPlayerTrain()
	{
		if (game_started) {
            // Taps are ignored while the object tagged "train" has its speedbooster flag set.
            if (!GameObject.FindWithTag("train").GetComponent<NewTrain>().speedbooster)
            {
				Debug.Log (tap);
				// touched clears not_touched half a second later. speed_slow only applies decay
				// while not_touched is false.
				StartCoroutine (touched ());
				tap++;
				speedUpSlider.value += 0.25f;
            }
		}
	}

	float time;
	float tapPerSecond;
	public void tapPerSecondCalculation()
	{
		// tap is an int and time is a float, so this is float division. For example, 30 taps over
		// 12 seconds gives 2.5, which is saved only if it beats the stored best.
		tapPerSecond = tap / time;
		if (PlayerPrefs.GetFloat (text.tapPerSecond, 0) < tapPerSecond) {
			PlayerPrefs.SetFloat (text.tapPerSecond, tapPerSecond);
		}
	}
	int tap;
	private void Update()
	{
		// game_started depends on the exact "GO" text that waitForGreenLight writes into
		// countdown.
		if (countdown.text == "GO" && !game_started) {
			game_started = true;
		}
		if (game_started) {
			time += Time.deltaTime;
		}
		// Publishes the slider value scaled by 10 in a static field.
		Train_Slider_Val = (speedUpSlider.value * 10);
	}

	IEnumerator touched(){
		yield return new WaitForSeconds (0.5f);
		not_touched = false;
		}

	IEnumerator speed_slow(){
		// Uses real-time waits because tutorial pauses set timeScale to 0, and scaled waits would
		// not advance while paused.
		while (GameManager.isGamePause) {
			yield return new WaitForSecondsRealtime (1.5f);
		}
		while (GameManager.isGamePause) {
			yield return new WaitForSecondsRealtime (1.5f);
		}
		if(!GameObject.FindWithTag ("train").GetComponent<NewTrain>().speedbooster)
			if (!not_touched) {
				if (game_started) {
					// Each cycle of about 1.5 seconds removes 0.3, while each tap adds 0.25, so
					// holding speed takes a little over one tap per cycle.
					speedUpSlider.value -= 0.3f;
				}
		}
		yield return new WaitForSecondsRealtime (1.5f);
        // Starts a fresh copy of itself, so the decay keeps running for as long as this object
        // does.
        StartCoroutine(speed_slow());
        
    } 

	void waitForSpeedLabelIncrease()
	{
        // Moves the speed one unit per call until it equals maxSpeed or the game is over. For
        // example, going from speed 3 to a target of 7 takes four more calls.
        if (GameManager.speed < maxSpeed && !GameManager.isGameOver)
        {
            GameManager.speed++;
            Invoke("waitForSpeedLabelIncrease", 0f);
        }
        else if (GameManager.speed > maxSpeed && !GameManager.isGameOver )
        {
            GameManager.speed--;
            Invoke("waitForSpeedLabelIncrease", 0f);
        }
	}
	
	void startTimer()
	{
		// The coroutine is started by name because only a coroutine started by name can be stopped
		// with StopCoroutine("waitForStartTimer"), as newStationStopSign does.
		StartCoroutine("waitForStartTimer");
	}	

	IEnumerator waitForStartTimer()
	{
		yield return new WaitForSeconds(1);
		secTimer--;
        // Pads single digits with a zero, so 7 becomes "07".
        if (secTimer < 10)
        {
            secondTimer = "0" + secTimer;
        }
		else
		{
			secondTimer = string.Empty+ secTimer;
		}
		// secTimer / 60 is integer division before Floor is applied, so 125 gives 2 minutes and 5
		// seconds.
		minutes = Mathf.Floor(secTimer / 60);
		seconds = secTimer % 60;
		if(!GameManager.isGameOver)
			StartCoroutine("waitForStartTimer");
	}
	
	public IEnumerator waitForOverSpeed()
	{
		yield return new WaitForSeconds(3);
	}
	void lightHandling()
	{
		// Camera 0 shows the intro; cameraReDeclaraction later turns every entry off.
		cameraObject[0].enabled = true;
		waitingObject.SetActive(true);
		StartCoroutine("waitForGreenLight");
	}
	
    IEnumerator waitForGreenLight()
	{
		matchround.SetActive (true);
		yield return new WaitForSeconds(1.2f);
		matchround.SetActive (false);
		yield return new WaitForSeconds(0.3f);
		roundpanel.SetActive (true);
		yield return new WaitForSeconds(1.2f);
		roundpanel.SetActive (false);
        if (GameManager.isSoundOnOff())
            countSound.Play();
        countdown.text = "3";
		yield return new WaitForSeconds(1f);	
		countdown.text = "2";
		yield return new WaitForSeconds(1f);	
		countdown.text = "1";
		yield return new WaitForSeconds(1f);	
		countdown.text = "GO";
		yield return new WaitForSeconds(1f);	
		countdown.enabled = false;
		GameManager.isGameOver = false;
		GameManager.msgDisplay = "Start The Race";
		startTimer();
		waitingObject.SetActive(false);
		cameraReDeclaraction();
		// After the countdown the intro cameras go off and the first train camera comes on.
		GeneralFunctions.instance.variousTrainCamera[0].enabled = true;
		StartCoroutine("waitForOverSpeed");
		StartCoroutine("waitForSignalLightOFF");
		yield return new WaitForSeconds(1);
		// A stored tutorial value of 1 means the tutorial is finished, and only then does the
		// racing AI start here. Otherwise startAiTrain starts it once the tap prompt is dismissed.
		if (PlayerPrefs.GetInt (text.tutorial, 0) == 1) {
			if (Racing_Train_Obj != null) {
				Racing_Train_Obj.GetComponent<RACING_AITrainScript> ().isAITrainStart = true;
			}
		}
		StartCoroutine (speed_slow ());
		if (Application.loadedLevelName == text.levelname[0]) {
			if (PlayerPrefs.GetInt (text.tutorial, 0) != 0) {
				textOfTutorial.SetActive (false);
				speedBoosterHand.SetActive (false);
				tapButtonHead.SetActive (false);
				oilBoosterHand.SetActive (false);
			GameManager.isGameOver = false;

		}	}
		// On a first run the tap prompt is shown and time is frozen. resumetap or startAiTrain
		// lets play continue.
		if (PlayerPrefs.GetInt (text.tutorial, 0) == 0) {
			textOfTutorial.SetActive (true);
			speedBoosterHand.SetActive (false);
			tapButtonHead.SetActive (true);
			oilBoosterHand.SetActive (false);
			GameManager.isGamePause = true;
			Time.timeScale = 0;

		}

	}

	public void RAcing_AI_Speed_Limit()
	{
		if (Racing_Train_Obj != null) {

			Racing_Train_Obj.GetComponent<RACING_AITrainScript> ().Speed_Limit ();

			Debug.Log ("AI_LIMIT");
		}
	}

	public void Racing_AI_STOP()
	{
		if (Racing_Train_Obj != null && RACING_AI_STOP_BOOL) {
			RACING_AI_STOP_BOOL = false;
			Racing_Train_Obj.GetComponent<RACING_AITrainScript> ().isAITrainStart = false;
			Racing_Train_Obj.GetComponent<RACING_AITrainScript> ().SpeedDECRE = false;
			Debug.Log ("AI_STOP");
		}
	}

	public void Racing_AI_START(){
		if (Racing_Train_Obj != null) {
			Racing_Train_Obj.GetComponent<RACING_AITrainScript> ().SpeedBool = false;
			Racing_Train_Obj.GetComponent<RACING_AITrainScript> ().SpeedDECRE = false;
			Racing_Train_Obj.GetComponent<RACING_AITrainScript> ().isAITrainStart = true;
			Debug.Log ("AI_START");
			RACING_AI_STOP_BOOL = false;
		}
	}

	void cameraReDeclaraction()
	{
	for(int i=0; i<cameraObject.Length; i++)
			cameraObject[i].enabled = false;
	}
	
	IEnumerator waitForSignalLightOFF()
	{
		yield return new WaitForSeconds(3);
	}
	public IEnumerator newStationStopSign()
	{
		// Each stop enables the next entry of cameraObject, so n stops need n + 1 cameras. After
		// 10 scaled seconds the race either completes the level or resumes the timer.
		StopCoroutine("waitForStartTimer");
		cameraIndex++;
		cameraObject[cameraIndex].enabled = true;
		waitingObject.SetActive(true);
		yield return new WaitForSeconds(10 );
		if (GameManager.isGameCompleted) {
			GeneralFunctions.instance.levelCompleted();
		} else {
		
			GameManager.msgDisplay = "GO";
			StartCoroutine("waitForStartTimer");
			if (GameManager.isSoundOnOff())
				GeneralFunctions.instance.hornSound.Play();
			waitingObject.SetActive(false);
			cameraReDeclaraction();
			GeneralFunctions.instance.variousTrainCamera[0].enabled = true;
			StartCoroutine("waitForOverSpeed");
			StartCoroutine("waitForSignalLightOFF");
		}
	}
	public void Signal_Ahead()
	{
	}
	public void Turn_Left_Ahead()
	{
	}

	public void Turn_Right_Ahead()
	{
	}

	IEnumerator waitFor_Delay_Messange(){
		yield return new WaitForSeconds (3.5f);
		
	}

	IEnumerator waitFor_Delay_Signal_On(){
		yield return new WaitForSeconds (3f);
	}

	/// <summary>
	/// 1 starts the AI train, 2 stops it and all its coaches, and 3 calls its signal routine. Any
	/// other value does nothing.
	/// </summary>
	public void aiTrainTravels(int isFlag)
	{
		if (isFlag == 1)
			AITrainScript.instance.isAITrainStart = true;
		else if (isFlag == 2)
		{
			AITrainScript.instance.isAITrainStart = false;
			for (int i = 0; i < AITrainScript.instance.Coach.Length; i++)
				AITrainScript.instance.Coach[i].GetComponent<AI_Coach>().isAIStart = false;
		}
		else if (isFlag == 3)
			AITrainScript.instance.signalOnForUserTrain();
	}
	
    public void trainAccedent()
	{
		// Setting isGameOver first halts the speed stepping and ends the timer chain before the
		// blast plays.
		GameManager.isGameOver = true;
		GameObject go = Instantiate(blastObject);
		go.transform.position = cylenderObject.transform.position;
		StartCoroutine("waitForTrainAccedent",go);
	}

	/// <summary>
	/// Removes the blast after one second and then hands control to GeneralFunctions.gameOver.
	/// </summary>
	IEnumerator waitForTrainAccedent(GameObject obj)
	{
		yield return new WaitForSeconds(1	);
        Debug.Log(this.gameObject + " in game play manager 2");
        Destroy(obj);
		GeneralFunctions.instance.gameOver();
	}

	public IEnumerator waitForLeftHandTutorial()
	{
    // Blinks the hand 0.75 s on and 0.5 s off, restarting itself by name until it is stopped by
    // name.
    leftHandObject.SetActive(true);
			yield return new WaitForSeconds(0.75f);
    leftHandObject.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			StartCoroutine("waitForLeftHandTutorial");

	}

	public IEnumerator waitForRightHandTutorial()
	{
    rightHandObject.SetActive(true);
			yield return new WaitForSeconds(0.75f);
    rightHandObject.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			StartCoroutine("waitForRightHandTutorial");
	}

	/// <summary>
	/// oil is set while the oil prompt is open, and speed while the speed prompt is open. nospeed
	/// is set after the oil prompt closes and cleared when the speed prompt opens.
	/// </summary>
	public bool oil,speed,nospeed;
	IEnumerator delay()
	{
		yield return new WaitForSeconds (4);
		speedTutorial ();
	}
	public void oiltutorial(){
		tutorialText.text = "Tap Here To Throw Oil at Enemy";	
		textOfTutorial.SetActive (true);
		oilBoosterHand.SetActive (true);
		speedBoosterHand.SetActive (false);
		tapButtonHead.SetActive (false);
		Time.timeScale = 0;
		GameManager.isGamePause = true;
		oil = true;
	}
	public void speedTutorial(){
		// The speed prompt appears only while the tutorial is unfinished, play is not paused and
		// the oil prompt is closed.
		if (PlayerPrefs.GetInt (text.tutorial, 0) == 0 && !GameManager.isGamePause  && !oil) {
			tutorialText.text = "Tap Here for Speed Boost";	
			textOfTutorial.SetActive (true);
			speedBoosterHand.SetActive (true);
			Time.timeScale = 0;
			GameManager.isGamePause = true;
			speed = true;
			nospeed = false;
		}
	}
	public void resumespeed()
	{
		
		// The order is resumeoil, a 4-second scaled delay, speedTutorial, then this method. Here
		// the tutorial is marked finished by storing 1.
		if (PlayerPrefs.GetInt (text.tutorial, 0) == 0 && speed && !nospeed) {
			textOfTutorial.SetActive (false);
			speedBoosterHand.SetActive (false);
			Time.timeScale = 1;
			AudioListener.volume = 1;
			GameManager.isGamePause = false;
			PlayerPrefs.SetInt (text.tutorial, 1);
			speed = false;
		}
	}
	public void resumetap(){
		
		if (PlayerPrefs.GetInt (text.tutorial, 0) == 0) {
			Time.timeScale = 1;
			AudioListener.volume = 1;
			GameManager.isGamePause = false;
		}
	}
	public void resumeoil()
	{
		
		if (PlayerPrefs.GetInt (text.tutorial, 0) == 0) {
			oilBoosterHand.SetActive (false);
			textOfTutorial.SetActive (false);
			Time.timeScale = 1;
			AudioListener.volume = 1;
			GameManager.isGamePause = false;
			// delay uses a scaled wait, so its 4 seconds only count while play runs. speedTutorial
			// follows after that wait.
			StartCoroutine (delay ());
			oil = false;
			nospeed = true;
		}
	}
	public void startAiTrain()
	{
		// The AI train is held back while either tutorial prompt is open.
		if (!oil && !speed) {
			tapButtonHead.SetActive (false);
			Time.timeScale = 1;
			AudioListener.volume = 1;
			GameManager.isGamePause = false;
			textOfTutorial.SetActive(false);
			if (Racing_Train_Obj != null) {
				Racing_Train_Obj.GetComponent<RACING_AITrainScript>().isAITrainStart = true;
			}
		}
	}
}

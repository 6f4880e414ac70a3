/*
 * Plays the game as a user would and checks the PlayerPrefs, labels, shown objects and scene
 * changes that each job leaves behind. Every test calls Start from Game to launch at a scene, with
 * a fresh in-memory game or a saved prefs file. It then sends text commands through Do ("click
 * Type.method args", "wait seconds", "key", "slide", "touch", "pause", "quit") and reads the
 * results through Pref, Label, Shown, Position and the scripts' static instances. Start puts the
 * scripts' static fields back to their first values, so a second Start inside one test is a new
 * launch. Such a launch often reuses the same file with lines appended to it, which later lines
 * override on load. All timing comes from "wait": WaitUntil, Countdown, Drive and Crawl advance
 * frames only through it.
 */
using System;
using System.Linq;
using Examples;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, run through the example as a user runs it.</summary>
public class JobTests : Game
{
    [Fact]
    public void ChooseAndBuyATrain()
    {
        Start("HomeScene");
        // Next moves the selection from train 1 to train 2. Train 2 is locked and priced at 1500
        // XP, so its lock is shown and Next_BT is expected to be disabled.
        Do("click Engine_UPGRADE.BT_NEXT");
        Assert.Equal(2, Pref("SELECTED_TRAIN"));
        Assert.Equal("1500 XP", Label("Train_Buy_TXT"));
        Assert.True(Shown("Train_Lock_Obj"));
        Assert.False(Get<Button>("Next_BT").interactable);

        // Buying with too little XP plays the XP animation and does not open the purchase canvas.
        Do("click Engine_UPGRADE.BT_Train_Buy");
        Assert.Equal("default", Get<Animation>("XP_Animation").played);
        Assert.False(Shown("Buy_Canvas"));

        // Free XP brings the balance to 1500, the same figure
        // FreeXpWaitsAnHourAndTakesOffTheTimeAway checks. After the 1500 XP purchase is claimed,
        // TOTAL_XP is therefore exactly 0 and TRAIN_2_BUY is 1.
        Do("click Engine_UPGRADE.BT_FreeXP", "click Engine_UPGRADE.BT_Train_Buy");
        Assert.True(Shown("Buy_Canvas"));
        Do("click Engine_UPGRADE.BT_Train_Buy_Claim");
        Assert.Equal(0, Pref("TOTAL_XP"));
        Assert.Equal(1, Pref("TRAIN_2_BUY"));
        Assert.False(Shown("Train_Lock_Obj"));
        Assert.False(Shown("Buy_Canvas"));

        // The Pakistani type sets TRAIN_TYPE 2 and moves the selection to train 4. One Next and
        // two Prev land on 4 again with Prev disabled, so 4 is the lowest train that type can
        // select. Switching back to the Indian type gives type 1 and train 1.
        Do("click Engine_UPGRADE.BT_PakistaniTrain");
        Assert.Equal((2, 4), (Pref("TRAIN_TYPE"), Pref("SELECTED_TRAIN")));
        Do("click Engine_UPGRADE.BT_NEXT", "click Engine_UPGRADE.BT_PREV", "click Engine_UPGRADE.BT_PREV");
        Assert.Equal(4, Pref("SELECTED_TRAIN"));
        Assert.False(Get<Button>("E_Prev_BT").interactable);
        Do("click Engine_UPGRADE.BT_IndianTrain");
        Assert.Equal((1, 1), (Pref("TRAIN_TYPE"), Pref("SELECTED_TRAIN")));
    }

    [Fact]
    public void UpgradeSpeedBrakeControl()
    {
        Start("HomeScene");
        // The first speed step costs 680 XP. From a fresh game it leaves 320 (1000 − 680), raises
        // TRAIN_1_SPEED to 82 and slot 3, fills the bar to half, and prices the next step at 895.
        Assert.Equal("680 XP", Label("BUY_TXT_Value0"));
        Do("click Engine_UPGRADE.BT_Upgrade_Speed");
        Assert.Equal(320, Pref("TOTAL_XP"));
        Assert.Equal(82, Pref("TRAIN_1_SPEED"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("TRAIN_1_SPEED_SLOT"));
        Assert.Equal(0.5f, Get<Image>("Fill_Bar0").fillAmount, 3);
        Assert.Equal("895 XP", Label("BUY_TXT_Value0"));

        // 895 is more than the 320 left, so the second click spends nothing, raises nothing and
        // plays the XP animation instead.
        Do("click Engine_UPGRADE.BT_Upgrade_Speed");
        Assert.Equal(320, Pref("TOTAL_XP"));
        Assert.Equal(82, Pref("TRAIN_1_SPEED"));
        Assert.Equal("default", Get<Animation>("XP_Animation").played);
    }

    [Fact]
    public void FreeXpWaitsAnHourAndTakesOffTheTimeAway()
    {
        // An empty saved file, so later steps can append lines to it and relaunch on it.
        string prefs = Saved();
        Start("HomeScene", prefs);
        // Free XP starts a wait shown as minutes:seconds from 60:00. About a second later the
        // label reads 59:59, and the button and the Scalling component of Video_IMG are both
        // disabled.
        Do("click Engine_UPGRADE.BT_FreeXP");
        Assert.Equal(1500, Pref("TOTAL_XP"));
        Assert.Equal("60:00", Label("Enable_Time_Lbl"));
        Do("wait 1.05");
        Assert.Equal("59:59", Label("Enable_Time_Lbl"));
        Assert.False(Get<Button>("FreeXP_BT").interactable);
        Assert.False(Get<Scalling>("Video_IMG").enabled);

        // Ten minutes in the background.
        Do("pause");
        // EXIT_TIME is written the way the game reads it: a DateTime.ToBinary value as a string.
        // The wait after the pause is expected to take off those 600 seconds, so about 3599 left
        // becomes something between 2997 and 2999.
        PlayerPrefs.SetString("EXIT_TIME", DateTime.Now.AddMinutes(-10).ToBinary().ToString());
        Do("wait 0.1");
        Assert.InRange(PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME"), 2997, 2999);
        Do("quit");

        // Ten minutes away; then the wait goes on a second a second, through a pause too.
        System.IO.File.AppendAllLines(prefs, new[] { "string EXIT_TIME=" + DateTime.Now.AddMinutes(-10).ToBinary() });
        // PlayerPrefs.Load applies the lines in file order, so the appended EXIT_TIME overrides
        // the one saved at quit. Taking ten more minutes off about 2999 gives the 2390–2399 range
        // and a label starting with 39:5.
        Start("HomeScene", prefs);
        float left = PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME");
        Assert.InRange(left, 2390, 2399);
        Assert.StartsWith("39:5", Label("Enable_Time_Lbl"));
        Assert.False(Get<Button>("FreeXP_BT").interactable);
        // Two running seconds plus six paused ones make about 8. Hence the expected window of left
        // − 9 to left − 7.
        Do("wait 2", "pause", "wait 6");
        Assert.InRange(PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME"), left - 9, left - 7);
        Do("quit");

        // Two hours away: the wait is over.
        System.IO.File.AppendAllLines(prefs, new[] { "string EXIT_TIME=" + DateTime.Now.AddHours(-2).ToBinary() });
        // Two hours is more than any wait left, so the timer is expected at 0, the label empty and
        // the button enabled again.
        Start("HomeScene", prefs);
        Do("wait 0.1");
        Assert.Equal(0f, PlayerPrefs.GetFloat("FREECOIN_ENABLE_TIME"));
        Assert.Equal("", Label("Enable_Time_Lbl"));
        Assert.True(Get<Button>("FreeXP_BT").interactable);
    }

    [Fact]
    public void DailyRewardOncePerDay()
    {
        string prefs = Saved();
        Start("HomeScene", prefs);
        // A first launch offers 500 XP. Accepting closes the canvas at once, but TOTAL_XP only
        // goes from 1000 to 1500 after about a second. INC_VALUE then steps to 2, and ACCEPT_DAY
        // holds today's date as yyyy-MM-dd.
        Assert.Equal("+500 XP", Label("XP_REWARD_TXT"));
        Assert.True(Shown("FREE_XP_BTN"));
        Do("click Daily_Reward.BT_RewardAccept");
        Assert.False(Shown("DailyXP_Canvas"));
        Assert.Equal(1000, Pref("TOTAL_XP"));
        Do("wait 1");
        Assert.Equal(1500, Pref("TOTAL_XP"));
        Assert.Equal(2, Pref("INC_VALUE"));
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("ACCEPT_DAY"));
        Do("quit");

        // On a relaunch the same day, the free button is hidden and the label reads +750.
        // Accepting again adds nothing: TOTAL_XP stays 1500 and INC_VALUE stays 2.
        Start("HomeScene", prefs);
        Assert.False(Shown("FREE_XP_BTN"));
        Assert.Equal("+750 XP", Label("XP_REWARD_TXT"));
        Do("click Daily_Reward.BT_RewardAccept", "wait 1.1");
        Assert.Equal(1500, Pref("TOTAL_XP"));
        Assert.Equal(2, Pref("INC_VALUE"));
    }

    [Fact]
    public void EntryFeeOpensTheLevel()
    {
        Start("HomeScene");
        var upgrade = UnityEngine.Object.FindObjectOfType<Engine_UPGRADE>();
        // The level fee is 100 XP. Claiming it takes 1000 to 900 and saves LEVEL_PAK_0_FREE_ENTRY,
        // which lets level 0 open directly at the end of the test.
        Do("click Engine_UPGRADE.BT_LVL_Require_XP");
        Assert.True(upgrade.LVL_Require_XP_Canvas.activeSelf);
        Do("click Engine_UPGRADE.BT_LVL_Require_XP_Claim");
        Assert.Equal(900, Pref("TOTAL_XP"));
        Assert.Equal(1, Pref("LEVEL_PAK_0_FREE_ENTRY"));

        // Spend down below 100: an upgrade and the fees of two more levels.
        Do("click Engine_UPGRADE.BT_Upgrade_Speed");
        // Worked figures: the 680 XP upgrade takes 900 to 220, and two 100 XP fees leave 20. That
        // is too little for level 3, so its fee button opens Not_Enough_Can.
        foreach (int level in new[] { 1, 2 })
            Do("click GeneralFunctions.levelSelect " + level, "click Engine_UPGRADE.BT_LVL_Require_XP_Claim");
        Assert.Equal(20, Pref("TOTAL_XP"));
        Do("click GeneralFunctions.levelSelect 3", "click Engine_UPGRADE.BT_LVL_Require_XP");
        var sound = Sound_Manager.instance;
        Assert.True(sound.Not_Enough_Can.activeSelf);
        // Sound_Manager's free-XP button hides that panel. Its level-open button shows the panel
        // again and leaves the fee canvas hidden.
        Do("click Sound_Manager.BT_FreeXP");
        Assert.False(sound.Not_Enough_Can.activeSelf);
        Do("click Sound_Manager.BT_XP_Require_For_LVL_OPEN");
        Assert.True(sound.Not_Enough_Can.activeSelf);
        Assert.False(sound.LVL_Require_XP_Canvas.activeSelf);

        Do("click GeneralFunctions.levelSelect 0", "click Engine_UPGRADE.BT_LVL_Require_XP");
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void LevelSelect()
    {
        Start("HomeScene");
        // On a fresh game only level 0 is open. The stars each of the ten levels needs and the
        // 0/30 total are read from their labels.
        Assert.False(Shown("Lock_Obj0"));
        Assert.True(Shown("Lock_Obj1"));
        Assert.False(Get<Button>("LVL_BTN1").enabled);
        Assert.Equal(new[] { "0", "2", "4", "7", "8", "10", "13", "17", "21", "25" }, Enumerable.Range(0, 10).Select(i => Label("NeedStar_TXT" + i)));
        Assert.Equal("0/30", Label("Total_Star_TXT0"));

        // The pick is saved under the chosen train type's key, where the level screen reads it.
        Do("wait 2", "click Engine_UPGRADE.BT_PakistaniTrain", "click GeneralFunctions.levelSelect 3");
        Assert.True(Shown("SelectedLvl_Obj3"));
        Assert.False(Shown("SelectedLvl_Obj0"));
        Assert.Equal(("MANALI", "JAMMU"), (GameManager.fromStationName, GameManager.toStationName));

        Do("click Level_Manager.Unlock_Animation", "wait 2");
        var panel = (RectTransform)Obj("Level_Panel").transform;
        Assert.Equal(2300, panel.offsetMax.x);
        Assert.InRange(panel.offsetMin.x, -970, -950);

        // A newly unlocked level: opening the screen slides the panel to it, once.
        string prefs = Saved("int FIRST_TIME_VALUES=100", "int SELECTED_TRAIN=1", "int UnlockedLevel_PAK=3");
        // FIRST_TIME_VALUES and UnlockedLevel_PAK=3 are set directly in the file. The first launch
        // slides the panel to the newly unlocked level. The second launch, on the file as the
        // first one left it, leaves the left offset at 0, so the slide happens once.
        Start("HomeScene", prefs);
        Do("wait 2");
        Assert.InRange(((RectTransform)Obj("Level_Panel").transform).offsetMin.x, -970, -950);
        Do("quit");
        Start("HomeScene", prefs);
        Do("wait 2");
        Assert.Equal(0, ((RectTransform)Obj("Level_Panel").transform).offsetMin.x);
    }

    [Fact]
    public void Tournaments()
    {
        string prefs = Saved();
        Start("HomeScene", prefs);
        Assert.True(Shown("1"));
        Assert.False(Shown("2"));
        Assert.True(Shown("locks1"));
        // Right moves panelholder one page, −1190 along x, within 0.6 seconds. The LeftArrow key
        // brings it back to 0 in the same time.
        Do("click TournamentManager.right", "wait 0.6");
        Assert.Equal(-1190, Obj("panelholder").transform.localPosition.x, 1);
        Do("key LeftArrow", "wait 0.6");
        Assert.Equal(0, Obj("panelholder").transform.localPosition.x, 1);

        // Choosing tournament 1 goes through Loading to Level0 within about three seconds. It sets
        // the current tournament, match and round to 1, read through the key names held by text.
        Do("click TournamentManager.settournament 1", "wait 0.05");
        Assert.Equal("Loading", Scene);
        Do("wait 3");
        Assert.Equal("Level0", Scene);
        Assert.Equal((1, 1, 1), (Pref(text.cur_t), Pref(text.cur_m), Pref(text.cur_r)));
        Do("quit");

        // Mid-tournament: the choice is asked first; a won and a lost round show their checkmarks.
        System.IO.File.AppendAllLines(prefs, new[] { "int Current_Round=3", "int Level01=1", "int Level02=0" });
        // Level01=1 and Level02=0 are the results of rounds 1 and 2, shown by match1_1 and
        // match1_2 as checkmarks1 and checkmarks0. Round 3 has no result yet, so its mark stays
        // hidden.
        Start("HomeScene", prefs);
        Assert.Equal("checkmarks1", Get<Image>("match1_1").sprite.name);
        Assert.Equal("checkmarks0", Get<Image>("match1_2").sprite.name);
        Assert.False(Shown("match1_3"));
        // With a round under way, choosing the tournament stays on HomeScene and asks first.
        // resetdata keeps Level01 at 1. Continuing loads Level0 still at round 3.
        Do("click TournamentManager.settournament 1");
        Assert.Equal("HomeScene", Scene);
        Assert.True(Shown("confirmationPanel"));
        Do("click TournamentManager.resetdata");
        Assert.Equal(1, Pref("Level01"));
        Do("click TournamentManager.continueTournament", "wait 3");
        Assert.Equal("Level0", Scene);
        Assert.Equal(3, Pref(text.cur_r));
    }

    [Fact]
    public void SettingsAndMenus()
    {
        Start("HomeScene");
        var sound = Sound_Manager.instance;
        // SoundOnOff 1 means sound off: the button sprite becomes changeSoundButtons1 and the next
        // click's button sound does not play. A second toggle makes it play again.
        Do("click GeneralFunctions.soundOnOff", "click Engine_UPGRADE.BT_NEXT");
        Assert.Equal(1, Pref("SoundOnOff"));
        Assert.Equal("changeSoundButtons1", Get<Image>("soundButton").sprite.name);
        Assert.False(sound.BT_Sound.isPlaying);
        Do("click GeneralFunctions.soundOnOff", "click Engine_UPGRADE.BT_NEXT");
        Assert.True(sound.BT_Sound.isPlaying);

        // Music follows the same pattern through MusicOnOff: it stops MusicPlayer, and toggling
        // again restarts it with the totalMusic0 clip.
        var music = Get<AudioSource>("MusicPlayer");
        Assert.True(music.isPlaying);
        Do("click GeneralFunctions.musicOnOff");
        Assert.Equal(1, Pref("MusicOnOff"));
        Assert.False(music.isPlaying);
        Do("click GeneralFunctions.musicOnOff");
        Assert.True(music.isPlaying);
        Assert.Equal("totalMusic0", music.clip.name);

        // After the P key, GetInt with a −1 default returns −1, so no TOTAL_XP key is stored.
        Do("key P");
        Assert.Equal(-1, PlayerPrefs.GetInt("TOTAL_XP", -1));
        Do("click Engine_UPGRADE.BT_Setting_IN_Animation");
        Assert.Equal("ScaleIn_Ani", Get<Animation>("Setting_Ani").played);
        // The first Escape leaves both TournamentPanel and exitpanel hidden. Only the second one
        // opens the exit panel, and the third closes it.
        Do("key Escape");
        Assert.False(Shown("TournamentPanel"));
        Assert.False(Shown("exitpanel"));
        Do("key Escape");
        Assert.True(Shown("exitpanel"));
        Do("key Escape");
        Assert.False(Shown("exitpanel"));
        // The rate-us button goes through Application.OpenURL, which the stub prints as an Open
        // URL line with the store address.
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Output("click GeneralFunctions.buttonClicked rateUsBtn"));

        // gameExit false leaves the engine running; only gameExit true quits.
        Do("click GeneralFunctions.gameExit false");
        Assert.False(Engine.HasQuit);
        Do("click GeneralFunctions.gameExit true");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void LoadingScreenHoldsTheLevelUntil99()
    {
        Start("Loading");
        Do("wait 0.1");
        // A tenth of a second in, the counter shows one digit and a percent sign.
        Assert.Matches("^[1-9] %$", Label("Count_TXT"));
        string last = null;
        // The label is read before each frame's wait, so last holds the count on the final frame
        // spent in Loading. It is expected to be 98 %, meaning the level opens as the count
        // reaches 99.
        while (Scene == "Loading")
        {
            last = Label("Count_TXT");
            Do("wait 0.0167");
        }
        Assert.Equal("98 %", last);
        Assert.Equal("Level0", Scene);
    }

    [Fact]
    public void RaceStartAndTutorial()
    {
        // Level0 on a fresh game has no saved tutorial flag, so the tutorial runs; at the end it
        // is saved as 1.
        Start("Level0");
        var play = GamePlayManager.instance;
        Assert.True(Shown("matchround"));
        // Timeline: matchround at once, roundpanel by 1.6 s, then 3, 2, 1 and GO one second apart
        // from about 2.8 s (1.6 + 1.2).
        Do("wait 1.6");
        Assert.True(Shown("roundpanel"));
        Do("wait 1.2");
        Assert.Equal("3", play.countdown.text);
        Do("wait 1");
        Assert.Equal("2", play.countdown.text);
        Do("wait 1");
        Assert.Equal("1", play.countdown.text);
        Do("wait 1");
        Assert.Equal("GO", play.countdown.text);
        // Within three seconds of GO the tutorial stops time and shows the tap hint. The AI train
        // does not move until startAiTrain.
        Assert.True(WaitUntil(() => Time.timeScale == 0, 3));
        Assert.True(play.tapButtonHead.activeSelf);
        Assert.False(RACING_AITrainScript.instance.isAITrainStart);
        Do("click GamePlayManager.resumetap");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.isGamePause);

        Do("click GamePlayManager.startAiTrain");
        Assert.True(RACING_AITrainScript.instance.isAITrainStart);
        Assert.False(play.tapButtonHead.activeSelf);

        // The oil hint and then the speed hint each stop time again until their own resume button
        // is clicked.
        Assert.True(WaitUntil(() => play.oilBoosterHand.activeSelf, 30));
        Assert.Equal("Tap Here To Throw Oil at Enemy", play.tutorialText.text);
        Assert.Equal(0, Time.timeScale);
        Do("click NewTrain.oilthrow", "click GamePlayManager.resumeoil");
        Assert.Equal(1, Time.timeScale);
        Assert.True(WaitUntil(() => play.speedBoosterHand.activeSelf, 5));
        Assert.Equal("Tap Here for Speed Boost", play.tutorialText.text);
        Do("click NewTrain.speeedUp", "click GamePlayManager.resumespeed");
        Assert.Equal(1, Pref(text.tutorial));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DriveByTapping()
    {
        // Played prefs mark the tutorial as done, so the race runs without pauses.
        Start("Level1", Played());
        Countdown();
        // Each tap adds 0.25 to the speed slider: eight taps give 2, and speed reads 14, seven per
        // slider unit. Without more taps, both the slider and the speed fall within about 3.1
        // seconds.
        for (int i = 0; i < 8; i++) Do("click GamePlayManager.speedupPlayerTrain");
        var slider = Get<Slider>("SpeedSlider");
        Assert.Equal(2f, slider.value);
        Do("wait 0.5");
        Assert.Equal(14, GameManager.speed);
        Assert.InRange(Position("Train").z, 1, 30);
        Assert.True(Get<Slider>("PlayerMinimap").value > 0);
        Do("wait 3.1");
        Assert.True(slider.value < 2f);
        Assert.True(GameManager.speed < 14);
    }

    [Fact]
    public void SpeedBoostAndOil()
    {
        Start("Level1", Played("int Current_Round=2"));
        Countdown();
        var train = UnityEngine.Object.FindObjectOfType<NewTrain>();
        var ai = RACING_AITrainScript.instance;
        // A boost before the bar is full does nothing.
        Do("click NewTrain.speeedUp");
        Assert.False(train.speedbooster);
        // Twenty taps give slider 5. After that, one tap a second keeps speed up until the boost
        // bar read through train.speed fills, within 27 seconds. The AI train is expected to boost
        // within a second of that, with its wind effect on.
        for (int i = 0; i < 20; i++) Do("click GamePlayManager.speedupPlayerTrain");
        for (float t = 0; t < 27 && train.speed.fillAmount < 1; t += 1) Do("click GamePlayManager.speedupPlayerTrain", "wait 1");
        Assert.Equal(1f, train.speed.fillAmount);
        Assert.True(WaitUntil(() => ai.speedbooster, 1));
        Assert.True(ai.windeffect.activeSelf);

        Do("wait 0.3");
        Assert.True(train.speedboosterbtn.interactable);
        // The boost sets speed2 to 79 and shows the speed effect. It is over within about 3.1
        // seconds, leaving the slider at 10, full speed.
        Do("click NewTrain.speeedUp", "wait 1");
        Assert.Equal(79, train.speed2);
        Assert.True(train.speedeffect.activeSelf);
        Do("wait 2.1");
        Assert.False(train.speedbooster);
        Assert.Equal(10f, Get<Slider>("SpeedSlider").value);

        // Alongside the AI train: the player's oil slows it, and the AI oils the player.
        Do("click NewTrain.oilthrow");
        Assert.True(train.oilbooster);
        float before = ai.Train_Speed;
        // The AI train is held 6 units left of the player for 30 frames, about half a second. Its
        // Train_Speed is expected to drop by more than 5, and it oils the player in return
        // (oilaveche). The player's own oil ends within five seconds.
        for (int i = 0; i < 30; i++)
        {
            ai.transform.position = train.transform.position + new Vector3(-6, 0, 0);
            Do("wait 0.0167");
        }
        Assert.True(ai.Train_Speed < before - 5);
        Assert.True(ai.oilbooster);
        Assert.True(train.oilaveche);
        Do("wait 5");
        Assert.False(train.oilbooster);
    }

    [Fact]
    public void Brake()
    {
        Start("Level1", Played());
        Countdown();
        // Sixteen taps give slider 4 and speed 28, again seven per unit. Braking drops the slider
        // to 3.5 at once and plays the brake sound. Within about a second, speed is at most 22 and
        // the slider at most 3.
        for (int i = 0; i < 16; i++) Do("click GamePlayManager.speedupPlayerTrain");
        Do("wait 0.5");
        Assert.Equal(28, GameManager.speed);
        Do("click GeneralFunctions.buttonClicked BreakClicked");
        Assert.Equal(3.5f, Get<Slider>("SpeedSlider").value);
        Assert.True(GeneralFunctions.instance.breakSound.isPlaying);
        Do("wait 1.05");
        Assert.True(GameManager.speed <= 22);
        Assert.True(Get<Slider>("SpeedSlider").value <= 3f);
        Do("click GeneralFunctions.buttonClicked BreakRelease");
        // After release, twelve taps add 3 slider units, so speed is expected back above 30.
        for (int i = 0; i < 12; i++) Do("click GamePlayManager.speedupPlayerTrain");
        Do("wait 1.5");
        Assert.True(GameManager.speed > 30);
    }

    [Fact]
    public void SteerRightAtTheJunction()
    {
        Start("Level1", Played());
        Countdown();
        // The point switch is held while LFT_RGT slides to 10, its right end. Hazards slides it to
        // 0 to take the left track. Driving until z passes 160 takes the junction to the right,
        // counted once, with x near 4.
        Do("click LeftRight_BTN.Point_Down", "slide LFT_RGT 10");
        Drive(8, () => Position("Train").z > 160);
        Do("click LeftRight_BTN.Point_UP");
        Assert.Equal(1, UnityEngine.Object.FindObjectOfType<LeftRight_BTN>().rightTurnCount);
        Assert.InRange(Position("Train").x, 3.5f, 4.5f);
        Assert.True(Position("Train").z > 160);
        Assert.True(Get<Button>("RBtn").interactable);
    }

    [Fact]
    public void TrainSceneButtonsChangeRoute()
    {
        Start("TrainScene", Played());
        // Slider 10 is full speed. RBtn pressed after z 48 sets the first right turn, and by z 90
        // the train runs at x 5. The next six seconds must print no exception, and the slider is
        // expected to fall below 10.
        Do("slide SpeedSlider 10");
        Assert.True(WaitUntil(() => Position("Train").z > 48, 5));
        Do("click GeneralFunctions.buttonClicked RBtn");
        Assert.True(GameManager.isFirstRightTurn);
        Assert.True(WaitUntil(() => Position("Train").z > 90, 5));
        Assert.Equal(5, Position("Train").x, 1);
        Assert.DoesNotContain("Exception", Output("wait 6"));
        Assert.True(Get<Slider>("SpeedSlider").value < 10);
    }

    [Fact]
    public void RoundsMatchesTournaments()
    {
        // First to Round1 wins the round.
        Start("Level0", Played());
        // Passing the signal and driving flat out wins round 1. The round steps to 2, one round
        // win is counted, and Level01 records the win.
        Countdown();
        PassTheSignal();
        Drive(40);
        Assert.Equal("You win the Round", Get<TextMeshProUGUI>("winText").text);
        Assert.True(Shown("roundPanel"));
        Assert.Equal((2, 1, 1), (Pref(text.cur_r), Pref(text.player_wining_for_match), Pref("Level01")));
        Do("click GeneralFunctions.nextRound", "wait 0.1");
        Assert.Equal("Level0", Scene);
        Assert.Equal("Round 2", Label("Round"));

        // The third win takes the match: a star, 250 XP and the next match.
        Start("Level0", Played("int Current_Round=3", "int player_win_for_Current_match_data=2", "int TOTAL_XP=1000"));
        // Two round wins already and round 3: this win is the third, so the match goes to 2 and
        // the round back to 1. XP goes from 1000 to 1250, and level 0 gets one star.
        Countdown();
        PassTheSignal();
        Drive(40);
        Assert.True(Shown("popupBG3"));
        Assert.Equal((2, 1), (Pref(text.cur_m), Pref(text.cur_r)));
        Assert.Equal(1250, Pref("TOTAL_XP"));
        Assert.Equal(1, GameManager.getStarCalculate(0));
        Do("click GeneralFunctions.buttonClicked nextBtn", "wait 3");
        Assert.Equal("Level1", Scene);

        // The third match's win completes the tournament and unlocks the next.
        Start("Level2", Played("int Current_Match=3", "int Current_Round=3", "int player_win_for_Current_match_data=2"));
        // Winning match 3 completes tournament 1. Tournament goes to 2 with match and round back
        // at 1, the completed count is 2, and HomeScene shows tournament 2.
        Countdown();
        PassTheSignal();
        Drive(40);
        Assert.True(GeneralFunctions.instance.tournament_panel.activeSelf);
        Assert.Equal((2, 1, 1), (Pref(text.cur_t), Pref(text.cur_m), Pref(text.cur_r)));
        Assert.Equal(2, Pref(text.com_t));
        Do("click GeneralFunctions.home", "wait 0.1");
        Assert.Equal("HomeScene", Scene);
        Assert.True(Shown("2"));
    }

    [Fact]
    public void Hazards()
    {
        // Coming slowly, the signal's own train has turned it green; past "AITrainStop" it stands, coach and all.
        Start("Level1", Played());
        // PassTheSignal keeps 24 taps, slider 6, so the train reaches z 190 only after the
        // signal's own train has turned it green. No game over follows, and a second later the AI
        // engine and coach are exactly where they were.
        Countdown();
        PassTheSignal();
        Assert.True(Shown("GreenLight"));
        Assert.False(Shown("RedLight"));
        Assert.False(GameManager.isGameOver);
        Vector3 engine = Position("AITrain"), coach = Position("AITrain_Coach");
        Do("wait 1");
        Assert.Equal((engine, coach), (Position("AITrain"), Position("AITrain_Coach")));

        // Flat out, the signal is still red.
        Start("Level1", Played());
        // At Drive's full speed the train reaches the red signal and the game ends with Signal
        // Missed on the fail popup.
        Countdown();
        Drive(10);
        Assert.Equal("Signal Missed", GameManager.failReason);
        Assert.True(Shown("popupBG2"));
        Assert.Equal("Signal Missed", Label("Fail_Reason_TXT"));

        // The left track runs into an obstruction; the crash ends the game with the sound off too.
        Start("Level1", Played("int SoundOnOff=1"));
        // SoundOnOff=1 turns sound off. The crash still spawns the blast, which is gone about a
        // second later, and the fail popup shows.
        Countdown();
        Do("click LeftRight_BTN.Point_Down", "slide LFT_RGT 0");
        Drive(8);
        Assert.Equal("Train Crash", GameManager.failReason);
        Assert.NotNull(GameObject.Find("Blast(Clone)"));
        Do("wait 1.1");
        Assert.Null(GameObject.Find("Blast(Clone)"));
        Assert.True(Shown("popupBG2"));
    }

    [Fact]
    public void InGameButtons()
    {
        Start("Level1", Played());
        var general = GeneralFunctions.instance;
        // Escape before the countdown ends shows popupBG5.
        Do("key Escape");
        Assert.True(Shown("popupBG5"));
        Countdown();
        // Pause sets timeScale to 0 and shows popupBG4; resume restores 1 and hides it.
        Do("click GeneralFunctions.buttonClicked pauseBtn");
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameManager.isGamePause);
        Assert.True(Shown("popupBG4"));
        Do("click GeneralFunctions.buttonClicked resumeBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("popupBG4"));
        Do("click GeneralFunctions.buttonClicked hornBtn");
        Assert.True(general.hornSound.isPlaying);
        Do("click GeneralFunctions.buttonClicked lightBtn");
        Assert.True(general.fogLight.activeSelf);
        Assert.Equal("lightOnOff1", general.lightImg.sprite.name);
        // Of the three train cameras, cameraBtn moves from the first to the second. Entering a
        // tunnel forces the third and disables CameraBtn; leaving it brings back the second and
        // re-enables the button.
        Do("click GeneralFunctions.buttonClicked cameraBtn");
        Assert.Equal(new[] { false, true, false }, general.variousTrainCamera.Select(c => c.enabled));
        Do("click GeneralFunctions.Camera_Tunnel_Enter");
        Assert.Equal(new[] { false, false, true }, general.variousTrainCamera.Select(c => c.enabled));
        Assert.False(Get<Button>("CameraBtn").interactable);
        Do("click GeneralFunctions.Camera_Tunnel_Exit");
        Assert.True(general.variousTrainCamera[1].enabled);
        Assert.True(Get<Button>("CameraBtn").interactable);
        // upgradeBtn loads HomeScene and opens popupBG1 instead of popupBG0.
        Do("click GeneralFunctions.buttonClicked upgradeBtn", "wait 0.1");
        Assert.Equal("HomeScene", Scene);
        Assert.True(Shown("popupBG1"));
        Assert.False(Shown("popupBG0"));
    }

    [Fact]
    public void Labels()
    {
        // Match 2, round 4 and two round wins come from the saved keys. The speed limit, the
        // stations and the level number come from Level1 itself.
        Start("Level1", Played("int Current_Match=2", "int Current_Round=4", "int player_win_for_Current_match_data=2"));
        Assert.Equal("0-50", Label("SpeedLimitTxt"));
        Assert.Equal(("DELHI", "PANJAB"), (Label("fromStationName"), Label("toStationName")));
        Assert.Equal(("Match 2", "Round 4"), (Label("Match"), Label("Round")));
        Assert.Equal("Round Wins: 2", Label("MatchName"));
        Assert.Equal("Level 1", Label("Level_No_Show"));
        Assert.Contains(Label("aiName"), text.aiNames);
        Assert.Equal("Train_Engine_IMG0", Get<RawImage>("Train_Img").texture.name);
        // BoostHint blinks: it is off at 0.52 s and on again about half a second later.
        var hint = Get<RawImage>("BoostHint");
        Do("wait 0.52");
        Assert.False(hint.enabled);
        Do("wait 0.5");
        Assert.True(hint.enabled);

        Start("Loading");
        Assert.Contains(Get<TextMeshProUGUI>("TipText").text, UnityEngine.Object.FindObjectOfType<tips>().tipsText);
    }

    [Fact]
    public void Scenery()
    {
        // No train type chosen yet: the engine keeps the first material.
        Assert.DoesNotContain("Exception", Start("Level1", Played()));
        // Start returns what the launch printed, so the check above covers exceptions thrown while
        // the level loads.
        Assert.Equal("Engine_Mat1", Get<Renderer>("Engine_Body").materials[1].name);
        var boat = Obj("Boat");
        Vector3 boatAt = boat.transform.position;
        Assert.Equal("walking", Get<Animation>("Passenger").played);
        Assert.Equal("Platform", Obj("Bench").tag);
        Assert.Equal("NEW_Matirial1", Get<Renderer>("Coach_Body").materials[1].name);
        var halo = (Behaviour)Obj("RedLight").GetComponent("Halo");
        GameObject blink = Obj("SignalBlink").GetComponent<SignalControlScript>().signalObject;
        // At 0.52 s the red light's halo and the signal's blink object are on; half a second later
        // both are off.
        Do("wait 0.52");
        Assert.True(halo.enabled);
        Assert.True(blink.activeSelf);
        Assert.InRange(Obj("Windmill").transform.eulerAngles.z, 40, 55);
        // The skybox rotation is expected to be twice the game time, to three decimals.
        Assert.Equal(Time.time * 2, RenderSettings.skybox.GetFloat("_Rotation"), 3);
        Assert.True(Position("Passenger").z > 0.9f);
        Vector3 scale = Obj("NextButton").transform.localScale;
        Do("wait 0.5");
        Assert.NotEqual(scale, Obj("NextButton").transform.localScale);
        Assert.False(halo.enabled);
        Assert.False(blink.activeSelf);

        Countdown();
        Drive(8, () => Position("Train").z > 135);
        Assert.NotEqual(boatAt, boat.transform.position);
        Assert.NotEqual(0, Obj("Wheel").transform.eulerAngles.z);

        // PlayerRotation 0.5 0.5 tilts the orbit camera to x 359.5. After Last_Rotation, a
        // zero-input call keeps that pitch, with y at 340. For TouchScreen_Control, an input of 1
        // turns y to 6 degrees.
        Do("click RCC_CameraOrbit.PlayerRotation 0.5 0.5");
        Assert.Equal(359.5f, Obj("OrbitCamera").transform.eulerAngles.x, 1);
        Do("click RCC_CameraOrbit.Last_Rotation", "click RCC_CameraOrbit.PlayerRotation 0 0");
        Assert.Equal(359.5f, Obj("OrbitCamera").transform.eulerAngles.x, 1);
        Assert.Equal(340f, Obj("OrbitCamera").transform.eulerAngles.y, 1);
        Do("click TouchScreen_Control.PlayerRotation 1 0");
        Assert.Equal(6, Obj("TouchScreen_Control").transform.eulerAngles.y, 2);
    }

    [Fact]
    public void Ads()
    {
        Start("HomeScene");
        var ads = FBAds.instance;
        // The interstitial shows and closes, and exactly one new load is printed, so closing it
        // does not trigger another load.
        string output = Output("click GeneralFunctions.ShowAds");
        Assert.Contains("Ad shown: interstitial interstitial-placement", output);
        Assert.Contains("Interstitial ad did close.", output);
        // One new ad, loaded as the shown one goes; closing it loads no other.
        Assert.Single(output.Split('\n'), line => line.StartsWith("Interstitial ad loaded."));
        output = Output("click GeneralFunctions.ShowAds", "click FBAds.ShowRewardedVideo", "click FBAds.ShowRewardedVideo");
        Assert.Contains("Ad shown: interstitial", output);
        Assert.Equal(2, output.Split('\n').Count(line => line.StartsWith("Ad shown: rewarded video")));

        // Paying for level 1 and opening it reaches Level1 after Loading. FBAds.instance is the
        // same object and only one FBAds exists, so the ad manager carries over the scene change
        // without a second copy.
        Do("click GeneralFunctions.levelSelect 1", "click Engine_UPGRADE.BT_LVL_Require_XP_Claim", "click Engine_UPGRADE.BT_LVL_Require_XP", "wait 2.5");
        Assert.Equal("Level1", Scene);
        Assert.Same(ads, FBAds.instance);
        Assert.Single(Engine.SceneObjects, g => g.GetComponent<FBAds>() != null);

        // Going home from the pause menu shows an interstitial on the way back to HomeScene.
        Do("click GeneralFunctions.buttonClicked pauseBtn");
        Assert.Contains("Ad shown: interstitial", Output("click GeneralFunctions.home", "wait 0.1"));
        Assert.Equal("HomeScene", Scene);
    }

    [Fact]
    public void TouchControlsKitDemo()
    {
        Start("TwoD");
        // A touch spawns rocket(Clone) moving at 20 along x and triggers Shoot. After 0.5 s it is
        // near x 11, and by 0.8 s it has been destroyed. After Flip, the next rocket moves at −20
        // and is turned 180 degrees.
        Do("touch shootButton");
        var rocket = GameObject.Find("rocket(Clone)");
        Assert.Equal(new Vector2(20, 0), rocket.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal("Shoot", Get<Animator>("Player").trigger);
        Do("wait 0.5");
        Assert.InRange(rocket.transform.position.x, 10.5f, 11.5f);
        Do("wait 0.3");
        Assert.False(rocket);

        Do("click Examples.TwoDPlayerControl.Flip", "touch shootButton");
        rocket = GameObject.Find("rocket(Clone)");
        Assert.Equal(new Vector2(-20, 0), rocket.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(180, rocket.transform.eulerAngles.z, 1);
    }
}

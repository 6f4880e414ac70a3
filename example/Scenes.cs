// The scenes, set up in code as a scene file would hold them: the objects with the scripts, their names,
// tags, positions, colliders, prefabs, initial active states and links. Fill gives every script's unset
// serialized fields placeholder objects named after the field, so that a scene names only what matters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Examples;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each builder lays out objects with the small helpers at the bottom, sets the links the scripts
/// need and ends with Finish, so placeholders go only into fields still unset at that point; a
/// field that must stay null is cleared after Finish.
/// </summary>
public static class Scenes
{
    /// <summary>Length of a placeholder array: enough for every index the scripts use.</summary>
    const int ArrayLength = 10;
    /// <summary>The track runs along z; each level's rounds end at these distances.</summary>
    static readonly float[] RoundAt = { 1000, 1100, 1200, 1300, 1400 };
    /// <summary>
    /// Points run up to and including this distance, and the last two detectors sit 60 and 20
    /// before it, at 1440 and 1480.
    /// </summary>
    const float TrackEnd = 1500;
    /// <summary>Arrays that the scripts index less far than ArrayLength.</summary>
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        ["Fill_Bar"] = 4, ["UPG_BT_Fill_Bar"] = 3, ["BUY_TXT_Value"] = 3, ["Upgrade_BT"] = 3, ["Selection_Title"] = 2,
        ["Total_Star_TXT"] = 2, ["detailsTxt"] = 1, ["changeSoundButtons"] = 4, ["lightOnOff"] = 2, ["totalMusic"] = 2,
    };

    public static void Register()
    {
        Engine.RegisterScene("HomeScene", Home);
        Engine.RegisterScene("Loading", Loading);
        // Each name in text.levelname gets the same Level builder, which receives the scene name
        // and changes its layout by it.
        foreach (string level in text.levelname) Engine.RegisterScene(level, Level);
        Engine.RegisterScene("TrainScene", TrainScene);
        Engine.RegisterScene("TwoD", TwoD);
    }

    static void Home(string scene)
    {
        // Shared comes first, so the camera, sound manager and ads are created before the scene's
        // own objects.
        Shared();
        Obj("MusicPlayer", null, typeof(AudioSource), typeof(MusicPlayer));
        GeneralFunctions general = Menus();

        var upgrade = Obj("Engine_UPGRADE", null, typeof(Engine_UPGRADE)).GetComponent<Engine_UPGRADE>();
        // Parts given the upgrade as parent become children of its object; Obj accepts a component
        // and uses its transform.
        upgrade.Video_IMG = Obj("Video_IMG", upgrade, typeof(Scalling));
        upgrade.Video_IMG2 = Obj("Video_IMG2", upgrade, typeof(Scalling));
        upgrade.FreeXP_BT = Obj("FreeXP_BT", upgrade, typeof(Button), typeof(Animation)).GetComponent<Button>();
        upgrade.FreeXP_BT2 = Obj("FreeXP_BT2", upgrade, typeof(Button), typeof(Animation)).GetComponent<Button>();
        upgrade.Next_BT_Arrow = Obj("Next_BT_Arrow", upgrade, typeof(MoveObject));
        upgrade.Buy_Canvas = Hidden("Buy_Canvas", upgrade);
        upgrade.LVL_Require_XP_Canvas = Hidden("LVL_Require_XP_Canvas", upgrade);
        upgrade.Setting_Canvas = Hidden("Setting_Canvas", upgrade);
        upgrade.Info_Canvas = Hidden("Info_Canvas", upgrade);

        var reward = Obj("Daily_Reward", null, typeof(Daily_Reward)).GetComponent<Daily_Reward>();
        reward.DailyXP_Canvas = Obj("DailyXP_Canvas", reward);
        // The button is parented to the canvas's transform, so it sits inside the daily reward
        // canvas rather than beside it.
        reward.FREE_XP_BTN = Obj("FREE_XP_BTN", reward.DailyXP_Canvas.transform, typeof(Button));

        var levels = Obj("Level_Manager", null, typeof(Level_Manager)).GetComponent<Level_Manager>();
        // Adding RectTransform at construction makes the object's transform a RectTransform, which
        // the cast needs.
        levels.Level_Panel = (RectTransform)Obj("Level_Panel", levels, typeof(RectTransform)).transform;
        // Ten level buttons under the panel; the markers on the next line use the same index, so
        // marker i is a hidden child of button i.
        levels.LVL_BTN = Enumerable.Range(0, 10).Select(i => Obj("LVL_BTN" + i, levels.Level_Panel, typeof(Button), typeof(RawImage)).GetComponent<Button>()).ToArray();
        levels.SelectedLvl_Obj = Enumerable.Range(0, 10).Select(i => Hidden("SelectedLvl_Obj" + i, levels.LVL_BTN[i])).ToArray();
        Obj("EarnStarScript", null, typeof(EarnStarScript));

        // Made before the carousel, so that its Escape closes the carousel before the carousel's own Escape runs.
        var panels = Obj("panelmanager", null, typeof(panelmanager)).GetComponent<panelmanager>();
        var tournaments = Obj("TournamentPanel", null, typeof(TournamentManager)).GetComponent<TournamentManager>();
        // Set writes the field by reflection, non-public fields included, with three buttons named
        // "1", "2" and "3".
        Set(tournaments, "Tournaments", new[] { "1", "2", "3" }.Select(n => Obj(n, tournaments, typeof(Button), typeof(Image)).GetComponent<Button>()).ToArray());
        tournaments.panelholder = Obj("panelholder", tournaments);
        tournaments.panels = Enumerable.Range(1, 3).Select(i => Obj("TournamentCard" + i, tournaments.panelholder.transform, typeof(Image))).ToArray();
        tournaments.notCurrentTournamnet = Hidden("notCurrentTournamnet", tournaments);
        tournaments.confirmationPanel = Hidden("confirmationPanel", tournaments);
        tournaments.homepanel = Hidden("homepanel", null);
        // Card t, from 1 to 3, is built inside TournamentCard t, that is panels[t - 1], and gets
        // five hidden checkmarks for each of its three matches.
        for (int t = 1; t <= 3; t++)
        {
            var card = Obj("tournamentGuiManager" + t, tournaments.panels[t - 1], typeof(tournamentGuiManager)).GetComponent<tournamentGuiManager>();
            card.tournament = t;
            card.match1 = Checkmarks("match1_", card);
            card.match2 = Checkmarks("match2_", card);
            card.match3 = Checkmarks("match3_", card);
        }

        // The settings panel is the same object as the upgrade's Setting_Canvas, so both scripts
        // refer to one canvas.
        panels.settingpanel = upgrade.Setting_Canvas;
        panels.tournamentpanel = tournaments.gameObject;
        panels.exitpanel = Hidden("exitpanel", panels);
        panels.rateuspanel = Hidden("rateuspanel", panels);
        panels.sharepanel = Hidden("sharepanel", panels);

        Obj("Enable_Time_Lbl", null, typeof(Text), typeof(Enable_Time_Lbl));
        Obj("HomeTrain", null, typeof(Rotate_OBJ)).GetComponent<Rotate_OBJ>().level = true;
        Obj("PlayGlow", null, typeof(RawImage), typeof(Image_Open_Close));
        Obj("PlayArrow", null, typeof(MoveObject));
        Obj("PlayButton", null, typeof(Button), typeof(Scalling));
        Finish();
    }

    static void Loading(string scene)
    {
        Shared();
        Obj("Loading_Script", null, typeof(Loading_Script));
        var tips = Obj("tips", null, typeof(tips)).GetComponent<tips>();
        tips.text = Obj("TipText", tips, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        tips.tipsText = new[] { "Tap fast to speed up", "Fill the bars for a boost", "Throw oil at the other train" };
        Finish();
    }

    /// <summary>One builder for Level0 … Level8; the scripts tell the levels apart by name.</summary>
    static void Level(string scene)
    {
        Shared();
        GeneralFunctions general = Menus();
        // popupBG[4] is the one Racing later makes the pause panel, so this sound toggle lives in
        // the pause popup; the fail reason and the complete dialog go into popups 2 and 3.
        Obj("soundOnOff", general.popupBG[4].transform, typeof(soundOnOff)).GetComponent<soundOnOff>().pause = true;
        Label("Fail_Reason_TXT", general.popupBG[2].transform);
        var complete = Obj("Complete_Dialog", general.popupBG[3].transform, typeof(Complete_Dialog)).GetComponent<Complete_Dialog>();
        complete.BT_DoubleXP = Obj("BT_DoubleXP", complete, typeof(Button), typeof(Scalling)).GetComponent<Button>();

        // The player's train on the points tagged "demo", with a round-path follower ahead of it.
        GameObject train = Obj("Train", null, typeof(NewTrain));
        train.tag = "train";
        // The train's own collider is solid, not a trigger, with radius 1; the Engine_New child
        // has radius 0.5.
        Collide(train, 1, false);
        Collide(Obj("Engine_New", train), 0.5f, false);
        var body = Obj("Engine_Body", train, typeof(Renderer), typeof(Texture_Change));
        body.GetComponent<Renderer>().materials = new[] { Asset<Material>("Engine_Paint"), Asset<Material>("Engine_Livery") };
        // Three replacement materials, Engine_Mat1 to Engine_Mat3, besides the two the renderer
        // starts with.
        body.GetComponent<Texture_Change>().NEW_Matirial = Enumerable.Range(1, 3).Select(i => Asset<Material>("Engine_Mat" + i)).ToArray();
        var coach = Obj("Coach_Body", train, typeof(Renderer), typeof(Couch_Texture));
        coach.GetComponent<Renderer>().materials = new[] { Asset<Material>("Coach_Paint"), Asset<Material>("Coach_Livery") };
        Obj("Wheel", train, typeof(Rotate_OBJ));
        // The follower is the train's child, 4 ahead of it at z 4, with a trigger of radius 7.
        GameObject follower = At(Obj("RoundPathFollower", train, typeof(RoundPathFollower)), 0, 0, 4);
        Collide(follower, 7);
        // With the default start, "demo" points run from z 20 to 1500 every 20 at x 0: 75 points.
        Points("demo", z => 0);
        // The junction; Level0, the tutorial, has none (LeftRight_BTN leaves its train unset there).
        bool junction = scene != "Level0";
        if (junction)
        {
            // Starting at 110, the branch points are 110, 130 … 1490, 70 per branch, at x 4 on the
            // right and -3 on the left.
            Points("FirstRight", z => 4, 110);
            Points("FirstLeft", z => -3, 110);
        }

        // The round loop near the start.
        Collide(At(Obj("roundstart"), 0, 0, 25), 2, false);
        // Each pair is the x then the z of a turn point between roundstart at 25 and roundend at
        // 49.
        float[][] loop = { new float[] { 2, 31 }, new float[] { 3, 37 }, new float[] { 2, 43 } };
        foreach (float[] p in loop) Collide(At(Tagged(Obj("turn"), "turn"), p[0], 0, p[1]), 2, false);
        Collide(At(Obj("roundend"), 0, 0, 49), 2, false);

        // The racing AI train on the points tagged "aipath".
        GameObject ai = At(Obj("RACING_AITrain", null, typeof(RACING_AITrainScript)), -6, 0, 0);
        ai.tag = "aitrain";
        Collide(ai, 5.5f);
        Points("aipath", z => -6);
        var racing = ai.GetComponent<RACING_AITrainScript>();
        // Two coaches behind the AI train at z -6 and -12, on its x of -6.
        racing.Coach = Enumerable.Range(1, 2).Select(i => At(Obj("RACING_AI_Coach" + i, null, typeof(RACING_AI_Coach)), -6, 0, -6 * i)).ToArray();
        // This has to follow the aipath Points call above: each coach follows every object tagged
        // aipath that exists at this moment.
        foreach (GameObject c in racing.Coach) c.GetComponent<RACING_AI_Coach>().path = GameObject.FindGameObjectsWithTag("aipath").Select(g => g.transform).ToArray();

        // Triggers along the track.
        for (int r = 0; r < 5; r++) Detector("Round" + (r + 1), -1, RoundAt[r], 5);
        Detector("80", 0, 60, 2);
        Collide(At(Obj("MinSpeed", null, typeof(Min_SpeedLimit)), 0, 0, 60), 2).GetComponent<Min_SpeedLimit>().Min_Speed_Limit = 20;
        Collide(At(Obj("NextStation", null, typeof(Train_NextStation)), 0, 0, 70), 2);
        Detector("Racing_AI_Speed_Decrese", -6, 60, 1);
        Detector("RightHandOn", 2, 85, 3);
        Detector("RightHandOff", 2, 95, 3);
        if (junction)
        {
            // Detector returns its object, so STOP_TURN is added beside the TrainDetectingScript;
            // both branch detectors share the spot at z 100.
            Detector("FirstRight", 0, 100, 3).AddComponent<STOP_TURN>();
            Detector("FirstLeft", 0, 100, 3).AddComponent<STOP_TURN>();
            Collide(At(Obj("FirstRight", null, typeof(STOP_TURN)), 0, 0, 125), 1);
        }
        Detector("Obstruct", -3, 140, 1.5f);
        Detector("BoatStart", 2, 120, 3);
        Detector("PlaneStart", 2, 130, 3);
        Detector("AITrainStart", 2, 110, 3);
        Detector("Racing_AI_STOP", -6, 175, 1);
        Detector("AITrainStop", 2, 190, 3);
        Detector("Complet", 0, 195, 6);
        Detector("TrainEndPoint", 0, TrackEnd - 60, 6);
        Detector("GameOver", 0, TrackEnd - 20, 6);

        // The signal: a red light until the signal's own train passes "SignalOn", about 2.8 s after the player
        // passes "AITrainStart" 70 before the signal: flat out (35 a second) the player gets there red, slowly green.
        GameObject boat = At(Obj("Boat", null, typeof(AITrainScript)), 40, 0, 100);
        // Boat and plane get three points each, at z 100, 200 and 300 on their own x and height.
        Path(boat.GetComponent<AITrainScript>(), new[] { 100f, 200f, 300f }.Select(z => new Vector3(40, 0, z)));
        GameObject plane = At(Obj("Plane", null, typeof(AITrainScript)), 0, 60, 100);
        Path(plane.GetComponent<AITrainScript>(), new[] { 100f, 200f, 300f }.Select(z => new Vector3(0, 60, z)));
        GameObject redLight = At(Obj("RedLight", null, typeof(Halo), typeof(RedLight)), 3, 5, 180);
        // Red and green lights share the spot (3, 5, 180); only the red one starts active.
        GameObject greenLight = At(Hidden("GreenLight", null), 3, 5, 180);
        // The signal's trigger has radius 3 and holds a link to the green light.
        Collide(At(Obj("Signal", null, typeof(Signal_Missing)), 2, 0, 180), 3).GetComponent<Signal_Missing>().Green_Light = greenLight;
        GameObject signalTrain = At(Obj("AITrain", null, typeof(AITrainScript)), -15, 0, 65);
        Collide(signalTrain, 1, false);
        var signal = signalTrain.GetComponent<AITrainScript>();
        // Forty points every 10 along x -15, from z 75 to 465.
        Path(signal, Enumerable.Range(1, 40).Select(i => new Vector3(-15, 0, 65 + 10 * i)));
        signal.redLight = redLight;
        signal.greenLight = greenLight;
        // Path set Coach to an empty array, so the coach is assigned only after it; the other
        // order would lose the coach. It starts 8 behind the train and follows the same point
        // array.
        signal.Coach = new[] { At(Obj("AITrain_Coach", null, typeof(AI_Coach)), -15, 0, 57) };
        signal.Coach[0].GetComponent<AI_Coach>().path = signal.path;
        Detector("SignalOn", -15, 165, 2);
        Detector("Racing_AI_START", -15, 170, 2);

        // The managers and the controls.
        GamePlayManager play = Racing(general);
        play.blastObject = Engine.MakePrefab(Obj("Blast", null, typeof(Animation)));
        play.cylenderObject = train;
        play.boatObject = boat;
        play.FlyingPlaneObj = plane;
        play.Racing_Train_Obj = ai;
        play.rightHandObject = Hidden("rightHandObject", play);
        play.leftHandObject = Hidden("leftHandObject", play);

        var steering = Obj("LeftRight_BTN", null, typeof(LeftRight_BTN)).GetComponent<LeftRight_BTN>();
        steering.LFT_RGT = Obj("LFT_RGT", steering, typeof(Slider)).GetComponent<Slider>();
        // The steering slider starts at 5 with a maximum of 10.
        steering.LFT_RGT.maxValue = 10;
        steering.LFT_RGT.value = 5;
        steering.numberOfRightTurns[0] = "First";
        steering.numberOfLeftTurns[0] = "First";
        foreach (string button in new[] { "LBtn", "RBtn", "CameraBtn" }) Obj(button, null, typeof(Button), typeof(Image));

        GameObject roundPanel = Hidden("roundPanel", null);
        roundPanel.AddComponent<roundCompletePanel>();
        Label("Exc_Percent_TXT", roundPanel.transform);
        var winText = Obj("winText", roundPanel, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        // Every detector exists by this point, so all of them share the one hidden roundPanel and
        // its winText; a detector made later would get placeholders from Finish instead.
        foreach (TrainDetectingScript detector in All<TrainDetectingScript>())
        {
            detector.roundPanel = roundPanel;
            detector.winText = winText;
        }

        var distance = Obj("Station_Distance_Count", null, typeof(Station_Distance_Count)).GetComponent<Station_Distance_Count>();
        // GameObject.Find sees only active objects; the five Round detectors are active, so
        // Station[i] is Round(i + 1).
        distance.Station = Enumerable.Range(1, 5).Select(i => GameObject.Find("Round" + i).transform).ToArray();
        distance.Train = train.transform;
        distance.Aitrain = ai.transform;
        distance.minimap = new[] { "PlayerMinimap", "AIMinimap" }.Select(n => Obj(n, distance, typeof(Slider)).GetComponent<Slider>()).ToArray();

        foreach (string name in new[] { "SpeedLimitTxt", "aiName", "fromStationName", "toStationName", "MatchName", "Match", "Round", "Level_No_Show" })
            Label(name, null);

        // Scenery.
        Obj("Sky", null, typeof(Sky_Rotation));
        Obj("Windmill", null, typeof(CFX_AutoRotate)).GetComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
        Obj("SignalBlink", null, typeof(SignalControlScript));
        Obj("Passenger", null, typeof(Animation), typeof(Character_Animation)).GetComponent<Character_Animation>().Walk = true;
        GameObject platform = Obj("Platform", null, typeof(TagChanger));
        platform.GetComponent<TagChanger>().TagName = "Platform";
        Obj("Bench", Obj("Benches", platform));
        Obj("OrbitCamera", null, typeof(RCC_CameraOrbit)).GetComponent<RCC_CameraOrbit>().target = train.transform;
        Obj("TouchScreen_Control", null, typeof(TouchScreen_Control));
        Obj("Train_Img", null, typeof(RawImage), typeof(Train_Img));
        Obj("Player_EngineType_Check", null, typeof(Player_EngineType_Check));
        Obj("MovePoint", null, typeof(MovePoint));
        Obj("BoostHint", null, typeof(RawImage), typeof(Image_Open_Close)).GetComponent<Image_Open_Close>().RAW_IMG_ON_OFF = true;
        Obj("NextArrow", null, typeof(MoveObject));
        Obj("NextButton", null, typeof(Button), typeof(Scalling));
        Finish();
    }

    static void TrainScene(string scene)
    {
        Shared();
        GeneralFunctions general = Menus();
        GamePlayManager play = Racing(general);

        // GamePlayManager's taps and slow-down read the "train"'s NewTrain; here TrainScript drives, so NewTrain is off.
        GameObject train = Tagged(Obj("Train", null, typeof(AudioSource), typeof(TrainScript), typeof(NewTrain)), "train");
        train.GetComponent<NewTrain>().enabled = false;
        Collide(train, 1, false);
        // Three routes, point for point: straight until the right turn, then right, then left again.
        var script = train.GetComponent<TrainScript>();
        script.totalTurns = "1R2L";
        // Route makes 20 points at z 10 to 200, each at the x its function gives for that z, named
        // Straight1, Straight2 and so on.
        Transform[] Route(string name, Func<float, float> x) =>
            Enumerable.Range(1, 20).Select(i => At(Obj(name + i), x(10 * i), 0, 10 * i).transform).ToArray();
        script.firstRightPath = Route("Straight", z => 0);
        // RightRoute stays at x 0 up to z 50, then moves to x 5: its sixth point is at (5, 0, 60).
        script.firstLeftPath = Route("RightRoute", z => z <= 50 ? 0 : 5);
        // LeftRoute is at x 0 up to z 50, 5 from 60 to 100 and 2 from 110 on; ToList is needed
        // because path holds a List.
        script.path = Route("LeftRoute", z => z <= 50 ? 0 : z <= 100 ? 5 : 2).ToList();
        // The two detectors sit where the routes part: x 0 at z 50 and x 5 at z 100.
        Detector("FirstRight", 0, 50, 3);
        Detector("FirstLeft", 5, 100, 3);
        foreach (string button in new[] { "LBtn", "RBtn" }) Obj(button, null, typeof(Button), typeof(Image));
        Finish();
        // This comes after Finish because Finish gives an unset GameObject field a placeholder;
        // set earlier, the null would be filled again.
        play.Racing_Train_Obj = null; // no racing AI train here; GamePlayManager starts one only if it is set
    }

    static void TwoD(string scene)
    {
        // The 2D scene skips Shared, so there is no camera, sound manager or ads, only the player,
        // its gun and the rocket prefab.
        GameObject player = Obj("Player", null, typeof(Animator), typeof(TwoDPlayerControl));
        // The gun is the player's child, placed at (1, 0.5, 0) in world space.
        GameObject gun = At(Obj("Gun", player, typeof(TwoDGun)), 1, 0.5f, 0);
        GameObject rocket = Engine.MakePrefab(Obj("rocket", null, typeof(Rigidbody2D), typeof(rocketLifetime)));
        // The gun is linked to the prefab's Rigidbody2D, not to the prefab object itself.
        gun.GetComponent<TwoDGun>().rocket = rocket.GetComponent<Rigidbody2D>();
        Finish();
    }

    /// <summary>The sound player and the ads, kept across scenes; a scene's second copy destroys itself.</summary>
    static void Shared()
    {
        Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        var sound = Obj("SOUND", null, typeof(Sound_Manager), typeof(Counter)).GetComponent<Sound_Manager>();
        sound.LVL_Require_XP_Canvas = Hidden("LVL_Require_XP_Canvas", sound);
        sound.Not_Enough_Can = Hidden("Not_Enough_Can", sound);
        var ads = Obj("FBAds", null, typeof(FBAds)).GetComponent<FBAds>();
        ads.Bannerid = "banner-placement";
        ads.Interstitialid = "interstitial-placement";
        ads.Rewardvideoid = "rewarded-placement";
    }

    /// <summary>GeneralFunctions with its six popups hidden and its sound and music buttons.</summary>
    static GeneralFunctions Menus()
    {
        var general = Obj("GeneralFunctions", null, typeof(GeneralFunctions)).GetComponent<GeneralFunctions>();
        // Six popups, popupBG0 to popupBG5, all hidden; Level uses 2, 3 and 4, and Racing makes 4
        // the pause panel.
        general.popupBG = Enumerable.Range(0, 6).Select(i => Hidden("popupBG" + i, general)).ToArray();
        general.soundButton = Obj("soundButton", general, typeof(Image));
        general.musicButton = Obj("musicButton", general, typeof(Image));
        general.tournament_panel = Hidden("tournament_panel", general);
        return general;
    }

    /// <summary>A race's three train cameras and pause popup, and GamePlayManager with its speed slider and countdown.</summary>
    static GamePlayManager Racing(GeneralFunctions general)
    {
        general.variousTrainCamera = Enumerable.Range(0, 3).Select(i => Obj("TrainCamera" + i, general, typeof(Camera)).GetComponent<Camera>()).ToArray();
        // This reads popupBG, so Menus must have filled it first.
        general.pause_panel = general.popupBG[4];
        var play = Obj("GamePlayManager", null, typeof(GamePlayManager)).GetComponent<GamePlayManager>();
        play.gameObject.tag = "gameplaymanager";
        play.speedUpSlider = Obj("SpeedSlider", play, typeof(Slider)).GetComponent<Slider>();
        play.speedUpSlider.maxValue = 10;
        // Each change of the slider's value, such as one from the slide command, calls
        // trainSpeedslider.
        play.speedUpSlider.onValueChanged.AddListener(v => play.trainSpeedslider());
        play.countdown = Obj("countdown", play, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        play.roundpanel = Hidden("roundpanel", play);
        play.matchround = Hidden("matchround", play);
        return play;
    }

    /// <summary>
    /// Five hidden checkmarks named after the prefix with 1 to 5, such as match1_1 to match1_5,
    /// each given an Image.
    /// </summary>
    static GameObject[] Checkmarks(string name, Component owner) =>
        Enumerable.Range(1, 5).Select(i => Hidden(name + i, owner)).Select(g => { g.AddComponent<Image>(); return g; }).ToArray();

    static GameObject Detector(string name, float x, float z, float radius)
    {
        // A detector is a TrainDetectingScript with a trigger collider of the given radius at
        // height 0.
        GameObject go = At(Obj(name, null, typeof(TrainDetectingScript)), x, 0, z);
        Collide(go, radius);
        return go;
    }

    static void Points(string tag, Func<float, float> x, float from = 20)
    {
        // Names join tag and distance, such as "demo_20"; each point also gets the tag, which is
        // how the AI coaches find their path.
        for (float z = from; z <= TrackEnd; z += 20) At(Tagged(Obj(tag + "_" + z), tag), x(z), 0, z);
    }

    static void Path(AITrainScript script, IEnumerable<Vector3> points)
    {
        // Points are named after the script's object with an index, such as Boat_Point0; Coach
        // becomes an empty array, so Fill leaves it empty instead of creating placeholder coaches.
        script.path = points.Select((p, i) => At(Obj(script.name + "_Point" + i), p.x, p.y, p.z).transform).ToArray();
        script.Coach = new GameObject[0];
    }

    static void Label(string name, Transform parent) => Obj(name, parent, typeof(Text), typeof(TextLabelUpdateScript));

    static GameObject Obj(string name, Object parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        // A null parent leaves the object at the root; a GameObject or a Component parent gives
        // the transform to attach to.
        Transform above = parent is GameObject g ? g.transform : (parent as Component)?.transform;
        // SetParent with false keeps the new object's local values, so it starts at its parent's
        // position until At moves it.
        if (!(above is null)) go.transform.SetParent(above, false);
        return go;
    }

    static GameObject Hidden(string name, Object parent)
    {
        GameObject go = Obj(name, parent);
        // Hidden objects start inactive, so GameObject.Find, as used by Host's commands, does not
        // see them while they stay hidden.
        go.SetActive(false);
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float z)
    {
        // Sets the world position, not the local one, for children as well.
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    static GameObject Collide(GameObject go, float radius, bool trigger = true)
    {
        // The collider is a trigger by default, as detectors need; trains and loop points pass
        // false for a solid one.
        Collider c = go.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Collects every component of type T on the scene's objects at the time of the call.
    /// </summary>
    static T[] All<T>() => Engine.SceneObjects.SelectMany(g => g.GetComponents<T>()).ToArray();

    static T Asset<T>(string name) where T : Object, new() => new T { name = name };

    /// <summary>
    /// Reflection finds the named field whether or not it is public.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>Fills every script's unset serialized fields with placeholders named after the field.</summary>
    static void Finish()
    {
        // All takes its list before any filling, and placeholders never carry scripts, so each
        // script is filled once.
        foreach (MonoBehaviour script in All<MonoBehaviour>()) Fill(script);
    }

    static void Fill(MonoBehaviour script)
    {
        // Walks from the script's own class up to MonoBehaviour with declared fields only at each
        // level, so private fields of base classes are visited too.
        for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields Unity would serialize count: public ones or those marked
                // SerializeField.
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                Type type = f.FieldType, element = type.GetElementType();
                object value = f.GetValue(script);
                // Null strings become empty, null entries of an existing string array become
                // empty, and a null List becomes a new empty one.
                if (type == typeof(string) && value == null) f.SetValue(script, "");
                else if (type == typeof(string[]) && value is string[] texts) for (int i = 0; i < texts.Length; i++) texts[i] ??= "";
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && value == null) f.SetValue(script, Activator.CreateInstance(type));
                else if (type.IsArray && Placeable(element))
                {
                    // An existing array keeps its length and gets placeholders only in null slots;
                    // a null array gets its length from Lengths or 10, so a null Fill_Bar becomes
                    // four objects, Fill_Bar0 to Fill_Bar3.
                    var array = (Array)value ?? Array.CreateInstance(element, Lengths.TryGetValue(f.Name, out int length) ? length : ArrayLength);
                    for (int i = 0; i < array.Length; i++) if (array.GetValue(i) == null) array.SetValue(Placeholder(element, f.Name + i, script), i);
                    f.SetValue(script, array);
                }
                else if (Placeable(type) && value == null) f.SetValue(script, Placeholder(type, f.Name, script));
            }
    }

    /// <summary>
    /// Engine objects and assets qualify but scripts do not, so script references are never filled.
    /// </summary>
    static bool Placeable(Type type) => type != null && typeof(Object).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type);

    static object Placeholder(Type type, string name, MonoBehaviour owner)
    {
        // A GameObject field gets a new child of the script's object, named after the field.
        if (type == typeof(GameObject)) return Obj(name, owner);
        // Assets such as materials are created with their parameterless constructor and given the
        // field's name.
        if (!typeof(Component).IsAssignableFrom(type))
        {
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        // RectTransform is added at construction so the child's transform is one; any Transform
        // field gets that child's transform, and other components are added to the child.
        GameObject go = Obj(name, owner, type == typeof(RectTransform) ? new[] { type } : new Type[0]);
        return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
    }
}

/*
 * Holds game-wide state as static fields shared across scripts, and wraps PlayerPrefs for
 * persistent progress and settings. Unlock progress uses separate keys chosen by the TRAIN_TYPE
 * preference, so the two train types track unlocked levels independently. Stars are stored per
 * level under a key built from the level number. The boolean getters treat the unset default of 0
 * as true, so first run, music and sound all start enabled without any setup.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;


public static class GameManager
{
    #region State

    /// <summary>
    /// These statics keep their values across scene loads until some code assigns them again.
    /// </summary>
    public static bool isGameOver = false;
    public static bool isGamePause = false;
    public static bool isTrainStop = false;
    public static bool isGameCompleted = false;

    public static bool isFirstRightTurn = false;
    public static bool isSecondRightTurn = false;
    public static bool isThridRightTurn = false;
    public static bool isFourthRightTurn = false;

    public static bool isFirstLeftTurn = false;
    public static bool isSecondLeftTurn = false;
    public static bool isThirdLeftTurn = false;

    public static int speed = 0;
    public static int levelNo = 0;
    public static int speedLimit = 50;
    public static int speedLimit_Min = 0;
    public static int totalStartion = 50;
    public static int accuracy = 0;
    public static int Lvl_XP = 0;

    public static string newStationName = string.Empty;
    public static string fromStationName = string.Empty;
    public static string toStationName = string.Empty;
    public static string failReason = string.Empty;
    public static string msgDisplay = string.Empty;
    public static string totalTimeDisplay = string.Empty;
    public static string gameURL = "https://play.google.com/store/apps/details?id=" + Application.identifier;

    #endregion

    #region Getter Setter

    #region Game On First Time

    /// <summary>
    /// Writes 1 only while the key is still 0, after which isFirstTimeRun returns false.
    /// </summary>
    public static void setFirstTimeRun()
    {
        if (isFirstTimeRun())
        {
            PlayerPrefs.SetInt("FirstTimeRun", 1);
        }
    }

    public static bool isFirstTimeRun()
    {
        if (PlayerPrefs.GetInt("FirstTimeRun") == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region Game Unlocked

    public static void setLevelUnlocked(int val)
    {
        // TRAIN_TYPE 1 uses UnlockedLevel. Any other value, including an unset 0, uses
        // UnlockedLevel_PAK, and getLevelUnlocked follows the same rule.
        if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
        {
            PlayerPrefs.SetInt("UnlockedLevel", val);
        }
        else
        {
            PlayerPrefs.SetInt("UnlockedLevel_PAK", val);
        }
    }

    public static int getLevelUnlocked()
    {
        if (PlayerPrefs.GetInt("TRAIN_TYPE") == 1)
        {
            return PlayerPrefs.GetInt("UnlockedLevel");
        }
        else
        {
            return PlayerPrefs.GetInt("UnlockedLevel_PAK");
        }
    }
    #endregion

    #region Star set get

    public static void setStarCalculate(int lvlNo, int star)
    {
        // For example, level 3 is stored under "levelNo3totalStar", and a level never set reads
        // back as 0.
        PlayerPrefs.SetInt("levelNo" + lvlNo + "totalStar", star);
    }

    public static int getStarCalculate(int lvlNo)
    {
        return PlayerPrefs.GetInt("levelNo" + lvlNo + "totalStar");
    }

    #endregion

    #region Music Sounds
    /// <summary>
    /// Returns true when MusicOnOff is 0. Passing 0 to setMusicOnOff therefore turns music on, and
    /// any other value turns it off.
    /// </summary>
    public static bool isMusicOnOff()
    {
        if (PlayerPrefs.GetInt("MusicOnOff") == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void setMusicOnOff(int val)
    {
        PlayerPrefs.SetInt("MusicOnOff", val);
    }

    /// <summary>
    /// Same rule as music, using SoundOnOff.
    /// </summary>
    public static bool isSoundOnOff()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void setSoundOnOff(int val)
    {
        PlayerPrefs.SetInt("SoundOnOff", val);
    }

    #endregion

    #endregion
}

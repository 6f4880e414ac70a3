/*
 * Shared static strings: PlayerPrefs keys for progress, tutorial and tap data, plus lists of
 * level, AI and tournament names.
 */
using UnityEngine;

    public static class text
    {
    public static string cur_t = "Current_Tournament";
    public static string  cur_m = "Current_Match";
    public static string cur_r = "Current_Round";

    public static string com_t = "Completed_Tournament";
    public static string com_m = "Comppleted_Match";
    public static string com_r = "Completed_Round";

    public static string f_t = "Completed_Tournament_forPanel";
    public static string f_m = "Comppleted_Match_forPanel";
    public static string f_r = "Completed_Round_forPanel";




    public static string t1 = "tournament1";
    public static string t2 = "tournament2";
    public static string t3 = "tournament3";
    public static string m1 = "match1";
    public static string m2 = "match2";
    public static string m3 = "match3";
    public static string r1 = "round1";
    public static string r2 = "round2";
    public static string r3 = "round3";

    /// <summary>
    /// NewTrain reads this key and shows the oil tutorial while it is 0.
    /// </summary>
    public static string tutorial = "tutorial";

    public static string tapPerSecond = "tappersecond";
    public static string current_Round_Record = "currentRoundRecord";
    public static string player_wining_for_match = "player_win_for_Current_match_data";

    /// <summary>
    /// The nine level prefixes, three per tournament. tournamentGuiManager appends round number 1
    /// to 5, so "Level4" with round 2 becomes the key "Level42".
    /// </summary>
    public static string[] levelname = {"Level0","Level1","Level2",
        "Level3","Level4","Level5",
        "Level6","Level7","Level8" };

    /// <summary>
    /// Nine AI display names.
    /// </summary>
    public static string[] aiNames = { "Sofy","Allen","Tom","Tia","Jack","Barbara","Tony","Robbin","Jessica"};
    /// <summary>
    /// Three tournament display names, one per tournament.
    /// </summary>
    public static string[] tournamentNames = { "European Train League", "Pro Train Racing Tournament", "World Train Championship" };

    }

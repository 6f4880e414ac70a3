/*
 * xUnit tests that check game rules by playing real scenes through helpers inherited from Game.
 * Each test loads a scene with preset saved values, runs the countdown, then moves play forward
 * with Drive, Crawl, Do or WaitUntil. It then checks train positions, UI state and PlayerPrefs
 * values. Static state such as GameManager and the script instances is read again after every
 * Start, so each check sees the scene that was just loaded.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests : Game
{
    [Fact]
    public void NewTrainFollowsTheRoundLoop()
    {
        Start("Level1", Played());
        Countdown();
        // Partway round the loop the train sits off the centre line (x 1.5 to 3.5 at z 36). By z
        // 90 it is back at x 0, to one decimal place, and the follower's turn flag is cleared.
        Drive(3, () => Position("Train").z > 36);
        Assert.InRange(Position("Train").x, 1.5f, 3.5f);
        Drive(3, () => Position("Train").z > 90);
        Assert.Equal(0, Position("Train").x, 1);
        Assert.False(RoundPathFollower.instance.turn);
    }

    [Fact]
    public void MissingTheTurnTurnsTheButtonsOff()
    {
        Start("Level1", Played());
        Countdown();
        // With no turn taken, the train stays at x 0 past z 130. Both turn buttons are then
        // disabled: the right one stops being interactable and the left image stops catching
        // raycasts.
        Drive(8, () => Position("Train").z > 130);
        Assert.Equal(0, Position("Train").x, 1);
        Assert.False(Get<Button>("RBtn").interactable);
        Assert.False(Get<Image>("LBtn").raycastTarget);
    }

    [Fact]
    public void TournamentTwoMidMatchAsksBeforePlaying()
    {
        Start("HomeScene", Saved("int Completed_Tournament=2", "int tournament2=2", "int match2=1", "int round2=3"));
        // Saved progress is match 1, round 3, so choosing tournament 2 stays in HomeScene and
        // shows a confirmation panel. Continuing loads Level3 with tournament, match and round set
        // to 2, 1, 1, so the round starts again at 1.
        Do("click TournamentManager.settournament 2");
        Assert.Equal("HomeScene", Scene);
        Assert.True(Shown("confirmationPanel"));
        Do("click TournamentManager.continueTournament", "wait 3");
        Assert.Equal("Level3", Scene);
        Assert.Equal((2, 1, 1), (Pref(text.cur_t), Pref(text.cur_m), Pref(text.cur_r)));
    }

    [Fact]
    public void TournamentChoiceIsBlockedWhileAnotherIsCurrent()
    {
        // Another tournament whose last level already has three won rounds is not left for this one.
        Start("HomeScene", Saved("int Completed_Tournament=2", "int Current_Tournament=2", "int Level21=1", "int Level22=1", "int Level23=1"));
        // Tournament 2's entry is shown and 3's is not. Picking tournament 1 while 2 is current
        // brings up the notCurrentTournamnet message.
        Assert.True(Shown("2"));
        Assert.False(Shown("3"));
        Do("click TournamentManager.settournament 1");
        Assert.True(Shown("notCurrentTournamnet"));
        Do("wait 0.6", "click TournamentManager.right", "wait 0.6");
        // One step right puts the panel holder at x -1190. Escape then hides the message.
        Assert.Equal(-1190, Obj("panelholder").transform.localPosition.x, 1);
        Do("key Escape");
        Assert.False(Shown("notCurrentTournamnet"));
    }

    [Fact]
    public void TextureChangePaintsTheSelectedTrain()
    {
        Start("Level1", Played("int TRAIN_TYPE=1", "int SELECTED_TRAIN=2"));
        // Only the second material slot is checked. TRAIN_TYPE 1 with SELECTED_TRAIN 2 paints the
        // engine with Engine_Mat2, while the coach keeps NEW_Matirial0.
        Assert.Equal("Engine_Mat2", Get<Renderer>("Engine_Body").materials[1].name);
        Assert.Equal("NEW_Matirial0", Get<Renderer>("Coach_Body").materials[1].name);
    }

    [Fact]
    public void UpgradePricesFollowTheSlots()
    {
        Start("HomeScene");
        Assert.Equal(("517 XP", "720 XP"), (Label("BUY_TXT_Value1"), Label("BUY_TXT_Value2")));
        Do("click Engine_UPGRADE.BT_Upgrade_Brake");
        // Paying 517 leaves 483, so 1000 XP is available at the start. The brake slot moves to 2
        // and its next price becomes 804.
        Assert.Equal((483, 7), (Pref("TOTAL_XP"), Pref("TRAIN_1_BRAKE")));
        Assert.Equal(2f, PlayerPrefs.GetFloat("TRAIN_1_BRAKE_SLOT"));
        Assert.Equal("804 XP", Label("BUY_TXT_Value1"));
        Do("click Engine_UPGRADE.BT_Upgrade_Control");
        // The control upgrade costs 720, which is more than the 483 left, so neither XP nor
        // TRAIN_1_CONTROL changes.
        Assert.Equal((483, 100), (Pref("TOTAL_XP"), Pref("TRAIN_1_CONTROL")));

        // A full bar has no price and takes no more upgrades.
        PlayerPrefs.SetFloat("TRAIN_1_SPEED_SLOT", 6);
        // The short wait lets the bars redraw after the slot is set to 6. A full bar then shows an
        // empty price and a fill of 1.
        Do("wait 0.1");
        Assert.Equal("", Label("BUY_TXT_Value0"));
        Assert.Equal(1f, Get<Image>("Fill_Bar0").fillAmount);
        Do("click Engine_UPGRADE.BT_Upgrade_Speed");
        Assert.Equal((483, 70), (Pref("TOTAL_XP"), Pref("TRAIN_1_SPEED")));
    }

    [Fact]
    public void LosingRoundsAndTheMatch()
    {
        // The AI train first to Round1: the round is lost, the match goes on.
        Start("Level0", Played());
        Countdown();
        Crawl(60, () => GameManager.isGameOver);
        Assert.Equal("You lose the round", Get<TextMeshProUGUI>("winText").text);
        // A lost round moves the round from 1 to 2, keeps wins and Level01 at 0, and does not show
        // the match-lost popup.
        Assert.Equal((2, 0, 0), (Pref(text.cur_r), Pref(text.player_wining_for_match), Pref("Level01")));
        Assert.False(Shown("popupBG2"));

        // A third loss with no win loses the match.
        Start("Level0", Played("int Current_Round=3"));
        Countdown();
        Crawl(60, () => GameManager.isGameOver);
        Assert.True(Shown("popupBG2"));
        // Losing round 3 shows popupBG2 and resets the round to 1.
        Assert.Equal((1, 0), (Pref(text.cur_r), Pref(text.player_wining_for_match)));
    }

    [Fact]
    public void MatchWinUnlocksTheNextLevelOnlyWithItsStars()
    {
        // Round 3 with two wins already, and level 1 needing 2 stars. A win alone gives a total of
        // 1 star, so level 1 stays locked.
        string[] lastRound = { "int Current_Round=3", "int player_win_for_Current_match_data=2", "int LVL_1_NeedStar=2" };
        Start("Level0", Played(lastRound));
        Countdown();
        PassTheSignal();
        Drive(40);
        Assert.Equal(1, Pref("ALL_LVL_STAR"));
        Assert.Equal(0, GameManager.getLevelUnlocked());

        Start("Level0", Played(lastRound.Append("int levelNo1totalStar=1").ToArray()));
        Countdown();
        PassTheSignal();
        Drive(40);
        Assert.Equal(2, Pref("ALL_LVL_STAR"));
        // With one star saved beforehand, the win brings the total to 2, which meets the need, so
        // level 1 unlocks and 250 XP is awarded.
        Assert.Equal(1, GameManager.getLevelUnlocked());
        Assert.Equal(250, GameManager.Lvl_XP);
    }

    [Fact]
    public void DailyRewardStepsWrapAfterTheSeventhDay()
    {
        Start("HomeScene", Saved("int FIRSTTIME_SET=100", "int FIRST_TIME_VALUES=100", "int SELECTED_TRAIN=1", "int INC_VALUE=7", "int TOTAL_XP=10"));
        Assert.Equal("+2000 XP", Label("XP_REWARD_TXT"));
        Do("click Daily_Reward.BT_RewardAccept", "wait 1");
        // Day 7 offers +2000 XP. Accepting gives 10 + 2000 = 2010, wraps INC_VALUE back to 1 and
        // leaves TICK_VAL at 7.
        Assert.Equal((2010, 1, 7), (Pref("TOTAL_XP"), Pref("INC_VALUE"), Pref("TICK_VAL")));
    }

    [Fact]
    public void TheRacingAiKeepsItsPaceThroughTheSignalHold()
    {
        // No tap record yet: the AI still gathers speed and gets on.
        Start("Level1", Played());
        Countdown();
        var ai = RACING_AITrainScript.instance;
        Assert.True(WaitUntil(() => ai.transform.position.z > 30, 20));

        // Held until the signal's own train passes, it sets off again no faster than before.
        Start("Level1", Played("float tappersecond=1000"));
        Countdown();
        ai = RACING_AITrainScript.instance;
        // With tappersecond 1000, the AI is stopped past z 160 until the player's train passes z
        // 112. Shortly after it restarts, its speed must be between 5 and 13.
        Assert.True(WaitUntil(() => !ai.isAITrainStart && ai.transform.position.z > 160, 15));
        Crawl(20, () => Position("Train").z > 112, 24);
        Assert.True(WaitUntil(() => ai.isAITrainStart, 10));
        Do("wait 0.05");
        Assert.InRange(ai.Train_Speed, 5, 13);
    }

    [Fact]
    public void TheRacingAiCoachesKeepUpWithItsBoost()
    {
        foreach (string level in new[] { "Level0", "Level1" })
        {
            Start(level, Played());
            Countdown();
            var ai = RACING_AITrainScript.instance;
            Assert.True(WaitUntil(() => ai.speedbooster, 30));
            // In both levels, once the booster is on, every AI coach must reach speed 77 within
            // 1.5 seconds.
            Assert.True(WaitUntil(() => ai.Coach.All(c => c.GetComponent<RACING_AI_Coach>().Train_Speed == 77), 1.5f));
        }
    }
}

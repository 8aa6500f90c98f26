/*
 * Each test starts the betting version of the host through Play, types menu commands, and reads
 * the rows that show prints to check scenes, gold and popups. The step arrays ToBet, ToCup, Round
 * and Stake are chained to reach a betting screen, play group rounds and confirm an amount. Some
 * tests write fields of the bet manager directly to reach a state that is hard to play into. Two
 * tests keep the PlayerPrefs file and start a second host on it to check what was saved. The last
 * tests call the tournament scene's result rule directly with a table of cases.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using BET = ss_user_betManager.BET_MODE;
using RESULT = sceneManager_tournament.RESULT_MODE;

/// <summary>Placing and settling bets, gold and the ads, through the host; then the settlement rule.</summary>
public class BetTests
{
	/// <summary>
	/// Every test in this class starts the host with betting switched on.
	/// </summary>
	static HostOptions Betting() { return new HostOptions { betting = true }; }

	/// <summary>
	/// Returns null when no row of that name is shown; SingleOrDefault throws if show printed more
	/// than one.
	/// </summary>
	static string Row(Play p, string name) { return Play.Rows(p.Show(), name).SingleOrDefault(); }

	/// <summary>A copy of the PlayerPrefs file for a second start (Play deletes its own).</summary>
	static string Keep(Play p) { string copy = Path.GetTempFileName(); File.Copy(p.prefs, copy, true); return copy; }

	/// <summary>
	/// Looked up on each use, so after a second start it reads the new host's user object rather
	/// than the old one.
	/// </summary>
	static ss_user_betManager Bets { get { return Play.User.GetComponent<ss_user_betManager>(); } }

	/// <summary>
	/// From a fresh start, waits for the menu, takes the first entry and waits until the bet scene
	/// shows its team choice.
	/// </summary>
	static readonly string[] ToBet = { "wait 2", "click go", "wait 2" };
	/// <summary>
	/// Steps right twice from the first menu entry to a cup and opens its betting screen; the first
	/// wait is for the menu and can be skipped once the menu is already up.
	/// </summary>
	static readonly string[] ToCup = { "wait 2", "click right", "wait 1", "click right", "wait 1", "click go", "wait 2" };
	/// <summary>
	/// One group round: show the cards, play them (the 9-second wait covers the whole round), then
	/// show the tables.
	/// </summary>
	static readonly string[] Round = { "click btn_play", "wait 3", "click btn_play", "wait 9", "click btn_play", "wait 3" };
	/// <summary>
	/// Chooses the second bet button, types the amount into the input and confirms; the 3-second
	/// wait lets the next scene load.
	/// </summary>
	static string[] Stake(string amount) { return new[] { "click btn2", "wait 1", "type input " + amount, "click go", "wait 3" }; }

	/// <summary>A group-stage payout already taken isn't paid again when a cup is chosen next.</summary>
	[Fact]
	public void CupAfterWonGroupBet_ShowsTheTeamChoice_NotTheOldPayout()
	{
		// The bet fields are set by hand as if a group-stage bet had already been won and paid.
		using (Play p = new Play(Betting()))
		{
			p.Do("wait 2");
			Bets.bet_showingMode = ss_user_betManager.BET_SHOWING_MODE.SEMIFINAL_N_WINNER_AFTER_GROUPGAMES;
			Bets.bet_team = Play.User.sim_Manager[0].GetComponent<Simulation_Manager>().all_group[0].teams[0];
			Bets.bet_money = 400;
			// Skip(1) drops ToCup's menu wait, which has already run.
			p.Do(ToCup.Skip(1).ToArray());
			Assert.Equal("Gent", Row(p, "teamChoose_popupManager"));
			// Gold stays at the new player's 500, so the 400 left in bet_money is not paid out
			// again.
			Assert.Equal(500, Play.User.gold);
		}
	}

	[Fact]
	public void PlaceBet_OddsWrapAndRememberedTeam_TakesSavedGoldAndLoadsGroups()
	{
		string prefs;
		// The first start places a bet; the second start checks that the gold and the chosen team
		// came back from the saved file.
		using (Play p = new Play(Betting()))
		{
			p.Do(ToBet);
			string s = p.Show();
			Assert.Equal("France", Play.Rows(s, "teamChoose_popupManager").Single());
			// The odds rows are compared with their exact spacing.
			Assert.Equal("1st in group  x 1.4", Play.Rows(s, "btn1").Single());
			Assert.Equal("To qualify   x 1.02", Play.Rows(s, "btn2").Single());
			// Stepping left from the first team wraps around to the other end of the list.
			p.Do("click btnLeft", "wait 1");
			Assert.Equal("Hungary", Row(p, "teamChoose_popupManager"));
			p.Do("click btn2", "wait 1");
			s = p.Show();
			// The bet popup names the team and the odds, and the team chooser is hidden while it
			// is open.
			Assert.Equal("[Hungary] | To qualify   x 2.1", Play.Rows(s, "bet_popupManager").Single());
			Assert.Empty(Play.Rows(s, "teamChoose_popupManager"));
			// Closing the popup with x brings back the team chooser with the same team.
			p.Do("click x", "wait 1");
			s = p.Show();
			Assert.Empty(Play.Rows(s, "bet_popupManager"));
			Assert.Equal("Hungary", Play.Rows(s, "teamChoose_popupManager").Single());
			p.Do(Stake("400"));
			Assert.Equal("2_ss_group", Application.loadedLevelName);
			// 500 - 400 = 100 is left after the stake.
			Assert.Equal(100, Play.User.gold);
			// The copy has to be made inside the using block, because Dispose deletes the prefs
			// file Play created for itself.
			prefs = Keep(p);
		}
		// With a file passed in, this Play does not own it and will not delete it.
		using (Play p = new Play(Betting(), prefs))
		{
			p.Do(ToBet);
			Assert.Equal(100, Play.User.gold);
			Assert.Equal("Hungary", Row(p, "teamChoose_popupManager"));
			p.Do("click back", "wait 1");
			Assert.Equal("1_ss_main", Application.loadedLevelName);
			// Going to a cup from the menu shows that cup's own first team, not the team
			// remembered from the group bet.
			p.Do(ToCup);
			Assert.Equal("Gent", Row(p, "teamChoose_popupManager"));
		}
	}

	[Fact]
	public void BetAmount_EachWrongAmountShowsItsMessageAndTakesNothing()
	{
		// Each case reuses the same bet popup, which is opened once here.
		using (Play p = new Play(Betting()))
		{
			p.Do(ToBet);
			p.Do("click btn2", "wait 1");
			// Each case gives the typed amount, the gold to hold beforehand, and the message
			// expected.
			foreach ((string amount, int gold, string message) in new[] {
				("abc", 500, "Please type number only"),
				("50", 500, "Please type the number of 100 or higher."),
				("20000", 50000, "Please type the number of 10000 or lower."),
				("5000", 500, "Not enough money!") })
			{
				// Set before typing so the check runs against this gold; 50000 makes sure only the
				// 10000 upper limit can reject 20000.
				Play.User.gold = gold;
				p.Do("type input " + amount, "click go", "wait 1");
				Assert.Equal(message, Row(p, "popup_okManager"));
				p.Do("click ok", "wait 1");
				Assert.Null(Row(p, "popup_okManager"));
				// A rejected amount takes no gold and keeps the player on the bet scene.
				Assert.Equal(gold, Play.User.gold);
				Assert.Equal("5_ss_bet", Application.loadedLevelName);
			}
		}
	}

	[Fact]
	public void GroupBet_SettledByQualifiedMarks_PaysRoundedThenDividedOddsLeadToKnockouts()
	{
		// Stakes 335 of 500 on the second bet, so 165 is left, then plays the group stage and
		// settles the bet.
		using (Play p = new Play(Betting()))
		{
			p.Do(ToBet);
			p.Do(Enumerable.Repeat("click btnLeft", 10).ToArray());
			p.Do(Stake("335"));
			Assert.Equal("Turkey", Bets.bet_team.team_name);
			// After three rounds, one more btn_play marks the qualified teams and another settles
			// the bet.
			for (int r = 0; r < 3; r++) p.Do(Round);
			p.Do("click btn_play", "wait 3");
			// Qualification is random, so the test reads the simulation's own list and checks
			// whichever outcome happened.
			bool qualified = Play.Get<detailFunc_ssGroup>().qualified_teams.Contains(Bets.bet_team);
			string row = Play.Rows(p.Show(), "group_itemObjs").Single(r => r.StartsWith("Turkey |"));
			// The board row carries the +qualified mark exactly when the team is in that list.
			Assert.Equal(qualified, row.Contains("| +qualified |"));
			p.Do("click btn_play", "wait 3");
			if (!qualified)
			{
				Assert.Equal("You lost! Turkey is eliminated at the group stage.", Row(p, "ok_popupManager"));
				Assert.Equal("2_ss_group", Application.loadedLevelName);
				// On a loss the stake is gone: 500 - 335 = 165 remains and the scene stays on the
				// group stage.
				Assert.Equal(165, Play.User.gold);
				return;
			}
			Assert.Equal("5_ss_bet", Application.loadedLevelName);
			// 335 x 1.5 = 502.5, rounded half up
			Assert.Equal("X 1.5 | [Turkey] | You won $ 503. You can quit or continue tournament game.", Row(p, "popup_continue"));
			// 165 + 503 = 668.
			Assert.Equal(165 + 503, Play.User.gold);
			Assert.NotNull(GameObject.Find("btn_quit"));
			p.Do("click btn_continue", "wait 2");
			string s = p.Show();
			// 67 / 1.5 = 44.666 and 10 / 1.5 = 6.666, cut and not rounded
			Assert.Equal("Winner   x 44.66", Play.Rows(s, "btn1").Single());
			Assert.Equal("Semifinal   x 6.66", Play.Rows(s, "btn2").Single());
			// With the team arrows gone, the team cannot be changed after the group bet.
			Assert.Null(GameObject.Find("btnLeft"));
			Assert.Null(GameObject.Find("btnRight"));
			p.Do(Stake("100"));
			// The stored odd is the cut value 6.66 that was shown.
			Assert.Equal(6.66f, Bets.target_odd);
			Assert.Equal("3_ss_tournament", Application.loadedLevelName);
			// 668 - 100 = 568.
			Assert.Equal(568, Play.User.gold);
		}
	}

	[Fact]
	public void CupBet_LostOrReachedPopupMatchesTheBoard_WonBetPaysInBetScene()
	{
		// Stakes 333 on reaching the semifinal with the fourth team of the cup list (x 2.2),
		// leaving 167, then plays on until the bet-result popup appears.
		using (Play p = new Play(Betting()))
		{
			p.Do(ToCup);
			// Three steps right from the cup's first team reach the team checked on the next line.
			p.Do("click btnRight", "click btnRight", "click btnRight", "wait 1");
			string s = p.Show();
			Assert.Equal("Real Madrid", Play.Rows(s, "teamChoose_popupManager").Single());
			Assert.Equal("Winner   x 6", Play.Rows(s, "btn1").Single());
			Assert.Equal("Semifinal   x 2.2", Play.Rows(s, "btn2").Single());
			p.Do(Stake("333"));
			Assert.Equal("3_ss_tournament", Application.loadedLevelName);
			string popup = null, board = null;
			// Plays at most eight steps and stops at the first one that shows the popup.
			for (int step = 0; step < 8 && popup == null; step++)
			{
				p.Do("click btnNext", "wait 12");
				s = p.Show();
				popup = Play.Rows(s, "popup_betResult").SingleOrDefault();
				// The team's board row either starts with its name (home) or holds it between bars
				// (away).
				board = Play.Rows(s, "prefab_tourn_matchObj(Clone)").Single(b => b.StartsWith("Real Madrid |") || b.Contains("| Real Madrid |"));
			}
			Assert.NotNull(popup);
			// The team won if it is home and the board says winner A, or it is away and the board
			// does not say winner A.
			bool won = board.StartsWith("Real Madrid |") == board.Contains("+winner A");
			// The bet manager's own verdict for the round before the current tournament_index must
			// agree with the board.
			Assert.Equal(won, Bets.is_myteam_win_inTournament(Play.User.tournament_index - 1));
			if (!won)
			{
				Assert.Equal("Your team (Real Madrid) is lost. You can quit or continue the tournament.", popup);
				Assert.Null(GameObject.Find("btnOk"));
				Assert.NotNull(GameObject.Find("btnContinue"));
				p.Do("click btnQuit", "wait 2");
				Assert.Equal("1_ss_main", Application.loadedLevelName);
				// A lost bet pays nothing: 500 - 333 = 167.
				Assert.Equal(167, Play.User.gold);
				return;
			}
			// Winning the quarter-final reaches the semifinal, which settles this bet.
			Assert.Contains("QUARTER-FINAL", board);
			Assert.Equal("Great! Your team (Real Madrid) reaches semifinal. You can quit or continue the tournament.", popup);
			// Quitting after a won bet goes to the bet scene to pay out, not straight to the main
			// menu.
			p.Do("click btnQuit", "wait 3");
			Assert.Equal("5_ss_bet", Application.loadedLevelName);
			// 333 x 2.2 = 732.6
			Assert.Equal("X 2.2 | [Real Madrid] | You won $ 733. Congratulations!", Row(p, "popup_continue"));
			// 167 + 733 = 900.
			Assert.Equal(167 + 733, Play.User.gold);
			p.Do("click btn_ok", "wait 2");
			Assert.Equal("1_ss_main", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ChooseResultCase_LostWithTwoRoundsLeftMayContinue_LostFinalEndsWinnerBetOnly()
	{
		// Stake moves the host into the tournament scene, whose manager is then called directly.
		using (Play p = new Play(Betting()))
		{
			p.Do(ToCup);
			p.Do(Stake("100"));
			detailFunc_tournament tournament = Play.Get<detailFunc_tournament>();
			// Each case gives the bet mode, the round index lost in, the round count, and the
			// expected result.
			foreach ((BET bet, int round, int rounds, RESULT expected) in new[] {
				(BET.WINNER, 0, 4, RESULT.LOST_OUT_OR_CONTINUE), (BET.WINNER, 2, 4, RESULT.LOST_OUT_OR_CONTINUE),
				(BET.WINNER, 3, 4, RESULT.LOST_OUT), (BET.WINNER, 2, 3, RESULT.LOST_OUT),
				(BET.SEMIFINAL, 0, 4, RESULT.LOST_OUT_OR_CONTINUE), (BET.SEMIFINAL, 2, 4, RESULT.LOST_OUT_OR_CONTINUE),
				(BET.SEMIFINAL, 3, 4, RESULT.NOTHING) })
			{
				Bets.betMODE = bet;
				// Reset before each call: it has to stay on the bet scene only for NOTHING and is
				// switched to the main menu for every other result.
				Play.User.nextScene_afterTournament = "5_ss_bet";
				// For example, a winner bet lost in round 3 of 4 (the final) is LOST_OUT, while a
				// semifinal bet in the same round gives NOTHING.
				Assert.Equal(expected, tournament.choose_resultCase(round, rounds));
				Assert.Equal(expected == RESULT.NOTHING ? "5_ss_bet" : "1_ss_main", Play.User.nextScene_afterTournament);
			}
		}
	}

	[Fact]
	public void Gold_NewPlayer500AndAdMob_Under100RefillByAdOrNo_Saved()
	{
		// The first start checks the starting gold and the ads; the second reopens the saved file
		// with too little gold.
		string prefs;
		using (Play p = new Play(Betting()))
		{
			p.Do("wait 2");
			Assert.Equal("$ 500", Row(p, "UI Root_money"));
			// The banner is logged at start, but the interstitial is not logged until the longer
			// wait.
			Assert.Contains("AdMob: banner shown", p.output.ToString());
			Assert.DoesNotContain("AdMob: interstitial shown", p.output.ToString());
			p.Do("wait 31");
			Assert.Contains("AdMob: interstitial shown", p.output.ToString());
			Play.User.gold = 50;
			// refresh runs before Keep, and the second start reads 50 from the copied file.
			Play.User.refresh();
			prefs = Keep(p);
		}
		using (Play p = new Play(Betting(), prefs))
		{
			p.Do("wait 2");
			Assert.Equal(50, Play.User.gold);
			// Under 100 gold, the main menu offers an ad at start.
			Assert.Contains("watch a advertisement", Row(p, "popup_for_main"));
			p.Do("click btnNo", "wait 1");
			// btnNo only closes the popup; no gold is added.
			Assert.Contains("(off) popup_for_main", p.Show());
			Assert.Equal(50, Play.User.gold);
			// Go with 50 gold keeps the player on the main menu and offers the ad again.
			p.Do("click go", "wait 2");
			Assert.Equal("1_ss_main", Application.loadedLevelName);
			Assert.Contains("watch a advertisement", Row(p, "popup_for_main"));
			Assert.DoesNotContain("Unity Ads: video shown", p.output.ToString());
			p.Do("click btnYes", "wait 2");
			Assert.Contains("Unity Ads: video shown", p.output.ToString());
			// Watching the video adds 500: 50 + 500 = 550.
			Assert.Equal(550, Play.User.gold);
			// The new gold is written to the prefs file as JSON.
			Assert.Contains("\"gold\":550", File.ReadAllText(p.prefs));
		}
	}
}

/*
 * Plays the host's main menu, group stage and knockout scenes with typed commands and checks the
 * printed rows against the simulation objects behind them. NowSim and Boards pull the current menu
 * title and the knockout boards out of show. AssertTables checks that each printed group table is
 * consistent within itself and sorted. The menu tests also change the user's simulation list
 * directly and start the host in other modes and with betting switched on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu, the group stage and the knockouts through the host, then the menu's rules.</summary>
public class ScreenTests
{
	/// <summary>
	/// The first field of the start popup row is the title of the current menu entry.
	/// </summary>
	static string NowSim(Play p) { return Play.Rows(p.Show(), "startPopup_obj").Single().Split(" | ")[0]; }

	/// <summary>
	/// One row per knockout board, in board order.
	/// </summary>
	static string[] Boards(Play p) { return Play.Rows(p.Show(), "prefab_tourn_matchObj(Clone)"); }

	/// <summary>
	/// Menu waits for the main menu to appear; Copa steps one entry right from where the default
	/// menu starts.
	/// </summary>
	const string Menu = "wait 2", Copa = "click right";

	[Fact]
	public void MainMenu_DownloadPopupForMissingSimulation_GoLoadsGroups_BackQuits()
	{
		// In this mode the entry one step right is not included, so going to it offers a download
		// instead.
		using (Play p = new Play(new HostOptions { mode = ss_user.MODE.EURO2016_SIMULATION_MODE }))
		{
			p.Do(Menu);
			Assert.Equal("EURO 2016", NowSim(p));
			p.Do(Copa, "wait 1", "click go", "wait 2");
			Assert.Contains("Copa América 2016", Play.Rows(p.Show(), "download_popup").Single());
			p.Do("click btn_download", "wait 1");
			// The download button opens the store page, as logged by OpenURL, and closes the
			// popup.
			Assert.Contains("OpenURL: market://details?id=all_in_one_simulation", p.output.ToString());
			Assert.Contains("(off) download_popup: ", p.Show());
			p.Do("click go", "wait 2");
			// Trying go again on the missing entry opens the popup again.
			Assert.Single(Play.Rows(p.Show(), "download_popup"));
			p.Do("click btn_quit", "wait 1");
			Assert.Contains("(off) download_popup: ", p.Show());
			Assert.Equal("1_ss_main", Application.loadedLevelName);
			// Stepping back to the entry that is included and pressing go loads the group stage.
			p.Do("click left", "wait 1", "click go", "wait 2");
			Assert.Equal("2_ss_group", Application.loadedLevelName);
		}
		using (Play p = new Play())
		{
			// Back from the main menu quits the engine.
			p.Do(Menu, "click btnBack");
			Assert.True(Engine.quit);
		}
	}

	/// <summary>Rows of a table in ranking order: NAME | rank | W | D | L | GF | GA | GD | points.</summary>
	static void AssertTables(string[] rows, int played)
	{
		// Four groups of four teams each.
		Assert.Equal(16, rows.Length);
		for (int i = 0; i < rows.Length; i++)
		{
			// After the name: n[0] rank, n[1] W, n[2] D, n[3] L, n[4] GF, n[5] GA, n[6] GD, n[7]
			// points.
			int[] n = rows[i].Split(" | ").Skip(1).Select(int.Parse).ToArray();
			// Ranks restart at 1 for every group of four rows.
			Assert.Equal(i % 4 + 1, n[0]);
			Assert.Equal(played, n[1] + n[2] + n[3]);
			Assert.Equal(n[4] - n[5], n[6]);
			// Two wins and a draw, for example, give 3·2 + 1 = 7 points.
			Assert.Equal(3 * n[1] + n[2], n[7]);
			// Points may not rise down a group; the first row of each group is skipped because it
			// has no row above it in that group.
			if (i % 4 > 0) Assert.True(n[7] <= int.Parse(rows[i - 1].Split(" | ").Last()), rows[i]);
		}
	}

	[Fact]
	public void GroupStage_PlaysThreeRounds_MarksTheQualified_NextLoadsKnockouts_BackDropsTheSimulation()
	{
		using (Play p = new Play())
		{
			// The second wait covers loading the group stage, whose tables start with all zeros.
			p.Do(Menu, Copa, "wait 1", "click go", "wait 3");
			string[] rows = Play.Rows(p.Show(), "group_itemObjs");
			Assert.Equal(16, rows.Length);
			Assert.All(rows, r => Assert.EndsWith(" | 0 | 0 | 0 | 0 | 0 | 0 | 0", r));
			for (int round = 1; round <= 3; round++)
			{
				// Each round takes three btn_play steps: show the eight match cards at 0 - 0, play
				// them, then show the updated tables.
				p.Do("click btn_play", "wait 3");
				string[] cards = Play.Rows(p.Show(), "group_matchObjs");
				Assert.Equal(8, cards.Length);
				Assert.All(cards, c => Assert.EndsWith(" | 0    -    0", c));
				p.Do("click btn_play", "wait 8");
				string[] groups = Play.Rows(p.Show(), "matchOBJs");
				Assert.Equal(4, groups.Length);
				Assert.All(groups, g => Assert.EndsWith(" | END", g));
				p.Do("click btn_play", "wait 3");
				AssertTables(Play.Rows(p.Show(), "group_itemObjs"), round);
			}
			// After the third round, one more step marks eight teams as qualified; they must match
			// the simulation's own list.
			p.Do("click btn_play", "wait 3");
			string[] marked = Play.Rows(p.Show(), "group_itemObjs").Where(r => r.Contains(" | +qualified | ")).Select(r => r.Split(" | ")[0]).OrderBy(n => n).ToArray();
			Assert.Equal(8, marked.Length);
			Assert.Equal(Play.Get<detailFunc_ssGroup>().qualified_teams.Select(t => t.team_name).OrderBy(n => n), marked);
			// The next step leaves for the knockout scene.
			p.Do("click btn_play", "wait 3");
			Assert.Equal("3_ss_tournament", Application.loadedLevelName);
		}
		using (Play p = new Play())
		{
			// Back from the group stage drops the chosen simulation at once and then returns to
			// the menu.
			p.Do(Menu, Copa, "wait 1", "click go", "wait 3", "click btn_back");
			Assert.True(Play.User.target_simManager == null);
			p.Do("wait 2");
			Assert.Equal("1_ss_main", Application.loadedLevelName);
		}
	}

	[Fact]
	public void Knockout_PlaysTwoLegRoundsToTheFinal_ShowsTheChampionsPath_BackLeavesAtOnce()
	{
		using (Play p = new Play())
		{
			// Two steps right from the start reach an entry that goes straight to the knockout
			// scene.
			p.Do(Menu, Copa, "wait 1", "click right", "wait 1", "click go", "wait 3");
			Assert.Equal("3_ss_tournament", Application.loadedLevelName);
			Simulation_Manager sim = Play.User.target_simManager;
			string[] titles = { "ROUND OF 16", "QUARTER-FINAL", "SEMI-FINAL", "FINAL" };
			// Each round is checked on the screen against the simulation's matches.
			for (int round = 0; round < titles.Length; round++)
			{
				Match_manager[] first = sim.tournament_rounds[round].get_round_matchs1();
				// All rounds are two-legged except the final.
				bool twoLegs = round < titles.Length - 1;
				string[] boards = Boards(p);
				// The board count halves each round: 8, 4, 2, 1.
				Assert.Equal(8 >> round, boards.Length);
				Assert.All(boards, b => Assert.EndsWith(" | " + titles[round], b));
				p.Do("click btnNext", "wait 10");
				if (twoLegs)
				{
					// After the first leg, no board names a winner yet.
					Assert.All(Boards(p), b => Assert.DoesNotContain("+winner", b));
					p.Do("click btnNext", "wait 10");
					// After the second leg, every board's vs label sits at y = 30.
					Assert.All(Play.Get<sceneManager_tournament>().tourn_matchParent.tourn_matchOBJs,
						b => Assert.Equal(30, b.GetComponent<tourn_matchOBJ_manager>().label_vs1.transform.localPosition.y));
				}
				// A two-leg tie is decided by its second leg; the final by its only match.
				Match_manager[] deciding = twoLegs ? sim.tournament_rounds[round].get_round_matchs2() : first;
				boards = Boards(p);
				for (int i = 0; i < boards.Length; i++)
				{
					Assert.StartsWith(first[i].teamHome.team_name + " | " + first[i].teamAway.team_name + " | ", boards[i]);
					// A means the deciding winner is the first leg's home team; +PSO is added when
					// a shoot-out decided it.
					Assert.EndsWith(" | +winner " + (deciding[i].ultimate_winner == first[i].teamHome ? "A" : "B") + (deciding[i].is_pso ? " +PSO" : ""), boards[i]);
				}
				// Moves on to the next round's boards.
				p.Do("click btnNext", "wait 5");
			}
			string show = p.Show(), champion = sim.winner_team.team_name;
			// The result row shows the champion as both the flag and the name.
			Assert.Equal("[" + champion + "] | Champions:  " + champion, Play.Rows(show, "resultObj_manager").Single());
			string[] path = Play.Rows(show, "prefab_historyObj(Clone)");
			// The champion's path has one history row per round, and each row names it.
			Assert.Equal(titles.Length, path.Length);
			Assert.All(path, h => Assert.Contains("[" + champion + "]", h));
			p.Do("click btnNext", "wait 3");
			Assert.Equal("1_ss_main", Application.loadedLevelName);
		}
		using (Play p = new Play())
		{
			// "btnBAck" is the button's name as written; it leaves the knockout scene straight
			// away.
			p.Do(Menu, Copa, "wait 1", "click right", "wait 1", "click go", "wait 3", "click btnBAck", "wait 1");
			Assert.Equal("1_ss_main", Application.loadedLevelName);
		}
	}

	[Fact]
	public void MenuSteps_WrapAtTheEnds_SkipRankingUnlessBetting_AndRemovedEntries()
	{
		using (Play p = new Play())
		{
			// Left from the first entry wraps around to the last entry of the list.
			p.Do(Menu, "click left", "wait 1");
			Assert.Equal("EUROPA LEAGUE 15-16", NowSim(p));
			p.Do("click right", "wait 1");
			Assert.Equal("EURO 2016", NowSim(p));
			// Clearing an entry of the list makes both arrows skip over it.
			Play.User.sim_Manager[1] = null;
			p.Do("click right", "wait 1");
			Assert.Equal("ChampsLeagu 1516", NowSim(p));
			p.Do("click left", "wait 1");
			Assert.Equal("EURO 2016", NowSim(p));
		}
		using (Play p = new Play(new HostOptions { betting = true }))
		{
			p.Do(Menu, "click left", "wait 1");
			// With betting on, the last entry that left wraps to is the ranking.
			Assert.Equal("RANKING", NowSim(p));
		}
	}

	[Fact]
	public void Menu_StartsOnTheVersionsFirstSimulation_AndDimsTheOnesItLacks()
	{
		// This mode starts on its own first simulation rather than the default one.
		using (Play p = new Play(new HostOptions { mode = ss_user.MODE.COPA2016_SIMULATION }))
		{
			// The label is taken before the menu is shown; its alpha is read after each step.
			UILabel label = Play.Get<sceneManager_ssMain>().label_nowSim;
			p.Do(Menu);
			Assert.Equal("Copa América 2016", NowSim(p));
			p.Do("click right", "wait 1");
			Assert.Equal("ChampsLeagu 1516", NowSim(p));
			// An entry this mode does not include is dimmed to 0.4; an included one shows at 0.78.
			Assert.Equal(0.4f, label.alpha, 3);
			p.Do("click left", "wait 1");
			Assert.Equal("Copa América 2016", NowSim(p));
			Assert.Equal(0.78f, label.alpha, 3);
		}
	}
}

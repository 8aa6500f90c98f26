/*
 * Checks the simulation engine directly, without the host: Play.Simulation loads a competition
 * prefab, and Team makes bare teams of a given strength. CheckSingle and CheckTie work out a
 * knockout result again from the goal-minute arrays and compare it with the flags and winner the
 * engine stored. The whole-competition test walks a simulation from the groups through every
 * knockout round to the champion. Other tests cover one match over many random runs, group
 * ordering, the EURO slots for third-placed teams, the deciding branches of a two-leg tie, merging
 * extra time and the number of rounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SimulationTests
{
	/// <summary>
	/// A team with only a strength, and its record set up before any match is played.
	/// </summary>
	static Team_manager Team(int pw)
	{
		Team_manager t = new GameObject("t" + pw).AddComponent<Team_manager>();
		t.teamPW = pw;
		t.refresh_teamRecord();
		return t;
	}

	/// <summary>
	/// Counts the marked minutes in [from, to); for example Marks(g, 90, 120) counts extra-time
	/// goals.
	/// </summary>
	static int Marks(bool[] minutes, int from, int to) => Enumerable.Range(from, to - from).Count(i => minutes[i]);

	// One knockout match: more goals wins, else extra time was played and the shoot-out decided.
	static void CheckSingle(Match_manager m)
	{
		// Extra time is played exactly when the first 90 minutes end level; the arrays then have
		// 120 slots, and the goal totals count every slot.
		bool extra = Marks(m.home_goal, 0, 90) == Marks(m.away_goal, 0, 90);
		Assert.Equal((extra, extra ? 120 : 90, m.homeTeam_goal, m.awayTeam_goal), (m.is_overTime, m.home_goal.Length, Marks(m.home_goal, 0, m.home_goal.Length), Marks(m.away_goal, 0, m.away_goal.Length)));
		// A level total after extra time must mean a shoot-out, whose winner becomes the ultimate
		// winner.
		Team_manager expected = m.homeTeam_goal > m.awayTeam_goal ? m.teamHome : m.homeTeam_goal < m.awayTeam_goal ? m.teamAway : null;
		Assert.Equal(expected == null, m.is_pso);
		Assert.Same(expected ?? m.pso_winner, m.ultimate_winner);
	}

	// A two-leg tie: aggregate, away goals, extra time, shoot-out; returns which decided.
	static int CheckTie(Match_manager m1, Match_manager m2)
	{
		// Both legs list the teams in the same home and away slots.
		Assert.Equal((m1.teamHome, m1.teamAway), (m2.teamHome, m2.teamAway));
		// The aggregate adds the first leg's totals to the second leg's first 90 minutes.
		int home2 = Marks(m2.home_goal, 0, 90), home = m1.homeTeam_goal + home2, away = m1.awayTeam_goal + Marks(m2.away_goal, 0, 90);
		// Branches: 0 decided on aggregate, 1 on away goals, 2 in extra time, 3 by shoot-out. For
		// example, 1-2 and then 1-0 is 2-2 on aggregate; the away side's 2 first-leg goals beat
		// the home side's 1 second-leg goal, so branch 1.
		int branch = home != away ? 0 : m1.awayTeam_goal != home2 ? 1 : 2;
		Assert.Equal((branch == 2, branch == 2 ? 120 : 90), (m2.is_overTime, m2.home_goal.Length));
		// On a level aggregate, the away side's first-leg goals are weighed against the home
		// side's second-leg goals.
		Team_manager expected = branch == 0 ? (home > away ? m1.teamHome : m1.teamAway) : m1.awayTeam_goal > home2 ? m1.teamAway : m1.teamHome;
		if (branch == 2)
		{
			// Only minutes 90 to 119 count as extra time.
			int extraHome = Marks(m2.home_goal, 90, 120), extraAway = Marks(m2.away_goal, 90, 120);
			Assert.Equal(extraHome == extraAway, m2.is_pso);
			expected = extraHome > extraAway ? m1.teamHome : extraHome < extraAway ? m1.teamAway : m2.pso_winner;
			// A level extra time moves the branch from 2 to 3.
			branch += extraHome == extraAway ? 1 : 0;
		}
		Assert.NotNull(expected);
		Assert.Same(expected, m2.ultimate_winner);
		return branch;
	}

	// slots: the qualified teams by group and place ("3": a third-placed team).
	[Theory]
	[InlineData("EURO 2016", 6, "A2 C2 D1 3 B1 3 F1 E2 C1 3 E1 D2 A1 3 B2 F2")]
	[InlineData("Copa América 2016", 4, "A1 B2 D1 C2 B1 A2 C1 D2")]
	[InlineData("ChampsLeagu 1516", 0, null)]
	public void Whole_competition_is_simulated(string title, int groups, string slots)
	{
		// Loads the competition prefab fresh.
		Simulation_Manager sim = Play.Simulation(title);
		// A cup has no groups (Go_round_all never ends there): its scripts only call Set_tournament.
		if (sim.mode == Simulation_Manager.MODE.NORMAL) while (sim.Go_round_all()) { }
		// A cup has no groups and has two-leg rounds with a random draw; the group competitions
		// have neither.
		Assert.Equal((groups, slots == null, slots == null), (sim.all_group.Length, sim.is_twoMatch_inTournament, sim.is_random_tournament));
		foreach (Group_Manager g in sim.all_group)
		{
			foreach (Team_manager t in g.teams)
			{
				// This team's group matches, as (goals for, goals against) from its own side.
				var mine = g.matchs.Cast<Match_manager>().Where(m => m.teamHome == t || m.teamAway == t)
					.Select(m => m.teamHome == t ? (f: m.homeTeam_goal, a: m.awayTeam_goal) : (f: m.awayTeam_goal, a: m.homeTeam_goal)).ToArray();
				Team_record r = t.teamRecord;
				Assert.Equal((3, mine.Count(x => x.f > x.a), mine.Count(x => x.f == x.a), mine.Count(x => x.f < x.a), mine.Sum(x => x.f), mine.Sum(x => x.a)),
					(mine.Length, r.win_count, r.draw_count, r.lose_count, r.goal_made, r.goal_taken));
				// Points are 3 per win and 1 per draw.
				Assert.Equal(3 * r.win_count + r.draw_count, r.point_gained);
			}
			// The ranking holds exactly the group's teams.
			Assert.Equal(g.teams.OrderBy(t => t.name), g.ranking.OrderBy(t => t.name));
		}
		// Copied before Set_tournament; for a cup, the first round must be drawn in exactly this
		// order.
		Team_manager[] teams = sim.qualified_team.ToArray();
		sim.Set_tournament();
		Assert.Empty(Engine.errors);
		if (slots != null)
		{
			string[] slot = slots.Split(' ');
			teams = sim.qualified_team;
			for (int i = 0; i < slot.Length; i++)
				if (slot[i] != "3") Assert.Same(sim.all_group[slot[i][0] - 'A'].ranking[slot[i][1] - '1'], teams[i]);
				else Assert.Contains(teams[i], sim.all_group.Select(g => g.ranking[2]));
		}
		// No team fills two slots.
		Assert.Equal(teams.Length, teams.Distinct().Count());
		Tournament_round_manager[] rounds = sim.tournament_rounds;
		// Sixteen teams need four rounds; otherwise there are eight and three rounds.
		Assert.Equal(teams.Length == 16 ? 4 : 3, rounds.Length);
		for (int r = 0; r < rounds.Length; r++)
		{
			bool twoLegs = sim.is_twoMatch_inTournament && r < rounds.Length - 1;
			Assert.Equal(twoLegs, rounds[r].is_twoMatch_inTournament);
			Match_manager[] legs1 = rounds[r].get_round_matchs1(), legs2 = twoLegs ? rounds[r].get_round_matchs2() : null;
			Team_manager[] drawn = legs1.SelectMany(m => new[] { m.teamHome, m.teamAway }).ToArray();
			// A random draw only reshuffles the rounds after the first, so those are compared as
			// sets; otherwise winners meet in order, teams[0] against teams[1], and so on.
			if (sim.is_random_tournament && r > 0) Assert.Equal(teams.OrderBy(t => t.name), drawn.OrderBy(t => t.name));
			else Assert.Equal(teams, drawn);
			for (int i = 0; i < legs1.Length; i++)
				if (twoLegs) CheckTie(legs1[i], legs2[i]);
				else CheckSingle(legs1[i]);
			// The winners of this round make up the next round's teams.
			teams = (twoLegs ? legs2 : legs1).Select(m => m.ultimate_winner).ToArray();
		}
		Assert.Single(teams);
		Assert.Same(teams[0], sim.winner_team);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void One_match_marks_its_goals_and_updates_both_records(bool extraTime)
	{
		Engine.Reset();
		// i % 6 and its ^1 partner pair 0 with 1, 2 with 3 and 4 with 5, at strengths 80 v 80, 95
		// v 50 and 30 v 30, with home and away swapping each time.
		Team_manager[] t = { Team(80), Team(80), Team(95), Team(50), Team(30), Team(30) };
		var seen = new HashSet<char>();
		int weakWins = 0;
		for (int i = 0; i < 3000; i++)
		{
			Team_manager home = t[i % 6], away = t[(i % 6) ^ 1];
			// Records are set up again before each match, so they reflect that match alone.
			home.refresh_teamRecord();
			away.refresh_teamRecord();
			Match_manager m = new Match_manager { teamHome = home, teamAway = away };
			new One_Match_Simulator().go_simulation(m, false, extraTime);
			// Extra time alone has 30 slots; a regular match has 90.
			int h = m.homeTeam_goal, a = m.awayTeam_goal, slots = extraTime ? 30 : 90;
			Assert.Equal((slots, slots, h, a), (m.home_goal.Length, m.away_goal.Length, Marks(m.home_goal, 0, slots), Marks(m.away_goal, 0, slots)));
			int[] minutes = Enumerable.Range(0, slots).Where(k => m.home_goal[k] || m.away_goal[k]).ToArray();
			// Goals by either side are at least three minutes apart.
			for (int k = 1; k < minutes.Length; k++) Assert.True(minutes[k] - minutes[k - 1] >= 3);
			// 1 - sign(h - a) gives 0 for a home win, 1 for a draw and 2 for an away win.
			Assert.Equal((Match_manager.RESULT)(1 - Math.Sign(h - a)), m.result);
			Assert.Same(h > a ? home : h < a ? away : null, m.normal_winnner);
			foreach (var (r, f, x, atHome) in new[] { (home.teamRecord, h, a, true), (away.teamRecord, a, h, false) })
				Assert.Equal((f, x, atHome ? f : 0, atHome ? 0 : f, f > x ? 1 : 0, f == x ? 1 : 0, f < x ? 1 : 0, f > x ? 3 : f == x ? 1 : 0),
					(r.goal_made, r.goal_taken, r.goal_home_made, r.goal_away_made, r.win_count, r.draw_count, r.lose_count, r.point_gained));
			// is_overTime stays false even for extra time; a shoot-out follows only a level extra
			// time.
			Assert.Equal((false, extraTime && h == a), (m.is_overTime, m.is_pso));
			// w is a decided match, h or a a shoot-out won by home or away, and d a draw with no
			// shoot-out.
			seen.Add(h != a ? 'w' : m.pso_winner == home ? 'h' : m.pso_winner == away ? 'a' : 'd');
			// Counts decided matches between the two strength-30 teams.
			if (home.teamPW == 30 && h != a) weakWins++;
		}
		// Two weak sides can still win: strengths are weighed by their fourth power over 10000.
		Assert.True(weakWins > 0);
		// Draws in regular time; in extra time, a shoot-out won by either side after every draw.
		Assert.Equal(extraTime ? "ahw" : "dw", string.Concat(seen.OrderBy(c => c)));
	}

	// Each team's points, goals made, taken, made at home, made away; then the expected order.
	[Theory]
	[InlineData("31500 41100 09000 10000", "1032")]
	[InlineData("35500 31000 32400 30000", "1032")]
	[InlineData("30000 32200 31100 33300", "3120")]
	[InlineData("11110 11100 11100 11101", "3120")]
	[InlineData("11100 11100 11100 11100", "0123")]
	public void Group_ranks_by_points_then_goal_difference_then_goals(string records, string order)
	{
		// Uses group 0 of a real competition and overwrites its four records.
		Group_Manager g = Play.Simulation("EURO 2016").all_group[0];
		string[] rec = records.Split(' ');
		for (int i = 0; i < 4; i++)
		{
			// Each digit is one value: "35500" is 3 points, 5 made, 5 taken, 0 at home and 0 away.
			int[] v = rec[i].Select(c => c - '0').ToArray();
			g.teams[i].teamRecord = new Team_record { point_gained = v[0], goal_made = v[1], goal_taken = v[2], goal_home_made = v[3], goal_away_made = v[4] };
		}
		Team_manager[] ranking = g.Get_result_untilNow();
		// Case two: all have 3 points; team 1 has goal difference +1, teams 0 and 3 are level at 0
		// with 5 and 0 goals, and team 2 has -2, so 1, 0, 3, 2. In the last case all are equal,
		// and the order given is kept.
		Assert.Equal(order.Select(c => g.teams[c - '0']), ranking);
		// The returned array is the same one stored as the group's ranking.
		Assert.Same(ranking, g.ranking);
	}

	[Fact]
	public void Euro_places_the_four_best_thirds()
	{
		Simulation_Manager sim = Play.Simulation("EURO 2016");
		// Groups of the four best thirds: groups of the thirds facing the winners of A, B, C, D (slots 13, 5, 9, 3).
		foreach (string row in "ABCD:CDAB ABCE:CABE ABCF:CABF ABDE:DABE ABDF:DABF ABEF:EABF ACDE:CDAE ACDF:CDAF ACEF:CAFE ADEF:DAFE BCDE:CDBE BCDF:CDBF BCEF:ECBF BDEF:EDBF CDEF:CDFE".Split(' '))
		{
			// Sets up all six groups for this row before choosing.
			for (int g = 0; g < 6; g++)
			{
				// The thirds left out have fewer points but more goals.
				int[] points = { 9, 6, row.Remove(4).Contains((char)('A' + g)) ? 4 : 3, 0 };
				// Every team in a group whose third is left out gets 5 goals, so only the 4
				// against 3 points decides.
				for (int i = 0; i < 4; i++) sim.all_group[g].teams[i].teamRecord = new Team_record { point_gained = points[i], goal_made = points[2] == 3 ? 5 : 0 };
				// Ranks again so the records just set take effect; teams[2] becomes the third
				// place.
				sim.all_group[g].Get_result_untilNow();
			}
			// Sixteen qualified teams in slot order.
			Team_manager[] q = sim.GetComponent<Qualifeid_manager_forEURO2016>().choose_qualifiedTeam(sim, 16);
			// Slots 13, 5, 9 and 3 must hold the thirds of the groups listed after the colon, in
			// that order.
			Assert.Equal(row.Substring(5).Select(c => sim.all_group[c - 'A'].teams[2]), new[] { q[13], q[5], q[9], q[3] });
		}
	}

	[Fact]
	public void Two_leg_tie_goes_by_aggregate_then_away_goals_then_extra_time_then_shootout()
	{
		Engine.Reset();
		// Two equal teams, so every branch of the rule can occur.
		Team_manager[] t = { Team(80), Team(80) };
		var seen = new HashSet<int>();
		// Plays fresh two-leg ties until all four branches have appeared, for at most 2000 tries.
		for (int i = 0; i < 2000 && seen.Count < 4; i++)
		{
			Tournament_round_manager round = new Tournament_round_manager();
			round.set_intialize(t, true);
			Team_manager winner = round.go_simulation()[0];
			seen.Add(CheckTie(round.get_round_matchs1()[0], round.get_round_matchs2()[0]));
			// The round returns the second leg's ultimate winner.
			Assert.Same(round.get_round_matchs2()[0].ultimate_winner, winner);
		}
		Assert.Equal(4, seen.Count);
	}

	/// <summary>
	/// A finished match built by hand: home goals at minutes 0, 4, 8 and so on, and away goals
	/// counting back from the last minute in steps of 4.
	/// </summary>
	static Match_manager Played(Team_manager a, Team_manager b, int slots, int h, int aw)
	{
		Match_manager m = new Match_manager { teamHome = a, teamAway = b, home_goal = new bool[slots], away_goal = new bool[slots], homeTeam_goal = h, awayTeam_goal = aw,
			normal_winnner = h > aw ? a : h < aw ? b : null, result = (Match_manager.RESULT)(1 - Math.Sign(h - aw)) };
		for (int i = 0; i < h; i++) m.home_goal[i * 4] = true;
		for (int i = 0; i < aw; i++) m.away_goal[slots - 1 - i * 4] = true;
		return m;
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	[InlineData(true, true)]
	public void Merge_match_appends_extra_time(bool regularWinner, bool extraWinner)
	{
		Engine.Reset();
		Team_manager a = Team(80), b = Team(80);
		// Regular time ends 2-1 or 1-1; extra time ends 0-1, or 1-1 with b winning the shoot-out.
		Match_manager m = Played(a, b, 90, regularWinner ? 2 : 1, 1);
		Match_manager extra = Played(a, b, 30, extraWinner ? 0 : 1, 1);
		extra.is_pso = !extraWinner;
		extra.pso_winner = extraWinner ? null : b;
		bool[] home = m.home_goal, away = m.away_goal;
		// Home goals of the two parts added together; the away total is always 1 + 1 = 2.
		int goals = m.homeTeam_goal + extra.homeTeam_goal;
		Match_manager merged = new Tournament_round_detailFuncs().merge_match(m, extra);
		// The merged home array is the regular slots followed by the extra slots; the away array
		// is built the same way.
		Assert.Equal(home.Concat(extra.home_goal).Concat(away).Concat(extra.away_goal), merged.home_goal.Concat(merged.away_goal));
		Assert.Equal((goals, 2, true, extra.result, extra.is_pso, extra.pso_winner), (merged.homeTeam_goal, merged.awayTeam_goal, merged.is_overTime, merged.result, merged.is_pso, merged.pso_winner));
		// Case by case: 1-1 then 0-1 gives b; 2-1 then 0-1 gives b; 2-1 then 1-1 gives a.
		Assert.Same(extraWinner ? b : a, merged.normal_winnner);
		merged.caluculate_ultimate_winner();
		// b wins in every case: by its extra-time goal in two cases, and by the shoot-out in the
		// third even though a leads 3-2 in goals.
		Assert.Same(b, merged.ultimate_winner);
	}

	[Theory]
	[InlineData(32, 5)]
	[InlineData(16, 4)]
	[InlineData(8, 3)]
	[InlineData(4, 2)]
	public void Knockout_has_a_round_per_halving(int teamCount, int roundCount)
	{
		Engine.Reset();
		Tournament_Manager tm = new GameObject("cup").AddComponent<Tournament_Manager>();
		// Teams of distinct strengths 60, 61 and up, all in single-match rounds.
		Tournament_round_manager[] rounds = tm.Set_all_tournaments(Enumerable.Range(0, teamCount).Select(i => Team(60 + i)).ToArray(), false);
		Assert.Equal(roundCount, rounds.Length);
		// Each round has half as many matches as the round before; 32 teams give 16, 8, 4, 2 and
		// 1.
		for (int r = 0; r < roundCount; r++) Assert.Equal(teamCount >> (r + 1), rounds[r].get_round_matchs1().Length);
		Assert.NotNull(tm.winner);
		// The cup's winner is the final match's ultimate winner.
		Assert.Same(rounds[roundCount - 1].get_round_matchs1()[0].ultimate_winner, tm.winner);
	}
}

/*
 * Helpers for knockout ties that go to extra time: simulate_overTime_match plays a 30-minute
 * overtime with a fresh simulator, and merge_match folds it into the 90-minute match.
 */
using UnityEngine;

public class Tournament_round_detailFuncs
{
    public Match_manager merge_match(Match_manager match1, Match_manager overTime_match)
    {
        match1.result = overTime_match.result;
        match1.is_overTime = true;
        match1.is_pso = overTime_match.is_pso;
        match1.homeTeam_goal += overTime_match.homeTeam_goal;
        match1.awayTeam_goal += overTime_match.awayTeam_goal;
        // Winners are copied only when set, so a drawn overtime keeps match1's normal_winnner
        // while adding the shoot-out winner.
        if (overTime_match.pso_winner != null)
        {
            match1.pso_winner = overTime_match.pso_winner;
        }
        if (overTime_match.normal_winnner != null)
        {
            match1.normal_winnner = overTime_match.normal_winnner;
        }
        // Goal minutes become one 120-slot timeline, 0 to 89 from the regular match and 90 to 119
        // from overtime; match1 needs at least 90 slots and the overtime at least 30.
        bool[] temp_home = new bool[120];
        bool[] temp_away = new bool[120];
        for (int i = 0; i < 90; i++)
        {
            temp_home[i] = match1.home_goal[i];
            temp_away[i] = match1.away_goal[i];
        }
        for (int j = 0; j < 30; j++)
        {
            temp_home[j + 90] = overTime_match.home_goal[j];
            temp_away[j + 90] = overTime_match.away_goal[j];
        }
        match1.home_goal = temp_home;
        match1.away_goal = temp_away;
        return match1;
    }

    public Match_manager simulate_overTime_match(Team_manager teamHome, Team_manager teamAway)
    {
        Match_manager overtimeMatch = new Match_manager();
        One_Match_Simulator simulator_for_overtime_match = new One_Match_Simulator();
        overtimeMatch.teamHome = teamHome;
        overtimeMatch.teamAway = teamAway;
        // go_simulation also adds the overtime's goals and result to both teams' Team_record.
        overtimeMatch = simulator_for_overtime_match.go_simulation(overtimeMatch, is_testCheck_data: true, is_overTime_match: true);
        return overtimeMatch;
    }
}

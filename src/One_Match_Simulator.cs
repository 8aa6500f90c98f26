/*
 * Simulates one football match for a Match_manager and writes the outcome back into it.
 * go_simulation draws the result from weights built on each team's teamPW, set_goals picks a
 * scoreline matching that result, set_goals_time spreads the goals over the minutes, and
 * set_teamRecord_infos adds goals, results and points to both teams' Team_record. The steps pass
 * state through private fields, so set_goals needs homeTeam_result from go_simulation and
 * set_goals_time needs the goal counts from set_goals. An overtime flag switches the first three
 * steps to a 30-minute period with flatter odds and fewer goals, and a drawn overtime gets a
 * shoot-out winner.
 */
using UnityEngine;

public class One_Match_Simulator
{
    /// <summary>
    /// Outcome seen from the home side; set_goals mirrors the scoreline for LOSE and
    /// set_teamRecord_infos turns it into points.
    /// </summary>
    private enum HOMETEAM_RESULT
    {
        WIN,
        DRAW,
        LOSE
    }

    /// <summary>
    /// Winning margin in goals, from GAP1 for one goal up to GAP5 for five; it only shapes the
    /// scoreline when there is a winner.
    /// </summary>
    private enum GOAL_GAP
    {
        GAP1,
        GAP2,
        GAP3,
        GAP4,
        GAP5
    }

    /// <summary>
    /// These fields are scratch state for the current call; each call overwrites them, so
    /// interleaved calls on one instance would mix their values.
    /// </summary>
    private int homeTeam_pw;

    private int awayTeam_pw;

    private int homeWin_weight;

    private int awayWin_weight;

    private int draw_weight;

    private int sum;

    /// <summary>
    /// Reused for every random roll; the overtime override in set_goals reads the roll left by the
    /// margin selection instead of drawing a new one.
    /// </summary>
    private int random;

    private int gap;

    private int winner_team_score;

    private int loser_team_score;

    private HOMETEAM_RESULT homeTeam_result;

    private GOAL_GAP goalGap;

    public Match_manager go_simulation(Match_manager inMatch, bool is_testCheck_data = false, bool is_overTime_match = false)
    {
        homeTeam_pw = inMatch.teamHome.teamPW;
        awayTeam_pw = inMatch.teamAway.teamPW;
        // Win weights grow with the fourth power of teamPW, so small rating gaps become large odds
        // gaps: teamPW 80 gives 4096 and 70 gives 2401. With int arithmetic, teamPW up to 215
        // keeps the product within range.
        homeWin_weight = homeTeam_pw * homeTeam_pw * homeTeam_pw * homeTeam_pw / 10000;
        awayWin_weight = awayTeam_pw * awayTeam_pw * awayTeam_pw * awayTeam_pw / 10000;
        // Draws are likeliest between even sides: with 4096 and 2401 the draw weight is 2401 - 10
        // = 2391, while a large rating gap pushes it down toward the floor below.
        draw_weight = Mathf.Min(homeWin_weight, awayWin_weight) - Mathf.Abs(homeTeam_pw - awayTeam_pw);
        // Extra time uses linear weights and gives the draw the larger of the two, so with 80 and
        // 70 a draw takes 80 of 230 and then goes to a shoot-out.
        if (is_overTime_match)
        {
            homeWin_weight = homeTeam_pw;
            awayWin_weight = awayTeam_pw;
            draw_weight = Mathf.Max(homeWin_weight, awayWin_weight);
        }
        // A floor of 10 keeps a draw possible however uneven the sides are.
        if (draw_weight < 10)
        {
            draw_weight = 10;
        }
        sum = homeWin_weight + awayWin_weight + draw_weight;
        // Unity's integer Random.Range excludes the upper bound, so random falls in 0..sum-1 and
        // the bands below split it by weight: with 4096, 2401 and 2391, values 0 to 4095 are a
        // home win, 4096 to 6496 an away win and 6497 to 8887 a draw.
        random = Random.Range(0, sum);
        if (random < homeWin_weight)
        {
            homeTeam_result = HOMETEAM_RESULT.WIN;
            inMatch.result = Match_manager.RESULT.HOMETEAM_WIN;
            inMatch.normal_winnner = inMatch.teamHome;
        }
        else
        {
            if (random < homeWin_weight + awayWin_weight)
            {
                homeTeam_result = HOMETEAM_RESULT.LOSE;
                inMatch.result = Match_manager.RESULT.HOMETEAM_LOSE;
                inMatch.normal_winnner = inMatch.teamAway;
            }
            else
            {
                // A draw leaves normal_winnner untouched.
                homeTeam_result = HOMETEAM_RESULT.DRAW;
                inMatch.result = Match_manager.RESULT.HOMETEAM_DRAW;
            }
        }
        // Only an overtime draw gets a shoot-out, and the home side wins it when the roll is 0 to
        // 52, that is 53 in 100.
        if (inMatch.result == Match_manager.RESULT.HOMETEAM_DRAW && is_overTime_match)
        {
            random = Random.Range(0, 100);
            if (random < 53)
            {
                inMatch.is_pso = true;
                inMatch.pso_winner = inMatch.teamHome;
            }
            else
            {
                inMatch.is_pso = true;
                inMatch.pso_winner = inMatch.teamAway;
            }
        }
        // Order matters: the scoreline needs homeTeam_result, the goal minutes need the goal
        // counts, and the records use both goals and result.
        inMatch = set_goals(inMatch, is_overTime_match);
        inMatch = set_goals_time(inMatch, is_overTime_match);
        if (is_testCheck_data)
        {
            testCheck_goals(inMatch);
        }
        // Runs for overtime calls too, so each overtime simulation adds its own result, points and
        // goals to both records.
        inMatch = set_teamRecord_infos(inMatch);
        return inMatch;
    }

    /// <summary>
    /// Adds this match's goals to both teams, splitting them into home and away tallies by side,
    /// then gives 3 points to the winner, 1 to each side on a draw and none to the loser; an
    /// overtime draw counts as a draw even when a shoot-out decides the tie.
    /// </summary>
    private Match_manager set_teamRecord_infos(Match_manager inMatch)
    {
        inMatch.teamHome.teamRecord.goal_made += inMatch.homeTeam_goal;
        inMatch.teamHome.teamRecord.goal_taken += inMatch.awayTeam_goal;
        inMatch.teamHome.teamRecord.goal_home_made += inMatch.homeTeam_goal;
        inMatch.teamAway.teamRecord.goal_made += inMatch.awayTeam_goal;
        inMatch.teamAway.teamRecord.goal_taken += inMatch.homeTeam_goal;
        inMatch.teamAway.teamRecord.goal_away_made += inMatch.awayTeam_goal;
        if (homeTeam_result == HOMETEAM_RESULT.WIN)
        {
            inMatch.teamHome.teamRecord.win_count++;
            inMatch.teamHome.teamRecord.point_gained += 3;
            inMatch.teamAway.teamRecord.lose_count++;
        }
        if (homeTeam_result == HOMETEAM_RESULT.DRAW)
        {
            inMatch.teamHome.teamRecord.draw_count++;
            inMatch.teamHome.teamRecord.point_gained += 1;
            inMatch.teamAway.teamRecord.draw_count++;
            inMatch.teamAway.teamRecord.point_gained += 1;
        }
        if (homeTeam_result == HOMETEAM_RESULT.LOSE)
        {
            inMatch.teamAway.teamRecord.win_count++;
            inMatch.teamAway.teamRecord.point_gained += 3;
            inMatch.teamHome.teamRecord.lose_count++;
        }
        return inMatch;
    }

    /// <summary>
    /// Chooses a scoreline in two stages: a margin drawn from a table that depends on the rating
    /// gap, then a concrete score for that margin; draws ignore the margin and use their own table.
    /// It reads homeTeam_result, so go_simulation must set it first.
    /// </summary>
    private Match_manager set_goals(Match_manager inMatch, bool is_overMatch = false)
    {
        homeTeam_pw = inMatch.teamHome.teamPW;
        awayTeam_pw = inMatch.teamAway.teamPW;
        // The rating gap only shifts how lopsided a win is; who wins was already decided in
        // go_simulation.
        gap = Mathf.Abs(homeTeam_pw - awayTeam_pw);
        random = Random.Range(0, 100);
        // Thresholds are cumulative over a 0..99 roll: for a gap of 10 or less, 0 to 64 is a
        // one-goal margin (65%), 65 to 98 two goals (34%) and 99 three goals (1%); wider gaps
        // shift the odds toward bigger margins and add four- and five-goal ones.
        if (gap <= 10)
        {
            if (random < 65)
            {
                goalGap = GOAL_GAP.GAP1;
            }
            else
            {
                if (random < 99)
                {
                    goalGap = GOAL_GAP.GAP2;
                }
                else
                {
                    goalGap = GOAL_GAP.GAP3;
                }
            }
        }
        else
        {
            if (gap <= 20)
            {
                if (random < 40)
                {
                    goalGap = GOAL_GAP.GAP1;
                }
                else
                {
                    if (random < 90)
                    {
                        goalGap = GOAL_GAP.GAP2;
                    }
                    else
                    {
                        if (random < 99)
                        {
                            goalGap = GOAL_GAP.GAP3;
                        }
                        else
                        {
                            goalGap = GOAL_GAP.GAP4;
                        }
                    }
                }
            }
            else
            {
                if (gap <= 30)
                {
                    if (random < 17)
                    {
                        goalGap = GOAL_GAP.GAP1;
                    }
                    else
                    {
                        if (random < 77)
                        {
                            goalGap = GOAL_GAP.GAP2;
                        }
                        else
                        {
                            if (random < 95)
                            {
                                goalGap = GOAL_GAP.GAP3;
                            }
                            else
                            {
                                if (random < 98)
                                {
                                    goalGap = GOAL_GAP.GAP4;
                                }
                                else
                                {
                                    goalGap = GOAL_GAP.GAP5;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (random < 10)
                    {
                        goalGap = GOAL_GAP.GAP1;
                    }
                    else
                    {
                        if (random < 65)
                        {
                            goalGap = GOAL_GAP.GAP2;
                        }
                        else
                        {
                            if (random < 92)
                            {
                                goalGap = GOAL_GAP.GAP3;
                            }
                            else
                            {
                                if (random < 97)
                                {
                                    goalGap = GOAL_GAP.GAP4;
                                }
                                else
                                {
                                    goalGap = GOAL_GAP.GAP5;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Overtime replaces the margin using the same roll: one goal unless the roll was 99, then
        // two.
        if (is_overMatch)
        {
            if (random < 99)
            {
                goalGap = GOAL_GAP.GAP1;
            }
            else
            {
                goalGap = GOAL_GAP.GAP2;
            }
        }
        if (homeTeam_result == HOMETEAM_RESULT.WIN || homeTeam_result == HOMETEAM_RESULT.LOSE)
        {
            if (goalGap == GOAL_GAP.GAP1)
            {
                // Random.Range(0, 25) / 10 gives 0 for 0 to 9, 1 for 10 to 19 and 2 for 20 to 24,
                // so a one-goal win is 1-0 or 2-1 with 40% each and 3-2 with 20%.
                random = Random.Range(0, 25);
                random /= 10;
                if (is_overMatch)
                {
                    // Overtime ignores that roll: 1-0 in 90 of 100 cases, otherwise 2-1.
                    random = Random.Range(0, 100);
                    if (random < 90)
                    {
                        random = 0;
                    }
                    else
                    {
                        random = 1;
                    }
                }
                if (random == 0)
                {
                    if (homeTeam_result == HOMETEAM_RESULT.WIN)
                    {
                        inMatch.homeTeam_goal = 1;
                        inMatch.awayTeam_goal = 0;
                    }
                    else
                    {
                        if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                        {
                            inMatch.homeTeam_goal = 0;
                            inMatch.awayTeam_goal = 1;
                        }
                    }
                }
                else
                {
                    if (random == 1)
                    {
                        if (homeTeam_result == HOMETEAM_RESULT.WIN)
                        {
                            inMatch.homeTeam_goal = 2;
                            inMatch.awayTeam_goal = 1;
                        }
                        else
                        {
                            if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                            {
                                inMatch.homeTeam_goal = 1;
                                inMatch.awayTeam_goal = 2;
                            }
                        }
                    }
                    else
                    {
                        if (homeTeam_result == HOMETEAM_RESULT.WIN)
                        {
                            inMatch.homeTeam_goal = 3;
                            inMatch.awayTeam_goal = 2;
                        }
                        else
                        {
                            if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                            {
                                inMatch.homeTeam_goal = 2;
                                inMatch.awayTeam_goal = 3;
                            }
                        }
                    }
                }
            }
            if (goalGap == GOAL_GAP.GAP2)
            {
                // Half of two-goal wins start as 2-0 and half as 3-1; in overtime 2-0 takes 98 of
                // 100.
                random = Random.Range(0, 2);
                if (is_overMatch)
                {
                    random = Random.Range(0, 100);
                    if (random < 98)
                    {
                        random = 0;
                    }
                    else
                    {
                        random = 1;
                    }
                }
                if (random == 0)
                {
                    if (homeTeam_result == HOMETEAM_RESULT.WIN)
                    {
                        inMatch.homeTeam_goal = 2;
                        inMatch.awayTeam_goal = 0;
                    }
                    else
                    {
                        if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                        {
                            inMatch.homeTeam_goal = 0;
                            inMatch.awayTeam_goal = 2;
                        }
                    }
                }
                else
                {
                    if (homeTeam_result == HOMETEAM_RESULT.WIN)
                    {
                        inMatch.homeTeam_goal = 3;
                        inMatch.awayTeam_goal = 1;
                    }
                    else
                    {
                        if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                        {
                            inMatch.homeTeam_goal = 1;
                            inMatch.awayTeam_goal = 3;
                        }
                    }
                    // Outside overtime a further 5% of the 3-1 cases become 4-2, so overall 2-0 is
                    // 50%, 3-1 is 47.5% and 4-2 is 2.5%.
                    if (!is_overMatch)
                    {
                        random = Random.Range(0, 100);
                        if (random < 5)
                        {
                            if (homeTeam_result == HOMETEAM_RESULT.WIN)
                            {
                                inMatch.homeTeam_goal = 4;
                                inMatch.awayTeam_goal = 2;
                            }
                            else
                            {
                                if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                                {
                                    inMatch.homeTeam_goal = 2;
                                    inMatch.awayTeam_goal = 4;
                                }
                            }
                        }
                    }
                }
            }
            if (goalGap == GOAL_GAP.GAP3)
            {
                // 80 of 100 three-goal wins are 3-0, the rest 4-1.
                random = Random.Range(0, 10);
                if (random < 8)
                {
                    if (homeTeam_result == HOMETEAM_RESULT.WIN)
                    {
                        inMatch.homeTeam_goal = 3;
                        inMatch.awayTeam_goal = 0;
                    }
                    else
                    {
                        if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                        {
                            inMatch.homeTeam_goal = 0;
                            inMatch.awayTeam_goal = 3;
                        }
                    }
                }
                else
                {
                    if (homeTeam_result == HOMETEAM_RESULT.WIN)
                    {
                        inMatch.homeTeam_goal = 4;
                        inMatch.awayTeam_goal = 1;
                    }
                    else
                    {
                        if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                        {
                            inMatch.homeTeam_goal = 1;
                            inMatch.awayTeam_goal = 4;
                        }
                    }
                }
            }
            if (goalGap == GOAL_GAP.GAP4)
            {
                // Same split for four goals: 4-0 or 5-1.
                random = Random.Range(0, 10);
                if (random < 8)
                {
                    if (homeTeam_result == HOMETEAM_RESULT.WIN)
                    {
                        inMatch.homeTeam_goal = 4;
                        inMatch.awayTeam_goal = 0;
                    }
                    else
                    {
                        if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                        {
                            inMatch.homeTeam_goal = 0;
                            inMatch.awayTeam_goal = 4;
                        }
                    }
                }
                else
                {
                    if (homeTeam_result == HOMETEAM_RESULT.WIN)
                    {
                        inMatch.homeTeam_goal = 5;
                        inMatch.awayTeam_goal = 1;
                    }
                    else
                    {
                        if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                        {
                            inMatch.homeTeam_goal = 1;
                            inMatch.awayTeam_goal = 5;
                        }
                    }
                }
            }
            // A five-goal margin is always 5-0.
            if (goalGap == GOAL_GAP.GAP5)
            {
                if (homeTeam_result == HOMETEAM_RESULT.WIN)
                {
                    inMatch.homeTeam_goal = 5;
                    inMatch.awayTeam_goal = 0;
                }
                else
                {
                    if (homeTeam_result == HOMETEAM_RESULT.LOSE)
                    {
                        inMatch.homeTeam_goal = 0;
                        inMatch.awayTeam_goal = 5;
                    }
                }
            }
        }
        if (homeTeam_result == HOMETEAM_RESULT.DRAW)
        {
            // Draw scores come from a 0..99 roll: 0-0 for 0 to 44, 1-1 for 45 to 79, 2-2 for 80 to
            // 97, 3-3 for 98 and 99.
            random = Random.Range(0, 100);
            if (is_overMatch)
            {
                // Overtime narrows the roll to 0..49, so only 0-0 (45 of 50) or 1-1 (5 of 50) can
                // come out.
                random = Random.Range(0, 50);
            }
            if (random < 45)
            {
                inMatch.homeTeam_goal = 0;
                inMatch.awayTeam_goal = 0;
            }
            else
            {
                if (random < 80)
                {
                    inMatch.homeTeam_goal = 1;
                    inMatch.awayTeam_goal = 1;
                }
                else
                {
                    if (random < 98)
                    {
                        inMatch.homeTeam_goal = 2;
                        inMatch.awayTeam_goal = 2;
                    }
                    else
                    {
                        inMatch.homeTeam_goal = 3;
                        inMatch.awayTeam_goal = 3;
                    }
                }
            }
        }
        return inMatch;
    }

    /// <summary>
    /// Places each goal on a distinct minute slot, 90 for a regular match and 30 for overtime,
    /// recording it in home_goal or away_goal, with at least three minutes between any two goals of
    /// either team.
    /// </summary>
    private Match_manager set_goals_time(Match_manager inMatch, bool is_over_match)
    {
        int match_time = 90;
        if (is_over_match)
        {
            match_time = 30;
        }
        inMatch.home_goal = new bool[match_time];
        inMatch.away_goal = new bool[match_time];
        // goal_check is shared by both loops, so the spacing rule holds between home and away
        // goals as well.
        bool[] goal_check = new bool[match_time];
        for (int i = 0; i < inMatch.homeTeam_goal; i++)
        {
            int value = Random.Range(0, match_time);
            if (goal_check[value] == false)
            {
                goal_check = set_markAround(goal_check, value, 2);
                inMatch.home_goal[value] = true;
            }
            else
            {
                // A blocked minute is retried by stepping i back; each goal blocks at most five
                // slots, so with the at most six goals set_goals gives a regular match, or four in
                // overtime, a free slot always remains.
                i--;
            }
        }
        for (int j = 0; j < inMatch.awayTeam_goal; j++)
        {
            int value_away = Random.Range(0, match_time);
            if (goal_check[value_away] == false)
            {
                goal_check = set_markAround(goal_check, value_away, 2);
                inMatch.away_goal[value_away] = true;
            }
            else
            {
                j--;
            }
        }
        return inMatch;
    }

    /// <summary>
    /// Marks every slot from standard - range to standard + range that lies inside the array, in
    /// place, and returns the same array; for standard 1 and range 2 it marks 0 to 3.
    /// </summary>
    private bool[] set_markAround(bool[] inMark, int standard, int range)
    {
        for (int i = standard - range; i <= standard + range; i++)
        {
            if (i >= 0 && i < inMark.Length)
            {
                inMark[i] = true;
            }
        }
        return inMark;
    }

    private void testCheck_goals(Match_manager inMatch)
    {
        for (int i = 0; i < inMatch.home_goal.Length; i++)
        {
            if (inMatch.home_goal[i])
            {
            }
            if (inMatch.away_goal[i])
            {
            }
        }
    }
}

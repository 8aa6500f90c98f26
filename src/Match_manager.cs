using UnityEngine;

/// <summary>
/// One match: its teams, result, goals, goal minutes and winners. One_Match_Simulator fills it,
/// and the knockout rounds decide from it who goes through.
/// </summary>
public class Match_manager
{
    public enum RESULT
    {
        HOMETEAM_WIN,
        HOMETEAM_DRAW,
        HOMETEAM_LOSE
    }

    public Team_manager teamHome;

    public Team_manager teamAway;

    public RESULT result;

    public int homeTeam_goal;

    public int awayTeam_goal;

    // One slot per minute: 90, or 120 once extra time is merged in.
    public bool[] home_goal;

    public bool[] away_goal;

    public Team_manager normal_winnner;

    public Team_manager pso_winner;

    public bool is_pso;

    public bool is_overTime;

    // Set on a two-leg tie's second leg when the points decide it.
    public Team_manager point_winnner;

    public int homeTeam_pointTournament;

    public int awayTeam_pointTournament;

    public Team_manager ultimate_winner;

    /// <summary>
    /// Points of one leg for the two-leg total: goals x10, plus the goals a side scored as visitor,
    /// so the aggregate decides first and away goals second. Both legs keep the same teamHome, so
    /// teamAway is the visitor in the first leg and teamHome in the second.
    /// </summary>
    public void calculate_point_for_tournament(bool is_secondLeg)
    {
        homeTeam_pointTournament = homeTeam_goal * 10;
        awayTeam_pointTournament = awayTeam_goal * 10;
        if (is_secondLeg)
        {
            homeTeam_pointTournament += homeTeam_goal;
        }
        else
        {
            awayTeam_pointTournament += awayTeam_goal;
        }
    }

    /// <summary>
    /// The points winner where set, else the shoot-out winner after a shoot-out, else the winner
    /// on goals.
    /// </summary>
    public void caluculate_ultimate_winner()
    {
        if (point_winnner != null)
        {
            ultimate_winner = point_winnner;
        }
        else if (is_pso)
        {
            ultimate_winner = pso_winner;
        }
        else
        {
            ultimate_winner = normal_winnner;
        }
    }
}

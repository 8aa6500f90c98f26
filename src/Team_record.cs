/*
 * Per-team tallies of results, points and goals that One_Match_Simulator adds to after each match,
 * plus a packed key used to order teams.
 */
using UnityEngine;

public class Team_record
{
    public int win_count;

    public int draw_count;

    public int lose_count;

    public int point_gained;

    public int point_for_ranking;

    public int goal_made;

    public int goal_taken;

    public int goal_home_made;

    public int goal_away_made;

    public int ranking_inGroup;

    public void test_print_result()
    {
        MonoBehaviour.print("win_count: " + win_count);
        MonoBehaviour.print("draw_count: " + draw_count);
        MonoBehaviour.print("lose_count: " + lose_count);
        MonoBehaviour.print("point_gained: " + point_gained);
        MonoBehaviour.print("point_for_ranking: " + point_for_ranking);
        MonoBehaviour.print("goal_made: " + goal_made);
        MonoBehaviour.print("goal_taken: " + goal_taken);
        MonoBehaviour.print("goal_home_made: " + goal_home_made);
        MonoBehaviour.print("goal_away_made: " + goal_away_made);
    }

    /// <summary>
    /// Packs points, goal difference, goals scored, away-minus-home goals and indexValue into one
    /// int, each scaled into its own decimal band, so comparing keys compares those criteria in
    /// that order while each lower term stays inside its band.
    /// </summary>
    public int set_point_for_ranking(int indexValue)
    {
        int index = point_gained * 100000000;
        index += (goal_made - goal_taken) * 1000000;
        index += goal_made * 10000;
        index += (goal_away_made - goal_home_made) * 100;
        index += indexValue;
        point_for_ranking = index;
        return point_for_ranking;
    }
}

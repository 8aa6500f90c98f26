using UnityEngine;

/// <summary>
/// One group of the simulation, on a child of the simulation object with its teams as children.
/// matchs[round, 2] follows the simulation's round_schedule, e.g. "0-1,2-3" pairs the teams at
/// positions 0 and 1, then 2 and 3, home side first.
/// </summary>
public class Group_Manager : MonoBehaviour
{
    public string groupName;

    public Team_manager[] teams;

    public Team_manager[] ranking;

    public Match_manager[,] matchs;

    private int round_index;

    private int round_number;

    /// <summary>
    /// Builds every round's matches before any is played, so a round's cards can be shown first.
    /// </summary>
    private void Awake()
    {
        Simulation_Manager simulation = transform.parent.gameObject.GetComponent<Simulation_Manager>();
        round_number = simulation.round_number;
        matchs = new Match_manager[round_number, 2];
        for (int i = 0; i < round_number; i++)
        {
            string[] pairs = simulation.round_schedule[i].Split(',');
            for (int j = 0; j < 2; j++)
            {
                string[] positions = pairs[j].Split('-');
                matchs[i, j] = new Match_manager();
                matchs[i, j].teamHome = teams[int.Parse(positions[0])];
                matchs[i, j].teamAway = teams[int.Parse(positions[1])];
            }
        }
    }

    /// <summary>
    /// Plays the next round's two matches; false once all round_number rounds are played.
    /// </summary>
    public bool go_round()
    {
        if (round_index >= round_number)
        {
            return false;
        }
        for (int j = 0; j < 2; j++)
        {
            new One_Match_Simulator().go_simulation(matchs[round_index, j]);
        }
        round_index++;
        return true;
    }

    /// <summary>
    /// Ranks the teams by Team_record.set_point_for_ranking, highest first. The tie index is below
    /// 100 and distinct, earlier group positions ahead, so no two teams share a value.
    /// </summary>
    public Team_manager[] Get_result_untilNow()
    {
        Team_manager[] result = new Team_manager[teams.Length];
        for (int i = 0; i < teams.Length; i++)
        {
            teams[i].teamRecord.set_point_for_ranking(teams.Length - i);
            result[i] = teams[i];
        }
        System.Array.Sort(result, (a, b) => b.teamRecord.point_for_ranking.CompareTo(a.teamRecord.point_for_ranking));
        for (int k = 0; k < result.Length; k++)
        {
            result[k].teamRecord.ranking_inGroup = k;
        }
        ranking = result;
        return ranking;
    }
}

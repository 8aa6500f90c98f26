/*
 * Top-level component for one simulated competition: it advances all groups round by round, then,
 * once, picks the qualified teams through the component chosen by simulation_title and hands them
 * to Tournament_Manager for the knockout rounds. Those helpers are fetched with GetComponent, so
 * they must sit on the same GameObject.
 */
using UnityEngine;

public class Simulation_Manager : MonoBehaviour
{
    public enum MODE
    {
        NORMAL,
        TOURNAMENT_ONLY
    }

    public enum BET_MODE
    {
        WITH_SEMIFINAL,
        WITHOUTH_SEMIFINAL
    }

    public string simulation_title;

    public string simulation_infos;

    public MODE mode;

    public BET_MODE betMode;

    public int round_number;

    public bool is_twoMatch_inTournament;

    public bool is_random_tournament;

    public Vector2 flagSize = new Vector2(100f, 100f);

    public string[] round_schedule;

    public Group_Manager[] all_group;

    public Team_manager[] qualified_team;

    public Tournament_round_manager[] tournament_rounds;

    public Team_manager winner_team;

    private bool is_already_simulated;

    /// <summary>
    /// Advances every group by one round and refreshes its standings; the first group whose
    /// go_round returns false ends the loop by pushing i past the end, so earlier groups have
    /// already advanced and the call returns false.
    /// </summary>
    public bool Go_round_all()
    {
        bool round_finish = false;
        for (int i = 0; i < all_group.Length; i++)
        {
            if (!all_group[i].go_round())
            {
                round_finish = true;
                i = 99999;
            }
            else
            {
                all_group[i].Get_result_untilNow();
            }
        }
        if (round_finish)
        {
            print("round finish!");
            return false;
        }
        return true;
    }

    public void Set_tournament()
    {
        // The knockout stage runs at most once per component; later calls keep the first bracket
        // and winner.
        if (is_already_simulated)
        {
            return;
        }
        is_already_simulated = true;
        // Only these two titles pick a qualifier; for any other title qualified_team keeps
        // whatever it already held.
        if (simulation_title == "EURO 2016")
        {
            qualified_team = GetComponent<Qualifeid_manager_forEURO2016>().choose_qualifiedTeam(this, 16);
        }
        if (simulation_title == "Copa América 2016")
        {
            qualified_team = GetComponent<Qualified_manager_COPA2016>().choose_qualifiedTeam(this, 8);
        }
        tournament_rounds = GetComponent<Tournament_Manager>().Set_all_tournaments(qualified_team, is_twoMatch_inTournament, is_random_tournament);
        winner_team = GetComponent<Tournament_Manager>().winner;
        GetComponent<Tournament_Manager>().winner.win_count++;
    }

    public Team_manager[] get_allTeams()
    {
        int groupNumber = all_group.Length;
        // Sizes the result from group 0, so every group is taken to hold the same number of teams.
        int teamNumberOfGroup = all_group[0].teams.Length;
        Team_manager[] allTeams = new Team_manager[groupNumber * teamNumberOfGroup];
        int teamStack = 0;
        for (int i = 0; i < groupNumber; i++)
        {
            for (int j = 0; j < teamNumberOfGroup; j++)
            {
                allTeams[teamStack] = all_group[i].teams[j];
                teamStack++;
            }
        }
        return allTeams;
    }
}

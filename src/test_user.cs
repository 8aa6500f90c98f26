using UnityEngine;

/// <summary>
/// The developers' test user: kept across scene loads, it counts each simulation's winner.
/// </summary>
public class test_user : MonoBehaviour
{
    public int tournament_test_index;

    public int tournament_test_count;

    public int[] win_count;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void initialize(int team_count, int test_count)
    {
        win_count = new int[team_count];
        tournament_test_count = test_count;
        tournament_test_index = 0;
    }

    /// <summary>
    /// Counts the winner's slot; true while tests remain. After the last one it prints each team's
    /// wins and share.
    /// </summary>
    public bool Vote(Team_manager[] teams, Team_manager winner, Simulation_Manager simulation)
    {
        for (int i = 0; i < teams.Length; i++)
        {
            if (teams[i] == winner)
            {
                win_count[i]++;
            }
        }
        tournament_test_index++;
        if (tournament_test_index < tournament_test_count)
        {
            return true;
        }
        print(simulation.simulation_title + ": " + tournament_test_index + " tests");
        for (int j = 0; j < teams.Length; j++)
        {
            print(teams[j].team_name + ": " + win_count[j] + " (" + (win_count[j] * 100f / tournament_test_index).ToString("0.0") + "%)");
        }
        return false;
    }
}

/*
 * Plays the knockout stage: the number of rounds follows from the qualified-team count, each
 * round's Tournament_round_manager simulates its matches and returns the survivors, and those
 * survivors seed the next round until the final leaves the winner at index 0.
 */
using UnityEngine;

public class Tournament_Manager : MonoBehaviour
{
    public Team_manager winner;

    public Tournament_round_manager[] Set_all_tournaments(Team_manager[] qualifed_team, bool is_twoMatch_inTournament, bool is_random_tournament = false)
    {
        Tournament_round_manager[] tournament_rounds = null;
        int round_number = 0;
        // Only 32, 16, 8 or 4 teams give rounds; any other count leaves round_number at 0, returns
        // an empty array and leaves winner unchanged.
        if (qualifed_team.Length == 32)
        {
            round_number = 5;
        }
        if (qualifed_team.Length == 16)
        {
            round_number = 4;
        }
        if (qualifed_team.Length == 8)
        {
            round_number = 3;
        }
        if (qualifed_team.Length == 4)
        {
            round_number = 2;
        }
        tournament_rounds = new Tournament_round_manager[round_number];
        for (int i = 0; i < round_number; i++)
        {
            // From the second round on the survivors are reshuffled: team j moves to slot
            // new_slots[j], so getRandoms has to return each index once.
            if (is_random_tournament && i > 0)
            {
                JRandom jRandom = new JRandom();
                int[] new_slots = jRandom.getRandoms(qualifed_team.Length, qualifed_team.Length);
                Team_manager[] shuffled_team = new Team_manager[qualifed_team.Length];
                for (int j = 0; j < new_slots.Length; j++)
                {
                    shuffled_team[new_slots[j]] = qualifed_team[j];
                }
                qualifed_team = shuffled_team;
            }
            // The final is always a single match even when two-legged ties are on.
            if (i == round_number - 1)
            {
                is_twoMatch_inTournament = false;
            }
            tournament_rounds[i] = new Tournament_round_manager();
            tournament_rounds[i].set_intialize(qualifed_team, is_twoMatch_inTournament);
            qualifed_team = tournament_rounds[i].go_simulation();
            if (i == round_number - 1)
            {
                winner = qualifed_team[0];
            }
        }
        return tournament_rounds;
    }
}

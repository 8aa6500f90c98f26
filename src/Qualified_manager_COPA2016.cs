/*
 * Builds the 8-team knockout order for the "Copa América 2016" simulation by placing the winner
 * (ranking[0]) and runner-up (ranking[1]) of each of four groups at fixed bracket indices; it
 * expects qualified_number to be 8 and every group's ranking sorted.
 */
using UnityEngine;

public class Qualified_manager_COPA2016 : MonoBehaviour
{
    public Team_manager[] choose_qualifiedTeam(Simulation_Manager simulation_manager, int qualified_number)
    {
        // Third-placed teams are never taken.
        Team_manager[] rankingToreplace = new Team_manager[qualified_number];
        rankingToreplace[0] = simulation_manager.all_group[0].ranking[0];
        rankingToreplace[1] = simulation_manager.all_group[1].ranking[1];
        rankingToreplace[2] = simulation_manager.all_group[3].ranking[0];
        rankingToreplace[3] = simulation_manager.all_group[2].ranking[1];
        rankingToreplace[4] = simulation_manager.all_group[1].ranking[0];
        rankingToreplace[5] = simulation_manager.all_group[0].ranking[1];
        rankingToreplace[6] = simulation_manager.all_group[2].ranking[0];
        rankingToreplace[7] = simulation_manager.all_group[3].ranking[1];
        return rankingToreplace;
    }
}

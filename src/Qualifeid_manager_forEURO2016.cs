/*
 * Builds the 16-team knockout order for the "EURO 2016" simulation from six finished groups. Group
 * winners and runners-up go to fixed slots, while the four best third-placed teams fill slots 3,
 * 5, 9 and 13 through a lookup keyed on which groups they came from. The thirds are ranked by
 * recomputing each one's point_for_ranking through Team_record.set_point_for_ranking and ordering
 * those values with JRanking. The method expects every group's ranking array to be sorted already
 * and at least three long, and it writes fixed indices up to 15, so qualified_number must be 16.
 */
using UnityEngine;

public class Qualifeid_manager_forEURO2016 : MonoBehaviour
{
    public Team_manager[] choose_qualifiedTeam(Simulation_Manager simulation_manager, int qualified_number)
    {
        // Each team's index is its position in the bracket handed to Tournament_Manager; slots 3,
        // 5, 9 and 13 are left empty here and filled by the third-place lookup below.
        Team_manager[] rankingToreplace = new Team_manager[qualified_number];
        rankingToreplace[0] = simulation_manager.all_group[0].ranking[1];
        rankingToreplace[1] = simulation_manager.all_group[2].ranking[1];
        rankingToreplace[2] = simulation_manager.all_group[3].ranking[0];
        rankingToreplace[4] = simulation_manager.all_group[1].ranking[0];
        rankingToreplace[6] = simulation_manager.all_group[5].ranking[0];
        rankingToreplace[7] = simulation_manager.all_group[4].ranking[1];
        rankingToreplace[8] = simulation_manager.all_group[2].ranking[0];
        rankingToreplace[10] = simulation_manager.all_group[4].ranking[0];
        rankingToreplace[11] = simulation_manager.all_group[3].ranking[1];
        rankingToreplace[12] = simulation_manager.all_group[0].ranking[0];
        rankingToreplace[14] = simulation_manager.all_group[1].ranking[1];
        rankingToreplace[15] = simulation_manager.all_group[5].ranking[1];
        int groupNumber = simulation_manager.all_group.Length;
        // One third-placed team per group, in group order; the group index later becomes the
        // lowest term of its ranking key.
        Team_manager[] thirdTeams = new Team_manager[groupNumber];
        for (int i = 0; i < groupNumber; i++)
        {
            thirdTeams[i] = simulation_manager.all_group[i].ranking[2];
        }
        for (int j = 0; j < groupNumber; j++)
        {
            thirdTeams[j].teamRecord.point_for_ranking = thirdTeams[j].teamRecord.point_for_ranking / 100 * 100;
        }
        Team_manager[] thirdTeams_rank = new Team_manager[groupNumber];
        JRanking jrank = new JRanking();
        jrank.initialize();
        for (int k = 0; k < groupNumber; k++)
        {
            // set_point_for_ranking overwrites the whole key and adds k as the lowest term, so two
            // thirds with identical records still get different values; for example 4 points, goal
            // difference +1, 3 goals scored and equal home and away goals in group 2 give
            // 401030002.
            thirdTeams[k].teamRecord.set_point_for_ranking(k);
            jrank.addValue(thirdTeams[k].teamRecord.point_for_ranking);
        }
        // Ranking runs only after every key has been added, so each position is relative to all
        // the thirds.
        for (int l = 0; l < groupNumber; l++)
        {
            // getRanking's result is used directly as an index, so each key must map to a distinct
            // position from 0 to groupNumber - 1; the first four entries are then taken as the
            // qualifying thirds.
            int rank = jrank.getRanking(thirdTeams[l].teamRecord.point_for_ranking);
            thirdTeams_rank[rank] = thirdTeams[l];
        }
        int thirdTeam_indexValue = 0;
        // Each qualifying third adds one decimal digit for its group, 100000 for group index 0
        // down to 1 for group index 5, so thirds from groups 0, 1, 2 and 3 give 111100. Since
        // there is one third per group, as long as each myGroup is one of the six groups the value
        // has four 1 digits and two 0 digits, and the fifteen checks below cover all fifteen such
        // combinations.
        for (int m = 0; m < 4; m++)
        {
            if (thirdTeams_rank[m].myGroup == simulation_manager.all_group[0])
            {
                thirdTeam_indexValue += 100000;
            }
            if (thirdTeams_rank[m].myGroup == simulation_manager.all_group[1])
            {
                thirdTeam_indexValue += 10000;
            }
            if (thirdTeams_rank[m].myGroup == simulation_manager.all_group[2])
            {
                thirdTeam_indexValue += 1000;
            }
            if (thirdTeams_rank[m].myGroup == simulation_manager.all_group[3])
            {
                thirdTeam_indexValue += 100;
            }
            if (thirdTeams_rank[m].myGroup == simulation_manager.all_group[4])
            {
                thirdTeam_indexValue += 10;
            }
            if (thirdTeams_rank[m].myGroup == simulation_manager.all_group[5])
            {
                thirdTeam_indexValue++;
            }
        }
        // Each branch sends the four qualifying thirds, identified by group, to slots 13, 5, 9 and
        // 3 in a fixed order for that combination; if the value matches none of them, those slots
        // stay null.
        if (thirdTeam_indexValue == 111100)
        {
            rankingToreplace[13] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[1].ranking[2];
        }
        if (thirdTeam_indexValue == 111010)
        {
            rankingToreplace[13] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[1].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[4].ranking[2];
        }
        if (thirdTeam_indexValue == 111001)
        {
            rankingToreplace[13] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[1].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[5].ranking[2];
        }
        if (thirdTeam_indexValue == 110110)
        {
            rankingToreplace[13] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[1].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[4].ranking[2];
        }
        if (thirdTeam_indexValue == 110101)
        {
            rankingToreplace[13] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[1].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[5].ranking[2];
        }
        if (thirdTeam_indexValue == 110011)
        {
            rankingToreplace[13] = simulation_manager.all_group[4].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[1].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[5].ranking[2];
        }
        if (thirdTeam_indexValue == 101110)
        {
            rankingToreplace[13] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[4].ranking[2];
        }
        if (thirdTeam_indexValue == 101101)
        {
            rankingToreplace[13] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[5].ranking[2];
        }
        if (thirdTeam_indexValue == 101011)
        {
            rankingToreplace[13] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[5].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[4].ranking[2];
        }
        if (thirdTeam_indexValue == 100111)
        {
            rankingToreplace[13] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[0].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[5].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[4].ranking[2];
        }
        if (thirdTeam_indexValue == 11110)
        {
            rankingToreplace[13] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[1].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[4].ranking[2];
        }
        if (thirdTeam_indexValue == 11101)
        {
            rankingToreplace[13] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[1].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[5].ranking[2];
        }
        if (thirdTeam_indexValue == 11011)
        {
            rankingToreplace[13] = simulation_manager.all_group[4].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[1].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[5].ranking[2];
        }
        if (thirdTeam_indexValue == 10111)
        {
            rankingToreplace[13] = simulation_manager.all_group[4].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[1].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[5].ranking[2];
        }
        if (thirdTeam_indexValue == 1111)
        {
            rankingToreplace[13] = simulation_manager.all_group[2].ranking[2];
            rankingToreplace[5] = simulation_manager.all_group[3].ranking[2];
            rankingToreplace[9] = simulation_manager.all_group[5].ranking[2];
            rankingToreplace[3] = simulation_manager.all_group[4].ranking[2];
        }
        return rankingToreplace;
    }
}

/*
 * Fills one group panel's table from its Group_Manager: blank rows at the start, standings after
 * each round and animated qualified markers. It is reached through group_obj_manager on the same
 * GameObject, which holds groupManager and the row objects. The row count comes from
 * groupManager.teams, so group_itemObjs needs at least that many entries.
 */
using UnityEngine;
using System.Collections;

public class group_obj_detailFunc : MonoBehaviour {

	/// <summary>
	/// Latest ranking from Get_result_untilNow, kept between refreshes.
	/// </summary>
	Team_manager[] teams;

	public group_obj_detailFunc(){}

	public void initialize(){
		group_obj_manager thisGroup_obj = GetComponent<group_obj_manager>();
		Group_Manager group_infos = thisGroup_obj.groupManager;

		// Markers are hidden and parked at x=800 so IEnum_show_qualified can slide them to x=1.
		// Rows with no marker are skipped.
		for(int i=0; i<group_infos.teams.Length; i++){
			if (thisGroup_obj.group_itemObjs [i].sprite_qualifed != null) {
				thisGroup_obj.group_itemObjs[i].sprite_qualifed.SetActive(false);
				Vector3 temp = thisGroup_obj.group_itemObjs[i].sprite_qualifed.transform.localPosition;
				temp.x = 800;
				thisGroup_obj.group_itemObjs[i].sprite_qualifed.transform.localPosition = temp;
			}
		}

		// At the start, rows follow the group's own team order, with a blank rank and zero for
		// every figure.
		for(int i=0; i<group_infos.teams.Length; i++){
			thisGroup_obj.group_itemObjs[i].sprite_teamLogo.spriteName = group_infos.teams[i].team_name;
			thisGroup_obj.group_itemObjs[i].label_teamCode.text = group_infos.teams[i].team_name;

			thisGroup_obj.group_itemObjs[i].label_ranking.text = string.Empty;
			// Every numeric column starts at "0".
			thisGroup_obj.group_itemObjs[i].label_point.text = "0";
			thisGroup_obj.group_itemObjs[i].label_goal_gap.text = "0";
			thisGroup_obj.group_itemObjs[i].label_goal_taken.text = "0";
			thisGroup_obj.group_itemObjs[i].label_goal_maden.text = "0";
			thisGroup_obj.group_itemObjs[i].label_lost_count.text = "0";
			thisGroup_obj.group_itemObjs[i].label_draw_count.text = "0";
			thisGroup_obj.group_itemObjs[i].label_win_count.text = "0";
		}
	}

	/// <summary>
	/// qulified is indexed by row, and rows are in ranking order after set_table_refresh. Only
	/// qualified rows animate, each followed by ani_gap, so two qualified teams with a 0.3 gap take
	/// 0.6 s.
	/// </summary>
	public IEnumerator IEnum_show_qualified(bool[] qulified, float ani_gap){
		group_obj_manager thisGroup_obj = GetComponent<group_obj_manager>();
		Group_Manager group_infos = thisGroup_obj.groupManager;

		for(int i=0; i<group_infos.teams.Length; i++){
			if(qulified[i]){
				thisGroup_obj.group_itemObjs[i].sprite_qualifed.SetActive(true);
				LeanTweenJ.Move_local_x(thisGroup_obj.group_itemObjs[i].sprite_qualifed, 1.0f, 0.7f, LeanTweenType.easeOutSine);
				yield return new WaitForSeconds(ani_gap);
			}
		}
	}

	public void set_table_refresh(){
		group_obj_manager thisGroup_obj = GetComponent<group_obj_manager>();
		Group_Manager group_infos = thisGroup_obj.groupManager;

		// Rows are rewritten in ranking order, so row i shows rank i+1.
		teams = group_infos.Get_result_untilNow();

		for(int i=0; i<group_infos.teams.Length; i++){
			thisGroup_obj.group_itemObjs[i].sprite_teamLogo.spriteName = teams[i].team_name;
			thisGroup_obj.group_itemObjs[i].label_teamCode.text = teams[i].team_name;

			thisGroup_obj.group_itemObjs[i].label_ranking.text = (i+1).ToString();
			thisGroup_obj.group_itemObjs[i].label_win_count.text = teams[i].teamRecord.win_count.ToString();
			thisGroup_obj.group_itemObjs[i].label_draw_count.text = teams[i].teamRecord.draw_count.ToString();
			thisGroup_obj.group_itemObjs[i].label_lost_count.text = teams[i].teamRecord.lose_count.ToString();
			thisGroup_obj.group_itemObjs[i].label_goal_maden.text = teams[i].teamRecord.goal_made.ToString();
			thisGroup_obj.group_itemObjs[i].label_goal_taken.text = teams[i].teamRecord.goal_taken.ToString();
			// Goal difference is worked out here: 5 made and 2 taken shows "3".
			thisGroup_obj.group_itemObjs[i].label_goal_gap.text = (teams[i].teamRecord.goal_made - teams[i].teamRecord.goal_taken).ToString();
			thisGroup_obj.group_itemObjs[i].label_point.text = teams[i].teamRecord.point_gained.ToString();
		}
	}
}

/*
 * One group panel: its table view, match view, rows, match objects and the Group_Manager it shows.
 * Table work is forwarded to group_obj_detailFunc on the same object. initailize must run before
 * set_table_refresh or IEnum_show_qualified, because it caches detailFuncs.
 */
using UnityEngine;
using System.Collections;

public class group_obj_manager : MonoBehaviour {

	public GameObject matchOBJs;
	public GameObject tableOBJs;
	public UILabel[] label_groupNames;
	public int round_index;
	public int group_index;
	public group_itemObj_manager[] group_itemObjs;
	public group_matchObj_manager[] group_matchObjs;
	public UILabel label_time_match;
	/// <summary>
	/// Set by detailFunc_ssGroup when the panel is cloned.
	/// </summary>
	[HideInInspector]public Group_Manager groupManager;
	group_obj_detailFunc detailFuncs;

	public group_obj_manager(){}

	public void initailize(){
		detailFuncs = GetComponent<group_obj_detailFunc>();
		detailFuncs.initialize();

		set_flagSize();
	}

	public void set_table_refresh(){
		detailFuncs.set_table_refresh();
	}

	public IEnumerator IEnum_show_qualified(bool[] qualified, float ani_gap){
		yield return StartCoroutine(detailFuncs.IEnum_show_qualified(qualified, ani_gap));
	}

	/// <summary>
	/// Sizes every match flag to the simulation's flagSize, cutting fractions off, so 60.7 becomes
	/// 60.
	/// </summary>
	void set_flagSize(){
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		Vector2 flagSize = user.target_simManager.flagSize;

		for(int i=0; i<group_matchObjs.Length; i++){
			group_matchObjs[i].sprite_team1_logo.width = (int)flagSize.x;
			group_matchObjs[i].sprite_team1_logo.height = (int)flagSize.y;
			group_matchObjs[i].sprite_team2_logo.width = (int)flagSize.x;
			group_matchObjs[i].sprite_team2_logo.height = (int)flagSize.y;
		}
	}
}

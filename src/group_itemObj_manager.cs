/*
 * Holds the UI parts of one team row in a group table, which group_obj_detailFunc fills;
 * sprite_qualifed is the qualified marker slid in at the end.
 */
using UnityEngine;

public class group_itemObj_manager : MonoBehaviour {

	public UILabel label_teamCode;
	public UILabel label_ranking;
	public UITexture tex_teamLogo;
	public UISprite sprite_teamLogo;
	public GameObject sprite_qualifed;

	public UILabel label_win_count;
	public UILabel label_draw_count;
	public UILabel label_lost_count;
	public UILabel label_goal_maden;
	public UILabel label_goal_taken;
	public UILabel label_goal_gap;
	public UILabel label_point;

	public group_itemObj_manager(){}
}

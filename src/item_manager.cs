/*
 * Holds one list row's labels and sprites for the ranking and nation lists.
 */
using UnityEngine;

public class item_manager : MonoBehaviour {
	public UILabel label_name;
	public UISprite sprite_flag;
	public UISprite sprite_bg;
	public UISprite sprite_circle;
	public UILabel label_ranking;
	public UILabel label_money;
}

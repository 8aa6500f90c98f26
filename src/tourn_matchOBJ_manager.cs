/*
 * References for one match board; teamA_goal and teamB_goal hold the running score, which
 * detailFunc_tournament's simulation zeroes and increments.
 */
using UnityEngine;

public class tourn_matchOBJ_manager : MonoBehaviour {
	
	public UITexture tex_teamA;
	public UITexture tex_teamB;
	public UISprite sprite_teamA;
	public UISprite sprite_teamB;
	public UILabel label_teamA;
	public UILabel label_teamB;
	public UILabel label_vs1;
	public UILabel label_vs2;
	public UILabel labelTime;
	public UILabel label_matchName;
	public winPoint_manager winPoint_manager;
	
	[HideInInspector] public int teamA_goal;	// !!!using in other function 
	[HideInInspector] public int teamB_goal;	// !!!using in other function 
}

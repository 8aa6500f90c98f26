/*
 * UI references for one entry: two team flags and a score label.
 */
using UnityEngine;

public class historyObj_manager : MonoBehaviour {
	
	public UISprite sprite_teamA;
	public UISprite sprite_teamB;
	public UILabel label_score;
}

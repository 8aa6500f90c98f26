/*
 * One match in a group panel: two team flags, a score label, and the goal counters that the replay
 * raises and IEnum_set_label_vs writes to the label after its delay.
 */
using UnityEngine;
using System.Collections;

public class group_matchObj_manager : MonoBehaviour {

	public UISprite sprite_team1_logo;
	public UISprite sprite_team2_logo;
	public UILabel label_vs;

	//-- for simulation
	public int home_goal;
	public int away_goal;

	public group_matchObj_manager(){}

	public IEnumerator IEnum_set_label_vs(float delay){
		yield return new WaitForSeconds(delay);
		label_vs.text = home_goal.ToString() + "    -    " + away_goal.ToString();
	}
}

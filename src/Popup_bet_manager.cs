/*
 * Fills the bet popup from the shared ss_user_betManager on the "0_user" object: it clears the
 * amount field, shows the chosen team's logo, and writes a label that names the bet type followed
 * by its odd.
 */
using UnityEngine;

public class Popup_bet_manager : MonoBehaviour {
	
	public UISprite srpite_logo;
	public UILabel label_odd;
	public UIInput input;
	
	public Popup_bet_manager() {
	}
	
	public void setInfo() {
		this.input.value = string.Empty;
		
		ss_user_betManager betManager = GameObject.Find("0_user").GetComponent<ss_user_betManager>();
		this.srpite_logo.spriteName = betManager.bet_team.team_name;
		
		// If betMODE matches none of the four modes, the label is set to an empty string.
		string str = string.Empty;
		if(betManager.betMODE == ss_user_betManager.BET_MODE.WINNER) {
			str = "Winner   x ";
			str = str + betManager.target_odd;
		}
		if(betManager.betMODE == ss_user_betManager.BET_MODE.SEMIFINAL) {
			str = "Semifinal   x ";
			str = str + betManager.target_odd;
		}
		if(betManager.betMODE == ss_user_betManager.BET_MODE.QUALIFY) {
			str = "To qualify   x ";
			str = str + betManager.target_odd;
		}
		if(betManager.betMODE == ss_user_betManager.BET_MODE.WINNER_INGROUP) {
			str = "1st in group  x ";
			str = str + betManager.target_odd;
		}

		this.label_odd.text = str;
	}
}

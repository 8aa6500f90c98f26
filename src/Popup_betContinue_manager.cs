/*
 * Bet result popup that shows the odd and the bet team, pays the user the rounded winnings and
 * then opens with a message. The two public entry points differ only in which buttons are visible
 * and in the message text.
 */
using UnityEngine;

public class Popup_betContinue_manager : Popup_base_manager {
	
	public UILabel label_ODD;
	public UISprite spriteTeam;
	
	public GameObject btn_quit;
	public GameObject btn_continue;
	public GameObject btn_ok;
	
	public void setInfo_result_and_show(bool is_finalResult=false){
		btn_quit.SetActiveRecursively(false);
		btn_continue.SetActiveRecursively(false);
		btn_ok.SetActiveRecursively(true);

		setInforMAtion(is_finalResult);
	}
	
	public void setInfo_qualify_and_show(){
		btn_quit.SetActiveRecursively(true);
		btn_continue.SetActiveRecursively(true);
		btn_ok.SetActiveRecursively(false);
		
		setInforMAtion(false);
	}
	
	void setInforMAtion(bool is_finalResult){
		ss_user_betManager user_betManager = GameObject.Find("0_user").GetComponent<ss_user_betManager>();
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		
		label_ODD.text = "X " + user_betManager.target_odd;
		spriteTeam.spriteName = user_betManager.bet_team.team_name;
		
		// Adding 0.5 before the int cast rounds a positive product to the nearest whole number: a
		// bet of 10 at odd 1.25 gives 12.5 + 0.5 = 13.
		int odd_reward = (int)((user_betManager.bet_money * user_betManager.target_odd)+ 0.5f);
		string this_odd_reward = odd_reward.ToString();
		
		string msg = "You won $ xxx. You can quit or continue tournament game.";
		msg = msg.Replace("xxx", this_odd_reward);	
		
		if(is_finalResult){
			msg = "You won $ xxx. Congratulations!";
			msg = msg.Replace("xxx", this_odd_reward);	
		}
		
		// Gold is credited on every call, so showing the popup twice pays twice.
		user.plusGold(odd_reward);
		StartCoroutine(IEnum_show_popup(0.6f, msg));
	}
}

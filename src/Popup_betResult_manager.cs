/*
 * Shows the betting-result popup in the tournament scene: by the scene manager's resultMode it
 * picks the message, the scene to open after the tournament and which buttons appear. Start finds
 * the scene manager and the user objects by name, so show_popup must not run before Start. Quit
 * opens the stored next scene, and continue reloads the current level.
 */
using UnityEngine;

public class Popup_betResult_manager : Popup_base_manager {

	public GameObject btnOk;
	public GameObject btnQuit;
	public GameObject btnContinue;
	
	sceneManager_tournament sceneManager;
	ss_user user;
	ss_user_betManager user_bet;

	void Start () {
		sceneManager = GameObject.Find("0_SceneManager").GetComponent<sceneManager_tournament>();
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		user_bet = user.gameObject.GetComponent<ss_user_betManager>();
	}

	/// <summary>
	/// All three buttons are hidden first and each branch turns on only its own. If resultMode
	/// matches none of the three modes, the text stays empty and no button shows, but the popup is
	/// still shown after 0.5 s.
	/// </summary>
	public void show_popup(){
		string text = string.Empty;
		btnOk.SetActiveRecursively(false);
		btnQuit.SetActiveRecursively(false);
		btnContinue.SetActiveRecursively(false);

		if(sceneManager.resultMode == sceneManager_tournament.RESULT_MODE.LOST_OUT){
			text = "Your team (" + user_bet.bet_team.team_name+ ") is lost.";
			user.nextScene_afterTournament = "1_ss_main";
			btnOk.SetActiveRecursively(true);
		}
		
		if(sceneManager.resultMode == sceneManager_tournament.RESULT_MODE.LOST_OUT_OR_CONTINUE){
			text = "Your team (" + user_bet.bet_team.team_name + ") is lost. " + "You can quit or continue the tournament.";
			user.nextScene_afterTournament = "1_ss_main";
			btnQuit.SetActiveRecursively(true);
			btnContinue.SetActiveRecursively(true);
		}
		
		if(sceneManager.resultMode == sceneManager_tournament.RESULT_MODE.WIN_OUT_OR_CONTINUE){
			text = "Great! Your team (" + user_bet.bet_team.team_name + ") reaches semifinal. You can quit or continue the tournament.";
			user.nextScene_afterTournament = "5_ss_bet";
			// After a win, the bet scene is set to show only the result.
			user_bet.bet_showingMode = ss_user_betManager.BET_SHOWING_MODE.ONLY_RESULT;
			btnQuit.SetActiveRecursively(true);
			btnContinue.SetActiveRecursively(true);
		}
		
		StartCoroutine(IEnum_show_popup(0.5f, text));
	}
	
	/// <summary>
	/// Uses the nextScene_afterTournament value that show_popup stored for this result.
	/// </summary>
	void onClick_quit(){
		detailFunc_tournament detailFunc = sceneManager.gameObject.GetComponent<detailFunc_tournament>();
		StartCoroutine(detailFunc.IEnum_move_to_nextScene(user.nextScene_afterTournament));
	}
	
	/// <summary>
	/// Continue reloads the scene that is loaded now, so the tournament goes on in the same scene.
	/// </summary>
	void onClick_continue(){
		detailFunc_tournament detailFunc = sceneManager.gameObject.GetComponent<detailFunc_tournament>();
		StartCoroutine(detailFunc.IEnum_move_to_nextScene(Application.loadedLevelName));
	}
}

/*
 * Tournament screen run as a state machine driven by the Next button. The starting mode plays the
 * first leg, and SIMULATION_ONEMORE_ROUND plays the second leg of two-leg rounds. FINISH_ROUND
 * advances user.tournament_index and either reloads this scene for the next round or builds the
 * final history, and ENDING leaves the screen. In betting mode a lost or won bet can interrupt
 * FINISH_ROUND with the bet result popup.
 */
using UnityEngine;
using System.Collections;

public class sceneManager_tournament : MonoBehaviour {
	
	// SCENE MODE
	public enum MODE
	{
		REVIEWING,
		SIMULATION_ONEMORE_ROUND,
		FINISH_ROUND,					// 모든 스케줄 마무리 
		ENDING, 		    
	}
	public MODE mode = MODE.REVIEWING;
	
	public GameObject prefab_tourn_matchObj; 
	public GameObject btnBAck;
	public GameObject btnNext;
	public ResultObj_manager resultObj_manager;
	public GameObject popup_betResult;
	
	// 결과 모드 
	public enum RESULT_MODE{
		NOTHING,
		WIN_OUT_OR_CONTINUE,
		LOST_OUT_OR_CONTINUE,
		LOST_OUT
	}
	public RESULT_MODE resultMode;
	
	// tourn_match 관련 
	public tourn_matchOBJ_parent tourn_matchParent;
	
	
	// OBJECTS
	ss_user user;
	detailFunc_tournament detailFunc;
	
	
	//========= BASE FUNCTIONS
	IEnumerator Start () {
		// Back stays disabled until Initialize finishes, so the player cannot leave while the
		// boards are being built.
		btnBAck.GetComponent<UIButtonMessage>().enabled = false;
		
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		detailFunc = GetComponent<detailFunc_tournament>();
		
		yield return StartCoroutine(detailFunc.Initialize());
		
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_resume();
		btnBAck.GetComponent<UIButtonMessage>().enabled = true;	
	}
	
	
	//========= CLICK FUNCTIONS
	IEnumerator IEnum_onClick_back(GameObject btnObj){
		btnObj.GetComponent<UIButtonMessage>().enabled = false;
		// Resets the round so the next visit starts from the first round.
		user.tournament_index = 0;
		yield return StartCoroutine(detailFunc.IEnum_move_to_nextScene("1_ss_main"));
	}
	
	IEnumerator IEnum_onClick_next(GameObject btnObj){
		// The button is disabled and moved to y -748 while a step runs, then restored at the end.
		btnObj.GetComponent<UIButtonMessage>().enabled = false;
		LeanTweenJ.Move_local_y(btnNext, -748, 0.3f, LeanTweenType.easeInSine);
		
		int tournament_num = user.target_simManager.tournament_rounds.Length;
		bool is_final = false;
		// The last round counts as final (index 3 of 4 rounds) and is played as one leg even when
		// rounds normally have two.
		if(tournament_num-1 == user.tournament_index){
			is_final = true;
		}
		
		if(mode == MODE.REVIEWING){ 
			if(user.target_simManager.is_twoMatch_inTournament && !is_final){
				yield return StartCoroutine(detailFunc.IEnum_setSimulation(true, 5, false));
				mode = MODE.SIMULATION_ONEMORE_ROUND;
			}
			else{
				yield return StartCoroutine(detailFunc.IEnum_setSimulation(true, 5, true));
				mode = MODE.FINISH_ROUND;
			}
		}
		else if(mode == MODE.SIMULATION_ONEMORE_ROUND){
			yield return StartCoroutine(detailFunc.IEnum_setSimulation(false, 5, true));
			mode = MODE.FINISH_ROUND;
		}
		else if(mode == MODE.FINISH_ROUND){
			// Incremented before the bet checks, so they pass tournament_index-1 to refer to the
			// round just played.
			user.tournament_index++;
			
			//  0 - 현재재한 기능 합격: 다음 라운드 갈 수 있음  
			// 	(1-1) 베팅 특수 기능 
			ss_user_betManager user_betManager = user.GetComponent<ss_user_betManager>();
			
			if(user.is_betting_mode){
				// 승리  =======>> 탈락  
				if(!user_betManager.is_myteam_win_inTournament(user.tournament_index-1) && !user.continue_evenTough_lost){
					// Set before the popup appears, so later rounds skip these bet interruptions
					// while it stays true.
					user.continue_evenTough_lost = true; 
					
					resultMode = detailFunc.choose_resultCase(user.tournament_index-1, tournament_num);
					popup_betResult.GetComponent<Popup_betResult_manager>().show_popup();
					// Exits without showing or re-enabling Next; mode stays FINISH_ROUND and the
					// popup takes over.
					yield break;
				}
				
				// 승리  =======>> 우승 
				if(tournament_num-2 == user.tournament_index && !user.continue_evenTough_lost){
					if(user_betManager.betMODE == ss_user_betManager.BET_MODE.SEMIFINAL && user_betManager.is_myteam_win_inTournament(user.tournament_index-1)){
						user.continue_evenTough_lost = true;
						resultMode = RESULT_MODE.WIN_OUT_OR_CONTINUE;
						popup_betResult.GetComponent<Popup_betResult_manager>().show_popup();
						yield break;
					}
				}
			}

			//  1 - TOURNAMENT MODE에서 라운드를 종료했다면 (동적 처리) 
			if(tournament_num == user.tournament_index){
				mode = MODE.ENDING;
				
				print("end....");
				// 최종 결과 보여지기; 
				if(user.is_betting_mode){
					if(user_betManager.is_myteam_win_inTournament(user.tournament_index-1)){
						user.nextScene_afterTournament = "5_ss_bet";
						user_betManager.bet_showingMode = ss_user_betManager.BET_SHOWING_MODE.ONLY_RESULT;
					}
				}
						
				yield return StartCoroutine(resultObj_manager.IEnum_make_historyObjs(tourn_matchParent.gameObject));
			}
			else{
			// 2 - TOURNAMENT MODE에서 라운드를 종료하지 않았다면
				yield return StartCoroutine(detailFunc.IEnum_move_to_nextScene(Application.loadedLevelName)); // 현재 돌아가는 시뮬레이션을 다시 한번 둘러보겠다. 
			}
		}
		else if(mode == MODE.ENDING){
			if(user.is_betting_mode){
				// Follows nextScene_afterTournament, which the FINISH_ROUND branch may have set.
				yield return StartCoroutine(detailFunc.IEnum_move_to_nextScene(user.nextScene_afterTournament));
			}
			else{
				yield return StartCoroutine(detailFunc.IEnum_move_to_nextScene("1_ss_main"));
			}
		}
		
		btnObj.GetComponent<UIButtonMessage>().enabled = true;
		float targetY = -460;
		LeanTweenJ.Move_local_y(btnNext, targetY, 0.3f, LeanTweenType.easeOutSine);
		yield return null;
	}
}

/*
 * Runs the group-stage scene as a state machine driven by the play button. Each round shows its
 * matches, replays them and then shows the new tables. After the last round it marks the
 * qualifiers and leaves for the next scene. detailFunc_ssGroup does the visual work, while this
 * class holds mode and index_round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class sceneManager_ssGroup : MonoBehaviour {

	//-- prefab
	public GameObject prefab_group_obj;
	public GameObject btn_back;
	public GameObject btn_play;
	public PopupOK_manager ok_popupManager;

	//-- current group_game and mode
	public MODE mode;
	/// <summary>
	/// Each round goes SHOWING_TABLE, SHOWING_MATCH, SHOWING_SIMULATION and back to SHOWING_TABLE.
	/// After the last round the table step leads to FINAL and then READY_TO_NEXT.
	/// </summary>
	public enum MODE {
		SHOWING_TABLE,
		SHOWING_MATCH,
		SHOWING_SIMULATION,
		FINAL,
		READY_TO_NEXT
	};

	/// <summary>
	/// Number of rounds replayed so far, used as the round index into each group's matchs.
	/// </summary>
	[HideInInspector]public int index_round;

	public group_obj_manager[] group_objs;
	detailFunc_ssGroup detailFuncs;

	IEnumerator Start () {
		// Back stays disabled until the panels are built and have slid in.
		btn_back.GetComponent<UIButtonMessage>().enabled = false;

		detailFuncs = GetComponent<detailFunc_ssGroup>();
		yield return StartCoroutine(detailFuncs.IENum_initialize());

		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_resume();
		btn_back.GetComponent<UIButtonMessage>().enabled = true;
	}

	//-- to EventHandler
	IEnumerator onClick_back(GameObject btnObj){
		// Back returns to the main scene and destroys the simulation object on the way.
		btnObj.GetComponent<UIButtonMessage>().enabled = false;

		yield return StartCoroutine(detailFuncs.IEnum_move_to_nextScene(group_objs, true, btn_play, "1_ss_main"));
	}
	IEnumerator onClick_play(GameObject btnObj){
		// The clicked button is disabled until its step ends, so a second click cannot start
		// another step mid-animation.
		btnObj.GetComponent<UIButtonMessage>().enabled = false;

		ss_user user = get_user();
		sceneManager_ssGroup sceneManager = GetComponent<sceneManager_ssGroup>();

		if(mode == MODE.SHOWING_TABLE){
			mode = MODE.SHOWING_MATCH;

			detailFuncs.set_match_infos(index_round);
			yield return StartCoroutine(detailFuncs.IEnum_setAni_toMatch());

		}else if(mode == MODE.SHOWING_MATCH){
			// The button is hidden during the replay, which lasts 5 s.
			LeanTweenJ.Move_local_y(btn_play, -800, 0.7f, LeanTweenType.easeInSine);
			mode = MODE.SHOWING_SIMULATION;
			yield return StartCoroutine(detailFuncs.IEnum_setSimulation(5, index_round));
			float targetY = -460;
			LeanTweenJ.Move_local_y(btn_play, targetY, 0.7f, LeanTweenType.easeOutSine);

		}else if(mode == MODE.SHOWING_SIMULATION){
			mode = MODE.SHOWING_TABLE;
			index_round ++;
			// When index_round reaches round_number, mode becomes FINAL. With 3 rounds, that
			// happens after the third replay.
			if(index_round == user.target_simManager.round_number){ mode = MODE.FINAL; }
			detailFuncs.refresh_tableInfos();
			yield return StartCoroutine(detailFuncs.IEnum_setAni_toTable());
			
		}else if(mode == MODE.FINAL){
			mode = MODE.READY_TO_NEXT;

			btn_play.GetComponent<UIButtonMessage>().enabled = false;
			yield return StartCoroutine(detailFuncs.IEnum_show_qualifyingAni());
			btn_play.GetComponent<UIButtonMessage>().enabled = true;

		}else if(mode == MODE.READY_TO_NEXT){
			ss_user_betManager user_bet = GameObject.Find("0_user").GetComponent<ss_user_betManager>();

			bool is_myTeam_qualified = user_bet.is_myteam_qualified(detailFuncs.qualified_teams);
			bool is_myTeam_1stGroup = user_bet.is_myteam_1st_inGroup();

			// In betting mode a failed bet shows a loss popup. A won QUALIFY or WINNER_INGROUP bet
			// marks the win and opens the bet scene. Any other bet mode, or no betting, goes on to
			// the tournament scene.
			if (user.is_betting_mode == true) {
				if ((is_myTeam_qualified == false) && (user_bet.betMODE == ss_user_betManager.BET_MODE.QUALIFY )) {

					yield return new WaitForSeconds(0.5f);
					StartCoroutine(ok_popupManager.IEnum_show_popup(0.8f, "You lost! " + user_bet.bet_team.team_name + " is eliminated at the group stage."));

				} else if ((is_myTeam_1stGroup == false) && (user_bet.betMODE == ss_user_betManager.BET_MODE.WINNER_INGROUP)) {

					yield return new WaitForSeconds(0.5f);
					StartCoroutine(ok_popupManager.IEnum_show_popup(0.8f, "You lost! " + user_bet.bet_team.team_name + " couldn't finish the group stage in first place."));

				} else if ( user_bet.betMODE == ss_user_betManager.BET_MODE.QUALIFY || user_bet.betMODE == ss_user_betManager.BET_MODE.WINNER_INGROUP) {

					user.did_win_justBefore = true;

					user_bet.bet_showingMode = ss_user_betManager.BET_SHOWING_MODE.SEMIFINAL_N_WINNER_AFTER_GROUPGAMES;
					yield return StartCoroutine(detailFuncs.IEnum_move_to_nextScene(group_objs, false, btn_play, "5_ss_bet"));
				
				} else {
				
					yield return StartCoroutine(detailFuncs.IEnum_move_to_nextScene(group_objs, false, btn_play, "3_ss_tournament"));

				}
			}else{
				yield return StartCoroutine(detailFuncs.IEnum_move_to_nextScene(group_objs, false, btn_play, "3_ss_tournament"));
			}
		}

		// Re-enables the clicked button after any step that did not leave the scene.
		btnObj.GetComponent<UIButtonMessage>().enabled = true;
		yield return null;
	}

	ss_user get_user(){
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		return user;
	}

}

/*
 * Drives the tournament screen. Initialize clones one match board per match of the current round
 * from a template, fills in flags, names and round title, and slides the boards in.
 * IEnum_setSimulation then replays each match minute by minute from precomputed goal arrays and
 * marks the winners, and the remaining routines move everything off screen and load a scene.
 * Initialize assigns sceneManager, user and tournament_rounds, which the simulation and
 * choose_resultCase read, so it must finish first; board i always corresponds to match i.
 */
using UnityEngine;
using System.Collections;

public class detailFunc_tournament : MonoBehaviour {
	
	// SCENE MANAGER
	sceneManager_tournament sceneManager;
	ss_user user;
	
	// Tournament round manager
	Tournament_round_manager[] tournament_rounds;
	
	public IEnumerator Initialize () {
		sceneManager = GetComponent<sceneManager_tournament>();
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		yield return null;
			
		// 시뮬레이션 노래로 교체 
		GameObject musicCam = GameObject.Find("musicCamera");
		// Swaps and restarts the music only when a different clip is set, so a simulation track
		// that is already playing is not restarted when the scene reloads.
		if(musicCam != null && musicCam.GetComponent<AudioSource>().clip != user.clip_simul)
		{
			musicCam.GetComponent<AudioSource>().clip = user.clip_simul;
			musicCam.GetComponent<AudioSource>().Play();
		}
		
		// Tournament round manager 배정 
		user.target_simManager.Set_tournament();
		tournament_rounds = user.target_simManager.tournament_rounds;
		int tourna_index = user.tournament_index;
		
		Match_manager[] match_round1 = tournament_rounds[tourna_index].get_round_matchs1();
		sceneManager.tourn_matchParent.tourn_matchOBJs = new GameObject[match_round1.Length];
		for(int i = 0; i < match_round1.Length; i++){
			// Instantiate
			GameObject temp = Instantiate(sceneManager.prefab_tourn_matchObj) as GameObject;
			// temp 붙여넣기 
			temp.transform.parent = sceneManager.prefab_tourn_matchObj.transform.parent;
			// Resets scale to one after reparenting so each clone matches the template's size.
			temp.transform.localScale = Vector3.one;
			Vector3 original_pos = sceneManager.prefab_tourn_matchObj.transform.localPosition;
			temp.transform.localPosition = original_pos;
			// 해당 보드만 y 위치 정해주기 
			Vector3 pos = original_pos;
			// Small rounds start at y 190 and larger ones at the template's y, with each board 300
			// below the previous one, so two matches land at 190 and -110.
			if(match_round1.Length <= 2){
				pos.y = 190;
			}
			pos.y -= i*300;
			temp.transform.localPosition = pos;
			// 플래그 이미지 정해주기 
			temp.GetComponent<tourn_matchOBJ_manager>().sprite_teamA.spriteName = match_round1[i].teamHome.team_name;
			temp.GetComponent<tourn_matchOBJ_manager>().sprite_teamB.spriteName = match_round1[i].teamAway.team_name;
			temp.GetComponent<tourn_matchOBJ_manager>().sprite_teamA.width = (int)user.target_simManager.flagSize.x;
			temp.GetComponent<tourn_matchOBJ_manager>().sprite_teamA.height = (int)user.target_simManager.flagSize.y;
			temp.GetComponent<tourn_matchOBJ_manager>().sprite_teamB.width = (int)user.target_simManager.flagSize.x;
			temp.GetComponent<tourn_matchOBJ_manager>().sprite_teamB.height = (int)user.target_simManager.flagSize.y;
			// 라벨 정해주기 
			temp.GetComponent<tourn_matchOBJ_manager>().label_teamA.text = match_round1[i].teamHome.team_name;
			temp.GetComponent<tourn_matchOBJ_manager>().label_teamB.text = match_round1[i].teamAway.team_name;
			// 라벨 정해주기 
			int match_number = match_round1.Length;
			string title_name = string.Empty;
			if(match_number == 1){
				title_name = "FINAL";
			}
			else if(match_number == 2){
				title_name = "SEMI-FINAL";
			}
			else if(match_number == 4){
				title_name = "QUARTER-FINAL";
			}
			else if(match_number == 8){
				title_name = "ROUND OF 16";
			}
			else if(match_number == 16){
				title_name = "ROUND OF 32";
			}
			temp.GetComponent<tourn_matchOBJ_manager>().label_matchName.text = title_name;
			temp.GetComponent<tourn_matchOBJ_manager>().labelTime.text = string.Empty;
			// Master 개체에 저장 
			sceneManager.tourn_matchParent.tourn_matchOBJs[i] = temp;
		}
		// The template is destroyed once all clones exist, so Initialize can build boards only
		// once per scene load.
		DestroyImmediate(sceneManager.prefab_tourn_matchObj.gameObject);
		
		
		// 동적 생성된 개체들 우측으로 뿌려지게 만들기
		for(int i = 0; i < match_round1.Length; i++){
			LeanTweenJ.Move_local_x(sceneManager.tourn_matchParent.tourn_matchOBJs[i], 0, 0.65f, LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.1f);
		}
		
		// NEXT 버튼 만들기
		float targetY = -460;
		// This is the same y -460 shown position that IEnum_onClick_next restores.
		LeanTweenJ.Move_local_y(sceneManager.btnNext, targetY, 0.4f, LeanTweenType.easeOutSine);
		yield return null;
	}
	
	/// <summary>
	/// Plays one leg. is_round1 picks the first-leg matches and label_vs1; otherwise it uses the
	/// second-leg matches and label_vs2 after moving the first score aside. show_result decides
	/// whether winner marks and victory sounds appear at the end.
	/// </summary>
	public IEnumerator IEnum_setSimulation(bool is_round1, int aniSec, bool show_result){
		// 첫 라운드가 아닐 경우에는 
		if(!is_round1){
			yield return StartCoroutine(IEnum_score1_move_aniMAtion(0.5f));
		}
		
		// 변수 정리 
		float gap = (aniSec*1.0f)/90;
		GameObject[] tourn_match_objs = sceneManager.tourn_matchParent.tourn_matchOBJs;
		int matchNum = tourn_match_objs.Length;
		Match_manager[] targetMatchs = null;
		if(is_round1)
			targetMatchs = tournament_rounds[user.tournament_index].get_round_matchs1();
		else
			targetMatchs = tournament_rounds[user.tournament_index].get_round_matchs2();
		
		// QUARTER | SEMI | FINAL  
		for(int t = 0; t < 90+30+2; t++){
			// 경기에 대한 Iteration
			for(int i = 0; i < matchNum; i++){
				bool is_end = false;
				tourn_matchOBJ_manager tourMatch_manager = tourn_match_objs[i].GetComponent<tourn_matchOBJ_manager>();
				// Goal counters are zeroed on the first tick, so each leg counts from 0-0.
				if(t == 0){
					tourMatch_manager.teamA_goal = 0;
					tourMatch_manager.teamB_goal = 0;
				}
				
				// Overtime matches show minutes up to 120 and end from tick 120; other matches end
				// from tick 90.
				if(targetMatchs[i].is_overTime && t >= 120){
					tourMatch_manager.labelTime.text = "END";
					is_end = true;
				}
				else if(targetMatchs[i].is_overTime && t >= 90){ // 연장전
					tourMatch_manager.labelTime.text ="" + (t+1) + "\'";
				}
				else if(!targetMatchs[i].is_overTime && t >= 90){
					tourMatch_manager.labelTime.text = "END";
					is_end = true;
				}
				else{
					tourMatch_manager.labelTime.text ="" + (t+1) + "\'";
				}
				
				
				// Goal arrays are read only before a match ends, so they need 120 entries for
				// overtime matches and 90 otherwise.
				if(!is_end){
					if(targetMatchs[i].home_goal[t]){
						tourMatch_manager.teamA_goal += 1;
						StartCoroutine(IEnum_set_goalSound(0.3f));
						StartCoroutine(IEnum_Show_goalEffect(tourMatch_manager.sprite_teamA.gameObject));
					}
					if(targetMatchs[i].away_goal[t]){
						tourMatch_manager.teamB_goal += 1;
						StartCoroutine(IEnum_set_goalSound(0.3f));
						StartCoroutine(IEnum_Show_goalEffect(tourMatch_manager.sprite_teamB.gameObject));
					}
				}
				
				string teamA_goal = tourMatch_manager.teamA_goal.ToString();
				string teamB_goal = tourMatch_manager.teamB_goal.ToString();
				
				if(is_round1){
					tourMatch_manager.label_vs1.text = teamA_goal + "     " + "-" + "     " + teamB_goal;
				}
				else{
					tourMatch_manager.label_vs2.text = teamA_goal + "     " + "-" + "     " + teamB_goal;
				}
			}
			
			// DELAY 
			if(t < 90)
				yield return new WaitForSeconds(gap);
			else
				yield return new WaitForSeconds(gap*1.0f/2);
		}
		
		// 각각의 경기 승팀에 붙는 포인트 처리 
		for(int i = 0; i < matchNum; i++){
			yield return new WaitForSeconds(0.1f);
			tourn_matchOBJ_manager tourMatch_manager = tourn_match_objs[i].GetComponent<tourn_matchOBJ_manager>();
			
			// After the loop every board reads END, so only show_result decides.
			if(tourMatch_manager.labelTime.text == "END" && show_result){
				bool is_pso = targetMatchs[i].is_pso;
				// Passing true moves the mark to team A's side, while false leaves it where it is.
				if(targetMatchs[i].ultimate_winner == targetMatchs[i].teamHome){ // HOME 승리라면? or AWAY 승리라면? 
					tourMatch_manager.winPoint_manager.set_point_on(true, is_pso); 
					set_victory_sound();
				}
				else{
					tourMatch_manager.winPoint_manager.set_point_on(false, is_pso); 
					set_victory_sound();
				}
			}
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Fetches sceneManager and user itself instead of relying on Initialize.
	/// </summary>
	public IEnumerator IEnum_move_to_nextScene(string next_scene){
		sceneManager = GetComponent<sceneManager_tournament>();
		user = GameObject.Find("0_user").GetComponent<ss_user>();
					
		GameObject[] tourn_objs = sceneManager.tourn_matchParent.tourn_matchOBJs;
		for(int i = 0; i < tourn_objs.Length; i ++){
			LeanTweenJ.Move_local_x(tourn_objs[i].gameObject, -800, 0.3f, LeanTweenType.easeInSine);
		}
		// 상금표 
		LeanTweenJ.Move_local_x(sceneManager.popup_betResult, 900, 0.3f, LeanTweenType.easeInSine);
		// 다음으로 넘어가는 버튼 
		LeanTweenJ.Move_local_y(sceneManager.btnNext, -748, 0.3f, LeanTweenType.easeInSine);
		// 마지막 결과표 
		LeanTweenJ.Move_local_x(sceneManager.resultObj_manager.gameObject, 900, 0.3f, LeanTweenType.easeInSine);
		
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_pause();
		// Waits for the 0.3 s exit tweens before freeing assets and loading next_scene.
		yield return new WaitForSeconds(0.3f);
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(next_scene);
		yield return null;
	}
		
	//========= BASE FUNCTIONS
	// 1번 score를 점수에서 밑으로 숨기는 작업 
	public IEnumerator IEnum_score1_move_aniMAtion(float any_time){
		GameObject[] tourn_objs = sceneManager.tourn_matchParent.tourn_matchOBJs;
		int match_num = tourn_objs.Length;
		for(int i = 0; i < match_num; i ++){
			GameObject score1_label = tourn_objs[i].GetComponent<tourn_matchOBJ_manager>().label_vs1.gameObject;
			
			LeanTweenJ.Move_local_y(score1_label, 30, any_time, LeanTweenType.easeInOutSine); 
			score1_label.GetComponent<TweenColor>().enabled = true;
		}
		yield return new WaitForSeconds(any_time);
		for(int i = 0; i < match_num; i ++){
			GameObject score2_label = tourn_objs[i].GetComponent<tourn_matchOBJ_manager>().label_vs2.gameObject;
			
			Vector3 temp = score2_label.transform.localPosition;
			temp.y = -20;
			score2_label.transform.localPosition = temp;
			score2_label.SetActive(true);
		}
	}
	
	
	//========= GRAPHIC FUNCTIONS
	IEnumerator IEnum_Show_goalEffect(GameObject flagObj){
		// Flips the flag to 180 degrees while scaling it to 1.2; the 0.26 s wait outlasts the 0.25
		// s tween, so the return starts after it ends.
		LeanTweenJ.Rotate_y(flagObj, 180, 0.25f, LeanTweenType.easeOutSine);
		LeanTween.scale(flagObj, new Vector3(1.2f, 1.2f, 1.2f), 0.25f);
		yield return new WaitForSeconds(0.26f);
		LeanTweenJ.Rotate_y(flagObj, 0, 0.25f, LeanTweenType.easeInSine);
		LeanTween.scale(flagObj, new Vector3(1f, 1f, 1f), 0.25f);
	}

	IEnumerator IEnum_set_goalSound(float delay){
		yield return new WaitForSeconds(delay);
		// Disabling the AudioSource silences goal sounds without stopping the simulation.
		if(!gameObject.GetComponent<AudioSource>().enabled)
			yield break;
		
		gameObject.GetComponent<AudioSource>().PlayOneShot(user.clip_goal);
	}
	
	
	//========= FUNCTIONS
	public sceneManager_tournament.RESULT_MODE choose_resultCase(int nowRound_index, int roundCount){
		print(nowRound_index);
		print(roundCount);
		ss_user_betManager betManager = user.GetComponent<ss_user_betManager>();
		
		int restRound_num = roundCount-nowRound_index;
		if(restRound_num >= 2){
			user.nextScene_afterTournament = "1_ss_main";
			return sceneManager_tournament.RESULT_MODE.LOST_OUT_OR_CONTINUE;
		}else if(restRound_num == 1 && betManager.betMODE == ss_user_betManager.BET_MODE.WINNER){ 
			user.nextScene_afterTournament = "1_ss_main";
			return sceneManager_tournament.RESULT_MODE.LOST_OUT;
		}
		// Other cases return NOTHING and leave nextScene_afterTournament unchanged.
		return sceneManager_tournament.RESULT_MODE.NOTHING;
	}
	
	void set_victory_sound(){
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		GetComponent<AudioSource>().PlayOneShot(user.clip_victory);
	} 
}

/*
 * Does the visual work of the group-stage screen for sceneManager_ssGroup. It builds one panel per
 * simulated group, moves panels between table and match views, replays a round minute by minute,
 * marks qualified teams and leaves the scene. IENum_initialize fills the scene manager's
 * group_objs, and each later method reads that array. Most methods look up the "0_user" object and
 * the scene manager again on every call. qualified_teams is set by IEnum_show_qualifyingAni and
 * read later by the scene manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class detailFunc_ssGroup : MonoBehaviour {

	ss_user user;
	/// <summary>
	/// Stays null unless simulation_title matches one of the two titles checked in
	/// IEnum_show_qualifyingAni.
	/// </summary>
	[HideInInspector]public Team_manager[] qualified_teams;

	public detailFunc_ssGroup(){}
	public IEnumerator IENum_initialize () {

		sceneManager_ssGroup sceneManager = GetComponent<sceneManager_ssGroup>();
		user = get_user();

		GameObject musicCam = GameObject.Find("musicCamera");
		// The clip is swapped and played only when it differs, so music that is already playing
		// does not restart.
		if(musicCam != null){
			if(musicCam.GetComponent<AudioSource>().clip != user.clip_simul){
				musicCam.GetComponent<AudioSource>().clip = user.clip_simul;
				musicCam.GetComponent<AudioSource>().Play();
			}
		}

		Simulation_Manager simManager = user.target_simManager;
		int group_num = simManager.all_group.Length;

		sceneManager.group_objs = new group_obj_manager[group_num];
		for(int i=0; i<group_num; i++){
			// Panels stack downward from y=300 in steps of 430. Group index 2 sits at 300-860 =
			// -560.
			GameObject temp = Instantiate(sceneManager.prefab_group_obj) as GameObject;
			temp.GetComponent<group_obj_manager>().groupManager = simManager.all_group[i];
			sceneManager.group_objs[i] = temp.GetComponent<group_obj_manager>();
			sceneManager.group_objs[i].group_index = i;

			temp.transform.parent = sceneManager.prefab_group_obj.transform.parent;
			Vector3 pos = new Vector3(0, 300, 0);
			pos.y -= (430) * i;
			temp.transform.localScale = new Vector3(1f, 1f, 1f);
			temp.transform.localPosition = pos;

			// Each panel has two group-name labels, and both get the same name, so
			// label_groupNames needs at least two entries.
			for(int j=0; j<2; j++){
				sceneManager.group_objs[i].label_groupNames[j].text = simManager.all_group[i].groupName;
			}
		}
		// The template is removed only after all clones are made, because each clone takes its
		// parent from it.
		DestroyImmediate(sceneManager.prefab_group_obj);

		// initialize table.
		for(int i=0; i<group_num; i++){
			// Tables are filled only after every panel exists and has its groupManager.
			sceneManager.group_objs[i].initailize();
		}

		yield return null;

		for(int i=0; i<group_num; i++){
			// Tables slide in to x=0 with 0.1 s between groups, and then the play button rises to
			// y=-460.
			LeanTweenJ.Move_local_x(sceneManager.group_objs[i].tableOBJs, 0, 0.75F, LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.1f);
		}

			float targetY = -460;
			LeanTweenJ.Move_local_y(sceneManager.btn_play, targetY, 0.6f, LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.7f);
	}

	/// <summary>
	/// Each group plays two matches per round, taken from matchs[index_round, 0] and [index_round,
	/// 1]. The score labels reset to "0 - 0" and the logos are set by team name.
	/// </summary>
	public void set_match_infos(int index_round){
		sceneManager_ssGroup sceneManager = GetComponent<sceneManager_ssGroup>();
		for(int i=0; i<sceneManager.group_objs.Length; i++){
			for(int j=0; j<2; j++){
				Team_manager teamHome = sceneManager.group_objs[i].groupManager.matchs[index_round, j].teamHome;
				Team_manager teamAway = sceneManager.group_objs[i].groupManager.matchs[index_round, j].teamAway;

				sceneManager.group_objs[i].group_matchObjs[j].label_vs.text = "0    -    0";
				sceneManager.group_objs[i].group_matchObjs[j].sprite_team1_logo.spriteName = teamHome.team_name;
				sceneManager.group_objs[i].group_matchObjs[j].sprite_team2_logo.spriteName = teamAway.team_name;
			}
		}
	}

	/// <summary>
	/// Clears the match clock, slides the tables out to -800 and slides the match views in to 0,
	/// one group every 0.1 s.
	/// </summary>
	public IEnumerator IEnum_setAni_toMatch(){
		sceneManager_ssGroup sceneManager = getSceneManager();
		user = get_user();
		int group_num = user.target_simManager.all_group.Length;

		yield return null;

		for(int i=0; i<group_num; i++){
			sceneManager.group_objs[i].label_time_match.text = string.Empty;
			LeanTweenJ.Move_local_x(sceneManager.group_objs[i].tableOBJs, -800, 0.75F, LeanTweenType.easeInSine);
			LeanTweenJ.Move_local_x(sceneManager.group_objs[i].matchOBJs, 0, 1.1F, LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.7f);
	}
	
	/// <summary>
	/// The reverse of IEnum_setAni_toMatch: match views leave to the right and tables come back.
	/// </summary>
	public IEnumerator IEnum_setAni_toTable(){
		sceneManager_ssGroup sceneManager = getSceneManager();
		user = get_user();
		int group_num = user.target_simManager.all_group.Length;

		yield return null;

		for(int i=0; i<group_num; i++){
			LeanTweenJ.Move_local_x(sceneManager.group_objs[i].matchOBJs, 800, 0.75F, LeanTweenType.easeInSine);
			LeanTweenJ.Move_local_x(sceneManager.group_objs[i].tableOBJs, 0, 1.1F, LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.7f);
	}

	public void refresh_tableInfos(){
		sceneManager_ssGroup sceneManager = getSceneManager();
		user = get_user();
		int group_num = user.target_simManager.all_group.Length;

		for(int i=0; i<group_num; i++){
			sceneManager.group_objs[i].set_table_refresh();
		}
	}

	/// <summary>
	/// Replays 90 minutes over aniSec seconds with gap = aniSec/90, so 5 s gives about 0.056 s per
	/// minute. go_round is called on every group before the minute loop reads the goal flags of
	/// matchs[index_round, j].
	/// </summary>
	public IEnumerator IEnum_setSimulation(int aniSec, int index_round){
		sceneManager_ssGroup sceneManager = getSceneManager();
		user = get_user();
		int group_num = user.target_simManager.all_group.Length;

		yield return null;
		float gap = (aniSec*1f)/90;
		for(int g=0; g<sceneManager.group_objs.Length; g++){
			sceneManager.group_objs[g].groupManager.go_round();
		}

		for(int t=0; t<90; t++){
			for(int i=0; i<sceneManager.group_objs.Length; i++){
				// The clock shows the minute as t+1, and the last step shows "END" instead of 90.
				sceneManager.group_objs[i].label_time_match.text = (t+1).ToString() + "'";
				if(t==89){sceneManager.group_objs[i].label_time_match.text = "END";}

				for(int j=0; j<2; j++){
					// Counters reset at the first minute, so the display counts only this round's
					// goals.
					if(t==0){
						sceneManager.group_objs[i].group_matchObjs[j].home_goal = 0;
						sceneManager.group_objs[i].group_matchObjs[j].away_goal = 0;
					}
					// A true flag at minute t is a goal then. The sound plays 0.3 s later, the
					// counter goes up and that side's flag is animated.
					if(sceneManager.group_objs[i].groupManager.matchs[index_round, j].home_goal[t] == true){

						StartCoroutine(IEnum_set_goalSound(0.3f));
						sceneManager.group_objs[i].group_matchObjs[j].home_goal ++;
						StartCoroutine(IEnum_Show_goalEffect(sceneManager.group_objs[i].group_matchObjs[j].sprite_team1_logo.gameObject));
					}
					if(sceneManager.group_objs[i].groupManager.matchs[index_round, j].away_goal[t] == true){

						StartCoroutine(IEnum_set_goalSound(0.3f));
						sceneManager.group_objs[i].group_matchObjs[j].away_goal ++;
						StartCoroutine(IEnum_Show_goalEffect(sceneManager.group_objs[i].group_matchObjs[j].sprite_team2_logo.gameObject));
					}

					// The score label is written 0.5 s after each minute for every match, so it
					// trails the counters by half a second.
					StartCoroutine(sceneManager.group_objs[i].group_matchObjs[j].IEnum_set_label_vs(0.5f));
				}
			}

			yield return new WaitForSeconds(gap);
		}
		
	}

	/// <summary>
	/// Picks the qualified teams by simulation title, 16 for one competition and 8 for the other.
	/// Then, for each group, it flags every team in ranking order and starts that group's marker
	/// animation, with groups 0.2 s apart and not waiting for each other.
	/// </summary>
	public IEnumerator IEnum_show_qualifyingAni(){
		sceneManager_ssGroup sceneManager = getSceneManager();
		user = get_user();

		qualified_teams = null;

		if (user.target_simManager.gameObject.GetComponent<Simulation_Manager>().simulation_title == "EURO 2016") {
			
			qualified_teams = user.target_simManager.gameObject.GetComponent<Qualifeid_manager_forEURO2016>().choose_qualifiedTeam(user.target_simManager, 16);
			
		} else if(user.target_simManager.gameObject.GetComponent<Simulation_Manager>().simulation_title == "Copa América 2016") {

			qualified_teams = user.target_simManager.gameObject.GetComponent<Qualified_manager_COPA2016>().choose_qualifiedTeam(user.target_simManager, 8);

		}

		for(int i=0; i<sceneManager.group_objs.Length; i++){
			Team_manager[] teams_ranking = sceneManager.group_objs[i].groupManager.Get_result_untilNow();
			bool[] qualified = new bool[teams_ranking.Length];

			for(int k=0; k<teams_ranking.Length; k++){
				bool is_qualified = false;
				// qualified_teams must have been set by one of the title branches above.
				for (int l=0; l<qualified_teams.Length; l++){
					if(qualified_teams[l] == teams_ranking[k]){
						is_qualified = true;
					}
				}
				qualified[k] = is_qualified;
			}

			StartCoroutine(sceneManager.group_objs[i].IEnum_show_qualified(qualified, 0.3f));

			yield return new WaitForSeconds(0.2f);
		}

		yield return null;
	}
	

	public IEnumerator IEnum_move_to_nextScene(group_obj_manager[] group_objs, bool is_del_simManager, GameObject btn_play, string targetScene){
		user = get_user();
		sceneManager_ssGroup sceneManager = getSceneManager();

		int group_num = user.target_simManager.all_group.Length;

		// group_num is read before this line because destroying the simulation object would remove
		// target_simManager.
		if(is_del_simManager){ DestroyImmediate(user.target_simManager.gameObject); }
		for(int i=0; i<group_num; i++){
			LeanTweenJ.Move_local_x(group_objs[i].tableOBJs, -800, 0.4f, LeanTweenType.easeInSine);
			LeanTweenJ.Move_local_x(group_objs[i].matchOBJs, 800, 0.4f, LeanTweenType.easeInSine);
		}
		// Every panel, the OK popup and the play button slide off in 0.4 s. The 0.41 s wait lets
		// them finish before the level loads.
		LeanTweenJ.Move_local_x(sceneManager.ok_popupManager.gameObject, 1000, 0.4f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_y(btn_play, -800-15, 0.4f, LeanTweenType.easeInSine);
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_pause();
		
		yield return new WaitForSeconds(0.41f);
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(targetScene);
	}

	/// <summary>
	/// Also stores the user in the field, which IEnum_set_goalSound reads for the goal clip.
	/// </summary>
	ss_user get_user(){
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		return user;
	}

	/// <summary>
	/// The flag turns 180 degrees about y and grows to 1.2 over 0.25 s, then turns back and shrinks
	/// to 1.
	/// </summary>
	IEnumerator IEnum_Show_goalEffect(GameObject flagObj){
		LeanTweenJ.Rotate_y(flagObj, 180, 0.25f, LeanTweenType.easeOutSine);
		LeanTween.scale(flagObj, new Vector3(1.2f, 1.2f, 1.2f), 0.25f);
		yield return new WaitForSeconds(0.26f);
		LeanTweenJ.Rotate_y(flagObj, 0, 0.25f, LeanTweenType.easeInSine);
		LeanTween.scale(flagObj, new Vector3(1f, 1f, 1f), 0.25f);
	}

	sceneManager_ssGroup getSceneManager(){return GetComponent<sceneManager_ssGroup>();}

	/// <summary>
	/// After the delay the goal clip plays, unless this object's AudioSource is disabled, in which
	/// case nothing plays.
	/// </summary>
	IEnumerator IEnum_set_goalSound(float delay){
		yield return new WaitForSeconds(delay);
		if(!gameObject.GetComponent<AudioSource>().enabled){ yield break; }
		gameObject.GetComponent<AudioSource>().PlayOneShot(user.clip_goal);
	}
}

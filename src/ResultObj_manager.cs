/*
 * Builds the closing result panel of a tournament. It shows the champion, then makes one history
 * row per round with the champion's match in that round, then slides the panels in.
 * IEnum_make_historyObjs is the entry point: it reads the user's target_simManager, clones the row
 * template through make_historyObj, destroys the template and then runs IEnum_setAnimations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultObj_manager : MonoBehaviour {

	public GameObject resultPopup;
	public UISprite sprite_winner;
	public UILabel label_winner;
	public GameObject prefab_historyObj;
	
	ss_user user;
	int round_number;

	public IEnumerator IEnum_make_historyObjs(GameObject tourna_obj){
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		// round_number sets the size of the row array and the loop count in make_historyObj.
		round_number = user.target_simManager.tournament_rounds.Length;
		
		sprite_winner.spriteName = user.target_simManager.winner_team.team_name;
		label_winner.text = "Champions:  " + user.target_simManager.winner_team.team_name;
		GameObject[] historyObjs = make_historyObj(80);
		// The template can be destroyed only after cloning, because every clone copies its parent
		// and position.
		DestroyImmediate(prefab_historyObj);
		
		yield return StartCoroutine(IEnum_setAnimations(tourna_obj, historyObjs));
		
		yield return null;
	}

	/// <summary>
	/// Each clone starts at the template's position and moves down by i*Ygap. With Ygap 80, round
	/// index 2 sits 160 units below the template.
	/// </summary>
	GameObject[] make_historyObj(float Ygap){
		GameObject[] historyObjs = new GameObject[round_number];
		Tournament_round_manager[] tournament_rounds = user.target_simManager.tournament_rounds;
		
		for(int i=0; i<round_number; i++){
			bool is_finalRound = false;
			if(i==round_number-1){ is_finalRound = true; }
			
			GameObject temp = Instantiate(prefab_historyObj) as GameObject;
			temp.transform.parent = prefab_historyObj.transform.parent;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = prefab_historyObj.transform.localPosition;
			
			Vector3 pos = temp.transform.localPosition;
			pos.y -= i*Ygap;
			temp.transform.localPosition = pos;
			
			string teamH, teamA;
			int scoreH = 0;
			int scoreA = 0;
			Match_manager[] match1 = tournament_rounds[i].get_round_matchs1();
			// The champion's match is looked up in the first-leg list, and the same index is used
			// for the second leg. The lookup expects the champion in every round.
			int index_myTeam = search_myIndex(user.target_simManager.winner_team, match1);

			print (index_myTeam);
			
			teamH = match1[index_myTeam].teamHome.team_name;
			teamA = match1[index_myTeam].teamAway.team_name;
			scoreH = match1[index_myTeam].homeTeam_goal;
			scoreA = match1[index_myTeam].awayTeam_goal;
			
			// In two-leg format every round except the final adds both legs at that index. For
			// example, 2-1 and 0-1 shows "2 - 2". The final has only its first-leg score.
			if(user.target_simManager.is_twoMatch_inTournament && is_finalRound == false){
				Match_manager[] match2 = tournament_rounds[i].get_round_matchs2();
				scoreH += match2[index_myTeam].homeTeam_goal;
				scoreA += match2[index_myTeam].awayTeam_goal;
			}
			
			temp.GetComponent<historyObj_manager>().sprite_teamA.spriteName = teamH;
			temp.GetComponent<historyObj_manager>().sprite_teamB.spriteName = teamA;
			temp.GetComponent<historyObj_manager>().label_score.text =  scoreH.ToString() + "      -      " + scoreA.ToString();
			
			historyObjs[i] = temp;
		}
		return historyObjs;
	}

	/// <summary>
	/// Scans every match and keeps the last index where the team plays home or away. It returns -1
	/// if no match has the team.
	/// </summary>
	int search_myIndex(Team_manager winner_team, Match_manager[] matchs){
		int index_myTeam = -1;

		for(int i=0; i<matchs.Length; i++){
			if(matchs[i].teamHome == winner_team || matchs[i].teamAway == winner_team){
				index_myTeam = i;
			}
		}
		return index_myTeam;
	}

	/// <summary>
	/// The tournament panel slides left to -800. After 0.15 s the result popup slides to x=0, and
	/// then each history row slides in 0.2 s after the one before.
	/// </summary>
	IEnumerator IEnum_setAnimations(GameObject tourna_obj, GameObject[] historyObjs){
		LeanTweenJ.Move_local_x(tourna_obj, -800, 0.7f, LeanTweenType.easeInSine);
		yield return new WaitForSeconds(0.15f);
		LeanTweenJ.Move_local_x(resultPopup, 0, 0.7f, LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(0.2f);
		for(int i=0; i<historyObjs.Length; i++){
			LeanTweenJ.Move_local_x(historyObjs[i], 0, 0.7f, LeanTweenType.easeOutSine);
			yield return new WaitForSeconds(0.2f);
		}
		
		yield return null;
	}
}

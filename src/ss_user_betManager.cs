/*
 * Holds the current bet (its team, stake and odd) plus the result view mode chosen before the
 * betting scene, and answers whether the bet team reached a goal. Each check scans a set of
 * groups, teams or matches from the user's current simulation clone or from the given array. It
 * returns true if bet_team appears in the required place.
 */
using UnityEngine;

public class ss_user_betManager : MonoBehaviour 
{
	//결과 보기 형식.
	public enum BET_SHOWING_MODE
	{
		QUALIFY_N_1ST_GROUP,//예선 통과와 조 1등.
		SEMIFINAL_N_WINNER,//4강 진입과 우승.+조 1등. 한 경기의 승패.
		SEMIFINAL_N_WINNER_AFTER_GROUPGAMES,//4강 진입과 우승.+조 1등.
		ONLY_RESULT//우승만.
		
	}
	public BET_SHOWING_MODE bet_showingMode;

	//타겟 팀을 설정하는 기준.
	public enum BET_MODE
	{
		NOTHING,
		WINNER,//우승팀
		SEMIFINAL,//4강팀
		QUALIFY,//32강 진출팀
		WINNER_INGROUP//조 1등
		
	}
	public BET_MODE betMODE;

	public Team_manager bet_team;
	public int bet_money;
	public float target_odd;
	
	public bool is_myteam_1st_inGroup()
	{
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		Simulation_Manager sm = user.target_simManager;
		
		bool is_win = false;
		for(int i = 0 ; i < sm.all_group.Length ; i++)
		{
			// A group counts when its first-ranked team is the bet team.
			if(sm.all_group[i].ranking[0] == bet_team)
			{
				is_win = true;
			}
		}
		return is_win;
	}
	
	
	public bool is_myteam_qualified(Team_manager[] qualified_team)
	{
		bool is_win = false;
		for(int i = 0 ; i < qualified_team.Length ; i++)
		{
			if(qualified_team[i] == bet_team)
			{
				is_win = true;
			}
		}
		return is_win;
	}
	
	public bool is_myteam_win_inTournament(int tournament_index)
	{
		ss_user user = gameObject.GetComponent<ss_user>();
		
		Tournament_round_manager[] trms = user.target_simManager.tournament_rounds;
		
		Match_manager[] target_matchs = null;
		// Single-match rounds read the first match list; two-match rounds read the second, except
		// the last round, which reads the first.
		if(user.target_simManager.is_twoMatch_inTournament == false)
		{
			target_matchs = trms[tournament_index].get_round_matchs1();
		}
		else
		{
			target_matchs = trms[tournament_index].get_round_matchs2();
			if(tournament_index == trms.Length - 1)
			{
				target_matchs = trms[tournament_index].get_round_matchs1();
			}
		}
		
		bool is_win = false;
		for(int i=0 ; i < target_matchs.Length ; i++)
		{
			// The team wins the round if it is the ultimate winner of any match in the chosen
			// list.
			if(target_matchs[i].ultimate_winner == bet_team)
			{
				is_win = true;
			}
		}
		return is_win;
	}
}

using UnityEngine;

/// <summary>
/// One knockout round. It pairs teams, simulates one or two legs per tie, settles level ties with
/// overtime, and returns one winner per tie.
/// </summary>
public class Tournament_round_manager {
	
	public bool is_twoMatch_inTournament;
	private Match_manager [] this_round_matchs1, this_round_matchs2;
	private Match_manager [] this_overtime_match;
	
	public Tournament_round_manager(){}
	//#########################################################
	public void set_intialize(Team_manager [] qualifed_team, bool in_is_twoMatch_inTournament){
		//###init.
		this.is_twoMatch_inTournament = in_is_twoMatch_inTournament;
		// Teams are paired in order: 0 v 1, 2 v 3, and so on. With an odd count the last team is
		// left out, since integer division turns 7 teams into 3 matches.
		int match_count = qualifed_team.Length/2;
		this.this_round_matchs1 = new Match_manager [match_count];
		this.this_round_matchs2 = new Match_manager [match_count];
		this.this_overtime_match = new Match_manager[match_count];
		
		
		//###set match
		int team_index = 0;
		
		//###make match
		for(int i=0; i<match_count;i++){
			//first leg
			this.this_round_matchs1[i] = new Match_manager();
			this.this_round_matchs1[i].teamHome 	= qualifed_team[team_index];
			team_index++;
			this.this_round_matchs1[i].teamAway 	= qualifed_team[team_index];
			team_index++;
			
			//###[if there is second legs] actually, it is important. 
			//if there is second legs, 
			if(this.is_twoMatch_inTournament == true){
				// it is same with 'this_round_matchs1'
				this.this_round_matchs2[i] = new Match_manager();
				// The second leg keeps the first leg's home and away teams. The legs are told
				// apart only by the flag later given to calculate_point_for_tournament.
				this.this_round_matchs2[i].teamHome = this.this_round_matchs1[i].teamHome;
				this.this_round_matchs2[i].teamAway = this.this_round_matchs1[i].teamAway;
			}
		}//end for
	}
	//#########################################################
	public Team_manager [] go_simulation(){
		//####init
		Team_manager [] winners = new Team_manager[this.this_round_matchs1.Length];
		
		//####do loops for all matches in this round. 
		One_Match_Simulator one_Match_Simulator;
		// For each tie, both legs are simulated before set_overTime_matches_n_mergeIt, which reads
		// their results. winners[i] follows pairing order, so the next round pairs the winners of
		// ties 0 and 1, and so on.
		for(int i=0; i<this.this_round_matchs1.Length; i++){
			//###if there is only one legs.
			if(this.is_twoMatch_inTournament == false){
				one_Match_Simulator = new One_Match_Simulator();
				one_Match_Simulator.go_simulation(this.this_round_matchs1[i], true, false);
			}
			//###if it is 2 legs. simulate of course.
			else{//i.e, if(this.is_twoMatch_inTournament == true){
				//###set the first legs
				//we just create result and send it to 'Match_manager-this_round_matchs1'.
				one_Match_Simulator = new One_Match_Simulator();
				one_Match_Simulator.go_simulation(this.this_round_matchs1[i], true, false);
				
				//###set the second legs
				//we just create result and send it to 'Match_manager-this_round_matchs2'.
				one_Match_Simulator = new One_Match_Simulator();
				one_Match_Simulator.go_simulation(this.this_round_matchs2[i], true, false);
			}
			//#### (imp!)merge all matches result, and decide any team has ultimate winner!
			 set_overTime_matches_n_mergeIt(i);
			
			//*** set ultimate winner for each round. and will be returned by 'Winners'
			if(this.is_twoMatch_inTournament == false){
				// merge_match replaces the stored match, so the winner is read from the leg that
				// received any overtime: leg 1 for one-leg ties, leg 2 for two-leg ties.
				winners[i] = this.this_round_matchs1[i].ultimate_winner;
			}
			else{
				winners[i] = this.this_round_matchs2[i].ultimate_winner;
			}
		}
		
		return winners;
	}//end go_simul..
	//#########################################################
	private void set_overTime_matches_n_mergeIt(int i){
		//###1 legs.. there is a big point in one legs's result. that is 'Match.ultimate_winner'
		Tournament_round_detailFuncs tf = new Tournament_round_detailFuncs();
		if(is_twoMatch_inTournament == false){
			// Only a draw gets overtime. The merged match replaces the array entry, so later reads
			// see the merged result.
			if(this_round_matchs1[i].result == Match_manager.RESULT.HOMETEAM_DRAW){
				//set 30 minute overtime result
				this_overtime_match[i] = tf.simulate_overTime_match(this_round_matchs1[i].teamHome, this_round_matchs1[i].teamAway);
				//and merge it to 'this_round_matchs[i]'
				this_round_matchs1[i] = tf.merge_match(this_round_matchs1[i], this_overtime_match[i]);
			}
			//as a result, we can get ultimate winner.
			this_round_matchs1[i].caluculate_ultimate_winner();
		}
		//###2 legs.. there is a big difficulty. we need point to decide next winners for next round
		//(* must decide the winner for next round only by 'point_winnner', not 'winner' in each Match)
		else{
			//###set 'match_manager.homeTeam_pointTournament & awayTeam_pointTournament' for twoLegs game (homeTeam_pointTournament, awayTeam_pointTournament)
			this_round_matchs1[i].calculate_point_for_tournament(false);
			this_round_matchs2[i].calculate_point_for_tournament(true);
			//###calculate total point.. and decide
			int total_point_home = this_round_matchs1[i].homeTeam_pointTournament + this_round_matchs2[i].homeTeam_pointTournament;
			int total_point_away = this_round_matchs1[i].awayTeam_pointTournament + this_round_matchs2[i].awayTeam_pointTournament;
			// Equal totals lead to overtime merged into the second leg, and on that path
			// point_winnner is not assigned here.
			if(total_point_home> total_point_away){
				this_round_matchs2[i].point_winnner = this_round_matchs1[i].teamHome;
			}
			else if(total_point_home< total_point_away){
				this_round_matchs2[i].point_winnner = this_round_matchs1[i].teamAway;
			}
			//###if draw, we need 30 minutes overtime match for next round
			else{
				//set 30 minute overtime result
				this_overtime_match[i] = tf.simulate_overTime_match(this_round_matchs1[i].teamHome, this_round_matchs1[i].teamAway);
				//and merge it to 'this_round_matchs[i]'
				this_round_matchs2[i] = tf.merge_match(this_round_matchs2[i], this_overtime_match[i]);
			}
			//as a result, we can get ultimate winner.
			this_round_matchs2[i].caluculate_ultimate_winner();
		}
	}//end set..mer..
	//#########################################################
	public Match_manager [] get_round_matchs1(){
		// Entries in the second-leg array are filled only for two-leg rounds. Otherwise they stay
		// null.
		return this.this_round_matchs1;
	}
	//#########################################################
	public Match_manager [] get_round_matchs2(){
		// This prints a warning but still returns the unfilled array.
		if(this.is_twoMatch_inTournament == false){
			MonoBehaviour.print("torrotia, it seems to be a wrong calling!!!!!!!!!!!!!!!!!!!!!!!!!");
		}
		return this.this_round_matchs2;
	}
	//#########################################################
	public void test(){
		// Prints each pairing's home then away team name.
		for(int i=0; i<this.this_round_matchs1.Length;i++){
			MonoBehaviour.print(this.this_round_matchs1[i].teamHome.team_name);
			MonoBehaviour.print(this.this_round_matchs1[i].teamAway.team_name);
		}
	}
	//#########################################################

}//end

using UnityEngine;
using System.Collections;

/// <summary>
/// Test harness. It simulates a tournament, records it with test_user.Vote, and reloads the scene
/// until tournament_test_count runs are done.
/// </summary>
public class SceneManager_test : MonoBehaviour {
	public Simulation_Manager simulation_manager;
	public GameObject prefab_testUser;
	public int tournament_test_count;
	private test_user user;
	//##########################################
	// Use this for initialization
	IEnumerator Start () {
		
		//####[1] find user obj..
		GameObject userObj = GameObject.Find("0_user");
		//**** intialize only first time.
		if(userObj == null){
			// The name must be "0_user" so GameObject.Find locates this object on later loads.
			userObj = Instantiate(prefab_testUser) as GameObject;
			userObj.name = "0_user";
			//**** it is really important. (imp!)
			// if simulation mode is 'tournament only'
			// we know number of all team from qualified_team.length..
			if(simulation_manager.mode == Simulation_Manager.MODE.TOURNAMENT_ONLY){
				// The team count given to initialize must match the array later passed to Vote. In
				// tournament-only mode that is qualified_team; otherwise it is every group team.
				userObj.GetComponent<test_user>().initialize(simulation_manager.qualified_team.Length, tournament_test_count);
			}
			// if simulation mode is not 'tournament only'
			// we need to count all team from sum of  all_team from simulation_manager..
			else{
				Team_manager [] allTeam = this.getAll_team_of_simulation(simulation_manager);
				userObj.GetComponent<test_user>().initialize(allTeam.Length, tournament_test_count);
			}
		}
		//####[2] get user's win count and index
		else{
			user = userObj.GetComponent<test_user>();
			//*** do automatically if it is not terminated..
			if(user.tournament_test_index < user.tournament_test_count){
				yield return null;
				StartCoroutine(onClick_go());
			}
		}//end [2]
		user = userObj.GetComponent<test_user>();

		yield return null;
	}//end start
	//##########################################
	IEnumerator onClick_go(){
		//####[a] if simulation mode is 'TOURNAMENT_ONLY'
		if(simulation_manager.mode == Simulation_Manager.MODE.TOURNAMENT_ONLY){
			//simulation
			simulation_manager.Set_tournament();
			//record..>>>>>> and it return true if you hit the jackpot, and reset simul..
			if(user.Vote(simulation_manager.qualified_team, simulation_manager.winner_team, simulation_manager)){
				// When Vote returns true, unused assets are freed and the same scene is reloaded,
				// which re-enters Start for the next run.
				print(user.tournament_test_index);
				Resources.UnloadUnusedAssets();
				UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
			}
		}
		//####[b] if simulation mode is 'NOT TOURNAMENT_ONLY
		else{
			// The same three Go_round_all calls as in total_testManager run before qualifiers are
			// chosen.
			simulation_manager.Go_round_all();
			simulation_manager.Go_round_all();
			simulation_manager.Go_round_all();
			//###set postco2016's qualified!
			if(simulation_manager.GetComponent<Qualified_manager_COPA2016>()!=null){
				simulation_manager.qualified_team = 
				simulation_manager.GetComponent<Qualified_manager_COPA2016>().choose_qualifiedTeam(simulation_manager, 8);
				simulation_manager.Set_tournament();
			}
			else if(simulation_manager.GetComponent<Qualifeid_manager_forEURO2016>()!=null){
				simulation_manager.qualified_team = 
				simulation_manager.GetComponent<Qualifeid_manager_forEURO2016>().choose_qualifiedTeam(simulation_manager, 16);
				simulation_manager.Set_tournament();
			}
			else{
				print("Warning! no qualifier");
			}
			
			//####record..
			//*** it is really important. (imp!)
			// if simulation mode is 'tournament only'
			// we know number of all team from qualified_team.length..
			//*** we need to count all team from sum of  all_team from simulation_manager..
			Team_manager [] allTeam = this.getAll_team_of_simulation(simulation_manager);
			//record..>>>>>> and it return true if you hit the jackpot, and reset simul..
			if(user.Vote(allTeam, simulation_manager.winner_team, simulation_manager)){
				print(user.tournament_test_index);
				Resources.UnloadUnusedAssets();
				UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
			}
		}//end else
		yield return null;
	}
	//##########################################
	private Team_manager [] getAll_team_of_simulation(Simulation_Manager simManager){
		// Assumes every group has as many teams as group 0. For example, 6 groups of 4 give 24
		// entries ordered group by group. An empty all_group throws at all_group[0].
		int all_team_count = simManager.all_group.Length * simManager.all_group[0].teams.Length;
		Team_manager[] result = new Team_manager[all_team_count];
		
		int index = 0;
		for(int i=0; i<simManager.all_group.Length; i++){
			for(int j=0; j<simManager.all_group[0].teams.Length; j++){
				result[index] = simManager.all_group[i].teams[j];
				index++;
			}
		}
		return result;
	}
}//end class

using UnityEngine;
using System.Collections;

public class total_testManager : MonoBehaviour {
	
	public int[] winCount;
	public Simulation_Manager simManager;
	static total_testManager keptManager;
	
	void Awake(){
		//each reload brings the scene's copy again: only the first is kept, so one loop runs.
		if(keptManager != null){
			DestroyImmediate(gameObject);
			return;
		}
		keptManager = this;
		DontDestroyOnLoad(gameObject);
	}
	// Use this for initialization
	IEnumerator Start () {
		// Each pass simulates a full competition, tallies the winner, and reloads the scene. The
		// coroutine keeps running because this object survives the load.
		float time_yield = 0.01f;
		int count = 0;
		while(true){
			//to start all game.
			yield return new WaitForSeconds(time_yield);
			
			//simulation
			simManager = GameObject.Find("SimulationManager").GetComponent<Simulation_Manager>();
			
			// Looked up on every pass, since each reload brings a new SimulationManager.
			simManager.Go_round_all();
			simManager.Go_round_all();
			simManager.Go_round_all();
			
			simManager.Set_tournament();
			
			//####get number of wins
			// find winner for each group
			int index =0;
			for(int i=0; i<simManager.all_group.Length; i++){
				// Assumes 4 teams per group. The flat index is group*4+j, so winCount needs at
				// least groups*4 entries.
				for(int j=0; j<4; j++){
					if(simManager.winner_team == simManager.all_group[i].teams[j]){
						winCount[index]++;
					}
					index++;
				}
			}
			
			print(simManager.winner_team.team_name);
			
			//*** infinite.
			print(count);
			count++;
			// count runs from 0, so the loop stops after 100001 passes.
			if(count > 100000){
				break;
			}
			Resources.UnloadUnusedAssets();
            UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
		}//end while infinite loop
	}//end start().
}//end class

/*
 * Checks which simulations the ss_user's targetVersion makes available. It tints a menu button by
 * whether its label matches an available simulation's title, and reports availability by title,
 * always allowing RANKING. For a selected simulation it either builds a download message or sets
 * the next scene by mode. The first two methods match by simulation_title, while version_check
 * matches by GameObject name.
 */
using System;
using UnityEngine;

public class Version_checker : MonoBehaviour {
	public string next_sceneName, afterBet_sceneName;
	public string message_for_donwload;
	public void set_btn_color(GameObject btnObj){
		ss_user user = gameObject.GetComponent<ss_user>();
		versionObj target_version = user.targetVersion;
		// The label text must equal simulation_title exactly, case included, for the button to
		// count as available.
		string target_title = btnObj.transform.Find("Label").GetComponent<UILabel>().text;
		bool is_sim_available = false;
		for(int i=0; i<target_version.available_simulations.Length; i++){
			string sim_title = target_version.available_simulations[i].GetComponent<Simulation_Manager>().simulation_title;
			if(target_title == sim_title){
				is_sim_available = true;
			}
		}
		//***if it is not available
		if(!is_sim_available){
			GameObject panel_flag = btnObj.transform.Find("Sprite").gameObject;
			// A dark tint at 0.25 alpha marks an unavailable simulation; available ones get
			// near-opaque white at 0.88.
			panel_flag.GetComponent<UIWidget>().color = new Color(0,0,0,0.25f);
		}else{
			GameObject panel_flag = btnObj.transform.Find("Sprite").gameObject;
			panel_flag.GetComponent<UIWidget>().color = new Color(1,1,1,0.88f);
		}
	}//end.
	//~~~~~~~~~~~~~~~~~Ranking~~~~~~~~~~~~~~~~~
	public bool is_sim_available(string simulation_title){
		// RANKING is not a simulation in the list, so it is allowed before the list is searched.
		if(simulation_title == "RANKING"){
			return true;
		}
		
		ss_user user = gameObject.GetComponent<ss_user>();
		versionObj target_version = user.targetVersion;
		bool result = false;
		for(int i=0; i<target_version.available_simulations.Length; i++){
			if(target_version.available_simulations[i].GetComponent<Simulation_Manager>().simulation_title == simulation_title){
				result = true;
			}
		}//end for.
		return result;
	}//end is ranking.
	//~~~~~~~~~~~~~~~~~Ranking~~~~~~~~~~~~~~~~~
	
	public bool version_check(Simulation_Manager target_sim ){
		//***[version check] check if 'user.selected_simulation is in 'target_version.available_simulations'
		ss_user user = gameObject.GetComponent<ss_user>();
		versionObj target_version = user.targetVersion;
		bool is_sim_available = false;
		for(int i=0; i<target_version.available_simulations.Length; i++){
			// Compares GameObject names, not titles, so a renamed object stops matching.
			if(target_version.available_simulations[i].name == target_sim.gameObject.name){
				is_sim_available = true;
			}
		}
		//***[if it is not available]
		if(!is_sim_available){
			string msg = "You can't  enjoy xxxx in this version. Please download All-in-one version, and enjoy all of simulators we are providing.";
			// The placeholder xxxx is replaced by the simulation title, which callers can read
			// from message_for_donwload.
			message_for_donwload = msg.Replace("xxxx", target_sim.simulation_title);
			
			return false;//means it is not available to play this game
		}//***[if it is available]
		else{
			// Modes other than NORMAL and TOURNAMENT_ONLY leave next_sceneName unchanged but still
			// return true.
			if(target_sim.mode == Simulation_Manager.MODE.NORMAL){
				next_sceneName = "2_ss_group"; 
			}
			else if(target_sim.mode == Simulation_Manager.MODE.TOURNAMENT_ONLY){
				next_sceneName = "3_ss_tournament";
			}
			return true;
		}//***
	}//poo..
}//end.

/*
 * Lets the player page through teams and choose a bet on the team shown. Start loads the index
 * saved for the current simulation title and fills allTeams from the user's target simulation,
 * using only qualified teams in tournament-only mode. It then shows the team's logo, name and two
 * odds. Each bet button records the bet type and odd on ss_user_betManager, saves the index, and
 * asks SceneManager_bet to show the bet popup. The showing mode decides which two bets the buttons
 * offer, and the button handler names are rewritten on every refresh.
 */
using UnityEngine;
using System.Collections;

public class popup_teamChoose_manager : MonoBehaviour {
	
	public UISprite sprite_teamLogo;
	public UILabel label_team;
	public UILabel label_btn1;
	public UILabel label_btn2;
	public GameObject btnLeft;
	public GameObject btnRight;
	
	private SceneManager_bet sceneManager;
	private ss_user_betManager user_betManager;
	private ss_user user;
	private float odd_winner;
	private float odd_semiFinal;
	private float odd_qualify;
	private float odd_1stGroup;
	public Team_manager[] allTeams;
	public int allTeam_index;
	
	private void Start() {
		
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		// Without a target simulation, Start returns before sceneManager and user_betManager are
		// set and before any team is shown.
		if(user.target_simManager == null) return;
		this.sceneManager = GameObject.Find("0_SceneManager").GetComponent<SceneManager_bet>();
		user_betManager = user.gameObject.GetComponent<ss_user_betManager>();
		
		this.load_seleted_team();
		Simulation_Manager sim = user.target_simManager;
		if(sim.mode == Simulation_Manager.MODE.TOURNAMENT_ONLY) {
			allTeams = sim.qualified_team;
		}else {
			allTeams = sim.get_allTeams();
		}
		set_nowTeams_infos();
	}
	
	private void set_nowTeams_infos() {
		
		ss_user_betManager betMan = GameObject.Find("0_user").GetComponent<ss_user_betManager>();
		
		this.sprite_teamLogo.spriteName = allTeams[allTeam_index].team_name;
		this.label_team.text = allTeams[allTeam_index].team_name;
		
		odd_winner = allTeams[allTeam_index].winner_odd;
		odd_semiFinal = allTeams[allTeam_index].semiFinal_odd;
		odd_qualify = allTeams[allTeam_index].qualify_odd;
		odd_1stGroup = allTeams[allTeam_index].firstGorup_odd;
		
		GameObject btnOBj1 = this.label_btn1.transform.parent.gameObject;
		GameObject btnOBj2 = this.label_btn2.transform.parent.gameObject;
		// Both handlers are reset to winner and semifinal on every refresh, so any mode that needs
		// other handlers must overwrite them after this point.
		btnOBj1.GetComponent<UIButtonMessage>().functionName = "onClick_winnerBet";
		btnOBj2.GetComponent<UIButtonMessage>().functionName = "onClick_semifinalBet";		
		
		// Tournament-only simulations always switch the showing mode to semifinal-and-winner,
		// which also changes the shared bet manager.
		if(user.target_simManager.mode == Simulation_Manager.MODE.TOURNAMENT_ONLY) {
			betMan.bet_showingMode = ss_user_betManager.BET_SHOWING_MODE.SEMIFINAL_N_WINNER;
		}
		
		if(betMan.bet_showingMode == ss_user_betManager.BET_SHOWING_MODE.SEMIFINAL_N_WINNER) {
			this.label_btn1.text = "Winner   x " + odd_winner.ToString();
			this.label_btn2.text = "Semifinal   x " + odd_semiFinal.ToString();
		}else if(betMan.bet_showingMode == ss_user_betManager.BET_SHOWING_MODE.QUALIFY_N_1ST_GROUP) {
			this.label_btn1.text = "1st in group  x " + odd_1stGroup.ToString();
			this.label_btn2.text = "To qualify   x " + odd_qualify.ToString();
			btnOBj1.GetComponent<UIButtonMessage>().functionName = "onClick_1stGroup";
			btnOBj2.GetComponent<UIButtonMessage>().functionName = "onClick_qualifyBet";
		}else if(betMan.bet_showingMode == ss_user_betManager.BET_SHOWING_MODE.SEMIFINAL_N_WINNER_AFTER_GROUPGAMES) {
			// After group games, the winner and semifinal odds are divided by the qualify odd and
			// cut to two decimals. For example, 8 divided by 2.5 gives 3.2.
			odd_winner = this.get_newODD(odd_winner, odd_qualify);
			odd_semiFinal = this.get_newODD(odd_semiFinal, odd_qualify);
			this.label_btn1.text = "Winner   x " + odd_winner.ToString();
			this.label_btn2.text = "Semifinal   x " + odd_semiFinal.ToString();
			
			// Hiding both arrows stops paging, so the bet stays on the team loaded from the saved
			// index.
			this.btnLeft.SetActiveRecursively(false);
			this.btnRight.SetActiveRecursively(false);
			
			// Without a semifinal bet, the second button is hidden and the first button is moved
			// down to y -95.
			if(user.target_simManager.betMode == Simulation_Manager.BET_MODE.WITHOUTH_SEMIFINAL) {
				print("torrotia, check here");
				btnOBj2.SetActiveRecursively(false);
				LeanTweenJ.Move_local_y(btnOBj1, -95f, 0.1f, LeanTweenType.linear);
			}
		}
		
	}
	
	/// <summary>
	/// Wraps around: index 0 becomes allTeams.Length - 1.
	/// </summary>
	private void onClick_left() {
		allTeam_index--;
		if(allTeam_index < 0) {
			allTeam_index = allTeams.Length - 1;
		}
		this.set_nowTeams_infos();
	}
	
	/// <summary>
	/// Wraps around: the index after the last team becomes 0.
	/// </summary>
	private void onClick_right() {
		allTeam_index++;
		if(allTeam_index >= allTeams.Length) {
			allTeam_index = 0;
		}
		this.set_nowTeams_infos();
	}
	
	private void onClick_winnerBet(GameObject btnOBj) {
		user_betManager.betMODE = ss_user_betManager.BET_MODE.WINNER;
		user_betManager.target_odd = odd_winner;
		StartCoroutine(this.IEnum_show_betPopup(btnOBj));
	}
	
	private void onClick_semifinalBet(GameObject btnObj) {
		user_betManager.betMODE = ss_user_betManager.BET_MODE.SEMIFINAL;
		user_betManager.target_odd = odd_semiFinal;
		StartCoroutine(this.IEnum_show_betPopup(btnObj));
	}
	
	private void onClick_qualifyBet(GameObject btnObj) {
		user_betManager.betMODE = ss_user_betManager.BET_MODE.QUALIFY;
		user_betManager.target_odd = odd_qualify;
		StartCoroutine(this.IEnum_show_betPopup(btnObj));
	}
	
	private void onClick_1stGroup(GameObject btnObj) {
		user_betManager.betMODE = ss_user_betManager.BET_MODE.WINNER_INGROUP;
		user_betManager.target_odd = odd_1stGroup;
		StartCoroutine(this.IEnum_show_betPopup(btnObj));
	}
	
	/// <summary>
	/// The clicked button is disabled for 0.5 s while the bet popup slides in. The team is saved
	/// before that popup reads bet_team in setInfo.
	/// </summary>
	IEnumerator IEnum_show_betPopup(GameObject btnObj) {
		btnObj.GetComponent<UIButtonMessage>().enabled = false;
		
		this.user_betManager.bet_team = this.allTeams[allTeam_index];
		this.save_seleted_team();
		StartCoroutine(this.sceneManager.IEnum_Show_betPopup());
		yield return new WaitForSeconds(0.5f);
		btnObj.GetComponent<UIButtonMessage>().enabled = true;
	}

	
	/// <summary>
	/// The index is stored under the simulation's title, so each simulation keeps its own chosen
	/// team, defaulting to 0 when nothing is saved.
	/// </summary>
	private void save_seleted_team() {
		PlayerPrefs.SetInt(user.target_simManager.simulation_title, this.allTeam_index);
	}
	private void load_seleted_team() {
		this.allTeam_index = PlayerPrefs.GetInt(user.target_simManager.simulation_title, 0);
	}
	
	/// <summary>
	/// Truncates toward zero to two decimals. For example, 7 / 3 = 2.333 becomes 233 after scaling,
	/// so the result is 2.33.
	/// </summary>
	private float get_newODD(float sonODD, float motherODD) {
		float meat = sonODD / motherODD;
		int i = (int)(meat * 100);
		meat = i / 100f;
		return meat;
	}
}

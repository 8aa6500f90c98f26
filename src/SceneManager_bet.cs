/*
 * Runs the betting scene. On start it picks one of three views from the bet manager's showing
 * mode: the continue popup after group games, a result, or the team chooser for a fresh bet.
 * Panels are hidden by tweening them to local x 900 and shown by tweening them to x 0. The stake
 * is checked in onClick_go, and only a valid stake charges the player's gold, records the amount
 * and loads the scene named in user.nextScene_afterBetting. The bet and user components are shared
 * with the other scenes through the "0_user" object.
 */
using System;
using System.Collections;
using UnityEngine;

public class SceneManager_bet : MonoBehaviour {
	
	public popup_teamChoose_manager teamChoose_popupManager;
	public Popup_bet_manager bet_popupManager;
	public PopupOK_manager popup_okManager;
	public Popup_betContinue_manager popup_continue;
	
	public SceneManager_bet() {
	}
	
	/// <summary>
	/// Start returns IEnumerator, so Unity runs it as a coroutine. The 0.65 s wait matches the
	/// longest slide-in tween, so the background animation resumes only after it ends.
	/// </summary>
	private IEnumerator Start() {
		
		ss_user_betManager betManager = GameObject.Find("0_user").GetComponent<ss_user_betManager>();
		ss_user user = betManager.gameObject.GetComponent<ss_user>();
		
		if(betManager.bet_showingMode == ss_user_betManager.BET_SHOWING_MODE.SEMIFINAL_N_WINNER_AFTER_GROUPGAMES) {
			this.popup_continue.setInfo_qualify_and_show();
			set_WinSound(user);
		}
		//winner / semifinal
		else if(betManager.bet_showingMode == ss_user_betManager.BET_SHOWING_MODE.ONLY_RESULT) {
			set_WinSound(user);
			user.did_win_justBefore = true;
			
			// Passes true for semifinal and winner bets and false for every other bet mode.
			if(betManager.betMODE == ss_user_betManager.BET_MODE.SEMIFINAL || betManager.betMODE == ss_user_betManager.BET_MODE.WINNER) {
				this.popup_continue.setInfo_result_and_show(true);
			}else {
				this.popup_continue.setInfo_result_and_show(false);
			}
		//bet
		}else {
			// Any other showing mode is a fresh bet, so the team chooser slides in.
			LeanTweenJ.Move_local_x(this.teamChoose_popupManager.gameObject, 0f, 0.65f, LeanTweenType.easeOutSine);
		}
		
		yield return new WaitForSeconds(0.65f);
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_resume();
	}
		
	/// <summary>
	/// setInfo runs before the tweens, so the popup already shows the chosen team and odd as it
	/// arrives. The chooser leaves in 0.35 s while the bet popup enters in 0.65 s.
	/// </summary>
	public IEnumerator IEnum_Show_betPopup() {
		
		this.bet_popupManager.setInfo();
		LeanTweenJ.Move_local_x(this.teamChoose_popupManager.gameObject, 900f, 0.35f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(this.bet_popupManager.gameObject, 0f, 0.65f, LeanTweenType.easeOutSine);
		yield return null;
	}
	
	/// <summary>
	/// The button that sent the click stays disabled until the chooser's 0.35 s exit tween has run.
	/// </summary>
	public IEnumerator IEnum_x_betPopup(GameObject btnObj) {
		
		btnObj.GetComponent<UIButtonMessage>().enabled = false;
		LeanTweenJ.Move_local_x(this.bet_popupManager.gameObject, 900f, 0.35f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(this.teamChoose_popupManager.gameObject, 0f, 0.65f, LeanTweenType.easeOutSine);
		
		yield return new WaitForSeconds(0.35f);
		btnObj.GetComponent<UIButtonMessage>().enabled = true;
	}
	
	/// <summary>
	/// Every check runs on its own and shows its own popup; text that isn't a number shows only its
	/// own. Gold is taken only when the amount parses and lies in 100..10000 without exceeding the
	/// player's gold, and then the button is disabled until the scene changes.
	/// </summary>
	void onClick_go(GameObject btnObj) {
		string input = this.bet_popupManager.input.value;
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		
		input = input.Trim();
		bool flag = false;
		int meat = 0;
		try {
			// Convert.ToInt32 throws on empty text, on non-digit text and on values outside int
			// range, so all of these reach the catch and clear the field.
			meat = Convert.ToInt32(input);
		}catch(Exception) {
			this.bet_popupManager.input.value = string.Empty;
			flag = true;
			StartCoroutine(this.popup_okManager.IEnum_show_popup(0.4f, "Please type number only"));
		}
		
		// The !flag guard keeps unparsed text to a single popup, because meat stays 0 in that
		// case. For example, "50" shows only the 100-or-higher popup, while 20000 with 5000 gold
		// shows both the 10000 popup and the money popup.
		if(!flag && meat < 100) {
			flag = true;
			StartCoroutine(this.popup_okManager.IEnum_show_popup(0.4f, "Please type the number of 100 or higher."));
		}
		if(meat > 10000) {
			flag = true;
			StartCoroutine(this.popup_okManager.IEnum_show_popup(0.4f, "Please type the number of 10000 or lower."));
		}
		if(meat > user.gold) {
			flag = true;
			StartCoroutine(this.popup_okManager.IEnum_show_popup(0.4f, "Not enough money!"));
		}
			
		if(flag == false) {
			btnObj.GetComponent<UIButtonMessage>().enabled = false;
			// Gold is deducted here, before the scene changes, and refresh is called after the
			// change.
			user.gold -= meat;
			user.refresh();
			StartCoroutine(this.IEnum_go_nextScene(meat));
		}
	}
	
	/// <summary>
	/// Pauses the background, slides all four panels off over 0.2 s, then unloads unused assets and
	/// loads the main scene by name.
	/// </summary>
	private IEnumerator IEnum_go_back() {
		
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_pause();
		
		LeanTweenJ.Move_local_x(this.bet_popupManager.gameObject, 900f, 0.2f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(this.teamChoose_popupManager.gameObject, 900f, 0.2f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(this.popup_okManager.gameObject, 900f, 0.2f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(this.popup_continue.gameObject, 900f, 0.2f, LeanTweenType.easeInSine);
		
		yield return new WaitForSeconds(0.2f);
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("1_ss_main");
	}
	
	/// <summary>
	/// Points the post-bet destination at the tournament scene and switches the music to the intro
	/// clip unless that clip is already set. It then returns to the team chooser.
	/// </summary>
	private IEnumerator IEnum_continue_tournament() {
		
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		user.nextScene_afterBetting = "3_ss_tournament";
		
		GameObject musicCam = GameObject.Find("musicCamera");
		if(musicCam != null && musicCam.GetComponent<AudioSource>().clip != user.clip_intro) {
			musicCam.GetComponent<AudioSource>().clip = user.clip_intro;
			musicCam.GetComponent<AudioSource>().Play();
		}

		LeanTweenJ.Move_local_x(this.popup_continue.gameObject, 900f, 0.25f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(this.teamChoose_popupManager.gameObject, 0f, 0.65f, LeanTweenType.easeOutSine);
		
		yield return new WaitForSeconds(0.2f);
		this.popup_continue.dimd_obj.GetComponent<BoxCollider>().enabled = false;
	}
	
	/// <summary>
	/// Stores the stake on the bet manager kept on "0_user" and waits out the 0.3 s slide before
	/// the scene changes.
	/// </summary>
	private IEnumerator IEnum_go_nextScene(int amount) {
		ss_user_betManager betManager = GameObject.Find("0_user").GetComponent<ss_user_betManager>();
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		betManager.bet_money = amount;
		
		LeanTweenJ.Move_local_x(this.bet_popupManager.gameObject, 900f, 0.3f, LeanTweenType.easeInSine);
		
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_pause();
		
		yield return new WaitForSeconds(0.3f);
		Resources.UnloadUnusedAssets();
		// When the destination is the tournament scene, continue_evenTough_lost is reset to false
		// before loading.
		if(user.nextScene_afterBetting == "3_ss_tournament") {
			user.continue_evenTough_lost = false;
		}
		Application.LoadLevel(user.nextScene_afterBetting);
		yield return null;
	}
	
	/// <summary>
	/// Changes and restarts the clip only when a different clip is set, so a result track that is
	/// already playing is not restarted. Nothing happens if there is no musicCamera.
	/// </summary>
	private void set_WinSound(ss_user user) {	
		GameObject musicCam = GameObject.Find("musicCamera");
		if(musicCam != null && musicCam.GetComponent<AudioSource>().clip != user.clip_result) {
			musicCam.GetComponent<AudioSource>().clip = user.clip_result;
			musicCam.GetComponent<AudioSource>().Play();
		}
	}
}

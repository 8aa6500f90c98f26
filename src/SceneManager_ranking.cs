/*
 * Ranking scene controller that hides the skip button on start and runs the helper's
 * initialization. It forwards nationality clicks and the join request to detailFunc_ranking, and
 * on back slides every panel off to x 900 before returning to the main scene.
 */
using UnityEngine;
using System.Collections;

public class SceneManager_ranking : MonoBehaviour {
	
	public GameObject flag_selector;
	public GameObject ranking_viewr;
	
	public GameObject popup_ok;
	public GameObject popup_yn;
	public GameObject popup_join;
	public GameObject popup_loading;
	public GameObject btnSkip;
	
	//============================== PRIVATE
	// details 
	detailFunc_ranking detailFuncs;
	ss_user user;
	//=================================
	
	//============================== object setting 
	void Start () {
		// detailFuncs is used by the nationality and join handlers, so they rely on Start having
		// run.
		detailFuncs = GetComponent<detailFunc_ranking>();
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		
		btnSkip.SetActiveRecursively(false);
		StartCoroutine(detailFuncs.IEnum_initialize());
	}
	
	
	//============================== click event
	IEnumerator onClick_back(GameObject btnObj) {
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_pause();
		btnObj.GetComponent<UIButtonMessage>().enabled = false;
		
		// Stops any running tween on the OK popup so its slide-in cannot fight the exit slide
		// below.
		LeanTween.cancel(popup_ok);
		LeanTweenJ.Move_local_x(flag_selector, 900, 0.3f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(popup_ok, 900, 0.3f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(popup_yn, 900, 0.3f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(popup_loading, 900, 0.3f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(popup_join, 900, 0.3f, LeanTweenType.easeInSine);
		LeanTweenJ.Move_local_x(ranking_viewr, 900, 0.3f, LeanTweenType.easeInSine);
		// Matches the 0.3 s slide time so panels finish leaving before unused assets are freed and
		// the scene changes.
		yield return new WaitForSeconds (0.3f);
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("1_ss_main");
	}
	
	void onClick_nationality(GameObject btnObj){
		StartCoroutine(detailFuncs.IEnum_click_nationality(btnObj));
	}
	
	
	// PUBLIC FUNCTIONS 
	public void ready_to_join(){
		StartCoroutine(detailFuncs.IEnum_reay_join());
		print("ready_to_join");
	}
	
	//============================== popup setting 
	IEnumerator IEnum_show_nationality_box(){
		yield return null;
	}
	
	
	IEnumerator IEnum_show_loginBox(){ // ID 입력  
		yield return null;
	}
	
	IEnumerator IEnum_show_errorBox(){
		yield return null;
	}
	
	IEnumerator IEnum_show_finishBox(){
		yield return null;
	}
		
}

/*
 * Runs the ranking scene's opening sequence and its nationality choice, driving the panels held by
 * the SceneManager_ranking component on the same GameObject. IEnum_initialize must run first,
 * because it sets the sceneManager and user fields that the other coroutines read. A user with an
 * empty id gets the nation list and a prompt. Any other user has the prompt deactivated and waits
 * for the ranking view to finish showing.
 */
using System.Collections;
using UnityEngine;

public class detailFunc_ranking : MonoBehaviour {
	
	SceneManager_ranking sceneManager;
	ss_user user;
	
	public detailFunc_ranking() {
	}
	
	public IEnumerator IEnum_initialize() {
		
		this.sceneManager = GetComponent<SceneManager_ranking>();
		this.user = GameObject.Find("0_user").GetComponent<ss_user>();
		
		yield return null;

		
		string msg = string.Empty;
		msg = "Please choose your nationality.";
		sceneManager.popup_ok.GetComponent<PopupOK_manager>().label_msg.text = msg;
		// Both panels are first pushed to x 910 in 0.05 s, and the 0.06 s wait lets that tween
		// finish before they slide in.
		LeanTweenJ.Move_local_x(sceneManager.flag_selector, 910f, 0.05f, LeanTweenType.easeOutSine);
		LeanTweenJ.Move_local_x(sceneManager.popup_ok, 910f, 0.05f, LeanTweenType.easeOutSine);
		
		yield return new WaitForSeconds(0.06f);
		if(this.user.id == string.Empty) {
			sceneManager.flag_selector.GetComponent<nation_popup_manager>().makeList();
			yield return null;
			
			LeanTweenJ.Move_local_x(sceneManager.flag_selector, 0f, 0.7f, LeanTweenType.easeOutSine);
			LeanTweenJ.Move_local_x(sceneManager.popup_ok, 0f, 0.8f, LeanTweenType.easeOutSine);
		}else {
			yield return null;
			sceneManager.popup_ok.SetActiveRecursively(false);
			yield return StartCoroutine(sceneManager.ranking_viewr.GetComponent<Ranking_popupManager>().IEnum_show_ranking());
		}
		
		yield return new WaitForSeconds(0.9f);
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_resume();
	}
	
	public IEnumerator IEnum_click_nationality(GameObject btnObj) {
		GameObject parentObj = btnObj.transform.parent.gameObject;
		string nationality = string.Empty;
		// The skip button confirms straight through the yes/no popup's OK handler instead of
		// asking about a nationality.
		if(btnObj.name == "ButtonSKIP") {
			this.sceneManager.popup_yn.GetComponent<PopupYN_manager>().onClick_ok();
			yield break;
		}
		// The nationality is read from the "Label" child of the clicked button's parent.
		nationality = parentObj.transform.Find("Label").GetComponent<UILabel>().text;
		print(nationality);
		
		StartCoroutine(sceneManager.popup_yn.GetComponent<PopupYN_manager>().IEnum_show(nationality));
		
		yield return null;
	}
	
	public IEnumerator IEnum_reay_join() {
		
		yield return new WaitForSeconds(0.1f);
		LeanTweenJ.Move_local_x(sceneManager.flag_selector, 900f, 0.4f, LeanTweenType.easeInSine);
		
		yield return new WaitForSeconds(0.41f);
		// The selector is destroyed only after its 0.4 s exit tween, which is waited out with 0.41
		// s. The join popup then slides in on the next frame.
		DestroyImmediate(sceneManager.flag_selector.gameObject);
		
		yield return null;
		LeanTweenJ.Move_local_x(sceneManager.popup_join, 0f, 0.4f, LeanTweenType.easeOutSine);
	}
}

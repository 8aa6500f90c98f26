/*
 * Nickname sign-up that strips spaces, checks the format, then posts nationality, nickname and
 * gold to the join URL and reads the reply text. On success it stores the id and nationality,
 * slides this panel away and opens the ranking view; otherwise it shows the OK popup with a
 * message.
 */
using UnityEngine;
using System.Collections;

public class Popup_join_manager : MonoBehaviour {
	
	public GameObject popup_ok;
	public GameObject loading_obj;
	
	public UIInput input_id;
	
	IEnumerator onClick_ok(GameObject btnObj) {
		// Disabled while the request runs so repeated taps cannot send duplicate joins, and
		// re-enabled at the end whatever the outcome.
		btnObj.GetComponent<UIButtonMessage>().enabled = false;
		
		string input_value = input_id.value;
		input_text_testor itt = new input_text_testor();
		// Writes the stripped value back into the field, so "ab c" shows as "abc".
		input_value = input_id.value = input_value.Replace(" ", string.Empty);
		print(input_value);
		
		if(itt.text_test(input_value, "Nickname")){	
			print("good format");	
			yield return StartCoroutine(IEnum_join(input_value));
		}else{
			print(itt.result_string);
			StartCoroutine(popup_ok.GetComponent<PopupOK_manager>().IEnum_show_popup(0.5f, itt.result_string));
		}
		
		btnObj.GetComponent<UIButtonMessage>().enabled = true;
	}
	
	IEnumerator IEnum_join(string nickname){
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		loading_obj.SetActiveRecursively(true);
		// The short wait before the request gives the loading indicator time to appear.
		yield return new WaitForSeconds(0.1f);
		
		WWWForm form = new WWWForm ();
		form.AddField ("hometown", user.selected_nationality);
		form.AddField ("nickname",nickname);
		form.AddField ("gold", user.gold);
		
		WWW www = new WWW (STATICS.url_join, form);
		yield return www;
		
		if (www.error != null) {
			print ("Try again");
			StartCoroutine(popup_ok.GetComponent<PopupOK_manager>().IEnum_show_popup(0.5f, "It's network error, try again!"));
			loading_obj.SetActiveRecursively(false);
			www.Dispose ();
			yield break;
		}
		
		// This is checked before "success", so a reply containing both is treated as a taken
		// nickname.
		if (www.text.IndexOf("exsist") != -1) { // 만약 닉네임이 존재하면... 
			string msg = "This nickname already exist. Change your nickname.";
			StartCoroutine(popup_ok.GetComponent<PopupOK_manager>().IEnum_show_popup(0.5f, msg));
			loading_obj.SetActiveRecursively(false);
			www.Dispose ();
			yield break;
		}
		
		// success
		if (www.text.IndexOf("success") != -1) {
			user.id = nickname; // id를  부여 
			user.nationality = user.selected_nationality;
			user.refresh();
			
			print("success");
			// 특이할만한 입력 사항이 없을 경우 조인으로 넘어가기 
			LeanTweenJ.Move_local_x(gameObject, 900, 0.35f, LeanTweenType.easeInSine);	
			GameObject rankingViewer = GameObject.Find("0_sceneManager").GetComponent<SceneManager_ranking>().ranking_viewr;
			StartCoroutine(rankingViewer.GetComponent<Ranking_popupManager>().IEnum_show_ranking());	
			loading_obj.SetActiveRecursively(false);
			www.Dispose ();
		}else{
			// Any reply with neither marker is reported as a network error.
			StartCoroutine(popup_ok.GetComponent<PopupOK_manager>().IEnum_show_popup(0.5f, "It's network error, try again!"));
			loading_obj.SetActiveRecursively(false);
			www.Dispose ();
			yield break;
		}
		yield return null;
	}

}

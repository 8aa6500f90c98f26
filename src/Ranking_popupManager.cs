/*
 * Shows the ranking popup. It turns on the loading object, then runs RankingNetWorker's record
 * update and ranking download one after the other, and shows a network-error popup if either one
 * sets is_failed. On success it builds one row per decoded JSON entry from a template row, slides
 * the panel in and opens an OK popup with the user's rank as an ordinal. It needs RankingNetWorker
 * on the same object and a "0_user" object.
 */
using UnityEngine;
using System.Collections;

public class Ranking_popupManager : MonoBehaviour {
	public GameObject loading_obj;	public GameObject preafb_obj;
	public GameObject popup_ok;
	
	private RankingNetWorker rankingNetwork;
	//#########################
	public IEnumerator IEnum_show_ranking(){
		loading_obj.SetActiveRecursively(true);
		rankingNetwork = GetComponent<RankingNetWorker>();
		//***[acheive json] to do network [update record] and [get ranking & json].
		yield return StartCoroutine(rankingNetwork.IEnum_updateRecord());
		if(rankingNetwork.is_failed == true){
			set_error_popup();
			yield break;
		}
		yield return StartCoroutine(rankingNetwork.IEnum_getRanking());
		if(rankingNetwork.is_failed == true){
			set_error_popup();
			yield break;
		}
		make_ranking_list();
		
		yield return null;
		
		//###[show popup for ranking]
		LeanTweenJ.Move_local_x(gameObject, 0, 0.6f, LeanTweenType.easeOutSine);
		
		//#### [my ranking] popup
		set_myRanking_popup(rankingNetwork.myRanking);
		
		// Only the success path hides the loader here; the error path hides it inside
		// set_error_popup.
		loading_obj.SetActiveRecursively(false);
	}//end IEnum_..
	//#########################
	private void make_ranking_list(){
		// The JSON must be an array of objects whose nickname, hometown and gold are strings, or
		// these casts throw.
		ArrayList res = (ArrayList)NGUIJson.jsonDecode (rankingNetwork.Json_txt);
		for(int i=0; i<res.Count; i++){
			Hashtable item = (Hashtable)res[i];
			// The displayed rank is the 1-based list position, so the server's order decides it.
			string ranking = (i+1).ToString();
			string name = (string)item["nickname"];
			string hometown = (string)item["hometown"];
			string money = (string)item["gold"];
			
			GameObject new_prefab_obj = Instantiate(preafb_obj) as GameObject;
			new_prefab_obj.transform.parent = preafb_obj.transform.parent;
			new_prefab_obj.transform.localScale = preafb_obj.transform.localScale;
			
			Vector3 startPos = preafb_obj.transform.localPosition;
			new_prefab_obj.transform.localPosition = startPos;
			Vector3 pos = startPos;
			// Rows are stacked 40 units apart downward; for example i = 3 sits 120 units below the
			// template.
			pos.y -= 40*i;
			new_prefab_obj.transform.localPosition = pos;
			
			//####set ranking, name, money
			new_prefab_obj.GetComponent<item_manager>().label_ranking.text = ranking+"";
			new_prefab_obj.GetComponent<item_manager>().label_name.text = name;
			
			//####money part
			if(System.Convert.ToInt32(money) >= 100000){
				new_prefab_obj.GetComponent<item_manager>().label_money.gameObject
							.GetComponent<TweenColor>().enabled = true;
			}
			money = new moneyCovertor().convertMoney(money);
			new_prefab_obj.GetComponent<item_manager>().label_money.text = "$ "+money;
			
			//####set flag
			new_prefab_obj.GetComponent<item_manager>().sprite_flag.spriteName = hometown;
			
			// Rows from index 11 on (rank 12 and below) hide the circle; ranks 1 to 11 keep the
			// template's circle state.
			if(i>10){
				new_prefab_obj.GetComponent<item_manager>().sprite_circle.gameObject.SetActive(false);
			}
			
			//####set blinking blind for my record
			if(rankingNetwork.myRanking-1 == i){
				new_prefab_obj.GetComponent<item_manager>().sprite_circle.gameObject.SetActive(true);
				new_prefab_obj.GetComponent<item_manager>().sprite_circle.color = Color.green;
			}
			
			//#### set white ground
			if(i%2 == 0){
				new_prefab_obj.GetComponent<item_manager>().sprite_bg.alpha = 0.4f;
			}
		}//end for.
		// The template is removed after cloning so that it doesn't show up as an extra row.
		DestroyImmediate(preafb_obj);
		
	}//end make_ranking..
	//#########################
	private void set_error_popup(){
		loading_obj.SetActiveRecursively(false);
		popup_ok.SetActiveRecursively(true);
		StartCoroutine(popup_ok.GetComponent<PopupOK_manager>().IEnum_show_popup(0.4f, "It's network error, Please try again."));
		//***[for button] Set that 'onClick_back' in '0_sceneManager' will be called from 'popup network error'
		popup_ok.GetComponent<UIButtonMessage>().target = GameObject.Find("0_sceneManager");
		popup_ok.GetComponent<UIButtonMessage>().functionName = "onClick_back";
	}
	//#########################
	private void set_myRanking_popup(int my_ranking){
		print("here");
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		string msg = "Your ID: "+user.id+"\r\nGlobal Ranking: "+my_ranking;
		// The ordinal comes from the last digit, except that 11 to 13 take "th": 22 gives " nd",
		// 112 gives " th", 101 gives " st".
		int marker = my_ranking%10;
		if(my_ranking%100 >= 11 && my_ranking%100 <= 13){
			marker = 0;
		}
		if(marker == 1){
			msg += " st";
		}
		else if(marker == 2){
			msg += " nd";
		}
		else if(marker == 3){
			msg += " rd";
		}
		else{
			msg += " th";
		}
		
		popup_ok.SetActiveRecursively(true);
		StartCoroutine(popup_ok.GetComponent<PopupOK_manager>().IEnum_show_popup(0.65f, msg));
	}//end..
	//#########################
}//end.

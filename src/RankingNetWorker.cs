using UnityEngine;
using System.Collections;

public class RankingNetWorker : MonoBehaviour {
	private ss_user user;
	private int standard_timeStamp;
	public bool is_failed;
	public string Json_txt;
	public int myRanking;

	public void update_myRecord(){
		print("update ranking");
		StartCoroutine(IEnum_updateRecord());
	}
	//##########################
	public IEnumerator IEnum_updateRecord(){
		// Posts the id and gold. On a transport error it sets is_failed and stops, and callers
		// check is_failed after yielding on this.
		print("update!!");
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		// Reset at the start so an earlier failure is not reported again.
		is_failed = false;
		string url = STATICS.url_updateRecord;
		WWWForm form = new WWWForm();
		
		form.AddField("nick_name", user.id);
		form.AddField("mygold", user.gold);
		
		WWW www = new WWW(url, form);
		
		yield return www;		// 응답이 올때까지 대기. 코루틴 함수로 선언 꼭하기.
		
		if(www.error != null){
			print("error!");
			is_failed = true;
			www.Dispose();
			yield break ;		//코루틴에서 코루틴 함수를 종료하기 위해서(void 는 return 이 없으니까)
		}
		print(www.text);
		yield return null;
		
		www.Dispose();
	}//end updateRecord.
	//##########################
	public IEnumerator IEnum_getRanking(){
		// Same failure handling as IEnum_updateRecord. On success, myRanking and Json_txt are
		// filled.
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		is_failed = false;
		string url = STATICS.url_downloadRanking;
		WWWForm form = new WWWForm();
		
		form.AddField("nick_name", user.id);
		
		WWW www = new WWW(url, form);
		
		yield return www;		// 응답이 올때까지 대기. 코루틴 함수로 선언 꼭하기.
		
		if(www.error != null){
			is_failed = true;
			www.Dispose();
			yield break ;		//코루틴에서 코루틴 함수를 종료하기 위해서(void 는 return 이 없으니까)
		}
		
		get_json_and_ranking(www.text);
		yield return null;
		
		www.Dispose();
	}//end updateRecord.
	//##########################
	private void get_json_and_ranking(string www_txt){
		//split ranking and json!
		int marker_pos = www_txt.LastIndexOf("!");
		// The reply is JSON, then "!", then the caller's rank. For example, "[...]! 12 " gives
		// myRanking 12 and Json_txt "[...]". LastIndexOf is used so a "!" inside the JSON does not
		// split it.
		string ranking_txt = www_txt.Substring(marker_pos+1);
		print(ranking_txt);
		// remove white space(blank)
		ranking_txt = ranking_txt.Trim();
		// A tail that is not a whole number makes Convert.ToInt32 throw.
		myRanking = System.Convert.ToInt32(ranking_txt);
		//Json_txt
		Json_txt = www_txt.Substring(0, marker_pos);
		
	}//end de_merge_the_json_and_ranking.
	
}//end.

/*
 * Only in betting mode, it initializes Unity Ads with the Android game ID for the user's mode.
 * showAD plays an ad and gives 500 gold when the viewer finishes it.
 */
using UnityEngine;
using System.Collections;

public class UnityAds_manager : MonoBehaviour {
	public string id_android_totalGame;
	public string id_android_euroGame;
	public string id_android_copaGame;
	
	public string id_ios_totalGame;
	public string id_ios_euroGame;
	public string id_ios_copaGame;
	
	private ss_user user;
	
	// Use this for initialization
	IEnumerator Start () {
		yield return null;
		yield return null;
		yield return null;
		// ss_user is read only after three frames have passed.
		user = gameObject.GetComponent<ss_user>();
		
		// Outside betting mode Initialize is never called here.
		if(!user.is_betting_mode){
			yield break;
		}
		string adID = get_ad_ID();
		UnityEngine.Advertisements.Advertisement.Initialize(adID);
	}
	
	private string get_ad_ID(){
		if(user.mode == ss_user.MODE.TOTAL_SIMULATION_MODE){
			return id_android_totalGame;
		}else if(user.mode == ss_user.MODE.EURO2016_SIMULATION_MODE){
			return id_android_euroGame;
		}else if(user.mode == ss_user.MODE.COPA2016_SIMULATION){
			return id_android_copaGame;
		}
		return string.Empty;
	}//. get_ad_ID
	//##########################
	public void showAD(){
		// If no ad is ready, the call returns without any reward.
		if(!UnityEngine.Advertisements.Advertisement.IsReady ()) {
			return;
		}//end
		UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions ();
		options.resultCallback = delegate(UnityEngine.Advertisements.ShowResult result) {
			// Only a finished view pays out; a skipped or failed view adds no gold.
			if(result == UnityEngine.Advertisements.ShowResult.Finished ) {
				user.plusGold(500);
			}//if finished.
		};//delegate.
		UnityEngine.Advertisements.Advertisement.Show (null, options); 
		
	}//show
	
}//end.

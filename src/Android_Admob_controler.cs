/*
 * Runs the Android AdMob ads: it starts the AdMob singleton with a banner unit ID, creates a
 * bottom-centred smart banner and shows it, then loops forever over interstitials. Each cycle
 * loads an interstitial, waits 30 seconds, then waits until the main scene is loaded, and shows
 * the ad only if the user has gold and the ad is ready. Readiness is the IsInterstisialsAdReady
 * flag: the loaded event sets it and the opened event clears it. get_admob_id picks every unit ID
 * from ss_user's betting flag and mode, with a random split in the total simulation mode.
 */
using UnityEngine;
using System.Collections;

public class Android_Admob_controler : MonoBehaviour {
	public string id_banner_torrotia;
	public string id_inis_torrotia;
	public string id_banner_eltator;
	public string id_inis_eltator;
	
	public string id_banner_euro2016_torrotiaOnly;
	public string id_inis_euro2016_torrotiaOnly;
	
	public string id_banner_chams_torrotiaOnly;
	public string id_inis_chams_torrotiaOnly;
	
	public string id_banner_europa_torrotiaOnly;
	public string id_inis_europa_torrotiaOnly;
	
	public string id_banner_total_game;
	public string id_inis_total_game;
	
	public string id_banner_euro_game;
	public string id_inis_euro_game;
	
	public string id_banner_copa_game;
	public string id_inis_copa_game;
	
	public GoogleMobileAdBanner banner;

	private bool is_torrotia;
	/// <summary>
	/// Set only by OnInterstisialsLoaded and cleared by OnInterstisialsOpen, so show_iniADS shows
	/// at most one ad per load.
	/// </summary>
	private bool IsInterstisialsAdReady;
	public string nothing = "/////////////////////////////";
	
	/// <summary>
	/// startAdmob_ads runs up to its first yield inside StartCoroutine, so banner is already
	/// assigned by the time Show is called 0.1 seconds later.
	/// </summary>
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(startAdmob_ads());
		yield return new WaitForSeconds(0.1f);
		banner.Show();
	}//end.
	//###################################################//###################################################
	public IEnumerator startAdmob_ads(){
		print("torrotia. admob android operate!");
		// The component is read once here, but its gold value is checked again on every cycle of
		// the loop below.
		ss_user user = gameObject.GetComponent<ss_user>();
		
		// initualize admob
		SA_Singleton<AndroidAdMobController>.instance.Init(get_admob_id(true));
		SA_Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(false);
		SA_Singleton<AndroidAdMobController>.instance.SetGender(GoogleGender.Male);
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword("soccer");
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword("football");
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword("casino");
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword("betting");
		// Kept in the field so that Start can show it once this coroutine has yielded.
		banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		
		while(true){
			yield return null;
			
			
			// Each cycle calls get_admob_id again, so the interstitial unit ID is picked afresh
			// and a new load is requested.
			ready_iniADS();
			// Gives the load time to finish before the earliest chance to show the ad.
			yield return new WaitForSeconds(30f) ;
			while(true){
				// Polls once a second, so the interstitial is only shown while the main scene is
				// loaded.
				if(Application.loadedLevelName == "1_ss_main")break;
				yield return new WaitForSeconds(1f);
			}
			print("show ini ad");
			// With zero gold the show is skipped and the next cycle starts, which loads again and
			// waits another 30 seconds.
			if(user.gold == 0 ){
				continue;
			}
			// Does nothing if no loaded event has arrived yet; there is no retry until the next
			// cycle.
			show_iniADS();
			
		}
		
	}//end start_admob.
	//###################################################//###################################################
	public void ready_iniADS(){
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(get_admob_id(false));

		SA_Singleton<AndroidAdMobController>.instance.SetGender (GoogleGender.Male);
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword ("soccer");
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword ("football");
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword ("casino");
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword ("betting");

		SA_Singleton<AndroidAdMobController>.instance.addEventListener ("on_interstitial_ad_loaded", new UnionAssets.FLE.EventHandlerFunction (OnInterstisialsLoaded));
		SA_Singleton<AndroidAdMobController>.instance.addEventListener ("on_interstitial_ad_opened", new UnionAssets.FLE.EventHandlerFunction (OnInterstisialsOpen));

		SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();                                                                                                                
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd ();
	}
	//###################################################//###################################################
	public void show_iniADS(){
		if(IsInterstisialsAdReady) {
			SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd ();
		}
	}//end display_interstitial.
	//###################################################//###################################################
	//####### function for admob..
	void OnInterstisialsLoaded() {
		IsInterstisialsAdReady = true;
	}
	//###################################################//###################################################
	void OnInterstisialsOpen() {
		// Clearing the flag on open means a later show_iniADS waits until the next loaded event.
		IsInterstisialsAdReady = false;
	}
	//###################################################//###################################################
	private string get_admob_id(bool is_banner){
		// Random.Range with ints excludes the maximum, so seed is 0 to 100, which is 101 possible
		// values.
		int seed = Random.Range(0, 100+1);
		
		ss_user user = GetComponent<ss_user>();
		//#####[1] first priority, if it is betting mode..
		if(user.is_betting_mode == true){
			if(user.mode == ss_user.MODE.TOTAL_SIMULATION_MODE){
				if(is_banner == true){
					return id_banner_total_game;
				}else{
					return id_inis_total_game;
				}
			}
			else if(user.mode == ss_user.MODE.EURO2016_SIMULATION_MODE){
				if(is_banner == true){
					return id_banner_euro_game;
				}else{
					return id_inis_euro_game;
				}
			}
			else if(user.mode == ss_user.MODE.COPA2016_SIMULATION){
				if(is_banner == true){
					return id_banner_copa_game;
				}else{
					return id_inis_copa_game;
				}
			}
		}
		//#####[2]second priority, if it is non-betting mode..
		if(user.mode == ss_user.MODE.TOTAL_SIMULATION_MODE){
			// 20 of the 101 seed values (0 to 19) choose eltator, about 19.8%; for example seed 19
			// gives eltator and seed 20 gives torrotia.
			if(seed<20){
				if(is_banner == true){
					print("****eltator banner");
					return id_banner_eltator;
				}else{
					print("****eltator inis");
					return id_inis_eltator;
				}
			}else{
				if(is_banner == true){
					print("****torrotia banner");
					return id_banner_torrotia;
				}else{
					print("****torrotia inis");
					return id_inis_torrotia;
				}
			}
		}
		else if(user.mode == ss_user.MODE.EURO2016_SIMULATION_MODE){
			if(is_banner == true){
				return id_banner_euro2016_torrotiaOnly;
			}else{
				return id_inis_euro2016_torrotiaOnly;
			}
		}
		else if(user.mode == ss_user.MODE.CHAMPS_SIMULATION_MODE){
			if(is_banner == true){
				return id_banner_chams_torrotiaOnly;
			}else{
				return id_inis_chams_torrotiaOnly;
			}
		}
		else if(user.mode == ss_user.MODE.EUROPA_SIMULATION_MODE){
			if(is_banner == true){
				return id_banner_europa_torrotiaOnly;
			}else{
				return id_inis_europa_torrotiaOnly;
			}
		}
		
		// Reached for any mode not handled above, in both betting and non-betting mode.
		if(is_banner == true){
			return id_banner_torrotia;
		}
		return id_inis_torrotia;
		
	}//end get_admob_id
	//###################################################//###################################################
}//end class

/*
 * Decides, once the main scene starts, whether to offer the player a money refill or a look at the
 * global ranking, and then drives that popup. Start reads the persistent user object and picks a
 * mode. prepare_popup fills in the message and rewires the Yes button to the matching coroutine.
 * That coroutine either shows an ad or jumps to the ranking scene through sceneManager_ssMain.
 * Closing goes through IEnum_onClick_no, which also sends a ranking record update when gold is
 * high enough.
 */
using UnityEngine;
using System.Collections;

public class Popup_forMainScene : Popup_base_manager 
{
	public enum MODE
	{
		NOTHING,
		REFILL_MONEY,
		RANKING_ASK
	}
	public MODE mode;
	
	public GameObject btnYes;
	public GameObject btnNo;
	
	private RankingNetWorker rankingNetwork;
	private ss_user user;

	private IEnumerator Start()
	{
		// Waiting one frame gives sceneManager_ssMain.Start the chance to create the "0_user"
		// object first when the scene was opened without one.
		yield return null;
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		// The refill check runs first and clears the win flag, so with gold under 100 the ranking
		// question is never asked; for example, gold 80 after a win gives REFILL_MONEY.
		if(user.gold < 100 )
		{
			mode = MODE.REFILL_MONEY;
			user.did_win_justBefore = false;
		}
		if(user.did_win_justBefore)
		{
			mode = MODE.RANKING_ASK;
			user.did_win_justBefore = false;
		}
		if(mode != MODE.NOTHING )
		{
			prepare_popup();
		}
	}
	
	public void show_moneyRefill()
	{
		mode = MODE.REFILL_MONEY;
		prepare_popup();
	}
	
	private void prepare_popup()
	{
		string msg = string.Empty;
		if(mode == MODE.REFILL_MONEY)
		{
			msg = "You don't have enough money. If you watch a advertisement, you will get $ 500. Would you watch it?";
			// One Yes button serves both modes; only the name of the method it calls is swapped.
			btnYes.GetComponent<UIButtonMessage>().functionName = "IEnum_onClick_watchAds";
		}
		if(mode == MODE.RANKING_ASK)
		{
			msg = "Would you check your global ranking?";
			btnYes.GetComponent<UIButtonMessage>().functionName = "IEnum_onClick_gotoRanking";
		}
		StartCoroutine(IEnum_show_popup(0.75f,msg));
	}
	
	private IEnumerator IEnum_onClick_watchAds()
	{
		yield return null;
		StartCoroutine(IEnum_onClick_no());
		UnityAds_manager unityAds = user.gameObject.GetComponent<UnityAds_manager>();
		unityAds.showAD();
	}

	private IEnumerator IEnum_onClick_gotoRanking()
	{
		sceneManager_ssMain sceneManager = GameObject.Find("0_SceneManager").GetComponent<sceneManager_ssMain>();
		StartCoroutine(sceneManager.onClick_games(null));
		yield return null;
	}

	
	private IEnumerator IEnum_onClick_no()
	{
		LeanTweenJ.Move_local_x(gameObject, 900f, 0.5f, LeanTweenType.easeInSine);
		yield return new WaitForSeconds(0.4f);
		dimd_obj.GetComponent<BoxCollider>().enabled = false;
		// Below 100 gold the routine stops here, so no ranking record is sent.
		if(user.gold < 100 )
		{
			yield break;
		}
		rankingNetwork = gameObject.GetComponent<RankingNetWorker>();
		StartCoroutine( rankingNetwork.IEnum_updateRecord() );
		yield return null;
	}
	
	
}

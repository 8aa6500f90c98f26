/*
 * Runs the main scene. It makes sure the background, money and user objects exist and persist,
 * then slides the start popup in. Start prepares the shared state and calls detailFunc_ssMain for
 * the labels and for pruning the list. onClick_games later clones the chosen simulation prefab
 * under the user object as ss_user.target_simManager, and Version_checker then decides whether
 * that leads to the betting scene, the simulation scene or the download popup. The next run of
 * Start destroys a leftover clone.
 */
using UnityEngine;
using System.Collections;

public class sceneManager_ssMain : MonoBehaviour 
{
	public UILabel label_nowSim;
	public UILabel label_nowSim_info;
	
	//userPrefab
	public GameObject userPrefab;
	
	//bgPrefab
	public GameObject bgPrefab;
	
	//moneyPrefab
	public GameObject moneyPrefab;
	
	//총 시뮬레이션 매니저 목록
	private GameObject[] sim_Manager;
	
	public GameObject startPopup_obj;
	
	//시뮬 목록 좌우 버튼들.
	public GameObject[] sim_btns;
	public GameObject[] bet_btns;
	
	private detailFunc_ssMain detailFuncs;
	
	private ss_user user;

	public GameObject btnBack;
	//다운로드 창 오브젝트. 실제 내용들은 이놈의 자식들을 들여다볼것.
	public GameObject download_popup;
	
	public GameObject popup_for_main;//광고보기시 번쩍거리는 UI팝업. 자식만 사용한다
	
	
	/// <summary>
	/// The popup is parked at x -800, off screen, before Start decides which side it enters from.
	/// </summary>
	private void Awake()
	{
		//시작하자 마자 메인UI를 왼쪽으로 이동시켜서 숨김
		Vector3 pos = startPopup_obj.transform.localPosition;
		pos.x = -800;
		startPopup_obj.transform.localPosition = pos;
	}
	
	
	private IEnumerator Start()
	{
		detailFuncs = GetComponent<detailFunc_ssMain>();
		
		btnBack.GetComponent<UIButtonMessage>().enabled = false;
		
		//모든 씬에서 배경 애니메이션의 지속성.
		GameObject bgObj = GameObject.Find("UI Root_back");
		// The background and money roots get dontDestroyMe and are looked up by name, so only the
		// first visit to this scene creates them.
		if(bgObj == null)
		{
			bgObj = Instantiate(bgPrefab) as GameObject;
			bgObj.name = "UI Root_back";
			bgObj.AddComponent<dontDestroyMe>();
		}
		
		//모든 씬에서 컵 모양 애니메이션의 지속성
		GameObject moneyObj = GameObject.Find("UI Root_money");
		if(moneyObj == null)
		{
			moneyObj = Instantiate(moneyPrefab) as GameObject;
			moneyObj.name = "UI Root_money";
			moneyObj.AddComponent<dontDestroyMe>();
		}
		
		//모든 씬에서 유저 활동 팝업의 지속성.
		GameObject userObj = GameObject.Find("0_user");
		// The user object is created here only when it is missing; when it already exists the
		// scene was re-entered, and the popup starts from x 800, the other side.
		if(userObj == null)
		{
			userObj = Instantiate(userPrefab) as GameObject;
			userObj.name = "0_user";
		}
		//유저 오브젝트가 있으면 시작팝업이 움직임
		else
		{
			Vector3 pos = startPopup_obj.transform.localPosition;
			pos.x = 800;
			startPopup_obj.transform.localPosition = pos;
		}
		user = userObj.GetComponent<ss_user>();
		// A simulation clone made on an earlier pass is destroyed before the list is used again.
		if(user.target_simManager != null)
		{
			DestroyImmediate(user.target_simManager.gameObject);
		}
				
		yield return null;
		
		user.tournament_index = 0;
		Version_checker versionChecker = user.gameObject.GetComponent<Version_checker>();
		sim_Manager = user.sim_Manager;
			
		detailFuncs.initialize(startPopup_obj);
		
		detailFuncs.for_void_review(2016,3,4,20);
		
		// The back button is re-enabled only after this one-unit nudge over 0.25 s and a 0.3 s
		// wait, before the final slide to x 0.
		LeanTweenJ.Move_local_x(startPopup_obj, startPopup_obj.transform.localPosition.x+1f, 0.25f, LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(0.3f);

		btnBack.GetComponent<UIButtonMessage>().enabled = true;
		
		//유저 오브젝트에 시작팝업오브젝트가 붙어잇는데, 이게 왼쪽 멀리 가있으면 출발애니매이션이 출력됨.
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_resume();
		LeanTweenJ.Move_local_x(startPopup_obj, 0, 0.5f, LeanTweenType.easeOutSine);
		yield return null;
	}
	
	/// <summary>
	/// btnObj may be null, as when the main-scene popup asks for the ranking; null goes straight to
	/// the ranking scene.
	/// </summary>
	public IEnumerator onClick_games(GameObject btnObj)
	{
		if(btnObj != null)
		{
			btnObj.GetComponent<UIButtonMessage>().enabled = false;
		}
		
		//만일 현재 하이라이트되어있는 시뮬레이션이 랭킹판이면
		if(label_nowSim.text == "RANKING" || btnObj == null)
		{
			LeanTweenJ.Move_local_x(popup_for_main,900,0.4f,LeanTweenType.easeInSine);
			LeanTweenJ.Move_local_x(startPopup_obj,800,0.4f,LeanTweenType.easeInSine);
			GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_pause();
			yield return new WaitForSeconds(0.41f);//로드레벨. 그러나 로드레벨 하기 전에리소스 한번 비워주고. . .
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("4_ss_ranking");
			yield break;
		}
		
		
		GameObject temp = null;
		
		// Each non-null prefab whose title equals the label text is cloned under the user object
		// with "(Clone)" removed from its name; if several match, the last clone becomes
		// target_simManager.
		for( int i =0 ; i < user.sim_Manager.Length ; i++)
		{
			if(user.sim_Manager[i] == null){ continue; }
			if(label_nowSim.text == user.sim_Manager[i].GetComponent<Simulation_Manager>().simulation_title)
			{
				temp = Instantiate(user.sim_Manager[i]) as GameObject;
				temp.transform.parent = GameObject.Find("0_user").transform;
				temp.name = temp.name.Replace("(Clone)",string.Empty);
				user.target_simManager = temp.GetComponent<Simulation_Manager>();
			}
		}
		
		Version_checker versionChecker = user.gameObject.GetComponent<Version_checker>();
		bool is_go_nextScene = false;
		if(versionChecker.version_check(user.target_simManager))
		{
				is_go_nextScene = true;	
		}
		
		
		yield return null;
		
		if(is_go_nextScene==true)
		{
			// In betting mode with under 100 gold, the refill popup replaces the scene change and
			// the button is re-enabled.
			if(user.gold < 100 && user.is_betting_mode)
			{
				popup_for_main.GetComponent<Popup_forMainScene>().show_moneyRefill();
				btnObj.GetComponent<UIButtonMessage>().enabled = true;
				yield break;
			}
			LeanTweenJ.Move_local_x(startPopup_obj,800,0.4f,LeanTweenType.easeInSine);
			GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_pause();
			yield return new WaitForSeconds(0.41f);//로드레벨. 그러나 로드레벨 하기 전에리소스 한번 비워주고. . .
			
			if(user.is_betting_mode == true)//베팅모드면 먼저 베팅 씬으로
			{
				// Tournament-only simulations get the semifinal-and-winner bet view and all others
				// get the qualify-and-group view; the simulation scene name is kept so it can
				// follow the betting scene.
				if(user.target_simManager.mode != Simulation_Manager.MODE.TOURNAMENT_ONLY)
				{
					user.gameObject.GetComponent<ss_user_betManager>().bet_showingMode = ss_user_betManager.BET_SHOWING_MODE.QUALIFY_N_1ST_GROUP;
				}
				else
				{
					user.gameObject.GetComponent<ss_user_betManager>().bet_showingMode = ss_user_betManager.BET_SHOWING_MODE.SEMIFINAL_N_WINNER;
				}
				user.nextScene_afterBetting = versionChecker.next_sceneName;
				
				Resources.UnloadUnusedAssets();
				Application.LoadLevel("5_ss_bet");
				yield break;
			}		
			//아닐 경우 바로 시뮬레이션 씬으로
			else
			{
				Resources.UnloadUnusedAssets();
				Application.LoadLevel(versionChecker.next_sceneName);
			}
		}
		else
		{
			// When the version check fails, the download popup shows the checker's message and the
			// clone is destroyed at once.
			print ("show download popup");
			download_popupManager popupManager = download_popup.GetComponent<download_popupManager>();
			
			popupManager.label_msg.text = versionChecker.message_for_donwload;
			StartCoroutine(popupManager.IEnum_show());
			DestroyImmediate(user.target_simManager.gameObject);
		}
		
		btnObj.GetComponent<UIButtonMessage>().enabled = true;
	}
	
	private void onClick_exit()
	{
		print ("exit");
		Application.Quit();
	}
	
}

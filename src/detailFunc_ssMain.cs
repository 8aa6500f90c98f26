/*
 * Drives the simulation picker on the main scene. It fills the title and info labels from the
 * user's list of simulation prefabs, steps through that list with wrap-around, and flips the title
 * label while the text is swapped. The index lives in ss_user.sim_index, so it survives scene
 * loads and is what sceneManager_ssMain reads when a game is started. Outside betting mode the
 * last list entry is skipped. Null entries, which for_void_review can create, are passed over by
 * re-running the step.
 */
using UnityEngine;
using System.Collections;
using System;

public class detailFunc_ssMain : MonoBehaviour 
{
	private ss_user user;
	private sceneManager_ssMain sceneManager;

	public void initialize(GameObject startPopup)
	{
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		sceneManager = GetComponent<sceneManager_ssMain>();
		int sim_index = user.sim_index;
		GameObject sim_man = user.sim_Manager[sim_index];
		
		sceneManager.label_nowSim.text = sim_man.GetComponent<Simulation_Manager>().simulation_title;
		
		sceneManager.label_nowSim_info.text = sim_man.GetComponent<Simulation_Manager>().simulation_infos;
		
		GameObject cameraMusic = GameObject.Find("musicCamera");
		// The intro clip is set and played only when a different clip is loaded, so re-entering
		// the scene does not restart the track.
		if(cameraMusic != null)
		{
			//현재 뮤직박스음악 체크해서 바뀌었을때만...
			if(cameraMusic.GetComponent<AudioSource>().clip != user.clip_intro)
			{
				cameraMusic.GetComponent<AudioSource>().clip = user.clip_intro;
				cameraMusic.GetComponent<AudioSource>().Play();
			}
		}
	}
	
	//버튼 우측
	private IEnumerator IEnum_onClick_right(GameObject btnObj)
	{
		// The button stays disabled until the label animation ends, so repeated taps cannot stack
		// index changes.
		btnObj.GetComponent<UIButtonMessage>().enabled = false;
		user.sim_index = user.sim_index+1;
		// Example with five entries outside betting mode: index 3 becomes 4, which is the last
		// slot, so it moves to 5 and then wraps to 0.
		if(user.is_betting_mode == false && user.sim_index == user.sim_Manager.Length-1)
		{
			user.sim_index = user.sim_index+1;
		}
		if(user.sim_index >= user.sim_Manager.Length)
		{
			user.sim_index = 0;
		}
		
		// A null slot re-runs the whole step from the new index, and that nested run re-enables
		// the button.
		if(user.sim_Manager[user.sim_index] == null)
		{
			yield return StartCoroutine(IEnum_onClick_right(btnObj) );
			yield break;
		}
		
		//리스트 내용에 변화를 시킴
		yield return StartCoroutine(IEnum_set_changeANI());
		btnObj.GetComponent<UIButtonMessage>().enabled = true;
	}
	//버튼 좌측
	private IEnumerator IEnum_onClick_left(GameObject btnObj)
	{
		btnObj.GetComponent<UIButtonMessage>().enabled = false;
		
		user.sim_index = user.sim_index-1;
		// Example with five entries outside betting mode: index 0 becomes -1 and wraps to 4; since
		// 4 is the last slot, it then drops to 3.
		if(user.sim_index <0)
		{
			user.sim_index = user.sim_Manager.Length -1;
		}
		if(user.is_betting_mode == false && user.sim_index == user.sim_Manager.Length-1)
		{
			user.sim_index = user.sim_index-1;
		}
		
		if(user.sim_Manager[user.sim_index] == null)
		{
			yield return StartCoroutine(IEnum_onClick_left(btnObj) );
			yield break;
		}

		//리스트 내용에 변화를 시킴
		yield return StartCoroutine(IEnum_set_changeANI());
		btnObj.GetComponent<UIButtonMessage>().enabled = true;
	}
	
	private IEnumerator onClick_to_ranking(GameObject btn)
	{
		sceneManager_ssMain sceneManager = GetComponent<sceneManager_ssMain>();
		btn.GetComponent<UIButtonMessage>().enabled = false;
		// The popup slides out over 0.4 s, and the wait below is 0.41 s, so the level loads after
		// the tween has finished.
		LeanTweenJ.Move_local_x(sceneManager.startPopup_obj,800,0.4f,LeanTweenType.easeInSine);
		GameObject.Find("UI Root_back").GetComponent<bgManager>().bgAni_pause();
		yield return new WaitForSeconds(0.41f);//로드레벨. 그러나 로드레벨 하기 전에리소스 한번 비워주고. . .
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("4_ss_ranking");
	}
	
	//리스트 내용에 변화를 시킴
	private IEnumerator IEnum_set_changeANI()
	{
		GameObject now_sim = user.sim_Manager[user.sim_index];//이번에 표시할 시뮬레이션 오브젝트
		// The label turns almost fully over in 0.1 s, the title and info text are replaced at the
		// 0.11 s mark, and then it turns back.
		LeanTweenJ.Rotate_x(sceneManager.label_nowSim.gameObject,179.9f,0.1f,LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(0.11f);
		string target_sim_name = now_sim.GetComponent<Simulation_Manager>().simulation_title;
		sceneManager.label_nowSim.text = target_sim_name;
		sceneManager.label_nowSim_info.text = now_sim.GetComponent<Simulation_Manager>().simulation_infos;
		LeanTweenJ.Rotate_x(sceneManager.label_nowSim.gameObject,0f,0.1f,LeanTweenType.easeInSine);
		// Simulations the version checker reports as unavailable are drawn dimmer, at alpha 0.4
		// instead of 0.78.
		if( user.gameObject.GetComponent<Version_checker>().is_sim_available(target_sim_name) )
		{
			sceneManager.label_nowSim.GetComponent<UIWidget>().alpha = 0.78f;
		}
		else
		{
			sceneManager.label_nowSim.GetComponent<UIWidget>().alpha = 0.4f;
		}
		yield return new WaitForSeconds(0.1f);
		// Cancelling the tweens and zeroing the angles leaves the label flat even if a rotation
		// was still running.
		LeanTween.cancel(sceneManager.label_nowSim.gameObject);
		sceneManager.label_nowSim.transform.localEulerAngles = Vector3.zero;
		yield return null;
	}
	
	public void for_void_review(int year , int month, int day, int hour)
	{
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
	
		bool should_destroy = false;
		
		
		DateTime d = DateTime.Now;
		// Both times are packed into one decimal number that runs year, month, day, hour from the
		// left, so a plain comparison orders them to the hour; for example, month 3, day 4, hour
		// 20 contribute 3000000 + 40000 + 2000, and the year adds year*100000000.
		long target = (long)year*100000000 + month*1000000 +day*10000 + hour*100;
		long now = (long)d.Year*100000000 + d.Month*1000000 +d.Day*10000 + d.Hour*100;
		
		if(now >= target)
		{
			should_destroy = true;
		}
		
		// Before the target hour, the entries whose object names equal these two strings are set
		// to null in the shared list, which hides them from the picker and from onClick_games; at
		// or after that hour the list is left as it is.
		if(! should_destroy)
		{
			for(int i = 0 ; i < user.sim_Manager.Length ; i++)
			{
				if(user.sim_Manager[i] == null){ continue; }
				if(user.sim_Manager[i].name == "ChampsLeagu 1516")
				{
					user.sim_Manager[i] = null;
				}
				else if(user.sim_Manager[i].name == "EUROPA LEAGUE 15-16")
				{
					user.sim_Manager[i] = null;
				}	
			}
		}
	}
}

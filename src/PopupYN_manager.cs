/*
 * Confirmation popup for a chosen country that shows its name and flag; on OK it stores that
 * country on the user object and hands over to the ranking scene's join step.
 */
using UnityEngine;
using System.Collections;

public class PopupYN_manager : MonoBehaviour {

	public UILabel label_name;
	public UISprite sprite_flag;
	public GameObject dimd_obj;	// [IMPORTANT] 아래에 깔려있는 BoxCollider가 활성화되면 다른 조작이 불가능하기 때문에 반드시 참조하여 조절해줘야 함 

	/// <summary>
	/// The name label doubles as the stored nationality, so it must hold the value IEnum_show set.
	/// </summary>
	public void onClick_ok(){ // Random이 아닐 경우에만 실행
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		user.selected_nationality = label_name.text;
		StartCoroutine(IEnum_disappear());
		
		GameObject.Find("0_sceneManager").GetComponent<SceneManager_ranking>().ready_to_join();
	}
	
	void onClick_no(){
		StartCoroutine(IEnum_disappear());
	}
	
	public IEnumerator IEnum_show(string country_name){
		label_name.text = country_name;
		// The sprite name equals the country name, so the atlas needs a sprite with exactly that
		// name.
		sprite_flag.spriteName = country_name;
		
		dimd_obj.GetComponent<BoxCollider>().enabled =true;
		LeanTweenJ.Move_local_x(gameObject, 0, 0.7f, LeanTweenType.easeOutSine);		
		yield return new WaitForSeconds(0.7f);
	}
	
	IEnumerator IEnum_disappear(){
		dimd_obj.GetComponent<BoxCollider>().enabled =true;
		LeanTweenJ.Move_local_x(gameObject, 900, 0.7f, LeanTweenType.easeInSine);		
		yield return new WaitForSeconds(0.7f);
		dimd_obj.GetComponent<BoxCollider>().enabled =false;
	}
}

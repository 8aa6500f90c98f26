/*
 * Shows a message popup by sliding it in to local x 0 and back out to x 900, with the dimming
 * collider blocking input underneath.
 */
using UnityEngine;
using System.Collections;

public class PopupOK_manager : MonoBehaviour {
	
	public UILabel label_msg;
	public GameObject dimd_obj;	// [IMPORTANT] 아래에 깔려있는 BoxCollider가 활성화되면 다른 조작이 불가능하기 때문에 반드시 참조하여 조절해줘야 함 
	
	public IEnumerator IEnum_show_popup(float aniTime, string msg){
		label_msg.text = msg;
		
		dimd_obj.GetComponent<BoxCollider>().enabled = true;
		LeanTweenJ.Move_local_x(gameObject, 0, aniTime, LeanTweenType.easeOutSine);		
		yield return new WaitForSeconds(aniTime);
	}
	
	/// <summary>
	/// The collider stays on during the 0.7 s exit slide and is released only after it ends.
	/// </summary>
	IEnumerator IEnum_onClick_ok(GameObject btnObj){
		dimd_obj.GetComponent<BoxCollider>().enabled = true;
		LeanTweenJ.Move_local_x(gameObject, 900, 0.7f, LeanTweenType.easeInSine);		
		yield return new WaitForSeconds(0.7f);
		dimd_obj.GetComponent<BoxCollider>().enabled = false;
	}
}

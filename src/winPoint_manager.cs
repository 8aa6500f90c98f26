/*
 * Winner mark for one board, hidden at start and shown by set_point_on, which moves it to x -243
 * for a team A win.
 */
using UnityEngine;

public class winPoint_manager : MonoBehaviour {
	
	public GameObject pointObj;
	public GameObject pso_Obj;
	
	// Use this for initialization
	void Start () {
		pointObj.SetActive(false);
		pso_Obj.SetActive(false);
	}
	
	public void set_point_on(bool is_teamA_win, bool is_pso){
		pointObj.SetActive(true);
		if(is_pso)
			pso_Obj.SetActive(true);
		
		if(is_teamA_win){
			Vector3 pos = gameObject.transform.localPosition;
			pos.x = -243;
			gameObject.transform.localPosition = pos;
		}
	}
}

using UnityEngine;

public class flagTest_manager : MonoBehaviour {
	
	public nation_popup_manager np_manager;
	// Use this for initialization
	void Start () {
		// Builds the nation list once. makeList destroys its template, so it cannot run twice.
		np_manager.makeList();
	}
}//end

/*
 * Builds the nation list by cloning the template row for each nation not marked is_no_need. It
 * sets each clone's name and flag sprite from the English name, then destroys the template.
 */
using UnityEngine;

public class nation_popup_manager : MonoBehaviour {
	public JNationALL allNation;
	public GameObject prefab_obj;

	public void makeList(){
		int count = 0;
		for(int i=0; i<allNation.allNations.Length; i++){
			if(allNation.allNations[i].is_no_need == false){
				GameObject new_prefab_obj = Instantiate(prefab_obj) as GameObject;
				new_prefab_obj.transform.parent = prefab_obj.transform.parent;
				new_prefab_obj.transform.localScale = Vector3.one;

				Vector3 startPos = prefab_obj.transform.localPosition;
				new_prefab_obj.transform.localPosition = startPos;
				Vector3 pos = startPos;
				// count only grows for shown nations, so skipped ones leave no gap; the third
				// shown row sits 105 units below the template.
				pos.y -= 52.5f*count;
				new_prefab_obj.transform.localPosition = pos;

				item_manager i_manager = new_prefab_obj.GetComponent<item_manager>();
				i_manager.label_name.text = allNation.allNations[i].NationName.eng;
				i_manager.sprite_flag.spriteName = allNation.allNations[i].NationName.eng;

				count++;
			}
		}
		DestroyImmediate(prefab_obj);
	}
}

/*
 * Picks an ad unit id for a banner or an interstitial from strings set in the inspector. In
 * betting mode, the current ss_user mode selects a dedicated pair of ids. Otherwise, and for a
 * betting mode that has no pair, a random draw chooses between two other pairs.
 */
using UnityEngine;

public class ios_Admob_controler : MonoBehaviour 
{
	public string id_banner_torrotia;
	public string id_inis_torrotia;
	
	public string id_banner_eltator;
	public string id_inis_eltator;
	
	public int period;

	public string id_banner_total_game;
	public string id_inis_total_game;
	
	public string id_banner_euro_game;
	public string id_inis_euro_game;
	
	public string id_banner_copa_game;
	public string id_inis_copa_game;
	
	public string nothing = "-----------------------------";
	
	private string get_admob_id(bool is_banner)
	{
		ss_user user = GameObject.Find("0_user").GetComponent<ss_user>();
		if(user.is_betting_mode)
		{
			if(user.mode == ss_user.MODE.TOTAL_SIMULATION_MODE)
			{
				if(is_banner){ return id_banner_total_game; }
				else{ return id_inis_total_game; }
			}
			else if(user.mode == ss_user.MODE.EURO2016_SIMULATION_MODE)
			{
				if(is_banner){ return id_banner_euro_game; }
				else{ return id_inis_euro_game; }
			}
			else if(user.mode == ss_user.MODE.COPA2016_SIMULATION)
			{
				if(is_banner){ return id_banner_copa_game; }
				else{ return id_inis_copa_game; }
			}
		}
		// Random.Range with ints excludes the upper bound, so rand runs from 0 to 100, and values
		// 0 to 24 (25 of the 101) choose the second pair.
		int rand = Random.Range(0,101);
		//1/4 의 확율로 두번째 계정 광고
		if(rand < 25)
		{
			if(is_banner)
			{
				print ("****eltator banner");
				return id_banner_eltator; 
			}
			else
			{
				print ("****eltator inis");
				return id_inis_eltator; 
			}
		}
		else
		{
			if(is_banner)
			{
				print ("****torrotia banner");
				return id_banner_torrotia; 
			}
			else
			{
				print ("****torrotia inis");
				return id_inis_torrotia; 
			}
		}
	}
}

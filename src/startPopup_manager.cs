using UnityEngine;

public class startPopup_manager : MonoBehaviour 
{
	//시뮬레이션 목록 오브젝트
	public GameObject objs_simulations;
	
	//베팅 모드 요소 오브젝트
	public GameObject objs_betting;
	
	public void set_sim_mode()
	{
		objs_simulations.SetActiveRecursively (true);
		objs_betting.SetActiveRecursively (false);
	}
	
	//베팅 모드 요소 오브젝트 모드는 베팅 모드로 바꿔서 처리해야함.
	public void set_bet_mode()
	{
		objs_simulations.SetActiveRecursively (false);
		objs_betting.SetActiveRecursively (true);
	}
}

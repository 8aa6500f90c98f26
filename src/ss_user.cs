/*
 * Holds the player's state across scenes: the betting flag, the simulation list and index, the
 * names of scenes to load next, audio clips, gold and identity. Gold, id and nationality are
 * stored in PlayerPrefs, and refresh writes them and reads them back. The gold label is not set
 * directly. Instead, a coroutine moves a separate shown value toward gold every two frames and
 * tints the label while the two differ.
 */
using UnityEngine;
using System.Collections;

public class ss_user : MonoBehaviour 
{
	public bool is_betting_mode;
	
	public enum MODE
	{
		TOTAL_SIMULATION_MODE,
		EURO2016_SIMULATION_MODE,
		CHAMPS_SIMULATION_MODE,
		EUROPA_SIMULATION_MODE,
		COPA2016_SIMULATION
	}
	
	public ss_user.MODE mode;
	
	/// <summary>
	/// This list of simulation prefabs is shared; other scripts step through it by sim_index and
	/// may set entries to null.
	/// </summary>
	public GameObject[] sim_Manager;

	public versionObj targetVersion;

	//시뮬레이션 전역 설정
	[HideInInspector]
	public int tournament_index;//토나먼트 진행할 때 어디에 있는지 체크하기 위한 장치
	public int sim_index;
	
	[HideInInspector]
	public string nextScene_afterBetting;//베팅모드에서 시뮬모드로 이어질 때 시뮬모드의 씬 이름.
	[HideInInspector]
	public string nextScene_afterTournament;
	
	[HideInInspector]
	public bool continue_evenTough_lost;//베팅모든에서 유저가 졌지만 계속을 선택했을때. true일경우 리그 종료 팝업을 생략하기위한 장치
	[HideInInspector]
	public bool did_win_justBefore;
	
	//음악 파일 모음.
	public AudioClip clip_intro;
	public AudioClip clip_simul;
	public AudioClip clip_result;
	public AudioClip clip_goal;
	public AudioClip clip_victory;
	
	public Simulation_Manager target_simManager;
	public Team_manager winnerTeam;

	//유저가 시뮬레이션데이터에 국적을 입력하면 저장이 되고 국적이 항상 고정되어 보이게됨.
	public string selected_nationality;

	//유저의 개인 정보.
	public string nationality;
	public string id;
	
	public int gold;
	
	public UILabel labelGold;
	private int showing_gold;
	
	//최초 시작시 설정해야하는 것. 터치하지 말것.
	private void Awake()
	{
		tournament_index = 0;
		// DontDestroyOnLoad keeps this object alive through level loads, which is why
		// sceneManager_ssMain finds it by name on later visits.
		DontDestroyOnLoad(gameObject);
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	private void Start()
	{
		load_db();
		sim_index = get_sim_index();
		// The gold label is looked up only in the main scene, while the counter coroutine below
		// uses labelGold in every scene.
		if(Application.loadedLevelName == "1_ss_main")
		{
			labelGold = GameObject.Find("Label_myGold").GetComponent<UILabel>();
			labelGold.text = "$ " + get_myMoney_inFormat(gold);
			showing_gold = gold;
		}
		StartCoroutine(IEnum_monney_updating());
	}
	
	private IEnumerator IEnum_monney_updating()
	{
		while(true)
		{
			yield return null;
			yield return null;
			if(showing_gold != gold)
			{
				if(gold > showing_gold)
				{
					int gap = Mathf.Abs(gold - showing_gold);
					// The three checks are not exclusive, so the steps add up: every two frames a
					// gap of 2000 moves by 999 + 9 = 1008, a gap of 50 by 9, and a gap of 5 by 1.
					if(gap > 100000){ showing_gold = showing_gold+99999; }
					if(gap > 1000){ showing_gold = showing_gold+999; }
					if(gap > 10){ showing_gold = showing_gold+9; }
					else{ showing_gold ++; }
					labelGold.text = "$ " + get_myMoney_inFormat(showing_gold);
				}
				if(gold < showing_gold)
				{
					int gap = Mathf.Abs(gold - showing_gold);
					if(gap > 100000){ showing_gold = showing_gold-99999; }
					if(gap > 1000){ showing_gold = showing_gold-999; }
					if(gap > 10){ showing_gold = showing_gold-9; }
					else{ showing_gold --; }
					labelGold.text = "$ " + get_myMoney_inFormat(showing_gold);
				}
				if(labelGold.gameObject.GetComponent<TweenColor>().enabled == false)
				{
					labelGold.gameObject.GetComponent<TweenColor>().enabled = true;
				}
			}
			else
			{
				// Once the shown value catches up, the tween is stopped and the label is reset to
				// white at alpha 0.6.
				if(labelGold.gameObject.GetComponent<TweenColor>().enabled == true)
				{
					labelGold.gameObject.GetComponent<TweenColor>().enabled = false;
					labelGold.gameObject.GetComponent<UIWidget>().color = Color.white;
					labelGold.gameObject.GetComponent<UIWidget>().alpha = 0.6f;
				}
			}
			
			
		}
	}
	
	private void load_db()
	{
		nationality = PlayerPrefs.GetString("nationality",string.Empty);
		// The default for id is the field's current value, so an id that was never saved keeps
		// what the inspector gave.
		id = PlayerPrefs.GetString("id",id);
		// New players start with 500 gold.
		gold = PlayerPrefs.GetInt("gold",500);
	}
	
	private void save_db()
	{
		PlayerPrefs.SetString("nationality",nationality);
		PlayerPrefs.SetString("id",id);
		PlayerPrefs.SetInt("gold",gold);
	}

	public void refresh()
	{
		save_db();
		load_db();
	}
	
	/// <summary>
	/// Returns the position of targetVersion's first available simulation in sim_Manager: the later
	/// position if it appears twice, or -1 when it is absent.
	/// </summary>
	private int get_sim_index()
	{
		int rightIndex = -1;
		for(int i=0 ; i < sim_Manager.Length ; i++)
		{
			if(targetVersion.available_simulations[0] == sim_Manager[i])
			{
				rightIndex = i;
			}
		}
		return rightIndex;
	}
	
	/// <summary>
	/// Splits the value into groups of three digits; for example, 1234567 gives the groups 0, 1,
	/// 234 and 567 and prints "1,234,567", with inner groups zero-padded by get_Format.
	/// </summary>
	private string get_myMoney_inFormat(int myMoney)
	{
		string result = string.Empty;
		int lex1	= myMoney/1000000000;
		int lex2	= (myMoney/1000000)%1000;
		int lex3	= (myMoney/1000)%1000;
		int lex4	= myMoney % 1000;
		
		if(lex1 != 0)
		{
			result = lex1.ToString() + "," + get_Format(lex2) + "," + get_Format(lex3) + "," + get_Format(lex4);
		}
		else if(lex1 == 0 && lex2 != 0)
		{
			result = lex2.ToString() + "," + get_Format(lex3) + "," + get_Format(lex4);
		}
		else if(lex1 == 0 && lex2 == 0 && lex3 != 0)
		{
			result = lex3.ToString() + "," + get_Format(lex4);
		}
		else
		{
			result = lex4.ToString();
		}
		return result;
	}
	
	/// <summary>
	/// Pads to three digits; for example, 5 becomes "005" and 45 becomes "045".
	/// </summary>
	private string get_Format(int section_number)
	{
		string number = section_number.ToString();
		if(number.Length==1)
		{
			number = "00" + number;
		}
		if(number.Length==2)
		{
			number = "0" + number;
		}
		return number;
	}
	
	/// <summary>
	/// Adds the amount and stores it at once, and the label then catches up through the counter
	/// coroutine.
	/// </summary>
	public void plusGold(int moneyValue)
	{
		gold = gold + moneyValue;
		refresh();
	}
}

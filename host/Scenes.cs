// The scenes: the objects each scene holds that the scripts look up or keep in fields, and the
// buttons, each sending its message to its script. No layout and no art; popups wait off screen
// at x=900.
using System.Linq;
using UnityEngine;
using static Build;

public static class Scenes
{
	/// <summary>
	/// MakePrefabs sets these once, and MainMenu hands the same three objects to its manager at
	/// every load. MakePrefabs must therefore run before the first main-menu build.
	/// </summary>
	static GameObject userPrefab, backPrefab, moneyPrefab;

	public static void MakePrefabs(HostOptions o)
	{
		Engine.BuildPrefabs(() =>
		{
			userPrefab = Prefabs.User(o.mode, o.betting);
			backPrefab = Prefabs.Back();
			moneyPrefab = Prefabs.Money();
		});
	}

	public static void Build(string name)
	{
		// The engine calls this with the name given to LoadLevel. An unknown name only logs and
		// builds nothing.
		switch (name)
		{
			case "1_ss_main": MainMenu(); break;
			case "2_ss_group": Group(); break;
			case "3_ss_tournament": Tournament(); break;
			case "4_ss_ranking": Ranking(); break;
			case "5_ss_bet": Bet(); break;
			case "test_total": TestTotal(); break;
			case "test_simulation": TestSimulation(); break;
			case "test_flag": TestFlag(); break;
			default: Engine.Log("no scene " + name); break;
		}
	}

	static void MainMenu()
	{
		GameObject sm = Obj("0_SceneManager");
		sceneManager_ssMain main = sm.AddComponent<sceneManager_ssMain>();
		sm.AddComponent<detailFunc_ssMain>();
		main.userPrefab = userPrefab;
		main.bgPrefab = backPrefab;
		main.moneyPrefab = moneyPrefab;
		main.startPopup_obj = Obj("startPopup_obj");
		main.label_nowSim = Add<UILabel>("label_nowSim", main.startPopup_obj);
		main.label_nowSim_info = Add<UILabel>("label_nowSim_info", main.startPopup_obj);
		// The button's name is what the click command matches, so typing click right sends
		// IEnum_onClick_right to the scene manager.
		Button("right", main.startPopup_obj, sm, "IEnum_onClick_right");
		Button("left", main.startPopup_obj, sm, "IEnum_onClick_left");
		Button("go", main.startPopup_obj, sm, "onClick_games");
		Button("ranking", main.startPopup_obj, sm, "onClick_to_ranking");
		main.btnBack = Button("btnBack", null, sm, "onClick_exit");

		// Fill creates every unset object field of the popup, so bgObj and btn_quit exist before
		// the next lines use them.
		download_popupManager download = Fill(Add<download_popupManager>("download_popup", null));
		download.bgObj.AddComponent<BoxCollider>().enabled = false;
		// This popup waits on the left, at -850, unlike the others at 900. OffScreen still marks
		// it (off), since it compares the size of x with 800.
		download.transform.localPosition = new Vector3(-850, 0, 0);
		// With a null target, the message goes to the button's parent. Here that is the popup
		// itself, because Fill made btn_quit its child.
		Button(download.btn_quit, null, "IEnum_unshow");
		Button("btn_download", download.gameObject, download.gameObject, "onClick_donwload");
		download.url_download_sim_android = "market://details?id=all_in_one_simulation";
		download.url_download_bet_android = "market://details?id=all_in_one_betting";
		main.download_popup = download.gameObject;

		Popup_forMainScene popup = Popup<Popup_forMainScene>("popup_for_main", null);
		popup.gameObject.AddComponent<RankingNetWorker>();
		Button(popup.btnYes, null, "");
		Button(popup.btnNo, null, "IEnum_onClick_no");
		main.popup_for_main = popup.gameObject;
	}

	static void Group()
	{
		GameObject sm = Obj("0_SceneManager");
		sceneManager_ssGroup group = sm.AddComponent<sceneManager_ssGroup>();
		sm.AddComponent<detailFunc_ssGroup>();
		sm.AddComponent<AudioSource>();

		GameObject board = Obj("groups");
		group_obj_manager g = Add<group_obj_manager>("prefab_group_obj", board);
		g.gameObject.AddComponent<group_obj_detailFunc>();
		g.tableOBJs = Obj("tableOBJs", g);
		g.matchOBJs = Obj("matchOBJs", g);
		// Both boards start at x=800, the OffScreen threshold, so show marks them (off) until a
		// script moves them.
		g.tableOBJs.transform.localPosition = new Vector3(800, 0, 0);
		g.matchOBJs.transform.localPosition = new Vector3(800, 0, 0);
		// Two labels share one name, one per board, so click and show cannot tell them apart by
		// name alone.
		g.label_groupNames = new[] { Add<UILabel>("label_groupNames", g.tableOBJs), Add<UILabel>("label_groupNames", g.matchOBJs) };
		// Four table rows and two match cards, one per team of a group of four and one per match
		// of a round. Each is filled with its own child fields.
		g.group_itemObjs = Enumerable.Range(0, 4).Select(i => Fill(Add<group_itemObj_manager>("group_itemObjs", g.tableOBJs))).ToArray();
		g.group_matchObjs = Enumerable.Range(0, 2).Select(i => Fill(Add<group_matchObj_manager>("group_matchObjs", g.matchOBJs))).ToArray();
		g.label_time_match = Add<UILabel>("label_time_match", g.matchOBJs);
		group.prefab_group_obj = g.gameObject;

		group.btn_back = Button("btn_back", null, sm, "onClick_back");
		group.btn_play = Button("btn_play", null, sm, "onClick_play");
		group.ok_popupManager = Popup<PopupOK_manager>("ok_popupManager", null);
		// The null target sends IEnum_onClick_ok to the button's parent, the OK popup.
		Button("ok", group.ok_popupManager.gameObject, null, "IEnum_onClick_ok");
	}

	static void Tournament()
	{
		GameObject sm = Obj("0_SceneManager");
		sceneManager_tournament t = sm.AddComponent<sceneManager_tournament>();
		sm.AddComponent<detailFunc_tournament>();
		sm.AddComponent<AudioSource>();

		t.tourn_matchParent = Add<tourn_matchOBJ_parent>("tourn_matchParent", null);
		// Fill must run first, because the next lines reach label_vs1 and label_vs2 through fields
		// it sets.
		tourn_matchOBJ_manager board = Fill(Add<tourn_matchOBJ_manager>("prefab_tourn_matchObj", t.tourn_matchParent.gameObject));
		board.transform.localPosition = new Vector3(800, 0, 0);
		board.label_vs1.gameObject.AddComponent<TweenColor>().enabled = false;
		board.label_vs2.gameObject.SetActive(false);
		t.prefab_tourn_matchObj = board.gameObject;

		t.btnBAck = Button("btnBAck", null, sm, "IEnum_onClick_back");
		t.btnNext = Button("btnNext", null, sm, "IEnum_onClick_next");
		t.resultObj_manager = Fill(Add<ResultObj_manager>("resultObj_manager", null));
		// Fill made prefab_historyObj a plain object under the manager. It is moved under the
		// result popup, and its historyObj_manager and that component's fields are added by hand.
		t.resultObj_manager.prefab_historyObj.transform.parent = t.resultObj_manager.resultPopup.transform;
		Fill(t.resultObj_manager.prefab_historyObj.AddComponent<historyObj_manager>());

		Popup_betResult_manager result = Popup<Popup_betResult_manager>("popup_betResult", null);
		Button(result.btnOk, null, "onClick_quit");
		Button(result.btnQuit, null, "onClick_quit");
		Button(result.btnContinue, null, "onClick_continue");
		t.popup_betResult = result.gameObject;
	}

	static void Ranking()
	{
		// In this scene the manager object is named 0_sceneManager, with a lowercase s, unlike the
		// other scenes.
		GameObject sm = Obj("0_sceneManager");
		SceneManager_ranking r = sm.AddComponent<SceneManager_ranking>();
		sm.AddComponent<detailFunc_ranking>();

		r.flag_selector = NationList(sm);
		// The skip button sits inside the nation list and sends the same message as a nation row.
		Button("ButtonSKIP", r.flag_selector, sm, "onClick_nationality");

		r.popup_loading = Obj("popup_loading");
		// The loading popup starts inactive, so show lists nothing of it until a script turns it
		// on.
		r.popup_loading.SetActive(false);
		PopupOK_manager ok = Popup<PopupOK_manager>("popup_ok", null);
		Button(ok.gameObject, null, "IEnum_onClick_ok");
		r.popup_ok = ok.gameObject;

		Ranking_popupManager viewer = Add<Ranking_popupManager>("ranking_viewr", null);
		viewer.gameObject.AddComponent<RankingNetWorker>();
		viewer.transform.localPosition = new Vector3(900, 0, 0);
		// The viewer and the join popup share the scene's one loading object and one OK popup.
		viewer.loading_obj = r.popup_loading;
		viewer.popup_ok = r.popup_ok;
		viewer.preafb_obj = Fill(Add<item_manager>("preafb_obj", viewer.gameObject)).gameObject;
		// label_money exists only because Fill made it. Its TweenColor starts disabled.
		viewer.preafb_obj.GetComponent<item_manager>().label_money.gameObject.AddComponent<TweenColor>().enabled = false;
		r.ranking_viewr = viewer.gameObject;

		PopupYN_manager yn = Popup<PopupYN_manager>("popup_yn", null);
		Button("yes", yn.gameObject, null, "onClick_ok");
		Button("no", yn.gameObject, null, "onClick_no");
		r.popup_yn = yn.gameObject;

		Popup_join_manager join = Add<Popup_join_manager>("popup_join", null);
		join.popup_ok = r.popup_ok;
		join.loading_obj = r.popup_loading;
		join.input_id = Add<UIInput>("input_id", join.gameObject);
		join.transform.localPosition = new Vector3(900, 0, 0);
		Button("ok", join.gameObject, null, "onClick_ok");
		r.popup_join = join.gameObject;

		// btnSkip is a bare object with no UIButtonMessage, so click btnSkip only logs that it is
		// no button.
		r.btnSkip = Obj("btnSkip");
		Button("back", null, sm, "onClick_back");
	}

	/// <summary>The nationality list: its rows hold a Label with the nation and a button.</summary>
	static GameObject NationList(GameObject sceneManager)
	{
		nation_popup_manager list = Add<nation_popup_manager>("flag_selector", null);
		// Nations does not cache, so nations.json is read again at every build of this list.
		list.allNation = list.gameObject.AddComponent<JNationALL>();
		list.allNation.allNations = Prefabs.Nations();
		item_manager row = Add<item_manager>("prefab_obj", list.gameObject);
		// label_name is set before Fill, so Fill leaves it alone and the row's label keeps the
		// name Label.
		row.label_name = Add<UILabel>("Label", row.gameObject);
		Fill(row);
		// Rows send onClick_nationality to the manager passed in, which lets the ranking scene and
		// the flag test share this list.
		Button("nation", row.gameObject, sceneManager, "onClick_nationality");
		list.prefab_obj = row.gameObject;
		return list.gameObject;
	}

	static void Bet()
	{
		GameObject sm = Obj("0_SceneManager");
		SceneManager_bet bet = sm.AddComponent<SceneManager_bet>();

		popup_teamChoose_manager choose = Add<popup_teamChoose_manager>("teamChoose_popupManager", null);
		choose.transform.localPosition = new Vector3(900, 0, 0);
		// Each choice label is a child of its button. Both are made before Fill, so Fill leaves
		// label_btn1 and label_btn2 as they are.
		choose.label_btn1 = Add<UILabel>("label_btn1", Button("btn1", choose.gameObject, null, ""));
		choose.label_btn2 = Add<UILabel>("label_btn2", Button("btn2", choose.gameObject, null, ""));
		Fill(choose);
		// btnLeft and btnRight come from Fill, so they exist only after the call above. Their null
		// target sends to their parent, the choose popup.
		Button(choose.btnLeft, null, "onClick_left");
		Button(choose.btnRight, null, "onClick_right");
		bet.teamChoose_popupManager = choose;

		bet.bet_popupManager = Fill(Add<Popup_bet_manager>("bet_popupManager", null));
		bet.bet_popupManager.transform.localPosition = new Vector3(900, 0, 0);
		Button("go", bet.bet_popupManager.gameObject, sm, "onClick_go");
		Button("x", bet.bet_popupManager.gameObject, sm, "IEnum_x_betPopup");

		bet.popup_okManager = Popup<PopupOK_manager>("popup_okManager", null);
		Button("ok", bet.popup_okManager.gameObject, null, "IEnum_onClick_ok");

		bet.popup_continue = Popup<Popup_betContinue_manager>("popup_continue", null);
		// These three buttons send to the scene manager, not the popup, and quit and ok both go
		// back.
		Button(bet.popup_continue.btn_quit, sm, "IEnum_go_back");
		Button(bet.popup_continue.btn_ok, sm, "IEnum_go_back");
		Button(bet.popup_continue.btn_continue, sm, "IEnum_continue_tournament");
		Button("back", null, sm, "IEnum_go_back");
	}

	// ---- the developers' test scenes, on the simulation named by the host's option

	static Simulation_Manager SimulationManager()
	{
		// First throws when no title equals the --simulation option, so that option must match a
		// title in simulations.json exactly.
		SimulationData d = Prefabs.Simulations().First(s => s.title == Host.options.simulation);
		// Named SimulationManager so that Show finds it with GameObject.Find when printing the win
		// counts.
		return Prefabs.Simulation(d, "SimulationManager").GetComponent<Simulation_Manager>();
	}

	/// <summary>The scene holds its tester at every load, as the scene file would.</summary>
	static void TestTotal()
	{
		Simulation_Manager sim = SimulationManager();
		total_testManager tester = Add<total_testManager>("total_testManager", null);
		// Four slots per group, in the order Show reads them: every group's teams in turn.
		tester.winCount = new int[sim.all_group.Length * 4];
	}

	static GameObject testUserPrefab;

	static void TestSimulation()
	{
		// The test user prefab is built on the first load of this scene only and reused on later
		// loads.
		if (testUserPrefab == null) Engine.BuildPrefabs(() => testUserPrefab = Obj("test_user").AddComponent<test_user>().gameObject);
		GameObject sm = Obj("0_SceneManager");
		SceneManager_test test = sm.AddComponent<SceneManager_test>();
		test.simulation_manager = SimulationManager();
		test.prefab_testUser = testUserPrefab;
		// The count comes from --tests, which is 10 unless given.
		test.tournament_test_count = Host.options.tests;
		Button("go", null, sm, "onClick_go");
	}

	static void TestFlag()
	{
		GameObject sm = Obj("0_SceneManager");
		flagTest_manager flags = sm.AddComponent<flagTest_manager>();
		// The flag test reuses the ranking scene's nation list, with its rows sending to this
		// scene's manager.
		flags.np_manager = NationList(sm).GetComponent<nation_popup_manager>();
	}
}

// What Unity prefabs would hold, built from data/: the simulations, the nations, the user and the
// persistent UI roots.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using static Build;

/// <summary>
/// Mirrors one team entry in simulations.json. System.Text.Json fills these public fields only
/// because the serializer options set IncludeFields. Team then copies each field onto a
/// Team_manager.
/// </summary>
public class TeamData
{
	public string name, code;
	public int teamPW;
	public float winner_odd, semiFinal_odd, firstGorup_odd, qualify_odd;
}

public class GroupData
{
	public string name;
	public TeamData[] teams;
}

/// <summary>
/// One simulation as read from data/. mode and betMode hold enum member names that Simulation
/// parses. groups must be present, since Simulation selects over it directly. teams may be null,
/// and then no qualified teams are set.
/// </summary>
public class SimulationData
{
	public string title, infos, mode, betMode;
	public int round_number;
	public string[] round_schedule;
	public bool is_twoMatch_inTournament, is_random_tournament;
	public GroupData[] groups;
	public TeamData[] teams;
}

public static class Prefabs
{
	/// <summary>
	/// Resolved against the program's base directory rather than the working directory, so the host
	/// finds data/ wherever it is started from.
	/// </summary>
	public static string dataFolder = Path.Combine(AppContext.BaseDirectory, "data");
	/// <summary>
	/// Property names must match the field names' case exactly, since no case-insensitive option is
	/// set.
	/// </summary>
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

	static SimulationData[] simulations;

	/// <summary>Read once: the test scenes build a simulation at every reload.</summary>
	public static SimulationData[] Simulations()
	{
		// Only the first call reads and parses the file. Every later call returns the same array
		// and the same SimulationData objects, so a change made to one of them is seen by every
		// later build.
		if (simulations == null) simulations = JsonSerializer.Deserialize<SimulationData[]>(File.ReadAllText(Path.Combine(dataFolder, "simulations.json")), json);
		return simulations;
	}

	/// <summary>A simulation object: its groups as children with their teams, or the teams alone for a cup.</summary>
	public static GameObject Simulation(SimulationData d, string name = null)
	{
		GameObject sim = Obj(name ?? d.title);
		Simulation_Manager sm = sim.AddComponent<Simulation_Manager>();
		sm.simulation_title = d.title;
		sm.simulation_infos = d.infos;
		// Enum.Parse is case-sensitive here and throws on an unknown name, so the JSON strings
		// must match a MODE or BET_MODE member exactly.
		sm.mode = (Simulation_Manager.MODE)Enum.Parse(typeof(Simulation_Manager.MODE), d.mode);
		sm.betMode = (Simulation_Manager.BET_MODE)Enum.Parse(typeof(Simulation_Manager.BET_MODE), d.betMode);
		sm.round_number = d.round_number;
		sm.round_schedule = d.round_schedule;
		sm.is_twoMatch_inTournament = d.is_twoMatch_inTournament;
		sm.is_random_tournament = d.is_random_tournament;
		sim.AddComponent<Tournament_Manager>();
		// The extra qualification components depend on an exact title match, so any other spelling
		// adds neither.
		if (d.title == "EURO 2016") sim.AddComponent<Qualifeid_manager_forEURO2016>();
		if (d.title == "Copa América 2016") sim.AddComponent<Qualified_manager_COPA2016>();
		// Each group becomes a child named after it, with its teams as its own children in file
		// order. That order is the position index the round schedule refers to.
		sm.all_group = d.groups.Select(g =>
		{
			Group_Manager gm = Add<Group_Manager>(g.name, sim);
			gm.groupName = g.name;
			gm.teams = g.teams.Select(t => Team(t, gm.gameObject)).ToArray();
			return gm;
		}).ToArray();
		// For a cup, the teams sit directly under the simulation object, not under a group.
		if (d.teams != null) sm.qualified_team = d.teams.Select(t => Team(t, sim)).ToArray();
		return sim;
	}

	static Team_manager Team(TeamData t, GameObject parent)
	{
		Team_manager tm = Add<Team_manager>(t.name, parent);
		tm.team_name = t.name;
		tm.team_code = t.code;
		tm.teamPW = t.teamPW;
		tm.winner_odd = t.winner_odd;
		tm.semiFinal_odd = t.semiFinal_odd;
		tm.firstGorup_odd = t.firstGorup_odd;
		tm.qualify_odd = t.qualify_odd;
		return tm;
	}

	public static JNation[] Nations()
	{
		// The file is read as loose dictionaries and is not cached, so it is reread on every call.
		// Each entry needs an eng string and an is_no_need boolean: a missing key throws on
		// lookup, and GetString or GetBoolean throws on another JSON kind.
		List<Dictionary<string, JsonElement>> list = JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(File.ReadAllText(Path.Combine(dataFolder, "nations.json")));
		return list.Select(n => new JNation { NationName = new NationName { eng = n["eng"].GetString() }, is_no_need = n["is_no_need"].GetBoolean() }).ToArray();
	}

	/// <summary>
	/// The 0_user prefab: every simulation, then the betting-only RANKING entry; the app version holds
	/// every simulation in TOTAL_SIMULATION_MODE, else the mode's own.
	/// </summary>
	public static GameObject User(ss_user.MODE mode, bool betting)
	{
		// Every simulation object is built anew on each call.
		List<GameObject> sims = Simulations().Select(d => Simulation(d)).ToList();
		GameObject ranking = Obj("RANKING");
		Simulation_Manager rankingEntry = ranking.AddComponent<Simulation_Manager>();
		rankingEntry.simulation_title = "RANKING";
		rankingEntry.simulation_infos = "Global ranking of the richest players";
		// Indexed by the numeric value of mode, so this array's order must follow the enum's. A
		// mode value of 5 or more throws when ToArray runs the Where.
		string[] own = { null, "EURO 2016", "ChampsLeagu 1516", "EUROPA LEAGUE 15-16", "Copa América 2016" };
		versionObj version = Add<versionObj>("targetVersion", null);
		// The version's list never includes the RANKING entry, which is added to the user's list
		// alone.
		version.available_simulations = sims.Where(s => mode == ss_user.MODE.TOTAL_SIMULATION_MODE || s.name == own[(int)mode]).ToArray();

		GameObject user = Obj("0_user");
		ss_user su = user.AddComponent<ss_user>();
		su.is_betting_mode = betting;
		su.mode = mode;
		su.sim_Manager = sims.Concat(new[] { ranking }).ToArray();
		su.targetVersion = version;
		foreach (string clip in new[] { "clip_intro", "clip_simul", "clip_result", "clip_goal", "clip_victory" })
			typeof(ss_user).GetField(clip).SetValue(su, new AudioClip { name = clip });
		user.AddComponent<ss_user_betManager>();
		user.AddComponent<Version_checker>();
		user.AddComponent<UnityAds_manager>();
		user.AddComponent<Android_Admob_controler>();
		return user;
	}

	public static GameObject Back()
	{
		// The background root holds only what its script uses: one child, bgObj, carrying a
		// TweenColor.
		bgManager bg = Add<bgManager>("UI Root_back", null);
		bg.bgObj = Obj("bgObj", bg);
		bg.bgObj.AddComponent<TweenColor>();
		return bg.gameObject;
	}

	public static GameObject Money()
	{
		GameObject root = Obj("UI Root_money");
		Add<UILabel>("Label_myGold", root).gameObject.AddComponent<TweenColor>();
		return root;
	}
}

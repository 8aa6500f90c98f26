// The start: does Unity's part for the scripts. It builds the persistent objects and the first
// scene, then reads typed commands: click NAME [N], type NAME TEXT, wait SECONDS, show, quit.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Main uses these defaults for any option not given on the command line. Start reads mode,
/// betting, prefs, server and scene; the test scenes read simulation and tests through
/// Host.options.
/// </summary>
public class HostOptions
{
	public ss_user.MODE mode = ss_user.MODE.TOTAL_SIMULATION_MODE;
	public bool betting;
	public string prefs = "player.prefs";
	public string server = "http://127.0.0.1:8080";
	public string scene = "1_ss_main";
	public string simulation = "EURO 2016";
	public int tests = 10;
}

public static class Host
{
	/// <summary>
	/// Set by Start before any scene is built, so the scene builders can read it.
	/// </summary>
	public static HostOptions options;

	public static void Start(HostOptions o)
	{
		options = o;
		// The prefs path is set and reloaded before the first scene loads, so scripts read that
		// file's saved values from the start.
		PlayerPrefs.path = o.prefs;
		PlayerPrefs.Reload();
		STATICS.url_join = Regex.Replace(STATICS.url_join, "^http://[^/]+", o.server);
		STATICS.url_updateRecord = Regex.Replace(STATICS.url_updateRecord, "^http://[^/]+", o.server);
		STATICS.url_downloadRanking = Regex.Replace(STATICS.url_downloadRanking, "^http://[^/]+", o.server);
		// The scene builder and the prefabs must both exist before LoadLevel, because the main
		// menu's manager is handed the prefab objects.
		Engine.sceneBuilder = Scenes.Build;
		Scenes.MakePrefabs(o);
		GameObject music = new GameObject("musicCamera");
		music.AddComponent<AudioSource>();
		music.AddComponent<dontDestroyMe>();
		Engine.LoadLevel(o.scene);
	}

	/// <summary>Carries out one typed command; false once the program should end.</summary>
	public static bool Command(string line)
	{
		// Empty entries are removed, so repeated spaces create no empty words, and a blank line
		// does nothing.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "click":
				int n = 1;
				// N picks the Nth active object with that name in scene order, counting from 1.
				// For example, click ok 2 skips the first active ok. An N of 0 or less acts like
				// 1, because Skip with a non-positive count skips nothing.
				if (w.Length > 2) n = int.Parse(w[2]);
				GameObject button = Engine.sceneObjects.Where(g => g.name == w[1] && g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
				if (button == null) Engine.Log("no active " + w[1]);
				else if (button.GetComponent<UIButtonMessage>() == null) Engine.Log(w[1] + " is no button");
				else button.GetComponent<UIButtonMessage>().OnClick();
				break;
			case "type":
				// Only the first matching input is used. Its text is the rest of the line joined
				// by single spaces, since the split dropped the original spacing.
				GameObject input = Engine.sceneObjects.FirstOrDefault(g => g.name == w[1] && g.activeInHierarchy && g.GetComponent<UIInput>() != null);
				if (input == null) Engine.Log("no input " + w[1]);
				else input.GetComponent<UIInput>().value = string.Join(" ", w.Skip(2));
				break;
			case "wait":
				// Invariant culture makes a dot the decimal separator whatever the machine's
				// locale.
				Engine.Run(double.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "show":
				Show();
				break;
			case "quit":
				return false;
			default:
				Engine.Log("commands: click NAME [N], type NAME TEXT, wait SECONDS, show, quit");
				break;
		}
		// A script may have asked to quit while the command ran, and that ends the loop too.
		return !Engine.quit;
	}

	/// <summary>
	/// The scene's name and every active label's text, one line an object with its labels and marks;
	/// "(off)" where it waits off screen (x beyond 800).
	/// </summary>
	static void Show()
	{
		Engine.Log("scene " + Application.loadedLevelName);
		foreach (GameObject g in Engine.sceneObjects.Where(g => g.activeInHierarchy))
		{
			UILabel own = g.GetComponent<UILabel>();
			// A label on a root object is printed alone; labels on children are printed under
			// their parent.
			if (own != null && own.text != "" && g.transform.parent == null) Engine.Log("  " + g.name + ": " + own.text);
			GameObject[] children = Children(g).Where(c => c.activeInHierarchy).ToArray();
			string[] texts = children.Select(c => c.GetComponent<UILabel>()).Where(l => l != null).Select(l => l.text).ToArray();
			// texts is passed so Part can skip a flag whose sprite name already appears as a
			// sibling label's text.
			string[] parts = children.Select(c => Part(c, texts)).Where(p => p != "").ToArray();
			if (parts.Length > 0) Engine.Log("  " + (OffScreen(g) ? "(off) " : "") + g.name + ": " + string.Join(" | ", parts).Replace("\r\n", " / "));
			total_testManager tester = g.GetComponent<total_testManager>();
			if (tester != null)
				Engine.Log("  winCount: " + string.Join(", ", GameObject.Find("SimulationManager").GetComponent<Simulation_Manager>().all_group.SelectMany(group => group.teams).Select((t, i) => t.team_name + " " + tester.winCount[i])));
		}
	}

	static GameObject[] Children(GameObject g)
	{
		// Returns direct children only, found by scanning the whole scene list.
		return Engine.sceneObjects.Where(c => c.transform.parent == g.transform).ToArray();
	}

	/// <summary>A label's text, a flag's name where no label beside it names it, a mark that is on.</summary>
	static string Part(GameObject c, string[] texts)
	{
		UILabel label = c.GetComponent<UILabel>();
		if (label != null) return label.text;
		UISprite flag = c.GetComponent<UISprite>();
		if (flag != null && flag.spriteName != "" && !texts.Contains(flag.spriteName)) return "[" + flag.spriteName + "]";
		if (c.name == "sprite_qualifed") return "+qualified";
		winPoint_manager win = c.GetComponent<winPoint_manager>();
		if (win != null && win.pointObj.activeSelf)
			return "+winner " + (c.transform.localPosition.x == -243 ? "A" : "B") + (win.pso_Obj.activeSelf ? " +PSO" : "");
		return "";
	}

	static bool OffScreen(GameObject g)
	{
		float x = 0;
		// Sums local x up the parent chain, which gives the world x while no parent is scaled or
		// rotated. For example, a board at 800 inside a popup at 900 gives 1700.
		for (Transform t = g.transform; t != null; t = t.parent) x += t.localPosition.x;
		return Math.Abs(x) >= 800;
	}

	public static void Main(string[] args)
	{
		HostOptions o = new HostOptions();
		// The loop continues while an argument still has one after it. --betting takes no value,
		// so it is also read when it comes last. Any other trailing flag is ignored, and an
		// unknown argument prints the usage and returns without starting.
		for (int i = 0; i + 1 < args.Length || (i < args.Length && args[i] == "--betting"); i++)
		{
			switch (args[i])
			{
				case "--mode": o.mode = (ss_user.MODE)Enum.Parse(typeof(ss_user.MODE), args[++i]); break;
				case "--betting": o.betting = true; break;
				case "--prefs": o.prefs = args[++i]; break;
				case "--server": o.server = args[++i]; break;
				case "--scene": o.scene = args[++i]; break;
				case "--simulation": o.simulation = args[++i]; break;
				case "--tests": o.tests = int.Parse(args[++i]); break;
				default: Console.WriteLine("options: --mode MODE --betting --prefs FILE --server URL --scene NAME --simulation TITLE --tests N"); return;
			}
		}
		Start(o);
		string line;
		// Reads commands until end of input, a quit command, or a quit raised by the scripts.
		while ((line = Console.ReadLine()) != null && Command(line)) { }
		if (Engine.quit) Engine.Log("quit");
	}
}

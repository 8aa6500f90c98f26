/*
 * Runs three developer test scenes through a Play host and checks their printed output and scene
 * objects against the simulation and nation prefab data. Teams lists a simulation's team names,
 * group teams first, then any loose teams. Lines splits output into non-empty lines. Each test
 * opens a Play in a using block, advances it with Do, then inspects Engine.sceneObjects and the
 * captured output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The developers' test scenes, started by the host's first-scene option.</summary>
public class TestSceneTests
{
	static string[] Teams(string title)
	{
		SimulationData d = Prefabs.Simulations().First(s => s.title == title);
		return d.groups.SelectMany(g => g.teams).Concat(d.teams ?? new TeamData[0]).Select(t => t.name).ToArray();
	}

	static string[] Lines(string text)
	{
		return text.Replace("\r", "").Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void TotalTestTalliesEveryPass()
	{
		using (Play p = new Play(new HostOptions { scene = "test_total", simulation = "EURO 2016" }))
		{
			p.Do("wait 1");
			Assert.Single(Engine.sceneObjects, g => g.GetComponent<total_testManager>() != null);
			string[] printed = Lines(p.output.ToString());
			// Substring(12) drops the 12-character "  winCount: " prefix.
			string counts = Lines(p.Show()).Single(l => l.StartsWith("  winCount: ")).Substring(12);
			// Splitting each entry at its last space keeps names that contain spaces, so "Northern
			// Ireland 3" becomes ("Northern Ireland", 3).
			var tally = counts.Split(", ").Select(c => (name: c.Substring(0, c.LastIndexOf(' ')), n: int.Parse(c.Substring(c.LastIndexOf(' ') + 1)))).ToArray();

			// Output alternates a winner line and a pass index, two lines per pass, with the index
			// lines at odd positions reading 0, 1, 2 and so on.
			int passes = printed.Length / 2;
			Assert.True(passes > 1);
			Assert.Equal(Enumerable.Range(0, passes).Select(i => i.ToString()), printed.Where((l, i) => i % 2 == 1));
			string[] winners = printed.Where((l, i) => i % 2 == 0).ToArray();
			Assert.Equal(Teams("EURO 2016"), tally.Select(t => t.name));
			Assert.Equal(passes, tally.Sum(t => t.n));
			Assert.All(winners, w => Assert.Contains(w, tally.Select(t => t.name)));
			// Each team's tally must equal how many times it was printed as a winner.
			Assert.All(tally, t => Assert.Equal(winners.Count(w => w == t.name), t.n));
		}
	}

	[Theory]
	[InlineData("EURO 2016", 24)]
	[InlineData("ChampsLeagu 1516", 16)]
	public void SimulationTestVotesEachRun(string title, int teams)
	{
		const int tests = 7;
		using (Play p = new Play(new HostOptions { scene = "test_simulation", simulation = title, tests = tests }))
		{
			p.Do("wait 0.1");
			test_user user = Engine.sceneObjects.Single(g => g.name == "0_user").GetComponent<test_user>();
			Assert.Equal(teams, user.win_count.Length);
			Assert.Equal(tests, user.tournament_test_count);

			p.Do("click go", "wait 2");
			Assert.Same(user.gameObject, Engine.sceneObjects.Single(g => g.name == "0_user"));
			Assert.Equal(tests, user.tournament_test_index);
			Assert.Equal(tests, user.win_count.Sum());
			// With 7 tests, a count of 2 gives 2 * 100 / 7 = 28.57, printed as "28.6%".
			string[] expected = Teams(title).Select((name, i) => name + ": " + user.win_count[i] + " (" + (user.win_count[i] * 100f / tests).ToString("0.0") + "%)").ToArray();
			string[] printed = Lines(p.output.ToString());
			// The result block must be the last teams lines, which the following check enforces.
			int from = System.Array.IndexOf(printed, expected[0]);
			Assert.Equal(expected, printed.Skip(from).Take(teams));
			Assert.Equal(from + teams, printed.Length);
		}
	}

	[Fact]
	public void FlagTestListsTheNations()
	{
		using (Play p = new Play(new HostOptions { scene = "test_flag" }))
		{
			p.Do("wait 0.1");
			GameObject[] rows = Engine.sceneObjects.Where(g => g.name == "prefab_obj(Clone)").OrderByDescending(g => g.transform.localPosition.y).ToArray();
			// Rows are sorted top to bottom, and distinct heights mean no two rows share a
			// position, so their order can be compared with the nation list.
			Assert.Equal(rows.Length, rows.Select(r => r.transform.localPosition.y).Distinct().Count());
			string[] names = rows.Select(r => Engine.sceneObjects.Single(c => c.transform.parent == r.transform && c.name == "Label").GetComponent<UILabel>().text).ToArray();
			Assert.Equal(Prefabs.Nations().Where(n => !n.is_no_need).Select(n => n.NationName.eng), names);
			// Only clones of the row template may be in the scene, not the template itself.
			Assert.DoesNotContain(Engine.sceneObjects, g => g.name == "prefab_obj");
		}
	}
}

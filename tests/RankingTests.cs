/*
 * Runs RankingServer.Program in this process on free loopback ports, then starts the betting host
 * against it to test the ranking screens. One server is shared by most tests; a second one, filled
 * on first use, serves the place tests; and a free port that nothing listens on produces the
 * network error. Join and Gold talk to the server's PHP paths directly to set up players and read
 * back their gold. Prefs writes a PlayerPrefs file for a player who has joined before, and Visit
 * opens the ranking scene from the main menu. The last test checks the money formatter on its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The ranking scene and the main menu's ranking popup, on the ranking server stand-in.</summary>
public class RankingTests
{
	/// <summary>
	/// A single client is reused for all setup posts.
	/// </summary>
	static readonly HttpClient client = new HttpClient();
	/// <summary>
	/// Started when the class is first used; field order makes it start before the other servers.
	/// </summary>
	static readonly string server = StartServer();
	/// <summary>
	/// The port is freed as soon as it is found, so posts to it fail to connect.
	/// </summary>
	static readonly string noServer = "http://127.0.0.1:" + FreePort();
	/// <summary>A server of its own: 115 players above "go!go!", rich{i} with 100000 - 2i gold.</summary>
	static readonly Lazy<string> placeServer = new Lazy<string>(() =>
	{
		// Built only when a place test first asks for it, so its many rich players never change
		// ranks on the shared server.
		string url = StartServer();
		// For example, rich1 holds 99998 gold and rich115 holds 99770.
		for (int i = 1; i <= 115; i++) Join(url, "rich" + i, "Peru", 100000 - 2 * i);
		// Joins with 0 gold; the prefs file given on each visit supplies its real gold.
		Join(url, "go!go!", "Peru", 0);
		return url;
	});

	static int FreePort()
	{
		// Port 0 lets the system pick a free port, which Stop then releases.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>
	/// Starts a server on a free port and returns its address once it answers.
	/// </summary>
	static string StartServer()
	{
		int port = FreePort();
		// Main keeps serving, so it runs on a background thread that does not hold the test
		// process open.
		new Thread(() => RankingServer.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
		string url = "http://127.0.0.1:" + port;
		for (int i = 0; ; i++)
		{
			// The first answered post ends the wait; until then connection errors are retried
			// every 50 ms.
			try { Post(url, "get_rich_ranking.php", "nick_name", ""); return url; }
			catch (HttpRequestException) when (i < 100) { Thread.Sleep(50); }
		}
	}

	static string Post(string url, string page, params string[] fields)
	{
		var form = new List<KeyValuePair<string, string>>();
		// The fields come as name, value pairs: even indexes are names and odd indexes are values.
		for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
		// Blocks until the reply body is read, so the setup runs in order.
		return client.PostAsync(url + "/phps/football_betting/" + page, new FormUrlEncodedContent(form)).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult();
	}

	static void Join(string url, string nick, string hometown, int gold)
	{
		// The server must answer with exactly "success".
		Assert.Equal("success", Post(url, "join_member.php", "hometown", hometown, "nickname", nick, "gold", gold.ToString()));
	}

	/// <summary>The gold the server holds for a player.</summary>
	static int Gold(string nick)
	{
		// Reads the whole ranking list and picks this player out of it.
		string answer = Post(server, "get_rich_ranking.php", "nick_name", nick);
		// The reply is a JSON list followed by "!" and more text; cutting at the last "!" keeps a
		// nickname that holds "!" inside the JSON.
		JsonElement list = JsonDocument.Parse(answer.Substring(0, answer.LastIndexOf('!'))).RootElement;
		// Gold comes back as a JSON string and is parsed into a number.
		return int.Parse(list.EnumerateArray().First(e => e.GetProperty("nickname").GetString() == nick).GetProperty("gold").GetString());
	}

	/// <summary>A PlayerPrefs file of a player who joined before.</summary>
	static string Prefs(string id, string nationality, int gold)
	{
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		// Writes the three keys the host loads for a returning player.
		File.WriteAllText(file, JsonSerializer.Serialize(new Dictionary<string, object> { ["nationality"] = nationality, ["id"] = id, ["gold"] = gold }));
		return file;
	}

	static Play Visit(string url, string prefs = null)
	{
		// Waits for the menu, opens the ranking entry and gives the reply three seconds to arrive.
		return new Play(new HostOptions { betting = true, server = url }, prefs).Do("wait 2", "click ranking", "wait 3");
	}

	[Fact]
	public void First_visit_picks_a_nationality_and_joins()
	{
		// Registered on the server first, so the duplicate-name check has something to hit.
		Join(server, "takenname", "Peru", 500);
		// The nations offered are those in the data file without is_no_need, in file order.
		string[] nations = JsonDocument.Parse(File.ReadAllText(Path.Combine(Prefabs.dataFolder, "nations.json"))).RootElement
			.EnumerateArray().Where(n => !n.GetProperty("is_no_need").GetBoolean()).Select(n => n.GetProperty("eng").GetString()).ToArray();
		using (Play p = Visit(server))
		{
			Assert.Equal(nations.Length, Engine.sceneObjects.Count(g => g.name == "nation" && g.activeInHierarchy));
			// Nation buttons are numbered from 1, so "nation 12" is nations[11].
			p.Do("click nation 12", "wait 1");
			Assert.Contains("  popup_yn: " + nations[11] + "\n", p.Show());
			Assert.Equal(nations[11], Play.Get<PopupYN_manager>().sprite_flag.spriteName);
			p.Do("click no", "wait 1");
			Assert.Contains("  (off) popup_yn: " + nations[11] + "\n", p.Show());

			p.Do("click nation 3", "wait 1", "click yes", "wait 2");
			Assert.Equal(nations[2], Play.User.selected_nationality);
			// After confirming a nation, the join popup slides in to x = 0.
			Assert.Equal(0f, GameObject.Find("popup_join").transform.localPosition.x);

			// Too short, too long, not alphanumeric, and already taken; each must show its message
			// and leave the id empty.
			string[][] wrong = {
				new[] { "ab1", "Nickname must be between 4 and 15 characters long." },
				new[] { "abcdefghij123456", "Nickname must be between 4 and 15 characters long." },
				new[] { "ab_cd", "Please input alphanumeric characters only" },
				new[] { "takenname", "This nickname already exist. Change your nickname." },
			};
			foreach (string[] w in wrong)
			{
				p.Do("type input_id " + w[0], "click ok", "wait 2");
				Assert.Contains("  popup_ok: " + w[1] + "\n", p.Show());
				Assert.Equal("", Play.User.id);
				p.Do("click popup_ok", "wait 1");
			}

			p.Do("type input_id firstvisit", "click ok", "wait 3");
			string s = p.Show();
			// The list rows are printed as "preafb_obj(Clone)"; the captured number is the new
			// player's place.
			Match row = Regex.Match(s, @"preafb_obj\(Clone\): firstvisit \| \[" + nations[2] + @"\] \| (\d+) \| \$ 500\n");
			Assert.True(row.Success, s);
			// The popup's place must equal the number in the list row.
			Assert.Matches(@"  popup_ok: Your ID: firstvisit / Global Ranking: " + row.Groups[1].Value + " (st|nd|rd|th)\n", s);
			// Only the first three wrong names are checked, because the fourth is a real player on
			// the server.
			foreach (string[] w in wrong.Take(3)) Assert.DoesNotContain(": " + w[0] + " |", s);
			JsonElement saved = JsonDocument.Parse(File.ReadAllText(p.prefs)).RootElement;
			Assert.Equal("firstvisit", saved.GetProperty("id").GetString());
			Assert.Equal(nations[2], saved.GetProperty("nationality").GetString());
		}
	}

	[Fact]
	public void Later_visit_shows_the_ranking_or_the_network_error()
	{
		// The prefs gold (20000) takes the place of the 500 the player joined with, which puts it
		// second.
		Join(server, "midkid", "Chile", 15000);
		Join(server, "richkid", "Brazil", 2500000);
		Join(server, "laterme", "Japan", 500);
		using (Play p = Visit(server, Prefs("laterme", "Japan", 20000)))
		{
			string s = p.Show();
			Assert.DoesNotContain("prefab_obj(Clone)", s);
			// Gold is shown in K and M form, and the order is by gold. No other player on the
			// shared server holds between 15000 and 2500000, so these three stay on top.
			Assert.Equal(new[] {
				"  preafb_obj(Clone): richkid | [Brazil] | 1 | $ 2 M",
				"  preafb_obj(Clone): laterme | [Japan] | 2 | $ 20 K",
				"  preafb_obj(Clone): midkid | [Chile] | 3 | $ 15 K",
			}, s.Split('\n').Where(l => l.Contains("preafb_obj")).Take(3));
			Assert.Contains("  popup_ok: Your ID: laterme / Global Ranking: 2 nd\n", s);
			// Only the player's own row shows the circle, and it is green.
			foreach (item_manager row in Engine.sceneObjects.Where(g => g.name == "preafb_obj(Clone)").Select(g => g.GetComponent<item_manager>()))
				Assert.Equal(row.label_name.text == "laterme", row.sprite_circle.gameObject.activeSelf && row.sprite_circle.color.Equals(Color.green));
		}
		using (Play p = Visit(noServer, Prefs("laterme", "Japan", 20000)))
		{
			// With no server listening, an ok popup reports the error.
			Assert.Contains("  popup_ok: It's network error, Please try again.\n", p.Show());
			p.Do("click popup_ok", "wait 2");
			// Closing the error popup goes back to the main menu.
			Assert.StartsWith("scene 1_ss_main\n", p.Show());
		}
	}

	[Theory]
	[InlineData("btnYes", 5000)]
	[InlineData("btnNo", 12345)]
	[InlineData("btnNo", 50)]
	public void Main_menu_popup_after_a_won_bet(string button, int gold)
	{
		// A separate nickname for each case keeps the cases apart on the shared server.
		string nick = "ask" + button + gold;
		Join(server, nick, "Peru", 3000);
		using (Play p = Visit(server, Prefs(nick, "Peru", 3000)))
		{
			Play.User.gold = gold;
			// Sets up the state of a player who has just won a bet, then returns to the menu where
			// the popup appears.
			Play.User.did_win_justBefore = true;
			p.Do("click back", "wait 2");
			// At 100 gold or more the popup asks about the ranking; below 100 it says there is not
			// enough money.
			Assert.Contains("  popup_for_main: " + (gold >= 100 ? "Would you check your global ranking?" : "You don't have enough money."), p.Show());
			p.Do("click " + button, "wait 2");
			Assert.StartsWith("scene " + (button == "btnYes" ? "4_ss_ranking" : "1_ss_main") + "\n", p.Show());
			// The server holds the new gold whenever it is 100 or more, even after btnNo, and
			// keeps the joined 3000 below that.
			Assert.Equal(gold >= 100 ? gold : 3000, Gold(nick));
		}
	}

	/// <summary>The player's nickname holds "!", so the place is read after the answer's last "!".</summary>
	[Theory]
	[InlineData(1, "st")]
	[InlineData(2, "nd")]
	[InlineData(3, "rd")]
	[InlineData(4, "th")]
	[InlineData(11, "th")]
	[InlineData(12, "th")]
	[InlineData(13, "th")]
	[InlineData(21, "st")]
	[InlineData(22, "nd")]
	[InlineData(101, "st")]
	[InlineData(111, "th")]
	public void Place_after_the_last_bang_with_its_suffix(int place, string suffix)
	{
		// Gold 100000 - 2p + 1 lies between rich(p-1) and rich p; for p = 2, 99997 is below 99998
		// and above 99996, so the place is 2.
		using (Play p = Visit(placeServer.Value, Prefs("go!go!", "Peru", 100000 - 2 * place + 1)))
			Assert.Contains("  popup_ok: Your ID: go!go! / Global Ranking: " + place + " " + suffix + "\n", p.Show());
	}

	[Theory]
	[InlineData("9999", "9999")]
	[InlineData("10000", "10 K")]
	[InlineData("15999", "15 K")]
	[InlineData("999999", "999 K")]
	[InlineData("1000000", "1 M")]
	[InlineData("2500000", "2 M")]
	public void Money_in_K_and_M_form(string gold, string shown)
	{
		// Below 10000 the amount is unchanged; from 10000 it is cut to whole thousands (15999
		// gives 15 K), and from 1000000 to whole millions (2500000 gives 2 M).
		Assert.Equal(shown, new moneyCovertor().convertMoney(gold));
	}
}

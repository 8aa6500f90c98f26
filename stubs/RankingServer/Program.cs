// Stand-in for the game's ranking web server (join_member.php, update_record.php, get_rich_ranking.php),
// which can't be had: keeps players in memory on 127.0.0.1.
// Usage: dotnet run --project stubs/RankingServer -- PORT   (PORT defaults to 8080)

using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

namespace RankingServer
{
	public class Player
	{
		public string Nickname;
		public string Hometown;
		public int Gold;
	}

	// The player list, in join order. All calls are safe from several threads.
	public class RankingStore
	{
		private readonly List<Player> players = new List<Player>();
		private readonly object gate = new object();

		public string Join(string hometown, string nickname, int gold)
		{
			lock (gate) {
				if (Find(nickname) != null)
					return "nickname exsist";
				players.Add(new Player { Nickname = nickname, Hometown = hometown, Gold = gold });
				return "success";
			}
		}

		public string Update(string nick, int gold)
		{
			lock (gate) {
				Player p = string.IsNullOrEmpty(nick) ? null : Find(nick);
				if (p == null)
					return "no member";
				p.Gold = gold;
				return "success";
			}
		}

		// JSON array of the richest 100, then "!" and the asker's place (0 if not a player).
		public string Ranking(string nick)
		{
			lock (gate) {
				// OrderByDescending is stable, so ties stay in join order.
				List<Player> sorted = players.OrderByDescending(p => p.Gold).ToList();
				var top = sorted.Take(100).Select(p => new Dictionary<string, string> {
					["nickname"] = p.Nickname,
					["hometown"] = p.Hometown,
					["gold"] = p.Gold.ToString(),
				});
				int place = sorted.FindIndex(p => p.Nickname == nick) + 1;
				return JsonSerializer.Serialize(top) + "!" + place;
			}
		}

		private Player Find(string nickname)
		{
			return players.Find(p => p.Nickname == nickname);
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			string prefix = "http://127.0.0.1:" + port + "/";
			var store = new RankingStore();
			var listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Console.WriteLine("ranking server on " + prefix);

			while (true) {
				HttpListenerContext context = listener.GetContext();
				try {
					Handle(store, context);
				} catch (Exception e) {
					Console.Error.WriteLine(e);
					context.Response.Abort();
				}
			}
		}

		private static void Handle(RankingStore store, HttpListenerContext context)
		{
			string body;
			using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();
			NameValueCollection form = HttpUtility.ParseQueryString(body);

			string name = context.Request.Url.Segments.Last();
			string answer;
			switch (name) {
			case "join_member.php":
				answer = store.Join(form["hometown"] ?? "", form["nickname"] ?? "", ToInt(form["gold"]));
				break;
			case "update_record.php":
				answer = store.Update(form["nick_name"] ?? "", ToInt(form["mygold"]));
				break;
			case "get_rich_ranking.php":
				answer = store.Ranking(form["nick_name"] ?? "");
				break;
			default:
				answer = null;
				break;
			}

			HttpListenerResponse response = context.Response;
			if (answer == null) {
				response.StatusCode = 404;
				answer = "not found";
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			response.ContentType = "text/plain; charset=utf-8";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		private static int ToInt(string text)
		{
			int value;
			return int.TryParse(text, out value) ? value : 0;
		}
	}
}

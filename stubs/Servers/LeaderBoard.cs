// Stand-in for the game's online leaderboard (the page viewscore.php): keeps in memory, for each port it
// serves, track and player (uuid), the best score sent with a matching hash (tracks 1-6 from score, 7 from
// combo_score, 8 from career_score; zero is no submission), and answers the player's rank on the track
// (0 when not on it) and the best fifteen records as <RANK><PLACE,NAME,SCORE,DATE;...>.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

public static partial class Server
{
	// the key the game's leaderboard hashes the uuid with
	const string LeaderBoardHashKey = "HASH_KEY_PLACEHOLDER";

	sealed class Record
	{
		public string Name, Date;
		public int Score;
	}

	// "port/track" -> uuid -> best record
	static readonly Dictionary<string, Dictionary<string, Record>> boards = new Dictionary<string, Dictionary<string, Record>>();

	static void ViewScore(HttpListenerContext context)
	{
		NameValueCollection form;
		using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			form = HttpUtility.ParseQueryString(reader.ReadToEnd());
		string uuid = form["uuid"] ?? "";
		string type = form["request_type"];
		string sent = type == "combo" ? form["combo_score"] : type == "career" ? form["career_score"] : form["score"];
		string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(uuid + LeaderBoardHashKey)));
		int score;
		string body;
		lock (boards)
		{
			string key = context.Request.LocalEndPoint.Port + "/" + form["track"];
			Dictionary<string, Record> board;
			if (!boards.TryGetValue(key, out board)) boards[key] = board = new Dictionary<string, Record>();
			Record old;
			if (int.TryParse(sent, out score) && score > 0 && form["hash"] == hash && (!board.TryGetValue(uuid, out old) || old.Score < score))
				board[uuid] = new Record { Name = Clean(form["name"]), Score = score, Date = Clean(form["sending_date"]) };
			List<KeyValuePair<string, Record>> best = board.OrderByDescending(r => r.Value.Score).ToList();
			int rank = best.FindIndex(r => r.Key == uuid) + 1;
			body = "<" + rank + "><" + string.Join(";", best.Take(15).Select((r, i) => (i + 1) + "," + r.Value.Name + "," + r.Value.Score + "," + r.Value.Date)) + ">";
		}
		Reply(context, 200, body);
	}

	// the reply's separators cannot stand in a field
	static string Clean(string text) { return new string((text ?? "").Where(c => ",;<>".IndexOf(c) < 0).ToArray()); }
}

// Stand-in for the game's web API server (not rebuilt; in-process). It answers the
// APIs that APIManager posts to, from the form fields sent and the users it holds, in the shape the
// client parses: {"status":"success"|"failure","message":...,"data":{...}}. Calls that the client
// sends with its Authorization header need the token that login gave, else HTTP 401; its pictures
// need none. What it holds (its public fields) is kept in a JSON file that several starts share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

public class WebApi
{
	public class Account
	{
		public int id;
		public string userName, email, password, token, device;
		public int coins, points, win, lose, draw, tournamentWin;
		public string avatar = "Pic_Image";
	}

	public class Standing
	{
		public int win, lose, draw, points;
		public bool isOut;
	}

	public class Invitation
	{
		public int id, roomId, coins;
		public string sender, receiver, status = string.Empty;
	}

	public List<Account> accounts = new List<Account> ();
	public List<Invitation> invitations = new List<Invitation> ();
	public List<string> feedback = new List<string> ();
	public Dictionary<int, Standing> standings = new Dictionary<int, Standing> ();
	public int newAccountCoins = 500;
	public string version = "1.0";
	// the one tournament, by default from a week after the server was made, for a week
	public int tournamentId = 1;
	public string tournamentName = "Weekend Cup", startDate = DateTime.Today.AddDays (7).ToString ("yyyy-MM-dd"), endDate = DateTime.Today.AddDays (14).ToString ("yyyy-MM-dd"), gift = "Gold Trophy";
	public string giftImage = "http://gameserver.example/images/gift.png", sponsorImage = "http://gameserver.example/images/sponsor.png";
	public List<string[]> sponsors = new List<string[]> { new[] { "http://gameserver.example/images/ad1.png", "http://sponsor.example/" } };
	readonly Random random = new Random ();
	// the file it is kept in (none: in memory only) and the text last read or written there
	string file, kept;
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	/// <summary>The server kept in this file, as the file holds it, or a new one.</summary>
	public static WebApi Open (string file)
	{
		WebApi web = new WebApi { file = file };
		web.Read ();
		return web;
	}

	// what another start wrote to the file since
	void Read ()
	{
		string text = file != null && File.Exists (file) ? File.ReadAllText (file) : kept;
		if (text == kept) return;
		kept = text;
		WebApi held = JsonSerializer.Deserialize<WebApi> (kept, json);
		foreach (FieldInfo f in typeof (WebApi).GetFields ()) f.SetValue (this, f.GetValue (held));
	}

	void Write ()
	{
		if (file == null) return;
		string now = JsonSerializer.Serialize (this, json);
		if (now != kept) File.WriteAllText (file, kept = now);
	}

	// 0 not started, 1 running, 2 ended: its dates and today's
	int TournamentStatus ()
	{
		return DateTime.Today < DateTime.Parse (startDate) ? 0 : DateTime.Today <= DateTime.Parse (endDate) ? 1 : 2;
	}

	static readonly string[] open = { "get_app_version", "createUser", "login", "forgot_password", "logoutAllDevices" };

	static (int, string) Answer (bool success, string message, object data = null)
	{
		return (200, JsonSerializer.Serialize (new Dictionary<string, object> {
			{ "status", success ? "success" : "failure" }, { "message", message }, { "data", data }
		}));
	}

	static Dictionary<string, object> Data (params object[] pairs)
	{
		Dictionary<string, object> d = new Dictionary<string, object> ();
		for (int i = 0; i + 1 < pairs.Length; i += 2) d [(string)pairs [i]] = pairs [i + 1];
		return d;
	}

	Account ByName (string name)
	{
		return accounts.FirstOrDefault (a => a.userName.ToLower () == (name ?? string.Empty).ToLower ());
	}

	Account ById (string id)
	{
		return accounts.FirstOrDefault (a => a.id.ToString () == id);
	}

	string NewPassword (Account a)
	{
		a.password = "pw" + random.Next (100000, 1000000);
		Console.WriteLine ("mail to " + a.email + ": your password is " + a.password);
		return a.password;
	}

	public static string Rank (int points)
	{
		return points < 500 ? "Beginner" : points < 1500 ? "Expert" : points < 3000 ? "Professional" : points < 6000 ? "Master" : points < 10000 ? "Legend" : "Royalty";
	}

	Dictionary<string, object> Profile (Account a)
	{
		return Data ("coins", a.coins, "avatar_name", a.avatar, "points", a.points, "rank", Rank (a.points), "win", a.win, "lose", a.lose,
			"draw", a.draw, "tournament_win", a.tournamentWin);
	}

	Dictionary<string, object> Tournament ()
	{
		return Data ("id", tournamentId, "tournament_name", tournamentName, "start_date", startDate, "end_date", endDate, "winner_gift", gift,
			"gift_full_image", giftImage, "sponser_full_image", sponsorImage, "status", TournamentStatus ());
	}

	// rows "0".. of the top ten, then "user_rank" for the asking user
	Dictionary<string, object> Board<T> (List<T> ordered, Func<T, bool> isUser, Func<T, Dictionary<string, object>> row, int firstRank)
	{
		Dictionary<string, object> data = new Dictionary<string, object> ();
		for (int i = 0; i < ordered.Count && i < 10; i++) data [i.ToString ()] = row (ordered [i]);
		int mine = ordered.FindIndex (x => isUser (x));
		Dictionary<string, object> own = mine < 0 ? Data ("win", 0, "lose", 0, "draw", 0, "points", 0, "rank", Rank (0)) : row (ordered [mine]);
		own ["current_rank"] = (mine < 0 ? ordered.Count : mine) + firstRank;
		data ["user_rank"] = own;
		return data;
	}

	static int Number (Dictionary<string, string> form, string key, int current)
	{
		return form.ContainsKey (key) ? int.Parse (form [key]) : current;
	}

	public (int status, string body) Handle (string path, Dictionary<string, string> form, Dictionary<string, string> headers)
	{
		Read ();
		(int, string) answer = Respond (path, form, headers);
		Write ();
		return answer;
	}

	(int status, string body) Respond (string path, Dictionary<string, string> form, Dictionary<string, string> headers)
	{
		if (path.StartsWith ("/images/")) return (200, string.Empty);
		string api = path.Substring (path.LastIndexOf ('/') + 1);
		string f (string key) => form.TryGetValue (key, out string v) ? v : string.Empty;
		Account caller = null;
		if (!open.Contains (api)) {
			headers.TryGetValue ("Authorization", out string token);
			caller = accounts.FirstOrDefault (a => a.token != null && a.token == token);
			if (caller == null) return (401, "{\"status\":\"failure\",\"message\":\"unauthorized\"}");
		}
		Account user = ById (f ("user_id"));
		Standing standing = user != null && standings.ContainsKey (user.id) ? standings [user.id] : null;
		int tournamentStatus = TournamentStatus ();
		switch (api) {
		case "get_app_version":
			return Answer (true, "version", Data ("version", Data ("Android version", version)));
		case "createUser":
			if (ByName (f ("userName")) != null) return Answer (false, "Username already exists");
			if (accounts.Any (a => a.email == f ("email"))) return Answer (false, "Email already exists");
			Account created = new Account { id = accounts.Count + 1, userName = f ("userName"), email = f ("email"), coins = newAccountCoins, avatar = f ("avatar_name") };
			accounts.Add (created);
			NewPassword (created);
			return Answer (true, "User created", Data ("userId", created.id, "userName", created.userName));
		case "login":
			Account login = accounts.FirstOrDefault (a => a.email == f ("email"));
			if (login == null || login.password != f ("password")) return Answer (false, "Invalid email or password");
			if (login.device != null && login.device != f ("deviceToken")) return Answer (false, "You've already logged-in from other device");
			login.device = f ("deviceToken");
			login.token = Guid.NewGuid ().ToString ("N");
			return Answer (true, "Login successful", Data ("userId", login.id, "userName", login.userName, "emailId", login.email, "accessToken", login.token));
		case "logoutAllDevices":
		case "logout":
			Account leaving = accounts.FirstOrDefault (a => a.email == f ("email"));
			if (leaving == null) return Answer (false, "Email not found");
			leaving.device = null;
			leaving.token = null;
			return Answer (true, "Logged out");
		case "forgot_password":
			Account forgot = accounts.FirstOrDefault (a => a.email == f ("email"));
			if (forgot == null) return Answer (false, "Email not found");
			NewPassword (forgot);
			return Answer (true, "Password sent");
		case "change_password":
			if (caller.password != f ("currentPassword")) return Answer (false, "Current password is wrong");
			caller.password = f ("newPassword");
			return Answer (true, "Password changed");
		case "update_profile":
			if (user == null) return Answer (false, "User not found");
			user.coins = Number (form, "coins", user.coins);
			user.points = Number (form, "points", user.points);
			user.win = Number (form, "win", user.win);
			user.lose = Number (form, "lose", user.lose) + Number (form, "lose_count", 0);
			user.draw = Number (form, "draw", user.draw);
			user.tournamentWin = Number (form, "tournament_win", user.tournamentWin);
			if (form.ContainsKey ("avatar_name")) user.avatar = f ("avatar_name");
			return Answer (true, "Profile", Profile (user));
		case "getUserRank":
			return Answer (true, "Leaderboard", Board (accounts.OrderByDescending (a => a.points).ToList (), a => a == user,
				a => Data ("userName", a.userName, "rank", Rank (a.points), "win", a.win, "points", a.points), 1));
		case "checkUser":
			return ByName (f ("userName")) != null ? Answer (true, "User exists") : Answer (false, "User not found");
		case "saveInvitation":
			invitations.Add (new Invitation { id = invitations.Count + 1, sender = f ("senderName"), receiver = f ("receiverName"),
				roomId = int.Parse (f ("roomId")), coins = int.Parse (f ("coins")) });
			return Answer (true, "Invitation saved");
		case "getInvitation":
			Invitation pending = invitations.LastOrDefault (i => i.receiver.ToLower () == f ("receiverName").ToLower () && i.status == string.Empty);
			if (pending == null) return Answer (false, "No invitation");
			return Answer (true, "Invitation", Data ("invitationId", pending.id, "senderName", pending.sender, "roomId", pending.roomId, "coins", pending.coins));
		case "invitationConfirm":
			Invitation answered = invitations.FirstOrDefault (i => i.id.ToString () == f ("invitationId"));
			if (answered == null) return Answer (false, "Invitation not found");
			answered.status = f ("status");
			return Answer (true, "Invitation " + answered.status);
		case "app_CheckInvitationStatus":
			Invitation sent = invitations.LastOrDefault (i => i.roomId.ToString () == f ("roomId"));
			if (sent == null || sent.status == string.Empty) return Answer (false, "Invitation pending");
			return Answer (true, sent.status == "DeclineInvite" ? "Invitation Decline" : "Invitation Accept");
		case "app_getTournamentDetails":
			if (tournamentStatus == 0 || (tournamentStatus == 1 && standing != null)) return Answer (true, "Tournament details", Tournament ());
			return Answer (false, tournamentStatus == 1 ? "Running Tournament" : "Tournament ended", Tournament ());
		case "app_getTournamentStatus":
			return Answer (true, "Tournament status", Tournament ());
		case "app_TournamentRegisterUser":
			if (tournamentStatus != 0) return Answer (false, "this tournament not is available");
			if (standing != null) return Answer (false, "User already register for this tournament");
			standings [user.id] = new Standing ();
			return Answer (true, "Registered");
		case "app_getTournamentUserDetails":
			if (standing == null) return Answer (false, "User not registered");
			return Answer (true, "Standing", Data ("win", standing.win, "lose", standing.lose, "draw", standing.draw, "points", standing.points));
		case "app_setTournamentUserDetails":
			if (standing == null) return Answer (false, "User not registered");
			standing.win = Number (form, "win", standing.win);
			standing.lose = Number (form, "lose", standing.lose);
			standing.draw = Number (form, "draw", standing.draw);
			standing.points = Number (form, "points", standing.points);
			return Answer (true, "Standing saved");
		case "app_TournamentUpdateUser":
			if (standing == null) return Answer (false, "User not registered");
			standing.lose++;
			return Answer (true, "Standing saved");
		case "app_isRegister":
			if (standing != null && form.ContainsKey ("status")) standing.isOut = true;
			if (standing == null || standing.isOut) return Answer (false, standing == null ? "User not registered" : "Out from the tournament");
			return Answer (true, "Registered");
		case "app_getTournamentUserRank":
			List<KeyValuePair<int, Standing>> table = standings.OrderByDescending (s => s.Value.points).ToList ();
			return Answer (true, "Tournament leaderboard", Board (table, s => user != null && s.Key == user.id,
				s => Data ("userName", accounts.First (a => a.id == s.Key).userName, "win", s.Value.win, "lose", s.Value.lose, "draw", s.Value.draw, "points", s.Value.points), 0));
		case "app_sendFeedback":
			feedback.Add (f ("feedback"));
			return Answer (true, "Feedback sent");
		case "app_AllSponsorsDetails":
			return Answer (true, "Sponsors", Data ("Sponsor", sponsors.Select (s => Data ("imageUrl", s [0], "websiteUrl", s [1])).ToList ()));
		default:
			return (404, "{\"status\":\"failure\",\"message\":\"no such api\"}");
		}
	}
}

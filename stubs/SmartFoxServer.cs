// Stand-in for the game's SmartFoxServer 2X (not rebuilt; in-process, state in memory): the zone
// login, rooms (create, join with password, leave) with the events the client listens to, and the
// room-finding and relaying commands of the game's extension. The card-dealing logic of the game's
// own extension is not rebuilt: Send lets a test play that part, and Received shows what came in.
using System.Collections.Generic;
using System.Linq;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Keeps the zone's clients, its rooms and each client's last room request in memory, and answers
/// every request at once by dispatching events straight on the clients' SmartFox objects, with no
/// network in between.
/// </summary>
public class SmartFoxServer : IServer
{
	class GameRoom
	{
		public Room room;
		public string password;
		public int maxUsers, bet, rank;
		public bool isPublic = true;
		public readonly List<SmartFox> users = new List<SmartFox> ();
	}

	readonly List<SmartFox> zone = new List<SmartFox> ();
	readonly List<GameRoom> rooms = new List<GameRoom> ();
	readonly Dictionary<SmartFox, string> ranks = new Dictionary<SmartFox, string> ();
	readonly Dictionary<SmartFox, GameRoom> asked = new Dictionary<SmartFox, GameRoom> ();
	int nextUser = 1, nextRoom = 1;

	/// <summary>The extension requests that came in: user name, command, parameters.</summary>
	public readonly List<(string user, string cmd, ISFSObject data)> Received = new List<(string, string, ISFSObject)> ();

	public void Connected (SmartFox client)
	{
	}

	public void Disconnected (SmartFox client)
	{
		Leave (client);
		zone.Remove (client);
	}

	SmartFox Client (string userName)
	{
		return zone.First (c => c.MySelf != null && c.MySelf.Name == userName);
	}

	/// <summary>Sends a user any extension response.</summary>
	public void Send (string userName, string cmd, ISFSObject data)
	{
		Respond (Client (userName), cmd, data);
	}

	public bool IsInRoom (string userName)
	{
		return rooms.Any (r => r.users.Any (u => u.MySelf.Name == userName));
	}

	static void Respond (SmartFox client, string cmd, ISFSObject data)
	{
		client.Dispatch (new BaseEvent (SFSEvent.EXTENSION_RESPONSE, "cmd", cmd, "params", data));
	}

	GameRoom RoomOf (SmartFox client)
	{
		return rooms.FirstOrDefault (r => r.users.Contains (client));
	}

	public void Handle (SmartFox client, IRequest request)
	{
		switch (request) {
		// Any user name logs in here, with no zone or password check and no refusal of a name
		// already in the zone, unlike SmartFoxServer 2X, which answers a name already logged in
		// with a login error.
		case LoginRequest login:
			client.MySelf = new User { Id = nextUser++, Name = login.UserName };
			zone.Add (client);
			client.Dispatch (new BaseEvent (SFSEvent.LOGIN, "user", client.MySelf));
			break;
		case CreateRoomRequest create:
			if (rooms.Any (r => r.room.Name == create.Settings.Name)) {
				client.Dispatch (new BaseEvent (SFSEvent.ROOM_CREATION_ERROR, "errorMessage", "Room exists"));
				break;
			}
			GameRoom made = new GameRoom { room = new Room { Id = nextRoom++, Name = create.Settings.Name }, password = create.Settings.Password,
				maxUsers = create.Settings.MaxUsers };
			if (asked.TryGetValue (client, out GameRoom wanted)) {
				made.bet = wanted.bet;
				made.rank = wanted.rank;
				made.isPublic = wanted.isPublic;
			}
			rooms.Add (made);
			foreach (SmartFox c in zone) c.Dispatch (new BaseEvent (SFSEvent.ROOM_ADD, "room", made.room));
			if (create.AutoJoin) Join (client, made, made.password);
			break;
		case JoinRoomRequest join:
			GameRoom target = rooms.FirstOrDefault (r => r.room.Id.Equals (join.Id) || r.room.Name.Equals (join.Id));
			if (target == null) client.Dispatch (new BaseEvent (SFSEvent.ROOM_JOIN_ERROR, "errorMessage", "No such room"));
			else Join (client, target, join.Password);
			break;
		case LeaveRoomRequest _:
			Leave (client);
			break;
		case ExtensionRequest ext:
			Received.Add ((client.MySelf == null ? string.Empty : client.MySelf.Name, ext.Command, ext.Params));
			Extension (client, ext.Command, ext.Params);
			break;
		}
	}

	void Join (SmartFox client, GameRoom target, string password)
	{
		if (target.password != null && target.password != password) {
			client.Dispatch (new BaseEvent (SFSEvent.ROOM_JOIN_ERROR, "errorMessage", "Wrong password"));
			return;
		}
		if (target.users.Count >= target.maxUsers) {
			client.Dispatch (new BaseEvent (SFSEvent.ROOM_JOIN_ERROR, "errorMessage", "Room is full"));
			return;
		}
		Leave (client);
		target.users.Add (client);
		// The other users in the room get no USER_ENTER_ROOM event here, unlike SmartFoxServer 2X;
		// only the userJoined response below tells them of the new user.
		client.Dispatch (new BaseEvent (SFSEvent.ROOM_JOIN, "room", target.room));
		SFSObject joined = new SFSObject ();
		joined.PutInt ("totalPlayers", target.users.Count);
		SFSArray details = new SFSArray ();
		foreach (SmartFox u in target.users) {
			SFSObject d = new SFSObject ();
			d.PutUtfString ("playerName", u.MySelf.Name);
			d.PutInt ("userId", u.MySelf.Id);
			details.AddSFSObject (d);
		}
		joined.PutSFSArray ("userDetails", details);
		foreach (SmartFox u in target.users) Respond (u, "userJoined", joined);
	}

	void Leave (SmartFox client)
	{
		GameRoom room = RoomOf (client);
		if (room == null) return;
		room.users.Remove (client);
		foreach (SmartFox u in room.users) u.Dispatch (new BaseEvent (SFSEvent.USER_EXIT_ROOM, "user", client.MySelf, "room", room.room));
		if (room.users.Count == 0) rooms.Remove (room);
	}

	void Extension (SmartFox client, string cmd, ISFSObject data)
	{
		switch (cmd) {
		case "bet_room_request":
		case "find_room":
			GameRoom wanted = new GameRoom { bet = cmd == "bet_room_request" ? data.GetInt ("Amount") : 0, rank = cmd == "find_room" ? data.GetInt ("rank") : 0 };
			asked [client] = wanted;
			GameRoom waiting = rooms.FirstOrDefault (r => r.isPublic && r.users.Count == 1 && r.users.Count < r.maxUsers && r.bet == wanted.bet && r.rank == wanted.rank);
			SFSObject existence = new SFSObject ();
			existence.PutBool ("exists", waiting != null);
			existence.PutInt ("roomId", waiting == null ? 0 : waiting.room.Id);
			existence.PutInt ("roomRank", wanted.rank);
			Respond (client, "roomExistance", existence);
			break;
		case "invite_friend":
			asked [client] = new GameRoom { isPublic = false };
			SFSObject invited = new SFSObject ();
			invited.PutUtfString ("roomName", "Invite_" + client.MySelf.Name + "_" + data.GetUtfString ("reciverName") + "_" + nextRoom);
			invited.PutInt ("roomId", nextRoom);
			invited.PutInt ("roomRank", 0);
			Respond (client, "createInvitedRoom", invited);
			break;
		case "make_public":
			GameRoom named = rooms.FirstOrDefault (r => r.room.Name == data.GetUtfString ("roomName"));
			if (named != null) named.isPublic = true;
			break;
		case "update_rank":
			ranks [client] = data.GetUtfString ("rank");
			break;
		case "online_player_request":
			SFSArray list = new SFSArray ();
			foreach (SmartFox c in zone.Where (c => c != client && c.MySelf != null)) {
				SFSObject p = new SFSObject ();
				p.PutUtfString ("playerName", c.MySelf.Name);
				p.PutUtfString ("rank", ranks.ContainsKey (c) ? ranks [c] : string.Empty);
				list.AddSFSObject (p);
			}
			SFSObject online = new SFSObject ();
			online.PutSFSArray ("userList", list);
			Respond (client, "onlineUsers", online);
			break;
		case "game_request":
			GameRoom room = RoomOf (client);
			if (room == null) break;
			string method = data.GetUtfString ("method");
			if (method == null) data.PutInt ("userId", client.MySelf.Id);
			foreach (SmartFox u in room.users) Respond (u, method ?? "gameCard", data);
			break;
		}
	}
}

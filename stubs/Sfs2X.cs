// Stand-in for the SmartFoxServer 2X client API (Sfs2X; not its code): the calls, events, requests and
// data objects that the game uses. It talks in-process to a stand-in server registered at an address;
// events are queued and dispatched by ProcessEvents, as the real client does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;

namespace Sfs2X
{
	public delegate void EventListenerDelegate (BaseEvent evt);

	/// <summary>What a client reaches through Connect: the server stand-in.</summary>
	public interface IServer
	{
		void Connected (SmartFox client);

		void Handle (SmartFox client, IRequest request);

		void Disconnected (SmartFox client);
	}

	public class SmartFox
	{
		static readonly Dictionary<string, IServer> servers = new Dictionary<string, IServer> ();
		readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>> ();
		readonly Queue<BaseEvent> queue = new Queue<BaseEvent> ();
		IServer server;

		/// <summary>A stand-in server listens at host:port.</summary>
		public static void Listen (string host, int port, IServer s)
		{
			servers [host + ":" + port] = s;
		}

		/// <summary>
		/// debug is ignored here; in Sfs2X it turns on the client's debug logging.
		/// </summary>
		public SmartFox (bool debug = false)
		{
		}

		public User MySelf { get; set; }

		public bool IsConnected { get { return server != null; } }

		public void AddEventListener (string eventType, EventListenerDelegate listener)
		{
			if (!listeners.ContainsKey (eventType)) listeners [eventType] = new List<EventListenerDelegate> ();
			listeners [eventType].Add (listener);
		}

		public void RemoveEventListener (string eventType, EventListenerDelegate listener)
		{
			if (listeners.ContainsKey (eventType)) listeners [eventType].Remove (listener);
		}

		public void Connect (string host, int port)
		{
			if (UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable
			    && servers.TryGetValue (host + ":" + port, out IServer s)) {
				server = s;
				Dispatch (new BaseEvent (SFSEvent.CONNECTION, "success", true, "errorMessage", string.Empty));
				s.Connected (this);
			} else {
				Dispatch (new BaseEvent (SFSEvent.CONNECTION, "success", false, "errorMessage", "Connection failed: " + host + ":" + port));
			}
		}

		public void Send (IRequest request)
		{
			if (server != null) server.Handle (this, request);
		}

		public void Disconnect ()
		{
			if (server == null) return;
			IServer s = server;
			server = null;
			MySelf = null;
			s.Disconnected (this);
			Dispatch (new BaseEvent (SFSEvent.CONNECTION_LOST, "reason", "manual"));
		}

		/// <summary>The server queues an event for this client.</summary>
		public void Dispatch (BaseEvent evt)
		{
			queue.Enqueue (evt);
		}

		public void ProcessEvents ()
		{
			while (queue.Count > 0) {
				BaseEvent evt = queue.Dequeue ();
				if (listeners.TryGetValue (evt.Type, out List<EventListenerDelegate> list))
					foreach (EventListenerDelegate l in list.ToArray ()) l (evt);
			}
		}
	}
}

namespace Sfs2X.Core
{
	public class BaseEvent
	{
		public string Type { get; private set; }
		public Hashtable Params { get; private set; }

		public BaseEvent (string type, params object[] pairs)
		{
			Type = type;
			Params = new Hashtable ();
			for (int i = 0; i + 1 < pairs.Length; i += 2) Params [pairs [i]] = pairs [i + 1];
		}
	}

	public static class SFSEvent
	{
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		public const string CONNECTION_RETRY = "connectionRetry";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string LOGOUT = "logout";
		public const string ROOM_JOIN = "roomJoin";
		public const string ROOM_JOIN_ERROR = "roomJoinError";
		public const string ROOM_ADD = "roomAdd";
		public const string ROOM_CREATION_ERROR = "roomCreationError";
		public const string ROOM_VARIABLES_UPDATE = "roomVariablesUpdate";
		public const string USER_EXIT_ROOM = "userExitRoom";
		public const string EXTENSION_RESPONSE = "extensionResponse";
	}
}

namespace Sfs2X.Entities
{
	public class User
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}

	public class Room
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}

namespace Sfs2X.Entities.Data
{
	public interface ISFSObject
	{
		int GetInt (string key);
		bool GetBool (string key);
		string GetUtfString (string key);
		string[] GetUtfStringArray (string key);
		ISFSArray GetSFSArray (string key);
		void PutInt (string key, int value);
		void PutBool (string key, bool value);
		void PutUtfString (string key, string value);
		void PutUtfStringArray (string key, string[] value);
		void PutSFSArray (string key, ISFSArray value);
	}

	/// <summary>A missing key reads as the type's default.</summary>
	public class SFSObject : ISFSObject
	{
		readonly Dictionary<string, object> data = new Dictionary<string, object> ();

		T Get<T> (string key)
		{
			return data.TryGetValue (key, out object v) && v is T t ? t : default (T);
		}

		public int GetInt (string key) { return Get<int> (key); }
		public bool GetBool (string key) { return Get<bool> (key); }
		public string GetUtfString (string key) { return Get<string> (key); }
		public string[] GetUtfStringArray (string key) { return Get<string[]> (key); }
		public ISFSArray GetSFSArray (string key) { return Get<ISFSArray> (key); }
		public void PutInt (string key, int value) { data [key] = value; }
		public void PutBool (string key, bool value) { data [key] = value; }
		public void PutUtfString (string key, string value) { data [key] = value; }
		public void PutUtfStringArray (string key, string[] value) { data [key] = value; }
		public void PutSFSArray (string key, ISFSArray value) { data [key] = value; }

		public override string ToString ()
		{
			return "{" + string.Join (", ", data.Select (kv => kv.Key + ": " + (kv.Value is string[] a ? "[" + string.Join (",", a) + "]" : kv.Value))) + "}";
		}
	}

	public interface ISFSArray : IEnumerable
	{
		int Size ();
		ISFSObject GetSFSObject (int index);
		void AddSFSObject (ISFSObject value);
	}

	public class SFSArray : ISFSArray
	{
		readonly List<ISFSObject> items = new List<ISFSObject> ();

		public int Size () { return items.Count; }
		public ISFSObject GetSFSObject (int index) { return items [index]; }
		public void AddSFSObject (ISFSObject value) { items.Add (value); }
		public IEnumerator GetEnumerator () { return items.GetEnumerator (); }
	}
}

namespace Sfs2X.Entities.Variables
{
	public interface RoomVariable
	{
		string Name { get; }
		object Value { get; }
	}

	public class SFSRoomVariable : RoomVariable
	{
		public string Name { get; private set; }
		public object Value { get; private set; }

		public SFSRoomVariable (string name, object value)
		{
			Name = name;
			Value = value;
		}
	}
}

namespace Sfs2X.Requests
{
	using Sfs2X.Entities.Data;
	using Sfs2X.Entities.Variables;

	public interface IRequest
	{
	}

	public class LoginRequest : IRequest
	{
		public readonly string UserName, Password, ZoneName;

		public LoginRequest (string userName, string password, string zoneName)
		{
			UserName = userName;
			Password = password;
			ZoneName = zoneName;
		}
	}

	public class JoinRoomRequest : IRequest
	{
		public readonly object Id;
		public readonly string Password;

		public JoinRoomRequest (object id, string password = null)
		{
			Id = id;
			Password = password;
		}
	}

	public class LeaveRoomRequest : IRequest
	{
	}

	public class ExtensionRequest : IRequest
	{
		public readonly string Command;
		public readonly ISFSObject Params;

		public ExtensionRequest (string command, ISFSObject parameters)
		{
			Command = command;
			Params = parameters;
		}
	}

	public class RoomPermissions
	{
		public bool AllowNameChange, AllowPasswordStateChange, AllowPublicMessages, AllowResizing;
	}

	public class RoomSettings
	{
		public string Name, GroupId, Password;
		public bool IsGame;
		public int MaxUsers;
		public List<RoomVariable> Variables = new List<RoomVariable> ();
		public RoomPermissions Permissions;

		public RoomSettings (string name)
		{
			Name = name;
		}
	}

	public class CreateRoomRequest : IRequest
	{
		public readonly RoomSettings Settings;
		public readonly bool AutoJoin;

		public CreateRoomRequest (RoomSettings settings, bool autoJoin = false)
		{
			Settings = settings;
			AutoJoin = autoJoin;
		}
	}
}

// The game's files name these namespaces in their using lines; nothing in them is called.
namespace Sfs2X.Util
{
	public class ConfigData
	{
	}
}

namespace Sfs2X.Logging
{
	public enum LogLevel
	{
		DEBUG,
		INFO,
		WARN,
		ERROR,
	}
}

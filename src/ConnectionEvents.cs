/*
 * Handles SmartFox room events for Connection. Joining a room records its id and name in Globals
 * and calls RoomJoined, then, when Globals.isInvitation is set, sends the invitation and sets up
 * the scene. Another user's exit drops that name from Globals.playersInRoom, and the other events
 * are only logged.
 */
using Sfs2X.Core;
using Sfs2X.Entities;
using UnityEngine;

/* Connection's room and connection events that Start registers. */
public partial class Connection
{
	void OnRoomJoin (BaseEvent evt)
	{
		Room room = (Room)evt.Params ["room"];
		Globals.roomId = room.Id;
		Globals.roomName = room.Name;
		Debug.Log ("joined room " + room.Name + " id " + room.Id);
		RoomJoined ();
		if (Globals.isInvitation) {
			FindObjectOfType<APIManager> ().SendInvitation ();
			FindObjectOfType<MenuScreenHandlerscene2> ().SceneSettingOnInvite ();
		}
	}

	void OnRoomAdd (BaseEvent evt)
	{
		Debug.Log ("room added " + ((Room)evt.Params ["room"]).Name);
	}

	void OnRoomVariableUpdate (BaseEvent evt)
	{
		Debug.Log ("room variables updated " + ((Room)evt.Params ["room"]).Name);
	}

	void OnConnectionRetry (BaseEvent evt)
	{
		Debug.Log ("connection retry");
	}

	void OnUserExitRoom (BaseEvent evt)
	{
		User user = (User)evt.Params ["user"];
		if (smartFox != null && smartFox.MySelf != null && user.Id != smartFox.MySelf.Id) {
			Globals.playersInRoom.Remove (user.Name);
			Debug.Log (user.Name + " left the room");
		}
	}
}

/*
 * Keeps one SmartFoxServer client alive across scenes and turns its events into game actions.
 * Start connects. OnConnection logs into the zone, and OnLogin sends the player's rank.
 * OnLoggedInToRoom picks how to get into a room: join, tournament search, invitation or bet.
 * OnExtensionRespose then routes each server command by its "cmd" string to SFSManager, the menu
 * handlers and the shared Globals state. Handlers only run when Update calls ProcessEvents, so
 * they run on Unity's main thread. Timers are started with Invoke and InvokeRepeating by method
 * name, and the static smartFox set to null serves as the disconnected state that most methods
 * check.
 */
using System;
using Sfs2X;
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public partial class Connection : MonoBehaviour
{
	// SMARTFOXSERVER
	public static SmartFox smartFox;

	//SMARTFOX SERVER IP AND PORT
	string serverName = "203.0.113.10";
	/// <summary>
	/// Port passed with serverName to Connect in Start; 9933 is SmartFoxServer's usual default TCP
	/// port.
	/// </summary>
	int serverPort = 9933;
	/// <summary>
	/// Zone name sent in LogIntoZone's LoginRequest; it must match a zone configured on the server.
	/// </summary>
	string zone = "AllNew";

	//GETTING REQUEST
	IRequest request;

	//CONNECTING STATUS
	bool isConnected = false;

	//string -  to show different status during connection
	string dataShow = string.Empty;

	//GETTING ROOM NAME 
	string roomName = string.Empty;

	//GETTING PLAYER NAME
	List<string> playerName;

	//WHEN OPPONENT GET DISCONNECTED 
	bool opponentDisconnected = false;

	//STOP PING TO SERVER 
	float startTime;

	//TO START RECONNECTING TO SERVER
	bool startReconnection;

	//REFER TO WAIT TIMER 
	private DateTime _timer;

	//IF I JOIN ROOM AFTER DATE IS OVER
	private bool ifIwasOut;

	/// <summary>
	/// method for start check connection
	/// </summary>
	void Start()
	{
		// DontDestroyOnLoad carries this object into later scenes, so a scene that holds its own
		// tagged Connection would give two; the extra copy destroys itself before it can build a
		// second client and listener set.
		if (GameObject.FindGameObjectsWithTag("Connection").Length > 1) {
			DestroyImmediate (this.gameObject);
			// Returning stops the rest of Start from running on the object just destroyed.
			return;
		}
		// Passing the component keeps its whole GameObject alive across scene loads.
		DontDestroyOnLoad (this);
		Debug.Log ("connection starts");
		//ON TRUE IT ADJUST ACCORDDING OS
		smartFox = new SmartFox(true);

		//EVENTLISTENERS FOR CONNECTION HANDLING 
		smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
		// Every listener is registered before Connect, so the first CONNECTION event already finds
		// OnConnection.
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		smartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
		smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnRoomJoinError);
		smartFox.AddEventListener(SFSEvent.ROOM_VARIABLES_UPDATE, OnRoomVariableUpdate);
		smartFox.AddEventListener(SFSEvent.LOGOUT, OnLogout);
		smartFox.AddEventListener(SFSEvent.ROOM_ADD, OnRoomAdd);
		smartFox.AddEventListener(SFSEvent.ROOM_CREATION_ERROR, OnRoomError);
		// All game traffic arrives as extension responses, told apart only by the "cmd" string
		// inside OnExtensionRespose.
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionRespose);
		smartFox.AddEventListener(SFSEvent.CONNECTION_RETRY, OnConnectionRetry);
		smartFox.AddEventListener (SFSEvent.USER_EXIT_ROOM, OnUserExitRoom);


		Debug.Log("connecting");
		dataShow = "Connecting to server...";
		// Connect returns at once; success or failure arrives later as the CONNECTION event,
		// dispatched from Update.
		smartFox.Connect(serverName, serverPort);
		Debug.Log (" YES REF.... "+smartFox);
	}

	/// <summary>
	/// method to get winner name at last of game 
	/// </summary>
	public void CheckWinner()
	{
		// The parameter object is empty, so the command name alone selects the server-side
		// handler.
		ISFSObject dataReq = new SFSObject();
		smartFox.Send(new ExtensionRequest("get_winner", dataReq));
	}

	/// <summary>
	/// method to check if user goes background
	/// </summary>
	/// <param name="hasFocus">If set to <c>true</c> has focus.</param>
	private void OnApplicationFocus(bool hasFocus)
	{
		// Losing focus stamps the time and clears the flag. Regaining focus sets the flag only if
		// more than 15 seconds passed. For example, leaving for 20 s sets it, while exactly 15 s
		// does not. If focus is gained before any loss, _timer still holds DateTime's default, so
		// the gap is huge and the flag is set.
		if(!hasFocus)
		{
			//START STORING TIMER
			_timer  = DateTime.Now;
			ifIwasOut = false;
			Debug.Log("__ "+ifIwasOut);
		}
		else
		{
			//CHECK TIMER WHICH USER WENT BACKGROUND
			var _timeComparer = DateTime.Now - _timer;

			//IF USER BECKGROUND TIMER IS GREAT THEN 15 SECOND 
			if (_timeComparer.TotalSeconds > 15)
			{
				Debug.Log("..."+ifIwasOut);
				ifIwasOut = true;
			}

		}

	}

	/// <summary>
	/// Method to leave Roomment and quit.
	/// </summary>
	public void LeaveRoom ()
	{
		// The leave flag is set before the request goes out, so code reading Globals sees the room
		// as left at once.
		Globals.isRoomLeft = true;
		Debug.Log ("leave room ");
		// timeScale goes back to 1 because the coroutine's WaitForSeconds uses scaled time and
		// would never finish while the game is paused at 0.
		Time.timeScale = 1;
		// After a connection loss smartFox is null; the coroutine still runs, so local state is
		// reset anyway.
		if (smartFox != null) {
			smartFox.Send (new LeaveRoomRequest ());
		}
		// The coroutine waits 3 seconds, then resets all Globals.
		StartCoroutine (LeaveRoomAndQuit ());
	}

	/// <summary>
	/// Method to leave room and join again.
	/// </summary>
	public void LeaveRoomAndPlay ()
	{
		// Same reason as in LeaveRoom: a paused timeScale would stall the 0.2 s wait in the
		// coroutine.
		Time.timeScale = 1;
		smartFox.Send (new LeaveRoomRequest ());
		StartCoroutine (LeaveRoomAndJoinAgain ());
	}

	IEnumerator LeaveRoomAndJoinAgain ()
	{
		// The short delay lets the leave request go out before the scene is replaced.
		yield return new WaitForSeconds (.2f);
		// Single mode unloads the current scenes; this object survives because of
		// DontDestroyOnLoad.
		SceneManager.LoadScene ("GameScene", LoadSceneMode.Single);
	}

	IEnumerator LeaveRoomAndQuit ()
	{
		Debug.Log ("asdasjdbkasdasdjaklsd");
		yield return new WaitForSeconds (3);
		Globals.ResetAllValues ();
		// noPlayerComes is set by LoadAIGame; it only selects which log line is written, and
		// neither branch loads a scene here.
		if (Globals.noPlayerComes) {
			Debug.Log ("Ai mode on");
		} else {
			Debug.Log ("loading menu scene )) ");
		}
	}



	/// <summary>
	/// creating error handling in room creation
	/// </summary>
	/// <param name="evt">Evt.</param>
	void OnRoomError(BaseEvent evt)
	{
		Debug.Log ("room error");
		// ShowPopup displays this text only when a MenuScreenHandler is present in the scene.
		dataShow = "Error while Creating room. Try again !";
		ShowPopup();
	}

	/// <summary>
	/// method to procces SFS events
	/// </summary>
	void Update()
	{
		//ALWAYS CHECK IF THE SERVER IS NOT NULL
		if (smartFox != null)
		{
			// ProcessEvents drains the client's event queue into the listeners registered in
			// Start; without this call no handler would ever run.
			smartFox.ProcessEvents();
		}

		//CHECK IF NETWORK PING IS NOT POSSIBLE 
		if ((Application.internetReachability == NetworkReachability.NotReachable && !startReconnection) || smartFox == null)
		{
			// Reached when the network drops before reconnection has started, and on every frame
			// while smartFox is null, so startTime keeps being refreshed in that state.
			startTime = Time.time;
			startReconnection = true;
			// During a started game with the game-scene handler present, the client is dropped and
			// a loss is shown. Because the client is nulled here, this branch can fire at most
			// once per client.
			if (smartFox != null && Globals.IsGameStarted && FindObjectOfType<MenuScreenHandlerscene2>()!=null) {
				Debug.Log ("making smartfox null");
				smartFox = null;
				ShowResultScreen ();
			}
		}
	}

	/// <summary>
	/// getting throw back from server
	/// call from server to get response
	/// </summary>
	/// <param name="evt">Evt.</param>
	void OnExtensionRespose(BaseEvent evt)
	{

		// Each branch compares "cmd" and reads its payload from "params". A command that matches
		// no branch is ignored.
		if ((string)evt.Params["cmd"] == "MyAvatarName") {

			ISFSObject data = (SFSObject)evt.Params["params"];

			// A message that carries this client's own id is skipped, so only the opponent's
			// avatar name is applied.
			if (data.GetInt ("ID") != smartFox.MySelf.Id) {

				FindObjectOfType<SFSManager>().SetOtherPlayerAvatar(data.GetUtfString ("AvatarName"));
			}
		} else if ((string)evt.Params["cmd"] == "bidsCardsDistribution") {

			Debug.Log ("bid card distributation");
			// The loading popup and the choose panel are hidden before the dealt cards are handed
			// to SFSManager.
			if(FindObjectOfType<MenuScreenHandlerscene2>().LoadingPopUp.gameObject.activeSelf)
			{
				FindObjectOfType<MenuScreenHandlerscene2>().ToggleLoading(false);
			}
			FindObjectOfType<MenuScreenHandlerscene2>().ChoosePanel.SetActive (false);
			ISFSObject data = (SFSObject)evt.Params ["params"];
			string[] cards = data.GetUtfStringArray ("cardValues");

			FindObjectOfType<SFSManager>().StartDistribution (cards);

		} else if ((string)evt.Params["cmd"] == "selectBidCard") {
			Debug.Log ("selectBidCard");
			ISFSObject data = (SFSObject)evt.Params ["params"];
			int id = data.GetInt ("currentPlayerId");
			string card = data.GetUtfString ("cardValue");
			// The announced card is stored for all players, whoever's turn it is.
			Globals.recentCardValue = card;
			// On this player's turn, a non-null "bidCards" array leads to BlockCard with the
			// announced card, and a null one leads to SelectYourCard. Other players only get a
			// waiting message.
			if (id == smartFox.MySelf.Id) {
				string[] cards = data.GetUtfStringArray ("bidCards");
				if (cards != null) {

					FindObjectOfType<SFSManager> ().BlockCard (card);
				} else {

					FindObjectOfType<SFSManager>().SelectYourCard();
				}

			} else {
				FindObjectOfType<MenuScreenHandlerscene2> ().DisplayMsg ("Waiting for other player response...");

			}
		} else if ((string)evt.Params["cmd"] == "cardSwapped") {
			ISFSObject data = (SFSObject)evt.Params ["params"];
			string dominantSuite = data.GetUtfString ("dominantSuite");
			string swappedCard = data.GetUtfString ("swappedCard");
			int userId = data.GetInt ("userId");
			string userName = data.GetUtfString ("userName");

			// Only cardSwapped passes a real user id, name and swapped card with "win".
			// defeatedUsers and nobodyWins pass 0, empty strings and "lose" or "nobodyWins".
			FindObjectOfType<SFSManager> ().DominantSuit (dominantSuite, userId, userName, swappedCard, "win");
		} else if ((string)evt.Params["cmd"] == "defeatedUsers") {
			ISFSObject data = (SFSObject)evt.Params ["params"];
			string dominantSuite = data.GetUtfString ("dominantSuite");

			FindObjectOfType<SFSManager>().DominantSuit(dominantSuite, 0,string.Empty,string.Empty,"lose");
		} else if ((string)evt.Params["cmd"] == "nobodyWins") {
			ISFSObject data = (SFSObject)evt.Params ["params"];
			string dominantSuite = data.GetUtfString ("dominantSuite");

			FindObjectOfType<SFSManager>().DominantSuit(dominantSuite, 0, string.Empty,string.Empty,"nobodyWins");
		} else if ((string)evt.Params["cmd"] == "userJoined") {

			ISFSObject data = (SFSObject)evt.Params ["params"];
			int totalPlayer = data.GetInt ("totalPlayers");
			// TotalPlayer is later compared in the gameCard branch to tell when every player has
			// played.
			Globals.TotalPlayer = totalPlayer;
			ISFSArray sfsArray = data.GetSFSArray ("userDetails");
			if (Globals.language == Globals.Language.ENGLISH) {
				dataShow = "Joined successfully \n";
			} else {
				dataShow = " Umefanikiwa kuingia \n";
			}
			// Names and ids are added to the Globals lists without duplicates. dataShow grows on
			// each pass, so with users A and B the panel first gets "Joined successfully \nA\n"
			// and then the text with "B\n" added.
			foreach (SFSObject playerObj in sfsArray) {
				if (!Globals.playersInRoom.Contains (playerObj.GetUtfString ("playerName"))) {
					Globals.playersInRoom.Add (playerObj.GetUtfString ("playerName"));

				}
				dataShow = dataShow + playerObj.GetUtfString ("playerName") + "\n";
				//IF 2 PLAYER FOUND PLAY NOW BUTTON WILL WORK
				FindObjectOfType<MenuScreenHandlerscene2>().ShowChoosePanel(dataShow);

				Debug.Log ("userjoined in sfs event" + playerObj.GetUtfString ("playerName"));
				if (!Globals.playersId.Contains (playerObj.GetInt ("userId"))) {
					Globals.playersId.Add (playerObj.GetInt ("userId"));
				}
			}
			// A lone player starts the 60-second AI fallback; StartCounter skips it for
			// invitations.
			if (totalPlayer == 1) {
				StartCounter ();
			}
			// With an opponent present, the AI fallback is cancelled and the i_am_live heartbeat
			// starts at once, repeating every 3 seconds.
			if (totalPlayer > 1) {
				CancelInvoke ("LoadAIGame");
				InvokeRepeating ("SendYourStatus", 0, 3);
				if (Globals.isLoggedin) {
					Globals.IsGameStarted = true;
					FindObjectOfType<SFSManager> ().SharingBackId ();
					if (Globals.isInvitation) {
						Globals.isInvitation = false;
						FindObjectOfType<MenuScreenHandlerscene2>().StopTimerD ();
						FindObjectOfType<MenuScreenHandlerscene2>().RemovePopup();
						FindObjectOfType<MenuScreenHandlerscene2>().CancelButton.SetActive(false);
					}else if(Globals.GameType == Globals.Tournament){

						if (FindObjectOfType<MenuScreenHandlerscene2> ().SelectPopUp.gameObject.activeSelf && FindObjectOfType<MenuScreenHandlerscene2> ().Popup.gameObject.activeSelf) {
							FindObjectOfType<MenuScreenHandlerscene2> ().SelectPopUp.gameObject.SetActive (false);
							FindObjectOfType<MenuScreenHandlerscene2> ().Popup.gameObject.SetActive (false);
						}
					}
					// UPDATE PROFILE COINS
					if (Globals.GameType == Globals.Multiplayer) {
						// The bet is taken off locally and floored at zero: 50 coins and a bet of
						// 100 give -50, stored as 0. The result is then pushed to the API and the
						// local database.
						Globals.coins = Globals.coins - Globals.BetAmmount;
						if (Globals.coins <= 0) {
							Globals.coins = 0;
						}
						FindObjectOfType<APIManager>().UpdateProfileDetails ("coins");
						FindObjectOfType<Db_Manager>().updateProfileData("coins");
					}
				}
			}

			// The avatar exchange and SinglePlayGame run on every userJoined, whatever the player
			// count.
			ExchangeAvatar ();
			//WHEN 2 PLAYERS ARE IN ROOM
			FindObjectOfType<MenuScreenHandlerscene2>().SinglePlayGame();

		} else if ((string)evt.Params["cmd"] == "singleCard") {
			Debug.Log ("this gets the new card from the server");
			ISFSObject data = (SFSObject)evt.Params ["params"];
			string cardName = data.GetUtfString ("cardValue");

			Debug.Log ("getting single card " + cardName);
			// Both card names are cleared so the new round starts empty. The "noCard" value means
			// the deck is exhausted.
			Globals.playerCardName = string.Empty;
			Globals.otherPlayerCardName = string.Empty;
			if (cardName.Equals ("noCard")) {
				FindObjectOfType<SFSManager>().EmptyDeck();
			} else {
				FindObjectOfType<SFSManager>().GenerateNextCard (cardName);
			}
				
		} else if ((string)evt.Params["cmd"] == "OtherPlayerCard") {
			ISFSObject data = (SFSObject)evt.Params ["params"];
			string cardName = data.GetUtfString ("cardValue");
			int id = data.GetInt ("userID");
			// After a connection loss smartFox is null; returning here avoids reading MySelf.
			if (smartFox == null) {
				return;
			}
			// An opponent's card stops the 60-second response timer and is shown. This player's
			// own card makes the ring spin only while no opponent card has arrived yet.
			if (smartFox.MySelf.Id != id) {
				CancelWaiTimer ();
				FindObjectOfType<SFSManager>().ShowOtherPlayerCard (cardName);
			} else {
				if (Globals.otherPlayerCardName == string.Empty) {
					FindObjectOfType<MenuScreenHandlerscene2>().RingRotate ();
				}
			}

		} else if ((string)evt.Params["cmd"] == "CalculateScore") {
			FindObjectOfType<SFSManager>().result();
		} else if ((string)evt.Params["cmd"] == "gameCard") {
			ISFSObject data = (SFSObject)evt.Params ["params"];
			string cardName = data.GetUtfString ("cardValue");
			int id = data.GetInt ("userId");
			FindObjectOfType<SFSManager>().UserCards (id, cardName);
			if (smartFox.MySelf.Id != id) {
				FindObjectOfType<SFSManager>().ShowOtherPlayerCard (cardName);
			}
			// When the count from DetectHashTableSize equals TotalPlayer, every player's card for
			// this round is in, and per-round user data is cleared.
			if (FindObjectOfType<MenuScreenHandlerscene2>().DetectHashTableSize() == Globals.TotalPlayer)
			{
				//SETTING -VALUE TO OPPONENT SCORE
				FindObjectOfType<SFSManager>().ClearUserData();
			}
		} else if ((string)evt.Params["cmd"] == "complete") {
				Debug.Log ("game over.....");
		}

		//SEND SROOM PRIVATE INVITATION TO RECEIVER 
		else if ((string)evt.Params["cmd"] == "createInvitedRoom") {
			Debug.Log ("createroominvite");
			ISFSObject data = (SFSObject)evt.Params ["params"];
			// RoomCreation uses the roomName field as the new room's name, so it must be set
			// before that call.
			roomName = data.GetUtfString ("roomName");
			int roomId = data.GetInt ("roomId");
			Globals.roomName = roomName;
			Debug.Log ("roomName " + roomName + "room id " + roomId);
			RoomCreation (data);
		} else if ((string)evt.Params["cmd"] == "roomExistance") {
			ISFSObject data = (SFSObject)evt.Params ["params"];
			// If a room exists, it is joined by id with the fixed room password after 0.5 s.
			// Otherwise a room is created, named "DummyName" plus the local time text, which only
			// changes once per second.
			if (data.GetBool ("exists")) {
				Debug.Log ("Room is available");
				int roomId = data.GetInt ("roomId");
				// This password must equal the one set in RoomCreation, or the join is refused.
				request = new JoinRoomRequest (roomId, "1234");
				StartCoroutine (CallNow (request));

			} else {
				Debug.Log ("Creating Room and Join");
				roomName = "DummyName" + DateTime.Now.ToString ();
				int roomId = data.GetInt ("roomId");
				Debug.Log ("room name....... " + roomName+"room id........"+roomId);
				RoomCreation (data);
			}
		} else if ((string)evt.Params["cmd"] == "OtherPlayerWin") {
			ISFSObject data = (SFSObject)evt.Params ["params"];
			if (data.GetInt ("PlayerId") != smartFox.MySelf.Id) {
				FindObjectOfType<SFSManager>().ShowOtherPlayerWin ();
			}
		} else if ((string)evt.Params["cmd"] == "SharingBackId") {
			ISFSObject data = (SFSObject)evt.Params ["params"];
			// The player's own id and 0 are ignored, so only a real opponent id is stored.
			if (data.GetInt ("PlayerId") != Globals.userID && data.GetInt ("PlayerId") != 0) {
				Globals.otherUserID = data.GetInt ("PlayerId");
				Debug.Log ("other player php id " + Globals.otherUserID+"and my id is"+Globals.userID);
			}

		} else if ((string)evt.Params["cmd"] == "userDisconnected") {
			Debug.Log("--------------------");
		} else if ((string)evt.Params["cmd"] == "opponentReconnected") {
			Debug.Log("-------------------->>>>>>>>>>>> "+opponentDisconnected);
			opponentDisconnected = false;
			FindObjectOfType<MenuScreenHandlerscene2> ().ShowUserDisconnectedTimer (false);
		} else if ((string)evt.Params["cmd"] == "opponentDisconnected") {
			Debug.Log("-------------------->>>>>>>>>>>> <<<<<<  "+opponentDisconnected);
			//IF THE OPPONET GOES DISCONNECT 
			if (!opponentDisconnected) {
				opponentDisconnected = true;
				ifIwasOut = false;
				FindObjectOfType<MenuScreenHandlerscene2> ().ShowUserDisconnectedTimer (true);
			}
		} else if ((string)evt.Params["cmd"] == "onlineUsers") {
			// This goes to the menu scene's MenuScreenHandler, not the game-scene handler.
			var paramsObj = evt.Params ["params"] as ISFSObject;
			var _userList = paramsObj.GetSFSArray ("userList");
			FindObjectOfType<MenuScreenHandler> ().SetPlayerList (_userList);
		} else if ((string)evt.Params["cmd"] == "connectionMaintained") {
			Debug.Log ("connection maintained");
		} else if ((string)evt.Params["cmd"] == "winnerResonse") {
			var paramsObj = evt.Params ["params"] as ISFSObject;
			var _winner_id = paramsObj.GetInt ("winner_id");
			Debug.Log ("i comparision "+_winner_id +"________________________ "+smartFox.MySelf.Id);

			// Winner id 0 means the opponent left: their data is reported and this player wins.
			// Any other id decides loser or winner by comparing it with this client's own id.
			if (_winner_id == 0) {
				Debug.Log ("winner id is 0");

				UpdateOtherPlayerData ();
				FindObjectOfType<SFSManager> ().LeaveRoomByUser ("other player");
				FindObjectOfType<SFSManager>().UpdateWinner(true);

			} else if (smartFox.MySelf.Id != _winner_id) {
				Debug.Log ("i  am loser " + _winner_id);

				ShowResultScreen ();
			} else if (smartFox.MySelf.Id == _winner_id) {
				Debug.Log ("i  am winner " + _winner_id);

				FindObjectOfType<SFSManager> ().LeaveRoomByUser ("other player");
			}

		} else if ((string)evt.Params["cmd"] == "roomDestroyed") {
			Debug.Log ("room is already destroy-------------------------------------- /n you lose ");

			// The heartbeat is stopped first, so no more i_am_live messages are sent for the
			// destroyed room.
			CancelInvoke ("SendYourStatus");
			ShowResultScreen ();

		}

	}

	//Method call api for update score and other 
	private void UpdateOtherPlayerData()
	{
		Debug.Log ("Api call for other player from here");
		// Without an APIManager in the scene nothing is sent. Only Multiplayer and Tournament
		// games report; other game types send nothing.
		if (FindObjectOfType<APIManager> () == null) {
			return;
		}

		Debug.Log ("calling for other player ");
		if (Globals.GameType == Globals.Multiplayer) {
			FindObjectOfType<APIManager>().SendOtherPlayerData();
		} else if(Globals.GameType == Globals.Tournament){
			FindObjectOfType<APIManager>().SendingOtherPlayerDataForTournament();
		}
	}

	//method to start counter for oppenent joining room 
	public void StartCounter ()
	{
		if (!Globals.isInvitation) {
			// Fires LoadAIGame after 60 seconds. It is cancelled by userJoined with more than one
			// player, or by CancelAllInvoke.
			Invoke ("LoadAIGame", 60);
		}
	}

	//method to load ai game if no player in room
	public void LoadAIGame ()
	{
		// LeaveRoomAndQuit reads this flag. The popup text then depends on whether the game came
		// from an invitation, and on the language.
		Globals.noPlayerComes = true;
		LeaveRoom ();
		FindObjectOfType<MenuScreenHandlerscene2> ().ActivateAIPopUp.gameObject.SetActive (true);
		FindObjectOfType<MenuScreenHandlerscene2> ().CancelButton.SetActive (false);
			if (Globals.isInvitation) {
			Debug.Log ("show test---------------------------");
				if (Globals.language == Globals.Language.ENGLISH) {
					FindObjectOfType<MenuScreenHandlerscene2> ().ActivateAIPopUp.transform.Find ("msg").GetComponent<UILabel> ().text = "Your friend has declined the\n invitation. \n Want to play with AI";
				} else {
				FindObjectOfType<MenuScreenHandlerscene2> ().ActivateAIPopUp.transform.Find ("msg").GetComponent<UILabel> ().text = "Rafiki yako amekataa \n mwaliko. \n Unataka kucheza na AI";
				}
			} else {
				if (Globals.language == Globals.Language.ENGLISH) {
				FindObjectOfType<MenuScreenHandlerscene2> ().ActivateAIPopUp.transform.Find ("msg").GetComponent<UILabel> ().text = "No player joined the room.\n Want to play with AI";
				} else {
				FindObjectOfType<MenuScreenHandlerscene2> ().ActivateAIPopUp.transform.Find ("msg").GetComponent<UILabel> ().text = "Hamna mchezaji alioingia. \n Unataka kucheza na AI";
				}
			}
	}


	/// <summary>
	/// Create room and put variables
	/// </summary>
	/// <param name="obj">Object.</param>
	void RoomCreation(ISFSObject obj)
	{

		// ROOM CONIGURATION
		RoomSettings settings = new RoomSettings(roomName);
		settings.IsGame = true;
		// Room capacity is two; AllowResizing below stays false, so it cannot grow.
		settings.MaxUsers = 2;
		// A "rank" room variable is attached only when the server sent a non-zero roomRank.
		if (obj.GetInt ("roomRank") != 0) {
			Debug.Log ("room rank");
			RoomVariable rm = new SFSRoomVariable ("rank", obj.GetInt ("roomRank"));
			List<RoomVariable> roomVariables = new List<RoomVariable> ();
			roomVariables.Add (rm);
			settings.Variables = roomVariables;
		}
		settings.GroupId = "default";
		// The join requests in roomExistance and OnLoggedInToRoom use this same password.
		settings.Password = "1234";

		// ROOM  PERMISSISON
		RoomPermissions rp = new RoomPermissions();
		rp.AllowNameChange = true;
		rp.AllowPasswordStateChange = true;
		rp.AllowPublicMessages = true;
		rp.AllowResizing = false;
		settings.Permissions = rp;

		//REQUEST FOR ROOM DATA
		request = new CreateRoomRequest(settings, true);
		StartCoroutine (CallNow (request));

	}

	void SendConfirmation()
	{
		var data = new SFSObject ();
		if (smartFox != null) {
			// Sends this client's own user id; nothing is sent when the client is null.
			data.PutInt ("UserId",smartFox.MySelf.Id);
			smartFox.Send (new ExtensionRequest ("ConnectionResponse", data));
		}
	}

	public void CreatePrivateRoom()
	{
		Debug.Log ("invite friend");
		ISFSObject data = new SFSObject ();
		// The key keeps the spelling "reciverName", which the server reads as it stands.
		data.PutUtfString ("reciverName",Globals.receiverName);
		smartFox.Send (new ExtensionRequest ("invite_friend", data));

	}

	//METHOD TO SEND REQUEST FROM HERE AFTER 0.5 SEC
	IEnumerator CallNow(IRequest request)
	{
		// smartFox is read when the delay ends, not when the coroutine was started.
		yield return new WaitForSeconds (.5f);
		smartFox.Send(request);
	}

	#region Getter for connection
	public bool IsConnected
	{
		// isConnected is only set in OnConnection; a connection loss does not clear it.
		get{ return isConnected; }
	}
	#endregion


	#region RECEIVE FROM SERVER

	/// <summary>
	/// On connection completed handler.
	/// </summary>
	/// <param name="evt">Evt.</param>
	public void OnConnection(BaseEvent evt)
	{
		bool success = (bool)evt.Params["success"];
		string error = (string)evt.Params["errorMessage"];

		if (success)
		{
			//IF CONNECTED
			SmartFoxConnection.Connection = smartFox;
			FindObjectOfType<SFSManager> ().AllocateMemoryToSmartfox ();
			Debug.Log("Connected");
			LogIntoZone();
			// The flag is set only after the login request has been sent.
			isConnected = true;
		}
		else
		{
			Debug.Log ("network not connect.... connection retry popup 2");
			dataShow = "Can't connect to server !";
			// Swahili replaces the English message set just above.
			if (Globals.language == Globals.Language.SWAHILI) {
				dataShow = "Huja unganishwa na seva";
			}
			isConnected = false;
		}
	}

	/// <summary>
	/// login into zone
	/// </summary>
	public void LogIntoZone()
	{
		//LOGIN  INTO  ZONE WITH NAME
		if(smartFox.IsConnected)
			smartFox.Send(new LoginRequest(Globals.userName, string.Empty, zone));
	}

	//WAIT TO SMART FOX CONNECTION
	IEnumerator WaitForSmartFox ()
	{
		// Only waits a very short time and does nothing else.
		yield return new WaitForSeconds (.01f);
	}

	public void OnConnectionLost(BaseEvent evt)
	{
		// Nulling first makes every other method treat the client as gone. In the menu with
		// network available, a retry popup is shown. Otherwise, in the game scene, this object is
		// destroyed.
		smartFox = null;
		if (FindObjectOfType<MenuScreenHandler> () && Application.internetReachability != NetworkReachability.NotReachable)
		{

			Debug.Log ("connection lost");

			FindObjectOfType<MenuScreenHandler>().ShowConnectionRetryPopUp();
		}
		else if(FindObjectOfType<MenuScreenHandlerscene2>()!=null)
		{
			Destroy(this.gameObject);
			Debug.Log ("connection lost------");
		}
	}

	/// <summary>
	/// on login completed handler
	/// </summary>
	/// <param name="evt">Evt.</param>
	public void OnLogin(BaseEvent evt)
	{
		// Globals.serverID stores the SmartFox user id, not the app's own user id.
		Globals.serverID = smartFox.MySelf.Id;
		Debug.Log ("Logged into zone successfully 3 "+smartFox.MySelf.Id); 
		if (Globals.isLoggedin) {
			// The rank is sent after 1 second, and only for logged-in app users.
			Invoke ("UpdateYourRankToServer", 1);
		}
	}

	/// <summary>
	/// Sends the player's rank and name to the server
	/// </summary>
	public void UpdateYourRankToServer ()
	{
		// Both the client and MySelf must exist before MySelf's data can be read.
		if (smartFox != null && smartFox.MySelf != null) {
			ISFSObject data = new SFSObject ();
			data.PutUtfString ("rank", Globals.rank);
			data.PutUtfString ("playerName", Globals.userName);
			Debug.Log ("updateing name and rank to server "+Globals.rank+"_____ "+smartFox);
			smartFox.Send (new ExtensionRequest ("update_rank", data));
		} else {
			ConnectionErrorCheck ();
		}
	}

	/// <summary>
	/// Login error handler
	/// </summary>
	/// <param name="evt">Evt.</param>
	public void OnLoginError(BaseEvent evt)
	{
		Debug.Log("Login error: " + (string)evt.Params["errorMessage"]);
		// The server's error text is shown to the user unchanged.
		dataShow = (string)evt.Params["errorMessage"];
		ShowPopup();
	}

	public void OnLoggedInToRoom ()
	{
		ISFSObject data = new SFSObject ();
		Debug.Log ("invitatiop oprocess "+Globals.invitationProcess+"-__"+smartFox.IsConnected);
		// Checked in order: a pending invitation join, then a tournament room search by level,
		// then creating a private invitation room, then a bet room. Only the chosen branch fills
		// the shared data object.
		if (Globals.invitationProcess && smartFox.IsConnected) {
			Debug.Log ("Invitation..........."+Globals.roomId);
			Globals.invitationProcess = false;
			smartFox.Send (new JoinRoomRequest (Globals.roomId,"1234"));
		} else if(Globals.GameType == Globals.Tournament)
		{
			data.PutInt ("rank", Globals.tournamentLevel);
			Debug.Log (Globals.tournamentLevel + "tournament rank......");
			smartFox.Send (new ExtensionRequest ("find_room", data));
	}else if (Globals.isInvitation) {
			Debug.Log ("invite                   friend.........");
			FindObjectOfType<Connection> ().CreatePrivateRoom ();
} else if (Globals.isBetEnabled && !Globals.isInvitation) {
			// The bet flag is cleared so the same bet request is not sent twice.
			Globals.isBetEnabled = false;
			data.PutInt ("Amount", Globals.BetAmmount);
			data.PutBool ("Virtual",false);
			Debug.Log ("BetAmmount" + Globals.BetAmmount);
			smartFox.Send (new ExtensionRequest ("bet_room_request", data));
	}
}

	public void OnRoomJoinError(BaseEvent evt)
	{
		// A join failure is only logged.
		Debug.Log ("Can't create room at this moment");
	}

	/// <summary>
	/// ROOM JOIN CREATOR
	/// </summary>
	void RoomJoined()
	{
		Debug.Log ("room joined");
		// The game screen is shown only if the game-scene handler exists.
		if (FindObjectOfType<MenuScreenHandlerscene2> () != null) {
			FindObjectOfType<MenuScreenHandlerscene2> ().GameScreen.gameObject.SetActive (true);
		}
		if (Globals.GameType == Globals.Tournament) {
			FindObjectOfType<MenuScreenHandlerscene2> ().SceneOnPlayWithSameLevel ();
		} 
	}
	/// <summary>
	/// LOGOUT STATUS HANDLER
	/// </summary>
	/// <param name="evt">Evt.</param>
	void OnLogout(BaseEvent evt)
	{
		Debug.Log("OnLogout");
	}

	void OnApplicationQuit()
	{
		// AI games skip the disconnect call.
		if (Globals.GameType != Globals.AI) {
			if (smartFox != null) {
				smartFox.Disconnect ();
			}
		}
	}

	///
	///POP UP FOR CONNECTION PROBLEM
	///
	public void ShowPopup(){
		Debug.Log ("TEST FOR CONNECTION _------" + dataShow);


		// Shows the current dataShow text, so callers set it before calling; nothing appears
		// outside the menu scene.
		if (FindObjectOfType<MenuScreenHandler> () != null) {
			FindObjectOfType<MenuScreenHandler> ().ShowPopUp (dataShow);
		}
		
	

	}
	/// <summary>
	/// Sending Rready to start command to server
	/// hand over to SFS Manager
	/// </summary>
	public void SendReadyCommand()
	{
		if (smartFox != null) {
			Debug.Log ("ready start");
			var data = new SFSObject ();

			// The command name alone tells the server this player is ready; the payload is empty.
			smartFox.Send (new ExtensionRequest ("i_am_ready", data));
		}

	}

	private void ExchangeAvatar ()
	{
		if (smartFox != null) {
			// The inner "method" field carries "MyAvatarName", the same command name
			// OnExtensionRespose matches when an avatar arrives.
			String method = "game_request";
			var data = new SFSObject ();
			data.PutUtfString ("AvatarName", Globals.avatarName);
			data.PutInt ("ID", smartFox.MySelf.Id);
			data.PutUtfString ("method", "MyAvatarName");
			smartFox.Send (new ExtensionRequest (method, data));
		}
	}

	/// <summary>
	/// Resetting the wait timer
	/// </summary>
	public void ResetWaitTimer ()
	{
		Debug.Log ("Reset Timer....");
		// Cancelling first leaves exactly one pending 60-second WaitForResponse.
		CancelWaiTimer ();
		Invoke ("WaitForResponse", 60);
	}

	/// <summary>
	/// Cancels the wai timer.
	/// </summary>
	public void CancelWaiTimer()
	{
		CancelInvoke ("WaitForResponse");
	}

	/// <summary>
	/// Waits for response.
	/// </summary>
	private void WaitForResponse()
	{
		// While the opponent is marked disconnected, or while the client still exists, it only
		// returns. With no client, it shows a popup, copies the opponent's score into this
		// player's, and opens the result screen 2 s later.
		if (opponentDisconnected) {
			return;
		}
		if (smartFox != null) {
			Debug.Log ("waiting for other user ,You win/wait untill other player come, ");
			return;
		} else {
		dataShow = "Didn't get response from other player";
		ShowPopup();
			Globals.myGameScore = Globals.otherPlayerScore;
			Invoke ("ShowResultScreen", 2);
		}
	}

	public void ConnectRoom()
	{
		if (smartFox != null) {
			ISFSObject data = new SFSObject ();
			// Same payload as the bet branch of OnLoggedInToRoom, but isBetEnabled is left
			// unchanged.
			data.PutInt ("Amount", Globals.BetAmmount);
			data.PutBool ("Virtual",false);
			smartFox.Send (new ExtensionRequest ("bet_room_request", data));
			Debug.Log ("connecting room with bet amount "+Globals.BetAmmount);
		}
	}

	private void ShowResultScreen ()
	{
		Debug.Log ("after game over cancel invoke wrong data -----------------------lose ");
		// The localized prefix is joined to the score, so a score of 12 gives "You lost ! \n your
		// score: 12". It is then recorded to the database as "lose".
		string toOut = "You lost ! \n your score: ";
		if(Globals.language == Globals.Language.SWAHILI)
		{
			toOut =" Umeshindwa !\n Alama Yako: ";

		}
		FindObjectOfType<MenuScreenHandlerscene2> ().ChoosePanel.SetActive (false);
		FindObjectOfType<MenuScreenHandlerscene2> ().ShowGameOver(toOut+Globals.myGameScore,false);
		FindObjectOfType<GameHandler>().UpdateScoreToDb("lose");
	}

	/// <summary>
	/// Sending the user status to server in every 3 second.
	/// </summary>
	public void SendYourStatus()
	{
		
		if (smartFox!=null)
		{
			var data = new SFSObject ();
			// If MySelf is missing, the client is treated as logged out and the loss screen opens
			// 3 s later.
			if (smartFox.MySelf == null) {
				Debug.Log ("you lose becuase you disconnected");
				Invoke ("ShowResultScreen",3);
				return;
			}
			Debug.Log ("i am alive "+data+"____ "+smartFox.MySelf.Id);
			smartFox.Send(new ExtensionRequest("i_am_live",data));

		}

	}

	/// <summary>
	/// User disconnected draw game.
	/// </summary>
	public void UserDisconnectedDrawGame()
	{
		// Copying the opponent's score makes both scores equal before the result screen opens half
		// a second later.
		Globals.myGameScore = Globals.otherPlayerScore;
		CancelWaiTimer ();
		Invoke ("ShowResultScreen", .5f);
	}

	/// <summary>
	/// Disconnecte from server
	/// </summary>
	public void DisconnecteFromServer()
	{
		// Only drops the static reference; Disconnect is not called, and later null checks treat
		// the client as gone.
		smartFox = null;
	}

	/// <summary>
	/// Cancels all invoke.
	/// </summary>
	public void CancelAllInvoke ()
	{
		// Invoke works by method name, so these strings must match the scheduled method names
		// exactly.
		CancelInvoke ("SendYourStatus");
		CancelInvoke ("WaitForResponse");
		CancelInvoke ("ShowResultScreen");
		CancelInvoke ("LoadAIGame");
	}


	public void ConnectionErrorCheck ()
	{
	}

	/// <summary>
	/// Setup check  my connectivity.
	/// </summary>
	/// <returns><c>true</c>, if net connectivity was checked, <c>false</c> otherwise.</returns>
	public bool CheckNetConnectivity ()
	{
		// Reports only the device's network reachability, not whether the server can be reached.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return false;
		}
		return true;
	}
	#endregion
}

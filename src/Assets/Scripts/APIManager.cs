/*=====================================
                APIManager.cs
       attach with APIManager (object)
 ======================================= 
 * API name and there functionality * 
 * -----------------------------------  
 * createUser - Creates a new User(for login,leadorboadr,profile).
 * login -   Authorization for the user.
 * forgot_password - send the mail for password.
 * change_password - Change password of the user.
 * update_profile - Updates all user profile.
 * getUserRank - LeaderBoard data such as name,winsRank etc.
 * checkUser - Checks whether username is exist in database or not.
 * saveInvitation - sends invitation request to the player.
 * getInvitation - gets the invitation received by the player.
 * logout - Cleares all the previous data after logout.
 * logoutAllDevices - User logout from other device at a time.
 * app_TournamentRegisterUser - Register user for the tournament.
 * app_getTournamentUserDetails - User tournamnet data.
 * app_setTournamentUserDetails - setting/updating the tournamnet field according to user 
 * app_getTournamentStatus - get information about the tournamnet;
 * app_getTournamentUserRank - get leaderboard of the tournament.
 * app_TournamentUpdateUser - update the opponent player data,related to tournament.
 * app_isRegister - tell status the whether the player is registered for the tournament or not.
 * app_sendFeedback - send the Feedback.
 * app_getTournamentDetails - Data related to tournamnet.
 * app_AllSponsorsDetails - all the sponser logo and there website data will be populated
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System;
using UnityEngine.UI;

/// <summary>
/// Sends the game's server requests and applies each reply to the shared Globals, the local
/// database (Db_Manager) and the menu screens. Each public request method fills the shared fields
/// url, requestName, form and, through AddHeader, header, then starts PostAPI. PostAPI builds the
/// connection from those fields before its first yield, waits for the reply, and sends transport
/// errors to ErrorHandling and a logout reply straight to UpdateProfileDetailsAfterLogout. Every
/// other reply is parsed in ValidateSystemApis and dispatched by requestName. Some handlers start
/// further requests, chaining steps such as login then profile fetch, or tournament status then
/// registration check.
/// </summary>
public class APIManager : MonoBehaviour {

	/// <summary>
	/// Set by every request method just before StartCoroutine; PostAPI copies it at its start and
	/// writes it back after waiting, so ValidateSystemApis sees the name of the request that
	/// produced the reply.
	/// </summary>
	private RequestName requestName;// current request name
	private string dataShow;// data to be show in popUp when succesful login

	/// <summary>
	/// Raw reply text of the request that finished most recently; PostAPI writes it and
	/// ValidateSystemApis parses it in the same frame.
	/// </summary>
	private string response;// received response from website
	private string apiName;// name of an API
	private WWWForm form;// key value pair to send data to website
	/// <summary>
	/// Month names in calendar order, indexed by DateTime.Month - 1 when tournament dates are
	/// formatted as text.
	/// </summary>
	private ArrayList month= new ArrayList (){ "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November","December"};
	/// <summary>
	/// Parallel to sponserWebsiteUrl: index i in both lists belongs to the same sponsor entry,
	/// filled by SponserDetails and read by ChangeSponserLogo.
	/// </summary>
	private List<string>sponserImageUrl=new List<string>();
	private List<string>sponserWebsiteUrl=new List<string>();


	private string address = "https://gameserver.example/api/api/v1.0/";// base url.
	private string url = string.Empty;// its value = base url + apiName
	/// <summary>
	/// Either "get" (GetProfileDetails) or "update" (the update methods); it decides whether a
	/// successful profile reply also saves the avatar to the database and refreshes the menu
	/// values.
	/// </summary>
	private string typeOfUpdateProfile = string.Empty;
    /// <summary>
    /// Set to "NewUser" after a successful tournament registration; the next successful
    /// SET_TOURNAMENT_USER_DETAILS reply then fetches the user's tournament details and sets it
    /// back to "User".
    /// </summary>
    private string typeOfTournamentUser = "User";
	/// <summary>
	/// True while the update_profile reply belongs to SendOtherPlayerData, so that reply is not
	/// applied to the local player's own profile.
	/// </summary>
	private bool settingOtherPlayerData;

    /// <summary>
    /// Null until AddHeader first runs; from then on it stays set, so every later PostAPI uses the
    /// header overload, including requests whose method does not call AddHeader.
    /// </summary>
    private Dictionary<string, string> header; // if we are sending custom header then "post" 
	
    public enum RequestName// list of api
    {
        CREATE_USER,
        LOGIN,
        FORGOT_PASSWORD,
        CHANGE_PASSWORD,
        LOGOUT,
        UPDATE_PROFILE,
        LEADERBOARD,

        SAVE_INVITATION,
        INVITATION_RECEIVED,
        CONFIRM_REQUEST,
        CHECK_INVITATION_STATUS,

        CHECK_USER,

        LOGGED_OUT,

        DEFAULT,
        GET_TOURNAMENT_DETAILS,
        REGISTER_TOURNAMENT,
        GET_TOURNAMENT_USER_DETAILS,
        GET_TOURNAMENT_DETAILS_ONLY,
        GET_TOURNAMENT_USER_DETAILS_UPDATE,
        SET_TOURNAMENT_USER_DETAILS,
        GET_TOURNAMENT_STATUS,
        TOURNAMENT_LEADERBOARD,
        APP_IS_REGISTER,

        SEND_FEEDBACK,
        SPONSER_DETAILS,
        APP_VERSION,
        UPDATE_OTHER_PLAYER_DATA
    }

    /// <summary>
    /// Keeps one manager across scenes: an object that finds more than one object tagged
    /// "Apimanager" when its Start runs removes itself before DontDestroyOnLoad is reached.
    /// </summary>
    void Start()
    {
        if(GameObject.FindGameObjectsWithTag("Apimanager").Length>1)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

            // Only the surviving instance gets here, so the manager and its running coroutines and
            // InvokeRepeating timers outlive scene loads.
            DontDestroyOnLoad(this);
        

    }
	/// <summary>
	/// Builds a new header dictionary holding the current access token, so it has to be called
	/// after Globals.acessToken is set, as Login's success path does before GetProfileDetails.
	/// </summary>
	void AddHeader(){
		//use when key and values have to send to server.
		
		header= new Dictionary<string, string>();
		header.Add("Authorization",Globals.acessToken);
	}

    /// <summary>
    /// Asks the server for the current app version; CheckVersionNumber handles the reply.
    /// </summary>
    public void GetVersion()
    {
        apiName = "get_app_version";
        url = address + apiName;
        requestName = RequestName.APP_VERSION;
        // deviceType here is the real device model, unlike CreateUser and Login, which overwrite
        // the model with "Android" before sending it.
        string deviceName = SystemInfo.deviceModel;
        form = new WWWForm();

        form.AddField("deviceType", deviceName);
        StartCoroutine(PostAPI());
    }

	//---------------------------USER DETAILS------------------------

	public void CreateUser(string username, string email)
	{
	
		// Registers a new account with the chosen name, email and avatar. The device token comes
		// from the first row Db_Manager returns, so that row must exist before this is called.
		apiName = "createUser";
		url = address + apiName;
		requestName = RequestName.CREATE_USER;
		
		string deviceName = SystemInfo.deviceModel;

		// The token is also kept in Globals.deviceToken, so other code can read it without another
		// database lookup.
		string deviceToken = GameObject.FindObjectOfType<Db_Manager>().getUserDetails() [0].DeviceToken;
		Globals.deviceToken = deviceToken;

		//Device Type is a must means Android otherwise game will not work.
		deviceName = "Android";
		form = new WWWForm();
		
		form.AddField ("userName", username);
		form.AddField ("email", email);
		form.AddField ("profilePic", Globals.avatarName);
		form.AddField ("deviceType", deviceName);
		form.AddField ("deviceToken", deviceToken);
		form.AddField ("avatar_name",Globals.avatarName);
        StartCoroutine(PostAPI());
    }

   /// <summary>
   /// Sends the credentials with the device type and the stored device token. On success
   /// ValidateSystemApis stores the session, fetches the profile and opens the menu three seconds
   /// later.
   /// </summary>
   public void Login(string email, string password)
	{
	
		apiName = "login";
		requestName = RequestName.LOGIN;
		url = address + apiName;
		
		string deviceName = SystemInfo.deviceModel;

		string deviceToken = GameObject.FindObjectOfType<Db_Manager>().getUserDetails() [0].DeviceToken;
		Globals.deviceToken = deviceToken;
		// The model read above is replaced, so the server always receives "Android" as the device
		// type.
		deviceName = "Android";
		form = new WWWForm();

		form.AddField("password", password);
		form.AddField("email", email);
		form.AddField("deviceType", deviceName);
		form.AddField("deviceToken", deviceToken);

		Debug.Log("email" + email + " > " + deviceToken);
        StartCoroutine(PostAPI());
    }

	public void ForgotPassword(string email)
	{
		
		apiName = "forgot_password";
		requestName = RequestName.FORGOT_PASSWORD;
		url = address + apiName;

		form = new WWWForm();

		form.AddField("email", email);
        StartCoroutine(PostAPI());
    }


	/// <summary>
	/// Needs a valid session token, because AddHeader reads Globals.acessToken when this is called.
	/// </summary>
	public void ChangePassword(int userId, string cPas, string nPas)
	{
		AddHeader();
		apiName = "change_password";
		requestName = RequestName.CHANGE_PASSWORD;
		url = address + apiName;

		form = new WWWForm();

		form.AddField("userId", userId);
		form.AddField("currentPassword", cPas);
		form.AddField("newPassword", nPas);

		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// Sends only the user id with typeOfUpdateProfile set to "get"; the server answers with the
	/// full profile, which SetUpProfile copies into Globals without the extra database and menu
	/// refresh an update triggers.
	/// </summary>
	public void GetProfileDetails()
	{

        Debug.Log("getprofiledetials");
		AddHeader();

		// Must be set before the reply arrives, because ValidateSystemApis reads it when the
		// UPDATE_PROFILE success comes back.
		typeOfUpdateProfile = "get";
		apiName = "update_profile";
		url = address + apiName;
		requestName = RequestName.UPDATE_PROFILE;

		form = new WWWForm();

		form.AddField("user_id", Globals.userID);
		StartCoroutine(PostAPI());
	}

	public void GetRank()
	{
		
		AddHeader();
		apiName = "getUserRank";
		url = address + apiName;
		requestName = RequestName.LEADERBOARD;

		form = new WWWForm();

		form.AddField("user_id", Globals.userID);
        StartCoroutine(PostAPI());
    }

	/// <summary>
	/// Sends one stat or all of them from Globals to update_profile. The names are matched exactly,
	/// so "wins" does not match the "Wins" case; an unmatched name sends only user_id.
	/// </summary>
	public void UpdateProfileDetails(string fieldName)
	{
		AddHeader();
		typeOfUpdateProfile = "update";
		apiName = "update_profile";
		url = address + apiName;
		requestName = RequestName.UPDATE_PROFILE;

		form = new WWWForm();
		form.AddField("user_id", Globals.userID);

		switch (fieldName)// according to fieldNames string is appended and data is get send to API
		{
		case "coins":
			form.AddField("coins", Globals.coins);
                Debug.Log("coins...... " + Globals.coins);
            break;
		case "points":
			form.AddField("points", Globals.points);
			break;
		case "profilepic":
			form.AddField("avatar_name", Globals.avatarName);
			break;
		case "Wins":
			    form.AddField("win", Globals.wins);
                break;
		case "loses":
                Debug.Log("-------");
			form.AddField("lose", Globals.loses);
			break;
		case "draws":
			form.AddField("draw", Globals.draws);
			break;
            case "tournamentswin":
                form.AddField("tournament_win", Globals.tournamentWins);
                break;
		// "all" sends every field the single cases send, so one request covers coins, points,
		// avatar, win, lose, draw and tournament wins.
		case "all":
			form.AddField("coins", Globals.coins);
			form.AddField("points", Globals.points);
			form.AddField("avatar_name", Globals.avatarName);
			form.AddField("lose", Globals.loses);
			form.AddField("win",Globals.wins);
			form.AddField("draw", Globals.draws);

                form.AddField("tournament_win", Globals.tournamentWins);
                break;

		}
		StartCoroutine(PostAPI());
	}

	//set other player data after win or lose for both players
	public void SendOtherPlayerData()
	{
		// Raised before the request so that the UPDATE_PROFILE success handler skips SetUpProfile
		// for this reply, which describes the other player.
		settingOtherPlayerData = true;
		AddHeader();
		typeOfUpdateProfile = "update";
		apiName = "update_profile";
		url = address + apiName;
		requestName = RequestName.UPDATE_PROFILE;

		form = new WWWForm();
		form.AddField("user_id", Globals.otherUserID);


		// A fixed lose_count of 1 is sent for the other user, not a total read from Globals.
		form.AddField ("lose_count", 1);
            Debug.Log("lose updating for the other user ...... ");
		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// Sends the opponent's user id and the current tournament id; the success reply is only
	/// logged.
	/// </summary>
	public void SendingOtherPlayerDataForTournament(){
		AddHeader ();
		apiName = "app_TournamentUpdateUser";
		url = address + apiName;
		requestName = RequestName.UPDATE_OTHER_PLAYER_DATA;

		form = new WWWForm ();
		form.AddField ("user_id", Globals.otherUserID);
		form.AddField ("tournament_id", Globals.tournamentId);
		StartCoroutine (PostAPI ());
	}

	/// <summary>
	/// Stores an invitation for the named receiver with room id and bet. On success
	/// ValidateSystemApis starts polling DeclineStatus every five seconds.
	/// </summary>
	public void SendInvitation()
	{
		AddHeader();

		apiName = "saveInvitation";
		requestName = RequestName.SAVE_INVITATION;
		url = address + apiName;
		
		form = new WWWForm();
		form.AddField("senderName", Globals.userName);
		form.AddField("receiverName", Globals.receiverName);
		form.AddField("roomId", Globals.roomId);
		form.AddField("coins", Globals.BetAmmount);

		Debug.Log("test **********************************" + Globals.userName + "        " + Globals.receiverName + "     " + Globals.roomId + "        " + Globals.BetAmmount);

		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// Checks that Globals.receiverName exists; the loading indicator shown here is hidden again by
	/// either the success or the failure branch for CHECK_USER.
	/// </summary>
	public void ValidateName()
	{
		GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(true);
		AddHeader();
		apiName = "checkUser";
		requestName = RequestName.CHECK_USER;
		url = address + apiName;
		form = new WWWForm();
		form.AddField("userName", Globals.receiverName);
        StartCoroutine(PostAPI());
    }

	/// <summary>
	/// Asks for invitations addressed to this user; SetUpReceivedInvitation compares the reply with
	/// the last stored invitation id.
	/// </summary>
	public void InvitationReceived()
	{
		
		AddHeader();
		apiName = "getInvitation";
		requestName = RequestName.INVITATION_RECEIVED;
		url = address + apiName;
		form = new WWWForm();
		form.AddField("receiverName", Globals.userName);
		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// status is passed through as given; on success the invite flags are cleared and, for a
	/// declined invite, the menu resumes polling CheckInvitation every three seconds.
	/// </summary>
	public void ConfirmInvitation(string status)
	{
		AddHeader();
		apiName = "invitationConfirm";
		requestName = RequestName.CONFIRM_REQUEST;
		url = address + apiName;

		form = new WWWForm();
		form.AddField("invitationId", Globals.invitationId);
		form.AddField("status", status);

		Debug.Log("confirm invite " + Globals.invitationId + "___ " + status);

		StartCoroutine(PostAPI());
	}
	
	/// <summary>
	/// Called repeatedly by InvokeRepeating after an invitation is saved; a reply whose message
	/// contains "Invitation Decline" switches to AI play and stops the polling.
	/// </summary>
	public void DeclineStatus()
	{
		AddHeader();
		apiName = "app_CheckInvitationStatus";
		requestName = RequestName.CHECK_INVITATION_STATUS;
		url = address + apiName;
		form = new WWWForm();
		Debug.Log("check decline status " + Globals.roomId);

		form.AddField("roomId", Globals.roomId);
		StartCoroutine(PostAPI());
	}

	public void SendFeedback(string content)
	{
		Debug.Log("content "+content);
		AddHeader();
		apiName = "app_sendFeedback";
		requestName = RequestName.SEND_FEEDBACK;
		url = address +apiName;
		form = new WWWForm();
		form.AddField("user_id",Globals.userID);
		form.AddField("feedback",content);



		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// The reply is not parsed: PostAPI sends any completed LOGOUT reply straight to
	/// UpdateProfileDetailsAfterLogout, so local state is cleared whatever status the server
	/// returns.
	/// </summary>
	public void logout()
	{

		AddHeader();
		apiName = "logout";
		requestName = RequestName.LOGOUT;
		url = address + apiName;


		form = new WWWForm();
		form.AddField("email", Globals.email);
        Debug.Log(Globals.email + " logout simple");
		form.AddField("userId", Globals.userID);
        // Reads the first row of the local user table again, so that row must exist at logout as
        // well.
        form.AddField("deviceId",GameObject.FindObjectOfType<Db_Manager>().getUserDetails()[0].DeviceToken);
		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// Sends no Authorization header of its own; on success the menu's SetUpLoggedIn is called.
	/// </summary>
	public void LoggedOutFromOtherDevices(string email)
	{
		apiName = "logoutAllDevices";
		requestName = RequestName.LOGGED_OUT;
		url = address + apiName;

		form = new WWWForm();
		form.AddField("email", email);
		Debug.Log("loggedout all device " + email);
		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// On success TournamentDetails stores the tournament; on failure HandleFailureRequest reads
	/// what data came back and starts ManageTournamentDetails.
	/// </summary>
	public void GetTournamentDetails()
	{
		AddHeader();
		apiName = "app_getTournamentDetails";
		url = address + apiName;
		requestName = RequestName.GET_TOURNAMENT_DETAILS;
		form = new WWWForm();
		form.AddField("user_id", Globals.userID);
		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// Same endpoint as GetTournamentStatus, but its request name starts a different chain: store
	/// the id and name, fetch the user's tournament stats, add a loss and send it back.
	/// </summary>
	public void GetTournamentDetailsOnly()// data to be populated when we click tournament button but we a re null
	{
		AddHeader();
		apiName = "app_getTournamentStatus";
		url = address + apiName;
		requestName = RequestName.GET_TOURNAMENT_DETAILS_ONLY;
		form = new WWWForm();
		form.AddField("tournament_id", Globals.tournamentId);
		Debug.Log("tournament id " + Globals.tournamentId);
		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// On success SetTournamentStatus stores the status and, unless it is 2, checks registration
	/// with AreWeRegsiter.
	/// </summary>
	public void GetTournamentStatus()
	{
		AddHeader();
		apiName = "app_getTournamentStatus";
		url = address + apiName;
		requestName = RequestName.GET_TOURNAMENT_STATUS;
		form = new WWWForm();
		form.AddField("tournament_id", Globals.tournamentId);
		Debug.Log("tournament id " + Globals.tournamentId);
		StartCoroutine(PostAPI());
	}

	public void RegisterForTournament()
	{
		AddHeader();
		apiName = "app_TournamentRegisterUser";
		url = address + apiName;
		requestName = RequestName.REGISTER_TOURNAMENT;
		form = new WWWForm();
		form.AddField("user_id", Globals.userID);
		form.AddField("tournament_id", Globals.tournamentId);
		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// Shows the loading indicator; the success path fills the stats through UserTournamentDetails.
	/// </summary>
	public void GetTournamentUserDetails()
	{
		GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(true);
		AddHeader();
		apiName = "app_getTournamentUserDetails";
		url = address + apiName;
		requestName = RequestName.GET_TOURNAMENT_USER_DETAILS;
		form = new WWWForm();
		form.AddField("user_id", Globals.userID);
		form.AddField("tournament_id", Globals.tournamentId);

		StartCoroutine(PostAPI());
	}

	/// <summary>
	/// The fetched values are not shown: the success branch adds one loss and the stored
	/// "UserPoints" and sends the result with UpdateTournamentUserDetails("lose").
	/// </summary>
	public void GetTournamentUserDetailsAndUpdate()
	{
		AddHeader();
		apiName = "app_getTournamentUserDetails";
		url = address + apiName;
		requestName = RequestName.GET_TOURNAMENT_USER_DETAILS_UPDATE;
		form = new WWWForm();
		form.AddField("user_id", Globals.userID);
		form.AddField("tournament_id", Globals.tournamentId);

		StartCoroutine(PostAPI());
	}

	//when we start the game we want check the data again
	public void AreWeRegsiter()
	{
		AddHeader();
		apiName = "app_isRegister";
		url = address + apiName;
		requestName = RequestName.APP_IS_REGISTER;
		form = new WWWForm();
		form.AddField("user_id", Globals.userID);
		form.AddField("tournament_id", Globals.tournamentId);
		// Only when the tournament lose count is exactly 10 is a status field of 2 added to the
		// request.
		if (Globals.tournamentMatchLose == 10)
		{
			form.AddField("status",2);
		}
		StartCoroutine(PostAPI());
	}

	public void UpdateTournamentUserDetails(string fieldName)
	{
		AddHeader();
		apiName = "app_setTournamentUserDetails";
		url = address + apiName;
		requestName = RequestName.SET_TOURNAMENT_USER_DETAILS;
		form = new WWWForm();
		form.AddField("user_id", Globals.userID);
		form.AddField("tournament_id", Globals.tournamentId);
        Debug.Log("user_id" + Globals.userID + "tour id " + Globals.tournamentId);
		// "reset" sends zeros for all four stats; an unmatched name sends only the user and
		// tournament ids.
		switch (fieldName)// according to fieldNames string is appended get send to API
		{
		case "all":
			form.AddField("win", Globals.tournamentMatchWin);
			form.AddField("lose", Globals.tournamentMatchLose);
			form.AddField("draw", Globals.tournamentMatchDraw);
			form.AddField("points", Globals.tournamentPoints);
			break;
		case "reset":// reset
			form.AddField("win", 0);
			form.AddField("lose", 0);
			form.AddField("draw", 0);
			form.AddField("points", 0);
			break;
		case "win":// win
			form.AddField("win", Globals.tournamentMatchWin);
			form.AddField("points", Globals.tournamentPoints);
			break;
		case "lose":// lose
			form.AddField("lose", Globals.tournamentMatchLose);
			form.AddField("points", Globals.tournamentPoints);
			break;
		case "draw":// draw
			form.AddField("draw", Globals.tournamentMatchDraw);
			form.AddField("points", Globals.tournamentPoints);
			break;
		case "points":// update points
			form.AddField("points", Globals.tournamentPoints);
			break;
		}
            Debug.Log("win ------ " + Globals.tournamentMatchWin + "lose ==============" + Globals.tournamentMatchLose);
        StartCoroutine(PostAPI());
	}

	public void GetTournamentLeaderboard()
	{
		AddHeader();
		apiName = "app_getTournamentUserRank";
		url = address + apiName;
		requestName = RequestName.TOURNAMENT_LEADERBOARD;
		form = new WWWForm();
		form.AddField("user_id", Globals.userID);
		form.AddField("tournament_id", Globals.tournamentId);
        GameObject.FindObjectOfType<MenuScreenHandler>().ClearFieldForLeaderBoard(true);
        StartCoroutine(PostAPI());
	}

	public void GetSponserDetails()
	{
		AddHeader();
		apiName = "app_AllSponsorsDetails";
		url = address + apiName;
		requestName = RequestName.SPONSER_DETAILS;
		form = new WWWForm();
		form.AddField("tournament_id", Globals.tournamentId);
		StartCoroutine(PostAPI());
	}

	// posting the API and checking for any error
	IEnumerator PostAPI()
    {
		RequestName request = requestName;// this request's own name and connection: another request may start meanwhile
		WWW www;// www class that creates a connection between unity and website
		// With no header a plain form post is used; otherwise the raw form bytes are sent with the
		// header dictionary.
		if (header == null)
		{
			www = new WWW(url, form);
		}
		else
		{
			www = new WWW(url, form.data, header);
		}

        // Counts seconds of frame time while waiting, so the limit below is about 1000 seconds of
        // play time rather than a count of frames.
        float elapsedTime = 0.0f;// the time to check 

        while (!www.isDone)// check w.w.w connection 
        {
            elapsedTime += Time.deltaTime;
            // Leaving the loop before isDone makes the check below report "Request timed out".
            if (elapsedTime >=1000.0F)

            {
                break;

            }

            yield return null;
        }
        // Restores this request's own name, since another request started while waiting may have
        // replaced the shared field.
        requestName = request;

        // Both a timeout and a reported connection or HTTP error end here; the connection is
        // disposed and the reply is not parsed.
        if (!www.isDone || !string.IsNullOrEmpty(www.error))// isDone will false if no reponse comes for secific time
        {

            ErrorHandling(www.isDone ? www.error : "Request timed out");// .error its an string(default) that gives you the info. whether there is error or not.
            www.Dispose();
            yield break;

        }
        // Copied into the shared field before disposal, since the WWW object can't be read
        // afterwards.
        response = www.text;// response -> will have all the data which is send by the API after calling it. 
        www.Dispose();
        StopCoroutine(PostAPI());

        Debug.Log(" ==================\n" + response + "\n==================" + requestName);

		// A completed logout skips parsing; every other reply goes through ValidateSystemApis.
		if (requestName == RequestName.LOGOUT)
		{

			UpdateProfileDetailsAfterLogout();

		}
		else
		{
			ValidateSystemApis();
		}

	}

	//after normal logout....
	private void UpdateProfileDetailsAfterLogout()
	{
		// Steps run in order: end the social session, show loading, destroy the Connection object,
		// reset the user globals, then write them to the database and refresh the menu. The
		// database calls must follow the resets so they save the guest values.
		GameObject.Find("FacebookObject").GetComponent<FacebookInvite>().GetFBLogout();
		GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(true);
		Destroy(GameObject.FindObjectOfType<Connection>().gameObject);

		Globals.isLoggedin = false;
		Globals.email = string.Empty;
		Globals.userName = "Guest User";
		Globals.acessToken = string.Empty;
		Globals.userID = 0;

		Globals.coins = 0;
		Globals.points = 0;
		Globals.wins = 0;
		Globals.loses = 0;
		Globals.draws = 0;
		Globals.rank = "00";
		Globals.avatarName = "Pic_Image";

		GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp("logout successful.");

		GameObject.FindObjectOfType<Db_Manager>().updateUserDetails();
		GameObject.FindObjectOfType<Db_Manager>().updateProfileData("all");
		GameObject.FindObjectOfType<MenuScreenHandler>().SetValues();
		GameObject.FindObjectOfType<MenuScreenHandler>().ManageLogout();
	}

	/// <summary>
	/// Parses the reply as JSON with "status", "message" and optional "data" keys and branches on
	/// status and requestName. A status other than "success" or "failure" does nothing.
	/// </summary>
	private void ValidateSystemApis()
    {
		Dictionary<string,object> data=new Dictionary<string,object>();

		// The casts assume status and message are strings in the reply.
		var dict = Json.Deserialize(response) as IDictionary;
		string status = (string)dict["status"];
		string message = (string)dict["message"];

		// data keeps its empty default when the reply has no data, so handlers that only check
		// Count see zero.
		if (dict["data"] != null)
		{
			data = (Dictionary<string,object>)dict["data"];
		}
        if (status.Equals("success"))// if status is true / if we got the results
        {
			if (requestName == RequestName.LOGIN)// for login
            {
                
				// at the end asign user data if ever we need, 
				// will have to use anywhere wheere data will be required
				dataShow = "Login Successful";
				// SetUpLogin stores the new access token first, so the AddHeader call inside
				// GetProfileDetails sends the fresh token.
				SetUpLogin (data);
				GetProfileDetails ();
				// The menu is set up three seconds later with dataShow, giving the profile request
				// time to fill Globals first.
				Invoke ("ShowMenu",3.0f);

			}
			else if (requestName == RequestName.CREATE_USER)// for create user
            {

				setUpRegister (data);
				GameObject.FindObjectOfType<MenuScreenHandler>().ClearField("login");
				dataShow = "Register Successful. Check your email for password.";
				GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp (dataShow);
				GameObject.FindObjectOfType<MenuScreenHandler>().ClearField("register");
			}
            else if(requestName==RequestName.APP_IS_REGISTER)
            {
                Debug.Log("are we register");
                AreWeRegister(data);
            }
            else if (requestName == RequestName.UPDATE_PROFILE)
            {

				// The reply belongs to the opponent's update, so the local profile is left as it
				// is.
				if (settingOtherPlayerData) {
						Debug.Log ("do nothing becuase other player data is updated");
				} else {
						try {
								SetUpProfile (data);
					
								// A "get" reply only refreshes Globals; an "update" reply also
								// saves the avatar to the database and refreshes the menu values.
								if (typeOfUpdateProfile.Equals ("get")) {
								} else {
						
									GameObject.FindObjectOfType<Db_Manager> ().updateProfileData ("profilepic");
									GameObject.FindObjectOfType<MenuScreenHandler> ().SetValues ();
								}
						} catch (Exception e) {
								Debug.Log (e.Message);
						}
				}

				// Cleared after either branch, so the next UPDATE_PROFILE success is applied to
				// the local player again.
				settingOtherPlayerData = false;
			}
            else if (requestName == RequestName.LEADERBOARD)
            {
               
				SetLeaderBoardProfile(data);
			}
            else if(requestName==RequestName.TOURNAMENT_LEADERBOARD)
            {
                SetTournamentLeaderBoard(data);
            }
            else if(requestName==RequestName.SPONSER_DETAILS)
            {
                SponserDetails(data);
            }
			else if (requestName == RequestName.FORGOT_PASSWORD)
            {
				GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUpMenu("Please check your email for new password");
			}
            else if (requestName == RequestName.CHANGE_PASSWORD)
            {
				GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUpMenu("Your password is successfully updated");
				GameObject.FindObjectOfType<MenuScreenHandler>().ClearField ("changePassword");
			}
			else if (requestName == RequestName.CHECK_USER)
			{
              
				GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);
				dataShow = "Invitation sent to " + Globals.receiverName;
                GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
                GameObject.FindObjectOfType<MenuScreenHandler>().GamePlay();
			}
			else if (requestName == RequestName.SAVE_INVITATION)
			{
                Debug.Log("save_invitation-------------------------neo test ");
				requestName = RequestName.DEFAULT;
				// The DeclineStatus polling started next runs until EnableAiMode or
				// StopCheckInvitationStatus cancels it.
				GameObject.FindObjectOfType<MenuScreenHandlerscene2>().ActiveTimerForD();
                //invitation sent to the player now check the status every 5 sec.
				InvokeRepeating("DeclineStatus", 0.0f, 5.0f);

			}
			else if (requestName == RequestName.INVITATION_RECEIVED)
			{
				// The received invitation is compared with Globals.invitationId before it replaces
				// it.
				SetUpReceivedInvitation(data);
				requestName = RequestName.DEFAULT;
			}
			else if (requestName == RequestName.CONFIRM_REQUEST)
			{
				Globals.senderName = string.Empty;
				Globals.isInvitation = false;
				Globals.isLevelDisable = false;
				// Only a declined invitation restarts the menu's three-second CheckInvitation
				// polling; any other type just returns to DefaultInvite.
				if (Globals.InviteType == Globals.DeclineInvite)
				{

					GameObject.FindObjectOfType<MenuScreenHandler> ().InvokeRepeating ("CheckInvitation", 0.0f, 3.0f);
				}

                Globals.InviteType = Globals.DefaultInvite;
				
			}
			else if (requestName == RequestName.CHECK_INVITATION_STATUS)
			{
				requestName = RequestName.DEFAULT;
				// Only this message text triggers AI mode; other success messages are only logged
				// and polling continues.
				if (message.Contains("Invitation Decline"))
				{
					EnableAiMode();
				}
                Debug.Log("invitation status============================ " + message);
	        }
            //==================
            else if(requestName==RequestName.SEND_FEEDBACK)
            {
				Globals.okayType = "feedback_send";
                Debug.Log("feedback sent");
                Globals.isLevelDisable = false;
                GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);

 			    GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUpMenu("Your feedback has been sent");
            }
			else if(requestName==RequestName.LOGGED_OUT)
			{
                GameObject.FindObjectOfType<MenuScreenHandler>().SetUpLoggedIn();
			}
			else if (requestName == RequestName.GET_TOURNAMENT_DETAILS)
			{
			   Debug.Log("success..1 "+data);

				TournamentDetails(data);
			}
			else if (requestName == RequestName.GET_TOURNAMENT_DETAILS_ONLY)
			{
				Debug.Log("success "+data);
				// The stored id is needed by GetTournamentUserDetailsAndUpdate, which sends
				// Globals.tournamentId.
				Globals.tournamentId = int.Parse(data["id"].ToString());
				Globals.tournamentName = data["tournament_name"].ToString();
	
				GetTournamentUserDetailsAndUpdate();
			}
			else if (requestName == RequestName.UPDATE_OTHER_PLAYER_DATA) {
				Debug.Log ("UPDATE_OTHER_PLAYER_DATA success");
			}
			else if (requestName == RequestName.GET_TOURNAMENT_STATUS)
			{
				Debug.Log ("success "+data);
				SetTournamentStatus (data);
			}
			else if (requestName == RequestName.REGISTER_TOURNAMENT)
			{
				typeOfTournamentUser = "NewUser";
				SetAfterRegister (data);
			}
			else if (requestName == RequestName.GET_TOURNAMENT_USER_DETAILS)
			{
				Debug.Log ("get values");
				UserTournamentDetails (data);
			}
			else if (requestName == RequestName.GET_TOURNAMENT_USER_DETAILS_UPDATE)
			{
				Debug.Log ("get values");
				// Worked example: server lose 2 and points 30 with "UserPoints" 5 in PlayerPrefs
				// give lose 3 and points 35, which UpdateTournamentUserDetails("lose") then sends.
				Globals.tournamentMatchWin =int.Parse ( data["win"].ToString ());
				Globals.tournamentMatchLose =int.Parse ( data["lose"].ToString ());
				Globals.tournamentMatchDraw =int.Parse ( data["draw"].ToString ());
				Globals.tournamentPoints =int.Parse ( data["points"].ToString ());
                Globals.tournamentMatchLose += 1;
                Globals.tournamentPoints += PlayerPrefs.GetInt("UserPoints");
				UpdateTournamentUserDetails ("lose");
			}
			else if (requestName == RequestName.SET_TOURNAMENT_USER_DETAILS)
			{
				Debug.Log ("set values");
				// The menu handler may not exist in the current scene, so it is looked up before
				// hiding the loading indicator.
				if (GameObject.FindObjectOfType<MenuScreenHandler> () != null)
				{// if within menus then
					GameObject.FindObjectOfType<MenuScreenHandler> ().ToggleLoading (false);
				}
				// Only after a fresh registration does this reply lead to reloading the user's
				// tournament stats; afterwards the flag returns to "User".
				if (typeOfTournamentUser.Equals ("NewUser"))
				{
					GetTournamentUserDetails ();
					typeOfTournamentUser = "User";
				}
			}
			else if (requestName == RequestName.APP_VERSION)
			{
				CheckVersionNumber (data);
			}
		}
		else if (status.Equals("failure"))
        {
			if (requestName == RequestName.LOGIN)
			{
				GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);
				Debug.Log("Failure Case " + message);
				// The exact server message selects the already-logged-in popup, whose "LoggedOut"
				// type is passed to the menu; any other message is shown as sent.
				if (message == "You've already logged-in from other device")
				{
					GameObject.FindObjectOfType<MenuScreenHandler>().ShowLoginPopUp("Your are already logged-in \n in other device.", "LoggedOut");
				}
				else
				{
					dataShow = message;
					GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
					GameObject.FindObjectOfType<MenuScreenHandler>().ClearField("login");
				}
			}
			else if (requestName == RequestName.INVITATION_RECEIVED)
			{
                Debug.Log("failure______________________save invitation");
            }
			else if (requestName == RequestName.UPDATE_PROFILE)
			{
				dataShow = "check connection";
				GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
			}
			else if (requestName == RequestName.CREATE_USER)
			{
				GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);
				dataShow = message;
				GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
			}
			else if (requestName == RequestName.FORGOT_PASSWORD)
			{
				dataShow = message;
				GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
			}
            else if(requestName==RequestName.APP_IS_REGISTER)
            {
				Debug.Log("failure register");
				// Any APP_IS_REGISTER failure clears the registration flag and saves it; only a
				// message containing "Out from the tournament" also marks the player out and hides
				// the user details panel.
				if (message.Contains("Out from the tournament"))
				{
					Debug.Log("failure register out from the tournament");
					Globals.mytournamentStatus = "out";
				    GameObject.FindObjectOfType<MenuScreenHandler> ().TournamentDetailsPanel.SetActive (true);
					GameObject.FindObjectOfType<MenuScreenHandler>().TournamentDetailsPanel.transform.Find("UserDetails").gameObject.SetActive(false);
				}
				Globals.isRegisterForTournament = false;
				GameObject.FindObjectOfType<Db_Manager> ().UpdateTournamentDetailsInDb ("register");
            }
            else if (requestName == RequestName.CHANGE_PASSWORD)
            {
				dataShow = message;
				GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
			}
			else if (requestName == RequestName.LEADERBOARD)
			{
				dataShow = message;
				GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
			}
			else if(requestName==RequestName.TOURNAMENT_LEADERBOARD)
            {
                dataShow = message;
                Debug.Log("show leader board error message");
                GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
            }
            else if (requestName == RequestName.SAVE_INVITATION)
			{
				dataShow = message;
				GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
			}
			else if (requestName == RequestName.CHECK_USER)
			{
				GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);
				dataShow = "Invalid username. Try again !";
                GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp(dataShow);
                GameObject.FindObjectOfType<MenuScreenHandler>().PlaceBetPanel.gameObject.SetActive(true);
                GameObject.FindObjectOfType<MenuScreenHandler>().ClearField("invite");

			}
			else if (requestName == RequestName.GET_TOURNAMENT_DETAILS)
			{
				Debug.Log ("failure GET_TOURNAMENT_DETAILS "+message+"________"+data);
				HandleFailureRequest (message, data);
			}
			else if (requestName == RequestName.GET_TOURNAMENT_DETAILS_ONLY)
			{
				Debug.Log ("failure "+message);
				PlayerPrefs.SetInt("Lost",1);
			}
			else if (requestName == RequestName.CHECK_INVITATION_STATUS)
			{
				Debug.Log ("still waiting for user to response");
			}
			else if (requestName == RequestName.GET_TOURNAMENT_STATUS)
			{
				Globals.tournamentType = "norecord";
				Debug.Log ("failure-------------------------------------------------------------------------------------------------------------- "+message);
			}
			else if (requestName == RequestName.REGISTER_TOURNAMENT)
			{
				Debug.Log ("failuer "+message);
				// The message must match exactly; an already registered user is treated as
				// registered, saved and shown their details, as on success.
				if (message.Equals ("User already register for this tournament"))
				{
					GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("You are already register for this tournament");
					if (Globals.language == Globals.Language.SWAHILI)
					{
						GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("Umesha jisajili kwenye shindano");
					}
					Globals.isRegisterForTournament = true;
					GameObject.FindObjectOfType<Db_Manager> ().UpdateTournamentDetailsInDb ("register");
					Debug.Log("already register");
					GameObject.FindObjectOfType<MenuScreenHandler> ().ShowUserTournamentDetails ();
				}
				else if (message.Equals ("this tournament not is available"))
				{
					GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("Tournament has already started.");
				}
			}
		}
    }

    /// <summary>
    /// Stops the DeclineStatus polling and the invite timer, then asks the Connection object to
    /// load an AI game.
    /// </summary>
    private void EnableAiMode()
    {
        CancelInvoke("DeclineStatus");
        GameObject.FindObjectOfType<MenuScreenHandlerscene2>().StopInviteTimer();
        GameObject.FindObjectOfType<Connection>().LoadAIGame();
    }

	/// <summary>
	/// Compares the text under data["version"]["Android version"] with Globals.appVersionNumber;
	/// any difference, newer or older, opens the update popup.
	/// </summary>
	private void CheckVersionNumber(Dictionary<string,object>data)
	{
		Debug.Log ("version data " + data);
		Dictionary<string,object>versionData=data["version"] as Dictionary<string,object>;
		if (Globals.appVersionNumber!=versionData["Android version"].ToString())
		{
			GameObject.FindObjectOfType<MenuScreenHandler> ().UpdateAppPopUpWindow ();
		}

	}

    /// <summary>
    /// Cancels the DeclineStatus polling from outside, for example when the invite is dropped.
    /// </summary>
    public void StopCheckInvitationStatus()
    {
        CancelInvoke("DeclineStatus");
    }

    /// <summary>
    /// Reached only on success, so the player is marked registered and the flag is saved; the data
    /// argument is not read.
    /// </summary>
    private void AreWeRegister(Dictionary<string,object>data)
    {
        Globals.isRegisterForTournament = true;
        GameObject.FindObjectOfType<Db_Manager> ().UpdateTournamentDetailsInDb ("register");
    }

    IEnumerator ManageTournamentDetails(string msg)
	{
		// The 2.5 second wait gives this status request, and the registration check it may start,
		// time to update Globals before they are read; nothing checks that they have returned.
		GetTournamentStatus ();
		yield return new WaitForSeconds (2.5f);

		GameObject.FindObjectOfType<MenuScreenHandler> ().ToggleLoading (false);
		// A message containing "Running Tournament" with status 1 either loads the registered
		// user's stats or, for an unregistered user, sets "norecord" and shows the already-started
		// popups; other statuses set "stop".
		if (msg.Contains ("Running Tournament"))
		{
			if (Globals.tournamentStatus == 1)
			{// status showing in progress
				if (Globals.isRegisterForTournament)
				{
					GetTournamentUserDetails ();
                    Debug.Log("no more work");
				}
				else
				{
                    Debug.Log("Globals.tournamentType = norecord");
					Globals.tournamentType = "norecord";//first time 
					GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("Tournament has already started.");
					if (Globals.mytournamentStatus.Equals("out"))
					{
						if (Globals.language == Globals.Language.ENGLISH)
						{
							GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("You are eliminated from the "+Globals.tournamentName);
						}
						else {
							GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("Umeondolewa kwenye "+Globals.tournamentName);
						}
					}
				}
			}
			else
			{
                Debug.Log("Globals.tournamentType = stop");
                Globals.tournamentType = "stop";
				GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("No available Tournaments.");
				if (Globals.outFromtournament)
				{
					if (Globals.language == Globals.Language.ENGLISH)
					{
						GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("You are eliminated from the "+Globals.tournamentName);
					}
					else {
						GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("Umeondolewa kwenye "+Globals.tournamentName);
					}
				}
			}
		}
		else
		{
            Debug.Log("correctly out from tournamwent");
            Globals.tournamentType = "stop";
			GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("Tournament has ended \n wait for new tournament.");
		}
    }

	/// <summary>
	/// Called for a GET_TOURNAMENT_DETAILS failure; when the reply still carries tournament data,
	/// it is stored and saved before the status follow-up runs, otherwise only the follow-up runs.
	/// </summary>
	private void HandleFailureRequest(string msg,Dictionary<string,object>data)
	{
		
		if (data.Count != 0)
		{
			Debug.Log ("failure data revceived for toruenament");
			Globals.tournamentId = int.Parse (data["id"].ToString ());
			Globals.tournamentName = data["tournament_name"].ToString ();


			DateTime startDate = DateTime.Parse (data["start_date"].ToString ());
			DateTime endDate = DateTime.Parse (data["end_date"].ToString ());
			// Example: month 3 and day 5 give "March 5," followed by the year with no space after
			// the comma.
			Globals.tournamentStartDate = month [startDate.Month - 1].ToString () + " " + startDate.Day + "," + startDate.Year;
			Globals.tournamentEndDate = month [endDate.Month - 1].ToString () + " " + endDate.Day + "," + endDate.Year;

		    Globals.tournamentWinnerGiftName = data["winner_gift"].ToString ();
			Globals.tournamentWinnerGiftImageLink = data["gift_full_image"].ToString ();
			Globals.tournamentSponserImageLink = data["sponser_full_image"].ToString ();
			GameObject.FindObjectOfType<Db_Manager> ().UpdateTournamentDetailsInDb ("TournamentDetails");
		}
        
        StartCoroutine(ManageTournamentDetails(msg));
		
	}

    private void OnGUI1()
    {
        GUI.Label(new Rect(0, 0, 1000, 1000), _txt);
    }

    string _txt = "Start";
    // error handling : checking for server errors
	void ErrorHandling(string error)
    {
		// The menu handler may be absent outside the menu scene, so every use here is guarded
		// except the unauthorized branch.
		if (GameObject.FindObjectOfType<MenuScreenHandler>() != null)
		{
			
			GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);
		}

		// A popup asking to check the connection is shown only when the device reports no network
		// at all.
		if (CheckNetConnectivity()==false)
         {
			if(GameObject.FindObjectOfType<MenuScreenHandler>()!=null)
			GameObject.FindObjectOfType<MenuScreenHandler>().SetConnectionCheckPopUp();
        }
        _txt = _txt + error + "\n";//change the text

        Debug.Log("<<<<>>>>>>>>>> " + error);

        // "unauthorized" is matched in any letter case, "No authentication" only exactly; either
        // one logs the user out and resets local state as a normal logout does.
        if (error.ToLower().Contains("unauthorized") || error.Contains("No authentication"))// unauhtorized popup comes or no authntication then 
		//logoutd done and go to login screen
        {
            Globals.unAuthorizedError = true;
            Debug.Log("Error while calling API" + error);
			GameObject.FindObjectOfType<MenuScreenHandler>().ManageLogout();
            UpdateProfileDetailsAfterLogout();

        }
        else if(error.Contains("unreachable"))
        {
            Debug.Log("network not connect.... connection retry popup 1");
        }
    }
    //------------------------------USER MANAGEMENT---------------------
    #region  USER MANAGEMENT

    public bool CheckNetConnectivity()
    {
        // Uses only the device's reachability flag, so a network without a working server still
        // counts as connected.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

	/// <summary>
	/// Run by Invoke three seconds after a successful login; it shows whatever dataShow holds at
	/// that moment.
	/// </summary>
	void ShowMenu()
	{
		GameObject.FindObjectOfType<MenuScreenHandler>().SetUpAfterLogin ();
		GameObject.FindObjectOfType<MenuScreenHandler>().ShowPopUp (dataShow);
	}

   
    /// <summary>
    /// Copies the session fields from the login reply into Globals, creates the Connection object
    /// through the menu and saves the user row.
    /// </summary>
    void SetUpLogin(Dictionary<string,object>data)
	{
		Debug.Log ("username "+data["userName"].ToString ());
		Globals.userID = int.Parse (data["userId"].ToString ());
		Globals.userName = data["userName"].ToString ();
		Globals.email = data["emailId"].ToString ();
		// Later AddHeader calls read this value, so every authorized request depends on it.
		Globals.acessToken = data["accessToken"].ToString ();
		Debug.Log ("access token received");
		Globals.isLoggedin = true;
		Debug.Log ("loggin  "+Globals.userName);	
		GameObject.FindObjectOfType<MenuScreenHandler>().CreateConnectionObject ();
		GameObject.FindObjectOfType<Db_Manager>().updateUserDetails();
	}

	/// <summary>
	/// The reply is compared with the last stored invitation: the same id means that invitation was
	/// already handled, so the room is cleared; a new id is stored and shown.
	/// </summary>
	private void SetUpReceivedInvitation(Dictionary<string,object>data)
	{
		if (Globals.invitationId == int.Parse (data["invitationId"].ToString ()))
		{
			Debug.Log ("This invitation is already declined "+Globals.invitationId);
			Globals.roomId =0;
			Globals.isInvitation=false;
		}
		else {
			Debug.Log ("-------------------new invitation received");
			Globals.senderName=data["senderName"].ToString ();
			Globals.roomId =int.Parse (data["roomId"].ToString ());
			Globals.invitationId =int.Parse (data["invitationId"].ToString ());
			Globals.BetAmmount =int.Parse (data["coins"].ToString ());
			GameObject.FindObjectOfType<MenuScreenHandler>().ShowInvitationReceived();
		}
	}

	/// <summary>
	/// Clears every tournament global before a different tournament is stored.
	/// </summary>
	private void ResetValues()
	{
		Globals.tournamentId = 0;
		Globals.tournamentName = string.Empty;
		Globals.isRegisterForTournament = false;
		Globals.tournamentMatchWin = 0;
		Globals.tournamentMatchLose = 0;
		Globals.tournamentMatchDraw = 0;
		Globals.tournamentPoints = 0;
		// Status 3 is the value this reset leaves in place until the server sends a status.
		Globals.tournamentStatus = 3;
		Globals.tournamentSponserImageLink=string.Empty;
		Globals.tournamentWinnerGiftImageLink=string.Empty;
		Globals.tournamentWinnerGiftName=string.Empty;
		Globals.tournamentStartDate=string.Empty;
		Globals.tournamentEndDate=string.Empty;
	}

	/// <summary>
	/// Resets the stored tournament fields only when the received id differs, e.g. stored 4 and
	/// received 5; the same id keeps the user's stats.
	/// </summary>
	void TournamentDetails(Dictionary<string,object>data)
	{
		if (Globals.tournamentId != int.Parse (data["id"].ToString ()))
		{
			ResetValues ();
		}
		//assign values and update database
		Globals.tournamentId = int.Parse (data["id"].ToString ());
		Globals.tournamentName = data["tournament_name"].ToString ();


		DateTime startDate = DateTime.Parse (data["start_date"].ToString ());
		DateTime endDate = DateTime.Parse (data["end_date"].ToString ());
		Globals.tournamentStartDate = month [startDate.Month - 1].ToString () + " " + startDate.Day + "," + startDate.Year;
		Globals.tournamentEndDate = month [endDate.Month - 1].ToString () + " " + endDate.Day + "," + endDate.Year;

		Globals.tournamentWinnerGiftName = data["winner_gift"].ToString ();
		Globals.tournamentWinnerGiftImageLink = data["gift_full_image"].ToString ();
	    Globals.tournamentSponserImageLink = data["sponser_full_image"].ToString ();
		GameObject.FindObjectOfType<Db_Manager> ().UpdateTournamentDetailsInDb ("TournamentDetails");
		GameObject.FindObjectOfType<MenuScreenHandler> ().ShowTournamentDetails ();
	}
	/// <summary>
	/// Stores the status and saves it; any status other than 2 starts the registration check.
	/// </summary>
	void SetTournamentStatus(Dictionary<string,object>data)
	{
		Globals.tournamentStatus = int.Parse (data["status"].ToString ());
		Debug.Log ("status "+Globals.tournamentStatus);
		GameObject.FindObjectOfType<Db_Manager> ().UpdateTournamentDetailsInDb ("status");
		if (Globals.tournamentStatus != 2)
		{
			AreWeRegsiter ();
		}
		// TournamentWork runs only while the menu handler exists and its "UserDetails" panel is
		// active.
		if((FindObjectOfType<MenuScreenHandler>()!=null))
        {
            if (NGUITools.GetActive(GameObject.FindObjectOfType<MenuScreenHandler>().TournamentDetailsPanel.transform.Find("UserDetails").gameObject))
            {
                GameObject.FindObjectOfType<MenuScreenHandler>().TournamentWork();
            }
        }
      
	}

	/// <summary>
	/// Marks the user registered with type "firstime", saves it, hides the details panel and shows
	/// a popup in the chosen language.
	/// </summary>
	void SetAfterRegister(Dictionary<string,object>data)
	{
        Globals.isRegisterForTournament = true;
        Globals.tournamentType = "firstime";
        GameObject.FindObjectOfType<Db_Manager> ().UpdateTournamentDetailsInDb ("register");
        GameObject.FindObjectOfType<MenuScreenHandler>().TournamentDetailsPanel.transform.Find("Details").gameObject.SetActive(false);
        GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);
        if (Globals.language == Globals.Language.SWAHILI)
        {
			GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("Umefanikiwa kujisajili kwenye \n "+Globals.tournamentName);
		}
		else {
			GameObject.FindObjectOfType<MenuScreenHandler> ().ShowPopUpMenu ("You are successfully registered for the \n "+Globals.tournamentName);
		}
	}

	/// <summary>
	/// Copies the four tournament stats from the reply, saves them all and shows them.
	/// </summary>
	void UserTournamentDetails(Dictionary<string,object>data)
	{
		Globals.tournamentMatchWin = int.Parse (data["win"].ToString ());
		Globals.tournamentMatchLose = int.Parse (data["lose"].ToString ());
            Debug.Log("<lose check>" + Globals.tournamentMatchLose);
		Globals.tournamentMatchDraw = int.Parse (data["draw"].ToString ());
		Globals.tournamentPoints = int.Parse (data["points"].ToString ());
		GameObject.FindObjectOfType<Db_Manager> ().UpdateTournamentDetailsInDb ("all");
		GameObject.FindObjectOfType<MenuScreenHandler>().ShowUserTournamentDetails ();
		Debug.Log ("win ----  "+Globals.tournamentMatchWin+"lose "+Globals.tournamentMatchLose);
	}

    #region Register validation
    /// <summary>
    /// Switches from the registration panel back to the login panel; the data argument is not read.
    /// </summary>
    public void setUpRegister(Dictionary<string,object>data)
	{
		GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);
		GameObject.FindObjectOfType<MenuScreenHandler>().loginPanel.SetActive(true);
		GameObject.FindObjectOfType<MenuScreenHandler>().RegisterPanel.SetActive(false);
	}
	/// <summary>
	/// Every listed key must be in the reply, since each is read without a check.
	/// </summary>
	void SetUpProfile(Dictionary<string,object>data)
	{
        Debug.Log("SetUpProfile _________get");
		Globals.coins = int.Parse (data["coins"].ToString ());
		Globals.avatarName = data ["avatar_name"].ToString ();
		Globals.points = int.Parse (data["points"].ToString ());
		// The rank text is converted to the current language before it is stored.
		Globals.rank = LanguageChangerWhenLeaderBoardLoad (data["rank"].ToString ());
		Globals.wins = int.Parse (data["win"].ToString ());
		Globals.loses = int.Parse (data["lose"].ToString ());
        Globals.draws = int.Parse (data["draw"].ToString ());
        Globals.tournamentWins = int.Parse(data["tournament_win"].ToString());
        GameObject.FindObjectOfType<Db_Manager> ().updateProfileData ("all");
		GameObject.FindObjectOfType<MenuScreenHandler> ().SetProfileData ();
		GameObject.FindObjectOfType<Db_Manager> ().updateProfileData ("all");
	}

	#endregion

	/// <summary>
	/// Fills the leaderboard from numbered entries; if the user is not among them, the user's own
	/// row is added from "user_rank" at the current_rank position.
	/// </summary>
	void SetLeaderBoardProfile(Dictionary<string,object>data)
	{
		int check = 0;
		GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);
		Dictionary<string, object> profile = new Dictionary<string, object>();
        GameObject.FindObjectOfType<MenuScreenHandler>().ClearFieldForLeaderBoard(false);
        // data holds entries "0" to "n-1" plus "user_rank", so Count - 1 is the number of numbered
        // rows; keys "0", "1", "2" and "user_rank" give Count 4 and rows 0 to 2.
        for (int x = 0; x < data.Count - 1; x++)
		{
			profile = data [x.ToString ()] as Dictionary<string, object>;
				string rank=	LanguageChangerWhenLeaderBoardLoad (profile ["rank"].ToString ());
			GameObject.FindObjectOfType<MenuScreenHandler>().SettingLeaderBoard
			(profile["userName"].ToString(),
				rank , int.Parse(profile["win"].ToString()), int.Parse(profile["points"].ToString()), x);

			// Names are compared ignoring case, so "Sam" and "sam" count as the same user.
			if (profile["userName"].ToString().ToLower()==Globals.userName.ToLower())
			{
				check = 1;
			}
		}
            if (check == 0)
            {

                profile = data["user_rank"] as Dictionary<string, object>;
                Globals.myInitialRank = int.Parse(profile["current_rank"].ToString());
			string rank=	LanguageChangerWhenLeaderBoardLoad (profile ["rank"].ToString ());
			GameObject.FindObjectOfType<MenuScreenHandler> ().SettingLeaderBoard (Globals.userName, rank,
                    int.Parse(profile["win"].ToString()), int.Parse(profile["points"].ToString()), int.Parse(profile["current_rank"].ToString()));
            }
        
        Debug.Log("exits " + check);
		
	}

	/// <summary>
	/// Maps the six rank names between the two languages in the direction of Globals.language; a
	/// name not in the table is returned unchanged.
	/// </summary>
	private string LanguageChangerWhenLeaderBoardLoad(string rank)
	{
		if (Globals.language == Globals.Language.ENGLISH)
		{
			if (rank == "Mjuzi")
			{
				return "Professional";
			}
			else if (rank == "Bingwa")
			{
				return "Legend";
			}
			else if (rank == "Mtaalam")
			{
				return "Master";
			}
			else if (rank == "Mgeni")
			{
				return "Beginner";
			}
			else if (rank == "Mwaminifu")
			{
				return "Expert";
			}
			else if (rank == "Mfalme")
			{
				return "Royalty";
			}
            else
            {
                Debug.Log("0000000000000000000000000000000000");
            }
		}
		else {
            Debug.Log(rank);
			if (rank == "Professional")
			{
				return "Mjuzi";
			}
			else if (rank == "Legend")
			{
				return "Bingwa";
			}
			else if (rank == "Master")
			{
				return "Mtaalam";
			}
			else if (rank == "Beginner")
			{
				return "Mgeni";
			}
			else if (rank == "Expert")
			{
				return "Mwaminifu";
			}
			else if (rank == "Royalty")
			{
				return "Mfalme";
			}
		}
		return rank;
	}

	/// <summary>
	/// Same layout as the main leaderboard, with lose and draw counts in each row.
	/// </summary>
	void SetTournamentLeaderBoard(Dictionary<string,object>data)
	{
		Debug.Log ("tournament leaderboard");
		int check = 0;
		GameObject.FindObjectOfType<MenuScreenHandler>().ToggleLoading(false);
		Dictionary<string,object>profile=new Dictionary<string,object>();
		GameObject.FindObjectOfType<MenuScreenHandler>().ClearFieldForLeaderBoard(true);
        for(int x=0;x<data.Count-1;x++)
		{
			profile = data [x.ToString ()] as Dictionary<string, object>;
			
				Debug.Log ("for loop");
				GameObject.FindObjectOfType<MenuScreenHandler>().SettingTournamentLeaderBoard
			(profile["userName"].ToString(),int.Parse(profile["win"].ToString()),int.Parse(profile["lose"].ToString()),int.Parse(profile["draw"].ToString()),
				int.Parse(profile["points"].ToString()), x);
			if (profile["userName"].ToString().ToLower()==Globals.userName.ToLower())
			{
				check = 1;
				Debug.Log ("if exists");
			}
		}
		if (check == 0)
		{

			profile = data["user_rank"] as Dictionary<string, object>;
			Globals.myTournamentInitialRank = int.Parse (profile["current_rank"].ToString ());
		    // The stored rank is current_rank + 1, while the displayed row is placed at
		    // current_rank itself: current_rank 14 stores 15 and places the row at 14.
		    Globals.myTournamentInitialRank += 1;
			GameObject.FindObjectOfType<MenuScreenHandler>().SettingTournamentLeaderBoard
		(Globals.userName,int.Parse(profile["win"].ToString()), int.Parse(profile["lose"].ToString()), int.Parse(profile["draw"].ToString()),
				int.Parse(profile["points"].ToString()),int.Parse(profile["current_rank"].ToString()));
			Debug.Log ("if not exists "+int.Parse(profile["current_rank"].ToString()));
		}
		Debug.Log("data of leaderboard "+profile["userName"].ToString());
	}

    /// <summary>
    /// Appends each sponsor's image and website to the two lists at the same index, then starts the
    /// rotation with a stored counter of 1 if none exists.
    /// </summary>
    private void SponserDetails(Dictionary<string,object>data)
    {
        List<object> sponsors = data["Sponsor"] as List<object>;
        foreach (var item in sponsors)
        {   
            Dictionary<string, object> sponsor = item as Dictionary<string, object>;
            sponserImageUrl.Add(sponsor["imageUrl"].ToString());
            sponserWebsiteUrl.Add(sponsor["websiteUrl"].ToString());
        }
        if (PlayerPrefs.HasKey("sponserValue1") == false)
        {
            PlayerPrefs.SetInt("sponserValue1", 1);
        }
        ChangeSponserLogo();  
    }

    /// <summary>
    /// Moves a one-based counter saved in PlayerPrefs to the next sponsor and shows it. With three
    /// sponsors the counter goes 1→2→3→1; a stored 1 shows index 1.
    /// </summary>
    public void ChangeSponserLogo()
    {
        
        // With no sponsors loaded, an empty string is passed so the menu shows no logo.
        if (sponserImageUrl.Count == 0)
        {
            GameObject.FindObjectOfType<MenuScreenHandlerscene2>().LoadSponserLogo(string.Empty);
            return;
        }
        int sponserNumber=PlayerPrefs.GetInt("sponserValue1");
        // A counter at or above the list size wraps to 1, which also covers a list that shrank
        // since the last saved value.
        if(sponserNumber>=sponserImageUrl.Count)
        { sponserNumber = 1; }
        else
        {
            sponserNumber = sponserNumber + 1;
        }
        Globals.tournamentSponserAdsImageLink=sponserImageUrl[sponserNumber-1];
        
        GameObject.FindObjectOfType<MenuScreenHandlerscene2>().LoadSponserLogo(sponserWebsiteUrl[sponserNumber - 1]);
        PlayerPrefs.SetInt("sponserValue1",sponserNumber);
    }
    #endregion
}

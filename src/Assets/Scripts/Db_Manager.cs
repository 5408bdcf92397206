/*
 * Unity component that moves player data between the local SQLite database and the static Globals
 * fields. getData loads the stored rows into Globals, choosing guest defaults when the stored user
 * is not logged in. The update methods go the other way, passing Globals values or a field name to
 * DataService, which rewrites the single row of each table.
 */
using UnityEngine;
using System.Collections.Generic;  

public class Db_Manager : MonoBehaviour
{ 
	/// <summary>
	/// The database is opened, and copied in on first run, as soon as this component instance is
	/// created, before Start.
	/// </summary>
	DataService dService = new DataService ("Albastinit.db");   


	void Start ()
	{    
	}  
	//Get data from Db
	public void getData(){   

		//Check user's logged in status 
		List <UserDetails> user = dService.getAllRecords (); 
		// Assumes the UserDetails table holds at least one row; the login flag stored there
		// decides which branch fills Globals.
		Globals.isLoggedin = user[0].IsLoggedIn;    
		Debug.Log ("gatdata  -----------------------------------"); 

		if (Globals.isLoggedin) {
	
			//Getting user details
			Globals.email = user [0].Email;
			Globals.userName = user [0].UserName;
			Globals.acessToken = user [0].AccessToken;
			Globals.userID = user [0].UserId; 
			Globals.musicState = user [0].Music;   
			Globals.soundState = user [0].Sound;
		
		
			//Getting Profile details
			Globals.rank = dService.getProfileDetails () [0].Rank;
			Globals.coins = dService.getProfileDetails () [0].CoinsCount;
			Globals.points = dService.getProfileDetails () [0].PointsCount;
			Globals.avatarName = dService.getProfileDetails () [0].ProfilePic;
			Globals.wins = dService.getProfileDetails () [0].Wins;
			Globals.loses = dService.getProfileDetails () [0].Loses;
			Globals.draws = dService.getProfileDetails () [0].Draws;
			Globals.tournamentWins = dService.getProfileDetails () [0].TournamentWins;      
			Debug.Log ("gatdata  -----------------------------------++++++++++++++++++++++++++++"); 
  
			//Getting tounrment details
			Globals.tournamentId = (dService.getTournamentDetails () [0].TournamentId);  
			Globals.tournamentName = (dService.getTournamentDetails () [0].TournamentName);  
			Globals.isRegisterForTournament = (dService.getTournamentDetails () [0].IsRegister);
			Globals.tournamentMatchWin = (dService.getTournamentDetails () [0].TournamentWin);
			Globals.tournamentMatchLose = (dService.getTournamentDetails () [0].TournamentLose);
			Globals.tournamentMatchDraw = (dService.getTournamentDetails () [0].TournamentDraw);
			Globals.tournamentStartDate = (dService.getTournamentDetails () [0].TournamentStartDate);
			Globals.tournamentEndDate = (dService.getTournamentDetails () [0].TournamentEndDate);  
			Globals.tournamentStatus = (dService.getTournamentDetails () [0].TournamentStatus);
			Globals.tournamentSponserImageLink =(dService.getTournamentDetails () [0].Sponser_Logo);   
			Globals.tournamentPoints = (dService.getTournamentDetails () [0].TournamentPoints);
			Globals.tournamentWinnerGiftImageLink = (dService.getTournamentDetails () [0].Gift_Image);
			Globals.tournamentWinnerGiftName = (dService.getTournamentDetails () [0].Gift_Name); 
			// The device token is restored only for a logged-in user; the guest branch leaves
			// Globals.deviceToken as it was.
			Globals.deviceToken = user [0].DeviceToken;   

			Debug.Log("id---------------------------"+dService.getTournamentDetails () [0].TournamentId+"register "+Globals.isRegisterForTournament);

		} else {
			//Getting user details
			Globals.email = string.Empty;
			// A guest gets an empty email and token, user id 0, zeroed stats and a name picked by
			// the current language. Tournament fields in Globals are not touched.
			if (Globals.language == Globals.Language.ENGLISH) {
				Globals.userName = "Guest User";
			} else {
				Globals.userName = "MGENI"; 
			}

			Globals.acessToken = string.Empty;
			Globals.userID = 0;  
			// Music and sound settings are kept from the stored row even for a guest.
			Globals.musicState = user [0].Music;
			Globals.soundState = user [0].Sound;
			

			//Getting Profile details
			Globals.coins = 0;
			Globals.wins = 0;
			Globals.loses = 0;
			Globals.points = 0;
			Globals.draws = 0;
			Globals.tournamentWins = 0;
			Globals.rank = string.Empty;
			Globals.avatarName = "Pic_Image";

		}


	} 

	public List <UserDetails> getUserDetails(){  
		return dService.getAllRecords();   
	}

	public void updateUserDetails(){
		// Writes the current Globals values into the first UserDetails row; the device token is
		// saved separately through UpdateDeviceToken.
		dService.updateUserDetails (Globals.email, Globals.userName, Globals.isLoggedin, Globals.acessToken, Globals.userID, Globals.musicState, Globals.soundState);
	}

	void UpdateTournamentDetails(){
		// Refreshes only the tournament id, registration flag and dates in Globals from the stored
		// row.
		Globals.tournamentId =(dService.getTournamentDetails () [0].TournamentId);  
		Globals.isRegisterForTournament = (dService.getTournamentDetails () [0].IsRegister);
		Globals.tournamentStartDate = (dService.getTournamentDetails () [0].TournamentStartDate);
		Globals.tournamentEndDate = (dService.getTournamentDetails () [0].TournamentEndDate);    
		Debug.Log ("final id------------------------- "+Globals.tournamentId);
	}

	//On Login Scene - After loogin update device token
	public void UpdateDeviceToken(string deviceToken){
		dService.UpdateDeviceToken (deviceToken);
	}

	//Update profile details
	public void updateProfileData(string fieldName){   
		Debug.Log ("4_updateDb");  
		// fieldName is passed on unchanged and must match a case label in DataService, or the row
		// is written back with nothing changed.
		dService.UpdateInProfileDetials (fieldName);  
	} 

	//Update tournament details
	public void UpdateTournamentDetailsInDb(string fieldName){
		Debug.Log ("234324324updateDb"); 
		dService.UpdateTournamentDetailsIsDB (fieldName);  

	}

	public bool checkMail(){  
		// Returns the constant false.
		return false;
	}


}

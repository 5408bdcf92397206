/*
 * Wraps a sqlite-net connection to a local SQLite file. It reads or rewrites single rows of the
 * UserDetails, ProfileDetails and TournamentDetails tables. The constructor copies a bundled
 * database into the persistent data folder the first time, then opens it. Each update method loads
 * a whole table, changes fields on its first row from arguments or Globals values, and writes that
 * row back by primary key. Every table is therefore expected to hold one row before they run.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic; 
using SQLite;  
using System.Linq;    

public class DataService {

	/// <summary>
	/// Null until the constructor reaches its last step; it stays null if the bundled copy fails to
	/// load.
	/// </summary>
	public SQLiteConnection _connection;   

	public DataService(string DatabaseName){ 

		// Persistent data survives app restarts, so the copy step below only runs when no file is
		// there yet.
		string dbPath = string.Format(@"{0}/{1}", Application.persistentDataPath, DatabaseName);
			
		if(!File.Exists(dbPath)){ 
			Debug.Log("Database not in Persistent path");	   

			// Reads the bundled database from the assets folder inside the application package
			// through a jar URL, which plain File calls cannot open.
			WWW load = new WWW("jar:file://" + Application.dataPath+"!/assets/"+DatabaseName);   
			// Spins until the download completes, so the constructor blocks and the bytes are
			// ready before the file is written.
			while (!load.isDone){} 
			if (load.error != null) {
				Debug.Log("Database not loaded: " + load.error);
				return;
			}
			System.IO.File.WriteAllBytes(dbPath,load.bytes);  

			Debug.Log("Database written");
		}  

		// The Create flag lets the open succeed even when no file exists, giving an empty database
		// without tables.
		_connection = new SQLiteConnection(dbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);  

		CheckConnection (_connection);
	} 

	public void CheckConnection(SQLiteConnection conn){

	}

	//Getting details

	public List<UserDetails> getAllRecords(){  
		//Query returns all the records from the UserDetails table;  
		return _connection.Table<UserDetails> ().ToList ();
	} 

	public List<ProfileDetails> getProfileDetails(){ 
		//Query returns all the records from the ProfileDetails table;  
		return _connection.Table<ProfileDetails> ().ToList (); 
	}

	public List<TournamentDetails> getTournamentDetails(){ 
		//Query returns all the records from the TournamentDetails table;  
		return _connection.Table<TournamentDetails> ().ToList ();
	}
		
	//Insert - registration & login 
	public void updateUserDetails(string email, string userName, bool isLoggedin, string acessToken, int userId, bool music, bool sound){
		 // Only the first row is edited, and an empty table makes user[0] throw. DeviceToken is
		 // left as stored, since it is not among the arguments.
		 List<UserDetails> user = _connection.Table<UserDetails>().ToList ();   

		//Update - When new login/Registration after logout/signout  

		user[0].Email = email;        
		user[0].UserName = userName;        
		user[0].IsLoggedIn = isLoggedin;  
		user[0].AccessToken = acessToken;
		user[0].UserId = userId;
		user[0].Music = music;
		user[0].Sound = sound;
		// Update matches the row on its Player primary key and returns the number of rows changed,
		// so 1 means the stored row was found.
		if( _connection.Update(user[0]).Equals(1)){
			Debug.Log("Updated.............."); 
		}     

	} 

	//In Login Screen - After login with email/phone/facebook update the device token   
	public void UpdateDeviceToken(string value){
		List<UserDetails> user = _connection.Table<UserDetails>().ToList (); 

		user[0].DeviceToken = value; 

		//update only the device token
		if( _connection.Update(user[0]).Equals(1)){ 
			Debug.Log("Updated.............."+"devicetoken");
		} 
	}

	/// <summary>
	/// fieldName picks which Globals values are copied into the first tournament row; for example
	/// "win" copies the win count and the points.
	/// </summary>
	public void UpdateTournamentDetailsIsDB(string fieldName){   
		List<TournamentDetails> value = _connection.Table<TournamentDetails> ().ToList (); 


		switch(fieldName){   
		case "register":
			value[0].IsRegister = Globals.isRegisterForTournament;
			break;
		case "status":
			value[0].TournamentStatus = Globals.tournamentStatus;
			break;
		case "win":
			value[0].TournamentWin = Globals.tournamentMatchWin;
			value[0].TournamentPoints = Globals.tournamentPoints;
			break;
		case "lose":
			value[0].TournamentLose = Globals.tournamentMatchLose;
			value[0].TournamentPoints = Globals.tournamentPoints;
			break;
		case "points":
			value[0].TournamentPoints = Globals.tournamentPoints;
			break;
		case "draw":
			value[0].TournamentDraw = Globals.tournamentMatchDraw;
			value[0].TournamentPoints = Globals.tournamentPoints;
			break;
		// "TournamentDetails" sets the id, name, dates and gift fields; "all" below sets every
		// field except TournamentId.
		case "TournamentDetails": 
			value [0].TournamentId = Globals.tournamentId;
			value [0].TournamentName = Globals.tournamentName;
			value [0].TournamentStartDate = Globals.tournamentStartDate;
			value [0].TournamentEndDate = Globals.tournamentEndDate; 
			value [0].Gift_Image = Globals.tournamentWinnerGiftImageLink;
			value [0].Gift_Name = Globals.tournamentWinnerGiftName;
			break;
		case "all":
			
			value[0].TournamentName = Globals.tournamentName;
			value[0].IsRegister = Globals.isRegisterForTournament;
			value[0].TournamentWin = Globals.tournamentMatchWin;
			value[0].TournamentLose = Globals.tournamentMatchLose;
			value[0].TournamentDraw = Globals.tournamentMatchDraw;
			value[0].TournamentStartDate = Globals.tournamentStartDate;
			value[0].TournamentEndDate = Globals.tournamentEndDate;
			value[0].TournamentStatus = Globals.tournamentStatus;
			value[0].Sponser_Logo = Globals.tournamentSponserImageLink;
			value[0].TournamentPoints = Globals.tournamentPoints; 
			value [0].Gift_Image = Globals.tournamentWinnerGiftImageLink;
			value [0].Gift_Name = Globals.tournamentWinnerGiftName;
			break;


		}
		// Runs for any fieldName, so an unknown name writes the row back with no field changed.
		int Result = _connection.Update(value[0]);        
		if(Result.Equals(1)){ 
			Debug.Log("Updated.............."); 
		}   
	}

	//Update in profile & home screen - While getting profiles from API
	public void UpdateInProfileDetials(string fieldName){ 
		// Same single-row pattern as the tournament update; the names are case-sensitive, e.g.
		// "Wins" but "loses".
		List<ProfileDetails> value = _connection.Table<ProfileDetails>().ToList ();

		switch(fieldName){
			case "coins":
				value[0].CoinsCount = Globals.coins;
				break;
			case "points":
				value[0].PointsCount = Globals.points;
				break;
			case "profilepic":
				value[0].ProfilePic = Globals.avatarName;
				break;
			case "Wins":
				value[0].Wins = Globals.wins;
				Debug.Log ("Wins "+Globals.wins);   
				break;
			case "loses":
				value[0].Loses = Globals.loses;
				Debug.Log ("loses "+Globals.loses);   
				break;
			case "rank":
				value[0].Rank = Globals.rank;
				break; 
			case "draws":
				value[0].Draws = Globals.draws;
				break;
			case "tournament":
				value[0].TournamentWins = Globals.tournamentWins;
				break;
			case "all":
			
				value[0].CoinsCount = Globals.coins;
				value[0].PointsCount = Globals.points;
				value[0].ProfilePic = Globals.avatarName;
				value[0].Wins = Globals.wins;
				value[0].Loses = Globals.loses;
				value[0].Rank = Globals.rank;
				value[0].Draws = Globals.draws;
				value[0].TournamentWins = Globals.tournamentWins;
				break;

		}   

				int Result = _connection.Update(value[0]);        
		if(Result.Equals(1)){ 
				Debug.Log("Updated..............");
			}
	}
}

/*
 * Declares the three sqlite-net row types whose public properties become table columns, each table
 * keyed by a Player string. DataService reads and updates single instances of these by that key.
 */
using UnityEngine;
using SQLite;

public class ProfileDetails {
	/// <summary>
	/// sqlite-net needs a parameterless constructor to build rows when reading a table with
	/// Table&lt;T&gt;().
	/// </summary>
	public ProfileDetails ()
	{
	}
	public ProfileDetails (int coins, int points, string profilePic, string rank, int wins, int loses, int draws, int tournamentWins) {
	
	}  

	/// <summary>
	/// Update finds the stored row by this key, so a row read from the table keeps its Player value
	/// for the write-back.
	/// </summary>
	[PrimaryKey]
	public string Player { get; set; }
	public int CoinsCount { get; set; }  
	public int PointsCount { get; set; }
	public string ProfilePic { get; set; }
	public string Rank { get; set; }  
	public int Wins { get; set; }
	public int Loses { get; set; }
	public int Draws { get; set; }
	public int TournamentWins{get;set;}
}
public class TournamentDetails {
	public TournamentDetails ()
	{
	}
	public TournamentDetails(int tournamentId, string tournamentName, bool isRegister, int tournamentWin, int tournamentLose, int tournamentDraw, int tournamentPoints, string tournamentStartDate,
		string tournamentEndDate, int tournamentStatus, string sponserLogo, string giftImage, string giftName) {


	}  

	[PrimaryKey]
	public string Player { get; set; }
	public int TournamentId { get; set; }
	public string TournamentName { get; set; }
	public bool IsRegister { get; set; }
	public int TournamentWin { get; set; }
	public int TournamentLose { get; set; }
	public int TournamentDraw { get; set; }
	public int TournamentPoints { get; set; }
	public string TournamentStartDate { get; set; }
	public string TournamentEndDate { get; set; }
	public int TournamentStatus { get; set; }
	public string Sponser_Logo { get; set; }
	public string Gift_Image { get; set; }
	public string Gift_Name { get; set; }
}
public class UserDetails { 
	
	public UserDetails ()
	{
	}
	//Constructor for updating value
	public UserDetails(string email, string userName, bool isLoggedIn, string accessToken, string deviceToken, int id, bool music, bool sound){

	}
	/// <summary>
	/// As in the other types, the primary key is the only column used to match rows on update; the
	/// other properties are plain columns.
	/// </summary>
	[PrimaryKey]
	public string Player { get; set; }
	public string Email { get; set; }
	public string UserName { get; set; }  
	public bool IsLoggedIn { get; set; }
	public string AccessToken { get; set; } 
	public string DeviceToken { get; set; } 
	public int UserId { get; set; } 
	public bool Music { get; set; } 
	public bool Sound { get; set; }  
};  

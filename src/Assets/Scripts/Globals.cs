/*
 * Holds process-wide static state that both scenes read and write. It has integer codes for game
 * type, card-back colour and invitation answer, the suit names, and mutable fields for settings,
 * user, profile, tournament, room and match. Static fields outlive a scene load, so nothing here
 * clears itself; ResetSomeValues clears one match's fields, and ResetAllValues adds the room's.
 * Two tables give the Swahili text for an English message and the store product id for a coin-set
 * name.
 */
using System.Collections.Generic;

/* Values shared by both scenes: the user, the profile, the tournament, the room, the invitation and the match. */
public static class Globals
{
	public enum Language { ENGLISH = 0, SWAHILI }

	//game types
	public const int AI = 0;
	public const int Multiplayer = 1;
	public const int Tournament = 2;

	//card back colors
	public const int RED_COLOR = 0;
	public const int GREEN_COLOR = 1;

	//invitation answers
	public const int DefaultInvite = 0;
	public const int AcceptInvite = 1;
	public const int DeclineInvite = 2;

	//suits, as the Prefab/DominantSuite names
	public const string CLUB = "CLUB";
	public const string DIAMOND = "DIAMOND";
	public const string HEART = "HEART";
	public const string SPADE = "SPADE";

	public static string appVersionNumber = "1.0";
	public static Language language = Language.ENGLISH;
	/// <summary>
	/// A game starts as AI with red card backs, music and sound on, and English text until changed.
	/// </summary>
	public static int GameType = AI;
	public static int ColorType = RED_COLOR;
	public static bool musicState = true;
	public static bool soundState = true;
	public static bool isLevelDisable;
	public static bool backToGameScreen;
	public static bool unAuthorizedError;
	public static string okayType = string.Empty;
	public static string purchaseItem = string.Empty;

	//user
	public static bool isLoggedin;
	public static int userID;
	/// <summary>
	/// Until login the user is Guest User, with id 0 and an empty token.
	/// </summary>
	public static string userName = "Guest User";
	public static string email = string.Empty;
	public static string acessToken = string.Empty;
	public static string deviceToken = string.Empty;

	//profile
	public static int coins, points, wins, loses, draws, tournamentWins;
	public static string rank = string.Empty;
	public static string avatarName = "Pic_Image";
	public static bool isSelectingProfilePicture;
	public static int myInitialRank;

	//tournament
	public static int tournamentId;
	public static string tournamentName = string.Empty;
	public static bool isRegisterForTournament;
	public static int tournamentMatchWin, tournamentMatchLose, tournamentMatchDraw, tournamentPoints;
	public static string tournamentStartDate = string.Empty;
	public static string tournamentEndDate = string.Empty;
	public static int tournamentStatus = 3;
	public static int tournamentLevel;
	public static string tournamentType = string.Empty;
	public static string mytournamentStatus = string.Empty;
	public static bool outFromtournament;
	public static bool forGiftBox;
	public static string tournamentSponserImageLink = string.Empty;
	public static string tournamentSponserAdsImageLink = string.Empty;
	public static string tournamentWinnerGiftImageLink = string.Empty;
	public static string tournamentWinnerGiftName = string.Empty;
	public static int myTournamentInitialRank;

	//room and invitation
	public static int serverID;
	public static int otherUserID;
	/// <summary>
	/// Starts at -1 rather than 0, and neither reset below changes it.
	/// </summary>
	public static int roomId = -1;
	public static string roomName = string.Empty;
	public static int TotalPlayer;
	public static List<string> playersInRoom = new List<string> ();
	public static List<int> playersId = new List<int> ();
	public static string otherPlayerName = string.Empty;
	public static bool isRoomLeft;
	public static bool noPlayerComes;
	public static bool isBetEnabled;
	public static int BetAmmount;
	public static bool isInvitation;
	public static bool invitationProcess;
	public static int invitationId;
	public static int InviteType = DefaultInvite;
	public static string senderName = string.Empty;
	public static string receiverName = string.Empty;
	public static string invitedOnlinePlayer = string.Empty;

	//match
	public static bool IsGameStarted;
	public static int myGameScore, otherPlayerScore;
	public static int continuesWin, continuesLose;
	public static string playerCardName = string.Empty;
	public static string otherPlayerCardName = string.Empty;
	public static string dominantSuitType = string.Empty;
	public static string recentCardValue = string.Empty;
	public static string playerSuit = string.Empty;
	public static string chanceStatus = string.Empty;
	public static bool myTurn, yourChance, cardFinish, secondChance;
	public static bool selectionProcess, skipDominantSelection, noCardSelectedD;

	/// <summary>
	/// Keyed by the exact English text, so case and punctuation must match: "You Lose" has an
	/// entry, "You lose" doesn't.
	/// </summary>
	public static Dictionary<string, string> messagesDic = new Dictionary<string, string> () {
		{ "Please select one of your cards to bid", "Chagua karata mojawapo kubashiri turufu" },
		{ "Invitation Sent", "Mwaliko imetumwa" },
		{ "You win", "Umeshinda" },
		{ "You Lose", "Umeshindwa" },
		{ "You Won and Dominant Suite Is", " Umeshinda Alama Turufu Ni" },
		{ "You Lose and Dominant Suite Is", " Umeshindwa Alama Turufu Ni" },
		{ "Can't connect to server !", "Huja unganishwa na seva" },
		{ "You are already register for this tournament", "Umesha jisajili kwenye shindano" },
		{ "You are Offline", "Wewe uko nje ya mtandao" },
		{ "Are you sure?", "UNA UHAKIKA?" },
	};

	/// <summary>
	/// Six coin sets, CoinsSet_1_coins to CoinsSet_6_coins.
	/// </summary>
	static Dictionary<string, string> items = new Dictionary<string, string> () {
		{ "CoinsSet_1_coins", "coins_500" },
		{ "CoinsSet_2_coins", "coins_1000" },
		{ "CoinsSet_3_coins", "coins_1500" },
		{ "CoinsSet_4_coins", "coins_2500" },
		{ "CoinsSet_5_coins", "coins_5000" },
		{ "CoinsSet_6_coins", "coins_10000" },
	};

	//product id of a coin set in the store
	public static string ItemsValue (string item)
	{
		// The indexer throws KeyNotFoundException for a name not in the table.
		// ItemsValue("CoinsSet_3_coins") gives "coins_1500".
		return items [item];
	}

	//state of one match, cleared before the next one in the same room
	public static void ResetSomeValues ()
	{
		// Clears only the scores, cards, suit, turn flags and isLevelDisable. Room, players, bet,
		// invitation, profile and tournament values are kept, as are continuesWin and
		// continuesLose.
		myGameScore = 0;
		otherPlayerScore = 0;
		playerCardName = string.Empty;
		otherPlayerCardName = string.Empty;
		dominantSuitType = string.Empty;
		recentCardValue = string.Empty;
		playerSuit = string.Empty;
		chanceStatus = string.Empty;
		myTurn = false;
		yourChance = false;
		cardFinish = false;
		secondChance = false;
		selectionProcess = false;
		skipDominantSelection = false;
		noCardSelectedD = false;
		isLevelDisable = false;
	}

	//state of the match and its room, cleared when leaving the game scene
	public static void ResetAllValues ()
	{
		// Does the match reset first, then clears the room's names, ids, player lists, count and
		// flags. roomId, serverID, BetAmmount, isRoomLeft and the invitation's id, names and
		// answer stay as they are.
		ResetSomeValues ();
		IsGameStarted = false;
		TotalPlayer = 0;
		// Cleared in place, so anything else holding these lists sees them empty too.
		playersInRoom.Clear ();
		playersId.Clear ();
		otherPlayerName = string.Empty;
		otherUserID = 0;
		roomName = string.Empty;
		isBetEnabled = false;
		isInvitation = false;
	}
}

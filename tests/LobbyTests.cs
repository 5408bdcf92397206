/*
 * Checks the menu for a player already logged in through Account: profile and avatar, leaderboard,
 * tournament, feedback, head-to-head bets, invitations, the version check and the shop. Each test
 * sets values on Host.Web before a tap and reads them back after it. Host.Sfs records what alice
 * sent to the SmartFox side. Other adds accounts to Host.Web, and Online logs a second client into
 * the same host so that another player is online.
 */
using System.Linq;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// What a logged-in player does in the menu with the game's servers.
public class LobbyTests : Play
{
	/// <summary>
	/// The id is one past the current count, so with one account present the new one gets 2.
	/// </summary>
	static WebApi.Account Other (string name, int points)
	{
		WebApi.Account a = new WebApi.Account { id = Host.Web.accounts.Count + 1, userName = name, email = name + "@example.com", points = points };
		Host.Web.accounts.Add (a);
		return a;
	}

	/// <summary>Another player online: a bare client of the SmartFox stand-in.</summary>
	static SmartFox Online (string name)
	{
		SmartFox client = new SmartFox ();
		client.Connect ("127.0.0.1", 9933);
		// Logs in with an empty password to the same zone the match tests use.
		client.Send (new LoginRequest (name, string.Empty, "AllNew"));
		return client;
	}

	[Fact]
	public void ProfileShowsTheServersFiguresAndSendsAnAvatarChange ()
	{
		Account ();
		// 1600 points is shown as the Professional rank.
		Host.Web.accounts [0].points = 1600;
		Host.Web.accounts [0].win = 3;
		Tap ("ProfileButton");
		Shows ("UserPoints/Txt: \"1600\"", "UserWins/Txt: \"3\"", "UserCoins/Txt: \"500\"", "UserRank/Txt: \"Professional\"", "[Logout]");
		// Choosing avatar 07 and going back sends the change, which Host.Web stores.
		Tap ("EditAvatar", "07", "Back");
		Assert.Equal ("07", Host.Web.accounts [0].avatar);
		Tap ("Back");
		Shows ("ProfileButton/Logo: sprite 07");
	}

	[Fact]
	public void LeaderboardMarksTheUsersRowOrAddsTheirRank ()
	{
		Account ();
		// Eleven others with 100 to 1100 points all rank above alice, who ends the list with rank
		// 12 in the marked row at index 10.
		for (int i = 1; i <= 11; i++) Other ("player" + i, i * 100);
		Tap ("Leaderboard");
		Shows ("UserName/Txt: \"player11\\n\\nplayer10", "BlackLine_10: sprite Button 1", "Rank/Txt: \"1\\n\\n2");
		Assert.EndsWith ("alice\n\n", Object.FindObjectOfType<MenuScreenHandler> ().LeaderboardPanel.transform.Find ("ScoreBoard/UserName/Txt").GetComponent<UILabel> ().text);
		Assert.EndsWith ("\n\n12\n\n", Object.FindObjectOfType<MenuScreenHandler> ().LeaderboardPanel.transform.Find ("ScoreBoard/Rank/Txt").GetComponent<UILabel> ().text);
		Tap ("Back");
		// With 5000 points alice leads, so her row becomes the marked first one and the extra row
		// at index 10 goes.
		Host.Web.accounts [0].points = 5000;
		// the invitation poll asks while the leaderboard's answer is on its way
		Object.FindObjectOfType<MenuScreenHandler> ().ObjectClicked ("Leaderboard");
		Object.FindObjectOfType<APIManager> ().InvitationReceived ();
		Wait (1);
		Shows ("UserName/Txt: \"alice\\n\\nplayer11", "BlackLine_0: sprite Button 1");
		DoesNotShow ("BlackLine_10");
	}

	[Fact]
	public void TournamentRegisterStandingLeaderboardAndPlay ()
	{
		Account ();
		// Both dates lie ahead, so PlayTournament first answers that the tournament has not
		// started.
		Host.Web.startDate = "2099-12-01";
		Host.Web.endDate = "2099-12-31";
		// This image can't be loaded, so the gift Image is left without a sprite.
		Host.Web.giftImage = "https://missing.example/gift.png";
		Tap ("Tournament");
		Wait (3);
		Assert.Null (Object.FindObjectOfType<MenuScreenHandler> ().GiftImage.GetComponent<Image> ().sprite);
		Shows ("Details/Name/Txt: \"Weekend Cup\"", "Details/StartDate: \"Start Date:\"", "Details/StartDate/Txt: \"December 1,2099\"", "Reward/Txt: \"Gold Trophy\"", "[CheckBoxOff]");
		// RegisterTournament stays hidden until CheckBoxOff is tapped.
		DoesNotShow ("[RegisterTournament]");
		Tap ("CheckBoxOff", "RegisterTournament");
		Shows ("msg: \"You are successfully registered for the \\n Weekend Cup\"");
		Tap ("Okay");
		Wait (0.3f);
		// The win count is shown padded to two digits.
		Shows ("UserDetails/Name/Txt: \"alice\"", "UserDetails/Win/Txt: \"00\"", "[PlayTournament]");
		// The standing changes on the server, and the reopened tournament shows the new figures.
		Host.Web.standings [1].win = 4;
		Host.Web.standings [1].points = 300;
		Tap ("Back", "Tournament");
		Wait (3);
		Shows ("UserDetails/Win/Txt: \"04\"", "UserDetails/Points/Txt: \"300\"");
		Tap ("TournamentLeaderboard");
		Shows ("TournamentLeaderboardPanel/ScoreBoard/UserName/Txt: \"alice\\n\\n\"", "Win/Txt: \"4\\n\\n\"", "BlackLine_0: sprite Button 1");
		Tap ("Back", "PlayTournament");
		Shows ("msg: \"Tournament has not started yet!\"");
		Tap ("Okay");
		// With both dates in the past the tournament has ended; moving only the end date ahead
		// again makes it running.
		Host.Web.startDate = "2000-12-01";
		Host.Web.endDate = "2000-12-31";
		Tap ("PlayTournament");
		Shows ("msg: \"Tournament has ended \\n wait for new tournament\"");
		Tap ("Okay");
		Host.Web.endDate = "2099-12-31";
		Tap ("PlayTournament");
		Wait (1);
		Assert.Equal ("GameScene", Engine.sceneName);
		Assert.Equal (Globals.Tournament, Globals.GameType);
		// Starting the tournament game sends find_room from alice.
		Assert.Contains (Host.Sfs.Received, r => r.user == "alice" && r.cmd == "find_room");
	}

	[Fact]
	public void FeedbackNeedsTextThenIsSent ()
	{
		Account ();
		Tap ("RateUs", "SendMail", "SendFeedback");
		Shows ("msg: \"Please enter some feedback\"");
		Do ("type FeedbackTextPanel/Feedback More cards please");
		Tap ("SendFeedback");
		Shows ("msg: \"Your feedback has been sent\"");
		// The feedback text arrives lowercased.
		Assert.Equal ("more cards please", Host.Web.feedback.Single ());
		Tap ("Okay");
		Shows ("[SinglePlayer]");
	}

	[Fact]
	public void HeadToHeadNeedsLoginAndCoinsThenWaitsForAPlayerThenOffersTheAI ()
	{
		AsGuest ();
		Tap ("SinglePlayer");
		Shows ("Label: \"Please login to play online.\"");
		Restart ();
		Account ();
		// 40 coins is refused as too few. 60 passes that check, then a bet of 100, above the 60
		// held, is refused while 50 is accepted.
		Host.Web.accounts [0].coins = 40;
		Tap ("ProfileButton", "Back", "SinglePlayer");
		Shows ("Label: \"Insufficient coins.\\n Buy more coins from shop.\"", "DirectToLogin: [Purhcase]");
		Tap ("RemoveLogin");
		Host.Web.accounts [0].coins = 60;
		Tap ("ProfileButton", "Back", "SinglePlayer", "Random");
		Shows ("PlaceBetPanel/Coins/Coin: \"60\"");
		Do ("type SelectedBet 100");
		Tap ("BetSelectBtn");
		Shows ("\"You\u00A0have\u00A0insufficient\u00A0coins\"");
		Do ("type SelectedBet 50");
		Tap ("BetSelectBtn");
		Wait (2);
		Assert.Equal ("GameScene", Engine.sceneName);
		Assert.Contains (Host.Sfs.Received, r => r.cmd == "bet_room_request" && r.data.GetInt ("Amount") == 50);
		Assert.True (Host.Sfs.IsInRoom ("alice"));
		Shows ("ServerMsg: \"Joined successfully \\nalice\\n\"");
		// After a minute in the room with nobody joining, the AI is offered and alice has left the
		// room.
		Wait (60);
		Shows ("ActivateAIPopUp/msg: \"No player joined the room.\\n Want to play with AI\"", "[PlayWithAI]");
		Assert.False (Host.Sfs.IsInRoom ("alice"));
	}

	[Fact]
	public void InviteByNameOrFromTheOnlineListThenTheDeclineOffersTheAI ()
	{
		Account ();
		Other ("bobby", 0);
		SmartFox bobby = Online ("bobby");
		Tap ("SinglePlayer", "InviteFriendForPlay");
		// A name without an account gets the invalid username message.
		Do ("type InviteFriendPanel/Name nobody");
		Tap ("SendInvite", "BetSelectBtn");
		Shows ("msg: \"Invalid username. Try again !\"");
		Tap ("Back", "OnLinePlayerList");
		Shows ("UIOnlinePlayer/Content/Player0/Name: \"bobby\"");
		// Invite stays hidden until a player is chosen from the list.
		DoesNotShow ("OnLinePlayers/Invite");
		Tap ("UIOnlinePlayer/Content/Player0");
		Tap ("SendInvite", "BetSelectBtn");
		Shows ("msg: \"Invitation sent to bobby\"");
		Wait (4);
		Assert.Equal ("GameScene", Engine.sceneName);
		WebApi.Invitation invitation = Host.Web.invitations.Single ();
		Assert.Equal ("bobby", invitation.receiver);
		// The invitation on Host.Web names the room alice created and waits in.
		Assert.Equal (Globals.roomId, invitation.roomId);
		Shows ("MessageLabel: \"waiting for your friend..\"");
		// Setting the status on the server's record stands for bobby declining; the game picks it
		// up within six seconds.
		invitation.status = "DeclineInvite";
		Wait (6);
		Shows ("ActivateAIPopUp/msg: \"Your friend has declined the\\n invitation. \\n Want to play with AI\"");
		bobby.Disconnect ();
	}

	[Fact]
	public void ReceivedInvitationIsAcceptedIntoTheRoomOrDeclined ()
	{
		Account ();
		Restart ();
		Other ("bobby", 0);
		SmartFox bobby = Online ("bobby");
		// bobby makes a two-seat room with a password, and the invitation below names room id 1.
		RoomSettings settings = new RoomSettings ("bobby's room") { MaxUsers = 2, Password = "1234" };
		bobby.Send (new CreateRoomRequest (settings, true));
		Host.Web.invitations.Add (new WebApi.Invitation { id = 1, sender = "bobby", receiver = "alice", roomId = 1, coins = 50 });
		// The invitation check finds it within three seconds.
		Wait (3);
		Shows ("Label: \"You have been challenged by \\n bobby with 50 Coins !\"", "DirectToLogin: [AcceptInvite]", "RemoveLogin: [DeclineInvite]");
		Tap ("DeclineInvite");
		Assert.Equal ("DeclineInvite", Host.Web.invitations [0].status);
		Shows ("[SinglePlayer]");
		Host.Web.invitations.Add (new WebApi.Invitation { id = 2, sender = "bobby", receiver = "alice", roomId = 1, coins = 50 });
		Wait (3);
		Tap ("AcceptInvite");
		Wait (4);
		Assert.Equal ("AcceptInvite", Host.Web.invitations [1].status);
		Assert.Equal ("GameScene", Engine.sceneName);
		Assert.True (Host.Sfs.IsInRoom ("alice"));
		// bobby was in the room first and is listed before alice.
		Assert.Equal (new[] { "bobby", "alice" }, Globals.playersInRoom);
		bobby.Disconnect ();
	}

	[Fact]
	public void AnotherVersionOnTheServerAsksForTheUpdate ()
	{
		// A server version other than the game's own raises the update pop-up.
		Host.Web.version = "2.0";
		Restart ();
		Wait (1);
		Shows ("VersionControlPopUp/msg: \"New Version \\n\t\t\tAvailable\"", "[DownloadApp]");
		// Emptying the log here leaves only what DownloadApp writes for the next read.
		Log ();
		Tap ("DownloadApp");
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.example.cardgame", Log ());
		// quitRequested is cleared before the test ends.
		Assert.True (Application.quitRequested);
		Application.quitRequested = false;
	}

	[Fact]
	public void ShopPurchaseGoesThroughTheStoreAndComesBackUnpaid ()
	{
		Account ();
		Tap ("Shop", "CoinsSet_1");
		// The first purchase goes unpaid and coins stay at 500.
		Shows ("msg: \"Purchase failed.\"", "PurchasePanel/Coins/Label/Coin: \"500\"");
		Assert.Equal (500, Host.Web.accounts [0].coins);
		UnityPurchasing.PayNextPurchaseForTest ();
		// With the next purchase paid, CoinsSet_2 adds 1000 to the 500.
		Tap ("CoinsSet_2");
		Shows ("PurchasePanel/Coins/Label/Coin: \"1500\"");
		Assert.Equal (1500, Host.Web.accounts [0].coins);
	}
}

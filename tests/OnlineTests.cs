/*
 * Plays online matches between alice and a second client, bobby. Server sends alice the
 * extension's messages through Host.Sfs, Bobby sends game_request messages from bobby, and Sent
 * reads alice's requests back. Match logs alice in, adds bobby's account, opens a bet or
 * tournament room and has bobby join it. Dealt, Started and PlayToTheEnd then follow in that order
 * to deal, settle the bid and play out every trick. Each test checks the screen, Globals and
 * Host.Web and disconnects bobby at its end.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

// A match online: the test plays the server's extension (through the SmartFox stand-in) and the other player, bobby.
public class OnlineTests : Play
{
	/// <summary>
	/// Set by Match and disconnected by each test before it ends.
	/// </summary>
	SmartFox bobby;

	/// <summary>
	/// bobby's user id on the SmartFox side, sent as userID and compared as winner_id.
	/// </summary>
	int BobbyId { get { return bobby.MySelf.Id; } }

	/// <summary>alice and bobby in one room, head to head for 50 coins (or in the tournament).</summary>
	void Match (bool tournament = false)
	{
		// Account setup is skipped while alice is still logged in, as when a test calls Match
		// again after going back to the menu.
		if (!Globals.isLoggedin) {
			Account ();
			Host.Web.accounts.Add (new WebApi.Account { id = 2, userName = "bobby", email = "bobby@example.com", coins = 500 });
		}
		if (tournament) {
			// The standings for ids 1 and 2 start empty, and a start date in the past makes the
			// tournament running.
			Host.Web.standings [1] = new WebApi.Standing ();
			Host.Web.standings [2] = new WebApi.Standing ();
			Host.Web.startDate = "2000-12-01";
			Tap ("Tournament");
			Wait (3);
			Tap ("PlayTournament");
		} else {
			Tap ("SinglePlayer", "Random", "BetSelectBtn");
		}
		Wait (2);
		bobby = new SmartFox ();
		bobby.Connect ("127.0.0.1", 9933);
		bobby.Send (new LoginRequest ("bobby", string.Empty, "AllNew"));
		// bobby joins alice's room with its password, then sends SharingBackId with PlayerId 2,
		// his account's id.
		bobby.Send (new JoinRoomRequest (Globals.roomId, "1234"));
		Bobby ("SharingBackId", "PlayerId", 2);
	}

	static SFSObject Data (object[] pairs)
	{
		SFSObject data = new SFSObject ();
		// Pairs are read as key then value, and an odd last key is ignored. Ints and string arrays
		// keep their types, and any other value is cast to string, so another type throws.
		for (int i = 0; i + 1 < pairs.Length; i += 2) {
			string key = (string)pairs [i];
			if (pairs [i + 1] is int n) data.PutInt (key, n);
			else if (pairs [i + 1] is string[] a) data.PutUtfStringArray (key, a);
			else data.PutUtfString (key, (string)pairs [i + 1]);
		}
		return data;
	}

	static void Server (string cmd, params object[] pairs)
	{
		Host.Sfs.Send ("alice", cmd, Data (pairs));
		// The 0.2 second wait lets the game handle the message before the test goes on.
		Wait (0.2f);
	}

	void Bobby (string method, params object[] pairs)
	{
		SFSObject data = Data (pairs);
		// A null method leaves the key out altogether.
		if (method != null) data.PutUtfString ("method", method);
		bobby.Send (new ExtensionRequest ("game_request", data));
		Wait (0.2f);
	}

	static ISFSObject Sent (string cmd)
	{
		// With no matching request the result is null, which the tests use to prove nothing was
		// sent.
		return Host.Sfs.Received.LastOrDefault (r => r.user == "alice" && r.cmd == cmd).data;
	}

	/// <summary>Dealt, and alice's turn to bid first.</summary>
	static void Dealt ()
	{
		// Three cards go to alice, who is then asked to bid first with no card on the table yet.
		Server ("bidsCardsDistribution", "cardValues", new[] { "ACEOFHEARTS", "THREEOFCLUBS", "KINGOFSPADES" });
		Server ("selectBidCard", "currentPlayerId", Globals.serverID, "cardValue", "empty_card");
		Wait (2);
	}

	/// <summary>Dealt, alice bids the Ace of hearts and wins it: hearts are dominant and alice leads.</summary>
	void Started ()
	{
		Dealt ();
		// The Ace is bid and cardSwapped declares alice the winner, giving her the Six of
		// diamonds. The seven seconds cover the win message and the game start.
		Do ("touch Popup/ACEOFHEARTS(Clone)");
		Tap ("sendcard");
		Wait (1.5f);
		Server ("cardSwapped", "dominantSuite", "ACEOFHEARTS", "swappedCard", "SIXOFDIAMONDS", "userId", Globals.serverID, "userName", "alice");
		Wait (7);
	}

	[Fact]
	public void ServerDrivenMatchShowsAndSendsEachMove ()
	{
		Match ();
		Assert.True (Globals.IsGameStarted);
		Shows ("Player_1/Name: \"bobby\"");
		// The 50-coin bet came off alice's 500.
		Assert.Equal (450, Host.Web.accounts [0].coins);
		Server ("bidsCardsDistribution", "cardValues", new[] { "ACEOFHEARTS", "THREEOFCLUBS", "KINGOFSPADES" });
		Assert.NotNull (Sent ("bidcard_ack"));
		// 36 cards less three for each player leaves 30 in the deck.
		Shows ("GameScreen/THREEOFCLUBS(Clone): (card)", "DeckCount: \"30\"");
		Server ("selectBidCard", "currentPlayerId", Globals.serverID, "cardValue", "empty_card");
		Wait (2);
		Shows ("MessageLabel: \"Please select one of your cards to bid\"", "Popup/KINGOFSPADES(Clone): (touch)");
		Do ("touch Popup/ACEOFHEARTS(Clone)");
		Tap ("sendcard");
		Wait (1.5f);
		Assert.Equal ("ACEOFHEARTS", Sent ("card_response").GetUtfString ("cardValue"));
		Server ("cardSwapped", "dominantSuite", "ACEOFHEARTS", "swappedCard", "SIXOFDIAMONDS", "userId", Globals.serverID, "userName", "alice");
		Wait (1);
		Shows ("MessageLabel: \"You Won and Dominant Suite Is\"", "GameScreen/SIXOFDIAMONDS(Clone)");
		DoesNotShow ("GameScreen/ACEOFHEARTS(Clone)");
		Wait (6);
		Assert.NotNull (Sent ("i_am_ready"));
		// It is alice's turn, and her timer counts down from a value starting with 2.
		Shows ("MessageLabel: \"Game Start\"", "Player_0/ChanceRing", "Player_0/PlayerTimer/TimerValue: \"2");
		// alice leads, bobby answers and takes it
		Do ("touch GameScreen/THREEOFCLUBS(Clone)");
		Wait (0.2f);
		Assert.Equal ("THREEOFCLUBS", Sent ("game_request").GetUtfString ("cardValue"));
		// Leading sends the card in a game_request and ends alice's turn.
		Assert.NotNull (Sent ("turn_over"));
		Shows ("Player_1/ChanceRing");
		Bobby ("OtherPlayerCard", "userID", BobbyId, "cardValue", "KINGOFCLUBS");
		Bobby ("CalculateScore");
		Wait (1);
		// bobby's King takes the Three, and the trick is worth 4 to him.
		Shows ("Player_1/Score: \"4\"", "Player_0/Score: \"0\"");
		Assert.NotNull (Sent ("distribute_cards"));
		Server ("singleCard", "cardValue", "QUEENOFCLUBS");
		// Each player draws one after the trick, so 28 cards remain, and bobby leads as the
		// trick's winner.
		Shows ("GameScreen/QUEENOFCLUBS(Clone): (touch)", "DeckCount: \"28\"", "Player_1/ChanceRing");
		// bobby leads, alice answers and takes it, then the deck is empty
		Bobby ("OtherPlayerCard", "userID", BobbyId, "cardValue", "FIVEOFSPADES");
		Shows ("GameScreen/FIVEOFSPADES(Clone): (card)", "Player_0/ChanceRing");
		Do ("touch GameScreen/KINGOFSPADES(Clone)");
		// As second player, alice sends CalculateScore with her card.
		Assert.Equal ("CalculateScore", Sent ("game_request").GetUtfString ("method"));
		Wait (1);
		Shows ("Player_0/Score: \"4\"");
		// noCard means the deck is empty and alice draws nothing.
		Server ("singleCard", "cardValue", "noCard");
		Shows ("Player_0/ChanceRing");
		// a card played without a method comes back as gameCard
		Bobby (null, "cardValue", "SEVENOFCLUBS");
		Shows ("GameScreen/SEVENOFCLUBS(Clone): (card)");
		bobby.Disconnect ();
	}

	/// <summary>All 36 cards played: alice's 18 and bobby's 18, the dominant Ace of hearts drawn last by alice.</summary>
	void PlayToTheEnd ()
	{
		// Nine ranks in four suits make 36 cards. The three dealt to alice and the Six she got in
		// the swap are removed, leaving 32.
		string[] rest = (from suit in new[] { "CLUBS", "DIAMONDS", "HEARTS", "SPADES" }
			from rank in new[] { "ACE", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "JACK", "QUEEN", "KING" }
			select rank + "OF" + suit).Except (new[] { "ACEOFHEARTS", "THREEOFCLUBS", "KINGOFSPADES", "SIXOFDIAMONDS" }).ToArray ();
		// alice draws 14 of these and then the Ace, 18 with her three in hand; bobby holds the
		// other 18.
		var aliceCards = new System.Collections.Generic.Queue<string> (rest.Take (14).Concat (new[] { "ACEOFHEARTS" }));
		var bobbyCards = new System.Collections.Generic.Queue<string> (rest.Skip (14));
		// 18 tricks of two cards use all 36; who leads is read from Globals.yourChance at the
		// start of each trick.
		for (int trick = 0; trick < 18; trick++) {
			bool aliceLeads = Globals.yourChance;
			if (!aliceLeads) Bobby ("OtherPlayerCard", "userID", BobbyId, "cardValue", bobbyCards.Dequeue ());
			// Touches the first GameScreen card that the screen listing marks as touchable, by the
			// path before the colon.
			Do ("touch " + Screen.Split ('\n').First (l => l.Contains ("GameScreen/") && l.Contains ("(touch)")).Split (':') [0]);
			Wait (0.2f);
			if (aliceLeads) {
				Bobby ("OtherPlayerCard", "userID", BobbyId, "cardValue", bobbyCards.Dequeue ());
				Bobby ("CalculateScore");
			}
			Wait (1);
			// Draws follow only the first 15 tricks, since alice has 15 cards to draw; the last
			// three tricks empty the hands.
			if (trick < 15) Server ("singleCard", "cardValue", aliceCards.Dequeue ());
		}
		Wait (2);
		// Together, the points of every card make 120.
		Assert.Equal (120, Globals.myGameScore + Globals.otherPlayerScore);
		Assert.NotNull (Sent ("game_over"));
	}

	[Fact]
	public void FullMatchEndsWhenTheCardsRunOutAndIsRecorded ()
	{
		Match ();
		Started ();
		PlayToTheEnd ();
		Shows ("GameOverPanel/Txt: \"You", "[Menu]");
		DoesNotShow ("[PlayAgain]");
		WebApi.Account alice = Host.Web.accounts [0];
		Assert.Equal (Globals.myGameScore, alice.points);
		// A win needs more than 60 of the 120 and a loss fewer; exactly 60 counts as neither.
		Assert.Equal (Globals.myGameScore > 60 ? 1 : 0, alice.win);
		Assert.Equal (Globals.myGameScore < 60 ? 1 : 0, alice.lose);
		bobby.Disconnect ();
	}

	[Fact]
	public void TournamentMatchesFollowInTheSameRoom ()
	{
		Host.Web.sponsors.Clear ();
		Match (true);
		Started ();
		PlayToTheEnd ();
		int points = Globals.myGameScore;
		Assert.Equal (points, Host.Web.standings [1].points);
		// The standing records exactly one result for this match.
		Assert.Equal (1, Host.Web.standings [1].win + Host.Web.standings [1].lose + Host.Web.standings [1].draw);
		Shows ("TimerText: \"Next game will start in");
		// Twelve seconds cover the countdown to the next game in the same room, which resets the
		// scores and the 36-card deck.
		Wait (12);
		Assert.NotNull (Sent ("restartResponse"));
		Assert.True (Host.Sfs.IsInRoom ("alice"));
		Shows ("Player_0/Score: \"0\"", "DeckCount: \"36\"");
		DoesNotShow ("(Clone)", "GameOverPanel");
		Started ();
		Shows ("MessageLabel: \"Game Start\"", "DeckCount: \"30\"");
		bobby.Disconnect ();
	}

	[Fact]
	public void BidAfterASendWithNoCardAndAChosenCardNotSentOnTheTimer ()
	{
		Match ();
		Dealt ();
		// sendcard with no card chosen is refused and sends nothing.
		Tap ("sendcard");
		Shows ("MessageLabel: \"Please select one of your cards to bid\"");
		Assert.Null (Sent ("card_response"));
		Do ("touch Popup/KINGOFSPADES(Clone)");
		Tap ("sendcard");
		Wait (1.5f);
		Assert.Equal ("KINGOFSPADES", Sent ("card_response").GetUtfString ("cardValue"));
		// bobby bids higher; alice chooses the Ace and lets the time run out
		Server ("selectBidCard", "currentPlayerId", Globals.serverID, "cardValue", "SEVENOFCLUBS");
		// The wait lets the bid pop-up open before the Ace is touched.
		Wait (3.5f);
		Do ("touch Popup/ACEOFHEARTS(Clone)");
		// The Ace is chosen but never sent, so when the bid timer runs out empty_card goes
		// instead.
		Wait (23);
		Assert.Equal ("empty_card", Sent ("card_response").GetUtfString ("cardValue"));
		bobby.Disconnect ();
	}

	[Fact]
	public void LostOrNobodysBidStillGivesTheDominantSuit ()
	{
		Match ();
		Dealt ();
		Tap ("Skip");
		Assert.Equal ("empty_card", Sent ("card_response").GetUtfString ("cardValue"));
		// defeatedUsers takes the dominant suit from its card, spades here, and alice keeps her
		// Ace.
		Server ("defeatedUsers", "dominantSuite", "SEVENOFSPADES");
		Wait (1);
		Shows ("MessageLabel: \"You Lose and Dominant Suite Is\"", "GameScreen/ACEOFHEARTS(Clone)");
		Assert.Equal (Globals.SPADE, Globals.dominantSuitType);
		Wait (6);
		Assert.NotNull (Sent ("i_am_ready"));
		// nobodyWins likewise takes the suit from its card.
		Server ("nobodyWins", "dominantSuite", "SEVENOFDIAMONDS");
		Wait (1);
		Shows ("MessageLabel: \"Nobody wins and Dominant Suite Is\"");
		Assert.Equal (Globals.DIAMOND, Globals.dominantSuitType);
		bobby.Disconnect ();
	}

	[Fact]
	public void OpponentAwayThenBackThenGoneForGoodWins ()
	{
		Match ();
		Started ();
		Server ("opponentDisconnected");
		// The away timer starts at 30 and counts down by seconds. opponentReconnected hides it,
		// and a second disconnect left to run out ends the match in alice's favour.
		Shows ("DisconnectedTimer/TimerValue: \"30\"");
		Wait (2);
		Shows ("DisconnectedTimer/TimerValue: \"28\"");
		Server ("opponentReconnected");
		DoesNotShow ("DisconnectedTimer");
		Server ("opponentDisconnected");
		Wait (33);
		Shows ("GameOverPanel/Txt: \"You Won ! \\n your score : 0\"");
		Assert.Contains (Host.Sfs.Received, r => r.cmd == "update_winner" && r.data.GetBool ("status"));
		WebApi.Account alice = Host.Web.accounts [0], other = Host.Web.accounts [1];
		// The bet comes back doubled: 450 after the bet plus 100 gives 550.
		Assert.Equal (550, alice.coins);
		Assert.Equal (2, alice.win);
		Assert.Equal (50, alice.points);
		Assert.Equal (1, other.lose);
		bobby.Disconnect ();
	}

	[Fact]
	public void WinnerResponseAndRoomDestroyedEndTheMatch ()
	{
		Match ();
		Started ();
		// winnerResonse naming bobby ends the match as a loss; naming alice's serverID, as a win.
		Server ("winnerResonse", "winner_id", BobbyId);
		Shows ("GameOverPanel/Txt: \"You lost ! \\n your score: 0\"", "[Menu]");
		DoesNotShow ("[PlayAgain]");
		Assert.Equal (1, Host.Web.accounts [0].lose);
		bobby.Disconnect ();
		Tap ("Menu");
		// Menu and then Match start a new match with alice still logged in.
		Wait (1);
		Match ();
		Started ();
		Server ("winnerResonse", "winner_id", Globals.serverID);
		Wait (2);
		Shows ("GameOverPanel/Txt: \"You Won ! \\n your score : 0\"");
		Assert.Equal (2, Host.Web.accounts [0].win);
		bobby.Disconnect ();
		Tap ("Menu");
		Wait (1);
		Match ();
		Started ();
		// roomDestroyed ends the match as a loss.
		Server ("roomDestroyed");
		Shows ("GameOverPanel/Txt: \"You lost ! \\n your score: 0\"");
		Assert.Equal (2, Host.Web.accounts [0].lose);
		bobby.Disconnect ();
	}

	[Fact]
	public void QuittingAStartedMatchRecordsTheLoss ()
	{
		Match ();
		Started ();
		Log ();
		Tap ("GameScreenBack", "yes");
		Wait (2);
		Assert.Equal ("MenuScene", Engine.sceneName);
		// The menu scene finished loading exactly once.
		Assert.Single (Regex.Matches (Log (), "scene load final"));
		Assert.Equal (1, Host.Web.accounts [0].lose);
		// Quitting sends update_winner with status false, and the loss also reaches the device's
		// profile record.
		Assert.False (Sent ("update_winner").GetBool ("status"));
		Assert.Equal (1, new DataService ("Albastinit.db").getProfileDetails () [0].Loses);
		bobby.Disconnect ();
	}

	[Fact]
	public void TimeOutsPlayARandomCardAndTheThirdLoses ()
	{
		Match ();
		Started ();
		// 31 seconds outlast the turn timer, so a card is picked at random for alice.
		Wait (31);
		Shows ("MessageLabel: \"Selecting a random card for you.\"");
		Assert.NotEqual (string.Empty, Globals.playerCardName);
		// bobby answers the trick if he has not, it is scored, and the next turn runs out of time too
		void NextTurnTimesOut (string answer, string lead)
		{
			if (Globals.otherPlayerCardName == string.Empty) Bobby ("OtherPlayerCard", "userID", BobbyId, "cardValue", answer);
			Bobby ("CalculateScore");
			Wait (1);
			Server ("singleCard", "cardValue", "noCard");
			if (!Globals.yourChance) Bobby ("OtherPlayerCard", "userID", BobbyId, "cardValue", lead);
			Wait (31);
		}
		NextTurnTimesOut ("FIVEOFSPADES", "FOUROFSPADES");
		Shows ("you will lose the game!");
		NextTurnTimesOut ("THREEOFSPADES", "SIXOFSPADES");
		Shows ("GameOverPanel/Txt: \"You Lost ! \\n your score : ");
		// The last game_request carries alice's serverID as PlayerId.
		Assert.Equal (Globals.serverID, Sent ("game_request").GetInt ("PlayerId"));
		Assert.Equal (1, Host.Web.accounts [0].lose);
		bobby.Disconnect ();
	}

	[Fact]
	public void OtherPlayersThirdTimeOutWins ()
	{
		Match ();
		Started ();
		// OtherPlayerWin from bobby ends the match as a win for alice.
		Bobby ("OtherPlayerWin", "PlayerId", BobbyId);
		Shows ("GameOverPanel/Txt: \"You Won ! \\n your score : 0\"");
		Assert.Equal (1, Host.Web.accounts [0].win);
		bobby.Disconnect ();
	}

	[Fact]
	public void TournamentMatchRecordsTheStandingAndShowsTheSponsor ()
	{
		Match (true);
		Assert.Equal (Globals.Tournament, Globals.GameType);
		Started ();
		Server ("winnerResonse", "winner_id", Globals.serverID);
		Wait (8);
		// In a tournament, the win and points go to the standing, not to the account; the eight
		// seconds cover the end of the match.
		Assert.Equal (2, Host.Web.standings [1].win);
		Assert.Equal (50, Host.Web.standings [1].points);
		Assert.Equal (0, Host.Web.accounts [0].win);
		Log ();
		// a tap beside the banner, then on it
		Input.Tap (new Vector3 (5, 5, 0));
		Wait (Host.Frame);
		Assert.DoesNotContain ("OpenURL", Log ());
		Do ("touch AdBanner");
		Assert.Contains ("OpenURL: http://sponsor.example/", Log ());
		bobby.Disconnect ();
		Tap ("BackFromAd", "Menu");
		Wait (1);
		// a second Connection while the kept one runs
		SmartFox kept = Connection.smartFox;
		Object.Instantiate (Resources.Load ("Connection/Connection"));
		Wait (Host.Frame);
		// Connection.smartFox still holds the first client, so the new Connection did not replace
		// it.
		Assert.Same (kept, Connection.smartFox);
		Match (true);
		Started ();
		Server ("roomDestroyed");
		// roomDestroyed in a tournament adds the loss to the standing and not to the account.
		Assert.Equal (1, Host.Web.standings [1].lose);
		Assert.Equal (0, Host.Web.accounts [0].lose);
		bobby.Disconnect ();
	}
}

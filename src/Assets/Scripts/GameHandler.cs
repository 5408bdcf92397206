using UnityEngine;
using System.Collections.Generic;

/* Runs the cards on the table of GameScene: the hands, the bid for the dominant suit, the tricks and the end of a match.
 * Online the server deals and the moves go through SFSManager; in practice mode AIHandler plays the other side. */
public class GameHandler : MonoBehaviour
{
	/// <summary>
	/// These are the bid popup's cards. They are destroyed and rebuilt each time the popup opens.
	/// </summary>
	public List<GameObject> dominantSelectionCards = new List<GameObject> ();

	private List<GameObject> playerCards = new List<GameObject> ();
	private List<GameObject> otherPlayerCards = new List<GameObject> ();
	private GameObject selectedCard;
	/// <summary>
	/// This count is kept apart from Deck.FinalDeck and the server. It starts at 36 and
	/// RestartMatch resets it.
	/// </summary>
	private int cardsInDeck = 36;
	private float cardGap = 1.5f;

	MenuScreenHandlerscene2 Scene {
		get { return GetComponent<MenuScreenHandlerscene2> (); }
	}

	bool IsAI {
		get { return Globals.GameType == Globals.AI; }
	}

	void Update ()
	{
		// isLevelDisable blocks every click on the table.
		if (!Input.GetMouseButtonDown (0) || Globals.isLevelDisable) {
			return;
		}
		// A ray with a zero direction hits the collider under the pointer. Cards with disabled
		// colliders cannot be picked.
		RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
		if (!hit) {
			return;
		}
		GameObject card = hit.collider.gameObject;
		// Player_1Card tags the popup's bid cards, and PlayerCards tags the hand.
		if (card.tag == "Player_1Card" && Globals.selectionProcess) {
			SelectBidCard (card);
		} else if (card.tag == "PlayerCards" && Globals.yourChance && Globals.IsGameStarted && Globals.playerCardName == string.Empty) {
			PlayCard (card);
		}
	}

	GameObject MakeCard (string cardName, Transform parent, string cardTag)
	{
		// A prefab under Prefab/Deck must exist with each card's exact name.
		GameObject card = Instantiate (Resources.Load ("Prefab/Deck/" + cardName), Vector3.zero, Quaternion.identity) as GameObject;
		card.transform.parent = parent;
		card.tag = cardTag;
		card.GetComponent<SpriteRenderer> ().sortingOrder = 10;
		return card;
	}

	string CardName (GameObject card)
	{
		// Instantiate appends "(Clone)" to the name, so stripping it gives back the card name.
		return card.name.Replace ("(Clone)", string.Empty);
	}

	void LayOutCards ()
	{
		for (int i = 0; i < playerCards.Count; i++) {
			// With 3 cards they sit at x offsets -1.5, 0 and 1.5 from the seat, with 2 cards at
			// -1.5 and 0. The player's row is 1 above its seat, the other's 1 below.
			playerCards [i].transform.position = Scene.players [0].transform.position + new Vector3 ((i - 1) * cardGap, 1, 0);
		}
		for (int i = 0; i < otherPlayerCards.Count; i++) {
			otherPlayerCards [i].transform.position = Scene.players [1].transform.position + new Vector3 ((i - 1) * cardGap, -1, 0);
		}
	}

	//cards taken from the deck, down to the dominant card under it
	void TakeFromDeck (int count)
	{
		// The count stops at zero and never goes negative.
		for (int i = 0; i < count && cardsInDeck > 0; i++) {
			cardsInDeck--;
			Scene.SetDeckCount ();
		}
		// Reaching zero hides the dominant card, which is the last card drawn.
		SetCardsWhenLow ();
	}

	void AddOtherPlayerCard ()
	{
		GameObject back = Instantiate (Resources.Load ("Prefab/CardBack"), Vector3.zero, Quaternion.identity) as GameObject;
		back.transform.parent = Scene.GameScreen.transform;
		back.tag = "OtherPlayerCards";
		// Backs have no active collider, so they cannot be clicked.
		back.GetComponent<BoxCollider2D> ().enabled = false;
		otherPlayerCards.Add (back);
		LayOutCards ();
	}

	void AddPlayerCard (string cardName, bool playable)
	{
		GameObject card = MakeCard (cardName, Scene.GameScreen.transform, "PlayerCards");
		// Dealt cards start unplayable. ChangeCardTag enables them once the bid is over.
		card.GetComponent<BoxCollider2D> ().enabled = playable;
		playerCards.Add (card);
		LayOutCards ();
	}

	/* Deals the hands: the player's cards and as many backs for the other player. */
	public void StartDistributingCards (string[] cardValues)
	{
		Scene.GameScreen.gameObject.SetActive (true);
		Scene.ChoosePanel.SetActive (false);
		foreach (string cardName in cardValues) {
			AddPlayerCard (cardName, false);
			AddOtherPlayerCard ();
		}
		// Three cards each leaves 30 in the count.
		TakeFromDeck (cardValues.Length * 2);
		Scene.ManageSoudInGameScene ("Discard");
		if (!IsAI) {
			FindObjectOfType<SFSManager> ().CardDistributed ();
		}
	}

	//the player's cards in the pop up, to bid one for the dominant suit
	public void PlayerCardSelectPopup ()
	{
		PlayerCardSelectPopupWithCard (string.Empty);
	}

	//only the cards that beat the other player's bid can be bid
	public void PlayerCardSelectPopupWithCard (string otherCard)
	{
		foreach (GameObject g in dominantSelectionCards) {
			// Cards from an earlier opening of the popup are removed first.
			Destroy (g);
		}
		dominantSelectionCards.Clear ();
		Deck deck = GetComponent<Deck> ();
		for (int i = 0; i < playerCards.Count; i++) {
			string cardName = CardName (playerCards [i]);
			GameObject card = MakeCard (cardName, Scene.Popup.transform, "Player_1Card");
			card.transform.position = new Vector3 ((i - 1) * cardGap, 0, 0);
			// Sorting order 20 draws the popup cards above the hand at 10.
			card.GetComponent<SpriteRenderer> ().sortingOrder = 20;
			// With no other bid every card can be bid. Otherwise only those that BidBeats allows
			// keep a working collider.
			card.GetComponent<BoxCollider2D> ().enabled = otherCard == string.Empty || BidBeats (deck, cardName, otherCard);
			dominantSelectionCards.Add (card);
		}
		selectedCard = null;
		Globals.playerSuit = string.Empty;
		Globals.skipDominantSelection = false;
		Globals.noCardSelectedD = true;
		Globals.selectionProcess = true;
		Scene.Popup.SetActive (true);
		Scene.sendButton.gameObject.SetActive (true);
		Scene.skipButton.gameObject.SetActive (true);
	}

	//the higher bid: more points, then the later card in the deck's order
	public static bool BidBeats (Deck deck, string card, string other)
	{
		// E.g. an Ace (11) beats a Seven (10). At equal points, Four (order 3) beats Three (order
		// 2).
		int points = deck.GetCardNumberFromCardName (card), otherPoints = deck.GetCardNumberFromCardName (other);
		// Two cards of the same rank have equal points and order, so neither beats the other.
		return points > otherPoints || (points == otherPoints && deck.GetCardOrder (card) > deck.GetCardOrder (other));
	}

	void SelectBidCard (GameObject card)
	{
		foreach (GameObject g in dominantSelectionCards) {
			// All popup cards are reset first so only one stays enlarged.
			g.transform.localScale = Vector3.one;
		}
		card.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		selectedCard = card;
		// playerSuit holds the chosen card's name, which SendCardToServer sends as the bid.
		Globals.playerSuit = CardName (card);
	}

	/* Send or Skip of the bid: the chosen card, or "empty_card" when skipped. */
	public void SendCardToServer ()
	{
		if (!Globals.skipDominantSelection && selectedCard == null) {
			Scene.DisplayMsg ("Please select one of your cards to bid");
			Invoke ("ReopenBid", 0f);
			return;
		}
		// "empty_card" is the skip marker that both AIHandler and the online path receive.
		string bid = Globals.skipDominantSelection ? "empty_card" : Globals.playerSuit;
		// ReplaceCard later looks for this name in the hand.
		Globals.playerSuit = bid;
		Globals.skipDominantSelection = false;
		if (IsAI) {
			HideBidCards ();
			GetComponent<AIHandler> ().PlayerBid (bid);
		} else if (bid == "empty_card") {
			FindObjectOfType<SFSManager> ().ResponseToServer (bid);
			HideBidCards ();
		} else {
			// The coroutine is started by name on Scene, so HideCards must keep that name there.
			Scene.StartCoroutine ("HideCards", selectedCard);
		}
	}

	//the caller closes the bid after Send; with no card sent it opens again, online with its timer
	void ReopenBid ()
	{
		Globals.selectionProcess = true;
		if (!IsAI) {
			Scene.ActiveTimerForD ();
		}
	}

	void HideBidCards ()
	{
		Scene.sendButton.gameObject.SetActive (false);
		Scene.skipButton.gameObject.SetActive (false);
		foreach (GameObject g in dominantSelectionCards) {
			g.SetActive (false);
		}
	}

	//the bid card goes to the middle of the table
	public void AnimateCard (GameObject card)
	{
		iTween.MoveTo (card, iTween.Hash ("position", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	//the won bid: the bid card is swapped for the next card of the deck
	public void ReplaceCard (string cardName)
	{
		// An empty cardName means the deck had no card to give, and the hand then stays as it is.
		GameObject bidCard = playerCards.Find (c => CardName (c) == Globals.playerSuit);
		if (bidCard == null || cardName == string.Empty) {
			return;
		}
		// Keeping the slot keeps the card's place in the layout.
		int index = playerCards.IndexOf (bidCard);
		Destroy (bidCard);
		playerCards [index] = MakeCard (cardName, Scene.GameScreen.transform, "PlayerCards");
		LayOutCards ();
	}

	//after the bid the hand is for playing
	public void ChangeCardTag ()
	{
		foreach (GameObject g in dominantSelectionCards) {
			Destroy (g);
		}
		dominantSelectionCards.Clear ();
		Globals.selectionProcess = false;
		foreach (GameObject card in playerCards) {
			card.tag = "PlayerCards";
			card.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	/* Game start: the hands in place; the first player of the room (the player in practice mode) leads. */
	public void AnimatePlayerCardToPosition (int index, string cardName)
	{
		LayOutCards ();
		// A non-empty cardName only lays out the hands. An empty one starts play.
		if (cardName != string.Empty) {
			return;
		}
		Scene.Popup.SetActive (false);
		Globals.IsGameStarted = true;
		Globals.cardFinish = false;
		// IndexOf gives -1 when serverID is not listed, and that also counts as leading.
		Globals.yourChance = IsAI || Globals.playersId.IndexOf (Globals.serverID) <= 0;
		ChangeCardTag ();
		Scene.RingRotate ();
		if (IsAI && !Globals.yourChance) {
			GetComponent<AIHandler> ().PlayTurn ();
		}
	}

	void PlayCard (GameObject card)
	{
		// Clicks stay blocked until GenerateOtherPlayerCard or DeletePlayedCards sets yourChance
		// again.
		Globals.yourChance = false;
		Scene.StopTimer ();
		Globals.playerCardName = CardName (card);
		// myTurn is true when the player leads this trick.
		Globals.myTurn = Globals.otherPlayerCardName == string.Empty;
		playerCards.Remove (card);
		card.tag = "PlayedCard";
		card.GetComponent<BoxCollider2D> ().enabled = false;
		card.transform.position = new Vector3 (0, -0.6f, 0);
		Scene.ManageSoudInGameScene ("Discard");
		LayOutCards ();
		if (IsAI) {
			GetComponent<AIHandler> ().PlayerPlayed ();
		} else {
			FindObjectOfType<SFSManager> ().sendCardToAll (Globals.playerCardName);
			FindObjectOfType<SFSManager> ().TurnOver ();
			// Only the second card of a trick triggers scoring.
			if (!Globals.myTurn) {
				FindObjectOfType<SFSManager> ().CalculateScore ();
			}
		}
	}

	//the time ran out: a random card of the hand is played
	public void SelectRandomCard ()
	{
		if (playerCards.Count > 0) {
			// Random.Range with int bounds excludes the upper bound, so any card of the hand can
			// be picked.
			PlayCard (playerCards [Random.Range (0, playerCards.Count)]);
		}
	}

	/* The other player's card on the table; when the other player led, it is this player's turn. */
	public void GenerateOtherPlayerCard (string cardName)
	{
		Globals.otherPlayerCardName = cardName;
		// One back is removed for each card the other player plays. With no backs left, none is
		// removed.
		if (otherPlayerCards.Count > 0) {
			Destroy (otherPlayerCards [0]);
			otherPlayerCards.RemoveAt (0);
		}
		GameObject card = MakeCard (cardName, Scene.GameScreen.transform, "PlayedCard");
		card.GetComponent<BoxCollider2D> ().enabled = false;
		// The other player's card sits at y 0.6 and the player's at -0.6.
		card.transform.position = new Vector3 (0, 0.6f, 0);
		Scene.StopTimer ();
		// When the other player led, it is now this player's turn.
		if (Globals.playerCardName == string.Empty) {
			Globals.myTurn = false;
			Globals.yourChance = true;
			Scene.RingRotate ();
		}
	}

	//after a trick: the match goes on while cards are left
	public bool CheckLeftCards ()
	{
		// The match ends only when both hands and the deck count are all empty.
		Globals.cardFinish = playerCards.Count == 0 && otherPlayerCards.Count == 0 && cardsInDeck == 0;
		if (Globals.cardFinish) {
			Scene.StopRing ();
			Invoke ("GameFinished", 1f);
		}
		return !Globals.cardFinish;
	}

	/* The trick is taken off the table; its winner leads, after both draw from the deck. */
	public void DeletePlayedCards (bool isLooser)
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag ("PlayedCard")) {
			Destroy (g);
		}
		// Clearing both names lets Update accept the next card.
		Globals.playerCardName = string.Empty;
		Globals.otherPlayerCardName = string.Empty;
		// The trick's winner leads the next one.
		Globals.yourChance = !isLooser;
		if (IsAI) {
			GetComponent<AIHandler> ().NextTrick (!isLooser);
		} else if (cardsInDeck > 0) {
			FindObjectOfType<SFSManager> ().DistributeNewCards ();
		} else {
			CheckChance ();
		}
	}

	//a card from the deck for the player, and one for the other player
	public void GenerateNextNewCard (string cardName)
	{
		AddPlayerCard (cardName, true);
		AddOtherPlayerCard ();
		TakeFromDeck (2);
		CheckChance ();
	}

	//the next turn, after the draw
	public void CheckChance ()
	{
		Scene.RingRotate ();
		// In practice mode the AI leads whenever yourChance is false.
		if (IsAI && !Globals.yourChance) {
			GetComponent<AIHandler> ().PlayTurn ();
		}
	}

	//the dominant card under the deck is the last one drawn
	public void SetCardsWhenLow ()
	{
		if (cardsInDeck <= 0) {
			GameObject back = GameObject.FindGameObjectWithTag ("DominantCardBack");
			if (back != null) {
				back.GetComponent<SpriteRenderer> ().sortingOrder = -3;
			}
			GameObject dominant = GameObject.FindGameObjectWithTag ("DominantCard");
			if (dominant != null) {
				dominant.SetActive (false);
			}
		}
	}

	void GameFinished ()
	{
		// The result defaults to a draw when the scores are equal.
		string result = "draw";
		string msg = "Match Draw ! \n your score : ";
		if (Globals.myGameScore > Globals.otherPlayerScore) {
			result = "win";
			msg = "You Won ! \n your score : ";
		} else if (Globals.myGameScore < Globals.otherPlayerScore) {
			result = "lose";
			msg = "You Lost ! \n your score : ";
		}
		if (Globals.language == Globals.Language.SWAHILI) {
			msg = result == "win" ? " Umeshinda! \n Alama Yako : " : result == "lose" ? " Umeshindwa !\n Alama Yako: " : " Sare ! \n Alama Yako : ";
		}
		// Scene.players[1] must have a child named "Name" with a UILabel.
		msg = msg + Globals.myGameScore + "\n" + Scene.players [1].transform.Find ("Name").GetComponent<UILabel> ().text + " : " + Globals.otherPlayerScore;
		Globals.IsGameStarted = false;
		if (!IsAI) {
			FindObjectOfType<SFSManager> ().GameOver ();
		}
		// This must run before nextMatch is worked out: it updates continuesLose, so a second loss
		// in a row ends the tournament run here.
		UpdateScoreToDb (result);
		//a tournament goes on in the same room until two losses in a row
		bool nextMatch = Globals.GameType == Globals.Tournament && Globals.continuesLose < 2;
		Scene.ShowGameOver (msg, nextMatch);
		Scene.ManageSoudInGameScene ("GameOver");
		if (nextMatch) {
			Scene.PlayAgainStart ();
		} else if (IsAI) {
			Scene.ShowButton ("PlayAgain");
		} else {
			Scene.ButtonEnabledAndDisabled ("Menu", "PlayAgain", true);
		}
		if (Globals.GameType == Globals.Tournament) {
			Scene.ShowSponsorAdNow ();
		}
	}

	//the other player ran out of time three times
	public void ShowOtherPlayerWin ()
	{
		string msg = "You Won ! \n your score : ";
		if (Globals.language == Globals.Language.SWAHILI) {
			msg = " Umeshinda! \n Alama Yako : ";
		}
		Globals.IsGameStarted = false;
		Scene.StopTimer ();
		Scene.StopRing ();
		UpdateScoreToDb ("win");
		Scene.ShowGameOver (msg + Globals.myGameScore, false);
		Scene.DeleteAllCards ();
	}

	/* The result of a match online: coins, wins, loses, draws and points, or the tournament's standing. A practice match records nothing. */
	public void UpdateScoreToDb (string result)
	{
		// A practice match changes no streak or total.
		if (IsAI) {
			return;
		}
		if (result == "win") {
			// A draw leaves both streaks as they were.
			Globals.continuesWin++;
			Globals.continuesLose = 0;
		} else if (result == "lose") {
			Globals.continuesLose++;
			Globals.continuesWin = 0;
		}
		if (Globals.GameType == Globals.Tournament) {
			if (result == "win") {
				Globals.tournamentMatchWin++;
			} else if (result == "lose") {
				Globals.tournamentMatchLose++;
			} else {
				Globals.tournamentMatchDraw++;
			}
			Globals.tournamentPoints += Globals.myGameScore;
			Scene.UpdateTournamentDataInDBAndApi (result);
			// A tournament match returns before any coins or lifetime totals change.
			return;
		}
		if (result == "win") {
			Globals.wins++;
			// With a bet of 50, a win adds 100 and a draw adds 50. A loss adds nothing here.
			Globals.coins += 2 * Globals.BetAmmount;
		} else if (result == "lose") {
			Globals.loses++;
		} else {
			Globals.draws++;
			Globals.coins += Globals.BetAmmount;
		}
		Globals.points += Globals.myGameScore;
		Scene.UpdateDataInDBAndApi ("all");
	}

	/* Play Again in the same room: a clean table, and the server deals again. */
	public void RestartMatch ()
	{
		// The hands, the deck count and both scores are reset before the server is asked to deal
		// again.
		playerCards.Clear ();
		otherPlayerCards.Clear ();
		Scene.DeleteAllCards ();
		cardsInDeck = 36;
		GetComponent<RuleManager> ().updateScore (0);
		GetComponent<RuleManager> ().UpdateOtherPlayerScore (0);
		FindObjectOfType<SFSManager> ().RestartGame ();
	}
}

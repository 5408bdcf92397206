using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/* Practice mode: plays the other side of the table from Deck's shuffled cards, with a simple rule. */
public class AIHandler : MonoBehaviour
{
	/// <summary>
	/// The AI's hand, kept as card names only. On the table its cards are the backs that
	/// GameHandler holds.
	/// </summary>
	private List<string> aiCards = new List<string> ();

	/// <summary>
	/// This is looked up on every use, so Deck and MenuScreenHandlerscene2 must sit on the same
	/// GameObject as this component.
	/// </summary>
	Deck deck {
		get { return GetComponent<Deck> (); }
	}

	MenuScreenHandlerscene2 Scene {
		get { return GetComponent<MenuScreenHandlerscene2> (); }
	}

	/* Three cards each, then the player bids first. */
	void Start ()
	{
		Scene.AiSceneSetup ();
		Globals.otherPlayerName = "AI";
		Scene.GameScreen.gameObject.SetActive (true);
		Scene.ChoosePanel.SetActive (false);
		// Deck.Start must already have filled FinalDeck. Cards are drawn alternately, the player's
		// first, which takes 6 of the 36.
		string[] playerCards = new string[3];
		for (int i = 0; i < 3; i++) {
			playerCards [i] = deck.GetNewCard ();
			aiCards.Add (deck.GetNewCard ());
		}
		// The player sees its three cards. The AI's three are shown as backs, one for each player
		// card.
		GetComponent<GameHandler> ().StartDistributingCards (playerCards);
		Scene.PlayerCardSelect ();
	}

	//points, then the deck's order
	int Worth (string card)
	{
		// Points always outweigh order, because order runs only 1 to 9. E.g. Ace 11*10+1 = 111,
		// Seven 10*10+6 = 106, King 4*10+9 = 49, Three 0*10+2 = 2.
		return deck.GetCardNumberFromCardName (card) * 10 + deck.GetCardOrder (card);
	}

	bool IsTrump (string card)
	{
		return deck.GetCardSuitFromCardName (card) == Globals.dominantSuitType;
	}

	/* The AI bids its best card when it beats the player's bid, or, when the player skipped, when it is an Ace or a Seven.
	 * The winning bid card gives the dominant suit and goes under the deck, its owner takes the deck's next card;
	 * when both skip, the deck's top card gives it. */
	public void PlayerBid (string bid)
	{
		// Equal worth, the same rank in two suits, keeps the hand's order, since the LINQ sort is
		// stable.
		string best = aiCards.OrderByDescending (Worth).First ();
		bool aiBids = bid == "empty_card" ? deck.GetCardNumberFromCardName (best) >= 10 : GameHandler.BidBeats (deck, best, bid);
		// ShowDominant reads this to show or skip the AI's card, so it must be set before the
		// coroutine starts.
		Globals.recentCardValue = aiBids ? best : "empty_card";
		string dominantCard, swappedCard = string.Empty, status;
		if (aiBids) {
			// The status is from the player's side, so "lose" means the AI won the bid.
			status = "lose";
			dominantCard = best;
			aiCards.Remove (best);
			// The replacement is drawn before the bid card goes under the deck, so the AI cannot
			// draw its own bid card back here.
			aiCards.Add (deck.GetNewCard ());
		} else if (bid != "empty_card") {
			status = "win";
			dominantCard = bid;
			// The player's bid card stays in hand until ShowDominant passes this card to
			// ReplaceCard.
			swappedCard = deck.GetNewCard ();
		} else {
			status = "nobodyWins";
			// When both skip, the top card moves to the bottom of the deck.
			dominantCard = deck.GetNewCard ();
		}
		// Each branch drew exactly one card first, so the deck is back to 30: 36, less 6 dealt,
		// less 1, plus the dominant card.
		deck.FinalDeck.Add (dominantCard);
		StartCoroutine (ShowDominant (dominantCard, status, swappedCard));
	}

	IEnumerator ShowDominant (string dominantCard, string status, string swappedCard)
	{
		Scene.Popup.SetActive (false);
		if (Globals.recentCardValue == "empty_card") {
			Scene.DisplayMsg ("Other Player Skipped the dominant selection");
		} else {
			Scene.DisplayMsg ("Other Player Selected");
			// The card shows for one second, matching the wait below. Its collider is off so
			// clicks pass it by.
			GameObject aiBid = Instantiate (Resources.Load ("Prefab/Deck/" + Globals.recentCardValue), Vector3.zero, Quaternion.identity) as GameObject;
			aiBid.GetComponent<BoxCollider2D> ().enabled = false;
			Destroy (aiBid, 1f);
		}
		yield return new WaitForSeconds (1f);
		// The trump suit is set only after the first wait. IsTrump, and with it Lead and Answer,
		// reads this value.
		Globals.dominantSuitType = deck.GetCardSuitFromCardName (dominantCard);
		if (status == "win") {
			Scene.DisplayMsg (Globals.language == Globals.Language.ENGLISH ? "You Won and Dominant Suite Is" : " Umeshinda Alama Turufu Ni");
			GetComponent<GameHandler> ().ReplaceCard (swappedCard);
		} else if (status == "lose") {
			Scene.DisplayMsg (Globals.language == Globals.Language.ENGLISH ? "You Lose and Dominant Suite Is" : " Umeshindwa Alama Turufu Ni");
		} else {
			Scene.DisplayMsg ("Nobody wins and Dominant Suite Is");
		}
		GameObject dominant = Instantiate (Resources.Load ("Prefab/DominantSuite/" + Globals.dominantSuitType), Vector3.zero, Quaternion.identity) as GameObject;
		// This tag lets GameHandler.SetCardsWhenLow hide the card once the deck is used up.
		dominant.tag = "DominantCard";
		dominant.GetComponent<BoxCollider2D> ().enabled = false;
		yield return new WaitForSeconds (2f);
		// The scene must hold an object tagged DominantCardBack, since the dominant card is placed
		// at its position.
		GameObject dominantCardBack = GameObject.FindGameObjectWithTag ("DominantCardBack");
		Scene.StartGameNow (dominant, dominantCardBack.transform.position, dominantCardBack);
	}

	//the AI leads a trick
	public void PlayTurn ()
	{
		// Invoke goes by method name, so renaming Lead, Answer or Decide breaks these calls only
		// at run time.
		Invoke ("Lead", 1f);
	}

	//the lowest card, a trump last
	void Lead ()
	{
		// false sorts before true, so non-trumps come first, the cheapest by Worth. The hand must
		// not be empty, as First throws on an empty sequence.
		string card = aiCards.OrderBy (c => IsTrump (c)).ThenBy (Worth).First ();
		aiCards.Remove (card);
		GetComponent<GameHandler> ().GenerateOtherPlayerCard (card);
	}

	public void PlayerPlayed ()
	{
		// An empty name means the player led and the AI must answer. Otherwise the AI led and both
		// cards are down.
		if (Globals.otherPlayerCardName == string.Empty) {
			Invoke ("Answer", 1f);
		} else {
			Invoke ("Decide", 1f);
		}
	}

	bool Beats (string card, string led)
	{
		// A trump always beats a non-trump, and a non-trump never beats a trump.
		if (IsTrump (card) != IsTrump (led)) {
			return IsTrump (card);
		}
		// A card of another suit never wins. Within the suit, Seven (106) beats King (49).
		return deck.GetCardSuitFromCardName (card) == deck.GetCardSuitFromCardName (led) && Worth (card) > Worth (led);
	}

	//takes a trick with points with its cheapest winning card, else gives its lowest card
	void Answer ()
	{
		string led = Globals.playerCardName;
		List<string> winning = aiCards.Where (c => Beats (c, led)).OrderBy (c => IsTrump (c)).ThenBy (Worth).ToList ();
		// A led card worth 0 points, Three to Six, is never taken, even when the AI could win it.
		string card = winning.Count > 0 && deck.GetCardNumberFromCardName (led) > 0 ? winning [0] : aiCards.OrderBy (c => IsTrump (c)).ThenBy (Worth).First ();
		aiCards.Remove (card);
		GetComponent<GameHandler> ().GenerateOtherPlayerCard (card);
		// The half-second wait lets the answering card show before the trick is decided.
		Invoke ("Decide", 0.5f);
	}

	void Decide ()
	{
		GetComponent<RuleManager> ().DecideWinner ();
	}

	/* After a trick both draw, its winner first, while the deck has cards. */
	public void NextTrick (bool playerWon)
	{
		// With 30 cards after the bid, the deck empties in exactly 15 pairs.
		if (deck.FinalDeck.Count < 2) {
			GetComponent<GameHandler> ().CheckChance ();
			return;
		}
		// The first card drawn goes to the trick's winner.
		string first = deck.GetNewCard (), second = deck.GetNewCard ();
		aiCards.Add (playerWon ? second : first);
		// GenerateNextNewCard calls CheckChance itself, so only the empty-deck path calls it here.
		GetComponent<GameHandler> ().GenerateNextNewCard (playerWon ? first : second);
	}
}

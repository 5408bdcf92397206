/*
 * Tests the deck and the trick rules directly, without the host. Deck and RuleManager are added to
 * a GameObject named "GameHandler", and the engine is stepped by 0.1 s so they start. Deck's
 * parsers are called on card names. Decide sets the inputs in Globals, calls
 * RuleManager.DecideWinner and reads the outcome from Globals.chanceStatus.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : Fresh
{
	/// <summary>
	/// Steps the engine once so the new component starts before the test uses it.
	/// </summary>
	static T Started<T> () where T : MonoBehaviour
	{
		GameObject g = new GameObject ("GameHandler");
		T t = g.AddComponent<T> ();
		Engine.Step (0.1f);
		return t;
	}

	[Fact]
	public void PracticeDeckHoldsEachOfTheThirtySixCardsOnce ()
	{
		Globals.GameType = Globals.AI;
		Deck deck = Started<Deck> ();
		Assert.Equal (36, deck.FinalDeck.Count);
		Assert.Equal (36, deck.FinalDeck.Cast<string> ().Distinct ().Count ());
		// Ace 11, seven 10, king 4, jack 3 and queen 2 make 30 points a suit, and four suits make
		// 120.
		Assert.Equal (120, deck.FinalDeck.Cast<string> ().Sum (c => deck.GetCardNumberFromCardName (c)));
	}

	[Fact]
	public void CardNamesGiveSuitAndPoints ()
	{
		Deck deck = Started<Deck> ();
		Assert.Equal (Globals.CLUB, deck.GetCardSuitFromCardName ("KINGOFCLUBS"));
		Assert.Equal (Globals.DIAMOND, deck.GetCardSuitFromCardName ("KINGOFDIAMONDS"));
		Assert.Equal (Globals.HEART, deck.GetCardSuitFromCardName ("ACEOFHEARTS"));
		Assert.Equal (Globals.SPADE, deck.GetCardSuitFromCardName ("SIXOFSPADES"));
		Assert.Equal (new[] { 11, 10, 4, 3, 2, 0 }, new[] { "ACEOFSPADES", "SEVENOFCLUBS", "KINGOFHEARTS", "JACKOFDIAMONDS", "QUEENOFCLUBS", "FIVEOFHEARTS" }
			.Select (deck.GetCardNumberFromCardName));
	}

	/// <summary>
	/// Returns "win" or "lose" for mine, with iLed stored as Globals.myTurn.
	/// </summary>
	static string Decide (string mine, string other, string dominant, bool iLed)
	{
		Globals.playerCardName = mine;
		Globals.otherPlayerCardName = other;
		Globals.dominantSuitType = dominant;
		Globals.myTurn = iLed;
		Object.FindObjectOfType<RuleManager> ().DecideWinner ();
		return Globals.chanceStatus;
	}

	[Fact]
	public void TrickWinnerFollowsTrumpThenPointsThenOrderThenTheLeadSuit ()
	{
		GameObject g = new GameObject ("GameHandler");
		g.AddComponent<Deck> ();
		g.AddComponent<RuleManager> ();
		Engine.Step (0.1f);
		// both trump: points, then the deck's order
		Assert.Equal ("win", Decide ("SEVENOFHEARTS", "KINGOFHEARTS", Globals.HEART, false));
		Assert.Equal ("lose", Decide ("KINGOFHEARTS", "ACEOFHEARTS", Globals.HEART, true));
		// Four and three both score 0 points, so the order decides, and the four wins.
		Assert.Equal ("win", Decide ("FOUROFHEARTS", "THREEOFHEARTS", Globals.HEART, false));
		// one trump
		Assert.Equal ("win", Decide ("THREEOFHEARTS", "ACEOFCLUBS", Globals.HEART, false));
		Assert.Equal ("lose", Decide ("ACEOFCLUBS", "THREEOFHEARTS", Globals.HEART, true));
		// no trump: the same suit by points; an off-suit card loses to the lead
		Assert.Equal ("win", Decide ("ACEOFCLUBS", "SEVENOFCLUBS", Globals.HEART, false));
		// Mine leads clubs, and the off-suit ace of spades loses despite its 11 points.
		Assert.Equal ("win", Decide ("THREEOFCLUBS", "ACEOFSPADES", Globals.HEART, true));
		Assert.Equal ("lose", Decide ("ACEOFSPADES", "THREEOFCLUBS", Globals.HEART, false));
	}
}

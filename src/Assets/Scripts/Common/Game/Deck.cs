using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Card names are the rank, then "OF", then the suit. The deck holds Ace, Three to Seven, Jack,
/// Queen and King in four suits, 36 cards.
/// </summary>
public class Deck : MonoBehaviour
{
	private ArrayList _Deck, randomValues;
	/// <summary>
	/// This is the draw pile, front first. GetNewCard takes index 0, and the dominant card is
	/// appended at the end.
	/// </summary>
	public ArrayList FinalDeck;	//contains cards with values which are in-game only
	Hashtable randomHash, cardValue,DeckNames;

	// Use this for initialization
	public Deck ()
	{
		// Order matters. GetCardSuitFromCardName maps indexes 0–8 to clubs, 9–17 diamonds, 18–26
		// hearts and 27–35 spades, so a card moved out of place gets the wrong suit.
		_Deck = new ArrayList ();
		_Deck.Add ("ACEOFCLUBS");
		_Deck.Add ("THREEOFCLUBS");
		_Deck.Add ("FOUROFCLUBS");
		_Deck.Add ("FIVEOFCLUBS");
		_Deck.Add ("SIXOFCLUBS");
		_Deck.Add ("SEVENOFCLUBS");
		_Deck.Add ("JACKOFCLUBS");
		_Deck.Add ("QUEENOFCLUBS");
		_Deck.Add ("KINGOFCLUBS");
		_Deck.Add ("ACEOFDIAMONDS");
		_Deck.Add ("THREEOFDIAMONDS");
		_Deck.Add ("FOUROFDIAMONDS");
		_Deck.Add ("FIVEOFDIAMONDS");
		_Deck.Add ("SIXOFDIAMONDS");
		_Deck.Add ("SEVENOFDIAMONDS");
		_Deck.Add ("JACKOFDIAMONDS");
		_Deck.Add ("QUEENOFDIAMONDS");
		_Deck.Add ("KINGOFDIAMONDS");
		_Deck.Add ("ACEOFHEARTS");
		_Deck.Add ("THREEOFHEARTS");
		_Deck.Add ("FOUROFHEARTS");
		_Deck.Add ("FIVEOFHEARTS");
		_Deck.Add ("SIXOFHEARTS");
		_Deck.Add ("SEVENOFHEARTS");
		_Deck.Add ("JACKOFHEARTS");
		_Deck.Add ("QUEENOFHEARTS");
		_Deck.Add ("KINGOFHEARTS");
		_Deck.Add ("ACEOFSPADES");
		_Deck.Add ("THREEOFSPADES");
		_Deck.Add ("FOUROFSPADES");
		_Deck.Add ("FIVEOFSPADES");
		_Deck.Add ("SIXOFSPADES");
		_Deck.Add ("SEVENOFSPADES");
		_Deck.Add ("JACKOFSPADES");
		_Deck.Add ("QUEENOFSPADES");
		_Deck.Add ("KINGOFSPADES");
		

	}

	void Start ()
	{
		// These tables are made here, not in the constructor, so GetCardOrder and
		// GetCardNumberFromCardName fail if called before Start.
		cardValue = new Hashtable ();
		DeckNames = new Hashtable ();

		AddCardValue ();

		// Only practice mode builds FinalDeck here. In other game types it stays unset.
		if (Globals.GameType == Globals.AI) {
			FinalDeck = new ArrayList ();
			randomValues = new ArrayList ();
			randomHash = new Hashtable ();
			MersenneTwister mt = new MersenneTwister (UnityEngine.Random.seed * UnityEngine.Random.Range (10, 10000));
			int k = 0;
			// Each card gets a random key. Sorting the keys below puts the cards in the order of
			// their keys, and that is the shuffle.
			for (k=0; k<36; k++) {
				int x = mt.Next ();
				randomValues.Add (x);
				randomHash [x] = _Deck [k];
			}
			randomValues.Sort ();
			for (k=0; k<36; k++) {
				int t = (int)randomValues [k];
				FinalDeck.Add (randomHash [t].ToString ());
			}
		}
	}
	/* Function is used to return the new card which is shown on screen*/
	public string GetNewCard ()
	{
		string t = string.Empty;
		// An empty pile returns string.Empty instead of throwing. ReplaceCard treats that as no
		// card.
		if (FinalDeck.Count > 0) {
			t = FinalDeck [0].ToString ();
			FinalDeck.RemoveAt (0);//remove from deck
		}
		return t;
	}
	/* Function is used to return the top card of the deck which is shown on screen at the start of the game*/
	public string GetTopCardFromDeck ()
	{
		// Unlike GetNewCard, this leaves the card in place and throws on an empty pile.
		return FinalDeck [0].ToString ();
	}
	/* Function is used to return the suit of a card so print the card image
	 * 1. card name is passed as the parameter*/
	public string GetCardSuitFromCardName (string _cardName)
	{
		// A name not in the deck gives -1 and lands in the first branch.
		int index = _Deck.IndexOf (_cardName);
		string t = string.Empty;
		if (index < 9) {
			t = Globals.CLUB;
		} else if (index >= 9 && index < 18) {
			t = Globals.DIAMOND;
		} else if (index >= 17 && index < 27) {
			t = Globals.HEART;
		} else if (index >= 27) {
			t = Globals.SPADE;
		}
		return t;
	}
	/* Function is used to return the card value of the card which is shown on screen.*/
	public int GetCardOrder (string _cardName)
	{
		// An unknown name gives null from the Hashtable, and the unboxing cast throws.
		return (int)cardValue [_cardName];
	}
	/* Function to return the points of the card shown on screen.*/
	public int GetCardNumberFromCardName(string _cardName)
	{
		int k = 0;
		string t = GetCardSuitFromCardName (_cardName);
		string r = DeckNames [t].ToString ();
		// Removing the suit part leaves the rank, e.g. "SEVENOFHEARTS" gives "SEVEN".
		switch (_cardName.Replace(r,string.Empty)) {
		case "ACE":
			k = 11;
			break;
		case "SEVEN":
			k = 10;
			break;
		case "JACK":
			k = 3;
			break;
		case "QUEEN":
			k = 2;
			break;
		case "KING":
			k = 4;
			break;
		// Three to Six carry no points. Each suit totals 11+10+4+3+2 = 30, so the deck holds 120.
		default:
			break;
		}
		return k;
	}
	/* Mapping cards with values*/
	public void AddCardValue()
	{
		DeckNames [Globals.CLUB] = "OFCLUBS";
		DeckNames [Globals.DIAMOND] = "OFDIAMONDS";
		DeckNames [Globals.HEART] = "OFHEARTS";
		DeckNames [Globals.SPADE] = "OFSPADES";

		// Order runs 1 to 9 in the same order as the suit's cards in _Deck. Staying below 10 is
		// what AIHandler.Worth relies on.
		cardValue ["ACEOFCLUBS"] = 1;
		cardValue ["THREEOFCLUBS"] = 2;
		cardValue ["FOUROFCLUBS"] = 3;
		cardValue ["FIVEOFCLUBS"] = 4;
		cardValue ["SIXOFCLUBS"] = 5;
		cardValue ["SEVENOFCLUBS"] = 6;
		cardValue ["JACKOFCLUBS"] = 7;
		cardValue ["QUEENOFCLUBS"] = 8;
		cardValue ["KINGOFCLUBS"] = 9;
		cardValue ["ACEOFDIAMONDS"] = 1;
		cardValue ["THREEOFDIAMONDS"] = 2;
		cardValue ["FOUROFDIAMONDS"] = 3;
		cardValue ["FIVEOFDIAMONDS"] = 4;
		cardValue ["SIXOFDIAMONDS"] = 5;
		cardValue ["SEVENOFDIAMONDS"] = 6;
		cardValue ["JACKOFDIAMONDS"] = 7;
		cardValue ["QUEENOFDIAMONDS"] = 8;
		cardValue ["KINGOFDIAMONDS"] = 9;
		cardValue ["ACEOFHEARTS"] = 1;
		cardValue ["THREEOFHEARTS"] = 2;
		cardValue ["FOUROFHEARTS"] = 3;
		cardValue ["FIVEOFHEARTS"] = 4;
		cardValue ["SIXOFHEARTS"] = 5;
		cardValue ["SEVENOFHEARTS"] = 6;
		cardValue ["JACKOFHEARTS"] = 7;
		cardValue ["QUEENOFHEARTS"] = 8;
		cardValue ["KINGOFHEARTS"] = 9;
		cardValue ["ACEOFSPADES"] = 1;
		cardValue ["THREEOFSPADES"] = 2;
		cardValue ["FOUROFSPADES"] = 3;
		cardValue ["FIVEOFSPADES"] = 4;
		cardValue ["SIXOFSPADES"] = 5;
		cardValue ["SEVENOFSPADES"] = 6;
		cardValue ["JACKOFSPADES"] = 7;
		cardValue ["QUEENOFSPADES"] = 8;
		cardValue ["KINGOFSPADES"] = 9;
	}
}

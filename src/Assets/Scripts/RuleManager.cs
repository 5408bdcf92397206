using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Decides who takes a played pair of cards, then adds the score and runs the animations.
/// </summary>
public class RuleManager : MonoBehaviour
{
	public GameObject _animateScore;
	string msg = string.Empty;
	int myCard;
	int otherPlayerCard;
	bool winner;
	string myCardSuit = string.Empty;
	string otherPlayerCardSuit = string.Empty;
	Hashtable suitOrder;

	void Start ()
	{
		suitOrder = new Hashtable ();
		suitOrder.Add (Globals.CLUB, 1);
		suitOrder.Add (Globals.DIAMOND, 2);
		suitOrder.Add (Globals.HEART, 3);
		suitOrder.Add (Globals.SPADE, 4);
	}

	public void DecideWinner ()
	{ 
		// Reset first, so the early return below leaves winner false.
		winner = false;
		Globals.isLevelDisable = false;
		// Returns only when both names are empty. If just one is empty, the card lookups still
		// run.
		if (Globals.playerCardName.Equals (string.Empty) && Globals.otherPlayerCardName.Equals (string.Empty)) {
			Debug.Log ("no cards to calculate");
			return;
		}

		myCard = GetComponent<Deck> ().GetCardNumberFromCardName (Globals.playerCardName);
		otherPlayerCard = GetComponent<Deck> ().GetCardNumberFromCardName (Globals.otherPlayerCardName);
		myCardSuit = GetComponent<Deck> ().GetCardSuitFromCardName (Globals.playerCardName);
		otherPlayerCardSuit = GetComponent<Deck> ().GetCardSuitFromCardName (Globals.otherPlayerCardName);

		int cardOrderId = GetComponent<Deck> ().GetCardOrder (Globals.playerCardName);
		int otherPlayerCardOrderId = GetComponent<Deck> ().GetCardOrder (Globals.otherPlayerCardName);

		//checks whether the dominant suit is the suit for all players
		//if yes the higher number wins
		if (Globals.dominantSuitType == myCardSuit && Globals.dominantSuitType == otherPlayerCardSuit) {
			if (myCard > otherPlayerCard) {
				winner = true;
			} else if (myCard < otherPlayerCard) {
				winner = false;
			} else if (myCard == otherPlayerCard) {
				//if suite is same and card no is same compare their ordr  
				if (cardOrderId > otherPlayerCardOrderId) {
					winner = true;
				} else {
					winner = false;
				}
			}
		}
		//if dominant card is present in first player - he is the winner
		else if (Globals.dominantSuitType == myCardSuit) {
			winner = true;
		}
		//if dominant card is present in the other player card - he is the winner
		else if (Globals.dominantSuitType == otherPlayerCardSuit) {
			winner = false;
		} else if (Globals.myTurn) {
			//if none of the cards are the suit for the dominant suit, decide the winner based on the individual suit scenario of both the plyrs

			if (myCardSuit == otherPlayerCardSuit) {
				if (myCard > otherPlayerCard) {
					winner = true;
				} else if (myCard == otherPlayerCard) {
					//if suite is same and card no is same compare their ordr  
					if (cardOrderId > otherPlayerCardOrderId) {
						winner = true;
					} else {
						winner = false;
					}
				} else {
					winner = false;
				}
			}
			else if (myCardSuit != otherPlayerCardSuit) {
				if (otherPlayerCardSuit != Globals.dominantSuitType) {
					winner = true;
				} else {
					winner = false;
				}
			}
		} else if (!Globals.myTurn) {
			//if none of the cards are the suit for the dominant suit, decide the winner based on the individual suit scenario of both the plyrs
			if (myCardSuit == otherPlayerCardSuit) {
				if (myCard > otherPlayerCard) {
					winner = true;
				} else if (myCard == otherPlayerCard) {
					//if suite is same and card no is same compare their ordr  
					if (cardOrderId > otherPlayerCardOrderId) {
						winner = true;
					} else {
						winner = false;
					}
				} else {
					winner = false;
				}
			}
			else if (myCardSuit != otherPlayerCardSuit) {
				if (myCardSuit != Globals.dominantSuitType) {
					winner = false;
				} else {
					winner = true;
				}
			}
		}

		if (winner) {
			if (Globals.language == Globals.Language.ENGLISH) {
				msg = "You win";
			} else {
				msg = "Umeshinda";
			}

			Globals.chanceStatus = "win";
		} else {
			if (Globals.language == Globals.Language.ENGLISH) {
				msg = "You Lose";
			} else {
				msg = "Umeshindwa";
			}

			Globals.chanceStatus = "lose";
		}

		// UpdateScore runs 0.7 s later and reads the msg, winner and card fields. A second
		// DecideWinner within that delay overwrites them.
		Invoke ("UpdateScore", .7f);

	}

	void UpdateScore ()
	{
		bool isLooser = false;
		GameObject.FindObjectOfType<MenuScreenHandlerscene2> ().DisplayMsg (msg);

		if (winner) {
		
			// The winner gains the sum of both card numbers and the loser gains 0. For example,
			// cards 7 and 10 add 17 to the winner.
			updateScore (myCard + otherPlayerCard);
			UpdateOtherPlayerScore (0);
		} else {
			isLooser = true;
			updateScore (0);
			UpdateOtherPlayerScore (myCard + otherPlayerCard);
		}
		// The "+sum" popup appears only when the sum is zero or more.
		if (myCard + otherPlayerCard >= 0) {
			AnimateScore (myCard + otherPlayerCard);
		}
		// Played cards are removed only when CheckLeftCards returns true.
		bool result = GameObject.FindObjectOfType<GameHandler> ().CheckLeftCards ();
		if (result) {
			DeleteCard (isLooser);
		}
	}

	void DeleteCard (bool isLooser)
	{
		GameObject.FindObjectOfType<MenuScreenHandlerscene2> ().SelectPopUp.gameObject.SetActive (false);
		GameObject.FindObjectOfType<GameHandler> ().DeletePlayedCards (isLooser);
	}

	public void updateScore (int score)
	{
		Globals.myGameScore += score;
		GameObject.FindGameObjectWithTag ("Player_0").transform.Find ("Score").GetComponent<UILabel> ().text = Globals.myGameScore.ToString ();   
	}

	public void UpdateOtherPlayerScore (int score)
	{
		Globals.otherPlayerScore += score;
		GameObject.FindGameObjectWithTag ("Player_1").transform.Find ("Score").GetComponent<UILabel> ().text = Globals.otherPlayerScore.ToString (); 
	}

	IEnumerator PlaySound (string towards)
	{  
		AudioSource src = GameObject.FindGameObjectWithTag (towards).transform.Find ("Score").GetComponent<AudioSource> ();
		if (winner) {

			src.clip = Resources.Load ("Sounds/Effect") as AudioClip;
			src.Play (); //and play the sound
			// Waits out the first clip so Pop plays after it, not over it.
			yield return new WaitForSeconds (src.clip.length); 
			src.clip = Resources.Load ("Sounds/Pop") as AudioClip; 
			src.Play (); //and play the sound
		} else {  
			src.clip = Resources.Load ("Sounds/LoseChance") as AudioClip;
			// The volume stays at 0.1 on this AudioSource. The win branch never sets it back.
			src.volume = 0.1f; 
			src.Play (); //and play the sound
		} 

	}


	void AnimateScore (int WinScore)
	{   
		_animateScore.GetComponent<UILabel> ().text = "+" + WinScore.ToString ();
		_animateScore.SetActive (true);
		_animateScore.transform.localPosition = new Vector3 (0, 0, 0);
		_animateScore.transform.localScale = new Vector3 (0, 0, 0);
		iTween.ScaleTo (_animateScore, iTween.Hash ("scale", new Vector3 (1.25f, 1.25f, 1.25f), "time", .5f, "islocal", true));  

		// The popup moves to local y -280 toward Player_0 on a win, or +280 toward Player_1 on a
		// loss.
		float yVal = -280;//MoveUp
		string towards = "Player_0"; 

		if (!winner) {
			yVal = 280;//MoveDown
			towards = "Player_1";
		}

		StartCoroutine (PlaySound (towards));  


		// Timeline: the popup grows over 0–0.5 s, moves over 0.5–1.3 s and shrinks over 0.8–1.6 s.
		// The score label grows from 0.8 s and shrinks to 0.6 from 1.2 s.
		iTween.MoveTo (_animateScore, iTween.Hash ("y", yVal, "time", .8f, "delay", .5f, "islocal", true));  
		iTween.ScaleTo (_animateScore, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", .8f, "delay", .8f, "islocal", true));    
		//Animate the score   
		GameObject Score = GameObject.FindGameObjectWithTag (towards).transform.Find ("Score").gameObject;
		iTween.ScaleTo (Score, iTween.Hash ("scale", new Vector3 (1.25f, 1.25f, 1.25f), "time", .5f, "delay", .8f, "islocal", true)); 
		iTween.ScaleTo (Score, iTween.Hash ("scale", new Vector3 (.6f, .6f, .6f), "time", .75f, "delay", 1.2f, "islocal", true));  
	}
}

using UnityEngine;
using System.Collections.Generic;

public class GameHandler : MonoBehaviour
{
	public List<GameObject> dominantSelectionCards = new List<GameObject> ();

	public void AnimateCard (GameObject card) { }
	public void AnimatePlayerCardToPosition (int index, string cardName) { }
	public void ChangeCardTag () { }
	public void CheckChance () { }
	public bool CheckLeftCards () { return true; }
	public void DeletePlayedCards (bool isLooser) { }
	public void GenerateNextNewCard (string cardName) { }
	public void GenerateOtherPlayerCard (string cardName) { }
	public void PlayerCardSelectPopup () { }
	public void PlayerCardSelectPopupWithCard (string cardName) { }
	public void ReplaceCard (string cardName) { }
	public void RestartMatch () { }
	public void SelectRandomCard () { }
	public void SendCardToServer () { }
	public void SetCardsWhenLow () { }
	public void ShowOtherPlayerWin () { }
	public void StartDistributingCards (string[] cardValues) { }
	public void UpdateScoreToDb (string result) { }
}

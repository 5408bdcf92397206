/*
 * Bridges the card game's scene scripts and the SmartFox server. Outgoing methods wrap data in an
 * SFSObject and send it as a named extension request. Incoming-style methods forward server data
 * to GameHandler, RuleManager or MenuScreenHandlerscene2 found in the scene. The SmartFox
 * reference is empty until AllocateMemoryToSmartfox copies the shared connection, and
 * DisconnecteFromServer clears it again; most sends are skipped while it is null.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System.Security.Cryptography;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SFSManager : MonoBehaviour {

	/// <summary>
	/// Set only by AllocateMemoryToSmartfox and cleared by DisconnecteFromServer; while null, the
	/// guarded sends do nothing.
	/// </summary>
	private SmartFox smartFox;

	void Start()
	{
		// Keeps this object, and with it the stored connection, alive across scene loads.
		DontDestroyOnLoad (this);
	}

	public void result(){
		FindObjectOfType<RuleManager>().DecideWinner();
	}

	public void EmptyDeck(){
		FindObjectOfType<GameHandler> ().CheckChance ();
	}

	public void DistributeNewCards()
	{
		Debug.Log("sending distribute_cards from user");
		// The payload is empty, so the command name alone tells the server what to do.
		ISFSObject OutObject = new SFSObject ();
		smartFox.Send (new ExtensionRequest ("distribute_cards", OutObject));
	}

	public void GameOver()
	{
		ISFSObject OutObject = new SFSObject ();
		smartFox.Send (new ExtensionRequest ("game_over", OutObject));
	}



	public void AllocateMemoryToSmartfox()
	{
		// Call this once the shared connection exists, or the guarded sends are skipped. Reading
		// Connection also creates the SmartFoxConnection holder object if none exists.
		smartFox = SmartFoxConnection.Connection;
	}

	public void StartDistribution(string[] cardValues)
	{
		FindObjectOfType<GameHandler> ().StartDistributingCards (cardValues);
	}

	public void CardDistributed() {
		// English default, replaced by the Swahili text when that language is selected.
		string textToBeSent = "other player is selecting card";
		ISFSObject OutObject = new SFSObject ();
		if (smartFox != null) {
			smartFox.Send (new ExtensionRequest ("bidcard_ack", OutObject));
		}
		// The waiting message shows only when this player's server ID sits past the first position
		// in playersId. Index 0 or absence (-1) skips it; for example, playersId [7, 12] with
		// serverID 12 gives index 1, so the popup shows.
		if (smartFox != null && smartFox.MySelf != null &&  Globals.playersId.IndexOf(Globals.serverID) > 0) {
			Debug.Log ("sfs carddistributed");
			if (Globals.language == Globals.Language.SWAHILI) {
				textToBeSent = "Karata nyingine ya mchezaji ni";
			}
			FindObjectOfType<MenuScreenHandlerscene2> ().DisplayMsg(textToBeSent);
			FindObjectOfType<MenuScreenHandlerscene2> ().Popup.SetActive (true);
		}
	}

	public void SelectYourCard() {
		// Waits half a second before asking the scene to start card selection.
		Invoke ("SelectCard", 0.5f);
	}

	void SelectCard () {
		FindObjectOfType<MenuScreenHandlerscene2> ().PlayerCardSelect ();
	}

	public void ResponseToServer(string cardName)
	{
		if (smartFox != null)
		{
			Debug.Log("card_response"+cardName);
			ISFSObject OutObject = new SFSObject();
			OutObject.PutUtfString("cardValue", cardName);
			smartFox.Send(new ExtensionRequest("card_response", OutObject));
		}
	}

	public void sendCardToServer(string selectedCard){
		if (smartFox != null)
		{
			ISFSObject OutObject = new SFSObject();
			OutObject.PutUtfString("cardValue", selectedCard);
			// totalPlayer is the hash table size plus one; for example, a size of 2 sends 3.
			OutObject.PutInt ("totalPlayer", (FindObjectOfType<MenuScreenHandlerscene2> ().DetectHashTableSize () + 1));
			smartFox.Send(new ExtensionRequest("game_request", OutObject));
		}
	}

	public void sendCardToAll(string selectedCard){
		if (smartFox != null)
		{
			string cmd = "game_request";
			ISFSObject OutObject = new SFSObject();
			OutObject.PutInt ("userID", Globals.serverID);
			OutObject.PutUtfString("cardValue", selectedCard);
			// The method field, here OtherPlayerCard, tells apart the different payloads sent
			// under the shared game_request command.
			OutObject.PutUtfString ("method", "OtherPlayerCard");
			smartFox.Send(new ExtensionRequest(cmd, OutObject));
		}
	}

	public void ShowOtherPlayerCard(string cardName) {
		
		FindObjectOfType<GameHandler> ().GenerateOtherPlayerCard (cardName);
	}

	public void CalculateScore(){
		if (smartFox != null)
		{
			string cmd = "game_request";
			ISFSObject OutObject = new SFSObject();
			OutObject.PutUtfString("method", "CalculateScore");
			smartFox.Send(new ExtensionRequest(cmd, OutObject));
		}
	}

	public void BlockCard(string bCard) {
		FindObjectOfType<MenuScreenHandlerscene2> ().showOtherPlayerCard (bCard);
	}

	/// <summary>
	/// Only the dominant card, status and swapped card are forwarded; userId and userName are
	/// accepted but not passed on.
	/// </summary>
	public void DominantSuit(string dominantCard, int userId, string userName, string swappedCard, string status) {
		FindObjectOfType<MenuScreenHandlerscene2> ().ShowDominantCard (dominantCard, status, swappedCard);
	}

	public void UserCards(int id, string cardName) {
		FindObjectOfType<MenuScreenHandlerscene2> ().SavedData (id, cardName);
	}

	public void ClearUserData(){
		FindObjectOfType<MenuScreenHandlerscene2> ().userData.Clear ();
	}

	public void GenerateNextCard(string cardName){
		FindObjectOfType<GameHandler> ().GenerateNextNewCard (cardName);
	}

	public void CheckCardsLeft(){
		FindObjectOfType<GameHandler> ().SetCardsWhenLow ();
	}

	public void SetRingRotate(){
		FindObjectOfType<MenuScreenHandlerscene2> ().RingRotate ();
	}

	public void LeaveRoomByUser(string name){
		FindObjectOfType<MenuScreenHandlerscene2> ().RemoveLeftUser (name);
	}

	public void SendReadyCommand(){
		FindObjectOfType<Connection> ().SendReadyCommand ();
	}

	public void TurnOver(){
		if (smartFox != null)
		{
			ISFSObject OutObject = new SFSObject();
			smartFox.Send(new ExtensionRequest("turn_over", OutObject));
		}
	}

	public void UpdateWinner(bool status){
		if (smartFox != null) {
			Debug.Log ("update winner coms" + status );
			ISFSObject OutObject = new SFSObject();
			OutObject.PutBool("status", status);
			smartFox.Send(new ExtensionRequest("update_winner", OutObject));
		}
	}

	public void SetOtherPlayerAvatar(string _name){
		FindObjectOfType<MenuScreenHandlerscene2> ().OtherPlayerAvatar (_name);
	}

	public void MakeRoomPublic(){
		if (smartFox != null)
		{
			ISFSObject OutObject = new SFSObject();
			OutObject.PutUtfString("roomName", Globals.roomName);
			smartFox.Send(new ExtensionRequest("make_public", OutObject));
		}
	}

	public void MaintainConnection()
	{
		if(smartFox != null)
		{
			ISFSObject OutObject = new SFSObject ();
			smartFox.Send (new ExtensionRequest ("maintain_connection", OutObject));
		}else {
			return;
		}

	}
	public void RestartGame()
	{
		if (smartFox != null) 
		{
			
			Debug.Log ("restartgame");

				ISFSObject OutObject = new SFSObject ();
				OutObject.PutBool ("status", true);
			// The sponsor logo change is triggered before the restart response goes to the server.
			FindObjectOfType<APIManager>().ChangeSponserLogo();
				smartFox.Send (new ExtensionRequest ("restartResponse", OutObject));

		}
	}
	void showPopup()
	{
				FindObjectOfType<MenuScreenHandlerscene2> ().ChoosePanel.SetActive (true);
				// The NGUI label is reached by the path ConnectingOverlay/ServerMsg under
				// ChoosePanel, then shrunk to half scale.
				FindObjectOfType<MenuScreenHandlerscene2> ().ChoosePanel.transform.Find ("ConnectingOverlay").Find("ServerMsg").GetComponent<UILabel>().text = "Match will restart in few seconds";
		FindObjectOfType<MenuScreenHandlerscene2> ().ChoosePanel.transform.Find ("ConnectingOverlay").Find("ServerMsg").GetComponent<UILabel>().gameObject.transform.localScale = new Vector3(0.5f,0.5f,0.5f);

	}

	public void OtherPlayerWin(){
		if (smartFox != null) {
			ISFSObject OutObject = new SFSObject();
			OutObject.PutInt ("PlayerId", Globals.serverID);
			OutObject.PutUtfString ("method", "OtherPlayerWin");
			smartFox.Send (new ExtensionRequest ("game_request", OutObject));
		}
	}

	public void SharingBackId()
	{
		if (smartFox != null) {
			ISFSObject OutObject = new SFSObject();
			OutObject.PutInt ("PlayerId", Globals.userID);
			OutObject.PutUtfString ("method", "SharingBackId");
			smartFox.Send (new ExtensionRequest ("game_request", OutObject));
		}
	}

	public void ShowOtherPlayerWin(){
		FindObjectOfType<GameHandler> ().ShowOtherPlayerWin ();
	}


	public void ConnectRoom()
	{
		// Expects a Connection component on this same GameObject.
		GetComponent<Connection>().ConnectRoom();
	}

	public void ListOfOnlinePlayers()
	{
		// Proceeds unless the SmartFox reference is null and the device is also offline.
		if (CheckConnectionStatus()) {
			if (smartFox != null) {
				Debug.Log ("sending request to online player " + Globals.serverID + " Globals.userName " + Globals.userName);
				ISFSObject OutObject = new SFSObject ();
				OutObject.PutInt ("UserId", Globals.serverID);
				OutObject.PutUtfString ("playerName", Globals.userName);
				Debug.Log ("________________" + smartFox.IsConnected);
				smartFox.Send (new ExtensionRequest ("online_player_request", OutObject));
			} else {
				// Online but without a SmartFox reference, the connection check popup is shown
				// instead of sending.
				if(FindObjectOfType<MenuScreenHandler>() != null)
				{
					FindObjectOfType<MenuScreenHandler>().SetConnectionCheckPopUp();
				}
			}
	}else {
			string message = string.Empty;
			message = "Can't connect to server !";
			if(Globals.language == Globals.Language.SWAHILI){
				message = "Huja unganishwa na seva";
			}
			if(FindObjectOfType<MenuScreenHandler>() != null)
			{

				FindObjectOfType<MenuScreenHandler>().SetConnectionCheckPopUp();
			}
		}
	}

	public bool CheckConnectionStatus()
	{
		// Returns false only when both are missing. A null reference while online still returns
		// true, so callers check smartFox separately.
		if(smartFox == null && Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}else
		{
			return true;
		}
	}

	public void JoinedInviteRoom()
	{
		FindObjectOfType<Connection>().OnLoggedInToRoom();
	}
	public void ConnectionErrorCheck()
	{
		if(FindObjectOfType<MenuScreenHandler>() != null)
		{
		FindObjectOfType<MenuScreenHandler>().ShowConnectionRetryPopUp();
		}
	}

	public void DisconnecteFromServer()
	{
		// Drops only this component's reference, leaving the shared SmartFoxConnection value
		// untouched; sends stay skipped until AllocateMemoryToSmartfox runs again.
		smartFox = null;
	}
}

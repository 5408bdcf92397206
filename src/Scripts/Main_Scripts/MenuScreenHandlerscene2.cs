/*
 * Drives the game-scene interface for a two-player card match: it sets up the scene for AI,
 * multiplayer or tournament play, routes button presses through BClicked, and shows popups,
 * messages, countdowns and the game-over panel. Start branches on Globals.GameType. The
 * dominant-suit phase then runs through ShowDominantCard, DominantShow, StartGameNow and
 * AnimateCard, with a bid countdown (ActivateTimerD) while cards are chosen. During play,
 * RingRotate marks whose turn it is and StartTime runs a per-turn countdown (ActivePlayerTimer).
 * Most state lives in the static Globals class plus the private message field, which must be set
 * before ChangeText copies it into the popup label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

public class MenuScreenHandlerscene2:MonoBehaviour
{
	//Popup Screens
	public UIPanel GameScreen;
	public GameObject SelectPopUp, DeckCount, GameOverPanel, Popup,CancelButton,quitDialog;
	public GameObject ChoosePanel, GameLogo;
	public GameObject LoadingPopUp, ActivateAIPopUp;
	/// <summary>
	/// Bid countdown value. ActivateTimerD decrements it before displaying it, so the first tick
	/// shows 20. StopTimerD puts it back to 21, and ActiveTimerForD sets 61 for invitations.
	/// </summary>
	private float timer = 21;
	/// <summary>
	/// Fill added to the bid timer's Red sprite on each tick outside invitations; 21 ticks of 0.048
	/// come to about 1.0, a full ring.
	/// </summary>
	private float speed = 0.048f;
	/// <summary>
	/// Fill per tick while waiting on an invitation; 61 ticks of 0.016 come to about 0.98.
	/// </summary>
	private float invitationSpeed = 0.016f;
	/// <summary>
	/// Seconds left in the current turn; StartTime sets it to 31 and ActivePlayerTimer counts it
	/// down.
	/// </summary>
	private float playerTimer = 30f;
	/// <summary>
	/// Shared text buffer: callers set it, then ChangeText translates it when needed and writes it
	/// to the popup's MessageLabel.
	/// </summary>
	private string message = string.Empty;
	/// <summary>
	/// timeIs counts down the automatic rematch; currentTurn indexes players for the turn timer and
	/// stays -1 until RingRotate sets 0 (local) or 1 (opponent), so StartTime must not run before
	/// RingRotate.
	/// </summary>
	private int timeIs = 15, currentTurn = -1;

	//Tutorial Popup Screens
	public GameObject TutorialPanel_English, TutorialPanel_Swahili;
	/// <summary>
	/// Each tutorial element exists in an English and a Swahili version; the "Tutorial" button
	/// copies one set into the unprefixed fields declared further down.
	/// </summary>
	public GameObject CardValuesPanel_English, CardValuesPanel_Swahili;
	public GameObject HowToPalyPanel_English, HowToPalyPanel_Swahili;
	public GameObject FooterPanel_English, FooterPanel_Swahili;
	/// <summary>
	/// Shown only in AI games; Start hides it for online modes.
	/// </summary>
	public GameObject TutorialBtn;

	//Sponsor Ad Popup Screen
	public GameObject SponsorAdPanel;

	public GameObject ConnectionRetry;

	public GameObject backButton;

	//Players GameObject
	public GameObject[] players, playersPositions;
	public UIButton sendButton, skipButton;
	/// <summary>
	/// Keyed by player id. SavedData uses Hashtable.Add, so saving the same id twice throws
	/// ArgumentException; Start replaces it with an empty table.
	/// </summary>
	public Hashtable userData = new Hashtable ();
	public Sprite spriteGreen;
	GameObject[] playerCards;
	/// <summary>
	/// Cards left in the draw pile: SetDeck resets it to 36 and SetDeckCount lowers it by one per
	/// call.
	/// </summary>
	private int deckCount = 36;
	/// <summary>
	/// Counts this player's turn timeouts; the third ends the game as a loss. It is reset in Start,
	/// on an in-room rematch and in DeleteAllCards.
	/// </summary>
	public int turnSkipped;
    /// <summary>
    /// Current tutorial slide, 0 to 5, shared by ChangePages and ResetTutorialPanel.
    /// </summary>
    private int page;
    /// <summary>
    /// The language-specific tutorial panels chosen by the "Tutorial" case; they stay null until
    /// that button has been pressed.
    /// </summary>
    GameObject TutorialPanel, CardValuesPanel, HowToPalyPanel, FooterPanel;
	/// <summary>
	/// Seconds left before a disconnected opponent is treated as gone; starts at 30.
	/// </summary>
	int userDisconnected;
	public GameObject userDisconnectedTimer;
    
	// Use this for initialization
	void Start ()
	{
		Globals.isLevelDisable = false;
		Globals.backToGameScreen = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Online modes continue the room login through the Connection object. AI mode destroys any
		// Connection or Apimanager objects carried over from earlier scenes and enables the local
		// AIHandler.
		if (Globals.GameType != Globals.AI) {
			FindObjectOfType<Connection> ().OnLoggedInToRoom ();
			TutorialBtn.SetActive (false);
		} else {
			if (GameObject.FindGameObjectWithTag ("Connection")) {
				Destroy (GameObject.FindGameObjectWithTag ("Connection"));
			}
			if (GameObject.FindGameObjectWithTag ("Apimanager")) {
				Destroy (GameObject.FindGameObjectWithTag ("Apimanager"));
			}
			GetComponent<AIHandler> ().enabled = true;
			CancelButton.SetActive (false);
			// The AI opponent gets the avatar sprite named "10".
			OtherPlayerAvatar ("10");
			TutorialBtn.SetActive (true);
		}
		players [0].transform.Find ("Pic_Image").GetComponent<UISprite> ().spriteName = Globals.avatarName;
		Popup.SetActive (false);

		// Clears per-match data: saved cards, the timeout count and the win/lose streak counters
		// in Globals.
		userData = new Hashtable ();
		turnSkipped = 0;
		Globals.continuesLose = 0;
		Globals.continuesWin = 0;

		if (Globals.GameType == Globals.Tournament) {
			FindObjectOfType<APIManager> ().GetSponserDetails ();
		}
		// In the green colour theme, both card-back sprites in the scene are swapped for
		// spriteGreen.
		if (Globals.ColorType == Globals.GREEN_COLOR) {
			GameObject.FindGameObjectWithTag ("DominantCardBack").GetComponent<SpriteRenderer> ().sprite = spriteGreen;
			GameObject.FindGameObjectWithTag ("DeckCardBack").GetComponent<SpriteRenderer> ().sprite = spriteGreen;

		}
	}

	/// <summary>
	/// Sets the opponent avatar by writing a sprite name onto players[1]'s Pic_Image child.
	/// </summary>
	public void OtherPlayerAvatar(string _name)
	{
		
		players [1].transform.Find ("Pic_Image").GetComponent<UISprite> ().spriteName = _name;
	}

	/// <summary>
	/// Central button dispatcher; a button's name must match a case string exactly, and unknown
	/// names do nothing.
	/// </summary>
	public void BClicked (string bName)
	{
        Debug.Log("buttons...... " + bName);
		switch (bName) {

		// Both buttons go to SendCard, which treats "Skip" as giving up the dominant selection.
		case "Skip":
		case "sendcard":
			SendCard (bName);
			break;

		case "CancelButton":
		case "GameScreenBack":
			ShowQuitDialog ();
			break;

		case "yes":
			Quit ();
			break;

		case "no":
			RemoveQuitDialog ();
			break;

		case "Menu":
                Debug.Log("Menu game --------------");
                LoadNextScene ("MenuScene");
			break;

		case "PlayAgain":
			LoadNextScene ("GameScene");
                break;
		case "PlayWithAI":
			PlayAI ();
			break;

		case "QuitToMenu":
			QuitGame ();
			break;

			//Tutorial popup
		case "Tutorial":
                // isLevelDisable stays true while the tutorial is open and is cleared again by
                // "TutorialBack2".
                Globals.isLevelDisable = true;

                // The chosen language set is kept in the shared panel fields, so every later
                // tutorial case acts on whichever language was opened.
                if (Globals.language==Globals.Language.ENGLISH) {
				TutorialPanel = TutorialPanel_English;
				CardValuesPanel = CardValuesPanel_English;
				FooterPanel = FooterPanel_English;
				HowToPalyPanel = HowToPalyPanel_English;
				} else {
				TutorialPanel = TutorialPanel_Swahili;
					CardValuesPanel = CardValuesPanel_Swahili;
					HowToPalyPanel = HowToPalyPanel_Swahili;
					FooterPanel = FooterPanel_Swahili;
				}
			TutorialPanel.SetActive (true);
			// Opening always starts on slide 0, with the left arrow hidden and the right arrow
			// shown.
			TutorialPanel.transform.Find("GameRulesSlides").Find("Details").GetChild(0).gameObject.SetActive(true);
			TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Left").gameObject.SetActive(false);
			TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Right").gameObject.SetActive(true);
			break;

		// Both arrows go to ChangePages, which reads the name to decide the direction.
		case "LeftClick2":
		case "RightClick2":
            Debug.Log("ALEX TEST FOR THE CLICK ARROW");
			ChangePages(bName);
			break;

		case "TutorialBack2":
                Globals.isLevelDisable = false;
                // Hides the panel first, then snaps every slide back so the next opening starts on
                // page 1.
                TutorialPanel.SetActive(false);
                ResetTutorialPanel();
			break;

		case "TutorialToggle2":

				TutorialPanel.transform.Find ("GameRulesSlides").gameObject.SetActive (false);
				TutorialPanel.transform.Find ("TutorialSlide").gameObject.SetActive (true);
            break;

		// Going back to the rules view also restores the how-to-play and footer panels and closes
		// the card-values page.
		case "GameRulesToggle2":
				TutorialPanel.transform.Find ("TutorialSlide").gameObject.SetActive (false);
				TutorialPanel.transform.Find ("GameRulesSlides").gameObject.SetActive (true);
				HowToPalyPanel.SetActive (true);
				FooterPanel.SetActive (true);
				CardValuesPanel.SetActive (false);
			break;

		// Card values take over the rules area by hiding its Details and Footer;
		// "CardValuesBackBtn2" restores both.
		case "CardValuesBtn2":
                Debug.Log("asaas");
			CardValuesPanel.SetActive (true);
			TutorialPanel.transform.Find("GameRulesSlides").gameObject.transform.Find("Details").gameObject.SetActive(false);
			TutorialPanel.transform.Find("GameRulesSlides").gameObject.transform.Find("Footer").gameObject.SetActive(false);
			break;

		case "CardValuesBackBtn2":
			CardValuesPanel.SetActive (false);
			TutorialPanel.transform.Find("GameRulesSlides").gameObject.transform.Find("Details").gameObject.SetActive(true);
			TutorialPanel.transform.Find("GameRulesSlides").gameObject.transform.Find("Footer").gameObject.SetActive(true);
			break;

			//Ad popup back

		case "BackFromAd":
               Debug.Log("test for back btn00000000000000000000000");
			SponsorAdPanel.SetActive (false);
                break;

                //after connection problem got solved

		case "ConnectionRetry":
			// Loads the menu directly rather than through LoadNextScene, so Globals values are not
			// reset here.
			SceneManager.LoadScene ("MenuScene");
			break;
		}
	}

    /// <summary>
    /// Puts slide 0 at the visible local position (0, -30) and slides 1 to 5 off-screen at x = 1200
    /// with near-instant 0.01 s tweens. This needs at least six children under Details. The page
    /// label then reads 1.
    /// </summary>
    void ResetTutorialPanel()
    {
        page = 0;
        iTween.MoveTo(TutorialPanel.transform.Find("GameRulesSlides").Find("Details").GetChild(page).gameObject, iTween.Hash("position", new Vector3(0, -30, 0), "time", 0.01f, "islocal", true));
        for(page=1; page<6; page++)
        {
            iTween.MoveTo(TutorialPanel.transform.Find("GameRulesSlides").Find("Details").GetChild(page).gameObject, iTween.Hash("position", new Vector3(1200, -30, 0), "time", 0.01f, "islocal", true));
        }
        page = 0;
        TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Left").gameObject.SetActive(false);
        TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Right").gameObject.SetActive(true);
        TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Pages").Find("PageCount").GetComponent<UILabel>().text = (page + 1) +"";
    }
    /// <summary>
    /// Moves one slide: the current child of Details tweens off-screen (to x = 1200 going left, x =
    /// -1200 going right), page changes by one and is clamped to 0..5, and the new page tweens back
    /// to (0, -30). Example: on page 4, RightClick2 sends slide 4 to -1200, sets page to 5, hides
    /// the right arrow, centres slide 5 and shows "6".
    /// </summary>
    void ChangePages(string clickArrow)
	{
            Debug.Log("scwnw 2 values page Alex Test"+page);
            string pageStatus= "P";
			if(clickArrow.Equals("LeftClick2"))
			{
				iTween.MoveTo(TutorialPanel.transform.Find("GameRulesSlides").Find("Details").GetChild(page).gameObject, iTween.Hash("position", new Vector3(1200, -30, 0), "time", 0.35f, "islocal", true));
				page--;
				// At the first slide only the right arrow stays; if page was already 0, slide 0 is
				// tweened out and straight back in.
				if (page<=0)
				{
				page = 0;
				pageStatus="Left";
				TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Left").gameObject.SetActive (false);
				TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Right").gameObject.SetActive (true);
				}
				else
				{
				TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Left").gameObject.SetActive (true);
				TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Right").gameObject.SetActive (true);
				}
				iTween.MoveTo(TutorialPanel.transform.Find("GameRulesSlides").Find("Details").GetChild(page).gameObject, iTween.Hash("position", new Vector3(0, -30, 0), "time", 0.5f, "islocal", true));
			}
			else
			{
				iTween.MoveTo(TutorialPanel.transform.Find("GameRulesSlides").Find("Details").GetChild(page).gameObject, iTween.Hash("position", new Vector3(-1200, -30, 0), "time", 0.3f, "islocal", true));
				page++;
				// 5 is the last slide index, so going forward from it is not offered.
				if(page>=5)
				{
				page= 5;
				pageStatus="Right";
				TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Left").gameObject.SetActive (true);
				TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Right").gameObject.SetActive (false);
				}
				else
				{
				TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Left").gameObject.SetActive (true);
				TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Right").gameObject.SetActive (true);
				}
				iTween.MoveTo(TutorialPanel.transform.Find("GameRulesSlides").Find("Details").GetChild(page).gameObject, iTween.Hash("position", new Vector3(0, -30, 0), "time", 0.5f, "islocal", true));

			}
		// The label is 1-based, so page 0 shows "1".
		TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Pages").Find("PageCount").GetComponent<UILabel>().text = (page+1) +"";
	}
        
    /// <summary>
    /// Switches this session to AI play and reloads GameScene from scratch.
    /// </summary>
    void PlayAI ()
	{
        ActivateAIPopUp.SetActive(false);
        Globals.GameType =Globals.AI;
        Globals.noPlayerComes = false;
        SceneManager.LoadScene ("GameScene", LoadSceneMode.Single);
	}

	void QuitGame ()
	{
        ActivateAIPopUp.SetActive(false);
        Globals.noPlayerComes = false;
        SceneManager.LoadScene ("MenuScene", LoadSceneMode.Single);
	}

	public void ShowSponsorAdNow ()
	{
            
            // The sponsor ad appears five seconds after the call.
            Invoke ("ShowSponsorAdPanel",5f);
        
            
	}

	void ShowSponsorAdPanel ()
	{
		SponsorAdPanel.SetActive (true);
    }

	/// <summary>
	/// Replaces the game-over buttons with a ten-second countdown label, then ticks
	/// NextGameCountdown once per second starting one second later.
	/// </summary>
	public void PlayAgainStart ()
	{
		GameOverPanel.transform.Find ("Menu").gameObject.SetActive (false);
		GameOverPanel.transform.Find ("PlayAgain").gameObject.SetActive (false);
		timeIs = 10;
		GameOverPanel.transform.Find ("TimerText").gameObject.SetActive (true);
        if (Globals.language == Globals.Language.ENGLISH)
        {
            GameOverPanel.transform.Find("TimerText").gameObject.GetComponent<UILabel>().text = "Next game will start in 10 Seconds.";
        }
        else
        {
            GameOverPanel.transform.Find("TimerText").gameObject.GetComponent<UILabel>().text = " Mchezo nyingine itaanza baada ya sekunde 10";
        }
		InvokeRepeating ("NextGameCountdown", 1.0f, 1.0f);
	}

	/// <summary>
	/// Decrements first, then shows the value. From 10 the label reads 9 down to 0, and on the
	/// eleventh tick timeIs is -1. That tick stops the repeat and loads the next game, about 11
	/// seconds after PlayAgainStart.
	/// </summary>
	void NextGameCountdown ()
	{
		timeIs--;
        if (Globals.language== Globals.Language.ENGLISH)
        {
            GameOverPanel.transform.Find("TimerText").gameObject.GetComponent<UILabel>().text = "Next game will start in " + timeIs + " Seconds.";
        }
        else
        {
            GameOverPanel.transform.Find("TimerText").gameObject.GetComponent<UILabel>().text = "Mchezo nyingine itaanza baada ya sekunde " + timeIs;
        }
		if (timeIs < 0) {

			GameOverPanel.transform.Find ("TimerText").gameObject.SetActive (false);
			CancelInvoke ("NextGameCountdown");
			LoadNextScene ("GameScene");
		}
	}

	/// <summary>
	/// Turns the loading overlay on and hides the popup before any scene work.
	/// </summary>
	public void LoadNextScene (string sceneName)
	{
			ToggleLoading (true);
			SelectPopUp.SetActive (false);
			// For the menu, all Globals are reset and the load is delayed 0.5 s through LoadScene,
			// which may wait longer.
			if (sceneName.Equals ("MenuScene")) {
				Globals.ResetAllValues ();
				Invoke ("LoadScene", 0.5f);
			} else {
				// An AI rematch reloads the whole scene. Online rematches stay in the same scene
				// and room: only some values are reset, the old dominant suit card (tagged in
				// DominantShow) is destroyed, the deck is refilled and GameHandler restarts the
				// match.
				if (Globals.GameType == Globals.AI) {
					Globals.ResetAllValues ();
					SceneManager.LoadScene ("GameScene", LoadSceneMode.Single);
				} else {
					Globals.ResetSomeValues ();
					Destroy (GameObject.FindGameObjectWithTag ("DominantCard"));
					SetDeck ();
					GameOverPanel.SetActive (false);
				Debug.Log("value to note "+Globals.continuesWin+" 2222 "+Globals.continuesLose);

					turnSkipped = 0;
					FindObjectOfType<GameHandler> ().RestartMatch ();
				}
			}
	}

	/// <summary>
	/// Restores the pile to 36 and puts the deck back sprite at sortingOrder 5 again, since
	/// SetDeckCount moves it to -3 when the pile runs out.
	/// </summary>
	void SetDeck ()
	{
		DeckCount.SetActive (true);
		DeckCount.GetComponent<UILabel> ().text = "36";
		deckCount = 36;
		GameObject.FindGameObjectWithTag ("DeckCardBack").GetComponent<SpriteRenderer> ().sortingOrder = 5;
	}

	/// <summary>
	/// Normally waits 0.1 s before SceneLoad. When Globals.continuesLose is exactly 2, it first
	/// calls APIManager.AreWeRegsiter and waits 2 s.
	/// </summary>
	void LoadScene ()
	{
        Debug.Log("load scenen in ms2 creating problem");
		float delay = 0.1f;
		if (Globals.continuesLose == 2) {
			delay = 2f;
			FindObjectOfType<APIManager> ().AreWeRegsiter ();
		}
		Invoke ("SceneLoad", delay);
	}

	public void SceneLoad ()
	{
        Debug.Log("scene load final");
		SceneManager.LoadScene ("MenuScene", LoadSceneMode.Single);
	}

	/// <summary>
	/// isLevelDisable stays true while the quit dialog is open; RemoveQuitDialog clears it.
	/// </summary>
	private void ShowQuitDialog ()
	{
		Globals.isLevelDisable = true;
		quitDialog.gameObject.SetActive (true);
	}

	void RemoveQuitDialog ()
	{
		Globals.isLevelDisable = false;
		quitDialog.gameObject.SetActive (false);
	}

	/// <summary>
	/// For "Skip", the selection is recorded as "empty_card" with skipDominantSelection set before
	/// GameHandler sends to the server. In both cases the bid timer is stopped afterwards.
	/// </summary>
	void SendCard (string bName)
	{
		if (bName.Equals ("Skip")) {
			Globals.skipDominantSelection = true;
			Globals.playerSuit = "empty_card";
		}
        Debug.Log("send card name" + bName);
		FindObjectOfType<GameHandler> ().SendCardToServer ();
		Globals.selectionProcess = false;
		StopTimerD ();

	}

	public void SavedData (int id, string cardName)
	{
		userData.Add (id, cardName);
	}

	public int DetectHashTableSize()
	{
		return userData.Count;
	}

	/// <summary>
	/// Leaving by choice: the loading overlay appears and the quit dialog closes first.
	/// </summary>
	public void Quit ()
	{
		ToggleLoading (true);
		RemoveQuitDialog ();
		// Multiplayer stops the invitation polling. When more than one player is in the room, it
		// records a loss locally and through the API and DB, and reports this player as not the
		// winner before leaving the room.
		if (Globals.GameType == Globals.Multiplayer) {
            FindObjectOfType<APIManager> ().StopCheckInvitationStatus ();
            Debug.Log("after quit increase 1 lose-alexoo " + Globals.loses);
            if (Globals.TotalPlayer>1)
           {
            Globals.isLevelDisable = false;
            FindObjectOfType<GameHandler> ().UpdateScoreToDb ("lose");
            Debug.Log ("after quit increase 1 lose " + Globals.loses);

            UpdateDataInDBAndApi ("loses");
            FindObjectOfType<SFSManager> ().UpdateWinner (false);
           }
           FindObjectOfType<Connection> ().LeaveRoom ();

		} else if (Globals.GameType == Globals.Tournament) {
            if (Globals.TotalPlayer > 1)
                {
			Globals.tournamentMatchLose = Globals.tournamentMatchLose + 1;
			Globals.tournamentPoints = Globals.tournamentPoints + Globals.myGameScore;
			UpdateTournamentDataInDBAndApi ("lose");
			FindObjectOfType<SFSManager> ().UpdateWinner (false);
                }
                FindObjectOfType<Connection> ().LeaveRoom ();
            Debug.Log ("after leave room points");
		} 
        Debug.Log ("yes quit");
        // Every mode, AI included, ends by going back to the menu through LoadNextScene.
        LoadNextScene("MenuScene");
    }

	public void RemovePopup ()
	{
		SelectPopUp.SetActive (false);
		Popup.SetActive (false);
	}

	public void ShowPopup ()
	{
		SelectPopUp.SetActive (true);
		Popup.SetActive (true);
	}

	public void SceneSetupForSinglePlayer ()
	{
		ChoosePanel.SetActive (false);
	}

	/// <summary>
	/// Handles the opponent leaving: hides their avatar and back button, shows "&lt;name&gt; left
	/// the room" (Swahili when selected), then runs QuitRoom to award the win.
	/// </summary>
	public void RemoveLeftUser (string name)
	{
		players [1].SetActive (false);
		SelectPopUp.SetActive (true);
		Popup.SetActive (true);
		GameScreen.transform.Find("BackButton").gameObject.SetActive(false);
		message = name + " left the room";
        if (Globals.language == Globals.Language.SWAHILI)
        {
            message = name + "  Katoka nje ya chumba";
        }
		ChangeText ();
		StartCoroutine (QuitRoom ());
        
	}

	/// <summary>
	/// After 0.7 s it shows the win message and credits the win. After another 1 s it stops the
	/// Connection wait timer if one exists and opens the game-over panel with Menu shown and
	/// PlayAgain hidden. Tournaments also schedule the sponsor ad.
	/// </summary>
	IEnumerator QuitRoom ()
	{
		yield return new WaitForSeconds (0.7f);
		message = "You won the match";
		ChangeText ();
		ChangeProfileDataAfterUserLeft ();
		yield return new WaitForSeconds (1f);
		if (FindObjectOfType<Connection> () != null) {
			FindObjectOfType<Connection> ().CancelWaiTimer ();
		}
        Debug.Log("--------------------------");
        string txt = "You Won ! \n your score : " + Globals.myGameScore;
        if (Globals.language== Globals.Language.SWAHILI)
        {
            txt = " Umeshinda! \n Alama Yako : " + Globals.myGameScore;
        }
        ButtonEnabledAndDisabled("Menu", "PlayAgain", true);
        ShowGameOver (txt, false);
		if (Globals.GameType == Globals.Tournament) {
			ShowSponsorAdNow ();
			Debug.Log ("not sure about this");
		}

	}

	/// <summary>
	/// Multiplayer adds the game score plus 50 to points and twice the bet to coins. Example: score
	/// 30, bet 100 gives +80 points and +200 coins. Wins go up by 2 if the opponent scored under
	/// 10, else by 1. Every other mode takes the tournament branch.
	/// </summary>
	void ChangeProfileDataAfterUserLeft ()
	{
		if (Globals.GameType == Globals.Multiplayer) {
            Debug.Log("final check coins  " + Globals.coins);
            Globals.points = Globals.points + Globals.myGameScore+50;
			Globals.coins = Globals.coins + 2 * Globals.BetAmmount;
            Debug.Log("final check coins  " + Globals.coins + " ___ " + Globals.BetAmmount);
            if (Globals.otherPlayerScore < 10) {
				Globals.wins = Globals.wins + 2;
			} else {
				Globals.wins = Globals.wins + 1;
			}
			ChoosePanel.SetActive (false);
			UpdateDataInDBAndApi ("all");
		}else{
            Debug.Log("in tournamant===============");
                // Tournament credit is skipped when Globals.continuesWin is exactly 2; otherwise
                // it uses the same 2-or-1 rule and the score + 50 points.
                if (Globals.continuesWin != 2) {
				if (Globals.otherPlayerScore < 10) {
					Globals.tournamentMatchWin = Globals.tournamentMatchWin + 2;
				} else {
					Globals.tournamentMatchWin = Globals.tournamentMatchWin + 1;
				}
				Globals.tournamentPoints = Globals.tournamentPoints + Globals.myGameScore + 50;
				UpdateTournamentDataInDBAndApi ("win");
			}
		}
	}

	/// <summary>
	/// The same field name is sent to the remote API and to the local database, so both stores
	/// receive each change.
	/// </summary>
	public void UpdateDataInDBAndApi (string fieldName)
	{
		FindObjectOfType<APIManager> ().UpdateProfileDetails (fieldName);
		FindObjectOfType<Db_Manager> ().updateProfileData (fieldName);
	}

	public void UpdateTournamentDataInDBAndApi (string value)
	{
		FindObjectOfType<APIManager> ().UpdateTournamentUserDetails (value);
		FindObjectOfType<Db_Manager> ().UpdateTournamentDetailsInDb (value);
	}

	/// <summary>
	/// Starts the return to the menu before leaving the room; the scene itself loads later through
	/// LoadScene's delay.
	/// </summary>
	void QuitR ()
	{
		LoadNextScene ("MenuScene");
		FindObjectOfType<Connection> ().LeaveRoom ();
	}

	/// <summary>
	/// Seats each player in playersInRoom onto an avatar and position. This needs players,
	/// playersPositions and Globals.playersId to be at least as long as the room list. The local
	/// user always ends up on players[0], and otherPlayerName is set from each opponent seat
	/// written.
	/// </summary>
	public void SinglePlayGame ()
	{      
               
             int i = 0;
            for (i = 0; i < Globals.playersInRoom.Count; i++)
            {
                players[i].SetActive(true);
                players[i].transform.position = playersPositions[i].transform.position;
                // When the local user is already first in the room list, names are written in list
                // order.
                if (Globals.playersInRoom[0].Equals(Globals.userName))
                {
                    players[0].transform.Find("Name").GetComponent<UILabel>().text = Globals.userName;
                    players[0].transform.Find("Id").GetComponent<UILabel>().text = Globals.playersId[0] + "";
                    if (i > 0)
                    {
                        if (Globals.playersInRoom.Count.Equals(0))
                        {
                            Debug.Log("no data");
                        }
                        else
                        {
                            players[i].transform.Find("Name").GetComponent<UILabel>().text = Globals.playersInRoom[i] + "";
                            Globals.otherPlayerName = players[i].transform.Find("Name").GetComponent<UILabel>().text;
                            players[i].transform.Find("Id").GetComponent<UILabel>().text = Globals.playersId[i] + "";
                        }
                    }
                    Debug.Log("first time ");
                }//for second time
                else
                    {
                        // Otherwise a copy of the list is rebuilt on every iteration, and the
                        // local user is swapped with whoever was first. Example: ["bob", "me"]
                        // becomes ["me", "bob"], so players[1] shows "bob".
                        ArrayList playerInRoomArrayList = new ArrayList();
                        foreach (string _t in Globals.playersInRoom)
                        {
                            playerInRoomArrayList.Add(_t);
                        }
                        string j = playerInRoomArrayList[0].ToString();
                        int k = playerInRoomArrayList.IndexOf(Globals.userName);
                        playerInRoomArrayList[0] = Globals.userName;
                        playerInRoomArrayList[k] = j;
                        k = playerInRoomArrayList.IndexOf(Globals.userName);
                        if (k == 0)
                        {
                            players[0].transform.Find("Name").GetComponent<UILabel>().text = Globals.userName;
                            players[0].transform.Find("Id").GetComponent<UILabel>().text = Globals.playersId[0] + "";
                        }
                        if (i > 0)
                        {
                            players[i].transform.Find("Name").GetComponent<UILabel>().text = playerInRoomArrayList[i] + "";
                            players[i].transform.Find("Id").GetComponent<UILabel>().text = Globals.playersId[i] + "";

                            Globals.otherPlayerName = players[i].transform.Find("Name").GetComponent<UILabel>().text;
                        }
                    }
            }
    }

	/// <summary>
	/// AI games always seat exactly two avatars, labelled with the user's name and "AI".
	/// </summary>
	public void AiSceneSetup ()
	{
		int i = 0;
		for (i = 0; i < 2; i++) {
			players [i].SetActive (true);
			players [i].transform.position = playersPositions [i].transform.position;
		}
		players [0].transform.Find ("Name").GetComponent<UILabel> ().text = Globals.userName;
		players [1].transform.Find ("Name").GetComponent<UILabel> ().text = "AI";
	}

	/// <summary>
	/// Closes the bid popup, shows the game screen and runs the reveal sequence; note that
	/// DominantShow takes swappedCard before status.
	/// </summary>
	public void ShowDominantCard (string dominantCard, string status, string swappedCard)
	{
		Popup.SetActive (false);
		GameScreen.gameObject.SetActive (true);
		StartCoroutine (DominantShow (dominantCard, swappedCard, status));

	}

	void Status (string status)
	{
		switch (status) {
		case "win":
			message = "other player card is";
                if (Globals.language== Globals.Language.SWAHILI)
                {
                    message = "Karata nyingine ya mchezaji ni";
                }
			break;
		case "lose":
			message = "other player card is";
                if (Globals.language== Globals.Language.SWAHILI)
                {
                    message = "Karata nyingine ya mchezaji ni";
                }
			break;
		}
	}

	/// <summary>
	/// For "win" or "lose", the opponent's bid is shown first for 1 s: either a skip message, or
	/// their card prefab loaded by name from Resources/Prefab/Deck. The headline then follows the
	/// status, and any status other than "nobodyWins" or "win" is worded as a loss.
	/// </summary>
	IEnumerator DominantShow (string dominantCard, string swappedCardName, string status)
	{
	
			if (status == "win" || status == "lose") {
				if (Globals.recentCardValue.Equals ("empty_card")) {
					message = "Other Player Skipped the dominant selection";
                        if (Globals.language== Globals.Language.SWAHILI)
                        {
                            message = "";
                        }
					ChangeText ();
					yield return new WaitForSeconds (1f);
					Debug.Log ("empty_card=================================== " + Globals.recentCardValue);
				} else {
					message = "Other Player Selected";
					ChangeText ();
					var swappedCard = Instantiate (Resources.Load ("Prefab/Deck/" + Globals.recentCardValue), Vector2.zero, Quaternion.identity) as GameObject;
					swappedCard.transform.localPosition = new Vector3 (0, 0, 12);
					swappedCard.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
					swappedCard.GetComponent<SpriteRenderer> ().sortingOrder = 7;
					yield return new WaitForSeconds (1f);
					Destroy (swappedCard);
				}
			}
			if (status == "nobodyWins") {
				message = "Nobody wins and Dominant Suite Is";
			}
			else if (status=="win"){
            if (Globals.language == Globals.Language.ENGLISH)
            {
                message = "You Won and Dominant Suite Is";
            }
            else
            {
                message = " Umeshinda Alama Turufu Ni";
            }
			}
			
			else {
            if (Globals.language == Globals.Language.ENGLISH)
            {
                    message = "You Lose and Dominant Suite Is";
            }
            else
            {
                message = " Umeshindwa Alama Turufu Ni";
            }
			}
		// The suit comes from the dominant card's name through Deck and picks the prefab under
		// Prefab/DominantSuite. The DominantCard tag lets an in-room rematch find and destroy it.
		Globals.dominantSuitType = FindObjectOfType<Deck> ().GetCardSuitFromCardName (dominantCard);
		ChangeText ();
		var dominant = Instantiate (Resources.Load ("Prefab/DominantSuite/" + Globals.dominantSuitType), Vector2.zero, Quaternion.identity) as GameObject;
		dominant.transform.localPosition = new Vector3 (0, 0, 12);
		dominant.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
		dominant.GetComponent<SpriteRenderer> ().sortingOrder = 8;
		dominant.tag = "DominantCard";
		Debug.Log ("domin========== " +dominant.name);
		// Only the winner swaps a card in their hand for swappedCardName.
		if (status == "win") {
			FindObjectOfType<GameHandler> ().ReplaceCard (swappedCardName);
		}

		// After 2 s the suit card moves onto the dominant back. After 2 more seconds the server
		// gets the ready command and GameHandler retags the cards, about 4 to 5 s after the call.
		yield return new WaitForSeconds (2f);
		var dominantCardBack = GameObject.FindGameObjectWithTag ("DominantCardBack");
		if (Globals.ColorType == Globals.GREEN_COLOR) {
			Debug.Log ("dominant");
			dominantCardBack.GetComponent<SpriteRenderer> ().sprite = spriteGreen;

		}
		dominantCardBack.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		StartGameNow (dominant, dominantCardBack.transform.position, dominantCardBack);
		yield return new WaitForSeconds (2f);
		Debug.Log ("sending ready commond");
		FindObjectOfType<SFSManager> ().SendReadyCommand ();
		FindObjectOfType<GameHandler> ().ChangeCardTag ();
	}

	/// <summary>
	/// Tweens the suit card onto the dominant back (0.2 s) while shrinking it to 0.46 (0.3 s). It
	/// plays the discard sound, drops the back sprite to sortingOrder -3 and schedules AnimateCard
	/// two seconds later.
	/// </summary>
	public void StartGameNow (GameObject dominantCard, Vector3 pos, GameObject dominantCardBack)
	{
		iTween.MoveTo (dominantCard, iTween.Hash ("position", pos, "easetype", iTween.EaseType.linear, "time", 0.2f));
		iTween.ScaleTo (dominantCard, iTween.Hash ("scale", new Vector3 (0.460f, 0.460f, 0.460f), "easetype", iTween.EaseType.linear, "time", 0.3f));
        Debug.Log("game can start now ");
        ManageSoudInGameScene ("Discard");
		dominantCardBack.GetComponent<SpriteRenderer> ().sortingOrder = -3;
            SelectPopUp.SetActive (false);

            Invoke ("AnimateCard", 2f);
	}

	/// <summary>
	/// Shows "Game Start", restores the back button, hides Cancel and asks GameHandler to start
	/// animating cards to the players, from index 0.
	/// </summary>
	void AnimateCard ()
	{
			SelectPopUp.SetActive (true);
            message = "Game Start";
			ChangeText ();
		GameScreen.transform.Find("BackButton").gameObject.SetActive(true);
			CancelButton.SetActive (false);
			FindObjectOfType<GameHandler> ().AnimatePlayerCardToPosition (0, string.Empty);
        }

	/// <summary>
	/// Starts the bid phase. Online modes also start the bid countdown and hide the game screen,
	/// and the card-choice prompt follows one second later in CardSelect.
	/// </summary>
	public void PlayerCardSelect ()
	{
		message = "Make Your Bid";
		ChangeText ();
		if (Globals.GameType != Globals.AI) {
			ActiveTimerForD ();
			GameScreen.gameObject.SetActive (false);
		}
		Popup.SetActive (true);
            SelectPopUp.SetActive (true);
            Invoke ("CardSelect", 1f);
	}

	void CardSelect ()
	{
        if (Globals.language== Globals.Language.ENGLISH)
        {
            message = "Please select one of your cards to bid";
        }
        else
        {
            message = "Chagua karata mojawapo kubashiri turufu";
        }

        ChangeText ();
		FindObjectOfType<GameHandler> ().PlayerCardSelectPopup ();
	}

	/// <summary>
	/// Invitations get 61 s (61 ticks of 0.016 fill the ring), other bids 21 s (0.048 per tick).
	/// Ticks start immediately and repeat every second. For invitations, "waiting for your
	/// friend.." replaces "Invitation Sent" after 2 s.
	/// </summary>
	public void ActiveTimerForD ()
	{
            if (Globals.isInvitation)
            {
            if (Globals.language == Globals.Language.ENGLISH)
            {
                DisplayMsg("Invitation Sent");
            }
            else
            {
                DisplayMsg("Mwaliko imetumwa");
            }
            }
            timer = Globals.isInvitation ? 61 : 21;
            SelectPopUp.transform.Find ("Timer").gameObject.SetActive (true);
            speed = 0.048f;
            InvokeRepeating ("ActivateTimerD", 0.0f, 1.0f);
            if (Globals.isInvitation)
            {
                Invoke("ShowWaitingMsg", 2f);
            }
	}

	void ShowWaitingMsg ()
	{
		DisplayMsg ("waiting for your friend..");
	}

	/// <summary>
	/// Only cancels the ticking; unlike StopTimerD, it leaves the timer widget, its fill and the
	/// timer value as they are.
	/// </summary>
	public void StopInviteTimer()
	{
		CancelInvoke ("ActivateTimerD");
	}

	public void SceneSettingOnInvite ()
	{
		ChoosePanel.SetActive (false);
		ShowPopup ();
		DisplayMsg ("waiting for your friend..");
	}

	public void SceneOnPlayWithSameLevel ()
	{
        // With fewer than two players the choose panel closes and a waiting popup shows; otherwise
        // the popup is removed.
        if (Globals.playersInRoom.Count < 2) {
                ChoosePanel.SetActive(false);
                ShowPopup();
                DisplayMsg ("waiting for other player to join");
            
        } else {
                RemovePopup();
        }
	}

	/// <summary>
	/// Stops the timer d.
	/// </summary>
	public void StopTimerD ()
	{
		// Full reset of the bid timer: stops the loop sound and the ticks, empties the Red fill,
		// hides the widget and restores 21 s.
		GameTimerSound ("Timer Sound loop", false);
		CancelInvoke ("ActivateTimerD");
		SelectPopUp.transform.Find ("Timer").transform.Find ("Red").GetComponent<UISprite> ().fillAmount = 0;
		SelectPopUp.transform.Find ("Timer").gameObject.SetActive (false);
		timer = 21;
	}

	/// <summary>
	/// From 21 the label shows 20 down to 0, and the tick that reaches -1 ends the countdown. The
	/// looping timer sound is requested once fewer than 6 s remain; repeated requests do not
	/// restart it.
	/// </summary>
	void ActivateTimerD ()
	{
		timer--;
		if (timer<6) {
			GameTimerSound ("Timer Sound loop", true);
		}
		SelectPopUp.transform.Find ("Timer").transform.Find ("TimerValue").GetComponent<UILabel> ().text = timer.ToString ();
		SelectPopUp.transform.Find ("Timer").transform.Find ("Red").GetComponent<UISprite> ().fillAmount += Globals.isInvitation ? invitationSpeed : speed;
		if (timer < 0f) {
			Debug.Log ("time's up");
			CancelInvoke ("ActivateTimerD");
			SelectPopUp.transform.Find ("Timer").gameObject.SetActive (false);
			// An ordinary bid with no card chosen is sent as a skip. An invitation nobody answered
			// instead opens the room to random players.
			if (Globals.noCardSelectedD && !Globals.isInvitation) {
				SendCard ("Skip");
			}
			if (Globals.isInvitation) {
				MakeRoomPublic ();
			}
		}
	}

	/// <summary>
    /// in invitation case we make room public
    /// </summary>
	void MakeRoomPublic ()
	{
		// Both DisplayMsg calls run in the same frame, so the label ends up showing "Waiting for
		// random player". The Connection counter then starts.
		FindObjectOfType<SFSManager> ().MakeRoomPublic ();
		SelectPopUp.SetActive (false);
		Globals.isInvitation = false;
		DisplayMsg ("Now making the room public");
		FindObjectOfType<APIManager> ().StopCheckInvitationStatus ();
		DisplayMsg ("Waiting for random player");
		FindObjectOfType<Connection> ().StartCounter ();
	}

	/// <summary>
	/// After 0.5 s it sends the card's name to the server, minus the "(Clone)" suffix Unity adds to
	/// instantiated objects. It then hides the send and skip buttons, animates the card and, 2 s
	/// later, hides every dominant-selection card.
	/// </summary>
	IEnumerator HideCards (GameObject _card)
	{
		yield return new WaitForSeconds (0.5f);
		FindObjectOfType<SFSManager> ().ResponseToServer (_card.name.Replace ("(Clone)", string.Empty));
		sendButton.gameObject.SetActive (false);
		skipButton.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		FindObjectOfType<GameHandler> ().AnimateCard (_card);
		yield return new WaitForSeconds (2f);
		foreach (GameObject g in FindObjectOfType<GameHandler>().dominantSelectionCards) {
			g.SetActive (false);
		}
	}

	public void showOtherPlayerCard (string cards)
	{
		StartCoroutine (Show (cards));
	}

	/// <summary>
	/// Second-chance bid after the opponent's choice. Colliders on all Player_1Card objects are
	/// disabled so they can't be clicked during the reveal.
	/// </summary>
	IEnumerator Show (string cards)
	{
		Debug.Log ("card to know " +cards);
		Globals.secondChance = true;
            SelectPopUp.SetActive (true);
            Popup.SetActive (true);
		GameScreen.gameObject.SetActive (false);
		sendButton.gameObject.SetActive (false);
		skipButton.gameObject.SetActive (false);
		Debug.Log ("card array value" + cards);
		// The opponent skipped: after 2 s the player is prompted and may also skip.
		if (cards.Equals ("empty_card")) {
			message = "other player skipped the dominant selection";
                if (Globals.language== Globals.Language.SWAHILI)
                {
                    message = "";
                }
			ChangeText ();
				var g = GameObject.FindGameObjectsWithTag ("Player_1Card");
				foreach (GameObject _g in g) {
					_g.GetComponent<BoxCollider2D> ().enabled = false;
			}
					yield return new WaitForSeconds (2f);
					message = "Please select one of your cards to bid";
			ChangeText ();
					FindObjectOfType<GameHandler> ().PlayerCardSelectPopup ();
					skipButton.gameObject.SetActive (true);
		} else {

			message = "Other Player Selected";
			ChangeText ();
			int x = 0;
			// The opponent's card is parented to Popup and tagged "userscard", so the loop below
			// can find and destroy it after 2 s. The player then chooses with that card passed to
			// GameHandler.
			var otherPlayerCard = Instantiate (Resources.Load ("Prefab/Deck/" + cards), Vector3.zero, Quaternion.identity) as GameObject;
					otherPlayerCard.transform.parent = Popup.transform;
					otherPlayerCard.transform.localPosition = new Vector3 (x, 0, 12);
					otherPlayerCard.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
					otherPlayerCard.tag = "userscard";
					otherPlayerCard.GetComponent<SpriteRenderer> ().sortingOrder = 20;
					x = x + 2;
					var g = GameObject.FindGameObjectsWithTag ("Player_1Card");
					foreach (GameObject _g in g) {
						_g.GetComponent<BoxCollider2D> ().enabled = false;
					}
					yield return new WaitForSeconds (2f);
			var otherPlayerCards = GameObject.FindGameObjectsWithTag ("userscard");
					foreach (GameObject card in otherPlayerCards) {
						Destroy (card);
					}
					message = "Make Your Bid";
			ChangeText ();
					yield return new WaitForSeconds (1f);
					message = "Please select one of your cards to bid";
			ChangeText ();
					FindObjectOfType<GameHandler> ().PlayerCardSelectPopupWithCard (cards);
				
		}
		if (Globals.GameType != Globals.AI) {
			ActiveTimerForD ();
			GameScreen.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Translation is looked up by the exact English text and written back into message, so message
	/// holds the Swahili text afterwards.
	/// </summary>
	public void ChangeText ()
	{
		if (Globals.messagesDic.ContainsKey(message) && Globals.language == Globals.Language.SWAHILI)
		{
			message = Globals.messagesDic[message];
		}
		SelectPopUp.transform.Find ("MessageLabel").GetComponent<UILabel> ().text = message;
	}

	/// <summary>
	/// Same lookup as ChangeText, but for a passed string, and it also makes sure the popup is
	/// visible.
	/// </summary>
	public void DisplayMsg (string msg)
	{
		SelectPopUp.gameObject.SetActive (true);
		if(Globals.messagesDic.ContainsKey(msg) && Globals.language == Globals.Language.SWAHILI)
		msg = Globals.messagesDic[msg];
		SelectPopUp.transform.Find ("MessageLabel").GetComponent<UILabel> ().text = msg;
	}

	/// <summary>
	/// Rings the rotate.
	/// </summary>
	public void RingRotate ()
	{
		// Only during a started game. On the local turn with cards left, the ring moves to
		// players[0]. If Globals.cardFinish is set, it returns without touching rings or timers.
		// Otherwise the opponent gets the ring. Online modes then restart the turn timer and reset
		// the Connection wait timer.
		if (Globals.IsGameStarted) {

			if (Globals.yourChance) {
				if (!Globals.cardFinish) {
					players [0].transform.Find ("ChanceRing").gameObject.SetActive (true);
					players [1].transform.Find ("ChanceRing").gameObject.SetActive (false);
					currentTurn = 0;
				} else {
					return;				
				}
			} else {
				players [0].transform.Find ("ChanceRing").gameObject.SetActive (false);
				players [1].transform.Find ("ChanceRing").gameObject.SetActive (true);
				currentTurn = 1;
			}
			StartTime ();
			if (FindObjectOfType<Connection> () != null && Globals.GameType != Globals.AI) {
				FindObjectOfType<Connection> ().ResetWaitTimer ();
			}
		}

	}

	/// <summary>
	/// Any running countdown is cancelled and reset to 30. With flag false the widget is hidden and
	/// the newly started repeat is cancelled straight away, so nothing ticks.
	/// </summary>
	public void ShowUserDisconnectedTimer(bool flag)
	{
		CancelInvoke ("UserDisconnected");
		userDisconnectedTimer.SetActive (flag);
		userDisconnected = 30;
		userDisconnectedTimer.transform.Find ("DisconnectedTimer").transform.Find ("Red").GetComponent<UISprite> ().fillAmount = 0;
		userDisconnectedTimer.transform.Find ("DisconnectedTimer").transform.Find ("TimerValue").GetComponent<UILabel> ().text = userDisconnected.ToString ();
		InvokeRepeating ("UserDisconnected", 1.0f, 1.0f);
		if (flag == false) {
			CancelInvoke ("UserDisconnected");
		}
	}

	/// <summary>
	/// Each tick adds 1/31 of fill, so 30 ticks give about 0.97. At zero the game stops, the
	/// opponent's data is sent, this player is reported as winner and the opponent's name is
	/// removed from the room; all of this needs an SFSManager in the scene.
	/// </summary>
	void UserDisconnected ()
	{
		userDisconnected--;
		userDisconnectedTimer.transform.Find ("DisconnectedTimer").transform.Find ("TimerValue").GetComponent<UILabel> ().text = userDisconnected.ToString ();
		userDisconnectedTimer.transform.Find ("DisconnectedTimer").transform.Find ("Red").GetComponent<UISprite> ().fillAmount += 1.0f/31f;
		if (userDisconnected <= 0) {
			CancelInvoke ("UserDisconnected");
			Globals.IsGameStarted = false;
			if (FindObjectOfType<SFSManager> () != null) {
				UpdateOtherPlayerData ();
				FindObjectOfType<SFSManager> ().UpdateWinner (true);
				FindObjectOfType<SFSManager> ().LeaveRoomByUser (Globals.otherPlayerName);
                Debug.Log("winner");
			}
		}
	}

	/// <summary>
	/// Does nothing without an APIManager; otherwise it picks the multiplayer or tournament call
	/// for the opponent's data, and any other mode sends nothing.
	/// </summary>
	void UpdateOtherPlayerData ()
	{
        Debug.Log("Api call for other player from here");
		if(FindObjectOfType<APIManager>()==null)
		{
            return;
		}
		{
			Debug.Log ("calling for other player ");
			if (Globals.GameType == Globals.Multiplayer) {
				FindObjectOfType<APIManager> ().SendOtherPlayerData ();

			} else if (Globals.GameType == Globals.Tournament) {
				FindObjectOfType<APIManager> ().SendingOtherPlayerDataForTournament ();

			}
		}
	}
		
	/// <summary>
	/// Starts from 31 with an immediate first tick, so the label goes 30 down to 0 over 30 s. Each
	/// tick adds 0.032258064, about 1/31, of fill. Below 6 s the looping timer sound is requested.
	/// </summary>
	void ActivePlayerTimer ()
	{
		playerTimer--;
		if (playerTimer < 6f) {
			GameTimerSound ("Timer Sound loop", true);
		}
		players [currentTurn].transform.Find ("PlayerTimer").transform.Find ("TimerValue").GetComponent<UILabel> ().text = playerTimer.ToString ();
		players [currentTurn].transform.Find ("PlayerTimer").transform.Find ("Red").GetComponent<UISprite> ().fillAmount += 0.032258064f;
		if (playerTimer <= 0f) {
			StopTimer ();
			// On a local timeout the turn is taken away and counted. The first and second timeouts
			// pick a random card (the second adds a warning). The third records a loss and shows
			// game over, tells the server the opponent won, ends the game and clears the cards one
			// second later.
			if (Globals.yourChance) {
				Globals.yourChance = false;
				turnSkipped++;
				if (turnSkipped < 3) {
					message = "Selecting a random card for you.";
					if (turnSkipped == 2) {
						message = "\n\nSelecting a random card for you.\n Next time you fail to select a card,\nyou will lose the game!";
					}
					DisplayMsg (message);
					FindObjectOfType<GameHandler> ().SelectRandomCard ();

				} else {
                        string lostMessage = "You Lost ! \n your score : ";
                        if (Globals.language== Globals.Language.SWAHILI)
                        {
                            lostMessage = " Umeshindwa !\n Alama Yako: ";
                        }
					Debug.Log ("turn skipped  local" + turnSkipped);
					// Unlike most calls here, this uses GetComponent, so it needs a GameHandler on
					// this same GameObject.
					GetComponent<GameHandler> ().UpdateScoreToDb ("lose");
                        Debug.Log("--------------------"); 
                        ShowGameOver (lostMessage + Globals.myGameScore, false);
					ManageSoudInGameScene ("GameOver");
					FindObjectOfType<Connection> ().CancelWaiTimer ();
					FindObjectOfType<SFSManager> ().OtherPlayerWin ();
					Globals.myTurn = false;
					Globals.yourChance = false;
					Globals.IsGameStarted = false;
					Invoke ("DeleteAllCards", 1f);
				}

			} else {
					message = "Selecting other player card.";
					if (Globals.language==Globals.Language.SWAHILI)
					{
						message = "Karata nyingine ya mchezaji ni";
					}
					DisplayMsg (message);
			}
		}
	}
		
	/// <summary>
	/// Only while logged in with a game in progress. Tournaments store TournamentLost = 1 plus the
	/// current score, and multiplayer stores Lost = 1. Save flushes PlayerPrefs right away.
	/// </summary>
	void SettingLoseDataInPlayerPrefs ()
	{
		if (Globals.isLoggedin && Globals.IsGameStarted) {
            Debug.Log("checking ....");
            if (Globals.GameType==Globals.Tournament) {
                Debug.Log("Application quit--------------------------alex tournament");
                       PlayerPrefs.SetInt("TournamentLost",1);
                       PlayerPrefs.SetInt("UserPoints",Globals.myGameScore);
                       PlayerPrefs.Save();
			}
            if (Globals.GameType == Globals.Multiplayer) {
                PlayerPrefs.SetInt("Lost", 1);
                Debug.Log("Globals.loses" + Globals.loses);
                PlayerPrefs.Save();
            }
		}
	}

	/// <summary>
	/// Destroys every object tagged as player, opponent or played card, and clears the timeout
	/// count for the next match.
	/// </summary>
	public void DeleteAllCards ()
	{
		var g = GameObject.FindGameObjectsWithTag ("PlayerCards");
		foreach (GameObject _g in g) {
			Destroy (_g);
		}
		g = GameObject.FindGameObjectsWithTag ("OtherPlayerCards");
		foreach (GameObject _g in g) {
			Destroy (_g);
		}
		g = GameObject.FindGameObjectsWithTag ("PlayedCard");
		foreach (GameObject _g in g) {
			Destroy (_g);
		}
		turnSkipped = 0;
	}

	public void StartPlayerTimer ()
	{
		InvokeRepeating ("ActivePlayerTimer", 0.0f, 1.0f);
	}

	/// <summary>
	/// Online only. StopTimer first hides both timer widgets; then the current player's widget is
	/// shown with an empty ring and the value 31, which the immediate first tick changes to 30.
	/// </summary>
	public void StartTime ()
	{
		if (Globals.IsGameStarted && Globals.GameType != Globals.AI) {
			StopTimer ();
			players [currentTurn].transform.Find ("PlayerTimer").gameObject.SetActive (true);
			playerTimer = 30 + 1;
			speed = 0.033f;
			players [currentTurn].transform.Find ("PlayerTimer").transform.Find ("Red").GetComponent<UISprite> ().fillAmount = 0;
			players [currentTurn].transform.Find ("PlayerTimer").transform.Find ("TimerValue").GetComponent<UILabel> ().text = playerTimer.ToString ();
			StartPlayerTimer ();
		}
	}

	public void StopTimer ()
	{
		CancelInvoke ("ActivePlayerTimer");
		GameTimerSound ("Timer Sound loop", false);
		players [0].transform.Find ("PlayerTimer").gameObject.SetActive (false);
		players [1].transform.Find ("PlayerTimer").gameObject.SetActive (false);
	}

	public void StopRing ()
	{
		players [0].transform.Find ("ChanceRing").gameObject.SetActive (false);
		players [1].transform.Find ("ChanceRing").gameObject.SetActive (false);
	}

	/// <summary>
	/// Called once per card drawn. When the pile reaches 0 (after 36 calls from a fresh deck), the
	/// counter hides and the deck back drops to sortingOrder -3.
	/// </summary>
	public void SetDeckCount ()
	{
		deckCount--;
		DeckCount.GetComponent<UILabel> ().text = deckCount.ToString ();
		if (deckCount <= 0) {
			if (Globals.ColorType == Globals.GREEN_COLOR) {
				GameObject.FindGameObjectWithTag ("DeckCardBack").GetComponent<SpriteRenderer> ().sprite = spriteGreen;
			}
			GameObject.FindGameObjectWithTag ("DeckCardBack").GetComponent<SpriteRenderer> ().sortingOrder = -3;
			DeckCount.SetActive (false);
		}
	}

	public void ToggleLoading(bool isload)
	{
		LoadingPopUp.SetActive (isload);
	}

    /// <summary>
    /// A quit dialog that is still open is closed and isLevelDisable cleared, so it can't cover the
    /// result. It then stops the camera's music and hides Cancel and Back.
    /// </summary>
    public void ShowGameOver (string _msg, bool tour) {
        Debug.Log("Show Game Over..........");
            if (quitDialog != null)
            {
            if (quitDialog.activeSelf) {
                Debug.Log("Last button quit dialog off ");
                Globals.isLevelDisable = false;
			quitDialog.gameObject.SetActive (false);
            }
            }
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().Stop ();
		GameOverPanel.SetActive (true);
		CancelButton.SetActive (false);
        backButton.SetActive(false);
		// Multiplayer stops the periodic SendYourStatus call, reports this player as not the
		// winner and leaves the room. Tournaments stop the status calls too, but keep the room
		// when tour is true.
		if (Globals.GameType == Globals.Multiplayer) {
			FindObjectOfType<Connection> ().CancelInvoke ("SendYourStatus");
			FindObjectOfType<SFSManager> ().UpdateWinner (false);
			FindObjectOfType<Connection> ().LeaveRoom ();
		}
		if (Globals.GameType == Globals.Tournament) {
			FindObjectOfType<Connection> ().CancelInvoke ("SendYourStatus");
			if (tour) {
				Debug.Log ("continue");
			} else {
				FindObjectOfType<Connection> ().LeaveRoom ();
				Debug.Log ("room leave in case of tournament");
			}
		}
            // Translation needs the full text as a key, so a message with a score appended is
            // shown as passed.
            if (Globals.messagesDic.ContainsKey(_msg)&& Globals.language==Globals.Language.SWAHILI)
            {
                _msg = Globals.messagesDic[_msg];
            }
            GameOverPanel.transform.Find ("Txt").GetComponent<UILabel> ().text = _msg;
	}

	public void HideButton(string buttonName)
	{
		GameOverPanel.transform.Find (buttonName).gameObject.SetActive (false);
	}

	public void ShowButton(string buttonName)
	{
		GameOverPanel.transform.Find (buttonName).gameObject.SetActive (true);
	}

	/// <summary>
	/// Shows button1 and hides button2 when visiblity is true, and the opposite when false.
	/// </summary>
	public void ButtonEnabledAndDisabled(string button1,string button2,bool visiblity)
{
	GameOverPanel.transform.Find(button1).gameObject.SetActive(visiblity);
	GameOverPanel.transform.Find(button2).gameObject.SetActive(!visiblity);
}

	/// <summary>
	/// Only with sound on: the clip plays once on the "Sound" object. After 1.2 s ChangeSound loads
	/// click3 into the same source without playing it, so the next Play on it uses click3.
	/// </summary>
	public void ManageSoudInGameScene (string clipName)
	{
		if (Globals.soundState) {
			GameObject sound = GameObject.Find ("Sound");
			sound.GetComponent<AudioSource> ().loop = false;
			sound.GetComponent<AudioSource> ().clip = Resources.Load ("Sounds/" + clipName) as AudioClip;
			sound.GetComponent<AudioSource> ().Play ();
			Invoke ("ChangeSound", 1.2f);
		}
	}

	private void ChangeSound ()
	{
		GameObject sound = GameObject.Find ("Sound");
		sound.GetComponent<AudioSource> ().loop = false;
		sound.GetComponent<AudioSource> ().clip = Resources.Load ("Sounds/click3") as AudioClip;

	}

	/// <summary>
	/// Loop and clip are set on every call, even when stopping. Play is called only if nothing is
	/// playing, so the per-tick calls under 6 s don't restart the sound.
	/// </summary>
	private void GameTimerSound (string clipName, bool status)
	{
		if (Globals.soundState) {
			GameObject sound = GameObject.Find ("Sound");
			sound.GetComponent<AudioSource> ().loop = true;
			sound.GetComponent<AudioSource> ().clip = Resources.Load ("Sounds/" + clipName) as AudioClip;
			if (status) {
				if (!sound.GetComponent<AudioSource> ().isPlaying) {
					sound.GetComponent<AudioSource> ().Play ();
				}
			} else {
				sound.GetComponent<AudioSource> ().Stop ();
			}
		}

	}

	/// <summary>
	/// The argument is the ad's click-through link; the logo and ad image addresses come from
	/// Globals.
	/// </summary>
	public void LoadSponserLogo (string _url)
	{
		StartCoroutine (GetSponserImage (Globals.tournamentSponserImageLink, _url, Globals.tournamentSponserAdsImageLink));
	}

	/// <summary>
	/// Each empty address skips its download. The coroutine waits on each WWW request, then builds
	/// a 927x348 sprite from the downloaded texture. Any exception is ignored, which leaves the
	/// previous sprite in place. The ad banner also receives the click-through link.
	/// </summary>
	IEnumerator GetSponserImage (string url, string linkUrl, string adsUrl)
	{
		if (url != string.Empty) {
			Debug.Log (url);
			WWW www = new WWW (url);
			Texture2D profilePic = new Texture2D (927, 348, TextureFormat.Alpha8, false);
			yield return www;
			try {
				www.LoadImageIntoTexture (profilePic);
				GameLogo.GetComponent<SpriteRenderer>().sprite = Sprite.Create (www.texture, new Rect (0, 0, 927, 348), new Vector2 (0.5f, 0.5f));
			} catch (System.Exception) {
			}
		}
		if (adsUrl != string.Empty) {
			Debug.Log (adsUrl);
			WWW www = new WWW (adsUrl);
			Texture2D sponserAds = new Texture2D (927, 348, TextureFormat.Alpha8, false);
			yield return www;
			try {
				www.LoadImageIntoTexture (sponserAds);
                    SponsorAdPanel.transform.Find ("AdBanner").GetComponent<SpriteRenderer> ().sprite = Sprite.Create (www.texture, new Rect (0, 0, 927, 348), new Vector2 (0.5f, 0.5f));
                    SponsorAdPanel.transform.Find("AdBanner").GetComponent<SponsorAd>().URL = linkUrl;
			} catch (System.Exception) {
			}
		} else {
			Debug.Log ("url is empty");
		}
	}

	/// <summary>
	/// Shows the connection overlay with the server text, and draws that label at half scale.
	/// </summary>
	public void ShowChoosePanel (string dataShow)
	{
		ChoosePanel.SetActive (true);
		ChoosePanel.transform.Find ("ConnectingOverlay").Find ("ServerMsg").GetComponent<UILabel> ().text = dataShow;
        ChoosePanel.transform.Find("ConnectingOverlay").Find("ServerMsg").GetComponent<UILabel>().gameObject.transform.localScale = new Vector3 (0.5f,0.5f,0.5f);

    }


}

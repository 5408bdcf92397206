/*
 * Drives the main menu scene: it toggles the menu's UI panels, turns button presses into API,
 * database and connection calls, and fills labels from the shared Globals state. When the scene
 * starts, cached data is loaded and a few steps are deferred with Invoke so other scene objects
 * can be found and filled first. After that, nearly every press arrives as a string at
 * ObjectClicked, which shows or hides panels or calls a helper. Callbacks from the API and
 * connection code come back through the public methods (popups, leaderboards, tournament details,
 * logout) and pick up state such as coins, login status and tournament status from Globals.
 * Invoke, CancelInvoke and InvokeRepeating name several methods by string, so renaming
 * CheckInvitation, CancelInvite, LoadScene, ShowPanel, SetValues, SetAvatar, DisablePopUp or the
 * Setting... callbacks stops those calls without a compile error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System;
using UnityEngine.UI;

/// <summary>
/// Holds direct references to every menu panel, assigned in the Inspector; most methods reach child
/// widgets by name with transform.Find, so renaming a child in the scene makes these calls return
/// null at run time.
/// </summary>
public class MenuScreenHandler : MonoBehaviour
{

		/// <summary>
		/// The shown methods track the current mode through Globals.GameType and panelType, not
		/// through this enum.
		/// </summary>
		public enum GameMode {practiceMade , singlePlayerMode , tournamentMode};
		/// <summary>
		/// Bet picker; its "SelectedBet" label must hold plain integer text because CheckBetAmount
		/// parses it with int.Parse.
		/// </summary>
		public GameObject PlaceBetPanel;

		public GameObject loginMenuPanel;
		public GameObject loginPanel;
		public GameObject RegisterPanel;
		public GameObject ChangePasswordPanel;
		public GameObject LandingPanel;
		public GameObject ChooseOpponentTypePanel;
		public GameObject PopupPanel;
		public GameObject LogoPanel;
		public GameObject SettingPanel;
		public GameObject SettingPanelLanguage;
		public GameObject PurchasePanel;
		public GameObject LeaderboardPanel;
		public GameObject ProfilePicsPanel;
		public GameObject QuitPanel;
		public GameObject InviteFriendPanel;
		/// <summary>
		/// One shared two-button popup; ShowLoginPopUp rewires its buttons for login, purchase,
		/// logout or invitation prompts.
		/// </summary>
		public GameObject LoginPopup;
		public GameObject TournamentDetailsPanel;
		public GameObject TutorialPanel_Swahili;
		public GameObject TutorialPanel_English;
		public GameObject TournamentLeaderboardPanel;
		public GameObject BackBGPanel;
		public GameObject CardValuesPanel_Swahili;
		public GameObject CardValuesPanel_English;
		public GameObject OnLinePlayers;
		public GameObject HowToPalyPanel_English;
		public GameObject HowToPalyPanel_Swahili;
		public GameObject FooterPanel_English;
		public GameObject FooterPanel_Swahili;
		public GameObject FeedbackPopup;
		public GameObject FeedbackTextPanel;
		public GameObject ChoosePanel;
		public GameObject ConnectionRetry;
		public GameObject UIOnlinePlayer;
		public GameObject VersionControlPopUp;

		/// <summary>
		/// InvitefriendOff and InviteFriendOn swap the invite area between guest and logged-in
		/// states; ShopButton is shown only after login.
		/// </summary>
		public GameObject InvitefriendOff;
		public GameObject InviteFriendOn;
		public GameObject ShopButton;


		/// <summary>
		/// Each setting is a pair of objects where exactly one is active; HandleMusic and
		/// HandleSounds keep the pair in step with Globals.
		/// </summary>
		public GameObject musicToggleOn;
		public GameObject musicToggleOff;
		public GameObject soundToggleOn;
		public GameObject soundToggleOff;
		public GameObject ProfilePanel;
		public GameObject popUpMenu;
		public GameObject LoadingPopUp;
		public GameObject deviceToken;
		public GameObject GiftImage;
		/// <summary>
		/// Tournament terms checkbox pair; HandleCheckBox shows the tournament Register button only
		/// while CheckOn is active.
		/// </summary>
		public GameObject CheckOn;
		public GameObject CheckOff;
		/// <summary>
		/// Registration terms checkbox pair; HandleRegisterCheckBox shows the register panel's
		/// Register button only while RegisterCheckOn is active.
		/// </summary>
		public GameObject RegisterCheckOn;
		public GameObject RegisterCheckOff;
		public GameObject ConnectionCheckPopUp;
		public Color _colr;

		/// <summary>
		/// Set when the avatar picker is opened from registration, so OnBackBtnClicked goes back to
		/// RegisterPanel and not to the profile.
		/// </summary>
		bool fromRegister = false;
		/// <summary>
		/// Index of the tutorial slide on screen, kept between 0 and 5 by ChangePages and reset by
		/// ResetTutorialPanel.
		/// </summary>
		int page = 0;
		/// <summary>
		/// Set only by TournamentPlay, so TournamentWork starts a game only when the status result
		/// follows a Play press.
		/// </summary>
		bool playClicked = false;
		private LanguageManager languageManager;

		/// <summary>
		/// new PanelType() is the enum's zero value, HEADTOHEAD, until SinglePlayer or Tournament
		/// sets it.
		/// </summary>
		public PanelType panelType = new PanelType ();
		public enum PanelType
		{
			HEADTOHEAD = 0,
			TOURNAMENT = 1,
			PURCHASE = 2,
			RECEIVED_INVITATION = 3
		}



		/// <summary>
		/// These four point to the English or Swahili version of each tutorial panel. They stay
		/// null until the "Tutorial" button picks a language, so TutorialToggle, GameRulesToggle,
		/// CardValues and Back handling assume the tutorial was opened first.
		/// </summary>
		private GameObject FooterPanel;
		private GameObject TutorialPanel;
		private GameObject CardValuesPanel;
		private GameObject HowToPalyPanel;


		/// <summary>
		/// Clears every invitation-related global so that a stale room, sender or receiver from an
		/// earlier scene visit cannot leak into a new invitation; -1 is the same "no room" value
		/// CancelInvite writes.
		/// </summary>
		private void ResetValuesForInvitation()
		{
				Globals.roomId = -1;
				Globals.invitationId = 0;
				Globals.receiverName = string.Empty;
				Globals.unAuthorizedError = false;
				Globals.senderName = string.Empty;
				Globals.invitationProcess = false;
				Globals.isRoomLeft = false;
		}

		void Awake ()
		{
				// Stops the device screen from dimming while the menu is open.
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

		/// <summary>
		/// Runs once when the scene loads. Cached user data is read before anything is shown. For a
		/// logged-in player who is online, input is blocked and the loading overlay stays up for 3
		/// seconds until SettingConnection lifts it. ShowPanel runs 0.2 seconds later, after this
		/// frame's setup.
		/// </summary>
		void Start ()
		{	
				Globals.isLevelDisable = false;
				// Asks the server for the app version; UpdateAppPopUpWindow is the public entry
				// for showing the update popup.
				FindObjectOfType<APIManager>().GetVersion();
				ResetValuesForInvitation ();
				FindObjectOfType<Db_Manager> ().getData ();
				LogoPanel.gameObject.SetActive (true);
				if (Globals.isLoggedin && CheckNetConnectivity ()) {
						Globals.isLevelDisable = true;
						ToggleLoading (true);
						Invoke ("SettingConnection", 3f);
				} 

		
				languageManager = FindObjectOfType<LanguageManager> ();
				Invoke ("ShowPanel", 0.2f);

				HandleGameData ();
				SettingPlayerPrefsForLanguage ();
		}

		/// <summary>
		/// Deferred target of Start's 3-second Invoke; it ends the startup lock and removes the
		/// loading overlay.
		/// </summary>
		void SettingConnection ()
		{
				Debug.Log ("false from here");
				Globals.isLevelDisable = false;
				ToggleLoading (false);
		}


		//toggle music and soounds
		void HandleGameData ()
		{

				if (FindObjectOfType<Connection> () != null) {
						FindObjectOfType<Connection> ().CancelAllInvoke ();
				}

				Debug.Log ("canceling invoke");

				// Passing true applies Globals.musicState and Globals.soundState as they are,
				// without flipping or saving them.
				HandleMusic (true);
				HandleSounds (true);
				
				// Delayed so Db_Manager.getData from Start has filled Globals before the labels
				// read them.
				Invoke ("SetValues",  0.5f);
				Invoke ("SetAvatar", 1f);

		}

		/// <summary>
		/// Writes defaults on first launch (Red cards, English) and copies the stored choices into
		/// Globals. Any color other than "Red" maps to GREEN_COLOR, and any language other than
		/// "English" maps to Swahili.
		/// </summary>
		void SettingPlayerPrefsForLanguage ()
		{		
				if (!PlayerPrefs.HasKey ("SelectedColor")) {
						PlayerPrefs.SetString ("SelectedColor", "Red");
				}
				
				if (!PlayerPrefs.HasKey ("SelectedLanguage")) {
						PlayerPrefs.SetString ("SelectedLanguage", "English");
				}

				string _colorName = PlayerPrefs.GetString ("SelectedColor");
				if (_colorName == "Red") {
						Globals.ColorType = Globals.RED_COLOR;
				} else {
					Globals.ColorType = Globals.GREEN_COLOR;
				}

				string _languageName = PlayerPrefs.GetString ("SelectedLanguage");
				if (_languageName == "English") {
						Debug.Log ("english selected");
						Globals.language = Globals.Language.ENGLISH;
				} else {
						Debug.Log ("swahili selected");
						Globals.language = Globals.Language.SWAHILI;
				}

				
				// Relabels the panels for the language just chosen before the language toggle is
				// marked.
				FindObjectOfType<LanguageManager> ().SettingPanelLanguageChange ();
				FindObjectOfType<LanguageManager> ().AllLanguageChanges ();

				//Setting selected button in the setting panel
				string selectedLanguage = PlayerPrefs.GetString ("SelectedLanguage");
				// The loginMenuPanel's languageSelector must hold children named after the
				// lowercased stored language, for example "english" or "swahili"; startsActive
				// selects that toggle as the initial choice.
				GameObject _language = loginMenuPanel.transform.Find ("languageSelector").transform.Find (selectedLanguage.ToLower ()).gameObject;
				_language.GetComponent<UIToggle>().startsActive = true;
		}

		/// <summary>
		/// Polled every 3 seconds by ShowPanel. It asks the API for a pending invitation only while
		/// a logged-in player is on the landing panel, so other screens are never interrupted.
		/// </summary>
		void CheckInvitation ()
		{
		
				if (LandingPanel != null && Globals.isLoggedin) {

						if (LandingPanel.activeSelf) {
							Debug.Log("ci api");
								FindObjectOfType<APIManager>().InvitationReceived();
						}
		
				}
		}

		/// <summary>
		/// The tag check keeps the scene down to a single Connection object loaded from
		/// Resources/Connection/Connection.
		/// </summary>
		public void CreateConnectionObject ()
		{
				if (GameObject.FindGameObjectWithTag ("Connection") == null) {
						Instantiate (Resources.Load ("Connection/Connection"));
				}
		}

		/// <summary>
		/// Puts the landing panel in its logged-in form: invite and shop are available, the logo
		/// and login panels are hidden, and the profile labels are refreshed.
		/// </summary>
		public void SetUpAfterLogin ()
		{
				LandingPanel.SetActive (true);

				//Friend section
				InvitefriendOff.SetActive(false);
				InviteFriendOn.SetActive(true);

				//shop section
				ShopButton.SetActive(true);

				LogoPanel.gameObject.SetActive (false);
				loginPanel.SetActive (false);
				SetValues ();
		}

		/// <summary>
		/// Deferred target of Start. A logged-in player goes straight to the landing panel, and
		/// invitation polling starts only when the network is reachable. Everyone else sees the
		/// login menu.
		/// </summary>
		void ShowPanel ()
		{	
				if (Globals.isLoggedin) {
						SetUpAfterLogin ();
						if (CheckNetConnectivity ()) {
								CreateConnectionObject ();
								InvokeRepeating ("CheckInvitation", 1f, 3f);
						}
				} else {
						loginMenuPanel.SetActive (true);
						LogoPanel.gameObject.SetActive (false);
				}
		}



		/// <summary>
		/// Runs as a coroutine so the insufficient-coins message can be cleared after a wait.
		/// Example: a selected bet of 100 with 250 coins sets BetAmmount to 100 and either
		/// validates the invited name or starts play; with 80 coins the message shows for 1.5
		/// seconds instead.
		/// </summary>
		IEnumerator CheckBetAmount ()
		{
				// int.Parse throws if the label text is not an integer, so the bet label must
				// never be empty.
				if(int.Parse(PlaceBetPanel.transform.Find("SelectedBet").GetComponent<UILabel>().text) <= Globals.coins){
						
						PlaceBetPanel.gameObject.SetActive(false);
						Globals.BetAmmount = int.Parse(PlaceBetPanel.transform.Find("SelectedBet").GetComponent<UILabel>().text);
						Debug.Log("testing bet amount----------------------------------------"+Globals.BetAmmount);
						Globals.isBetEnabled = true;
						// An invitation goes through the API's name check, while a random match
						// loads the game scene directly.
						if(Globals.isInvitation){
								Debug.Log("invited");
								FindObjectOfType<APIManager>().ValidateName();

						}else{
								Debug.Log("normal gameplay");
								GamePlay ();
						}
				}else{
						// Non-breaking spaces keep the message on one line.
						PlaceBetPanel.transform.Find("insufficeint coins").GetComponent<UILabel>().text = "You\u00A0have\u00A0insufficient\u00A0coins";
						if(Globals.language==Globals.Language.SWAHILI){
								PlaceBetPanel.transform.Find("insufficeint coins").GetComponent<UILabel>().text = "Huna\u00A0sarafu\u00A0za\u00A0kutosha";
						}
						// The label is scaled up here, but the wait below only empties its text
						// and leaves the scale as set.
						PlaceBetPanel.transform.Find("insufficeint coins").localScale = new Vector3(0.6f,0.6f,0.6f);					
						yield return new WaitForSeconds (1.50f);
						PlaceBetPanel.transform.Find("insufficeint coins").GetComponent<UILabel>().text = string.Empty;
				}
		}
		

		//Toggle Loading Screen
		public void ToggleLoading (bool isload)
		{
				// A missing or destroyed LoadingPopUp is logged instead of stopping the caller.
				try {
						LoadingPopUp.SetActive (isload);
				} catch (Exception e) {
						Debug.Log (e);
				}
		}

	
		/// <summary>
		/// Central handler for button presses, keyed by the button's name string. The ButtonClicked
		/// names set in ShowLoginPopUp (for example "Purhcase", "AcceptInvite", "DeclineInvite",
		/// "LoggedOut", "DirectToLogin") must match these case labels letter for letter. A string
		/// with no matching case does nothing.
		/// </summary>
		public void ObjectClicked (string buttonC)
		{
				Debug.Log ("reached " + buttonC);
				switch (buttonC) {
				case "MainLogin":
						ProfilePanel.SetActive (false);
						loginMenuPanel.SetActive (false);
						loginPanel.SetActive (true);
						break;
				
				case "Register":
						
						loginMenuPanel.SetActive (false);
						RegisterPanel.SetActive (true);
						break;

				//PlayasGuest
				case "Playasguest":
						
						loginMenuPanel.SetActive (false);
						LandingPanel.SetActive (true);

						//Friend section
						InvitefriendOff.SetActive(true);
						InviteFriendOn.SetActive(false);

						//shop section
						ShopButton.SetActive(false);
						

						// In Swahili the guest name label is replaced with the word used for a
						// guest; the English label is left as set in the scene.
						if (!Globals.isLoggedin && Globals.language == Globals.Language.SWAHILI) {
								LandingPanel.transform.Find ("PP").Find ("ProfileButton").Find ("playerName").GetComponent<UILabel> ().text = "MGENI";
								Debug.Log ("------------------------------------");
						}

						break;
						
				case "Login":
						LoginDetails ();
						break;
				
				case "DirectToLogin":
						Globals.isLevelDisable = false;
						LandingPanel.SetActive (false);
						LoginPopup.SetActive (false);
						loginPanel.SetActive (true);
						break;
				// Closing the shared popup also declines an invitation that is in progress, so the
				// sender is not left waiting.
				case "RemoveLogin":
						if (Globals.isInvitation) {
								CancelInvite ();
						}
						Globals.isLevelDisable = false;
						LoginPopup.SetActive (false);
						break;
				case "Okay":
						Okay ();
						break;

				// Opens the store listing and then quits the app.
				case "DownloadApp":
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en_IN");
						Application.Quit();
						break;

				case "SubRegister":
						Register ();
						break;
						
				case "Forgotpassword" :
						ForgotPassword ();
						break;


				case "ChangeYourPassword" :
						ChangePassword();
						break;

				//Tutorial
				case "Tutorial":
						BackBGPanel.SetActive(false);
						LandingPanel.SetActive(false);

						if(Globals.language == Globals.Language.ENGLISH){
							TutorialPanel = TutorialPanel_English;
							CardValuesPanel = CardValuesPanel_English;
							FooterPanel = FooterPanel_English;
							HowToPalyPanel = HowToPalyPanel_English;
						}else{
							TutorialPanel = TutorialPanel_Swahili;
							CardValuesPanel = CardValuesPanel_Swahili;
							HowToPalyPanel = HowToPalyPanel_Swahili;
							FooterPanel = FooterPanel_Swahili;
						}
						
						TutorialPanel.SetActive(true);
						TutorialPanel.transform.Find("GameRulesSlides").Find("Details").GetChild(0).gameObject.SetActive(true);
						TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Left").gameObject.SetActive(false);
						TutorialPanel.transform.Find("GameRulesSlides").Find("Footer").Find("Right").gameObject.SetActive(true);
						break;
					
					// Both arrows go to ChangePages, which uses the button name to choose the
					// direction.
					case "LeftClick":
					case "RightClick":
						ChangePages(buttonC);
						break;
						
					case "FacebookLogout" :
						GameObject _FB = GameObject.Find ("FacebookObject");
						_FB.GetComponent<FacebookInvite> ().GetFBLogout ();
						break;

				//ChangePassword
				case "ChangePassword":
						if(Globals.isLoggedin && CheckNetConnectivity()){
								ChangePasswordPanel.gameObject.SetActive(true);
								ProfilePanel.SetActive(false);
						}else{
								SetConnectionCheckPopUp();
						}
						break;

				//Setting
				case "Setting":
		
						LandingPanel.SetActive (false);
						loginMenuPanel.SetActive (false);
						SettingPanel.SetActive (true);

						//Setting selected button in the setting panel
						string selectedColor = PlayerPrefs.GetString ("SelectedColor");
						GameObject _color = SettingPanel.transform.Find (selectedColor).gameObject;
						_color.GetComponent<UIToggle> ().startsActive = true;

						string selectedLanguage = PlayerPrefs.GetString ("SelectedLanguage");
						GameObject _language = SettingPanel.transform.Find (selectedLanguage.ToLower ()).gameObject;
						_language.GetComponent<UIToggle>().startsActive = true;

						break;
    			
				//Setting 2
				case "Setting2":
						
						LandingPanel.SetActive (false);
						loginMenuPanel.SetActive (false);
						SettingPanelLanguage.SetActive (true);
						break;


				//Invite
				case "InviteFriendForPlay":
						InviteFriendPanel.gameObject.SetActive (true);
						ChooseOpponentTypePanel.SetActive (false);

						break;

				// Accepting needs at least the bet that the sender offered. Example: a bet of 200
				// with 150 coins opens the purchase prompt; with enough coins the invitation is
				// confirmed and the game scene loads after 3 seconds.
				case "AcceptInvite" :
						if (Globals.coins < Globals.BetAmmount) {
								ShowLoginPopUp ("Insufficient coins.\n Buy more coins from shop.", "Purchase");
								LandingPanel.SetActive (true);
						} else {
								Globals.invitationProcess = true;
								FindObjectOfType<APIManager>().ConfirmInvitation("AcceptInvite");
								Globals.GameType = Globals.Multiplayer;
								Globals.InviteType = Globals.AcceptInvite;
								ToggleLoading (true);
								Invoke ("LoadScene", 3);
						}
						break;

				case "DeclineInvite":
						CancelInvite ();
						break;

				//Logout button 
				case "Logout":
						if(Globals.isLoggedin && CheckNetConnectivity()){
								QuitPanel.gameObject.SetActive (true);
								ProfilePanel.SetActive (false);

						}else{
								SetConnectionCheckPopUp();
						}
								
						break;

				
				// YesLogout ends the session through the API, while LoggedOut (wired by
				// ShowLoginPopUp) asks the server to sign this email out on other devices.
				case "YesLogout" :
						LogoutUser ();
						break;
				
				case "LoggedOut" :
						LoggoutFromDevice ();
						break;

				case "No":
						QuitPanel.gameObject.SetActive(false);
						ProfilePanel.SetActive(true);
						break;

				//OnlinePlay
				case "SinglePlayer":
						panelType = MenuScreenHandler.PanelType.HEADTOHEAD;
						PlayGameOnline ();
						break;

				//TournamentPlay
				case "PlayTournament":
						TournamentPlay();
						break;

				//winnner Gift Link
				case "WinnerGiftLink":
						Globals.forGiftBox = true;
						ShowPopUpMenu ("Gift");
						break;

				case "Random":
						RandomAction ();
						break;
				
				// A bet is checked only while SFSManager reports a live connection; otherwise the
				// connection popup runs.
				case "BetSelectBtn":
						if(!FindObjectOfType<SFSManager>().CheckConnectionStatus()){
								SetConnectionCheckPopUp();
						}else{
								StartCoroutine(CheckBetAmount());
						}
						break;

				case "AI":
						Globals.GameType = Globals.AI;
						GamePlay ();
						break;

				case "ProfileButton":
						ShowProfile ();
						break;

				case "Tournament":
						SetUpTournament ();
						break;

				case "Shop":
						ShowShop ();
						break;

				case "RegisterTournament":
						RegisterTournamentNow ();
						break;

				case "FacebookInvite":
						SendFBInvitation ();
						break;

				case "SendInvite":
						SendInviteToFriend ();
						break;
				// Feedback needs the network; the choice popup locks input until one of its
				// buttons clears isLevelDisable.
				case "RateUs" :
						if(CheckNetConnectivity()){
								Globals.isLevelDisable = true;
								FeedbackPopup.SetActive(true);
						}else{
								SetConnectionCheckPopUp();
						}
						break;

				
				case "BackFromFeedback":
						FeedbackTextPanel.SetActive(false);
						Globals.isLevelDisable = false;
						LandingPanel.SetActive(true);
						break;

				// Guests are sent to the login prompt instead of the feedback form.
				case "SendMail":
						if(Globals.isLoggedin){
								FeedbackPopup.SetActive(false);
								FeedbackTextPanel.SetActive(true);
								LandingPanel.SetActive(false);
						}else{
								FeedbackPopup.SetActive(false);
								ShowLoginPopUp("Please login to send feedback.","Login");
						}
						break;
				
				case "SendFeedback":
						CheckContent();
						break;

				case "RateApp":
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en_IN");
						FeedbackPopup.SetActive(false);
						Globals.isLevelDisable = false;
						break;

				case "OfficialRules":
						Application.OpenURL("http://cardgame.example/tournament-news/");
						break;
						
				case "CloseFeedback":
						FeedbackPopup.SetActive(false);
						Globals.isLevelDisable = false;
						break;

						
				//Purchase
				case "Purhcase":
						PurchaseButtonAction ();
						break;

				//Leader board
				case "Leaderboard":
						ShowLeaderBoard (false);
						break;

				//Tounrment leader board
				case "TournamentLeaderboard":
						ShowLeaderBoard (true);
						break;
						
				// AddAvatar comes from registration, so fromRegister sends Back to RegisterPanel
				// instead of the profile.
				case "EditAvatar":
						SelectAvator ();
						break;
						
				case "AddAvatar":
						fromRegister = true;
						SelectAvator ();
						break;

				case "Policy":
						UnityEngine.Application.OpenURL ("http://cardgame.example/privacy-policy/");
						break;
						
				case "Condition":
						UnityEngine.Application.OpenURL ("http://cardgame.example/terms-condition/");
						break;

						
				// Each On/Off pair calls the same handler, which flips the current state instead
				// of reading which button was pressed.
				case "MusicOff":
				case "MusicOn":
						HandleMusic (false);
						break;

				case "CheckBoxOff" :
				case "CheckBoxOn" :
						HandleCheckBox();
						break;

				case "RegisterCheckBoxOff" :
				case "RegisterCheckBoxOn" :
						HandleRegisterCheckBox();
						break;

				case "SoundsOff":
				case "SoundsOn":
						HandleSounds (false);
						break;

				//Card selection
				case "Blue":
				case "Red":	
						HandleSelectedCard (buttonC);
						break;

				//Language selection
				case "ENGLISH":
				case "SWAHILI":
						HandleSelectedLanguage (buttonC.ToLower ());
						break;

				//Avatar select 
				case "01":
				case "02":
				case "03":
				case "04":
				case "05":
				case "06":
				case "07":
				case "08":
				case "09":
				case "11":
				case "12":
				case "13":
						Globals.avatarName = buttonC;
						SetAvatar ();
						break;

				//Coin Purchase Page
				case "CoinsSet_1":
				case "CoinsSet_2":
				case "CoinsSet_3":
				case "CoinsSet_4":
				case "CoinsSet_5":
				case "CoinsSet_6":

						Globals.purchaseItem = buttonC;
						PuchaseItem();

						break;

				//back buttons
				case "Back":
						OnBackBtnClicked ();
						break;

				// TutorialToggle and GameRulesToggle swap between the two tutorial sections; the
				// rules view starts with the how-to-play and footer parts shown and card values
				// hidden.
				case "TutorialToggle":
						TutorialPanel.transform.Find("GameRulesSlides").gameObject.SetActive(false);
						TutorialPanel.transform.Find("TutorialSlide").gameObject.SetActive(true);
						break;

				case "GameRulesToggle":
						TutorialPanel.transform.Find("TutorialSlide").gameObject.SetActive(false);
						TutorialPanel.transform.Find("GameRulesSlides").gameObject.SetActive(true);

						HowToPalyPanel.SetActive(true);
						FooterPanel.SetActive(true);
						CardValuesPanel.SetActive(false);

						break;

				// Leaving the tutorial restores the background and landing panel and moves every
				// slide back to its start position for the next visit.
				case "SkipBtn":
						BackBGPanel.SetActive(true);
						TutorialPanel.SetActive(false);
						LandingPanel.SetActive(true);
						ResetTutorialPanel();
						break;

				// Card values take over the rules view, so the slide details and footer are hidden
				// until CardValuesBackBtn restores them.
				case "CardValuesBtn":
						CardValuesPanel.SetActive(true);
						
						TutorialPanel.transform.Find("GameRulesSlides").gameObject.transform.Find("Details").gameObject.SetActive(false);
						TutorialPanel.transform.Find("GameRulesSlides").gameObject.transform.Find("Footer").gameObject.SetActive(false);

						break;

				case "CardValuesBackBtn":
						CardValuesPanel.SetActive(false);

						TutorialPanel.transform.Find("GameRulesSlides").gameObject.transform.Find("Details").gameObject.SetActive(true);
						TutorialPanel.transform.Find("GameRulesSlides").gameObject.transform.Find("Footer").gameObject.SetActive(true);
						break;

				// Shows the online players list and asks the SmartFox manager for players; results
				// arrive through SetPlayerList.
				case "OnLinePlayerList":
						OnLinePlayers.SetActive(true);
						UIOnlinePlayer.SetActive(true);   

						ChooseOpponentTypePanel.SetActive(false);

						FindObjectOfType<SFSManager>().ListOfOnlinePlayers();
						break;

				case "OnLinePlayerListRefresh" :
						FindObjectOfType<InvitedOnlinePlayer>().EmptyOnlinePlayerListNew(false);
						OnLinePlayers.SetActive(true);
						ChooseOpponentTypePanel.SetActive(false);
						OnLinePlayers.transform.Find("Invite").gameObject.SetActive(false);
						break;

				// These ten row buttons are only logged here; a selected player reaches
				// Globals.invitedOnlinePlayer elsewhere.
				case "inviteOnlinePlayer0":
				case "inviteOnlinePlayer1":
				case "inviteOnlinePlayer2":
				case "inviteOnlinePlayer3":
				case "inviteOnlinePlayer4":
				case "inviteOnlinePlayer5":
				case "inviteOnlinePlayer6":
				case "inviteOnlinePlayer7":
				case "inviteOnlinePlayer8":
				case "inviteOnlinePlayer9":
						Debug.Log(buttonC);
						break;

					// Destroys the connection object right away and reloads the menu scene, so
					// Start runs again and builds a new connection.
					case "ConnectionRetry":
						Debug.Log("ffffffffffffffff");
						Globals.isLevelDisable = false;
						if(FindObjectOfType<Connection>()!=null){
								DestroyImmediate(FindObjectOfType<Connection>().gameObject);
							
						}
						SceneManager.LoadScene("MenuScene");
					break;

				}
		}

		//random btn call back
		void RandomAction(){
				ChoosePanel.SetActive(false);
				PlaceBetPanel.SetActive(true);
				PlaceBetPanel.transform.Find("Coins").Find("Coin").GetComponent<UILabel>().text = Globals.coins.ToString();
		}

		//check contents before invoking api
		void CheckContent(){
				string _feedbackContent= FeedbackTextPanel.transform.Find("Feedback").GetComponent<UIInput>().value.ToLower();
				if(_feedbackContent.Equals(string.Empty)){
					ShowPopUp("Please enter some feedback");

				}else{
						ToggleLoading(true);
						FindObjectOfType<APIManager>().SendFeedback(_feedbackContent);
				}
		}

		/// <summary>
		/// Closes the first open panel found in this order and shows its parent. Order matters: the
		/// fromRegister flag is tested before any panel, so an avatar picker opened from
		/// registration always goes back to registration. If no listed panel is open, nothing
		/// happens.
		/// </summary>
		void OnBackBtnClicked ()
		{

				if (fromRegister) {

						fromRegister = false;
						RegisterPanel.SetActive (true);
						ProfilePicsPanel.SetActive (false);
			
				} else

				if (loginPanel.activeSelf == true) {

						loginPanel.SetActive (false);
						loginMenuPanel.SetActive (true);
			
				} else

				if (RegisterPanel.activeSelf == true) {

						RegisterPanel.SetActive (false);
						loginMenuPanel.SetActive (true);
			
				} else

				if (ChooseOpponentTypePanel.activeSelf == true) {
			
						ChooseOpponentTypePanel.SetActive (false);
						LandingPanel.SetActive (true);
			
				} else

				if (SettingPanel.activeSelf == true) {
			
						loginMenuPanel.SetActive (false);
						SettingPanel.SetActive (false);
						LandingPanel.SetActive (true);
			
				} else


				if (SettingPanelLanguage.activeSelf == true) {
			
						SettingPanelLanguage.SetActive (false);
						loginMenuPanel.SetActive (true);
			
				} else
			
				if (ProfilePanel.activeSelf == true) {
			
						ProfilePanel.SetActive (false);
						LandingPanel.SetActive (true);
			
				} else

				if (PurchasePanel.activeSelf == true) {
			
						PurchasePanel.SetActive (false);
						LandingPanel.SetActive (true);
			
				} else

				if (LeaderboardPanel.activeSelf == true) {
			
						LeaderboardPanel.SetActive (false);
						LandingPanel.SetActive (true);
			
				} else
					
				if (TournamentLeaderboardPanel.activeSelf == true) {
			
						TournamentLeaderboardPanel.SetActive (false);
						TournamentDetailsPanel.gameObject.SetActive (true);
			
				} else

				//Profile pictures panel
				if (ProfilePicsPanel.activeSelf == true) {
						Globals.isSelectingProfilePicture = false;
						ProfilePicsPanel.SetActive (false);
						ProfilePanel.SetActive (true);
				} else
				//Change Password Panel
				if (ChangePasswordPanel.activeSelf == true) {
			
						ChangePasswordPanel.SetActive (false);
						ProfilePanel.SetActive (true);
			
					
				} else
				
				//Invite Friend panel
				if (InviteFriendPanel.activeSelf == true) {
			
						InviteFriendPanel.SetActive (false);
						ChooseOpponentTypePanel.SetActive (true);
			
				} else
				    
				//Purchase Panel
				if (PurchasePanel.activeSelf == true) {
						
						PurchasePanel.SetActive (false);
						LandingPanel.SetActive (true);
					    
				} else
				//Tournament Details Panel
				if (TournamentDetailsPanel.activeSelf == true) {
						TournamentDetailsPanel.SetActive (false);
						//Hiding gift image
						GiftImage.SetActive (false);
						LandingPanel.SetActive (true);

				} else

				//Place Bet
				if (PlaceBetPanel.activeSelf == true) {
						Globals.isInvitation = false;
						ChooseOpponentTypePanel.SetActive(true);
						PlaceBetPanel.SetActive (false);
						
				}else
					
				//OnlinePlayers
				if (OnLinePlayers.activeSelf == true) {

						// The list is emptied through InvitedOnlinePlayer before hiding, so stale
						// rows are not shown next time.
						FindObjectOfType<InvitedOnlinePlayer>().EmptyOnlinePlayerListNew(true);
						OnLinePlayers.transform.Find("Invite").gameObject.SetActive(false);
						ChooseOpponentTypePanel.SetActive(true);
						OnLinePlayers.SetActive(false);
						UIOnlinePlayer.SetActive(false);
						
				}else

				//Tutorial Panel
				if(TutorialPanel != null && TutorialPanel.activeSelf ==true) {
						BackBGPanel.SetActive(true);
						TutorialPanel.SetActive(false);
						LandingPanel.SetActive(true);
						ResetTutorialPanel();
				}
		
		}

		//Reset Tutorial
		void ResetTutorialPanel ()
		{
				page = 0;
				iTween.MoveTo (TutorialPanel.transform.Find ("GameRulesSlides").Find ("Details").GetChild (page).gameObject, iTween.Hash ("position", new Vector3 (0f, -30f, 0f), "time", 0.01f, "islocal", true));
				page = 1;
				while (page < 6) {
						iTween.MoveTo (TutorialPanel.transform.Find ("GameRulesSlides").Find ("Details").GetChild (page).gameObject, iTween.Hash ("position", new Vector3 (1200f, -30f, 0f), "time", 0.01f, "islocal", true));
						page++;
				}
				page = 0;
				TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Left").gameObject.SetActive (false);
				TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Right").gameObject.SetActive (true);
				TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Pages").Find ("PageCount").GetComponent<UILabel> ().text = (page + 1).ToString ();
		}

		//update app pop up
		public void UpdateAppPopUpWindow(){
				Debug.Log("--------");

				SetOffOtherPanel();
				VersionControlPopUp.SetActive(true);
		}

		//Set Off other panel except the popuR
		void SetOffOtherPanel(){
				if(loginMenuPanel.activeSelf){
						loginMenuPanel.SetActive(false);
				}

				if(LandingPanel.activeSelf){
						LandingPanel.SetActive(false);
				}
		}

		//okay button action
		void Okay ()
		{
				Debug.Log ("-------------------" + Globals.tournamentType);
				Globals.isLevelDisable = false;
				if (Globals.GameType == Globals.Tournament) {
						Debug.Log ("type of t " + Globals.tournamentType);
						// For "norecord" or "stop", a player marked "out" of a running tournament
						// (status 1) sees the tournament leaderboard; anyone else goes back to
						// landing.
						if (Globals.tournamentType.Equals ("norecord") || Globals.tournamentType.Equals ("stop")) {
								Debug.Log ("tournament status");
								if (Globals.mytournamentStatus.Equals ("out") && Globals.tournamentStatus == 1) {
										Debug.Log ("tournament status___");
										Debug.Log ("tournament status________________________________________ " + Globals.tournamentStatus);
										FindObjectOfType<MenuScreenHandler>().TournamentDetailsPanel.SetActive(true);
										FindObjectOfType<MenuScreenHandler> ().TournamentDetailsPanel.transform.Find ("UserDetails").gameObject.SetActive (false);
										FindObjectOfType<MenuScreenHandler> ().TournamentDetailsPanel.transform.Find ("TournamentLeaderBoard").gameObject.SetActive (true);
								} else {
										TournamentDetailsPanel.SetActive (false);
										LandingPanel.SetActive (true);
								}
						} else if (Globals.tournamentType.Equals ("firstime")) {
								ToggleLoading (true);
								SetValues ();
								FindObjectOfType<APIManager> ().UpdateTournamentUserDetails ("reset");
						} else {

								FindObjectOfType<APIManager> ().UpdateTournamentUserDetails ("all");
			
						}
						Globals.tournamentType = string.Empty;
						if (GiftImage.activeSelf) {
								GiftImage.SetActive (false);
						}
				}

				// After feedback is sent, the popup's Okay also closes the feedback form and
				// returns to landing.
				if (Globals.okayType.Equals ("feedback_send")) {
						Globals.okayType = string.Empty;
						FeedbackTextPanel.SetActive (false);
						Globals.isLevelDisable = false;
						LandingPanel.SetActive (true);
				}

				//Main Menu Pop up
				if (popUpMenu.activeSelf)
						popUpMenu.SetActive (false);

				Globals.tournamentType = string.Empty;
				Globals.outFromtournament = false;
				Globals.mytournamentStatus = string.Empty;


		}

		/// <summary>
		/// Moves the tutorial through slides 0 to 5. The current slide tweens out (right for Left,
		/// left for Right) and the new one tweens in to x 0, and the arrow at each end hides.
		/// Example: on page 4 a RightClick moves slide 4 to x -1200, page becomes 5, the Right
		/// arrow hides, slide 5 moves to x 0, and the label reads "6".
		/// </summary>
		void ChangePages (string clickArrow)
		{
				Debug.Log ("vlaues of pages " + page);
				string _Pages = "P";
				if (clickArrow.Equals ("LeftClick")) {
						iTween.MoveTo (TutorialPanel.transform.Find ("GameRulesSlides").Find ("Details").GetChild (page).gameObject, iTween.Hash ("position", new Vector3 (1200f, -30f, 0f), "time", 0.35f, "islocal", true));
						
						page--;
						// At the first slide the index is held at 0, so a further LeftClick slides
						// page 0 out and back in.
						if (page <= 0) {

								page = 0;
								_Pages = "Left";
								TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Left").gameObject.SetActive (false);
								TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Right").gameObject.SetActive (true);
						} else {
							
								TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Left").gameObject.SetActive (true);
								TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Right").gameObject.SetActive (true);
						}
						iTween.MoveTo (TutorialPanel.transform.Find ("GameRulesSlides").Find ("Details").GetChild (page).gameObject, iTween.Hash ("position", new Vector3 (0f, -30f, 0f), "time", 0.50f, "islocal", true));
				} else {
						iTween.MoveTo (TutorialPanel.transform.Find ("GameRulesSlides").Find ("Details").GetChild (page).gameObject, iTween.Hash ("position", new Vector3 (-1200f, -30f, 0f), "time", 0.3f, "islocal", true));
						page++;
						if (page >= 5) {

								page = 5;
								_Pages = "Right";
								TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Left").gameObject.SetActive (true);
								TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Right").gameObject.SetActive (false);
						} else {
								TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Left").gameObject.SetActive (true);
								TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Right").gameObject.SetActive (true);
						}
						iTween.MoveTo (TutorialPanel.transform.Find ("GameRulesSlides").Find ("Details").GetChild (page).gameObject, iTween.Hash ("position", new Vector3 (0f, -30f, 0f), "time", 0.50f, "islocal", true));
				}
				TutorialPanel.transform.Find ("GameRulesSlides").Find ("Footer").Find ("Pages").Find ("PageCount").GetComponent<UILabel> ().text = (page + 1).ToString ();

		}

		/// <summary>
		/// Needs a scene object named "FacebookObject" with a FacebookInvite component.
		/// </summary>
		public void SendFBInvitation ()
		{
				GameObject _FB = GameObject.Find ("FacebookObject");
				_FB.GetComponent<FacebookInvite> ().GetFBLogin ();
				
		}

		/// <summary>
		/// Uses the email still typed in the login panel as the account to sign out on other
		/// devices.
		/// </summary>
		void LoggoutFromDevice ()
		{
				ToggleLoading (true);
				string _email = loginPanel.transform.Find ("email").GetComponent<UIInput> ().value.ToLower ();
				FindObjectOfType<APIManager> ().LoggedOutFromOtherDevices (_email);
		}

		//logout from all other devices
		public void SetUpLoggedIn ()
		{
				StartCoroutine (LoginAfterLoggedOut ());
		}

		/// <summary>
		/// Shows the success message, then after half a second opens the login panel and lifts the
		/// input lock.
		/// </summary>
		IEnumerator LoginAfterLoggedOut ()
		{
				ToggleLoading (false);
				ShowPopUp ("You are successfully logged out from other devices.");
				yield return new WaitForSeconds (0.5f);

				loginPanel.SetActive (true);
				LoginPopup.SetActive (false);
				Globals.isLevelDisable = false;
		}

		/// <summary>
		/// With isSetting true the stored state is only applied; with false (a button press) it is
		/// flipped and saved through Db_Manager first. The music itself is the AudioSource on the
		/// object tagged MainCamera.
		/// </summary>
		public void HandleMusic (bool isSetting = false)
		{
				if (!isSetting) {
						Globals.musicState = !Globals.musicState;
						FindObjectOfType<Db_Manager>().updateUserDetails();
				}
				if (Globals.musicState) {
						
						musicToggleOn.SetActive(true);
						musicToggleOff.SetActive(false);
						GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Play();
						
				}else {
						musicToggleOff.SetActive(true);
						musicToggleOn.SetActive(false);
						GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Stop();
						
				}
		
		}

		/// <summary>
		/// Each press flips the checkbox pair, and the tournament Register button follows the
		/// checked state.
		/// </summary>
		public void HandleCheckBox ()
		{
				if (CheckOff.activeSelf) {
						CheckOff.SetActive(false);
						CheckOn.SetActive(true);
						TournamentDetailsPanel.transform.Find("Details").Find("Register").gameObject.SetActive(true);
				} else {
						CheckOff.SetActive(true);
						CheckOn.SetActive(false);
						TournamentDetailsPanel.transform.Find("Details").Find("Register").gameObject.SetActive(false);
				}
		}

		/// <summary>
		/// Same flip as HandleCheckBox, applied to the registration form's terms checkbox.
		/// </summary>
		public void HandleRegisterCheckBox ()
		{
				if (RegisterCheckOff.activeSelf) {
						RegisterCheckOff.SetActive(false);
						RegisterCheckOn.SetActive(true);
						RegisterPanel.transform.Find("Register").gameObject.SetActive(true);
				} else {
						RegisterCheckOff.SetActive(true);
						RegisterCheckOn.SetActive(false);
						RegisterPanel.transform.Find("Register").gameObject.SetActive(false);
				}
		}
		
		/// <summary>
		/// Same toggle logic as HandleMusic, but only the on/off indicators change here; the user
		/// details are saved again after the indicators are set.
		/// </summary>
		public void HandleSounds (bool isSetting = false)
		{

				if (!isSetting) {
						Globals.soundState = !Globals.soundState;
						FindObjectOfType<Db_Manager> ().updateUserDetails ();
				}
				
				if (Globals.soundState) {
						
						soundToggleOn.SetActive(true);
						soundToggleOff.SetActive(false);
						
				}else {
						soundToggleOff.SetActive(true);
						soundToggleOn.SetActive(false);
						
				}
				
				FindObjectOfType<Db_Manager> ().updateUserDetails ();
		}

		/// <summary>
		/// Any name other than "Red" is treated as Blue and stored as "Blue";
		/// SettingPlayerPrefsForLanguage maps that stored value to GREEN_COLOR.
		/// </summary>
		void HandleSelectedCard (string _cardName)
		{
				if (_cardName == "Red") {
					
						Globals.ColorType = Globals.RED_COLOR;
						PlayerPrefs.SetString ("SelectedColor", "Red");
				} else {
						Globals.ColorType = Globals.GREEN_COLOR;
						PlayerPrefs.SetString ("SelectedColor", "Blue");
				}
		}

		/// <summary>
		/// Takes the lowercased button name; anything other than "english" selects Swahili. The
		/// choice is saved to PlayerPrefs and every panel is relabeled through the language
		/// manager.
		/// </summary>
		void HandleSelectedLanguage (string _Name)
		{
				if (_Name == "english") {
					
						Globals.language = Globals.Language.ENGLISH;
						PlayerPrefs.SetString ("SelectedLanguage", "English");
						Debug.Log ("ENG");
				} else {
						Globals.language = Globals.Language.SWAHILI;
						PlayerPrefs.SetString ("SelectedLanguage", "Swahili");
						Debug.Log ("not ENG");
				}

				languageManager.SettingPanelLanguageChange ();
				languageManager.SettingPanelForLanguageChangeForStarting ();
				languageManager.LandingPanelLanguageChange ();
				languageManager.LeaderBoardPanelLanguageChange ();
				languageManager.LoginMenuPanelLanguageChange ();
				languageManager.FeedbackPopUPPanelLanguageChange ();
				languageManager.TournamentDetailsPanelLanguageChange ();
				languageManager.ProfilePanelLanguageChange ();
				languageManager.RegisterPanelLanguageChange ();
				languageManager.PurchasePanelLanguageChange ();
				languageManager.ProfilePicsPanelLanguageChange ();
				languageManager.LoginPanelLanguageChange ();
				languageManager.ChangePasswordPanelLanguageChange ();
				languageManager.QuitPanelLanguageChange ();
				languageManager.ChooseOpponentLanguageChange ();
				languageManager.InviteFriendPanelLanguageChange ();
				languageManager.LoginPopupLanguageChange ();
				languageManager.BettingPanelLanguageChange();
				languageManager.OnlinePlayerPanelLanguageChange();
				languageManager.SingleBtnPopUpLanguageChange();
				languageManager.SettingPanelForLanguageChangeForStarting();
				languageManager.ConnectionCheckPanelLanguageChange();
				languageManager.FeedbackTextPanelLanguageChange();
				languageManager.LoadingTextLanguageChange();
				languageManager.TournamentLeaderBoardLanguageChange();
				languageManager.ScrollerOnlinePlayerListChange();
				languageManager.AppVersionPanelLanguageChange();

		}

		/// <summary>
		/// Both fields must be filled; if either is empty both are cleared and a prompt shows,
		/// otherwise the email is lowercased and sent to the API with the password as typed.
		/// </summary>
		void LoginDetails ()
		{
		
				string _password = loginPanel.transform.Find ("password").GetComponent<UIInput> ().value;
				string _email = loginPanel.transform.Find ("email").GetComponent<UIInput> ().value.ToLower ();
		
				if (_email.Equals (string.Empty) || _password.Equals (string.Empty)) {
			
						ShowPopUp ("Please enter your credentials.");
						loginPanel.transform.Find ("email").GetComponent<UIInput> ().value = string.Empty;
						loginPanel.transform.Find ("password").GetComponent<UIInput> ().value = string.Empty;
			
				} else {
						ToggleLoading (true);
						FindObjectOfType<APIManager> ().Login (_email, _password); 
				}
		
		}

		/// <summary>
		/// Both name and email are lowercased. Empty fields are cleared with a prompt, a name under
		/// 5 characters is rejected (for example "abcd"), and only an email matching the pattern
		/// reaches CreateUser.
		/// </summary>
		void Register ()
		{
				string _name = RegisterPanel.transform.Find ("name").GetComponent<UIInput> ().value.ToLower ();
				string _email = RegisterPanel.transform.Find ("email").GetComponent<UIInput> ().value.ToLower ();

				if (_name.Equals (string.Empty) || _email.Equals (string.Empty)) {
						ShowPopUp ("Please enter your credentials.");
						RegisterPanel.transform.Find ("name").GetComponent<UIInput> ().value = string.Empty;
						RegisterPanel.transform.Find ("email").GetComponent<UIInput> ().value = string.Empty;
				} else if (_name.Length < 5) {
						ShowPopUp ("Name is too short minimum 5 letters required.");
						RegisterPanel.transform.Find ("name").GetComponent<UIInput> ().value = string.Empty;
				} else if (System.Text.RegularExpressions.Regex.IsMatch (_email, @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$")) {
						ToggleLoading (true);
						FindObjectOfType<APIManager> ().CreateUser (_name, _email);
				} else {
					ShowPopUp ("Invalid Email.");
				}
		}

		/// <summary>
		/// Uses the login panel's email field; the same email pattern as Register decides whether
		/// the reset request is sent.
		/// </summary>
		void ForgotPassword ()
		{
				string _email = loginPanel.transform.Find ("email").GetComponent<UIInput> ().value.ToLower ();
				if (_email.Equals (string.Empty)) {
						ShowPopUp ("Please enter your email id.");
				} else if (System.Text.RegularExpressions.Regex.IsMatch (_email, @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$")) {
						ToggleLoading (true);
						FindObjectOfType<APIManager> ().ForgotPassword (_email);
				} else {
						ShowPopUp ("Invalid Email Syntax.");
				}
		}
		
		/// <summary>
		/// Only checks that both fields are filled; the current and new passwords go to the API
		/// unchanged, with Globals.userID.
		/// </summary>
		void ChangePassword ()
		{
				string _currentPassword = ChangePasswordPanel.transform.Find ("CurrentPassword").GetComponent<UIInput> ().value;
				string _newPassword = ChangePasswordPanel.transform.Find ("NewPassword").GetComponent<UIInput> ().value;
				
				if (_currentPassword.Equals (string.Empty) || _newPassword.Equals (string.Empty)) {
						ShowPopUp ("Please enter the password.");
				} else {
						ToggleLoading (true);
						FindObjectOfType<APIManager> ().ChangePassword (Globals.userID, _currentPassword, _newPassword);
				}
		}

		void RateYourApp ()
		{
		}

		/// <summary>
		/// The receiver comes from the typed name (lowercased) or the selected online player. If
		/// neither panel is open, the receiverName left from before is checked.
		/// </summary>
		void SendInviteToFriend ()
		{

				if (InviteFriendPanel.activeSelf) {

						Globals.receiverName = InviteFriendPanel.transform.Find ("Name").GetComponent<UIInput> ().value.ToLower ();

				} else if (OnLinePlayers.activeSelf) {

						Globals.receiverName = Globals.invitedOnlinePlayer;
				}

				if (Globals.receiverName.Equals (string.Empty)) {

						ShowPopUp ("Please enter the name.");

				} else  if (Globals.receiverName.ToLower ().Equals (Globals.userName.ToLower ().Replace (" ", string.Empty))) {
						ShowPopUp ("You can not invite yourself.");
						Debug.Log ("same name " + Globals.userName + "receiver name " + Globals.receiverName);
				} else {
						// A valid receiver opens the bet picker with isInvitation set, so
						// CheckBetAmount sends the bet through ValidateName instead of starting a
						// random match.
						PlaceBetPanel.SetActive (true);
						if (InviteFriendPanel.activeSelf) {
							InviteFriendPanel.SetActive (false);
						}

						if (OnLinePlayers.activeSelf) {
								OnLinePlayers.SetActive (false);
								UIOnlinePlayer.SetActive(false);
						}
						Globals.isInvitation = true;
						PlaceBetPanel.transform.Find ("Coins").Find ("Coin").GetComponent<UILabel> ().text = Globals.coins.ToString ();
				}
		}

		/// <summary>
		/// Reached from the shared popup's Purchase button; it closes the popup, lifts the input
		/// lock and hides the panels the prompt could have been raised from.
		/// </summary>
		void PurchaseButtonAction ()
		{
				
				Globals.isLevelDisable = false;
				LoginPopup.SetActive (false);
				PurchasePanel.SetActive (true);
				LandingPanel.SetActive (false);
				TournamentDetailsPanel.SetActive (false);

		}
		
		void LogoutUser ()
		{
				ToggleLoading (true);
				FindObjectOfType<APIManager> ().logout ();
		}
		
		/// <summary>
		/// Online play needs a login and at least 50 coins. Example: 49 coins opens the purchase
		/// prompt, 50 opens the opponent choice with the coin total shown.
		/// </summary>
		void PlayGameOnline ()
		{
				if (Globals.isLoggedin) {
						FindObjectOfType<APIManager> ().GetProfileDetails ();
						if (Globals.coins < 50) {
								ShowLoginPopUp ("Insufficient coins.\n Buy more coins from shop.", "Purchase");
						} else {
								if(FindObjectOfType<Connection> ()!=null){
									FindObjectOfType<Connection> ().UpdateYourRankToServer ();
								}
								Globals.GameType = Globals.Multiplayer;
								LandingPanel.SetActive (false);
								ChooseOpponentTypePanel.SetActive (true);
								ChooseOpponentTypePanel.transform.Find ("Coins").Find ("Label").Find ("Coin").GetComponent<UILabel> ().text = Globals.coins.ToString ();

						}
				} else {
						ShowLoginPopUp ("Please login to play online.", "Login");
				}
		}

		/// <summary>
		/// Requires a live SmartFox connection; it marks the Play press and asks for the tournament
		/// status, which TournamentWork acts on.
		/// </summary>
		void TournamentPlay ()
		{
			
				if (!FindObjectOfType<SFSManager> ().CheckConnectionStatus ()) {
						SetConnectionCheckPopUp ();
				} else {
						playClicked = true;
						ToggleLoading (true);
						FindObjectOfType<APIManager> ().GetTournamentStatus ();
				}
		}

		/// <summary>
		/// Status codes as handled here: 1 with a Play press loads the game scene as a tournament,
		/// 2 means ended, 0 means not started. playClicked is cleared after every call.
		/// </summary>
		public void TournamentWork ()
		{
				if (Globals.tournamentStatus == 1 && playClicked) {
						Globals.GameType = Globals.Tournament;
						SceneManager.LoadScene ("GameScene", LoadSceneMode.Single);
				} else if (Globals.tournamentStatus == 2) {
						if (Globals.language == Globals.Language.SWAHILI) {
								ShowPopUpMenu (Globals.tournamentName + "Shindano imekwisha");
						} else {
								ShowPopUpMenu ("Tournament has ended \n wait for new tournament");
						}
				} else if (Globals.tournamentStatus == 0) {
						ShowPopUpMenu ("Tournament has not started yet!");
				}
				playClicked = false;
		}

		/// <summary>
		/// Shows the loading overlay and loads a scene one second later through LoadScene.
		/// </summary>
		public void GamePlay ()
		{
				ToggleLoading (true);
				Invoke ("LoadScene", 1f);
		}
		
		/// <summary>
		/// An unauthorized error reloads the menu scene instead of the game scene, which is also
		/// how ManageLogout returns to the menu.
		/// </summary>
		void LoadScene ()
		{
				
				if(Globals.unAuthorizedError){
						SceneManager.LoadScene ("MenuScene", LoadSceneMode.Single);
				}else{
						SceneManager.LoadScene ("GameScene", LoadSceneMode.Single);
				}
		}
		
		/// <summary>
		/// The message text doubles as the key into Globals.messagesDic, so in Swahili an English
		/// string is swapped for its translation only when the key matches exactly. The popup hides
		/// itself after 4 seconds.
		/// </summary>
		public void ShowPopUp (string dataS)
		{	
				Debug.Log ("testing fo pop up text      " + dataS);
				if (Globals.messagesDic.ContainsKey (dataS) && Globals.language == Globals.Language.SWAHILI) {
						dataS = Globals.messagesDic [dataS];
						Debug.Log (dataS);
				}
				ToggleLoading (false);
				PopupPanel.gameObject.SetActive (true);
				PopupPanel.transform.Find ("popupmenu").Find ("msg").GetComponent<UILabel> ().text = dataS;
				PopupPanel.transform.Find ("popupmenu").Find ("msg").GetComponent<UILabel> ().gameObject.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				Invoke ("DisablePopUp", 4f);

		}

		/// <summary>
		/// Shows the popup that needs Okay, locking input until Okay clears isLevelDisable. The key
		/// "Gift" is special: it shows the winner gift title and image at a larger size, higher on
		/// the panel.
		/// </summary>
		public void ShowPopUpMenu (string messege)
		{	
				ToggleLoading (false);

				Globals.isLevelDisable = true;
				popUpMenu.SetActive (true);
				if (Globals.messagesDic.ContainsKey (messege) && Globals.language == Globals.Language.SWAHILI) {
						messege = Globals.messagesDic [messege];
				}
				if (messege.Equals ("Gift")) {

						popUpMenu.transform.Find ("msg").GetComponent<UILabel> ().text = "Winner Gift";
						if (Globals.language == Globals.Language.SWAHILI) {
								popUpMenu.transform.Find ("msg").GetComponent<UILabel> ().text = "Zawadi";
						}
						popUpMenu.transform.Find ("msg").GetComponent<UILabel> ().gameObject.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
						popUpMenu.transform.Find ("msg").GetComponent<UILabel> ().gameObject.transform.localPosition = new Vector3 (0f, 150f, 0f);
						GiftImage.SetActive (true);
				} else {
						popUpMenu.transform.Find ("msg").GetComponent<UILabel> ().text = messege;
						popUpMenu.transform.Find ("msg").GetComponent<UILabel> ().gameObject.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
						popUpMenu.transform.Find ("msg").GetComponent<UILabel> ().gameObject.transform.localPosition = new Vector3 (0f, 50f, 0f);
				}
		
		}
		
		void DisablePopUp ()
		{
				PopupPanel.gameObject.SetActive (false);
		}
		
		/// <summary>
		/// Copies name, coins and avatar from Globals into the landing, register and profile
		/// widgets. A coin total of 0 or less hides the score label, while its text is still set.
		/// </summary>
		public void SetValues ()
		{
				LandingPanel.transform.Find ("PP").Find ("ProfileButton").Find ("playerName").GetComponent<UILabel> ().text = Globals.userName.ToUpper ();
				if (Globals.coins <= 0) {
						LandingPanel.transform.Find ("PP").Find ("ProfileButton").Find ("Score").GetComponent<UILabel> ().enabled = false;
				} else {
						LandingPanel.transform.Find ("PP").Find ("ProfileButton").Find ("Score").GetComponent<UILabel> ().enabled = true;
				}
				LandingPanel.transform.Find ("PP").Find ("ProfileButton").Find ("Score").GetComponent<UILabel> ().text = Globals.coins.ToString ();
				LandingPanel.transform.Find ("PP").transform.Find ("ProfileButton").transform.Find ("Logo").GetComponent<UISprite> ().spriteName = Globals.avatarName;
				RegisterPanel.transform.Find ("Button").Find ("ProfilePic").GetComponent<UISprite> ().spriteName = Globals.avatarName;
				LandingPanel.transform.Find ("PP").transform.Find ("ProfileButton").transform.Find ("Logo").GetComponent<UISprite> ().transform.localPosition = new Vector3 (-1f, -1f, 0);
				LandingPanel.transform.Find ("PP").transform.Find ("ProfileButton").transform.Find ("Logo").GetComponent<UISprite> ().transform.localScale = new Vector3 (0.876f, 0.876f, 0.876f);

				//profile
				ProfilePanel.transform.Find ("Profile").transform.Find ("Button").transform.Find ("ProfilePic").GetComponent<UISprite> ().spriteName = Globals.avatarName;
		}

		/// <summary>
		/// The profile opens at once with the values already in Globals; the API refresh is only
		/// requested when logged in and online. Logout and change-password show only for logged-in
		/// players, and Login only for guests.
		/// </summary>
		void ShowProfile ()
		{
				if (Globals.isLoggedin && Application.internetReachability != NetworkReachability.NotReachable) {
						FindObjectOfType<APIManager> ().GetProfileDetails ();
				}
				
				ProfilePanel.SetActive (true);
				LandingPanel.SetActive (false);
				SetProfileData ();
				ProfilePanel.transform.Find ("LogoutButton").gameObject.SetActive (Globals.isLoggedin);
				ProfilePanel.transform.Find ("ChangePassword").gameObject.SetActive (Globals.isLoggedin);
				ProfilePanel.transform.Find ("LoginButton").gameObject.SetActive (!Globals.isLoggedin);
		}		

		/// <summary>
		/// A logged-in player always gets the shop panel; when offline a notice is shown over it.
		/// </summary>
		void ShowShop ()
		{
				
				if (Globals.isLoggedin) {
						PurchasePanel.transform.Find ("Coins").Find ("Label").Find ("Coin").GetComponent<UILabel> ().text = Globals.coins.ToString ();
						PurchasePanel.SetActive (true);
						LandingPanel.SetActive (false);
						if (!CheckNetConnectivity ()) {
								ShowPopUp ("Store Unavailable. You are Offline!");
						}
				} else {
						ShowLoginPopUp ("Please login to enter shop.", "Login");
				}
		}

		/// <summary>
		/// Hides landing and shows the chosen board with the loading overlay while the API fetches
		/// its rows. Guests get the login prompt.
		/// </summary>
		void ShowLeaderBoard (bool isTournament)
		{
			
				if (Globals.isLoggedin) {
						LandingPanel.SetActive (false);
						ToggleLoading (true);
						if (isTournament) {
							Debug.Log("get tournament leaderboard detials");
								TournamentDetailsPanel.gameObject.SetActive (false);
								FindObjectOfType<APIManager> ().GetTournamentLeaderboard ();
								TournamentLeaderboardPanel.SetActive (true);
						} else {
								FindObjectOfType<APIManager> ().GetRank ();
								LeaderboardPanel.SetActive (true);

						}
				} else {
						ShowLoginPopUp ("Please login to see the leaderboard.", "Login");
				}
		}
		
		/// <summary>
		/// Logged-in players go to TournamentGamePlay with the loading overlay; guests get the
		/// login prompt.
		/// </summary>
		void SetUpTournament ()
		{
				if (Globals.isLoggedin) {
						ToggleLoading (true);
						TournamentGamePlay ();
				} else {
						ShowLoginPopUp ("Please login to enter tournament.", "Login");
				}
		}

		/// <summary>
		/// Marks the game as a tournament and asks the API for its details; the result comes back
		/// through ShowTournamentDetails.
		/// </summary>
		void TournamentGamePlay ()
		{
				Globals.GameType = Globals.Tournament;
				panelType = MenuScreenHandler.PanelType.TOURNAMENT;
				LandingPanel.SetActive (false);
				FindObjectOfType<APIManager> ().GetTournamentDetails();
		}
		
		/// <summary>
		/// Clears the columns and hides every row strip. This must run before a refill because
		/// SettingLeaderBoard and SettingTournamentLeaderBoard append to the column text. Rows must
		/// be named BlackLine_0 up to one less than the child count.
		/// </summary>
		public void ClearFieldForLeaderBoard (bool isTournament)
		{
				if (isTournament) {
						TournamentLeaderboardPanel.transform.Find("ScoreBoard").transform.Find("Rank").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						TournamentLeaderboardPanel.transform.Find("ScoreBoard").transform.Find("UserName").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						TournamentLeaderboardPanel.transform.Find("ScoreBoard").transform.Find("Win").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						TournamentLeaderboardPanel.transform.Find("ScoreBoard").transform.Find("Lose").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						TournamentLeaderboardPanel.transform.Find("ScoreBoard").transform.Find("Draw").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						TournamentLeaderboardPanel.transform.Find("ScoreBoard").transform.Find("Points").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
		
						for(int i=0;i<TournamentLeaderboardPanel.transform.Find("BlackLineParent").transform.childCount;i++){
								TournamentLeaderboardPanel.transform.Find("BlackLineParent").transform.Find("BlackLine_"+i).GetComponent<UISprite>().spriteName = "Black Line";
								TournamentLeaderboardPanel.transform.Find("BlackLineParent").transform.Find("BlackLine_"+i).gameObject.SetActive(false);
						}
				} else {
						LeaderboardPanel.transform.Find("ScoreBoard").transform.Find("UserName").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						LeaderboardPanel.transform.Find("ScoreBoard").transform.Find("Level").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						LeaderboardPanel.transform.Find("ScoreBoard").transform.Find("Rank").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						LeaderboardPanel.transform.Find("ScoreBoard").transform.Find("Wins").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						LeaderboardPanel.transform.Find("ScoreBoard").transform.Find("Points").transform.Find("Txt").GetComponent<UILabel>().text = string.Empty;
						for(int i=0;i<LeaderboardPanel.transform.Find("BlackLineParent").transform.childCount;i++){
								
								LeaderboardPanel.transform.Find("BlackLineParent").transform.Find("BlackLine_"+i).GetComponent<UISprite>().spriteName = "Black Line";
								LeaderboardPanel.transform.Find("BlackLineParent").transform.Find("BlackLine_"+i).gameObject.SetActive(false);
						}
				}
		}
		
		/// <summary>
		/// The flag set here lets SetAvatar send the new picture to the API; the Back handling
		/// clears it.
		/// </summary>
		void SelectAvator ()
		{
				Globals.isSelectingProfilePicture = true;
				RegisterPanel.SetActive (false);
				ProfilePanel.SetActive (false);
				ProfilePicsPanel.SetActive (true);
		}
		
		/// <summary>
		/// Fills the profile labels. A guest in Swahili sees the guest word instead of the name.
		/// Coins and points from 0 to 9 get a leading zero, so 7 shows as "07", while 10 and
		/// negatives are shown as they are.
		/// </summary>
		public void SetProfileData ()
		{
				if (!Globals.isLoggedin && Globals.language == Globals.Language.SWAHILI) {
						ProfilePanel.transform.Find ("UserName").transform.Find ("Txt").GetComponent<UILabel> ().text = "  MGENI  ";
				} else {
						ProfilePanel.transform.Find ("UserName").transform.Find ("Txt").GetComponent<UILabel> ().text = Globals.userName.ToUpper ();
				}
				
				ProfilePanel.transform.Find ("UserCoins").transform.Find ("Txt").GetComponent<UILabel> ().text = Globals.coins.ToString ();
				if (Globals.coins < 10 && Globals.coins >= 0) {
						ProfilePanel.transform.Find ("UserCoins").transform.Find ("Txt").GetComponent<UILabel> ().text = "0" + Globals.coins.ToString ();
				}
				ProfilePanel.transform.Find ("UserPoints").transform.Find ("Txt").GetComponent<UILabel> ().text = Globals.points.ToString ();
				if (Globals.points < 10 && Globals.points >= 0) {
						ProfilePanel.transform.Find ("UserPoints").transform.Find ("Txt").GetComponent<UILabel> ().text = "0" + Globals.points.ToString ();
				}
				ProfilePanel.transform.Find ("UserWins").transform.Find ("Txt").GetComponent<UILabel> ().text = Globals.wins.ToString ();
				ProfilePanel.transform.Find ("UserLoss").transform.Find ("Txt").GetComponent<UILabel> ().text = Globals.loses.ToString ();
				ProfilePanel.transform.Find ("UserRank").transform.Find ("Txt").GetComponent<UILabel> ().text = Globals.rank.ToString ();
				ProfilePanel.transform.Find ("UserDraw").transform.Find ("Txt").GetComponent<UILabel> ().text = Globals.draws.ToString ();
				ProfilePanel.transform.Find ("TounamentWins").transform.Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentWins.ToString ();
				SetValues ();
		}
		
		/// <summary>
		/// With an unauthorized error, GamePlay leads to LoadScene, which reloads the menu scene.
		/// Otherwise every signed-in panel is closed, the login panel opens with its password
		/// cleared, and the general leaderboard is emptied.
		/// </summary>
		public void ManageLogout ()
		{
				//invitation section
				if (Globals.unAuthorizedError) {
						GamePlay ();
				} else {
						QuitPanel.SetActive (false);
						SettingPanel.SetActive (false);
						LandingPanel.SetActive (false);
						ProfilePanel.SetActive (false);
						loginPanel.SetActive (true);
						ClearField ("login");
						ClearFieldForLeaderBoard (false);
				}
		}
		
		/// <summary>
		/// Clears every "Selected" marker, then marks the child named by Globals.avatarName while
		/// the picker is open. The picture goes to the API only while a logged-in player is
		/// choosing one. All three avatar sprites are updated.
		/// </summary>
		void SetAvatar ()
		{
				for (int i = 0; i < ProfilePicsPanel.transform.Find("Profile").transform.childCount; i++) {
						GameObject _profilePic = ProfilePicsPanel.transform.Find ("Profile").transform.GetChild (i).gameObject;
						_profilePic.transform.Find ("Selected").gameObject.SetActive (false);
				}
				if (Globals.isLoggedin && Globals.isSelectingProfilePicture) {
						//update profile pic to api
						FindObjectOfType<APIManager> ().UpdateProfileDetails ("profilepic");
				}

				//Select Profile Panel , Panel 2 
				if (ProfilePicsPanel.activeSelf) {
						ProfilePicsPanel.transform.Find ("Profile").transform.Find (Globals.avatarName).transform.Find ("Selected").gameObject.SetActive (true);
				}
				ProfilePanel.transform.Find ("Profile").transform.Find ("Button").transform.Find ("ProfilePic").GetComponent<UISprite> ().spriteName = Globals.avatarName;
				LandingPanel.transform.Find ("PP").transform.Find ("ProfileButton").transform.Find ("Logo").GetComponent<UISprite> ().spriteName = Globals.avatarName;
				RegisterPanel.transform.Find ("Button").transform.Find ("ProfilePic").GetComponent<UISprite> ().spriteName = Globals.avatarName;
		}

		/// <summary>
		/// "login" clears only the password and keeps the email; "changePassword" also goes back to
		/// the profile panel. Any other name does nothing.
		/// </summary>
		public void ClearField (string panelName)
		{
				switch (panelName) {
				case "login":    
						loginPanel.transform.Find ("password").GetComponent<UIInput> ().value = string.Empty;
						loginPanel.transform.Find ("password").GetComponent<UIInput> ().label.password = false;
						break;
						
				case "changePassword":
						ChangePasswordPanel.transform.Find ("CurrentPassword").GetComponent<UIInput> ().value = string.Empty;
						ChangePasswordPanel.transform.Find ("CurrentPassword").GetComponent<UIInput> ().label.password = false;
						ChangePasswordPanel.transform.Find ("NewPassword").GetComponent<UIInput> ().value = string.Empty;
						ChangePasswordPanel.transform.Find ("NewPassword").GetComponent<UIInput> ().label.password = false;
						ProfilePanel.SetActive (true);
						ChangePasswordPanel.SetActive (false);
						break;
						
				case "invite":
						InviteFriendPanel.transform.Find ("Name").GetComponent<UIInput> ().value = string.Empty;
						break;
						
				case "register":
						RegisterPanel.transform.Find ("name").GetComponent<UIInput> ().value = string.Empty;
						RegisterPanel.transform.Find ("email").GetComponent<UIInput> ().value = string.Empty;
						break;
				}
		
		}

		/// <summary>
		/// Stops invitation polling while the prompt is up, shows the sender and bet with Accept
		/// and Decline, and declines on its own after 60 seconds.
		/// </summary>
		public void ShowInvitationReceived ()
		{
				CancelInvoke ("CheckInvitation");
				if (Globals.language == Globals.Language.ENGLISH) {
						ShowLoginPopUp ("You have been challenged by \n " + Globals.senderName + " with " + Globals.BetAmmount + " Coins !", "InviteAccept");
				} else {
						ShowLoginPopUp ("Umepigwa changamoto na  \n " + Globals.senderName + " kwa  " + Globals.BetAmmount + " sarafu !", "InviteAccept");
				}
				LandingPanel.SetActive (false);
				Invoke ("CancelInvite", 60f);
		
		}

		/// <summary>
		/// Cancels the pending 60-second call first, so a manual decline is not sent a second time.
		/// It then tells the API, restores landing and clears the room, invitation flag and sender.
		/// </summary>
		void CancelInvite ()
		{
				CancelInvoke ("CancelInvite");
				FindObjectOfType<APIManager> ().ConfirmInvitation ("DeclineInvite");
				Globals.InviteType = Globals.DeclineInvite;
				LoginPopup.SetActive (false);
				Globals.isLevelDisable = false;
				LandingPanel.SetActive (true);
				Globals.roomId = -1;
				Globals.isInvitation = false;
				Globals.senderName = string.Empty;
		}

		public void ShowTournamentDetails ()
		{
				StartCoroutine (ShowTournamentBoard ());
		}

		/// <summary>
		/// Waits a fixed 2.5 seconds after asking for the status and then reads the Globals that
		/// the answer is expected to have filled. A registered player gets their tournament stats;
		/// an unregistered player before the start (status 0) gets the details page; statuses 1 and
		/// 2 show popups.
		/// </summary>
		IEnumerator ShowTournamentBoard ()
		{
				FindObjectOfType<APIManager>().GetTournamentStatus();
				yield return new WaitForSeconds(2.5f);
				Debug.Log("success..2 ");

				if (Globals.isRegisterForTournament) {
						Debug.Log("success..3 ");
						Debug.Log (Globals.isRegisterForTournament + "___________" + Globals.tournamentStatus);

						FindObjectOfType<APIManager>().GetTournamentUserDetails();


				} else if (!Globals.isRegisterForTournament && Globals.tournamentStatus == 0) {
						Debug.Log ("checked.......");
						ToggleLoading (false);
						TournamentDetailsPanel.SetActive (true);
						if (TournamentDetailsPanel.transform.Find ("UserDetails").gameObject.activeSelf) {
								TournamentDetailsPanel.transform.Find ("UserDetails").gameObject.SetActive (false);
						}
						TournamentDetailsPanel.transform.Find ("Details").gameObject.SetActive (true);
						TournamentDetailsPanel.transform.Find ("Details").Find ("Name").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentName.ToString ();
						TournamentDetailsPanel.transform.Find ("Details").Find ("StartDate").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentStartDate.ToString ();
						TournamentDetailsPanel.transform.Find ("Details").Find ("EndDate").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentEndDate.ToString ();
						TournamentDetailsPanel.transform.Find ("Details").Find ("Reward").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentWinnerGiftName.ToString ();

						StartCoroutine (GetGiftImage (Globals.tournamentWinnerGiftImageLink));
				} else if (Globals.tournamentStatus == 1) {
						ShowPopUpMenu ("Tournament is already started");
						
				} else if (Globals.tournamentStatus == 2) {
					
						ShowPopUpMenu ("Tournament has ended \n wait for new tournament");

				} else {
						Debug.Log ("check error");
				}
		}

		/// <summary>
		/// Downloads the reward image. A null url or a download error leaves the previous sprite in
		/// place.
		/// </summary>
		IEnumerator GetGiftImage (string url)
		{
				if (url != null) {
						Debug.Log ("url image " + url);

						Texture2D profilePic = new Texture2D (512, 512, TextureFormat.Alpha8, false);

						
						WWW www = new WWW (url);
						yield return www;
						if (www.error != null) {
								Debug.Log ("error while download " + www.error);
								yield break;
						}
			

						www.LoadImageIntoTexture (profilePic);
			
						Debug.Log ("url image " + url + " texture " + www.texture);
						Texture2D gift = www.texture;// each read of texture makes a new one
						// The pivot (1,1) puts the sprite's origin at its top-right corner.
						GiftImage.GetComponent<Image> ().sprite = Sprite.Create (gift, new Rect (0, 0, gift.width, gift.height), new Vector2 (1f, 1f));
				} else {
						Debug.Log ("url is empty");
				}
		}

		/// <summary>
		/// Switches the details panel to the player's stats; the "00" format pads single digits, so
		/// 3 wins shows as "03".
		/// </summary>
		public void ShowUserTournamentDetails ()
		{
			Debug.Log("success..4 ");
				ToggleLoading (false);
				TournamentDetailsPanel.SetActive (true);
				TournamentDetailsPanel.transform.Find ("UserDetails").gameObject.SetActive (true);
				if (TournamentDetailsPanel.transform.Find ("Details").gameObject.activeSelf) {
						TournamentDetailsPanel.transform.Find ("Details").gameObject.SetActive (false);
				}

				TournamentDetailsPanel.transform.Find ("UserDetails").Find ("Name").Find ("Txt").GetComponent<UILabel> ().text = Globals.userName.ToString ();
				TournamentDetailsPanel.transform.Find ("UserDetails").Find ("Draw").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentMatchDraw.ToString ("00");
				TournamentDetailsPanel.transform.Find ("UserDetails").Find ("EndDate").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentEndDate.ToString ();
				TournamentDetailsPanel.transform.Find ("UserDetails").Find ("Win").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentMatchWin.ToString ("00");
				TournamentDetailsPanel.transform.Find ("UserDetails").Find ("Lose").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentMatchLose.ToString ("00");
				TournamentDetailsPanel.transform.Find ("UserDetails").Find ("Points").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentPoints.ToString ("00");
				TournamentDetailsPanel.transform.Find ("UserDetails").Find ("StartDate").Find ("Txt").GetComponent<UILabel> ().text = Globals.tournamentStartDate.ToString ();
		}

		/// <summary>
		/// Builds the lookup key from the chosen set, for example "CoinsSet_3" becomes
		/// "CoinsSet_3_coins", and passes the product id to the Purchaser on the object named
		/// "InappPurchase".
		/// </summary>
		public void PuchaseItem ()
		{
				if (CheckNetConnectivity ()) {
						Debug.Log ("item coins " + Globals.ItemsValue (Globals.purchaseItem + "_coins"));
						GameObject _inapp = GameObject.Find ("InappPurchase");
						_inapp.GetComponent<Purchaser> ().BuyProductID (Globals.ItemsValue (Globals.purchaseItem + "_coins"));
				} else {
						SetConnectionCheckPopUp ();
				}
		}
		
		/// <summary>
		/// Appends one row to each column label, so ClearFieldForLeaderBoard must run first. Index
		/// i above 10 is drawn on row 10 with the player's own rank. Example: i 3 shows rank "4" on
		/// BlackLine_3, while i 14 uses BlackLine_10 and Globals.myInitialRank. The player's own
		/// row gets the "Button 1" sprite.
		/// </summary>
		public void SettingLeaderBoard (string name, string rank, int wins, int points, int i)
		{
		
				LeaderboardPanel.transform.Find ("ScoreBoard").gameObject.SetActive (true);
				if (i > 10) {
						i = 10;
						LeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Rank").transform.Find ("Txt").GetComponent<UILabel> ().text += Globals.myInitialRank.ToString () + "\n\n";
			
				} else {
						LeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Rank").transform.Find ("Txt").GetComponent<UILabel> ().text += (i + 1).ToString () + "\n\n";
				}
		
				LeaderboardPanel.transform.Find ("BlackLineParent").Find ("BlackLine_" + i).gameObject.SetActive (true);
				if (name == Globals.userName) {
						LeaderboardPanel.transform.Find ("BlackLineParent").Find ("BlackLine_" + i).GetComponent<UISprite> ().spriteName = "Button 1";
				}
				
				
				LeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("UserName").transform.Find ("Txt").GetComponent<UILabel> ().text += name + "\n\n";
				LeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Level").transform.Find ("Txt").GetComponent<UILabel> ().text += rank + "\n\n";
				LeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Wins").transform.Find ("Txt").GetComponent<UILabel> ().text += wins.ToString () + "\n\n";
				LeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Points").transform.Find ("Txt").GetComponent<UILabel> ().text += points.ToString () + "\n\n";
		}

		/// <summary>
		/// Checks each row's active state by child position but clears it by the name BlackLine_i,
		/// so child order has to match the numbering.
		/// </summary>
		public void EmptyOnlinePlayerList(){
				for(int i =0; i < OnLinePlayers.transform.Find("BlackLineParent").transform.childCount;i++){
					if(OnLinePlayers.transform.Find("BlackLineParent").transform.GetChild(i).gameObject.activeSelf){
					Debug.Log("value of i "+i);
					OnLinePlayers.transform.Find("BlackLineParent").transform.Find("BlackLine_"+i).transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
					OnLinePlayers.transform.Find("BlackLineParent").transform.Find("BlackLine_"+i).transform.Find("Rank").GetComponent<UILabel>().text = string.Empty;
					OnLinePlayers.transform.Find("BlackLineParent").transform.GetChild(i).gameObject.SetActive(false);
					}
				}
				OnLinePlayers.transform.Find("Invite").gameObject.SetActive(false);
		}

		/// <summary>
		/// Passes the SmartFox player array straight to the InvitedOnlinePlayer component on
		/// UIOnlinePlayer.
		/// </summary>
		public void SetPlayerList(Sfs2X.Entities.Data.ISFSArray onlineData){
				UIOnlinePlayer.GetComponent<InvitedOnlinePlayer>().SetPlayersData(onlineData);
		}

		/// <summary>
		/// Tournament version of SettingLeaderBoard with the same row rules: appended text, index
		/// above 10 shown on row 10 with Globals.myTournamentInitialRank, and the player's own row
		/// highlighted.
		/// </summary>
		public void SettingTournamentLeaderBoard (string name, int win, int lose, int draw, int points, int i)
		{
		
				TournamentLeaderboardPanel.transform.Find ("ScoreBoard").gameObject.SetActive (true);
				if (i > 10) {
						i = 10;
						TournamentLeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Rank").transform.Find ("Txt").GetComponent<UILabel> ().text += Globals.myTournamentInitialRank.ToString () + "\n\n";
				} else {
						TournamentLeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Rank").transform.Find ("Txt").GetComponent<UILabel> ().text += (i + 1).ToString () + "\n\n";
				}
		
				TournamentLeaderboardPanel.transform.Find ("BlackLineParent").Find ("BlackLine_" + i).gameObject.SetActive (true);
				if (name == Globals.userName) {
						TournamentLeaderboardPanel.transform.Find ("BlackLineParent").Find ("BlackLine_" + i).GetComponent<UISprite> ().spriteName = "Button 1";
				}
				
				
				TournamentLeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("UserName").transform.Find ("Txt").GetComponent<UILabel> ().text += name + "\n\n";
				TournamentLeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Win").transform.Find ("Txt").GetComponent<UILabel> ().text += win.ToString () + "\n\n";
				TournamentLeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Lose").transform.Find ("Txt").GetComponent<UILabel> ().text += lose.ToString () + "\n\n";
				TournamentLeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Draw").transform.Find ("Txt").GetComponent<UILabel> ().text += draw.ToString () + "\n\n";
				TournamentLeaderboardPanel.transform.Find ("ScoreBoard").transform.Find ("Points").transform.Find ("Txt").GetComponent<UILabel> ().text += points.ToString () + "\n\n";
		}

		/// <summary>
		/// The local database is always updated; the API only when logged in.
		/// </summary>
		public void UpdateDataInDBAndApi (string fieldName)
		{
				FindObjectOfType<Db_Manager> ().updateProfileData (fieldName);
				if (Globals.isLoggedin) {
						FindObjectOfType<APIManager> ().UpdateProfileDetails (fieldName);
				}
		}
		
		/// <summary>
		/// Reuses one popup for several prompts by renaming its buttons' ButtonClicked names, which
		/// ObjectClicked then routes. Only Purchase and InviteAccept set the RemoveLogin button;
		/// the other events leave it as last set. The message is translated through messagesDic as
		/// in ShowPopUp.
		/// </summary>
		public void ShowLoginPopUp (string msg, string evt)
		{
				Globals.isLevelDisable = true;
				LoginPopup.SetActive (true);
				LoginPopup.transform.Find ("popupmenu").Find ("Label").transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
				if (Globals.messagesDic.ContainsKey (msg) && Globals.language == Globals.Language.SWAHILI) {
						Debug.Log ("+++++++++++++++++++++language" + Globals.messagesDic [msg]);
						msg = Globals.messagesDic [msg];
				}
				LoginPopup.transform.Find ("popupmenu").Find ("Label").GetComponent<UILabel> ().text = msg;
				Debug.Log ("+++++++++++++++++++++++++++++++++++++language---" + msg);
				if (evt.Equals ("LoggedOut")) {
						LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").GetComponent<ButtonClicked> ().buttonNameC = "LoggedOut";
						LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").Find ("Label").GetComponent<UILabel> ().text = "Logout";
						if (Globals.language == Globals.Language.SWAHILI) {
								LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").Find ("Label").GetComponent<UILabel> ().text = "Toka";
						}
				} else if (evt.Equals ("Purchase")) {
						LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").GetComponent<ButtonClicked> ().buttonNameC = "Purhcase";
						LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").Find ("Label").GetComponent<UILabel> ().text = "Purchase";
						if (Globals.language == Globals.Language.SWAHILI) {
								LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").Find ("Label").GetComponent<UILabel> ().text = "Nunua";
						}
						
						LoginPopup.transform.Find ("popupmenu").Find ("RemoveLogin").GetComponent<ButtonClicked> ().buttonNameC = "RemoveLogin";
						LoginPopup.transform.Find ("popupmenu").Find ("RemoveLogin").Find ("Label").GetComponent<UILabel> ().text = "Cancel";
						if (Globals.language == Globals.Language.SWAHILI) {
								LoginPopup.transform.Find ("popupmenu").Find ("RemoveLogin").Find ("Label").GetComponent<UILabel> ().text = "Futa";
						}
						// Opening the purchase prompt while an invitation is in progress declines
						// that invitation.
						if (Globals.isInvitation) {
								CancelInvite ();
						}
				} else if (evt.Equals ("InviteAccept")) {
						
						LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").GetComponent<ButtonClicked> ().buttonNameC = "AcceptInvite";
						LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").Find ("Label").GetComponent<UILabel> ().text = "Accept";
						if (Globals.language == Globals.Language.SWAHILI) {
								LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").Find ("Label").GetComponent<UILabel> ().text = "Sawa";
						}
						
						LoginPopup.transform.Find ("popupmenu").Find ("RemoveLogin").GetComponent<ButtonClicked> ().buttonNameC = "DeclineInvite";
						LoginPopup.transform.Find ("popupmenu").Find ("RemoveLogin").Find ("Label").GetComponent<UILabel> ().text = "Decline";
						if (Globals.language == Globals.Language.SWAHILI) {
								LoginPopup.transform.Find ("popupmenu").Find ("RemoveLogin").Find ("Label").GetComponent<UILabel> ().text = "Futa";
						}
				} else {
						LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").GetComponent<ButtonClicked> ().buttonNameC = "DirectToLogin";
						LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").Find ("Label").GetComponent<UILabel> ().text = "Login";
						if (Globals.language == Globals.Language.SWAHILI) {
								LoginPopup.transform.Find ("popupmenu").Find ("DirectToLogin").Find ("Label").GetComponent<UILabel> ().text = "Ingia";
						}
				}
		}
		
		/// <summary>
		/// Hides the stats section while the registration request runs.
		/// </summary>
		void RegisterTournamentNow ()
		{
				ToggleLoading (true);
				TournamentDetailsPanel.transform.Find ("UserDetails").gameObject.SetActive (false);
				FindObjectOfType<APIManager> ().RegisterForTournament ();
		}

		public void ShowChoosePanel (string dataShow)
		{
				ChoosePanel.SetActive (true);
				ChoosePanel.transform.Find ("ConnectingOverlay").Find ("ServerMsg").GetComponent<UILabel> ().text = dataShow;
				ChoosePanel.transform.Find ("ConnectingOverlay").Find ("ServerMsg").GetComponent<UILabel> ().gameObject.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		}
		
		/// <summary>
		/// Reports only whether the device has some network route, not whether the server answers.
		/// </summary>
		public bool CheckNetConnectivity ()
		{
				if (Application.internetReachability == NetworkReachability.NotReachable) {
						return false;
				} else {
						return true;
				}
		}

		/// <summary>
		/// Offline goes to the connection popup. Online blocks input, shows loading, replaces the
		/// Connection object and restores the landing panel 3 seconds later. DestroyImmediate
		/// removes the old object before the tag lookup, so a new one is created; a deferred
		/// Destroy would still be found in this frame.
		/// </summary>
		public void ShowConnectionRetryPopUp(){
				if (Application.internetReachability == NetworkReachability.NotReachable) {
						Debug.Log("Disconnected now" + Globals.IsGameStarted);
						FindObjectOfType<MenuScreenHandler> ().SetConnectionCheckPopUp ();
			
				} else {
					if (Application.internetReachability != NetworkReachability.NotReachable) {
							Debug.Log("connected now");
							Globals.isLevelDisable = true;
							ToggleLoading (true);
							if(FindObjectOfType<MenuScreenHandler>().ConnectionCheckPopUp.activeSelf){
									FindObjectOfType<MenuScreenHandler>().ConnectionCheckPopUp.SetActive(false);
							}

							Invoke("SettingConnectionOnRetry",3f);
							DestroyingConnectionHere();
							CreateConnectionObjectOnRetry();
					}
			
				}
		}

		/// <summary>
		/// Runs 3 seconds after a retry: closes the other panels, lifts the lock, shows landing and
		/// hides the loading overlay.
		/// </summary>
		void SettingConnectionOnRetry ()
		{
			SetVisiblityOfPanels(false);
			Globals.isLevelDisable = false;
			FindObjectOfType<MenuScreenHandler> ().SetVisiblityOfPanels (false);
			FindObjectOfType<MenuScreenHandler> ().LandingPanel.SetActive (true);
			ToggleLoading (false);
		}

		public void CreateConnectionObjectOnRetry ()
		{
				if (GameObject.FindGameObjectWithTag ("Connection") == null) {
						Instantiate (Resources.Load ("Connection/Connection"));
				}
		}

		/// <summary>
		/// Hides every listed panel that is open, checking each for null. Only true also hides
		/// LandingPanel and sets isLevelDisable, so the false form leaves landing as it is.
		/// </summary>
		public void SetVisiblityOfPanels (bool _value)
		{
				if (_value) {
					Debug.Log ("dssdLLLLLLLLLLLLLLLLL" + _value);
						Globals.isLevelDisable = true;
						if (LandingPanel != null) {
								if (LandingPanel.activeSelf) {
									LandingPanel.SetActive (false);
								}
						}	
				}
				

				if (loginMenuPanel != null) {
						if (loginMenuPanel.activeSelf) {
								loginMenuPanel.SetActive (false);
						}
				}
		
				if (loginPanel != null) {
						if (loginPanel.activeSelf) {
								loginPanel.SetActive (false);
						}
				}
		
				if (RegisterPanel != null) {
						if (RegisterPanel.activeSelf) {
								RegisterPanel.SetActive (false);
						}
				}
		
				if (TutorialPanel != null) {
						if (TutorialPanel.activeSelf) {
								TutorialPanel.SetActive (false);
						}
				}
		
				if (ChoosePanel != null) {
						if (ChoosePanel.activeSelf) {
								ChoosePanel.SetActive (false);
						}
				}
		
				if (TournamentDetailsPanel != null) {
						if (TournamentDetailsPanel.activeSelf) {
								TournamentDetailsPanel.SetActive (false);
						}
				}
		
				if (InviteFriendPanel != null) {
						if (InviteFriendPanel.activeSelf) {
								InviteFriendPanel.SetActive (false);
						}
				}
		
				if (PurchasePanel != null) {
						if (PurchasePanel.activeSelf) {
								PurchasePanel.SetActive (false);
						}
				}
		
				if (LeaderboardPanel != null) {
						if (LeaderboardPanel.activeSelf) {
								LeaderboardPanel.SetActive (false);
						}
				}
		
				if (ProfilePanel != null) {
						if (ProfilePanel.activeSelf) {
								ProfilePanel.SetActive (false);
						}
				}
		
				if (PlaceBetPanel != null) {
						if (PlaceBetPanel.activeSelf) {
								PlaceBetPanel.SetActive (false);
						}
				}
		
				if (OnLinePlayers != null) {
						if (OnLinePlayers.activeSelf) {
								OnLinePlayers.SetActive (false);
						}
				}
		
				if (ChoosePanel != null) {
						if (ChoosePanel.activeSelf) {
								ChoosePanel.SetActive (false);
						}
				}
		
				if (OnLinePlayers != null) {
						if (OnLinePlayers.activeSelf) {
								OnLinePlayers.SetActive (false);
						}
				}
		
				if (UIOnlinePlayer != null) {
						if (UIOnlinePlayer.activeSelf) {
								UIOnlinePlayer.SetActive (false);
						}
				}
		}

		/// <summary>
		/// Clears the screen, destroys the Connection object (which also stops invitation polling),
		/// shows the connection popup and disconnects the SmartFox manager.
		/// </summary>
		public void SetConnectionCheckPopUp(){
				SetVisiblityOfPanels(true);
				DestroyingConnectionHere ();
				ConnectionCheckPopUp.SetActive(true);
			Debug.Log("off-------------");
			 SettingSmartfoxNull();
			
	    }

		/// <summary>
		/// Since the Connection object has already been removed with DestroyImmediate, the second
		/// check only reaches another Connection if one is still in the scene.
		/// </summary>
		void SettingSmartfoxNull(){
		
			if (FindObjectOfType<SFSManager> () != null) {
					FindObjectOfType<SFSManager> ().DisconnecteFromServer ();
			}
			if (FindObjectOfType<Connection> () != null) {
					FindObjectOfType<Connection> ().DisconnecteFromServer ();
			}

	    }

		/// <summary>
		/// DestroyImmediate takes effect at once, so FindObjectOfType and tag lookups later in the
		/// same frame no longer see the object.
		/// </summary>
		void DestroyingConnectionHere ()
		{
				if (FindObjectOfType<Connection> () != null) {
						DestroyImmediate (FindObjectOfType<Connection> ().gameObject);
				}
				CancelInvoke ("CheckInvitation");
		}

}

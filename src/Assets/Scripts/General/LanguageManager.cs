/*
 * Rewrites the visible captions of the game's menu panels to match Globals.language. It uses fixed
 * English strings when the value equals Globals.Language.ENGLISH and a second fixed set for any
 * other value. Each panel is a GameObject field assigned in the Unity inspector, and one method
 * per panel reaches its labels by Transform.Find on a child name and GetChild on a sibling index,
 * then assigns UILabel.text, or UnityEngine.UI Text.text on two panels. AllLanguageChanges runs
 * the per-panel methods in a fixed sequence, and OnStart runs SettingPanelLanguageChange before
 * that sweep. Every method reads Globals.language at the moment it runs, so the language must be
 * set before calling; some methods also write Globals.userName or switch which of two prebuilt
 * children is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

/// <summary>
/// Keeps no language state of its own, so any method can be called again after the language changes
/// and will simply overwrite the previous captions. All lookups are by child name and sibling
/// index. Renaming or reordering children of these panels in the scene therefore changes which
/// object receives a caption, or makes a lookup throw.
/// </summary>
public class LanguageManager : MonoBehaviour {

	//refernces

	public GameObject LandingPanel;

	/// <summary>
	/// Only SettingPanelLanguageChange uses this reference. That method is not part of
	/// AllLanguageChanges, so these captions change only through a direct call or through OnStart.
	/// </summary>
	public GameObject SettingPanel;

	public GameObject LeaderBoardPanel;

	public GameObject LoginMenuPanel;

	public GameObject FeedbackPopUPPanel;

	public GameObject TournamentDetailsPanel;

	public GameObject ProfilePanel;

	public GameObject RegisterPanel;

	public GameObject PurchasePanel;

	public GameObject ProfilePicsPanel;

	public GameObject LoginPanel;

	public GameObject ChangePasswordPanel;

	public GameObject QuitPanel;

	public GameObject ChooseOpponent;

	public GameObject InviteFriendPanel;

	public GameObject LoginPopup;

	public GameObject BettingPanel;

	public GameObject OnlinePlayerPanel;

	public GameObject SingleBtnPopUp;

	/// <summary>
	/// Separate reference from SettingPanel; the full sweep localises only this object's header
	/// caption, through SettingPanelForLanguageChangeForStarting.
	/// </summary>
	public GameObject SettingPanelForLanguage;

	/// <summary>
	/// Captions under this object are UnityEngine.UI Text components rather than UILabel, so its
	/// method uses GetComponent&lt;Text&gt;.
	/// </summary>
	public GameObject ConnectionCheck;

	public GameObject FeedbackTextPanel;

	public GameObject LoadingText;

	public GameObject TournamentLeaderBoard;

	/// <summary>
	/// Also uses UnityEngine.UI Text, for the three column headings under its "Heading" child.
	/// </summary>
	public GameObject ScrollerOnlinePlayerList;

	public GameObject AppVersionPanel;


	/// <summary>
	/// Runs the settings panel update first, which also sets Globals.userName for a guest, and then
	/// the full panel sweep. If a referenced panel is unassigned or a lookup misses, the exception
	/// stops here and every later panel keeps its old captions.
	/// </summary>
	void OnStart () {

		SettingPanelLanguageChange ();
		AllLanguageChanges ();
	}

	/// <summary>
	/// Calls each per-panel method once, in the listed order, with no try/catch. An unassigned
	/// field, a missing child name or an out-of-range child index in one method leaves every later
	/// panel untranslated. Each method writes only under its own field's object.
	/// SettingPanelLanguageChange is not in this list, so the settings panel's Music, Sounds, Card
	/// Type and Language captions and the guest Globals.userName are not refreshed by this sweep.
	/// To support a new panel, add a field, a method and a call here.
	/// </summary>
	public void AllLanguageChanges(){


		LandingPanelLanguageChange ();
		LeaderBoardPanelLanguageChange ();
		LoginMenuPanelLanguageChange ();
		FeedbackPopUPPanelLanguageChange ();
		TournamentDetailsPanelLanguageChange ();
		ProfilePanelLanguageChange ();
		RegisterPanelLanguageChange ();
		PurchasePanelLanguageChange ();
		ProfilePicsPanelLanguageChange ();
		LoginPanelLanguageChange ();
		ChangePasswordPanelLanguageChange ();
		QuitPanelLanguageChange ();
		ChooseOpponentLanguageChange ();
		InviteFriendPanelLanguageChange ();
		LoginPopupLanguageChange ();
		BettingPanelLanguageChange ();
		OnlinePlayerPanelLanguageChange ();
		SingleBtnPopUpLanguageChange ();
		SettingPanelForLanguageChangeForStarting ();
		ConnectionCheckPanelLanguageChange ();
		FeedbackTextPanelLanguageChange ();
		LoadingTextLanguageChange ();
		TournamentLeaderBoardLanguageChange ();
		ScrollerOnlinePlayerListChange ();
		AppVersionPanelLanguageChange ();
	}

	/// <summary>
	/// Sets the update prompt message and the caption in the second child of the "Yes" button.
	/// transform.transform is the same Transform as transform. The messages contain \n and \t, so
	/// the label shows several lines, and its size in the scene has to fit them.
	/// </summary>
	public void AppVersionPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			AppVersionPanel.transform.transform.Find ("msg").GetComponent<UILabel> ().text = "New Version \n\t\t\tAvailable";
			AppVersionPanel.transform.transform.Find ("Yes").GetChild (1).GetComponent<UILabel> ().text = "Download";
		} else {
			Debug.Log ("sdadasdsa");
			AppVersionPanel.transform.transform.Find ("msg").GetComponent<UILabel> ().text = "Toleo jipya \n linapatikana.\nTafadhali pakua";
			AppVersionPanel.transform.transform.Find ("Yes").GetChild (1).GetComponent<UILabel> ().text = "Pankua";

		}


	}

	/// <summary>
	/// The "Heading" row needs at least three children, in the order number, rank, name: child 0
	/// gets the number caption, child 1 the rank caption and child 2 the name caption. Each line
	/// repeats the Find, so a missing "Heading" child throws on the first line.
	/// </summary>
	public void ScrollerOnlinePlayerListChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			ScrollerOnlinePlayerList.transform.Find ("Heading").transform.GetChild (0).GetComponent<Text> ().text = "Number";
			ScrollerOnlinePlayerList.transform.Find ("Heading").transform.GetChild (1).GetComponent<Text> ().text = "Rank";
			ScrollerOnlinePlayerList.transform.Find ("Heading").transform.GetChild (2).GetComponent<Text> ().text = "Name";
		} else {
			ScrollerOnlinePlayerList.transform.Find ("Heading").transform.GetChild (0).GetComponent<Text> ().text = "Namba";
			ScrollerOnlinePlayerList.transform.Find ("Heading").transform.GetChild (1).GetComponent<Text> ().text = "Nafasi";
			ScrollerOnlinePlayerList.transform.Find ("Heading").transform.GetChild (2).GetComponent<Text> ().text = "Jina";

		}


	}


	/// <summary>
	/// Writes to the first child of "BottomRight"; the trailing space in both strings is part of
	/// the shown text.
	/// </summary>
	public void LoadingTextLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			LoadingText.transform.Find ("BottomRight").GetChild(0).GetComponent<UILabel>().text = "LOADING... ";
		} else {
			LoadingText.transform.Find ("BottomRight").GetChild(0).GetComponent<UILabel>().text = "KUPAKIA... ";

		}


	}



	/// <summary>
	/// Only the caption of the send button (second child of "Send") changes; any text typed into
	/// the feedback field is not touched.
	/// </summary>
	public void FeedbackTextPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			FeedbackTextPanel.transform.Find ("Send").GetChild (1).GetComponent<UILabel> ().text = "Send Feedback";
		} else {
			FeedbackTextPanel.transform.Find ("Send").GetChild (1).GetComponent<UILabel> ().text = "Tuma Maoni";

		}


	}

	/// <summary>
	/// Only the header caption is localised for this object, reached as Header, then child 0, then
	/// child 0.
	/// </summary>
	public void SettingPanelForLanguageChangeForStarting(){

		if (Globals.language == Globals.Language.ENGLISH) {
			SettingPanelForLanguage.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "Language";
		} else {
			SettingPanelForLanguage.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "Lugha";

		}


	}




	/// <summary>
	/// Ten buttons are found by name. For "PracticeMode", "Tournament" and "Singleplayer" the
	/// caption is the button's second child; the others use child 0 of child 0. A button built with
	/// a different layout needs its index path changed here. "InviteFriend" and "InviteFriendOff"
	/// get the same caption, so whichever of the two is shown reads the same.
	/// </summary>
	public void LandingPanelLanguageChange(){
		if (Globals.language == Globals.Language.ENGLISH) {



			LandingPanel.transform.transform.Find ("Setting").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "SETTINGS";
			LandingPanel.transform.transform.Find ("Tutorial").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "TUTORIAL";
			LandingPanel.transform.transform.Find ("Rateus").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "FEEDBACK";
			LandingPanel.transform.transform.Find ("PracticeMode").GetChild (1).GetComponent<UILabel> ().text = "Practice Mode";
			LandingPanel.transform.transform.Find ("InviteFriend").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "INVITE";
			LandingPanel.transform.transform.Find ("LeaderBoard").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "LEADERBOARD";
			LandingPanel.transform.transform.Find ("Shop").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "SHOP";
			LandingPanel.transform.transform.Find ("Tournament").GetChild (1).GetComponent<UILabel> ().text ="Tournament";
			LandingPanel.transform.transform.Find ("Singleplayer").GetChild (1).GetComponent<UILabel> ().text = "Head To Head";
			LandingPanel.transform.transform.Find ("InviteFriendOff").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "INVITE";
			// The player name label is rewritten only for a guest. When Globals.isLoggedin is true
			// the label keeps the name already in it, so switching language never overwrites a
			// logged-in player's name. The path PP, ProfileButton, playerName is resolved entirely
			// by name.
			if (!Globals.isLoggedin) {
				
				LandingPanel.transform.Find ("PP").Find ("ProfileButton").Find ("playerName").GetComponent<UILabel> ().text = "GUEST USER";
			}


		}else{
 
			LandingPanel.transform.transform.Find ("Setting").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "PANGILIO";
			LandingPanel.transform.transform.Find ("Tutorial").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "MAFUNDISHO";
			LandingPanel.transform.transform.Find ("Rateus").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "MAONI";
			LandingPanel.transform.transform.Find ("PracticeMode").GetChild (1).GetComponent<UILabel> ().text = "MAZOEZI";
			LandingPanel.transform.transform.Find ("InviteFriend").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "KARIBISHA";
			LandingPanel.transform.transform.Find ("LeaderBoard").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "MABIGWA";
			LandingPanel.transform.transform.Find ("Shop").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "NUNUA";
			LandingPanel.transform.transform.Find ("Tournament").GetChild (1).GetComponent<UILabel> ().text ="MASHINDANO";
			LandingPanel.transform.transform.Find ("Singleplayer").GetChild (1).GetComponent<UILabel> ().text = "ANA KWA ANA";
			LandingPanel.transform.transform.Find ("InviteFriendOff").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "KARIBISHA";
			// Same guest-only rule as the English branch.
			if (!Globals.isLoggedin) {

				LandingPanel.transform.Find ("PP").Find ("ProfileButton").Find ("playerName").GetComponent<UILabel> ().text = "MGENI";
			}

				}
	
	}

	/// <summary>
	/// Besides the five captions, this writes the shared Globals.userName when nobody is logged in.
	/// Code that later reads Globals.userName for a guest therefore gets the guest name in the
	/// current language, while a logged-in user's name is left alone. "Music", "Sounds", "CardType"
	/// and "Language" carry their UILabel directly, with no child index.
	/// </summary>
	public void SettingPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			SettingPanel.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "Setting";
			SettingPanel.transform.Find ("Music").GetComponent<UILabel> ().text = "Music";
			SettingPanel.transform.Find ("Sounds").GetComponent<UILabel> ().text = "Sounds";
			SettingPanel.transform.Find ("CardType").GetComponent<UILabel> ().text = "Card Type";
			SettingPanel.transform.Find ("Language").GetComponent<UILabel> ().text = "Language";
			if (!Globals.isLoggedin) {

				Globals.userName = "Guest User";
			}
		} else {
			SettingPanel.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "PANGILIO";
			SettingPanel.transform.Find ("Music").GetComponent<UILabel> ().text = "Muziki";
			SettingPanel.transform.Find ("Sounds").GetComponent<UILabel> ().text = "Sauti";
			SettingPanel.transform.Find ("CardType").GetComponent<UILabel> ().text = "karata Sitaha";
			SettingPanel.transform.Find ("Language").GetComponent<UILabel> ().text = "Lugha";
			if (!Globals.isLoggedin) {

				Globals.userName = "MGENI";
			}
		}
			
	
	}

	/// <summary>
	/// "ScoreBoard" column headings are matched by index 0 to 4, in the order rank, name, level,
	/// won, points. Inserting a child before them in the scene shifts every heading by one.
	/// </summary>
	public void LeaderBoardPanelLanguageChange(){
	
		if (Globals.language == Globals.Language.ENGLISH) {
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (0).GetComponent<UILabel> ().text = "Rank";
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (1).GetComponent<UILabel> ().text = "NAME";
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (2).GetComponent<UILabel> ().text = "Level";
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (3).GetComponent<UILabel> ().text = "Won";
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (4).GetComponent<UILabel> ().text = "Points";
			LeaderBoardPanel.transform.Find ("Header").GetChild (0).GetChild(0).GetComponent<UILabel> ().text = "LEADERBOARD";
		} else {
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (0).GetComponent<UILabel> ().text = "Nafasi";
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (1).GetComponent<UILabel> ().text = "Jina";
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (2).GetComponent<UILabel> ().text = "Kiwango";
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (3).GetComponent<UILabel> ().text = "Shinda";
			LeaderBoardPanel.transform.Find ("ScoreBoard").GetChild (4).GetComponent<UILabel> ().text = "Alama";
			LeaderBoardPanel.transform.Find ("Header").GetChild (0).GetChild(0).GetComponent<UILabel> ().text = "MABIGWA";
		}

	}

	/// <summary>
	/// Each button caption is the second child of the named button, while "OR_Label" carries its
	/// UILabel directly.
	/// </summary>
	public void LoginMenuPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			LoginMenuPanel.transform.Find ("OR_Label").GetComponent<UILabel> ().text = "OR";
			LoginMenuPanel.transform.Find ("MainLogin").GetChild (1).GetComponent<UILabel> ().text = "LOGIN";
			LoginMenuPanel.transform.Find ("Register").GetChild (1).GetComponent<UILabel> ().text = "REGISTER";
			LoginMenuPanel.transform.Find ("Playasguest").GetChild (1).GetComponent<UILabel> ().text = "PLAY AS GUEST";				
		} else {
			LoginMenuPanel.transform.Find ("OR_Label").GetComponent<UILabel> ().text = "AU";
			LoginMenuPanel.transform.Find ("MainLogin").GetChild (1).GetComponent<UILabel> ().text = "INGIA";
			LoginMenuPanel.transform.Find ("Register").GetChild (1).GetComponent<UILabel> ().text = "JISAJILI";
			LoginMenuPanel.transform.Find ("Playasguest").GetChild (1).GetComponent<UILabel> ().text = "CHEZA KAMA MGENI";
		}
			
	
	}

	/// <summary>
	/// Under "popupmenu", child 1 is the title label, and children 2 and 3 are buttons whose second
	/// child holds the caption. Child 0 is not touched.
	/// </summary>
	public void FeedbackPopUPPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			FeedbackPopUPPanel.transform.Find ("popupmenu").GetChild (1).GetComponent<UILabel> ().text = "FEEDBACK";
			FeedbackPopUPPanel.transform.Find ("popupmenu").GetChild (2).GetChild (1).GetComponent<UILabel> ().text = "Via Email";
			FeedbackPopUPPanel.transform.Find ("popupmenu").GetChild (3).GetChild (1).GetComponent<UILabel> ().text = "Rate App";
		} else {
			FeedbackPopUPPanel.transform.Find ("popupmenu").GetChild (1).GetComponent<UILabel> ().text = "MAONI";
			FeedbackPopUPPanel.transform.Find ("popupmenu").GetChild (2).GetChild (1).GetComponent<UILabel> ().text = "KWA BARUA PAPE";
			FeedbackPopUPPanel.transform.Find ("popupmenu").GetChild (3).GetChild (1).GetComponent<UILabel> ().text = "UPE SIFA MCHEZO";
		}
			

	}

	/// <summary>
	/// The header is swapped between two prebuilt children instead of having its text changed:
	/// child 0 is shown for English and child 1 otherwise. Each branch sets both children, so
	/// exactly one is active after the call. Children 6 and 7 of "Details" are swapped the same
	/// way. Child 3 of "Details" and child 8 of "UserDetails" are left as they are.
	/// </summary>
	public void TournamentDetailsPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			TournamentDetailsPanel.transform.Find ("Header").GetChild (0).gameObject.SetActive (true);
			TournamentDetailsPanel.transform.Find ("Header").GetChild (1).gameObject.SetActive (false);
			TournamentDetailsPanel.transform.Find ("Details").GetChild (0).GetComponent<UILabel> ().text = "Name:";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (1).GetComponent<UILabel> ().text = "Start Date:";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (2).GetComponent<UILabel> ().text = "End Date:";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (4).GetComponent<UILabel> ().text = "Reward:";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (4).GetComponent<UILabel> ().text = "Reward:";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (5).GetChild (1).GetComponent<UILabel> ().text = "Register";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (6).gameObject.SetActive (true);
			TournamentDetailsPanel.transform.Find ("Details").GetChild (7).gameObject.SetActive (false);
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (0).GetComponent<UILabel> ().text = "Name:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (1).GetComponent<UILabel> ().text = "Won:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (2).GetComponent<UILabel> ().text = "Lost:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (3).GetComponent<UILabel> ().text = "Draw:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (4).GetComponent<UILabel> ().text = "Points:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (5).GetComponent<UILabel> ().text = "Start Date:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (6).GetComponent<UILabel> ().text = "End Date:";
			// Child 7 of "UserDetails" is a button whose caption is its second child; child 9
			// holds the leaderboard caption two levels down.
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (7).GetChild (1).GetComponent<UILabel> ().text = "PLAY";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (9).GetChild (0).GetChild(0).GetComponent<UILabel> ().text = "LEADERBOARD";

		} else {
			TournamentDetailsPanel.transform.Find ("Header").GetChild (0).gameObject.SetActive (false);
			TournamentDetailsPanel.transform.Find ("Header").GetChild (1).gameObject.SetActive (true);
			TournamentDetailsPanel.transform.Find ("Details").GetChild (0).GetComponent<UILabel> ().text = "Jina:";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (1).GetComponent<UILabel> ().text = "Tarehe ya Kuanza:";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (2).GetComponent<UILabel> ().text = "Tarehe ya Mwisho:";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (4).GetComponent<UILabel> ().text = "Zawadi:";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (5).GetChild (1).GetComponent<UILabel> ().text = "JISAJILI";
			TournamentDetailsPanel.transform.Find ("Details").GetChild (6).gameObject.SetActive (false);
			TournamentDetailsPanel.transform.Find ("Details").GetChild (7).gameObject.SetActive (true);
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (0).GetComponent<UILabel> ().text = "Jina:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (1).GetComponent<UILabel> ().text = "Shinda:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (2).GetComponent<UILabel> ().text = "Shindwa:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (3).GetComponent<UILabel> ().text = "Suluhu:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (4).GetComponent<UILabel> ().text = "Alama:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (5).GetComponent<UILabel> ().text = "Tarehe ya Kuanza:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (6).GetComponent<UILabel> ().text = "Tarehe ya Mwisho:";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (9).GetChild (0).GetChild(0).GetComponent<UILabel> ().text = "MABIGWA";
			TournamentDetailsPanel.transform.Find ("UserDetails").GetChild (7).GetChild (1).GetComponent<UILabel> ().text = "Cheza";
		}
			

	}

	/// <summary>
	/// The header caption is Header, then child 0, then child 0. "ScoreBoard" children 0 to 5 are
	/// rank, name, won, lost, draw and points, in that order.
	/// </summary>
	public void TournamentLeaderBoardLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
		TournamentLeaderBoard.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "TOURNAMENT LEADERBOARD";
		TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (0).GetComponent<UILabel> ().text = "Rank";
		TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (1).GetComponent<UILabel> ().text = "Name";
		TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (2).GetComponent<UILabel> ().text = "Won";
		TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (3).GetComponent<UILabel> ().text = "Lost";
		TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (4).GetComponent<UILabel> ().text = "Draw";
		TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (5).GetComponent<UILabel> ().text = "Points";
		} else {
			TournamentLeaderBoard.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "Kiongozi wa Mashindano";
			TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (0).GetComponent<UILabel> ().text = "Nafasi";
			TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (1).GetComponent<UILabel> ().text = "Jina";
			TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (2).GetComponent<UILabel> ().text = "Shinda";
			TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (3).GetComponent<UILabel> ().text = "Shindwa";
			TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (4).GetComponent<UILabel> ().text = "Suluhu";
			TournamentLeaderBoard.transform.Find ("ScoreBoard").GetChild (5).GetComponent<UILabel> ().text = "Alama";
		}
	

	}


	/// <summary>
	/// Eleven labels are set by name. "LogoutButton", "ChangePassword" and "Profile" hold their
	/// captions two levels down, and "Profile" uses child 2 of its first child rather than child 1.
	/// The change-password caption contains \n, so it shows on two lines.
	/// </summary>
	public void ProfilePanelLanguageChange(){
	
		if (Globals.language == Globals.Language.ENGLISH) {
			ProfilePanel.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "MY PROFILE";
			ProfilePanel.transform.Find ("UserRank").GetComponent<UILabel> ().text = "Rank:";
			ProfilePanel.transform.Find ("UserWins").GetComponent<UILabel> ().text = "Won:";
			ProfilePanel.transform.Find ("UserLoss").GetComponent<UILabel> ().text = "Lost:";
			ProfilePanel.transform.Find ("UserDraw").GetComponent<UILabel> ().text = "Draw:";
			ProfilePanel.transform.Find ("UserPoints").GetComponent<UILabel> ().text = "Points:";
			ProfilePanel.transform.Find ("UserCoins").GetComponent<UILabel> ().text = "Coins:";
			ProfilePanel.transform.Find ("TounamentWins").GetComponent<UILabel> ().text = "Rewards:";
			ProfilePanel.transform.Find ("LogoutButton").GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "LOGOUT";
			ProfilePanel.transform.Find ("ChangePassword").GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "CHANGE \n PASSWORD";
			ProfilePanel.transform.Find ("Profile").GetChild (0).GetChild (2).GetComponent<UILabel> ().text = "EDIT";
			// The "LoginButton" caption is looked up only for a guest. For a logged-in player that
			// child is never searched, so it need not be present in that state.
			if (!Globals.isLoggedin) {
				Debug.Log ("neo test for not log in case----------------");
				ProfilePanel.transform.Find ("LoginButton").GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "LOGIN";
			}

		} else {
			ProfilePanel.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "WASIFU WANGU";
			ProfilePanel.transform.Find ("UserRank").GetComponent<UILabel> ().text = "Kiwango:";
			ProfilePanel.transform.Find ("UserWins").GetComponent<UILabel> ().text = "Shinda:";
			ProfilePanel.transform.Find ("UserLoss").GetComponent<UILabel> ().text = "Shindwa:";
			ProfilePanel.transform.Find ("UserDraw").GetComponent<UILabel> ().text = "Suluhu:";
			ProfilePanel.transform.Find ("UserPoints").GetComponent<UILabel> ().text = "Alama:";
			ProfilePanel.transform.Find ("UserCoins").GetComponent<UILabel> ().text = "Sarafu:";
			ProfilePanel.transform.Find ("TounamentWins").GetComponent<UILabel> ().text = "Zawadi:";
			ProfilePanel.transform.Find ("LogoutButton").GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "TOKA";
			ProfilePanel.transform.Find ("ChangePassword").GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "BADILISHA \n NENOSIRI";
			ProfilePanel.transform.Find ("Profile").GetChild (0).GetChild (2).GetComponent<UILabel> ().text = "BADILISHA";

			if (!Globals.isLoggedin) {
				ProfilePanel.transform.Find ("LoginButton").GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "INGIA";
			}
		}
			

	
	}

	/// <summary>
	/// The second children of "name" and "email" are the input hint labels. The agreement text is
	/// swapped rather than retranslated: child 0 of "AgrrementText" is shown for English and child
	/// 1 otherwise, and both are set on every call.
	/// </summary>
	public void RegisterPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {

		RegisterPanel.transform.Find ("name").GetChild (1).GetComponent<UILabel> ().text = "name";
		RegisterPanel.transform.Find ("email").GetChild (1).GetComponent<UILabel> ().text = "email";
		RegisterPanel.transform.Find ("Button").GetChild (2).GetComponent<UILabel> ().text = "Edit";
		RegisterPanel.transform.Find ("AgrrementText").GetChild (0).gameObject.SetActive (true);
		RegisterPanel.transform.Find ("AgrrementText").GetChild (1).gameObject.SetActive (false);
		RegisterPanel.transform.Find ("Register").GetChild (1).GetComponent<UILabel> ().text = "REGISTER";
		} else {
			RegisterPanel.transform.Find ("name").GetChild (1).GetComponent<UILabel> ().text = "Jina";
			RegisterPanel.transform.Find ("email").GetChild (1).GetComponent<UILabel> ().text = "Barua papa";
			RegisterPanel.transform.Find ("Button").GetChild (2).GetComponent<UILabel> ().text = "Badilisha";
			RegisterPanel.transform.Find ("AgrrementText").GetChild (0).gameObject.SetActive (false);
			RegisterPanel.transform.Find ("AgrrementText").GetChild (1).gameObject.SetActive (true);
			RegisterPanel.transform.Find ("Register").GetChild (1).GetComponent<UILabel> ().text = "JISAJILI";

		}
			

	}

	/// <summary>
	/// Under "PurchaseItems", children 0, 3 and 5 get the coins caption in their first child.
	/// Children 2 to 5 get a discount note in their third child, rising from 10% to 40% in steps of
	/// 10. Child 1 is not written at all. The discount figures are literal text and are not derived
	/// from any price value here.
	/// </summary>
	public void PurchasePanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			PurchasePanel.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text="PURCHASE";
			PurchasePanel.transform.Find ("Coins").GetChild (0).GetComponent<UILabel> ().text="Coins :";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (0).GetChild (0).GetComponent<UILabel> ().text="Coins";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (3).GetChild (0).GetComponent<UILabel> ().text="Coins";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (5).GetChild (0).GetComponent<UILabel> ().text="Coins";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (2).GetChild (2).GetComponent<UILabel> ().text="(10% off)";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (3).GetChild (2).GetComponent<UILabel> ().text="(20% off)";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (4).GetChild (2).GetComponent<UILabel> ().text="(30% off)";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (5).GetChild (2).GetComponent<UILabel> ().text="(40% off)";
		} else {
			PurchasePanel.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text="NUNUA";
			PurchasePanel.transform.Find ("Coins").GetChild (0).GetComponent<UILabel> ().text="Sarafu : ";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (0).GetChild (0).GetComponent<UILabel> ().text="Sarafu";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (3).GetChild (0).GetComponent<UILabel> ().text="Sarafu";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (5).GetChild (0).GetComponent<UILabel> ().text="Sarafu";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (2).GetChild (2).GetComponent<UILabel> ().text="(Punguzo 10%)";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (3).GetChild (2).GetComponent<UILabel> ().text="(Punguzo 20%)";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (4).GetChild (2).GetComponent<UILabel> ().text="(Punguzo 30%)";
			PurchasePanel.transform.Find ("PurchaseItems").GetChild (5).GetChild (2).GetComponent<UILabel> ().text="(Punguzo 40%)";
		}
			

	}
	/// <summary>
	/// Single header label, child 0 of "HeaderBox".
	/// </summary>
	public void ProfilePicsPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			ProfilePicsPanel.transform.Find ("HeaderBox").GetChild (0).GetComponent<UILabel> ().text = "Select  Profile  Pic";
		} else {
			ProfilePicsPanel.transform.Find ("HeaderBox").GetChild (0).GetComponent<UILabel> ().text = "Chagua Picha ya Wasifu";
		}
			
	}

	/// <summary>
	/// Each of the four named objects holds its caption or input hint as its second child.
	/// </summary>
	public void LoginPanelLanguageChange(){
	
		if (Globals.language == Globals.Language.ENGLISH) {
			LoginPanel.transform.Find ("email").GetChild (1).GetComponent<UILabel> ().text = "email";
			LoginPanel.transform.Find ("password").GetChild (1).GetComponent<UILabel> ().text = "password";
			LoginPanel.transform.Find ("Login").GetChild (1).GetComponent<UILabel> ().text = "LOGIN";
			LoginPanel.transform.Find ("Forgotpassword").GetChild (1).GetComponent<UILabel> ().text = "Forgot Password";
		} else {
			LoginPanel.transform.Find ("email").GetChild (1).GetComponent<UILabel> ().text = "barua pepe";
			LoginPanel.transform.Find ("password").GetChild (1).GetComponent<UILabel> ().text = "nenosiri";
			LoginPanel.transform.Find ("Login").GetChild (1).GetComponent<UILabel> ().text = "INGIA";
			LoginPanel.transform.Find ("Forgotpassword").GetChild (1).GetComponent<UILabel> ().text = "Sahau Nenosiri";
		}
			

	}

	/// <summary>
	/// Follows the same second-child pattern as the login panel, for the two password hints and the
	/// button.
	/// </summary>
	public void ChangePasswordPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			ChangePasswordPanel.transform.Find ("CurrentPassword").GetChild (1).GetComponent<UILabel> ().text = "Current Password";
			ChangePasswordPanel.transform.Find ("NewPassword").GetChild (1).GetComponent<UILabel> ().text = "New Password";
			ChangePasswordPanel.transform.Find ("ChangeButton").GetChild (1).GetComponent<UILabel> ().text = "CHANGE";
		} else {
			ChangePasswordPanel.transform.Find ("CurrentPassword").GetChild (1).GetComponent<UILabel> ().text = "Unda nenoiri";
			ChangePasswordPanel.transform.Find ("NewPassword").GetChild (1).GetComponent<UILabel> ().text = "Nenosiri jipya";
			ChangePasswordPanel.transform.Find ("ChangeButton").GetChild (1).GetComponent<UILabel> ().text = "BADILISHA";
		}
			

	}

	/// <summary>
	/// Under "popupmenu", child 0 is the question, and children 1 and 2 are the yes and no buttons.
	/// Each button's second child gets text, and its first and third children are swapped: child 0
	/// is active for English and child 2 otherwise, with both set on every call.
	/// </summary>
	public void QuitPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			QuitPanel.transform.Find ("popupmenu").GetChild (0).GetComponent<UILabel> ().text = "Are you sure?";
			QuitPanel.transform.Find ("popupmenu").GetChild (1).GetChild (1).GetComponent<UILabel> ().text = "Yes";
			QuitPanel.transform.Find ("popupmenu").GetChild (2).GetChild (1).GetComponent<UILabel> ().text = "No";

			QuitPanel.transform.Find ("popupmenu").GetChild (1).GetChild (0).gameObject.SetActive (true);
			QuitPanel.transform.Find ("popupmenu").GetChild (1).GetChild (2).gameObject.SetActive (false);
			QuitPanel.transform.Find ("popupmenu").GetChild (2).GetChild (0).gameObject.SetActive (true);
			QuitPanel.transform.Find ("popupmenu").GetChild (2).GetChild (2).gameObject.SetActive (false);

		} else {
			QuitPanel.transform.Find ("popupmenu").GetChild (0).GetComponent<UILabel> ().text = "UNA UHAKIKA?";
			QuitPanel.transform.Find ("popupmenu").GetChild (1).GetChild (1).GetComponent<UILabel> ().text = "NDIO";
			QuitPanel.transform.Find ("popupmenu").GetChild (2).GetChild (1).GetComponent<UILabel> ().text = "HAPANA";

			QuitPanel.transform.Find ("popupmenu").GetChild (1).GetChild (0).gameObject.SetActive (false);
			QuitPanel.transform.Find ("popupmenu").GetChild (1).GetChild (2).gameObject.SetActive (true);
			QuitPanel.transform.Find ("popupmenu").GetChild (2).GetChild (0).gameObject.SetActive (false);
			QuitPanel.transform.Find ("popupmenu").GetChild (2).GetChild (2).gameObject.SetActive (true);			
		}
			

	}

	/// <summary>
	/// The header swaps child 0 and child 1, like the tournament panel. The "OnlinePlayerList"
	/// caption sits two levels down and the others one. The captions use \n and leading spaces to
	/// lay out two lines.
	/// </summary>
	public void ChooseOpponentLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			ChooseOpponent.transform.Find ("Header").GetChild (0).gameObject.SetActive(true);
			ChooseOpponent.transform.Find ("Header").GetChild (1).gameObject.SetActive(false);

			ChooseOpponent.transform.Find ("Coins").GetChild (0).GetComponent<UILabel> ().text = "Coins :";
			ChooseOpponent.transform.Find ("Random").GetChild (1).GetComponent<UILabel> ().text = "RANDOM";
			ChooseOpponent.transform.Find ("Invitefriend").GetChild (1).GetComponent<UILabel> ().text = "  INVITE \n FRIEND";
			ChooseOpponent.transform.Find ("OnlinePlayerList").GetChild(0).GetChild(0).GetComponent<UILabel> ().text = " ONLINE \n PLAYERS";
		} else {
			ChooseOpponent.transform.Find ("Header").GetChild (0).gameObject.SetActive(false);
			ChooseOpponent.transform.Find ("Header").GetChild (1).gameObject.SetActive(true);
			ChooseOpponent.transform.Find ("Coins").GetChild (0).GetComponent<UILabel> ().text = "Sarafu :";
			ChooseOpponent.transform.Find ("Random").GetChild (1).GetComponent<UILabel> ().text = "NA YEYOTE";
			ChooseOpponent.transform.Find ("Invitefriend").GetChild (1).GetComponent<UILabel> ().text = "KARIBISHA \nRAFIKI";
			ChooseOpponent.transform.Find ("OnlinePlayerList").GetChild(0).GetChild(0).GetComponent<UILabel> ().text = "Wachezaji wa \n Mtandaoni";
		}
			

	}

	/// <summary>
	/// "Invite" has its caption in child 1, and its children 0 and 2 are swapped: child 0 is active
	/// for English and child 2 otherwise. The non-English branch activates child 2 before
	/// deactivating child 0, and the end state is the same either way.
	/// </summary>
	public void InviteFriendPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			InviteFriendPanel.transform.Find ("Invite").GetChild (1).GetComponent<UILabel> ().text = "Invite";
			InviteFriendPanel.transform.Find ("Name").GetChild (1).GetComponent<UILabel> ().text = "Enter name...";
			InviteFriendPanel.transform.Find ("HeaderBox").GetChild (0).GetComponent<UILabel> ().text = "Send Invite";
			InviteFriendPanel.transform.Find ("Invite").GetChild (0).gameObject.SetActive (true);
			InviteFriendPanel.transform.Find ("Invite").GetChild (2).gameObject.SetActive (false);
		} else {
			InviteFriendPanel.transform.Find ("Invite").GetChild (1).GetComponent<UILabel> ().text = "Alika Rafiki Yako";
			InviteFriendPanel.transform.Find ("Name").GetChild (1).GetComponent<UILabel> ().text = "Jina...";
			InviteFriendPanel.transform.Find ("Invite").GetChild (2).gameObject.SetActive (true);
			InviteFriendPanel.transform.Find ("Invite").GetChild (0).gameObject.SetActive (false);
			InviteFriendPanel.transform.Find ("HeaderBox").GetChild (0).GetComponent<UILabel> ().text = "Tuma Mwaliko";
			}
			

	}

	/// <summary>
	/// Under "popupmenu", child 3 is the cancel button and child 2 the login button, each with its
	/// caption as its second child. The popup's message text is not set here.
	/// </summary>
	public void LoginPopupLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			LoginPopup.transform.Find ("popupmenu").GetChild (3).GetChild (1).GetComponent<UILabel> ().text = "Cancel";
			LoginPopup.transform.Find ("popupmenu").GetChild (2).GetChild (1).GetComponent<UILabel> ().text = "Login";
		} else {
			LoginPopup.transform.Find ("popupmenu").GetChild (3).GetChild (1).GetComponent<UILabel> ().text = "Futa";
			LoginPopup.transform.Find ("popupmenu").GetChild (2).GetChild (1).GetComponent<UILabel> ().text = "Ingia";
			Debug.Log ("changeeee");

		}
			

	}

	/// <summary>
	/// Sets the header, the coin balance prefix, the tip line and the select button caption; the
	/// coin amount itself is not written here.
	/// </summary>
	public void BettingPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			BettingPanel.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "Play For Coins";
			BettingPanel.transform.Find ("Coins").GetChild (0).GetComponent<UILabel> ().text = "Coins :";
			BettingPanel.transform.Find ("Tips").GetChild (0).GetComponent<UILabel> ().text = "Select how many coins to play for";
			BettingPanel.transform.Find ("BetSelectBtn").GetChild(1).GetComponent<UILabel> ().text = "Select";
		} else {
			BettingPanel.transform.Find ("Header").GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "Cheza kwa Sarafu";
			BettingPanel.transform.Find ("Coins").GetChild (0).GetComponent<UILabel> ().text = "Sarafu :";
			BettingPanel.transform.Find ("Tips").GetChild (0).GetComponent<UILabel> ().text = "Chagua sarafu ngapi kuchezia";
			BettingPanel.transform.Find ("BetSelectBtn").GetChild(1).GetComponent<UILabel> ().text = "Chagua";
		}
			

	}

	/// <summary>
	/// The header swaps child 0 and child 1; the non-English "Invite" caption ends with a space.
	/// </summary>
	public void OnlinePlayerPanelLanguageChange(){
	
		if (Globals.language == Globals.Language.ENGLISH) {
			OnlinePlayerPanel.transform.Find ("Header").GetChild (0).gameObject.SetActive(true);
			OnlinePlayerPanel.transform.Find ("Header").GetChild (1).gameObject.SetActive(false);
			OnlinePlayerPanel.transform.Find ("Invite").GetChild (1).GetComponent<UILabel> ().text="INVITE";
		} else {
			OnlinePlayerPanel.transform.Find ("Header").GetChild (0).gameObject.SetActive(false);
			OnlinePlayerPanel.transform.Find ("Header").GetChild (1).gameObject.SetActive(true);
			OnlinePlayerPanel.transform.Find ("Invite").GetChild (1).GetComponent<UILabel> ().text="Alika ";
		}
			
	}


	/// <summary>
	/// Only the caption of the "Okay" button, its second child, changes; the popup's message is not
	/// set here.
	/// </summary>
	public void SingleBtnPopUpLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			SingleBtnPopUp.transform.Find ("Okay").GetChild (1).GetComponent<UILabel> ().text = "ok";
		} else {
			SingleBtnPopUp.transform.Find ("Okay").GetChild (1).GetComponent<UILabel> ().text = "Sawa";
		}
			

	}


	/// <summary>
	/// Both labels are UnityEngine.UI Text components, reached as BG then Msg, and as BG then Okay
	/// then child 0. If a Text component is missing, GetComponent returns null and the assignment
	/// throws, stopping the sweep before AppVersionPanelLanguageChange.
	/// </summary>
	public void ConnectionCheckPanelLanguageChange(){

		if (Globals.language == Globals.Language.ENGLISH) {
			ConnectionCheck.transform.Find ("BG").Find ("Msg").GetComponent<Text> ().text="You are Offline";
			ConnectionCheck.transform.Find ("BG").Find("Okay").GetChild(0).GetComponent<Text> ().text="Okay";
		} else {
			ConnectionCheck.transform.Find ("BG").Find ("Msg").GetComponent<Text> ().text = "Wewe uko nje ya mtandao";
			ConnectionCheck.transform.Find ("BG").Find("Okay").GetChild(0).GetComponent<Text> ().text="Sawa";			}
			

	}







}

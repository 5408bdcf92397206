// The engine's part of the start: the two scenes and the Connection prefab, as the game's scripts look
// them up (the real classes on the objects their look-ups and public fields name). No game logic here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when the engine loads it, through builders registered by name. It
/// hands the game scripts their objects by reflection over their fields, so renaming a script field
/// changes which object gets looked up.
/// </summary>
public static class Scenes
{
	// Buttons of the menu, under "UI Root": a path whose last part is the button's name, or path=name;
	// path=- only makes the object, so that the children that the scripts count by index come in order.
	static readonly string[] menuButtons = {
		"loginMenuPanel/OR_Label=-", "loginMenuPanel/MainLogin", "loginMenuPanel/Register", "loginMenuPanel/Playasguest", "loginMenuPanel/Setting2",
		"loginMenuPanel/languageSelector/english=ENGLISH", "loginMenuPanel/languageSelector/swahili=SWAHILI",
		"loginPanel/email=-", "loginPanel/password=-", "loginPanel/Login", "loginPanel/Forgotpassword", "loginPanel/Back",
		"RegisterPanel/name=-", "RegisterPanel/email=-", "RegisterPanel/Button=AddAvatar", "RegisterPanel/Register=SubRegister",
		"RegisterPanel/RegisterCheckBoxOff", "RegisterPanel/RegisterCheckBoxOn", "RegisterPanel/Back",
		"LandingPanel/PP/ProfileButton", "LandingPanel/PP/ShopButton=Shop", "LandingPanel/Setting", "LandingPanel/Tutorial", "LandingPanel/Rateus=RateUs",
		"LandingPanel/PracticeMode=AI", "LandingPanel/InviteFriend=FacebookInvite", "LandingPanel/InviteFriendOff=FacebookInvite",
		"LandingPanel/LeaderBoard=Leaderboard", "LandingPanel/Shop", "LandingPanel/Tournament", "LandingPanel/Singleplayer=SinglePlayer",
		"SettingPanel/MusicOn", "SettingPanel/MusicOff", "SettingPanel/SoundsOn", "SettingPanel/SoundsOff", "SettingPanel/Red", "SettingPanel/Blue",
		"SettingPanel/english=ENGLISH", "SettingPanel/swahili=SWAHILI", "SettingPanel/FacebookLogout", "SettingPanel/Policy", "SettingPanel/Condition", "SettingPanel/OfficialRules",
		"SettingPanel/Back", "SettingPanelLanguage/english=ENGLISH", "SettingPanelLanguage/swahili=SWAHILI", "SettingPanelLanguage/Back",
		"popUpMenu/msg=-", "popUpMenu/Okay", "LoginPopup/popupmenu/Label=-", "LoginPopup/popupmenu/Icon=-",
		"LoginPopup/popupmenu/DirectToLogin", "LoginPopup/popupmenu/RemoveLogin",
		"QuitPanel/popupmenu/msg=-", "QuitPanel/popupmenu/Yes=YesLogout", "QuitPanel/popupmenu/No",
		"ProfilePanel/Profile/Button=EditAvatar", "ProfilePanel/LogoutButton=Logout", "ProfilePanel/ChangePassword", "ProfilePanel/LoginButton=MainLogin",
		"ProfilePanel/Back", "ProfilePicsPanel/Back", "ChangePasswordPanel/ChangeButton=ChangeYourPassword", "ChangePasswordPanel/Back",
		"PurchasePanel/PurchaseItems/CoinsSet_1", "PurchasePanel/PurchaseItems/CoinsSet_2", "PurchasePanel/PurchaseItems/CoinsSet_3",
		"PurchasePanel/PurchaseItems/CoinsSet_4", "PurchasePanel/PurchaseItems/CoinsSet_5", "PurchasePanel/PurchaseItems/CoinsSet_6", "PurchasePanel/Back",
		"LeaderboardPanel/Back", "TournamentLeaderboardPanel/Back",
		"TournamentDetailsPanel/Details/Name=-", "TournamentDetailsPanel/Details/StartDate=-", "TournamentDetailsPanel/Details/EndDate=-",
		"TournamentDetailsPanel/Details/WinnerGiftLink", "TournamentDetailsPanel/Details/Reward=-", "TournamentDetailsPanel/Details/Register=RegisterTournament",
		"TournamentDetailsPanel/Details/CheckBoxOff", "TournamentDetailsPanel/Details/CheckBoxOn",
		"TournamentDetailsPanel/UserDetails/Name=-", "TournamentDetailsPanel/UserDetails/Win=-", "TournamentDetailsPanel/UserDetails/Lose=-",
		"TournamentDetailsPanel/UserDetails/Draw=-", "TournamentDetailsPanel/UserDetails/Points=-", "TournamentDetailsPanel/UserDetails/StartDate=-",
		"TournamentDetailsPanel/UserDetails/EndDate=-", "TournamentDetailsPanel/UserDetails/Play=PlayTournament",
		"TournamentDetailsPanel/UserDetails/TournamentLeaderboard",
		"TournamentDetailsPanel/Back",
		"FeedbackPopup/popupmenu/Icon=-", "FeedbackPopup/popupmenu/Title=-", "FeedbackPopup/popupmenu/SendMail", "FeedbackPopup/popupmenu/RateApp",
		"FeedbackPopup/CloseFeedback", "FeedbackTextPanel/Feedback=-", "FeedbackTextPanel/Send=SendFeedback", "FeedbackTextPanel/BackFromFeedback",
		"ChooseOpponentTypePanel/Random", "ChooseOpponentTypePanel/Invitefriend=InviteFriendForPlay",
		"ChooseOpponentTypePanel/OnlinePlayerList=OnLinePlayerList", "ChooseOpponentTypePanel/Back",
		"PlaceBetPanel/BetSelectBtn", "PlaceBetPanel/Back", "InviteFriendPanel/Invite=SendInvite", "InviteFriendPanel/Back",
		"OnLinePlayers/Invite=SendInvite", "OnLinePlayers/Refresh=OnLinePlayerListRefresh", "OnLinePlayers/Back",
		"VersionControlPopUp/msg=-", "VersionControlPopUp/Yes=DownloadApp", "ConnectionRetry/Retry=ConnectionRetry",
	};

	/// <summary>
	/// Paths under each tutorial panel. The menu gives both language panels these names, while the
	/// game scene uses its own list with names ending in 2.
	/// </summary>
	static readonly string[] tutorialButtons = {
		"GameRulesSlides/Details=-", "GameRulesSlides/Footer/Left=LeftClick", "GameRulesSlides/Footer/Right=RightClick",
		"GameRulesSlides/CardValuesBtn", "GameRulesSlides/CardValues/CardValuesBackBtn", "SkipBtn", "TutorialToggle", "GameRulesToggle",
	};

	// The menu handler's fields that are parts of a panel, not panels of their own.
	static readonly string[] menuParts = {
		"InvitefriendOff=LandingPanel/InviteFriendOff", "InviteFriendOn=LandingPanel/InviteFriend", "ShopButton=LandingPanel/PP/ShopButton",
		"musicToggleOn=SettingPanel/MusicOn", "musicToggleOff=SettingPanel/MusicOff", "soundToggleOn=SettingPanel/SoundsOn",
		"soundToggleOff=SettingPanel/SoundsOff", "CheckOn=TournamentDetailsPanel/Details/CheckBoxOn", "CheckOff=TournamentDetailsPanel/Details/CheckBoxOff",
		"RegisterCheckOn=RegisterPanel/RegisterCheckBoxOn", "RegisterCheckOff=RegisterPanel/RegisterCheckBoxOff", "GiftImage=TournamentDetailsPanel/GiftImage",
		"CardValuesPanel_English=TutorialPanel_English/GameRulesSlides/CardValues", "CardValuesPanel_Swahili=TutorialPanel_Swahili/GameRulesSlides/CardValues",
		"HowToPalyPanel_English=TutorialPanel_English/GameRulesSlides/Details", "HowToPalyPanel_Swahili=TutorialPanel_Swahili/GameRulesSlides/Details",
		"FooterPanel_English=TutorialPanel_English/GameRulesSlides/Footer", "FooterPanel_Swahili=TutorialPanel_Swahili/GameRulesSlides/Footer",
	};

	// LanguageManager's panels are the handler's: its field = the handler's field.
	static readonly string[] languagePanels = {
		"LoginMenuPanel=loginMenuPanel", "LoginPanel=loginPanel", "LeaderBoardPanel=LeaderboardPanel", "FeedbackPopUPPanel=FeedbackPopup",
		"ChooseOpponent=ChooseOpponentTypePanel", "BettingPanel=PlaceBetPanel", "OnlinePlayerPanel=OnLinePlayers", "SingleBtnPopUp=popUpMenu",
		"SettingPanelForLanguage=SettingPanelLanguage", "ConnectionCheck=ConnectionCheckPopUp", "LoadingText=LoadingPopUp",
		"TournamentLeaderBoard=TournamentLeaderboardPanel", "ScrollerOnlinePlayerList=UIOnlinePlayer", "AppVersionPanel=VersionControlPopUp",
	};

	/// <summary>
	/// Runs on every Host.Start. The scene builders run later, when their scene is loaded. The
	/// Connection prefab is set up now: it is tagged so scripts can look it up, and its serverName
	/// is the host that Host.Start listens on.
	/// </summary>
	public static void Register (string sfsHost)
	{
		Engine.RegisterScene ("MenuScene", BuildMenu);
		Engine.RegisterScene ("GameScene", BuildGame);
		GameObject connection = Resources.Prefab ("Connection/Connection");
		connection.tag = "Connection";
		Set (connection.AddComponent<Connection> (), "serverName", sfsHost);
		connection.AddComponent<SFSManager> ();
	}

	static void Set (object target, string field, object value)
	{
		// Reaches public and private instance fields. A name with no such field leaves f null, so
		// SetValue throws.
		FieldInfo f = target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		f.SetValue (target, value);
	}

	/// <summary>
	/// Without a parent the object is a root, and Host.Show walks it as the top of a tree.
	/// </summary>
	static GameObject Make (string name, string tag = null, Transform parent = null)
	{
		GameObject g = new GameObject (name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent;
		return g;
	}

	/// <summary>
	/// Each entry is "path" or "path=name", relative to root. "loginPanel/Login" gets the name
	/// Login, "LandingPanel/PP/ShopButton=Shop" gets Shop, and "loginPanel/email=-" is looked up
	/// but gets no ButtonClicked.
	/// </summary>
	static void Buttons (Transform root, string[] table)
	{
		foreach (string entry in table) {
			string[] parts = entry.Split ('=');
			Transform t = root.Find (parts [0]);
			string name = parts.Length > 1 ? parts [1] : parts [0].Split ('/').Last ();
			if (name != "-") t.gameObject.AddComponent<ButtonClicked> ().buttonNameC = name;
		}
	}

	/// <summary>
	/// Objects that both scenes build first: the camera tagged MainCamera with an AudioSource, a
	/// separate Sound source, and the Db_Manager.
	/// </summary>
	static void Common ()
	{
		GameObject camera = Make ("Main Camera", "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		Make ("Sound").AddComponent<AudioSource> ();
		Make ("Db_Manager").AddComponent<Db_Manager> ();
	}

	/// <summary>
	/// Order matters here. Objects under UI Root come into being in the order they are first looked
	/// up, and the LanguageManager step reads handler fields that must already be set.
	/// </summary>
	static void BuildMenu ()
	{
		Common ();
		Make ("FacebookObject").AddComponent<FacebookInvite> ();
		Make ("InappPurchase").AddComponent<Purchaser> ();
		Make ("APIManager", "Apimanager").AddComponent<APIManager> ();
		Make ("PushNotificationHandler").AddComponent<PushNotificationHandler> ();
		Make ("SceneFade").AddComponent<SceneFade> ().fadeTexture = new Texture2D (1, 1);
		Transform ui = Make ("UI Root").transform;

		// the tournament's details in the order that LanguageManager labels them by index; 6 and 7 it shows by language (what they hold is not in the code)
		foreach (string detail in new[] { "Name", "StartDate", "EndDate", "WinnerGiftLink", "Reward", "Register", "English", "Swahili", "CheckBoxOff", "CheckBoxOn" })
			ui.Find ("TournamentDetailsPanel/Details/" + detail);
		MenuScreenHandler handler = Make ("MenuScreenHandler").AddComponent<MenuScreenHandler> ();
		// Each public GameObject field takes the object at its menuParts path, or at its own name
		// under UI Root if it has no entry. For example, CheckOn gets
		// TournamentDetailsPanel/Details/CheckBoxOn, while RegisterPanel gets RegisterPanel.
		foreach (FieldInfo f in typeof (MenuScreenHandler).GetFields ().Where (f => f.FieldType == typeof (GameObject))) {
			string path = Mapped (menuParts, f.Name);
			GameObject g = ui.Find (path).gameObject;
			// Only the fields named as their own path, the panels, start hidden here. Parts taken
			// from menuParts keep their state, which is why CheckOn and RegisterCheckOn are hidden
			// separately below.
			if (path == f.Name) g.SetActive (false);
			f.SetValue (handler, g);
		}
		Buttons (ui, menuButtons);
		foreach (string tutorial in new[] { "TutorialPanel_English", "TutorialPanel_Swahili" }) {
			Buttons (ui.Find (tutorial), tutorialButtons);
			Pages (ui.Find (tutorial));
		}
		// Avatars 01 to 13 without 10, twelve in all. ToString("00") pads the number, so i = 7
		// gives the path and the button name "07".
		for (int i = 1; i <= 13; i++) {
			if (i == 10) continue;
			Transform avatar = ui.Find ("ProfilePicsPanel/Profile/" + i.ToString ("00"));
			avatar.gameObject.AddComponent<ButtonClicked> ().buttonNameC = i.ToString ("00");
			avatar.Find ("Selected").gameObject.AddComponent<UISprite> ().spriteName = "Selected";
		}
		handler.LogoPanel.AddComponent<UISprite> ().spriteName = "Logo";
		// Start state: the unticked boxes show, and the register and invite buttons and the gift
		// image are hidden. These lines use the handler's fields, so they must follow the field
		// loop.
		handler.CheckOn.SetActive (false);
		handler.RegisterCheckOn.SetActive (false);
		handler.RegisterPanel.transform.Find ("Register").gameObject.SetActive (false);
		handler.TournamentDetailsPanel.transform.Find ("Details/Register").gameObject.SetActive (false);
		handler.OnLinePlayers.transform.Find ("Invite").gameObject.SetActive (false);
		handler.GiftImage.SetActive (false);
		handler.GiftImage.AddComponent<Image> ();
		// These eight text fields get a UIInput, which type sets and Show prints as input "...".
		foreach (string input in new[] { "loginPanel/email", "loginPanel/password", "RegisterPanel/name", "RegisterPanel/email",
			"ChangePasswordPanel/CurrentPassword", "ChangePasswordPanel/NewPassword", "InviteFriendPanel/Name", "FeedbackTextPanel/Feedback" })
			ui.Find (input).gameObject.AddComponent<UIInput> ();
		handler.PlaceBetPanel.transform.Find ("SelectedBet").gameObject.AddComponent<UILabel> ().text = "50";

		// Must follow the handler's field loop. Each LanguageManager GameObject field copies the
		// handler's field of the same name, or the one languagePanels maps it to; for example,
		// BettingPanel gets the handler's PlaceBetPanel.
		LanguageManager language = handler.gameObject.AddComponent<LanguageManager> ();
		foreach (FieldInfo f in typeof (LanguageManager).GetFields ().Where (f => f.FieldType == typeof (GameObject))) {
			f.SetValue (language, Field (handler, Mapped (languagePanels, f.Name)));
		}

		// the list of players online: a row that InvitedOnlinePlayer copies, and where the rows go
		InvitedOnlinePlayer online = handler.UIOnlinePlayer.AddComponent<InvitedOnlinePlayer> ();
		online.content = handler.UIOnlinePlayer.transform.Find ("Content");
		// The row template hangs under UIOnlinePlayer and starts hidden. It has a Text per column
		// and a uGUI Button, which Host's tap can find by path.
		online.playerRow = Make ("PlayerRow", null, handler.UIOnlinePlayer.transform);
		foreach (string column in new[] { "Number", "Rank", "Name" }) online.playerRow.transform.Find (column).gameObject.AddComponent<Text> ();
		online.playerRow.AddComponent<Button> ();
		online.playerRow.SetActive (false);

		// the connection pop-up: uGUI, its OK retries
		Transform bg = handler.ConnectionCheckPopUp.transform.Find ("BG");
		bg.Find ("Msg").gameObject.AddComponent<Text> ();
		Button okay = bg.Find ("Okay").gameObject.AddComponent<Button> ();
		bg.Find ("Okay").GetChild (0).gameObject.AddComponent<Text> ();
		// ConnectionErrorCheck's okay field is set by name through Set, which also reaches a
		// private field.
		Set (handler.ConnectionCheckPopUp.AddComponent<ConnectionErrorCheck> (), "okay", okay);

		// Each indicator is named like the NetworkCheck field it fills. For example, the online
		// field gets Network_online with sprite online. All three start hidden.
		NetworkCheck network = Make ("NetworkCheck", null, ui).AddComponent<NetworkCheck> ();
		foreach (string indicator in new[] { "loadingBar", "online", "offline" }) {
			GameObject g = Make ("Network_" + indicator, null, ui);
			g.AddComponent<UISprite> ().spriteName = indicator;
			g.SetActive (false);
			Set (network, indicator, g);
		}

		Spinner (handler.LoadingPopUp.transform);
	}

	// six slides and the page count
	static void Pages (Transform tutorial)
	{
		// Index 5 is the sixth slide. The page count starts at 1 with the Left arrow hidden, as on
		// the first slide, and the card values and TutorialSlide start hidden.
		tutorial.Find ("GameRulesSlides/Details").GetChild (5);
		tutorial.Find ("GameRulesSlides/Footer/Left").gameObject.SetActive (false);
		tutorial.Find ("GameRulesSlides/Footer/Pages/PageCount").gameObject.AddComponent<UILabel> ().text = "1";
		tutorial.Find ("GameRulesSlides/CardValues").gameObject.SetActive (false);
		tutorial.Find ("TutorialSlide").gameObject.SetActive (false);
	}

	// what a name=value table gives for a name; else the name
	static string Mapped (string[] table, string name)
	{
		// Matches the name plus "=", so CheckOn never takes CheckOff's entry.
		// Mapped(languagePanels, "BettingPanel") gives "PlaceBetPanel", and a name with no entry
		// comes back as itself.
		string entry = table.FirstOrDefault (p => p.StartsWith (name + "="));
		return entry == null ? name : entry.Split ('=') [1];
	}

	static object Field (object target, string name)
	{
		// Reads public fields only, unlike Set. A missing name makes GetField return null, and the
		// call throws.
		return target.GetType ().GetField (name).GetValue (target);
	}

	/// <summary>
	/// Sets RotateAroundObject to the spinner's own object and rotateTO to a new Dot child.
	/// </summary>
	static void Spinner (Transform loading)
	{
		MoveSpriteAlong spinner = Make ("Spinner", null, loading).AddComponent<MoveSpriteAlong> ();
		spinner.RotateAroundObject = spinner.gameObject;
		spinner.rotateTO = Make ("Dot", null, spinner.transform);
	}

	/// <summary>
	/// The game scene's counterpart of BuildMenu: the shared objects, two tagged card backs, the
	/// game handler's components, and the UI that its handler fields name.
	/// </summary>
	static void BuildGame ()
	{
		Common ();
		Make ("UICamera", "UICamera");
		Make ("DominantCardBack", "DominantCardBack").AddComponent<SpriteRenderer> ().transform.position = new Vector3 (4, 0, 0);
		Make ("DeckCardBack", "DeckCardBack").AddComponent<SpriteRenderer> ().transform.position = new Vector3 (4.2f, 0, 0);
		Transform ui = Make ("UI Root").transform;

		GameObject game = Make ("GameHandler");
		game.AddComponent<Deck> ();
		RuleManager rules = game.AddComponent<RuleManager> ();
		rules._animateScore = Make ("AnimateScore", null, ui);
		rules._animateScore.SetActive (false);
		game.AddComponent<GameHandler> ();
		// Added disabled, so Unity runs none of its frame callbacks until something enables it.
		game.AddComponent<AIHandler> ().enabled = false;
		MenuScreenHandlerscene2 handler = game.AddComponent<MenuScreenHandlerscene2> ();
		// Each field is found under UI Root by its own name, and only DeckCount, CancelButton,
		// TutorialBtn and GameLogo start shown. backButton is skipped because it lives under
		// GameScreen and is set below.
		foreach (FieldInfo f in typeof (MenuScreenHandlerscene2).GetFields ().Where (f => f.FieldType == typeof (GameObject) && f.Name != "backButton")) {
			GameObject g = ui.Find (f.Name).gameObject;
			g.SetActive (f.Name == "DeckCount" || f.Name == "CancelButton" || f.Name == "TutorialBtn" || f.Name == "GameLogo");
			f.SetValue (handler, g);
		}
		// GameScreen is a UIPanel field, not a GameObject, so the field loop above passes it by.
		handler.GameScreen = ui.Find ("GameScreen").gameObject.AddComponent<UIPanel> ();
		handler.GameScreen.gameObject.SetActive (false);
		handler.backButton = handler.GameScreen.transform.Find ("BackButton").gameObject;
		handler.backButton.AddComponent<ButtonClicked> ().buttonNameC = "GameScreenBack";
		handler.DeckCount.AddComponent<UILabel> ().text = "36";
		handler.GameLogo.AddComponent<SpriteRenderer> ();
		handler.TutorialBtn.AddComponent<ButtonClicked> ().buttonNameC = "Tutorial";
		// The clickable part is a child, also named CancelButton, inside the CancelButton object.
		handler.CancelButton.transform.Find ("CancelButton").gameObject.AddComponent<ButtonClicked> ().buttonNameC = "CancelButton";
		// Send and Skip are UIButton fields and also carry the ButtonClicked names sendcard and
		// Skip. Both start hidden.
		handler.sendButton = handler.Popup.transform.Find ("SendButton").gameObject.AddComponent<UIButton> ();
		handler.sendButton.gameObject.AddComponent<ButtonClicked> ().buttonNameC = "sendcard";
		handler.skipButton = handler.Popup.transform.Find ("Skip").gameObject.AddComponent<UIButton> ();
		handler.skipButton.gameObject.AddComponent<ButtonClicked> ().buttonNameC = "Skip";
		handler.sendButton.gameObject.SetActive (false);
		handler.skipButton.gameObject.SetActive (false);
		handler.SelectPopUp.transform.Find ("Timer").gameObject.SetActive (false);
		handler.spriteGreen = new Sprite ();
		Buttons (ui, new[] {
			"quitDialog/msg=-", "quitDialog/Yes=yes", "quitDialog/No=no", "GameOverPanel/Menu", "GameOverPanel/PlayAgain",
			"ActivateAIPopUp/PlayWithAI", "ActivateAIPopUp/QuitToMenu", "SponsorAdPanel/Back=BackFromAd", "ConnectionRetry/Retry=ConnectionRetry",
		});
		handler.GameOverPanel.transform.Find ("TimerText").gameObject.SetActive (false);
		handler.GameOverPanel.transform.Find ("PlayAgain").gameObject.SetActive (false);
		foreach (string tutorial in new[] { "TutorialPanel_English", "TutorialPanel_Swahili" }) {
			Transform t = ui.Find (tutorial);
			// Same layout as the menu's tutorial, but every name ends in 2 and there is a Back
			// button.
			Buttons (t, new[] { "GameRulesSlides/Details=-", "GameRulesSlides/Footer/Left=LeftClick2", "GameRulesSlides/Footer/Right=RightClick2",
				"GameRulesSlides/CardValuesBtn=CardValuesBtn2", "GameRulesSlides/CardValues/CardValuesBackBtn=CardValuesBackBtn2",
				"Back=TutorialBack2", "TutorialToggle=TutorialToggle2", "GameRulesToggle=GameRulesToggle2" });
			Pages (t);
			// "TutorialPanel_English" gives "_English", so Set fills CardValuesPanel_English,
			// HowToPalyPanel_English and FooterPanel_English by name.
			string suffix = tutorial.Substring (tutorial.IndexOf ("_"));
			Set (handler, "CardValuesPanel" + suffix, t.Find ("GameRulesSlides/CardValues").gameObject);
			Set (handler, "HowToPalyPanel" + suffix, t.Find ("GameRulesSlides/Details").gameObject);
			Set (handler, "FooterPanel" + suffix, t.Find ("GameRulesSlides/Footer").gameObject);
		}
		// Gets a SpriteRenderer with sortingOrder 100 and a BoxCollider2D, so Show lists it as
		// (touch) and touch can reach it at AdBanner's path.
		GameObject banner = handler.SponsorAdPanel.transform.Find ("AdBanner").gameObject;
		banner.AddComponent<SpriteRenderer> ().sortingOrder = 100;
		banner.AddComponent<BoxCollider2D> ();
		banner.AddComponent<SponsorAd> ();

		// Two seats: index 0 at y = -3 and index 1 at y = 3. Each player object is tagged Player_0
		// or Player_1, starts hidden, and shows a score of 0.
		handler.players = new GameObject[2];
		handler.playersPositions = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			handler.players [i] = Make ("Player_" + i, "Player_" + i, ui);
			handler.playersPositions [i] = Make ("PlayerPosition_" + i, null, ui);
			handler.playersPositions [i].transform.position = new Vector3 (0, i == 0 ? -3 : 3, 0);
			handler.players [i].transform.Find ("Score").gameObject.AddComponent<UILabel> ().text = "0";
			handler.players [i].transform.Find ("ChanceRing").gameObject.AddComponent<UISprite> ().spriteName = "ChanceRing";
			handler.players [i].transform.Find ("ChanceRing").gameObject.SetActive (false);
			handler.players [i].transform.Find ("PlayerTimer").gameObject.SetActive (false);
			handler.players [i].SetActive (false);
		}

		// LanguageManagerGameScene gets the handler's objects. Its Tutorial is the English panel
		// only.
		LanguageManagerGameScene language = game.AddComponent<LanguageManagerGameScene> ();
		language.GameScreen = handler.GameScreen.gameObject;
		language.PopUpLabel = handler.Popup;
		language.Tutorial = handler.TutorialPanel_English;
		language.QuitDialog = handler.quitDialog;
		language.GameOver = handler.GameOverPanel;
		language.CancelBtn = handler.CancelButton;
		language.ActivateAIPopUp = handler.ActivateAIPopUp;
		language.LoadingText = handler.LoadingPopUp;
		Spinner (handler.LoadingPopUp.transform);
	}
}

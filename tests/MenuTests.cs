using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu offline, as a guest.
public class MenuTests : Play
{
	[Fact]
	public void StartShowsTheLogoThenTheLoginMenu ()
	{
		// Before the first second passes, only the logo is shown.
		Shows ("LogoPanel: sprite Logo");
		DoesNotShow ("[Playasguest]");
		Wait (1);
		Shows ("\"PLAY AS GUEST\"", "[MainLogin]", "[Register]");
		DoesNotShow ("sprite Logo");
	}

	[Fact]
	public void GuestLandsAsGuestUserOrMgeniInSwahili ()
	{
		AsGuest ();
		Shows ("playerName: \"GUEST USER\"", "[SinglePlayer]", "[AI]");
		DoesNotShow ("[Playasguest]");
		Restart ();
		Wait (1);
		// Swahili is chosen on the login menu before playing as guest.
		Tap ("SWAHILI", "Playasguest");
		Shows ("playerName: \"MGENI\"", "\"MAZOEZI\"");
		Tap ("AI");
		Wait (3);
		// AI starts a practice game whose deck label is in Swahili.
		Shows ("Deckcards/Child1: \"Karata Sitaha\"");
	}

	[Fact]
	public void SettingsAreSavedAndReadBackAtTheNextStart ()
	{
		AsGuest ();
		Tap ("Setting");
		Shows ("SettingPanel/MusicOn: [MusicOn]", "SettingPanel/SoundsOn: [SoundsOn]");
		// Turning music and sounds off switches each button to its Off form and stops the camera's
		// audio.
		Tap ("MusicOn", "SoundsOn", "Blue");
		Shows ("SettingPanel/MusicOff: [MusicOff]", "SettingPanel/SoundsOff: [SoundsOff]");
		Assert.False (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().isPlaying);
		Tap ("SWAHILI");
		Shows ("\"PANGILIO\"", "\"Muziki\"");
		Transform items = Object.FindObjectOfType<LanguageManager> ().PurchasePanel.transform.Find ("PurchaseItems");
		// Children 2 to 5 of PurchaseItems hold the discounts, each in its third child's label.
		Assert.Equal (new[] { "(Punguzo 10%)", "(Punguzo 20%)", "(Punguzo 30%)", "(Punguzo 40%)" }, Enumerable.Range (2, 4).Select (i => items.GetChild (i).GetChild (2).GetComponent<UILabel> ().text));
		// Restart reads the saved settings back into Globals before the menu is shown.
		Restart ();
		Assert.False (Globals.musicState);
		Assert.False (Globals.soundState);
		Assert.Equal (Globals.GREEN_COLOR, Globals.ColorType);
		Assert.Equal (Globals.Language.SWAHILI, Globals.language);
		Wait (1);
		Tap ("Playasguest", "Setting");
		Shows ("SettingPanel/MusicOff: [MusicOff]", "\"Muziki\"");
		// Music comes back on and the texts return to English.
		Tap ("MusicOff", "Red", "ENGLISH");
		Shows ("SettingPanel/MusicOn: [MusicOn]", "\"Music\"");
		Assert.Equal (Globals.RED_COLOR, Globals.ColorType);
	}

	[Fact]
	public void TutorialTurnsPagesShowsCardValuesAndSkips ()
	{
		AsGuest ();
		Tap ("Tutorial");
		// Page 1 offers no LeftClick, and the menu's own buttons are hidden while the tutorial is
		// open.
		Shows ("PageCount: \"1\"", "[RightClick]");
		DoesNotShow ("[LeftClick]", "[SinglePlayer]", "[CardValuesBackBtn]");
		Tap ("RightClick", "RightClick");
		Shows ("PageCount: \"3\"", "[LeftClick]");
		Tap ("RightClick", "RightClick", "RightClick");
		Shows ("PageCount: \"6\"");
		// Page 6 is the last, so RightClick is hidden.
		DoesNotShow ("[RightClick]");
		Tap ("LeftClick");
		Shows ("PageCount: \"5\"");
		Tap ("CardValuesBtn");
		Shows ("[CardValuesBackBtn]");
		// The card values view hides the page arrows until CardValuesBackBtn is tapped.
		DoesNotShow ("[LeftClick]");
		Tap ("CardValuesBackBtn", "SkipBtn");
		Shows ("[SinglePlayer]");
		Tap ("Tutorial");
		// Skipping resets the pages, so the tutorial opens again at page 1.
		Shows ("PageCount: \"1\"");
	}

	[Fact]
	public void GuestPicksAnAvatarForLandingAndProfile ()
	{
		AsGuest ();
		Tap ("ProfileButton");
		Shows ("UserName/Txt: \"GUEST USER\"", "[MainLogin]", "ProfilePic: sprite Pic_Image");
		// A guest profile offers neither logout nor a password change.
		DoesNotShow ("[Logout]", "[ChangePassword]");
		Tap ("EditAvatar", "05");
		// 05 is marked as chosen and 04 is not.
		Shows ("Profile/05/Selected: sprite Selected");
		DoesNotShow ("Profile/04/Selected");
		Tap ("Back");
		Shows ("ProfilePic: sprite 05");
		Tap ("Back");
		Shows ("ProfileButton/Logo: sprite 05");
	}

	[Fact]
	public void GuestIsAskedToLoginForTheShop ()
	{
		AsGuest ();
		Tap ("Shop");
		Shows ("Label: \"Please login to enter shop.\"", "DirectToLogin: [DirectToLogin]");
		Tap ("DirectToLogin");
		Shows ("[Login]", "[Forgotpassword]");
	}

	[Fact]
	public void FacebookInviteAndLogoutGoThroughTheSignInStandIn ()
	{
		AsGuest ();
		Log ();
		Tap ("FacebookInvite");
		// The invite needs a Facebook login, which fails here.
		Assert.Contains ("Facebook login failed", Log ());
		Tap ("Setting", "FacebookLogout");
		Assert.Contains ("Facebook logged out", Log ());
	}

	[Fact]
	public void NetworkOffShowsTheConnectionPopUpAndBackOnShowsOnline ()
	{
		AsGuest ();
		// With the network off the pop-up covers the menu; Okay hides it, and the status sprite
		// turns offline.
		Do ("network off");
		Shows ("BG/Msg: \"You are Offline\"", "BG/Okay: [button]");
		DoesNotShow ("[SinglePlayer]");
		Tap ("ConnectionCheckPopUp/BG/Okay");
		Shows ("[SinglePlayer]");
		DoesNotShow ("You are Offline");
		Wait (0.2f);
		Shows ("sprite offline");
		Do ("network on");
		Shows ("\"You are now online. Wait for a moment.\"", "sprite loadingBar");
		// Within five seconds of the network coming back, the loading bar gives way to the online
		// sprite.
		Wait (5);
		Shows ("sprite online", "[SinglePlayer]");
		DoesNotShow ("sprite loadingBar", "sprite offline");
	}

	[Fact]
	public void LinksOpenTheirAddresses ()
	{
		AsGuest ();
		Tap ("Setting");
		// Emptying the log after opening Setting leaves only the four link taps in the next read.
		Log ();
		Tap ("Policy", "Condition", "OfficialRules");
		Tap ("Back", "RateUs", "RateApp");
		string log = Log ();
		Assert.Contains ("OpenURL: http://cardgame.example/privacy-policy/", log);
		Assert.Contains ("OpenURL: http://cardgame.example/terms-condition/", log);
		Assert.Contains ("OpenURL: http://cardgame.example/tournament-news/", log);
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.example.cardgame", log);
	}

	[Fact]
	public void DeviceTokenIsStoredOnTheDevice ()
	{
		string token = Object.FindObjectOfType<Db_Manager> ().getUserDetails () [0].DeviceToken;
		// The token has the form Device digits Token digits, and after Engine.Reset a new
		// DataService reads the same one.
		Assert.Matches ("^Device[0-9]+Token[0-9]+$", token);
		Engine.Reset ();
		Assert.Equal (token, new DataService ("Albastinit.db").getAllRecords () [0].DeviceToken);
		// a first start that can't read the packaged database leaves no empty one behind
		string assets = Application.dataPath;
		Application.persistentDataPath = Path.Combine (folder, "second");
		Directory.CreateDirectory (Application.persistentDataPath);
		Application.dataPath = folder;
		// With dataPath pointed at the test folder, reading into a fresh persistentDataPath
		// throws; the later read with dataPath restored must still find records there.
		System.Exception unread = Record.Exception (() => new DataService ("Albastinit.db").getAllRecords ());
		Application.dataPath = assets;
		Assert.NotNull (unread);
		Assert.NotEmpty (new DataService ("Albastinit.db").getAllRecords ());
	}
}

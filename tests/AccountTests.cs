/*
 * Drives the account screens through taps and typed text, then checks both the messages shown and
 * the account records kept in Host.Web. Registration is refused field by field until one account
 * with 500 coins exists. Login, the second-device logout, password reset and change, and logout
 * follow. Most of these tests first get a known account from Register or Account, and Register
 * returns the password the test logs in with.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Sfs2X.Core;
using UnityEngine;
using Xunit;

// The menu with the game's servers: accounts, profile, leaderboards, tournament, feedback, version.
public class AccountTests : Play
{
	[Fact]
	public void RegisterChecksTheFieldsThenCreatesTheAccount ()
	{
		Wait (1);
		// With both fields still empty, tapping SubRegister gets the request for credentials.
		Tap ("Register", "RegisterCheckBoxOff", "SubRegister");
		Shows ("msg: \"Please enter your credentials.\"");
		Do ("type RegisterPanel/name bob");
		Do ("type RegisterPanel/email bob@example.com");
		Tap ("SubRegister");
		// "bob" has three letters, under the five the message asks for; "bobby" passes this check
		// in the next step.
		Shows ("msg: \"Name is too short minimum 5 letters required.\"");
		Do ("type RegisterPanel/name bobby");
		Do ("type RegisterPanel/email bobby.example.com");
		Tap ("SubRegister");
		Shows ("msg: \"Invalid Email.\"");
		Do ("type RegisterPanel/email bobby@example.com");
		Tap ("SubRegister");
		Shows ("msg: \"Register Successful. Check your email for password.\"", "[Login]");
		// Single also proves that exactly one account exists after three refused attempts.
		Assert.Equal (500, Host.Web.accounts.Single ().coins);
		Tap ("Back", "Register");
		// BOBBY differs from the stored name only in case, yet it is refused as an existing
		// username.
		Do ("type RegisterPanel/name BOBBY");
		Do ("type RegisterPanel/email other@example.com");
		Tap ("SubRegister");
		Shows ("msg: \"Username already exists\"");
		// A new name with the first account's email is refused on the email instead.
		Do ("type RegisterPanel/name bobby2");
		Do ("type RegisterPanel/email bobby@example.com");
		Tap ("SubRegister");
		Shows ("msg: \"Email already exists\"");
	}

	[Fact]
	public void LoginChecksThePasswordThenLandsAndIsRememberedAtTheNextStart ()
	{
		string password = Register ("alice", "alice@example.com");
		Tap ("Login");
		Shows ("msg: \"Please enter your credentials.\"");
		// the loading spinner's dot, away from the origin, finds no collider to follow
		Transform dot = Object.FindObjectOfType<MenuScreenHandler> ().LoadingPopUp.transform.Find ("Spinner/Dot");
		dot.position = new Vector3 (1, 0, 0);
		Login ("alice@example.com", "wrong");
		// An unchanged x of 1 shows the failed login left the dot where the test put it.
		Assert.Equal (1, dot.position.x);
		Shows ("msg: \"Invalid email or password\"");
		Login ("alice@example.com", password);
		Shows ("playerName: \"ALICE\"", "ProfileButton/Score: \"500\"", "msg: \"Login Successful\"", "ShopButton: [Shop]");
		Assert.NotNull (GameObject.FindGameObjectWithTag ("Connection"));
		// Host.Web is set to null before Restart, and the name, score and update_rank request are
		// still checked after it.
		Host.Web = null;
		Restart ();
		Wait (4);
		Shows ("playerName: \"ALICE\"", "ProfileButton/Score: \"500\"");
		// The restart lands without logging out and without offering the guest button.
		Assert.DoesNotContain ("logout successful", Log ());
		DoesNotShow ("[Playasguest]");
		Assert.NotNull (GameObject.FindGameObjectWithTag ("Connection"));
		Assert.Contains (Host.Sfs.Received, r => r.user == "alice" && r.cmd == "update_rank");
		// the zone refuses a login
		Connection.smartFox.Dispatch (new BaseEvent (SFSEvent.LOGIN_ERROR, "errorMessage", "User already logged in"));
		Wait (0.2f);
		Shows ("msg: \"User already logged in\"");
	}

	[Fact]
	public void LoginFromASecondDeviceOffersToLogOutTheOther ()
	{
		string password = Register ("alice", "alice@example.com");
		// A device value other than this one makes the login answer that the account is in use
		// elsewhere.
		Host.Web.accounts [0].device = "OtherDevice";
		Login ("alice@example.com", password);
		Shows ("Label: \"Your are already logged-in \\n in other device.\"", "DirectToLogin: [LoggedOut]");
		Tap ("LoggedOut");
		Wait (0.6f);
		Shows ("msg: \"You are successfully logged out from other devices.\"", "[Login]");
		// LoggedOut clears the device on the account, after which the same password logs in.
		Assert.Null (Host.Web.accounts [0].device);
		Login ("alice@example.com", password);
		Shows ("playerName: \"ALICE\"");
	}

	[Fact]
	public void ForgotAndChangePassword ()
	{
		Register ("alice", "alice@example.com");
		Do ("type loginPanel/email alice@example.com");
		Tap ("Forgotpassword");
		Shows ("msg: \"Please check your email for new password\"");
		// The new password is read from the log text written since the last Log call; group 1 is
		// the word after "your password is".
		string password = Regex.Match (Log (), "your password is (\\w+)").Groups [1].Value;
		Tap ("Okay");
		Login ("alice@example.com", password);
		Tap ("ProfileButton", "ChangePassword");
		Do ("type ChangePasswordPanel/CurrentPassword wrong");
		Do ("type ChangePasswordPanel/NewPassword secret");
		Tap ("ChangeYourPassword");
		Shows ("msg: \"Current password is wrong\"");
		Do ("type ChangePasswordPanel/CurrentPassword " + password);
		Tap ("ChangeYourPassword");
		Shows ("msg: \"Your password is successfully updated\"");
		// The stored password equals the typed new one as written.
		Assert.Equal ("secret", Host.Web.accounts [0].password);
	}

	[Fact]
	public void LogoutAndTheLogoutThatAnUnauthorizedAnswerForces ()
	{
		Account ();
		Tap ("ProfileButton", "Logout", "YesLogout");
		Wait (1);
		Shows ("msg: \"logout successful.\"", "[Login]");
		Assert.Null (GameObject.FindGameObjectWithTag ("Connection"));
		// A new DataService reads the device database, whose first record must no longer be logged
		// in.
		Assert.False (new DataService ("Albastinit.db").getAllRecords () [0].IsLoggedIn);
		Login ("alice@example.com", Host.Web.accounts [0].password);
		// Replacing the token makes the leaderboard request fail its authorization, which must log
		// the player out and bring back the guest button.
		Host.Web.accounts [0].token = "expired";
		Tap ("Leaderboard");
		Wait (2);
		Assert.False (Globals.isLoggedin);
		Shows ("[Playasguest]");
	}
}

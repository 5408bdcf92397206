/*
 * Drives the game end to end through text commands sent to the host, for tests that build on
 * Fresh. The constructor clears Host.Web and Connection.smartFox and then starts the host on the
 * test folder and its server.json. Later steps go through Do, Tap and Wait, and Screen, Shows and
 * DoesNotShow check the screen text the host returns. Register, Login and Account chain these
 * helpers, and Register takes the password out of the log.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// A test through the start: the host's scenes, driven by the host's commands.
public abstract class Play : Fresh
{
	protected Play ()
	{
		Host.Web = null;
		Connection.smartFox = null;
		Host.Start (folder, Path.Combine (folder, "server.json"));
	}

	/// <summary>
	/// Resets the engine, the connection and the globals before starting the host again, for a
	/// second start within one test.
	/// </summary>
	protected void Restart ()
	{
		Engine.Reset ();
		Connection.smartFox = null;
		ResetGlobals ();
		Host.Start (folder, Path.Combine (folder, "server.json"));
	}

	/// <summary>
	/// Any non-empty reply from the host fails the test, so an empty string is the only success.
	/// </summary>
	protected static void Do (string command)
	{
		Assert.Equal (string.Empty, Host.Do (command));
	}

	protected static void Tap (params string[] buttons)
	{
		foreach (string b in buttons) Do ("tap " + b);
	}

	protected static void Wait (float seconds)
	{
		Engine.Run (seconds, Host.Frame);
	}

	protected static string Screen { get { return Host.Show (); } }

	/// <summary>
	/// Reads the screen once, so every text is checked against the same snapshot.
	/// </summary>
	protected static void Shows (params string[] texts)
	{
		string screen = Screen;
		foreach (string t in texts) Assert.Contains (t, screen);
	}

	protected static void DoesNotShow (params string[] texts)
	{
		string screen = Screen;
		foreach (string t in texts) Assert.DoesNotContain (t, screen);
	}

	/// <summary>Registers through the menu; the password that the mail would carry.</summary>
	protected string Register (string name, string email)
	{
		Wait (1);
		Tap ("Register");
		Do ("type RegisterPanel/name " + name);
		Do ("type RegisterPanel/email " + email);
		Tap ("RegisterCheckBoxOff", "SubRegister");
		Wait (4);
		// A failed match gives an empty group, so this returns an empty string if the log has no
		// such line; for "your password is abc123" it returns "abc123".
		return Regex.Match (Log (), "your password is (\\w+)").Groups [1].Value;
	}

	protected void Login (string email, string password)
	{
		Do ("type loginPanel/email " + email);
		Do ("type loginPanel/password " + password);
		Tap ("Login");
		Wait (3.2f);
	}

	protected void Account (string name = "alice")
	{
		string password = Register (name, name + "@example.com");
		Login (name + "@example.com", password);
	}

	/// <summary>The landing page of a guest.</summary>
	protected static void AsGuest ()
	{
		Wait (1);
		Tap ("Playasguest");
	}
}

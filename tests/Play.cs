using UnityEngine;
using Xunit;

// A test through the start: the host's scenes, driven by the host's commands.
public abstract class Play : Fresh
{
	protected Play ()
	{
		Host.Web = null;
		Connection.smartFox = null;
		Host.Start (folder);
	}

	protected void Restart ()
	{
		Engine.Reset ();
		Connection.smartFox = null;
		ResetGlobals ();
		Host.Start (folder);
	}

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

	/// <summary>The landing page of a guest.</summary>
	protected static void AsGuest ()
	{
		Wait (1);
		Tap ("Playasguest");
	}
}

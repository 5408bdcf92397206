// The start: registers the scenes, loads MenuScene and runs frames on game time, driven by typed
// commands (see README.md). It prints what the scripts log and, on "show", what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Seconds of game time in one frame. tap, touch and network each step one frame, and wait
	/// hands its seconds to Engine.Run with this frame size.
	/// </summary>
	public const float Frame = 0.1f;

	/// <summary>
	/// Main prints this once at start, and Do returns it for any first word it doesn't know. quit
	/// never reaches Do, because Main's loop stops on it.
	/// </summary>
	public const string Help = "commands: tap <button name or path> | touch <path of an object in the scene> | type <path of an input or SelectedBet> <text> | wait <seconds> | network off|on | show | quit";

	/// <summary>The game's servers, stand-ins in this process.</summary>
	public static WebApi Web;
	public static SmartFoxServer Sfs;

	/// <summary>Starts the game with its device files in the given folder: MenuScene, one frame. The servers are made once,
	/// the web API's from what the server file holds.</summary>
	public static void Start (string dataFolder, string serverFile)
	{
		Directory.CreateDirectory (dataFolder);
		Application.persistentDataPath = dataFolder;
		// Only the making of the servers is guarded. A second Start in the same process keeps the
		// same servers and their state, while the serving, listening and scene registration below
		// run again.
		if (Web == null) {
			Web = WebApi.Open (serverFile);
			Sfs = new SmartFoxServer ();
		}
		WWW.Serve ("gameserver.example", Web.Handle);
		// a setting points the game's SmartFoxServer address at this machine, where the stand-in listens
		string sfsHost = Environment.GetEnvironmentVariable ("CARDGAME_SFS_HOST") ?? "127.0.0.1";
		// Listens on the same host that Scenes.Register writes into the Connection prefab's
		// serverName, so the game's own connection reaches Sfs.
		Sfs2X.SmartFox.Listen (sfsHost, 9933, Sfs);
		// The builders are registered before LoadScene asks for MenuScene by name. The one step
		// after gives the scene's scripts a frame before the first command.
		Scenes.Register (sfsHost);
		Engine.LoadScene ("MenuScene");
		Engine.Step (Frame);
	}

	static string PathOf (GameObject g)
	{
		return g.transform.Path ();
	}

	/// <summary>
	/// Matches a whole path, or its last parts after a slash. "Okay" finds "UI Root/popUpMenu/Okay"
	/// but not "UI Root/popUpMenu/NotOkay". Inactive objects are skipped.
	/// </summary>
	static IEnumerable<GameObject> Active (string path)
	{
		return Engine.Objects.Where (g => g.activeInHierarchy && (PathOf (g) == path || PathOf (g).EndsWith ("/" + path)));
	}

	static T Has<T> (GameObject g) where T : Component
	{
		T t;
		return g.TryGetComponent (out t) ? t : null;
	}

	/// <summary>Carries out one command; what it answers (nothing when it worked).</summary>
	public static string Do (string line)
	{
		// Splits into at most two pieces, the command word and the rest, so the text given to type
		// keeps its inner spaces. A blank line splits into nothing and gets an empty answer.
		string[] words = line.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return string.Empty;
		string arg = words.Length > 1 ? words [1].Trim () : string.Empty;
		switch (words [0]) {
		case "tap":
			// The frame before the look-up brings in what earlier commands caused, and the frame
			// after runs what the click set off.
			Engine.Step (Frame);
			// Looks first by the name a ButtonClicked carries, anywhere active, then by path. When
			// several active buttons share a name, such as the many named Back, the first one in
			// Engine.Objects wins.
			GameObject button = Engine.Objects.FirstOrDefault (g => g.activeInHierarchy && Has<ButtonClicked> (g) != null && Has<ButtonClicked> (g).buttonNameC == arg)
				?? Active (arg).FirstOrDefault (g => Has<ButtonClicked> (g) != null || Has<Button> (g) != null);
			if (button == null) return "no button " + arg + " on the screen";
			// NGUI-style buttons get OnClick by message, and ButtonClicked passes it on to the
			// scene's handler. uGUI buttons have their listeners invoked through Engine.Safely.
			if (Has<ButtonClicked> (button) != null) button.SendMessage ("OnClick");
			else Engine.Safely (Has<Button> (button).onClick.Invoke);
			Engine.Step (Frame);
			return string.Empty;
		case "touch":
			Engine.Step (Frame);
			GameObject thing = Active (arg).FirstOrDefault (g => Has<Collider2D> (g) != null && Has<Collider2D> (g).enabled);
			if (thing == null) return "nothing to touch at " + arg;
			Input.Tap (thing.transform.position);
			Engine.Step (Frame);
			return string.Empty;
		case "type":
			string[] parts = arg.Split (' ', 2);
			// an input, or the bet that the bet selector shows
			GameObject input = Active (parts [0]).FirstOrDefault (g => Has<UIInput> (g) != null || PathOf (g).EndsWith ("PlaceBetPanel/SelectedBet"));
			if (input == null) return "no input " + parts [0] + " on the screen";
			string typed = parts.Length > 1 ? parts [1] : string.Empty;
			if (Has<UIInput> (input) != null) Has<UIInput> (input).value = typed;
			else Has<UILabel> (input).text = typed;
			return string.Empty;
		case "wait":
			float seconds;
			// Parses with the invariant culture, so "0.5" works on any machine. "wait abc" answers
			// with the message and runs nothing.
			if (!float.TryParse (arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) return "wait takes seconds";
			Engine.Run (seconds, Frame);
			return string.Empty;
		case "network":
			// Only the word off cuts the network. Any other argument, or none, turns it on.
			Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			Engine.Step (Frame);
			return string.Empty;
		case "show":
			return Show ();
		default:
			return Help;
		}
	}

	/// <summary>The active objects that show something: texts, inputs, sprites, buttons and cards.</summary>
	public static string Show ()
	{
		StringBuilder screen = new StringBuilder ();
		// Goes through the roots in Engine.Objects order and walks each one parent first, then its
		// children by index. Inactive objects and objects squashed to zero x scale are left out.
		foreach (GameObject g in Engine.Objects.Where (g => g.transform.parent == null).SelectMany (Tree).Where (g => g.activeInHierarchy && g.transform.localScale.x != 0)) {
			List<string> shown = new List<string> ();
			UILabel label = Has<UILabel> (g);
			if (label != null && label.enabled && label.text != string.Empty) shown.Add ("\"" + label.text.Replace ("\n", "\\n") + "\"");
			Text text = Has<Text> (g);
			if (text != null && text.text != string.Empty) shown.Add ("\"" + text.text.Replace ("\n", "\\n") + "\"");
			UIInput input = Has<UIInput> (g);
			if (input != null) shown.Add ("input \"" + input.value + "\"");
			UISprite sprite = Has<UISprite> (g);
			if (sprite != null && sprite.spriteName != string.Empty) shown.Add ("sprite " + sprite.spriteName);
			if (Has<ButtonClicked> (g) != null) shown.Add ("[" + Has<ButtonClicked> (g).buttonNameC + "]");
			else if (Has<Button> (g) != null) shown.Add ("[button]");
			if (Has<SpriteRenderer> (g) != null && Has<SpriteRenderer> (g).sprite != null) shown.Add ("picture");
			// A collider together with a sprite renderer marks a card. An enabled collider is one
			// that touch can hit.
			if (Has<Collider2D> (g) != null && Has<SpriteRenderer> (g) != null) shown.Add (Has<Collider2D> (g).enabled ? "(touch)" : "(card)");
			// Writes one line per object that shows anything. For example, a bet label showing 50
			// prints its path, then "50" in quotes.
			if (shown.Count > 0) screen.AppendLine (PathOf (g) + ": " + string.Join (" ", shown));
		}
		return screen.ToString ();
	}

	static IEnumerable<GameObject> Tree (GameObject g)
	{
		return new[] { g }.Concat (Enumerable.Range (0, g.transform.childCount).SelectMany (i => Tree (g.transform.GetChild (i).gameObject)));
	}

	public static void Main (string[] args)
	{
		string data = Environment.GetEnvironmentVariable ("CARDGAME_DATA") ?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".cardgame");
		string server = Environment.GetEnvironmentVariable ("CARDGAME_SERVER") ?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".cardgame-server.json");
		Console.WriteLine ("device files: " + data + ", web API server's file: " + server);
		Start (data, server);
		Console.WriteLine (Help);
		string line;
		// Ends on a quit request from the game, at the end of input, or on a quit line.
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			string answer = Do (line);
			if (answer != string.Empty) Console.Write (answer.EndsWith ("\n") ? answer : answer + "\n");
		}
	}
}

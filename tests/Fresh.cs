/*
 * Gives each test its own fresh state. Console output goes to a private buffer, the engine is
 * reset, every public writable static field of Globals is restored from a snapshot, and
 * persistentDataPath points at a new temporary folder. Dispose restores the console, fails if the
 * engine recorded errors, and deletes the folder. Parallel runs are turned off because all of this
 * state is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from nothing: no objects, a new data folder, Globals as the game starts them.
public abstract class Fresh : IDisposable
{
	/// <summary>
	/// Taken once, when the class is first used; consts and readonly fields are skipped because
	/// SetValue cannot write them.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> start = typeof (Globals).GetFields (BindingFlags.Static | BindingFlags.Public)
		.Where (f => !f.IsLiteral && !f.IsInitOnly).ToDictionary (f => f, f => Copy (f.GetValue (null)));
	protected readonly string folder = Path.Combine (Path.GetTempPath (), "cardgame-test-" + Guid.NewGuid ().ToString ("N"));

	static object Copy (object v)
	{
		// Only List<string> and List<int> get new instances; any other reference value is shared
		// with the snapshot.
		return v is List<string> s ? new List<string> (s) : v is List<int> i ? new List<int> (i) : v;
	}

	readonly StringWriter log = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected Fresh ()
	{
		Console.SetOut (log);
		Engine.Reset ();
		ResetGlobals ();
		Application.persistentDataPath = folder;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Directory.CreateDirectory (folder);
	}

	protected static void ResetGlobals ()
	{
		// Copying again keeps a test's changes to a list out of the snapshot used by the next
		// test.
		foreach (KeyValuePair<FieldInfo, object> f in start) f.Key.SetValue (null, Copy (f.Value));
	}

	/// <summary>What the game logged since the last call.</summary>
	protected string Log ()
	{
		string text = log.ToString ();
		// Clearing makes the next call return only newer text.
		log.GetStringBuilder ().Clear ();
		return text;
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		// Any error the engine recorded during the test fails it here.
		Assert.Empty (Engine.errors);
		Engine.Reset ();
		Directory.Delete (folder, true);
	}
}

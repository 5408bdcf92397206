// Stand-ins for Unity's uGUI pieces (Button, Text, Image) and SceneManager (not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action> ();

		public void AddListener (Action call)
		{
			listeners.Add (call);
		}

		public void Invoke ()
		{
			foreach (Action a in listeners.ToArray ()) a ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}

	/// <summary>A load happens at the end of the frame: what was not kept is destroyed and the registered scene is built.</summary>
	public static class SceneManager
	{
		public static void LoadScene (string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Engine.RequestScene (sceneName);
		}
	}
}

using Sfs2X;
using UnityEngine;

/// <summary>
/// Static holder for one SmartFox client shared by the whole application.
/// </summary>
public class SmartFoxConnection : MonoBehaviour
{
	// Singleton instance
	private static SmartFoxConnection mInstance;
	// The SmartFox API object to be used throughout the entire application
	private static SmartFox smartFox;

	/// <summary>
	/// Gets and sets the connection.
	/// </summary>
	/// <value>The smart fox object</value>
	public static SmartFox Connection
	{
		// Reading the property also spawns the singleton GameObject on first use, but it never
		// creates a client.
		get
		{
			if (mInstance == null)
			{
				// Instantiate object if neccessary and assign to singleton
				mInstance = new GameObject("SmartFoxConnection").AddComponent(typeof(SmartFoxConnection)) as SmartFoxConnection;
			}
			// Null until something assigns Connection.
			return smartFox;
		}
		set
		{
			if (mInstance == null)
			{
				// Instantiate object if neccessary and assign to singleton
				mInstance = new GameObject("SmartFoxConnection").AddComponent(typeof(SmartFoxConnection)) as SmartFoxConnection;
			}
			smartFox = value;
		}
	}

	/// <summary>
	/// Returns true if the SmartFoxConnection is initialized.
	/// </summary>
	public static bool IsInitialized
	{
		get
		{
			// Looks only at the client, not at whether the singleton GameObject exists.
			return smartFox != null;
		}

	}
}

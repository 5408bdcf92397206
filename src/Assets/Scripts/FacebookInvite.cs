/*
 * Logs in to Facebook with read permissions when needed, then sends an app invite. FB.Init runs in
 * Awake only if the SDK isn't yet initialized, and logout calls FB.LogOut only when someone is
 * logged in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/* On "FacebookObject": logs in to Facebook and sends the app invite; logs out. */
public class FacebookInvite : MonoBehaviour
{
	private string appLink = "https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en_IN";

	void Awake ()
	{
		if (!FB.IsInitialized) {
			FB.Init (() => Debug.Log ("Facebook initialized"));
		}
	}

	public void GetFBLogin ()
	{
		if (FB.IsLoggedIn) {
			SendInvite ();
		} else {
			FB.LogInWithReadPermissions (new List<string> () { "public_profile", "user_friends" }, OnLogin);
		}
	}

	/// <summary>
	/// The login callback checks FB.IsLoggedIn rather than the result itself, so a failed or
	/// cancelled login only logs the error.
	/// </summary>
	void OnLogin (ILoginResult result)
	{
		if (FB.IsLoggedIn) {
			SendInvite ();
		} else {
			Debug.Log ("Facebook login failed: " + result.Error);
		}
	}

	void SendInvite ()
	{
		FB.Mobile.AppInvite (new Uri (appLink), null, result => Debug.Log ("Facebook invite: " + (result.Error ?? "sent")));
	}

	public void GetFBLogout ()
	{
		if (FB.IsLoggedIn) {
			FB.LogOut ();
		}
		Debug.Log ("Facebook logged out");
	}
}

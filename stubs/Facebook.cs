// Stand-in for the Facebook SDK (a sign-in service, not rebuilt; not its code): Init completes at
// once and a login always comes back not logged in, so no invite is ever sent through it.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate ();

	public delegate void FacebookDelegate<T> (T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IAppInviteResult : IResult
	{
	}

	class Result : ILoginResult, IAppInviteResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return false; } }

		public static void Init (InitDelegate onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete ();
		}

		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			callback (new Result { Error = "Facebook is not available here" });
		}

		public static void LogOut ()
		{
		}

		public static class Mobile
		{
			public static void AppInvite (Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
			{
				callback (new Result { Error = "not logged in" });
			}
		}
	}
}

// Stand-in for Unity's WWW and WWWForm (not Unity's code). Android's rule for the app's own files:
// jar:file://<dataPath>!/assets/<name> reads <dataPath>/StreamingAssets/<name>. An http(s) address whose
// host a stand-in server registered goes to that server in-process; its answer is there at the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string> ();

		public void AddField (string fieldName, string value)
		{
			fields [fieldName] = value ?? string.Empty;
		}

		public void AddField (string fieldName, int value)
		{
			AddField (fieldName, value.ToString ());
		}

		public byte[] data {
			get { return Encoding.UTF8.GetBytes (string.Join ("&", fields.Select (f => WebUtility.UrlEncode (f.Key) + "=" + WebUtility.UrlEncode (f.Value)))); }
		}
	}

	public class WWW : IDisposable
	{
		/// <summary>A server's answer: the HTTP status and the body.</summary>
		public delegate (int status, string body) Handler (string path, Dictionary<string, string> fields, Dictionary<string, string> headers);

		static readonly Dictionary<string, Handler> servers = new Dictionary<string, Handler> ();

		/// <summary>A stand-in server takes the requests for this host.</summary>
		public static void Serve (string host, Handler handler)
		{
			servers [host] = handler;
		}

		public string error { get; private set; }
		public string text { get; private set; } = string.Empty;
		public byte[] bytes { get; private set; } = new byte[0];
		readonly int readyFrame;

		public bool isDone { get { return Time.frameCount >= readyFrame; } }
		/// <summary>
		/// A new blank 1x1 texture on each read in this stub; Unity's gives the downloaded image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D (1, 1); } }

		/// <summary>Nothing native to release here: the answer is already in text and bytes.</summary>
		public void Dispose ()
		{
		}

		public WWW (string url) : this (url, (byte[])null, null)
		{
		}

		public WWW (string url, WWWForm form) : this (url, form.data, null)
		{
		}

		public WWW (string url, byte[] postData, Dictionary<string, string> headers)
		{
			const string jar = "jar:file://";
			if (url.StartsWith (jar)) {
				string file = Path.Combine (Application.dataPath, "StreamingAssets", url.Substring (url.IndexOf ("!/assets/") + 9));
				if (File.Exists (file)) bytes = File.ReadAllBytes (file);
				else error = "file not found: " + file;
				return;
			}
			readyFrame = Time.frameCount + 1;
			Uri uri = new Uri (url);
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				error = "Network is unreachable";
			} else if (!servers.TryGetValue (uri.Host, out Handler handler)) {
				error = "Cannot resolve destination host";
			} else {
				Dictionary<string, string> fields = new Dictionary<string, string> ();
				string body = postData == null ? string.Empty : Encoding.UTF8.GetString (postData);
				foreach (string pair in body.Split ('&', StringSplitOptions.RemoveEmptyEntries)) {
					string[] kv = pair.Split ('=');
					fields [WebUtility.UrlDecode (kv [0])] = kv.Length > 1 ? WebUtility.UrlDecode (kv [1]) : string.Empty;
				}
				(int status, string answer) = handler (uri.AbsolutePath, fields, headers ?? new Dictionary<string, string> ());
				text = answer ?? string.Empty;
				bytes = Encoding.UTF8.GetBytes (text);
				if (status != 200) error = status + " " + ((HttpStatusCode)status);
			}
		}

		/// <summary>
		/// Leaves tex unchanged in this stub; Unity's fills it with the downloaded image.
		/// </summary>
		public void LoadImageIntoTexture (Texture2D tex)
		{
		}
	}
}

// Stand-ins for Unity's value types and small engine services (not Unity's code): vectors, colours,
// Mathf, Random, Debug (to stdout), Time (game time from the frame loop), Screen, Input (taps that
// the host makes), Physics2D (the active collider at a point), sprites, audio, GUI, Application,
// SystemInfo, PlayerPrefs (a file under persistentDataPath) and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 back { get { return new Vector3 (0, 0, -1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a)
		{
			return new Vector3 (-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float f)
		{
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01 (t);
			return a + (b - a) * t;
		}

		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class SerializeField : Attribute
	{
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max)
		{
			return Math.Max (min, Math.Min (max, value));
		}

		public static int Clamp (int value, int min, int max)
		{
			return Math.Max (min, Math.Min (max, value));
		}

		public static float Clamp01 (float value)
		{
			return Clamp (value, 0f, 1f);
		}
	}

	public static class Random
	{
		static int seedValue = Environment.TickCount;
		static System.Random generator = new System.Random (seedValue);

		public static int seed {
			get { return seedValue; }
			set {
				seedValue = value;
				generator = new System.Random (value);
			}
		}

		/// <summary>An int from min up to max, max left out.</summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : generator.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			// The result is always below max here, while Unity's float Range can return max
			// itself.
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance (float dt)
		{
			// deltaTime and time advance by dt unscaled; Unity multiplies both by timeScale, which
			// this stub does not apply.
			deltaTime = dt;
			time += dt;
			frameCount++;
		}

		internal static void Reset ()
		{
			deltaTime = 0;
			time = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity reports the actual screen or window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>The mouse as the host drives it: a tap is a press and release at one point in one frame.</summary>
	public static class Input
	{
		static bool down, up;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && up;
		}

		public static void Tap (Vector3 position)
		{
			mousePosition = position;
			down = up = true;
		}

		internal static void EndFrame ()
		{
			down = up = false;
		}

		internal static void Reset ()
		{
			EndFrame ();
			mousePosition = Vector3.zero;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag ("MainCamera");
				return g == null ? null : g.GetComponent<Camera> ();
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			// The point comes back unchanged, while Unity maps it through the camera's projection
			// into world space.
			return position;
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2 (1, 1);

		internal bool Contains (Vector2 p)
		{
			Vector3 c = transform.position, s = transform.localScale;
			return Math.Abs (p.x - c.x) <= size.x * Math.Abs (s.x) / 2 && Math.Abs (p.y - c.y) <= size.y * Math.Abs (s.y) / 2;
		}
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;

		public Transform transform { get { return collider == null ? null : collider.transform; } }

		public static implicit operator bool (RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		/// <summary>The hit is the enabled, active collider at the origin, the one drawn on top first.</summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			// direction and distance are ignored. Only colliders containing the origin count, and
			// the highest sprite sortingOrder wins, whereas Unity casts along the direction up to
			// the distance.
			Collider2D hit = Engine.objects.Where (g => g.activeInHierarchy)
				.SelectMany (g => g.components.OfType<Collider2D> ())
				.Where (c => c.enabled && !c.destroyed && c.Contains (origin))
				.OrderByDescending (c => c.gameObject.Has (typeof (SpriteRenderer)) ? c.GetComponent<SpriteRenderer> ().sortingOrder : 0)
				.FirstOrDefault ();
			return new RaycastHit2D { collider = hit, point = origin };
		}
	}

	public class Texture
	{
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGBA32 = 4,
	}

	public class Texture2D : Texture
	{
		public readonly int width, height;

		public Texture2D (int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipmap = false)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			// rect and pivot are ignored; Unity cuts the sprite from that rectangle of the texture
			// and places it on the pivot.
			return new Sprite { texture = texture };
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			// isPlaying stays true until Stop; in Unity it turns false on its own when a
			// non-looping clip ends.
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public static class GUI
	{
		public static Color color = new Color (1, 1, 1, 1);
		public static int depth;

		public static void DrawTexture (Rect position, Texture image)
		{
		}

		public static void Label (Rect position, string text)
		{
		}
	}

	public enum EventType
	{
		Repaint = 7,
	}

	/// <summary>The event OnGUI is handling: the host calls OnGUI once a frame, to draw.</summary>
	public class Event
	{
		public static readonly Event current = new Event ();
		/// <summary>
		/// Always Repaint here; Unity calls OnGUI several times a frame, for layout and input
		/// events as well as repaint.
		/// </summary>
		public EventType type { get { return EventType.Repaint; } }
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2,
	}

	public static class Application
	{
		public static string dataPath = Path.Combine (AppContext.BaseDirectory, "Assets");
		public static string persistentDataPath = Path.Combine (Path.GetTempPath (), "cardgame");
		/// <summary>The host switches the network off and on here.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool quitRequested;

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL: " + url);
		}

		public static void Quit ()
		{
			quitRequested = true;
			Console.WriteLine ("Application.Quit");
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Host";
	}

	/// <summary>Kept as key, kind and value lines in a file under persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();
		static string loadedFrom;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				if (loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values.Clear ();
					if (File.Exists (FilePath))
						foreach (string line in File.ReadAllLines (FilePath)) {
							int tab = line.IndexOf ('\t');
							if (tab > 0) values [line.Substring (0, tab)] = line.Substring (tab + 1).Replace ("\\n", "\n");
						}
				}
				return values;
			}
		}

		public static bool HasKey (string key)
		{
			return Values.ContainsKey (key);
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Values.TryGetValue (key, out string v) && int.TryParse (v, out int i) ? i : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return Values.TryGetValue (key, out string v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			SetString (key, value.ToString ());
		}

		public static void SetString (string key, string value)
		{
			Values [key] = value;
			Save ();
		}

		public static void Save ()
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (FilePath, Values.Select (kv => kv.Key + "\t" + kv.Value.Replace ("\n", "\\n")));
		}
	}

	/// <summary>What the host registered for a path; else a blank placeholder: a clip for Sounds/..., a sprite object for the rest.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		/// <summary>A prefab: an object outside the scene that Instantiate copies.</summary>
		public static GameObject Prefab (string path)
		{
			GameObject g = new GameObject (path.Split ('/').Last (), false);
			assets [path] = g;
			return g;
		}

		public static Object Load (string path)
		{
			// A path with no registered asset gives a placeholder here, where Unity's
			// Resources.Load returns null for a missing asset.
			if (assets.TryGetValue (path, out Object o)) return o;
			string last = path.Split ('/').Last ();
			if (path.StartsWith ("Sounds/")) return assets [path] = new AudioClip { name = last };
			GameObject g = Prefab (path);
			g.AddComponent<SpriteRenderer> ();
			g.AddComponent<BoxCollider2D> ();
			return g;
		}

		internal static void Clear ()
		{
			assets.Clear ();
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): input, time, screen, camera, 2D physics, renderers,
// application, logging, player prefs and the Android bridge, as the scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		public static Touch[] touches { get { return current; } }
		public static int touchCount { get { return current.Length; } }
		public static Vector3 acceleration { get; internal set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1f / 60f;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 1136;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}

		/// <summary>Orthographic: the screen centre is the camera's x, y; a pixel is 2*size/height units.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Ignores the camera's rotation and has no perspective case, unlike Unity, which uses
			// the camera's full projection.
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class Collider2D : Behaviour
	{
		internal virtual bool Contains(Vector2 p) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		/// <summary>
		/// Ignores the object's rotation, unlike Unity's box colliders, which turn with the object.
		/// </summary>
		internal override bool Contains(Vector2 p)
		{
			Vector3 s = transform.lossyScale, c = transform.position;
			float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
			return Math.Abs(p.x - cx) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - cy) <= Math.Abs(size.y * s.y) / 2;
		}
	}

	public static class Physics2D
	{
		/// <summary>The enabled collider of an active object containing the point, nearest (lowest z) first.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			foreach (GameObject go in Host.Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider2D c in go.components.OfType<Collider2D>())
				{
					if (c.enabled && !c.dying && c.Contains(point) && (best == null || go.transform.position.z < best.transform.position.z)) best = c;
				}
			}
			return best;
		}
	}

	public class Sprite : Object
	{
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		public Texture2D() { }
		public Texture2D(string name) { this.name = name; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public float range = 10;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
		public static void LoadLevelAsync(string name) { Host.RequestScene(name, false); }
		public static void LoadLevelAdditiveAsync(string name) { Host.RequestScene(name, true); }

		/// <summary>
		/// Only records and prints the URL; Unity opens it in the browser or the matching app.
		/// </summary>
		public static void OpenURL(string url)
		{
			Host.OpenedUrls.Add(url);
			Host.Print("[url] " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Logs.Add(message + "");
			Host.Print(message + "");
		}

		public static void LogError(object message)
		{
			Host.Errors.Add(message + "");
			Host.Print("[error] " + message);
		}
	}

	/// <summary>Kept in memory; written through to the file named by UNITY_PLAYERPREFS when it is set.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				string file = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				if (!string.IsNullOrEmpty(file) && File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				}
				return values;
			}
		}

		static void Write()
		{
			string file = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
			if (string.IsNullOrEmpty(file)) return;
			File.WriteAllLines(file, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}

		internal static void Clear() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; Write(); }
		/// <summary>
		/// Reads a value stored by SetString when it parses as a number, unlike Unity, which keeps
		/// string and int keys apart and gives the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void DeleteKey(string key) { Values.Remove(key); Write(); }
	}

	/// <summary>No Java here: the Android bridge only records its calls in Host.JavaCalls.</summary>
	public class AndroidJavaObject
	{
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Host.JavaCalls.Add("new " + className);
		}

		public T GetStatic<T>(string field)
		{
			Host.JavaCalls.Add(className + "." + field);
			// Any other type gives its default value (0, false, null), where Unity reads the Java
			// field.
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + field);
			return default(T);
		}

		public void CallStatic(string method, params object[] args) { Host.JavaCalls.Add(className + "." + method); }
		public void Call(string method, params object[] args) { Host.JavaCalls.Add(className + "#" + method); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

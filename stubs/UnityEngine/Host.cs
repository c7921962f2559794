// Stand-in for the Unity player: the host side of the engine stand-in. Tests and the start use it to
// register scene builders, set a frame's touches, tilt, screen and network, and run frames
// (messages, coroutines, tweens, end-of-frame destroys and scene loads, in that order).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		internal static bool building;

		/// <summary>Where everything the game shows is printed (Debug output, scenes, URLs, posts, alerts).</summary>
		public static Action<string> Output = Console.WriteLine;
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> ScenesRequested = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> JavaCalls = new List<string>();

		internal static void Print(string s) { Output?.Invoke(s); }

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			go.live = true;
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToArray(); }

		/// <summary>Takes an object and its children out of the scene, as a prefab asset that Instantiate copies.</summary>
		public static T Asset<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			foreach (GameObject g in Tree(go)) { objects.Remove(g); g.live = false; }
			return obj;
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray()) foreach (GameObject g in Tree(c.gameObject)) yield return g;
		}

		/// <summary>Builds objects as a scene load does: fields are set first, Awake and OnEnable come after.</summary>
		public static void Build(Action builder)
		{
			bool outer = !building;
			building = true;
			try { builder(); }
			finally
			{
				if (outer)
				{
					building = false;
					foreach (GameObject go in Live()) if (go.transform.parent == null) go.Activate(true);
				}
			}
		}

		public static void Scene(string name, Action builder) { scenes[name] = builder; }

		internal static void RequestScene(string name, bool additive)
		{
			ScenesRequested.Add(name);
			Print("[scene] " + name);
			pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		/// <summary>Loads a scene at once (the boot scene of a start or a test).</summary>
		public static void Load(string name)
		{
			if (scenes.TryGetValue(name, out Action b)) Build(b);
		}

		public static void SetTouches(params Touch[] touches) { Input.current = touches; }

		/// <summary>One touch for the next frame, at screen pixels.</summary>
		public static void Touch(TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
		{
			SetTouches(new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) });
		}

		/// <summary>A touch that begins, then ends on the next frame, at screen pixels.</summary>
		public static void Tap(float x, float y)
		{
			Touch(TouchPhase.Began, x, y);
			Frame();
			Touch(TouchPhase.Ended, x, y);
			Frame();
		}

		/// <summary>The screen pixel that shows a world point through Camera.main.</summary>
		public static Vector2 ScreenPoint(Vector2 world)
		{
			Camera cam = Camera.main;
			float unit = 2 * cam.orthographicSize / Screen.height;
			Vector3 c = cam.transform.position;
			return new Vector2((world.x - c.x) / unit + Screen.width / 2f, (world.y - c.y) / unit + Screen.height / 2f);
		}

		/// <summary>Taps the screen where a world point is shown.</summary>
		public static void TapWorld(float x, float y)
		{
			Vector2 p = ScreenPoint(new Vector2(x, y));
			Tap(p.x, p.y);
		}

		public static void SetAcceleration(Vector3 a) { Input.acceleration = a; }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetReachability(NetworkReachability r) { Application.internetReachability = r; }

		public static void Pause(bool paused)
		{
			foreach (GameObject go in Live()) foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()) Call(m, "OnApplicationPause", paused, true);
		}

		/// <summary>Runs frames of 1/60 s for the given time.</summary>
		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
		}

		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime;
			MonoBehaviour[] scripts = Scripts();
			foreach (MonoBehaviour m in scripts)
			{
				if (Runs(m) && !m.started) { m.started = true; Call(m, "Start"); }
			}
			foreach (MonoBehaviour m in scripts) if (Runs(m) && m.started) Call(m, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				co.wait -= deltaTime;
				if (co.wait <= 0.0001f) co.Step();
				if (co.done) coroutines.Remove(co);
			}
			iTween.Tick(deltaTime);
			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			var loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (var load in loads)
			{
				if (!load.Value) foreach (GameObject go in Live()) if (go.transform.parent == null && !go.keep) DestroyNow(go);
				Load(load.Key);
			}
			Input.current = new Touch[0];
		}

		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.awoken && m.enabled && m.gameObject.activeInHierarchy; }

		static MonoBehaviour[] Scripts()
		{
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (m.enabledCalled) { m.enabledCalled = false; Call(m, "OnDisable"); }
				}
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.SetParentLocal(null);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			if (!methods.TryGetValue(key, out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				{
					list.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
				}
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>Calls a message on one script, as the engine does; an exception is logged, not thrown.</summary>
		internal static bool Call(MonoBehaviour m, string name, object value = null, bool hasValue = false)
		{
			MethodInfo[] found = Methods(m.GetType(), name);
			if (found.Length == 0) return false;
			MethodInfo method = found.FirstOrDefault(f => f.GetParameters().Length == (hasValue ? 1 : 0)) ?? found[0];
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			if (args != null && !hasValue)
			{
				LogError("Failed to call function " + name + " of class " + m.GetType().Name + ": it requires 1 parameter");
				return true;
			}
			if (args != null && value != null && !method.GetParameters()[0].ParameterType.IsInstanceOfType(value))
			{
				throw new ArgumentException("Object of type '" + value.GetType() + "' cannot be converted to type '" + method.GetParameters()[0].ParameterType + "'.");
			}
			try
			{
				object r = method.Invoke(m, args);
				if (r is System.Collections.IEnumerator routine) m.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Exception(e.InnerException); }
			return true;
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()) received |= Call(m, name, value, hasValue);
			if (!received && requireReceiver) LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>A message that needs no receiver (iTween's oncomplete); a failure is logged.</summary>
		public static void SendQuiet(GameObject go, string name, object value, bool hasValue)
		{
			try { Send(go, name, value, hasValue, false); }
			catch (Exception e) { Exception(e); }
		}

		static void LogError(string message) { Debug.LogError(message); }

		internal static void Exception(Exception e)
		{
			Errors.Add(e.ToString());
			Print("[exception] " + e);
		}

		/// <summary>Clears the whole engine state, as between two tests.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			pendingLoads.Clear();
			scenes.Clear();
			building = false;
			Logs.Clear();
			Errors.Clear();
			ScenesRequested.Clear();
			OpenedUrls.Clear();
			JavaCalls.Clear();
			Input.current = new Touch[0];
			Input.acceleration = new Vector3(0, 0, 0);
			Time.deltaTime = 1f / 60f;
			SetScreen(640, 1136);
			SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
			Random.rng = new System.Random(1);
			PlayerPrefs.Clear();
			iTween.Reset();
			KTAlertView.Reset();
			SocialConector.Posts.Clear();
			IMobileSdkAdsUnityPlugin.Calls.Clear();
			iMobile.Reset();
		}
	}
}

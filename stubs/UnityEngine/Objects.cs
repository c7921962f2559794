// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and
// the MonoBehaviour messages, run by Host instead of the Unity player. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal bool dying;

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object obj)
		{
			if (obj == null || obj.dying) return;
			obj.dying = true;
			Host.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Keeps the root of a child object too, where Unity's DontDestroyOnLoad only works on
			// root objects.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			// Any Awake and OnEnable run here, before the overload below sets position and
			// rotation, whereas Unity places the clone before Awake.
			copy.Activate(true);
			return original is GameObject ? copy : map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.position = position;
			go.transform.rotation = rotation;
			return o;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParentLocal(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.eulerAngles = src.transform.eulerAngles;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = n;
				go.Attach(n, false);
			}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsNotSerialized) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			// Only arrays are copied; a List or other class value stays shared by the original and
			// the clone, whereas Unity gives the clone its own copy of serialized lists and
			// classes.
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		internal bool keep;
		internal bool live;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform, false);
			Host.Register(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Activate(value);
		}

		/// <summary>Awake/OnEnable (or OnDisable) for this object and its children that follow its state.</summary>
		internal void Activate(bool on)
		{
			if (!live || Host.building) return;
			if (on && !activeInHierarchy) return;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
			{
				if (on) m.Wake(); else if (m.enabledCalled) { m.enabledCalled = false; Host.Call(m, "OnDisable"); }
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) child.gameObject.Activate(on);
			}
		}

		internal void Attach(Component c, bool wake)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (wake && c is MonoBehaviour m && live && activeInHierarchy && !Host.building) m.Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c, true);
			return c;
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c, true);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true, true); }

		public static GameObject Find(string name)
		{
			// Matches only the object's own name; Unity also accepts a path such as Parent/Child.
			return Host.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.Live().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;

		internal void Wake()
		{
			if (!awoken) { awoken = true; Host.Call(this, "Awake"); }
			if (!enabledCalled && !destroyed && gameObject.activeInHierarchy) { enabledCalled = true; Host.Call(this, "OnEnable"); }
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopAllCoroutines() { foreach (Coroutine co in Host.coroutines) if (co.owner == this) co.done = true; }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;
		internal bool done;

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
				wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			}
			catch (Exception e) { done = true; Host.Exception(e); }
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 euler;

		public Vector3 position
		{
			// Adds the parent's position only and ignores its rotation and scale, which Unity
			// applies to local positions.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		/// <summary>z is kept in 0..360, as Unity reports it.</summary>
		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float a)
		{
			a %= 360f;
			return a < 0 ? a + 360f : a;
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(euler); }
			set { eulerAngles = value.eulerAngles; }
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 world = position;
				SetParentLocal(value);
				position = world;
			}
		}

		internal void SetParentLocal(Transform p)
		{
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.gameObject.name == name && !c.gameObject.destroyed);
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentT == null ? new Vector3(1, 1, 1) : parentT.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}

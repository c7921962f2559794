// Replacement for the iTween tweening library: the calls and hash keys the scripts use, run over the
// engine stand-in's frames. Each tween reaches its exact end value, then sends oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear, easeOutBack, easeOutQuart }
	public enum LoopType { none, loop, pingPong }

	class Tween
	{
		public GameObject target;
		public Func<Vector3> get;
		public Action<Vector3> set;
		public Vector3 from, to;
		public float time, delay, elapsed;
		public EaseType ease;
		public LoopType loop;
		public string oncomplete;
		public GameObject oncompletetarget;
		public object oncompleteparams;
		public bool hasParams, shake, started;
		public Func<Vector3> start;
	}

	static readonly List<Tween> tweens = new List<Tween>();
	static GameObject cameraFade;

	internal static void Reset()
	{
		tweens.Clear();
		cameraFade = null;
	}

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float F(Hashtable h, string key, float def)
	{
		return h.ContainsKey(key) ? Convert.ToSingle(h[key]) : def;
	}

	/// <summary>A missing axis keeps its value.</summary>
	static Vector3 Axes(Hashtable h, Vector3 v)
	{
		return new Vector3(F(h, "x", v.x), F(h, "y", v.y), F(h, "z", v.z));
	}

	static void Add(GameObject target, Hashtable h, Func<Vector3> get, Action<Vector3> set, Func<Vector3> to, bool from)
	{
		// A missing easetype gives easeOutQuart here, while iTween defaults to easeOutExpo; and
		// the cast only takes an EaseType value, where iTween also accepts the ease's name as a
		// string.
		var t = new Tween
		{
			target = target, get = get, set = set,
			time = F(h, "time", 1), delay = F(h, "delay", 0),
			ease = h.ContainsKey("easetype") ? (EaseType)h["easetype"] : EaseType.easeOutQuart,
			loop = h.ContainsKey("looptype") ? (LoopType)h["looptype"] : LoopType.none,
			oncomplete = h["oncomplete"] as string,
			oncompletetarget = h["oncompletetarget"] as GameObject ?? target,
			oncompleteparams = h["oncompleteparams"], hasParams = h.ContainsKey("oncompleteparams"),
		};
		if (from)
		{
			// The object jumps to the given value and comes back to where it was.
			t.start = () => { Vector3 back = get(); set(to()); return back; };
		}
		else
		{
			t.start = to;
		}
		tweens.Add(t);
	}

	public static void MoveTo(GameObject target, Hashtable h)
	{
		Add(target, h, () => target.transform.position, v => target.transform.position = v, () => Axes(h, target.transform.position), false);
	}

	public static void MoveFrom(GameObject target, Hashtable h)
	{
		Add(target, h, () => target.transform.position, v => target.transform.position = v, () => Axes(h, target.transform.position), true);
	}

	public static void ScaleTo(GameObject target, Hashtable h)
	{
		Add(target, h, () => target.transform.localScale, v => target.transform.localScale = v, () => Axes(h, target.transform.localScale), false);
	}

	public static void ScaleFrom(GameObject target, Hashtable h)
	{
		Add(target, h, () => target.transform.localScale, v => target.transform.localScale = v, () => Axes(h, target.transform.localScale), true);
	}

	/// <summary>Turns about z; the angle goes the whole way, so 1080 is three turns.</summary>
	public static void RotateTo(GameObject target, Hashtable h)
	{
		Vector3 angle = target.transform.eulerAngles;
		Add(target, h, () => angle, v => { angle = v; target.transform.eulerAngles = v; }, () => Axes(h, angle), false);
	}

	/// <summary>Shakes the scale by up to the given amount, fading out, and ends at the start scale.</summary>
	public static void ShakeScale(GameObject target, Hashtable h)
	{
		Vector3 rest = target.transform.localScale;
		Add(target, h, () => new Vector3(0, 0, 0), v => target.transform.localScale = rest + v, () => new Vector3(0, 0, 0), false);
		Tween t = tweens[tweens.Count - 1];
		t.shake = true;
		t.from = new Vector3(F(h, "x", 0), F(h, "y", 0), F(h, "z", 0));
		t.ease = EaseType.linear;
	}

	/// <summary>Key "a": the alpha of every SpriteRenderer of the object and its children.</summary>
	public static void FadeTo(GameObject target, Hashtable h)
	{
		Add(target, h, () => new Vector3(Alpha(target), 0, 0), v => SetAlpha(target, v.x), () => new Vector3(F(h, "a", F(h, "alpha", 0)), 0, 0), false);
	}

	public static void FadeFrom(GameObject target, Hashtable h)
	{
		Add(target, h, () => new Vector3(Alpha(target), 0, 0), v => SetAlpha(target, v.x), () => new Vector3(F(h, "a", F(h, "alpha", 0)), 0, 0), true);
	}

	static float Alpha(GameObject go)
	{
		SpriteRenderer r = Renderers(go).FirstOrDefault();
		return r == null ? 1 : r.color.a;
	}

	static void SetAlpha(GameObject go, float a)
	{
		foreach (SpriteRenderer r in Renderers(go)) r.color = new Color(r.color.r, r.color.g, r.color.b, a);
	}

	static IEnumerable<SpriteRenderer> Renderers(GameObject go)
	{
		SpriteRenderer r = go.GetComponent<SpriteRenderer>();
		if (r != null) yield return r;
		foreach (Transform c in go.transform) foreach (SpriteRenderer cr in Renderers(c.gameObject)) yield return cr;
	}

	/// <summary>One full-screen overlay with no collider; its alpha is the fade.</summary>
	public static GameObject CameraFadeAdd(Texture2D texture, int depth)
	{
		if (cameraFade != null) return cameraFade;
		cameraFade = new GameObject("iTween Camera Fade");
		SpriteRenderer r = cameraFade.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(texture == null ? "" : texture.name);
		r.color = new Color(0, 0, 0, 0);
		cameraFade.transform.position = new Vector3(0, 0, depth);
		return cameraFade;
	}

	/// <summary>The fade overlay's alpha (0 when there is none): 1 is a black screen.</summary>
	public static float CameraFadeAlpha { get { return cameraFade == null ? 0 : Alpha(cameraFade); } }

	public static void CameraFadeTo(Hashtable h)
	{
		if (cameraFade == null) { Debug.LogError("iTween Error: add a camera fade with CameraFadeAdd first"); return; }
		var a = new Hashtable(h) { ["a"] = F(h, "amount", 1) };
		FadeTo(cameraFade, a);
	}

	public static void CameraFadeFrom(Hashtable h)
	{
		if (cameraFade == null) { Debug.LogError("iTween Error: add a camera fade with CameraFadeAdd first"); return; }
		var a = new Hashtable(h) { ["a"] = F(h, "amount", 1) };
		FadeFrom(cameraFade, a);
	}

	public static void CameraFadeFrom(float amount, float time) { CameraFadeFrom(Hash("amount", amount, "time", time)); }

	/// <summary>Ends every tween of the object without its oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		tweens.RemoveAll(t => t.target == target || ReferenceEquals(t.target, target));
	}

	static float Ease(EaseType e, float t)
	{
		switch (e)
		{
			case EaseType.linear: return t;
			case EaseType.easeOutBack: { float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; }
			default: { t -= 1; return -(t * t * t * t - 1); }
		}
	}

	internal static void Tick(float dt)
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (!tweens.Contains(t)) continue;
			if (t.target == null) { tweens.Remove(t); continue; }
			if (!t.target.activeInHierarchy) continue;
			if (t.delay > 0) { t.delay -= dt; if (t.delay > 0.0001f) continue; }
			if (!t.started)
			{
				t.started = true;
				if (!t.shake) { Vector3 end = t.start(); t.from = t.get(); t.to = end; }
			}
			t.elapsed += dt;
			float p = t.time <= 0 ? 1 : Math.Min(1, t.elapsed / t.time);
			if (p >= 0.9999f) p = 1;
			if (t.shake)
			{
				float k = 1 - p;
				t.set(p >= 1 ? new Vector3(0, 0, 0) : new Vector3(Range(t.from.x) * k, Range(t.from.y) * k, Range(t.from.z) * k));
			}
			else
			{
				float e = Ease(t.ease, p);
				t.set(p >= 1 ? t.to : t.from + (t.to - t.from) * e);
			}
			if (p < 1) continue;
			// Loop type loop is not repeated: such a tween ends and sends oncomplete after one
			// pass, whereas iTween starts it again.
			if (t.loop == LoopType.pingPong)
			{
				Vector3 f = t.from;
				t.from = t.to;
				t.to = f;
				t.elapsed = 0;
				continue;
			}
			tweens.Remove(t);
			if (t.oncomplete != null && t.oncompletetarget != null)
			{
				if (t.hasParams) Host.SendQuiet(t.oncompletetarget, t.oncomplete, t.oncompleteparams, true);
				else Host.SendQuiet(t.oncompletetarget, t.oncomplete, null, false);
			}
		}
	}

	static float Range(float amount) { return amount == 0 ? 0 : UnityEngine.Random.Range(-amount, amount); }
}

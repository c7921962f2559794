// The start: does the Unity player's part for the boot scene and the title, then reads the
// player's commands from standard input (tap X Y, wait SECONDS, answer N, quit).
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static GameObject Obj(string name, float x, float y, string tag = null)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Button(string name, float x, float y, float w, float h)
	{
		GameObject go = Obj(name, x, y, "Button");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		return go;
	}

	static void Boot()
	{
		Obj("SaveData", 0, 0, "SaveData").AddComponent<SaveData>();
		GameObject cam = Obj("Main Camera", 0, 0, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraController>();
		Obj("GameFeetAD", 0, 0).AddComponent<GameFeetAD>();
		Obj("iMobileAD", 0, 0).AddComponent<iMobileAD>();
		Obj("LoadScene", 0, 0).AddComponent<LoadScene>();
	}

	static void Title()
	{
		TitleSceneController title = Obj("TitleSceneController", 0, 0).AddComponent<TitleSceneController>();
		title.NewGameButton = Button("NewGameButton", -140, -318, 240, 100);
		title.ContinueButton = Button("ContinueButton", 140, -318, 240, 100);
		title.SubMenuAll = Obj("SubMenuAll", 0, 0);
		string[] sub = { "Title_Folder", "Help", "MoreGames", "Twitter", "Facebook" };
		// The five sub-menu buttons sit in a row at x = -240, -120, 0, 120, 240 and y = -460; as
		// children of SubMenuAll they are inactive in the hierarchy whenever SubMenuAll is.
		for (int i = 0; i < sub.Length; i++) Button(sub[i], -240 + 120 * i, -460, 100, 100).transform.parent = title.SubMenuAll.transform;
		title.FadeTex = new Texture2D("FadeTex");
	}

	/// <summary>
	/// Overlay alpha seen at the end of the previous frame, or -1 when no active fade overlay
	/// exists.
	/// </summary>
	static float fade = -1;

	static void Frame()
	{
		Host.Frame();
		// A message comes only when the alpha was strictly between 0 and 1 last frame and is now
		// exactly 0 or 1, so a finished fade prints once: 0.98 then 1 prints "out finished", while
		// an overlay appearing at 0 prints nothing.
		float a = GameObject.Find("iTween Camera Fade") == null ? -1 : iTween.CameraFadeAlpha;
		if (fade > 0 && fade < 1 && (a == 0 || a == 1)) Console.WriteLine(a == 0 ? "[fade] in finished" : "[fade] out finished");
		fade = a;
	}

	static void Main()
	{
		Host.SetScreen(640, 1136);
		Host.Scene("Boot", Boot);
		Host.Scene("TitleScene", Title);
		Host.Load("Boot");
		Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Repeated spaces give no empty words, and a blank line is skipped without an echo.
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			switch (w[0])
			{
				case "tap":
					// A tap is a touch that begins, lasts one frame and ends at the same point,
					// with a frame run after each phase.
					Host.Touch(TouchPhase.Began, F(w[1]), F(w[2]));
					Frame();
					Host.Touch(TouchPhase.Ended, F(w[1]), F(w[2]));
					Frame();
					break;
				case "wait":
					// Time advances at 60 frames a second, rounded: wait 2 runs 120 frames, and
					// wait 0.01 runs 1 (0.6 rounded).
					for (int i = 0; i < Math.Round(F(w[1]) * 60); i++) Frame();
					break;
				case "answer":
					// Unlike tap and wait, this advances no frames.
					KTAlertView.sharedInstance.Answer(int.Parse(w[1]));
					break;
				case "quit":
					return;
				default:
					Console.WriteLine("commands: tap X Y | wait SECONDS | answer N | quit");
					break;
			}
		}
	}

	/// <summary>
	/// Invariant culture, so the decimal point is always a dot whatever the machine's locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}

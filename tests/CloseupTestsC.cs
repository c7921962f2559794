/*
 * Checks close-ups J37-J44 through the play scene. Open puts script T on room item 30 at (0,0) in
 * room 0, marks the listed items held, lets set wire the fields from parts made by B (tappable,
 * parented to act) and Part (shown only), then opens the close-up. When any items are held, Open
 * first taps (-270, 480) to bring the item strip forward, so Equip(box) can pick a box afterwards;
 * the boxes follow the held items in item order. Touch and Hold turn world points into screen
 * points and run one frame per touch, which the timed scripts rely on.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Close-ups J37-J44 in the play scene: each sits on waiting room item 30 at (0,0) of room 0, is
/// opened by a tap there and solved with taps, swipes, holds, tilts and items from the item strip.
/// </summary>
public class CloseupTestsC : GameTest
{
	PlayScene p;
	GameObject act;

	/// <summary>Starts the play scene with close-up T (fields set by set) and the given items held, brings the item strip to the front and taps the room item.</summary>
	T Open<T>(System.Action<T> set, params int[] items) where T : Component
	{
		T t = null;
		p = PlayScene.Start(s => { s.QuestStatus[0] = 1; foreach (int i in items) s.ItemStatus[i] = 1; }, (no, room) =>
		{
			// Only room 0 gets the close-up; other rooms are left as built.
			if (no > 0) return;
			t = PlayScene.RoomItem<T>(room, 30, "Item", 0, 0);
			act = t.gameObject;
			set(t);
		});
		if (items.Length > 0) Host.TapWorld(-270, 480);
		Host.TapWorld(0, 0);
		return t;
	}

	/// <summary>Equips the item in the given box of the item strip.</summary>
	static void Equip(int box) { Host.TapWorld(-170 + 100 * box, 480); }

	/// <summary>A tappable part of the close-up at world x, y.</summary>
	GameObject B(string name, float x, float y, string tag = null)
	{
		GameObject g = PlayScene.Tap(name, x, y, 70, tag);
		g.transform.parent = act.transform;
		return g;
	}

	/// <summary>A part of the close-up that is only shown, inactive when off is set.</summary>
	GameObject Part(string name, bool off = false)
	{
		// Placed at (0, 300) relative to act, with no collider.
		GameObject g = PlayScene.Child(act, name, 0, 300);
		g.SetActive(!off);
		return g;
	}

	static void Tap(GameObject g, int n = 1)
	{
		for (int i = 0; i < n; i++) Host.TapWorld(g.transform.position.x, g.transform.position.y);
	}

	/// <summary>One frame with a touch at a world point.</summary>
	static void Touch(TouchPhase phase, float x, float y)
	{
		// Host.Touch takes screen coordinates, so the world point is converted first.
		Vector2 s = Host.ScreenPoint(new Vector2(x, y));
		Host.Touch(phase, s.x, s.y);
		Host.Frame();
	}

	static Sprite Shown(GameObject g) { return g.GetComponent<SpriteRenderer>().sprite; }

	[Fact]
	public void J37_ThreeLongSwipesWithTheItemClearQuest8()
	{
		Sprite[] sp = PlayScene.Sprites("poster", 3);
		// Items 3 and 18 are held, so box 0 holds 3 and box 1 holds 18.
		HAGEposterAction a = Open<HAGEposterAction>(t => { t.itemno = 18; t.postersprite = sp; t.background = B("Poster", 0, 0); }, 3, 18);
		Equip(0);
		// Three left-to-right strokes across 500 world units with item 3 leave item 18 held.
		for (int i = 0; i < 3; i++) { Touch(TouchPhase.Began, -250, 0); Touch(TouchPhase.Ended, 250, 0); }
		Assert.Equal(1, p.Save.ItemStatus[18]);
		Equip(1);
		for (int i = 0; i < 3; i++) { Touch(TouchPhase.Began, -250, 0); Touch(TouchPhase.Ended, 250, 0); }
		Assert.Same(sp[2], Shown(a.background));
		Assert.Equal(0, p.Save.ItemStatus[18]);
		Assert.Equal(2, p.Save.QuestStatus[8]);
		// Room item 30 falls to 0 and room item 32 rises to 2.
		Assert.Equal(0, p.Save.RoomItemStatus[30]);
		Assert.Equal(2, p.Save.RoomItemStatus[32]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J38_CodesThenColoursSetFlag1()
	{
		GameObject[] no = new GameObject[4], col = new GameObject[4];
		PCAction a = Open<PCAction>(t =>
		{
			// Number buttons sit on row y = 0 and colour buttons on row y = -150, 100 apart from x
			// = -150.
			for (int i = 0; i < 4; i++) { no[i] = B("No" + i, -150 + 100 * i, 0, "PCButton"); col[i] = B("Col" + i, -150 + 100 * i, -150, "PCButton"); }
			t.NoObj = no;
			t.NoColObj = col;
			t.background = Part("Back");
			t.niceobj = Part("Nice");
			t.Nosprites = PlayScene.Sprites("no", 10);
			t.colsprite = PlayScene.Sprites("col", 8);
			t.backsprite = PlayScene.Sprites("back", 3);
		});
		// Four, three and three taps; the colour row stays hidden until the fourth button is
		// tapped once.
		Tap(no[0], 4); Tap(no[1], 3); Tap(no[2], 3);
		Host.Wait(1.1f);
		Assert.False(col[0].activeSelf);
		Tap(no[3]);
		Host.Wait(1.1f);
		Assert.True(col[0].activeSelf);
		// One, four, six and two taps on the colour buttons.
		Tap(col[0]); Tap(col[1], 4); Tap(col[2], 6); Tap(col[3], 2);
		Host.Wait(1.1f);
		Assert.True(p.Save.FlagData[1]);
		Assert.Same(a.backsprite[2], Shown(a.background));
		Assert.False(col[0].activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J39_ThirtyRubsGiveTheBagAndTheItemTheCard()
	{
		Sprite[] sp = PlayScene.Sprites("picture", 3);
		PictureFlameAction a = Open<PictureFlameAction>(t =>
		{
			// act's grandparent is taken as the room, so that room items 31 and 33 can be added
			// next to the close-up.
			GameObject room = act.transform.parent.parent.gameObject;
			PlayScene.RoomItem<Action>(room, 31, "Room1Bag", -200, 200, 1);
			PlayScene.RoomItem<Action>(room, 33, "Room1Card", 200, 200, 1);
			GameObject hart = PlayScene.Obj("Hart", 0, 0, 0);
			hart.AddComponent<HartAnimation>();
			// Instances of the heart get Unity's (Clone) suffix, which the loop below searches
			// for.
			t.hartprefab = Host.Asset(hart);
			t.Picture = B("Picture", 0, 0, "PictureFlame");
			t.picturespreite = sp;
			t.itemno = 10;
			t.mojiobj = Part("Moji");
			t.mojiobj2 = Part("Moji2");
		}, 3, 10);
		Equip(0);
		// Thirty taps with item 3 equipped.
		Tap(a.Picture, 30);
		Assert.Same(sp[1], Shown(a.Picture));
		Assert.True(a.mojiobj.activeSelf);
		Assert.Equal(2, p.Save.RoomItemStatus[31]);
		Assert.True(p.Save.FlagData[2]);
		Assert.Equal(1, p.Save.RoomItemStatus[33]);
		int hearts = 0;
		// Ends each heart by sending HartEnd and stepping a frame. The cap of 31 stops the loop if
		// hearts keep appearing, so a count of 30 shows exactly one heart per tap.
		for (GameObject h; hearts < 31 && (h = GameObject.Find("Hart(Clone)")) != null; hearts++) { h.SendMessage("HartEnd"); Host.Frame(); }
		Assert.Equal(30, hearts);
		// Box 1 holds item 10.
		Equip(1);
		Tap(a.Picture);
		Assert.Same(sp[2], Shown(a.Picture));
		Assert.Equal(2, p.Save.RoomItemStatus[33]);
		Assert.Equal(0, p.Save.RoomItemStatus[30]);
		Assert.Empty(Host.Errors);
	}

	/// <summary>Three turns of the phone through the four quarters of a circle in the given direction, each tilt held three frames, ending where they began.</summary>
	static void Turn(int dir)
	{
		// Steps i = 0 to 12 walk q through three cycles of four and back to the start. The outer
		// +4 and % 4 keep q in 0-3 when dir is -1; for example, i = 1 gives (-1 + 4) % 4 = 3.
		for (int i = 0; i <= 12; i++)
		{
			int q = (i * dir % 4 + 4) % 4;
			// The four tilts are q 0: (0.5, -1), q 1: (0.5, 1), q 2: (-0.5, 1) and q 3: (-0.5,
			// -1).
			Host.SetAcceleration(new Vector3(q < 2 ? .5f : -.5f, q % 3 == 0 ? -1 : 1, 0));
			Host.Wait(.05f);
		}
	}

	[Fact]
	public void J40_ThreeTurnsOfThePhoneSetFlag28()
	{
		GameObject[] h = new GameObject[3];
		Poster01Action a = Open<Poster01Action>(t =>
		{
			for (int i = 0; i < 3; i++) h[i] = Part("Hart" + i);
			t.hartobjs = h;
			t.gyro = Part("Gyro");
			t.niceobj = Part("Nice", true);
		});
		// Turning the wrong way round lights no heart.
		Turn(-1);
		Assert.False(h[0].activeSelf);
		Turn(1);
		Assert.True(h[2].activeSelf);
		Assert.True(a.niceobj.activeSelf);
		Assert.True(p.Save.FlagData[28]);
		Assert.Equal(1, p.Save.RoomItemStatus[30]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J41_FiveDifferencesSetFlag27()
	{
		GameObject[] b = new GameObject[5], top = new GameObject[5];
		Poster02Action a = Open<Poster02Action>(t =>
		{
			for (int i = 0; i < 5; i++) { b[i] = B("Bottom" + i, -200 + 100 * i, -100, "Poster02"); top[i] = Part("Top" + i); }
			t.bottoms = b;
			t.tops = top;
			t.niceobj = Part("Nice", true);
		});
		// Four bottoms, then bottom 0 again; repeating one already found does not finish the
		// puzzle.
		for (int i = 0; i < 4; i++) Tap(b[i]);
		Tap(b[0]);
		Assert.False(p.Save.FlagData[27]);
		Tap(b[4]);
		Assert.True(top[4].activeSelf);
		Assert.Equal(1f, b[4].GetComponent<SpriteRenderer>().color.a);
		Assert.True(a.niceobj.activeSelf);
		Assert.True(p.Save.FlagData[27]);
		Assert.Equal(1, p.Save.RoomItemStatus[30]);
		Assert.Empty(Host.Errors);
	}

	/// <summary>Presses a part and lets go after the given seconds.</summary>
	static void Hold(GameObject g, float seconds)
	{
		Vector3 w = g.transform.position;
		Touch(TouchPhase.Began, w.x, w.y);
		// The Began and Ended frames count toward the time, so the loop starts at 2 and the hold
		// lasts seconds * 60 frames; 1.5 s gives 90.
		for (int i = 2; i < seconds * 60; i++) Touch(TouchPhase.Stationary, w.x, w.y);
		Touch(TouchPhase.Ended, w.x, w.y);
	}

	[Fact]
	public void J42_FourTimedHoldsSetFlag26()
	{
		GameObject[] g = new GameObject[4];
		Poster03Action a = Open<Poster03Action>(t =>
		{
			for (int i = 0; i < 4; i++) g[i] = B("Green" + i, -150 + 100 * i, 0, "Poster03");
			t.greenobjs = g;
			t.countobj = Part("Count");
			t.countobj.AddComponent<TextMesh>();
			t.niceobj = Part("Nice", true);
		});
		// A 1.5 s hold on the first green leaves it transparent.
		Hold(g[0], 1.5f);
		Assert.Equal(0f, g[0].GetComponent<SpriteRenderer>().color.a);
		float[] times = { 2, 9, 8, 5 };
		// Each hold runs half a second over its target: 2.5, 9.5, 8.5 and 5.5 s.
		for (int i = 0; i < 4; i++) Hold(g[i], times[i] + .5f);
		Assert.Equal(1f, g[1].GetComponent<SpriteRenderer>().color.a);
		Assert.Equal("5", a.countobj.GetComponent<TextMesh>().text);
		Assert.True(a.niceobj.activeSelf);
		Assert.True(p.Save.FlagData[26]);
		Assert.Equal(1, p.Save.RoomItemStatus[30]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J43_CardTwoAndItsPictureForTwoSeconds()
	{
		GameObject pic = null;
		Open<Room1CardAction>(t =>
		{
			GameObject card = PlayScene.Obj("Card2ON", 0, 0, 0);
			pic = PlayScene.Child(card, "Illust", 300, 300);
			pic.SetActive(false);
			card.AddComponent<IllustImage02>().illustimage02 = pic;
		});
		// Opening alone is enough: the close-up hides at once and the picture shows.
		Assert.False(act.activeSelf);
		Assert.True(pic.activeSelf);
		// The illustration placed at x 300 is shown at x 0.
		Assert.Equal(0f, pic.transform.position.x);
		Assert.Equal(1, p.Save.card);
		Assert.True(p.Save.ImageData[2]);
		Assert.Equal(1, p.Save.RoomItemStatus[30]);
		Host.Wait(2.1f);
		Assert.False(pic.activeSelf);
		Assert.False(p.Game.TouchActionOFF);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void J44_PagesThenTheItemRevealItem17()
	{
		Sprite[] sp = PlayScene.Sprites("scrap", 5);
		ScrapAction a = Open<ScrapAction>(t =>
		{
			t.ScrapBackground = B("Scrap", 0, 0, "PictureFlame");
			t.Scrapsprite = sp;
			t.itemno = 16;
			t.mojiobj = Part("Moji", true);
			t.returnobj = act.transform.FindChild("Return").gameObject;
		}, 3, 16);
		Equip(0);
		// Three taps with item 3 reach page sprite 2.
		Tap(a.ScrapBackground, 3);
		Assert.Same(sp[2], Shown(a.ScrapBackground));
		Assert.False(a.mojiobj.activeSelf);
		Equip(1);
		Tap(a.ScrapBackground);
		Assert.True(a.mojiobj.activeSelf);
		Assert.False(a.returnobj.activeSelf);
		// After a second the background moves to sprite 3; one more tap shows sprite 4 and swaps
		// item 16 for 17.
		Host.Wait(1.1f);
		Assert.Same(sp[3], Shown(a.ScrapBackground));
		Tap(a.ScrapBackground);
		Assert.Same(sp[4], Shown(a.ScrapBackground));
		Assert.Equal(1, p.Save.ItemStatus[17]);
		Assert.Equal(0, p.Save.ItemStatus[16]);
		Assert.Equal(0, p.Save.RoomItemStatus[30]);
		Assert.False(act.activeSelf);
		Assert.True(p.ItemMemo.activeSelf);
		Assert.Empty(Host.Errors);
	}
}

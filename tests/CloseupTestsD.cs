/*
 * Checks close-ups J45-J50 and rooms 6 and 7. Begin starts the play scene with quest 0 done and
 * lets fill add to room 0. When room 6 is built, Begin gives its RoomTENJOU a spotlight, two doors
 * and two hidden items, and keeps it in ten. Open uses Begin to put script T on room item no at
 * (0,0) and stores room and act before make runs, so make can read act. Open does not tap, so each
 * test taps (0,0) itself.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Close-ups J45-J50, opened by a tap on their room item at world (0,0) in room 0, and the ceiling
/// and closet rooms (J51, J52) loaded as the saved room.
/// </summary>
public class CloseupTestsD : GameTest
{
	GameObject act, room;
	RoomTENJOU ten;

	/// <summary>Starts the play scene past the quest 0 memo; room 6 gets its doors, light and hidden items.</summary>
	void Begin(Action<SaveData> saved, Action<GameObject> fill = null)
	{
		PlayScene.Start(s => { s.QuestStatus[0] = 1; saved?.Invoke(s); }, (no, r) =>
		{
			// fill runs for room 0 only; room 6 is wired whatever fill does.
			if (no == 0) fill?.Invoke(r);
			if (no != 6) return;
			ten = r.GetComponent<RoomTENJOU>();
			ten.spotlight = Add(r, "Spotlight");
			ten.spotlight.AddComponent<Light>();
			// itemno 7 on the spotlight is the item the ceiling test holds.
			ten.spotlight.AddComponent<Spotlight>().itemno = 7;
			ten.leftdoor = Add(r, "LeftDoor", -145);
			ten.rightdoor = Add(r, "RightDoor", 145);
			ten.BLobj = Add(r, "BL", -100, -250, "Untagged");
			ten.minusdriverobj = Add(r, "Driver", 100, -250, "Untagged");
		});
	}

	/// <summary>Room item no in room 0 whose close-up holds T; make sets T's fields (act is the ActionObj).</summary>
	T Open<T>(int no, Action<T> make, Action<SaveData> saved = null) where T : Component
	{
		T t = null;
		Begin(saved, r => { room = r; t = PlayScene.RoomItem<T>(r, no, "Item", 0, 0); act = t.gameObject; make(t); });
		return t;
	}

	/// <summary>A sprite child at parent + (x, y), one step in front; with a tag it gets an 80x80 collider.</summary>
	static GameObject Add(GameObject parent, string name, float x = 0, float y = 0, string tag = null, bool on = true)
	{
		GameObject go = PlayScene.Child(parent, name, x, y);
		if (tag != null)
		{
			// Even "Untagged" gets a collider, so the object can be tapped while staying out of
			// tag lookups.
			go.tag = tag;
			go.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
		}
		go.SetActive(on);
		return go;
	}

	static void Tap(GameObject go) { Host.TapWorld(go.transform.position.x, go.transform.position.y); }
	static void Taps(GameObject[] gos, params int[] order) { foreach (int i in order) Tap(gos[i]); }
	/// <summary>
	/// Always equips box 0 at x -170, which is the first held item.
	/// </summary>
	static void Equip() { Host.TapWorld(-270, 480); Host.TapWorld(-170, 480); }

	/// <summary>One stroke: Began on the first object, Moved over each, Ended on the last.</summary>
	static void Drag(params GameObject[] path)
	{
		// i runs from -1 to path.Length, giving Began on path[0], one Moved per object and Ended
		// on the last, with Math.Clamp keeping the index in range. A single object gets Began,
		// Moved and Ended all on itself.
		for (int i = -1; i <= path.Length; i++)
		{
			Vector2 v = Host.ScreenPoint(path[Math.Clamp(i, 0, path.Length - 1)].transform.position);
			Host.Touch(i < 0 ? TouchPhase.Began : i == path.Length ? TouchPhase.Ended : TouchPhase.Moved, v.x, v.y);
			Host.Frame();
		}
	}

	[Fact]
	public void SmartPhonePatternClearsQuest1()
	{
		SmartPhoneAction a = Open<SmartPhoneAction>(11, t =>
		{
			// Dot i sits at column i % 3 and row i / 3, with x from -100 to 100 and y from 100
			// down, so dot 4 is the centre (0,0).
			t.SmartPhoneButton = Enumerable.Range(0, 9).Select(i => Add(act, "Dot" + i, i % 3 * 100 - 100, 100 - i / 3 * 100, "SmartPhoneButton", false)).ToArray();
			t.SmartPhoneLine = Enumerable.Range(0, 28).Select(i => Add(act, "Line" + i, on: false)).ToArray();
			t.CrearImage = Add(act, "Clear", on: false);
		});
		Host.TapWorld(0, 0);
		GameObject[] d = a.SmartPhoneButton;
		// Ending on dot 4 adds one step too many; the pattern is rejected, no flag is set and
		// every line is hidden again.
		Drag(d[0], d[3], d[1], d[4], d[2], d[5], d[6], d[7], d[8], d[4]);
		Host.Wait(1.1f);
		Assert.False(SaveData.Load.FlagData[0] || a.SmartPhoneLine.Any(l => l.activeSelf));
		Drag(d[0], d[3], d[1], d[4], d[2], d[5], d[6], d[7], d[8]);
		Host.Wait(1.1f);
		Assert.True(SaveData.Load.FlagData[0] && a.CrearImage.activeSelf);
		Assert.Equal(2, SaveData.Load.QuestStatus[1]);
		// Tapping dot 4 afterwards must write sekeikai to the log exactly once.
		Tap(d[4]);
		Host.Wait(1.1f);
		Assert.Single(Host.Logs, "sekeikai");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StickchestCode1123GivesItem3()
	{
		StickchestAction a = Open<StickchestAction>(12, t =>
		{
			t.nosprite = PlayScene.Sprites("no", 10);
			t.casesprite = PlayScene.Sprites("case", 2);
			t.noobj = Enumerable.Range(0, 4).Select(i => Add(act, "No" + i, i * 100 - 150, 0, "PCButton")).ToArray();
			t.caseobj = Add(act, "Case");
			t.stickobj = Add(act, "Stickobj", 0, -200, "Untagged", false);
			t.mojiobj = Add(act, "Moji", on: false);
		});
		Host.TapWorld(0, 0);
		// Changing one digit and then leaving and returning must reset it to sprite no0.
		Taps(a.noobj, 0);
		Host.TapWorld(250, -350);
		Host.TapWorld(0, 0);
		Assert.Equal("no0", a.noobj[0].GetComponent<SpriteRenderer>().sprite.name);
		// These taps give 1-1-2-2; the next tap on digit 3 makes 1-1-2-3.
		Taps(a.noobj, 0, 1, 2, 2, 3, 3);
		Host.Wait(1.1f);
		Assert.False(a.stickobj.activeSelf);
		Taps(a.noobj, 3);
		Host.Wait(1.1f);
		Assert.Equal("case1", a.caseobj.GetComponent<SpriteRenderer>().sprite.name);
		Tap(a.stickobj);
		Assert.Equal(1, SaveData.Load.ItemStatus[3]);
		Assert.True(SaveData.Load.FlagData[5] && !a.stickobj.activeSelf);
	}

	[Fact]
	public void TVTenHeadsAndHairsClearQuest7()
	{
		GameObject[] carts = null;
		TVAction a = Open<TVAction>(13, t =>
		{
			t.textobj = Add(act, "Text");
			t.background = Add(act, "Back");
			t.vsimage = Add(act, "VS", on: false);
			t.returnobj = Add(act, "Ret", on: false);
			t.countobj = Add(act, "Count");
			t.countobj.AddComponent<TextMesh>();
			t.backsprite = PlayScene.Sprites("back", 2);
			t.headsprite = PlayScene.Sprites("head", 2);
			t.textspreite = PlayScene.Sprites("text", 3);
			t.stage1all = Add(act, "Stage1", on: false);
			t.stage2all = Add(act, "Stage2", on: false);
			t.head = Add(t.stage1all, "Head", 250, 300);
			t.cart = Add(t.stage1all, "Cart", -250, -200);
			carts = Enumerable.Range(0, 6).Select(i => Add(t.stage1all, "Go" + i, i * 100 - 250, -200, "PCButton")).ToArray();
			t.keobjs = new[] { Add(t.stage2all, "hair0", -100, 0, "KEOBJ"), Add(t.stage2all, "hair2", 100, 0, "KEOBJ") };
			// KeyTV room item 14 at (200,0) starts at status 1; item 14 is held as well.
			PlayScene.RoomItem<Action>(room, 14, "KeyTV", 200, 0, 1);
		}, s => s.ItemStatus[14] = 1);
		// With nothing equipped, the tap at (0,0) must not open the close-up.
		Host.TapWorld(0, 0);
		Assert.False(act.activeSelf);
		Equip();
		// Up to nine games. The loop stops once the close-up is open at the check, which the test
		// takes as the game having been won.
		for (int k = 0; k < 9 && !act.activeSelf; k++)
		{
			// A fast head too far from the cart is missed; the game is over and the player tries again.
			Host.TapWorld(0, 0);
			Host.Wait(2.1f);
			for (int n = 0; n < 10 && !a.textobj.activeSelf; n++)
			{
				// Taps the cart button whose x matches the head's x.
				Tap(carts.First(c => c.transform.position.x == a.head.transform.position.x));
				// Then steps frames until the head is back at y 300 or the text shows, for at most
				// 300 frames.
				for (int f = 0; f < 300 && a.head.transform.position.y < 300 && !a.textobj.activeSelf; f++) Host.Frame();
			}
			Host.Wait(2.1f);
		}
		// hair0 is tapped once and hair2 three times.
		Taps(a.keobjs, 0, 1, 1, 1);
		Host.Wait(0.4f);
		Assert.Equal(2, SaveData.Load.QuestStatus[7]);
		Host.Wait(1.1f);
		Assert.Equal(2, SaveData.Load.RoomItemStatus[14]);
		Assert.Equal(0, SaveData.Load.RoomItemStatus[13]);
		Assert.True(a.returnobj.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TreasureOpensWithItem23AndGivesLetter()
	{
		TreasureAction a = Open<TreasureAction>(15, t =>
		{
			t.itemno = 23;
			t.backsprite = PlayScene.Sprites("treasure", 2);
			t.background = Add(act, "backgroundT", 0, 0, "Untagged");
			t.mojiobj = Add(act, "Moji", on: false);
			t.riter = Add(act, "Letter", 0, 300);
			t.returnobj = Add(act, "Ret");
		}, s => s.ItemStatus[23] = 1);
		Host.TapWorld(0, 0);
		// A tap on the background with nothing equipped must not show the letter.
		Host.TapWorld(0, 0);
		Host.Wait(1.1f);
		Assert.False(a.riter.activeSelf);
		// Equips item 23, the box key.
		Equip();
		Host.TapWorld(0, 0);
		Host.Wait(1.1f);
		Host.TapWorld(250, -350);
		Host.TapWorld(0, 0);
		Assert.False(a.riter.activeSelf);
		Host.TapWorld(0, 0);
		Host.Wait(1.1f);
		Assert.True(a.riter.activeSelf);
		// Tapping the letter swaps item 23 for item 24 and sets room item 15 to 0.
		Host.TapWorld(0, 0);
		Assert.Equal(1, SaveData.Load.ItemStatus[24]);
		Assert.Equal(0, SaveData.Load.ItemStatus[23]);
		Assert.Equal(0, SaveData.Load.RoomItemStatus[15]);
	}

	[Fact]
	public void YaoiMemoClosesOnlyByReturn()
	{
		Open<YaoImemoAction>(16, t => { });
		Host.TapWorld(0, 0);
		// A tap inside the memo does not close it; only the return tap at (250, -350) does.
		Host.TapWorld(0, 0);
		Assert.True(act.activeSelf);
		Host.TapWorld(250, -350);
		Assert.False(act.activeSelf);
		Host.TapWorld(0, 0);
		Assert.True(act.activeSelf);
	}

	[Fact]
	public void HolesInOrderLeadToCeilingRoom()
	{
		holeAction a = Open<holeAction>(17, t =>
		{
			t.buttons = Enumerable.Range(0, 6).Select(i => Add(act, "Hole" + i, i * 100 - 250, 0, "hole")).ToArray();
			t.backobj = Add(act, "Back");
			t.background = Add(act, "Bg");
			t.mojiobj = Add(act, "Moji", on: false);
			t.backsprites = PlayScene.Sprites("hole", 2);
			t.image = new Sprite("open");
		});
		Host.TapWorld(0, 0);
		Taps(a.buttons, 0);
		// One tap on hole 0 leaves it shown.
		Assert.True(a.buttons[0].activeSelf);
		Taps(a.buttons, 2, 5, 4, 0, 3, 1);
		Host.Wait(1.1f);
		Assert.True(SaveData.Load.FlagData[7]);
		Assert.Equal(6, SaveData.Load.RoomNo);
		// The room now tagged Room must carry RoomTENJOU, which shows room 6 was loaded.
		Assert.NotNull(GameObject.FindGameObjectWithTag("Room").GetComponent<RoomTENJOU>());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CeilingTiltAndTorchFindItems8And10()
	{
		// Starts in room 6 holding item 7.
		Begin(s => { s.RoomNo = 6; s.ItemStatus[7] = 1; });
		// One frame tilted left, then flat. After a second the right door must sit at -145, the
		// same x the left door was placed at.
		Host.SetAcceleration(new Vector3(-1, 0, 0));
		Host.Frame();
		Host.SetAcceleration(new Vector3(0, 0, 0));
		Host.Wait(1.1f);
		Assert.Equal(-145, ten.rightdoor.transform.position.x);
		// Without the torch equipped, dragging over BL and tapping it gives no item 8.
		Drag(ten.BLobj);
		Tap(ten.BLobj);
		Assert.Equal(0, SaveData.Load.ItemStatus[8]);
		// Equipping item 7 sets the spotlight range to 350.
		Equip();
		Assert.Equal(350, ten.spotlight.GetComponent<Light>().range);
		Drag(ten.BLobj);
		Tap(ten.BLobj);
		// Closes at (250, -300) before searching for the driver.
		Host.TapWorld(250, -300);
		Drag(ten.minusdriverobj);
		Tap(ten.minusdriverobj);
		Assert.Equal(1, SaveData.Load.ItemStatus[8]);
		Assert.Equal(1, SaveData.Load.ItemStatus[10]);
		Assert.True(SaveData.Load.FlagData[8] && SaveData.Load.FlagData[9]);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void ClosetPairShowsAtStatus0Or2(int status, bool shown)
	{
		GameObject pair = null;
		// Starts in room 7 with room item 31 at the status under test.
		PlayScene.Start(s => { s.QuestStatus[0] = 1; s.RoomNo = 7; s.RoomItemStatus[31] = status; }, (no, r) =>
		{
			// The pair is created in the opposite of the expected state, so the assert shows that
			// RoomCloset set it.
			if (no == 7) r.GetComponent<RoomCloset>().hujosiekisu = pair = Add(r, "Pair", on: !shown);
		});
		Assert.Equal(shown, pair.activeSelf);
	}
}

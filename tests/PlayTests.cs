/*
 * Checks the play scene by starting it from save values through PlayScene.Start, optionally adding
 * room objects through a per-room callback, then tapping world points and reading back the strips,
 * memos, room objects and the comma-separated lists saved in EncryptedPlayerPrefs. The quest strip
 * and the item strip share one row at y 480, with boxes 100 apart from x -170 and the switch
 * toggle at -270. Which strip is in front decides what a slot tap hits. The helpers turn world
 * points into touches and sort strip boxes by x, so an index always means the box at that position
 * from the left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The play scene's jobs (J11-J19): strips, memos, items, rooms, close-ups, buttons, time attack.</summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// Reads whatever SaveData.Load returns at the moment of the call, so it follows the live save
	/// after a scene change.
	/// </summary>
	static SaveData S { get { return SaveData.Load; } }
	/// <summary>
	/// FindGameObjectWithTag returns one object, so these tests rely on a single loaded room. The
	/// arrow test asserts that.
	/// </summary>
	static GameObject Room { get { return GameObject.FindGameObjectWithTag("Room"); } }
	static void Tap(float x, float y) { Host.TapWorld(x, y); }
	/// <summary>Taps box i of the strip in front (boxes at x -170, -70, 30 …).</summary>
	static void Slot(int i) { Tap(-170 + 100 * i, 480); }
	/// <summary>
	/// x -270 on the strip row is where the tests tap to bring the other strip to the front.
	/// </summary>
	static void Switch() { Tap(-270, 480); }
	/// <summary>
	/// Yields null, not an exception, when the renderer has no sprite. The quest test compares that
	/// with null for a closed big memo.
	/// </summary>
	static string Sprite(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite?.name; }
	/// <summary>
	/// A saved "1,2,1," loses its trailing comma and parses to [1, 2, 1].
	/// </summary>
	static int[] Saved(string key) { return EncryptedPlayerPrefs.GetString(key).TrimEnd(',').Split(',').Select(int.Parse).ToArray(); }
	static T[] Boxes<T>(string tag) where T : Component
	{
		// Ordering by x makes index i the i-th box from the left, whatever order the objects were
		// found in.
		return GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<T>()).OrderBy(b => b.transform.position.x).ToArray();
	}
	/// <summary>
	/// Item numbers in on-screen order. The tests expect ascending numbers with new items appended,
	/// as in [3, 5, 6, 8, 12].
	/// </summary>
	static int[] Items() { return Boxes<ItemBox>("ItemBox").Select(b => b.itemno).ToArray(); }

	/// <summary>The play scene with quest 0 already open (no big memo) and the given items held.</summary>
	static PlayScene Play(params int[] items)
	{
		// Quest 0 at 1 keeps the big memo shut. Each listed item is set to 1, meaning held.
		return PlayScene.Start(s => { s.QuestStatus[0] = 1; foreach (int i in items) s.ItemStatus[i] = 1; });
	}

	/// <summary>A touch that begins at one world point and is released at another.</summary>
	static void Slide(float x0, float y0, float x1, float y1)
	{
		// Both points go through ScreenPoint, so a slide tests whether a release away from the
		// start point still counts as a tap.
		Vector2 a = Host.ScreenPoint(new Vector2(x0, y0)), b = Host.ScreenPoint(new Vector2(x1, y1));
		Host.Touch(TouchPhase.Began, a.x, a.y);
		Host.Frame();
		Host.Touch(TouchPhase.Ended, b.x, b.y);
		Host.Frame();
	}

	/// <summary>A touch that begins at a world point, moves by each dx in turn and is released.</summary>
	static void Drag(float x, float y, params float[] dxs)
	{
		Vector2 p = Host.ScreenPoint(new Vector2(x, y));
		Host.Touch(TouchPhase.Began, p.x, p.y);
		Host.Frame();
		foreach (float dx in dxs)
		{
			p.x += dx;
			// Each move event carries its own delta as well as the new position. The strip scroll
			// test relies on the last delta to keep the strip sliding after release.
			Host.Touch(TouchPhase.Moved, p.x, p.y, dx, 0);
			Host.Frame();
		}
		Host.Touch(TouchPhase.Ended, p.x, p.y);
		Host.Frame();
	}

	[Fact]
	public void PlaySceneStartsFromTheSave()
	{
		// Quest 0 is left unset here, so the big memo for quest 0 is expected to open.
		PlayScene p = PlayScene.Start(s => { s.RoomNo = 2; s.QuestStatus[1] = 2; s.ItemStatus[7] = 1; s.ItemStatus[3] = 2; });
		Assert.Empty(Host.Errors);
		// RoomNo 2 leads to exactly one room scene request, Room2, with the room at x 0.
		Assert.Equal(new[] { "Room2" }, Host.ScenesRequested);
		Assert.NotNull(Room.GetComponent<Room2>());
		Assert.Equal(0, Room.transform.position.x);
		QuestBox[] q = Boxes<QuestBox>("QuestBox");
		Assert.Equal(Enumerable.Range(0, 12), q.Select(b => b.Questno));
		// Twelve quest boxes 100 apart put the last at -170 + 1100 = 930.
		Assert.Equal(-170 + 1100, q[11].transform.position.x);
		// Quest 0 is saved as opened, and quest 1 keeps its 2.
		Assert.Equal(new[] { 1, 2, 1, 1, 1, 0 }, Saved("QuestStatus").Take(6));
		// Quest 5 still at 0 draws its sprite fully transparent.
		Assert.Equal(0, q[5].Spriteimage.GetComponent<SpriteRenderer>().color.a);
		// Items at status 1 and 2 both show, in ascending number.
		Assert.Equal(new[] { 3, 7 }, Items());
		Assert.True(p.BigMemo.activeSelf);
		Assert.Equal("bigmemo0", Sprite(p.BigMemo));
	}

	[Fact]
	public void StripsSwitchAndScroll()
	{
		PlayScene p = Play(3);
		// The strip in front sits at z 2 and the one behind at z 4. Each switch swaps them.
		Switch();
		Assert.Equal(2, p.ItemAll.transform.position.z);
		Assert.Equal(4, p.QuestAll.transform.position.z);
		Switch();
		Assert.Equal(2, p.QuestAll.transform.position.z);
		Assert.Equal(4, p.ItemAll.transform.position.z);
		// A drag of -1000 is clamped at -660, the left limit of the quest strip.
		Drag(0, 480, -1000);
		Assert.Equal(-660, p.QuestAll.transform.position.x);
		Drag(0, 480, 30);
		Host.Wait(4);
		// A final move of 30 keeps the strip coasting after release. 30 * 60 / 4 is 450 in integer
		// maths, so it settles at -660 + 30 + 450 = -180.
		Assert.Equal(-660 + 30 + 30 * 60 / 4, p.QuestAll.transform.position.x, 0.01);
		// A tap away from the strip must not move it.
		Tap(0, 0);
		Host.Wait(4);
		Assert.Equal(-660 + 30 + 30 * 60 / 4, p.QuestAll.transform.position.x, 0.01);
		Drag(0, 480, 1000);
		// Dragging right clamps at 0, and the item strip follows to the same x.
		Assert.Equal(0, p.QuestAll.transform.position.x);
		Assert.Equal(0, p.ItemAll.transform.position.x);
	}

	[Fact]
	public void ItemsEquipMemosOpenAndClose()
	{
		Action box = null;
		// Quest 0 is left at 0, so the big memo is open. Box is room item 10 at the origin.
		PlayScene p = PlayScene.Start(s => s.ItemStatus[3] = s.ItemStatus[5] = 1, (n, room) => box = PlayScene.RoomItem<Action>(room, 10, "Box", 0, 0));
		// While the big memo is open, a tap on the box does nothing. The tap at (250, -300) then
		// closes it.
		Tap(0, 0);
		Assert.False(box.gameObject.activeSelf);
		Tap(250, -300);
		Assert.False(p.BigMemo.activeSelf);
		Switch();
		// With items 3 and 5, slot 1 is item 5. The first tap equips it and puts Waku over the box
		// at -100 + 30 = -70.
		Slot(1);
		Assert.Equal(5, S.EquipItemNo);
		Assert.True(p.Waku.activeSelf);
		Assert.Equal(-70, p.Waku.transform.position.x);
		// A second tap on the equipped item opens its memo and turns room touches off.
		Slot(1);
		Assert.True(p.ItemMemo.activeSelf);
		Assert.Equal("itemmemo5", Sprite(p.ItemMemo));
		Assert.False(Room.GetComponent<Room0>().RoomTouch);
		Tap(250, -300);
		Assert.False(p.ItemMemo.activeSelf);
		// Waku hides whenever the quest strip is in front.
		Switch();
		Assert.False(p.Waku.activeSelf);
		// Quest 5 is still 0, so its box opens no memo.
		Slot(5);
		Assert.False(p.QuestMemo.activeSelf);
		Slot(2);
		Assert.True(p.QuestMemo.activeSelf);
		Assert.Equal("questmemo2", Sprite(p.QuestMemo.transform.FindChild("memotext").gameObject));
		Assert.False(Room.GetComponent<Room0>().RoomTouch);
		Tap(250, -300);
		Assert.False(p.QuestMemo.activeSelf);
		// With every memo closed, the room takes touches again and the box opens.
		Tap(0, 0);
		Assert.True(box.gameObject.activeSelf);
	}

	[Fact]
	public void ItemsAreGotAndThrown()
	{
		PlayScene p = Play(3, 4, 5, 6);
		// The fifth box lands at -170 + 4 * 100 = 230, and the memo for the new item opens.
		p.Game.ItemGet(8);
		Assert.Equal(new[] { 3, 4, 5, 6, 8 }, Items());
		Assert.Equal(230, Boxes<ItemBox>("ItemBox")[4].transform.position.x);
		Assert.True(p.ItemMemo.activeSelf);
		Assert.Equal("itemmemo8", Sprite(p.ItemMemo));
		Assert.False(Room.GetComponent<Room0>().RoomTouch);
		// Getting item 8 with 3 to 6 held is expected to leave quest 2 at 1 and quest 3 at 2. Item
		// 28 then completes quest 2.
		Assert.Equal(new[] { 1, 2 }, Saved("QuestStatus").Skip(2).Take(2));
		p.Game.ItemGet(28);
		Assert.Equal(2, Saved("QuestStatus")[2]);
		// No switch is made, so the strip is still in front and slot 1 is item 4.
		Slot(1);
		Assert.Equal(4, S.EquipItemNo);
		// Throwing the equipped item clears the equip and Waku, and saves its status as 0.
		p.Game.Itemthrow(4);
		Host.Frame();
		Assert.Equal(new[] { 3, 5, 6, 8, 28 }, Items());
		// After one frame the remaining boxes close ranks from -170.
		Assert.Equal(new float[] { -170, -70, 30, 130, 230 }, Boxes<ItemBox>("ItemBox").Select(b => b.transform.position.x));
		Assert.Equal(-1, S.EquipItemNo);
		Assert.False(p.Waku.activeSelf);
		Assert.Equal(0, Saved("ItemStatus")[4]);
	}

	[Theory]
	[InlineData(1, 2, 1, new[] { 28 }, "itemmemo28")]
	[InlineData(22, 21, 1, new[] { 22, 29 }, "itemmemo29")]
	[InlineData(14, 15, 3, new[] { 14 }, "battery3")]
	[InlineData(14, 16, 3, new[] { 14, 16 }, "battery0")]
	public void ItemsCombineInTheMemo(int memo, int equip, int taps, int[] left, string shown)
	{
		PlayScene p = Play(memo, equip);
		Switch();
		// Boxes are sorted by item number, so the memo item is tapped twice (equip, then open its
		// memo) and the other item once to equip it. For 22 and 21, slot 1 is 22 and slot 0 is 21.
		Slot(memo < equip ? 0 : 1);
		Slot(memo < equip ? 0 : 1);
		Slot(memo < equip ? 1 : 0);
		Assert.Equal(equip, S.EquipItemNo);
		// Taps at the origin fall on the open memo and use the equipped item on it.
		for (int i = 0; i < taps; i++) Tap(0, 0);
		Host.Frame();
		Assert.Equal(left, Items());
		Assert.Equal(shown, Sprite(p.ItemMemo));
		// Only the full battery row (14 with 15, three taps) sets flag 20. With 16 nothing is used
		// up and battery0 shows.
		Assert.Equal(shown == "battery3", S.FlagData[20]);
		// The equipped item is saved as held only if it survived the combine.
		Assert.Equal(left.Contains(equip), Saved("ItemStatus")[equip] == 1);
	}

	static Arrow Arrow(GameObject room, int to, float x, bool right)
	{
		// An arrow is a tappable room item named To<room>, parented to its room and told which
		// room it leads to and from which side.
		GameObject a = PlayScene.Tap("To" + to, x, 0, 100, "RoomItem");
		a.transform.parent = room.transform;
		Arrow arrow = a.AddComponent<Arrow>();
		arrow.roomno = to;
		arrow.roomxposright = right;
		return arrow;
	}

	[Fact]
	public void ArrowsChangeRooms()
	{
		Arrow closed = null;
		PlayScene p = PlayScene.Start(s => { s.QuestStatus[0] = 1; s.roomTrue[0] = s.roomTrue[1] = true; }, (no, room) =>
		{
			// Room 2 is not in roomTrue, so its arrow must start hidden.
			if (no == 0) { Arrow(room, 1, -250, true); closed = Arrow(room, 2, 250, false); }
			if (no == 1) Arrow(room, 0, 250, false);
		});
		Assert.False(closed.gameObject.activeSelf);
		// The right-side arrow moves to Room1 with the new room at x -640. Only one room object
		// remains, and RoomNo 1 is saved.
		Tap(-250, 0);
		Host.Wait(0.6f);
		Assert.Equal(new[] { "Room0", "Room1" }, Host.ScenesRequested);
		Assert.Single(GameObject.FindGameObjectsWithTag("Room"));
		Assert.Equal(-640, Room.transform.position.x);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("RoomNo"));
		// The new room sits at -640, so its arrow at local 250 is tapped at world 250 - 640.
		Tap(250 - 640, 0);
		Host.Wait(0.6f);
		Assert.NotNull(Room.GetComponent<Room0>());
		Assert.Equal(0, Room.transform.position.x);
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("RoomNo"));
		p.Game.RoomChangeRight(1); // as a script whose Update runs before the controller's
		Host.Wait(0.6f);
		Assert.Equal(-640, Room.transform.position.x);
	}

	[Fact]
	public void TheClosetDoorLeadsToTheCloset()
	{
		PlayScene.Start(s => s.QuestStatus[0] = 1, (n, room) =>
		{
			// Room item 5 named ClosetDoor is expected to lead to room 7, the closet. The closet's
			// hujosiekisu must be supplied when room 7 builds.
			if (n == 0) PlayScene.RoomItem<Action>(room, 5, "ClosetDoor", 0, 0, 0);
			if (n == 7) room.GetComponent<RoomCloset>().hujosiekisu = PlayScene.Obj("hujosiekisu", 0, 0, 0);
		});
		Tap(0, 0);
		Host.Wait(0.6f);
		Assert.NotNull(Room.GetComponent<RoomCloset>());
		Assert.Equal(7, EncryptedPlayerPrefs.GetInt("RoomNo"));
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	[InlineData(7)]
	[InlineData(8)]
	public void CloseUpsOpenAndClose(int no)
	{
		Action box = null, other = null;
		// no % 8 maps row 8 back to room 0. There, Room0 is disabled and a RoomSceneController
		// takes its place.
		PlayScene p = PlayScene.Start(s => { s.QuestStatus[0] = 1; s.RoomNo = no % 8; }, (n, room) =>
		{
			if (n == 7) room.GetComponent<RoomCloset>().hujosiekisu = PlayScene.Obj("hujosiekisu", 0, 0, 0);
			if (no == 8) { room.GetComponent<Room0>().enabled = false; room.AddComponent<RoomSceneController>(); }
			box = PlayScene.RoomItem<Action>(room, 10, "Box", 0, 0);
			box.gameObject.AddComponent<ReturnPos>();
			other = PlayScene.RoomItem<Action>(room, 11, "Other", -200, 200);
		});
		// A touch begun on Other and released on Box opens neither.
		Slide(-200, 200, 0, 0);
		Assert.False(box.gameObject.activeSelf || other.gameObject.activeSelf);
		// An open close-up sets TouchActionOFF and blocks other room items until the tap at (250,
		// -350) closes it.
		Tap(0, 0);
		Assert.True(box.gameObject.activeSelf);
		Assert.True(p.Game.TouchActionOFF);
		Tap(-200, 200);
		Assert.False(other.gameObject.activeSelf);
		Tap(250, -350);
		Assert.False(box.gameObject.activeSelf);
		Assert.False(p.Game.TouchActionOFF);
		Tap(-200, 200);
		Assert.True(other.gameObject.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HomeAndHintButtons()
	{
		PlayScene p = Play();
		WebViewObject web = p.Hint.GetComponent<WebViewObject>();
		// The hint button at (270, -500) opens one URL in the web view. A "click" from the page
		// hides the view.
		Tap(270, -500);
		Assert.Single(Host.OpenedUrls);
		Assert.True(web.visible);
		web.CallFromPage("click");
		Assert.False(web.visible);
		// Each HomeChange call flips Home and Hint together.
		p.Game.HomeChange();
		Assert.False(p.Home.activeSelf || p.Hint.activeSelf);
		p.Game.HomeChange();
		Assert.True(p.Home.activeSelf && p.Hint.activeSelf);
		// Slides that begin or end away from Home must not leave the scene. Only a full tap on
		// Home requests the title.
		Slide(-270, -500, 0, 0);
		Slide(0, 0, -270, -500);
		Assert.DoesNotContain("TitleScene", Host.ScenesRequested);
		Tap(-270, -500);
		Assert.Equal("TitleScene", Host.ScenesRequested.Last());
	}

	[Fact]
	public void HintHidesWithNoNetwork()
	{
		// With no network, Hint starts hidden and stays hidden when HomeChange brings Home back.
		Host.SetReachability(NetworkReachability.NotReachable);
		PlayScene p = Play();
		Assert.False(p.Hint.activeSelf);
		p.Game.HomeChange();
		p.Game.HomeChange();
		Assert.True(p.Home.activeSelf);
		Assert.False(p.Hint.activeSelf);
	}

	[Fact]
	public void TimeAttackRunsOut()
	{
		AltarAction altar = null;
		GameObject fire = null;
		PlayScene p = PlayScene.Start(s => { s.QuestStatus[0] = s.QuestStatus[5] = 1; s.RoomNo = 3; s.ItemStatus[24] = 1; }, (n, room) =>
		{
			// Only room 3 gets the altar (room item 47) and the hidden FireFire.
			if (n != 3) return;
			altar = PlayScene.RoomItem<AltarAction>(room, 47, "Altar", 0, 0);
			altar.Bigmemoobj = PlayScene.Child(altar.gameObject, "Bigmemo", 0, 0);
			altar.noobjs = new[] { altar.Bigmemoobj, altar.Bigmemoobj };
			altar.nosprite = PlayScene.Sprites("no", 10);
			altar.fires = new GameObject[0];
			fire = PlayScene.Tap("FireFire", 0, 200, 90);
			fire.transform.parent = room.transform;
			fire.AddComponent<FireFire>();
		});
		Assert.False(fire.activeSelf);
		Tap(0, 0);
		// After the altar close-up opens, NextScene starts the time attack. Quest 5 goes to 2,
		// quest 10 to 1, bigmemo2 shows, Sceneno becomes 2 and every item is removed.
		altar.SendMessage("NextScene");
		Host.Frame();
		Assert.True(p.TimeAttack.activeSelf);
		Assert.True(p.Home.activeSelf);
		Assert.Equal(new[] { 2, 1 }, new[] { S.QuestStatus[5], S.QuestStatus[10] });
		Assert.Equal("bigmemo2", Sprite(p.BigMemo));
		Assert.Equal(2, S.Sceneno);
		Assert.Empty(Items());
		Tap(250, -300);
		// Ten seconds after the memo closes, the counter reads 49 with no cards.
		Host.Wait(10);
		TextMesh text = p.TimeAttack.transform.FindChild("TimeText").GetComponent<TextMesh>();
		Assert.Equal("Time:49\n Card:0/5", text.text);
		// Four cards, then a room change to room 3, bring FireFire out.
		S.card = 4;
		p.Game.RoomChangeLeft(3);
		Host.Wait(1);
		Assert.NotNull(GameObject.Find("FireFire"));
		// Fifty more seconds show TIMEOVER, and three after that return to the title.
		Host.Wait(50);
		Assert.True(p.TimeAttack.transform.FindChild("TIMEOVER").gameObject.activeSelf);
		Host.Wait(3);
		Assert.Equal("TitleScene", Host.ScenesRequested.Last());
	}

	[Theory]
	[InlineData(6, 0, 1, 1)]
	[InlineData(6, 0, 2, 2)]
	[InlineData(6, 1, 2, 2)]
	[InlineData(6, 1, 0, 1)]
	[InlineData(6, 2, 1, 2)]
	[InlineData(6, 2, 0, 2)]
	[InlineData(5, 0, 1, 1)]
	[InlineData(10, 1, 2, 2)]
	public void QuestsOnlyMoveForward(int quest, int from, int to, int now)
	{
		// QuestStatus only moves forward: 1→0 keeps 1, anything from 2 keeps 2, and 0→2 is
		// allowed.
		PlayScene p = PlayScene.Start(s => { s.QuestStatus[0] = 1; s.QuestStatus[quest] = from; });
		p.Game.QuestChange(quest, to);
		Assert.Equal(now, Saved("QuestStatus")[quest]);
		Color c = Boxes<QuestBox>("QuestBox")[quest].Spriteimage.GetComponent<SpriteRenderer>().color;
		// Expected colour: black at 2, white at 1, transparent at 0.
		Assert.Equal(new Color(now == 2 ? 0 : 1, now == 2 ? 0 : 1, now == 2 ? 0 : 1, now == 0 ? 0 : 1), c);
		// Only quest 5 reaching 1 opens a big memo, bigmemo1, and turns room touches off.
		bool memo = quest == 5 && to == 1;
		Assert.Equal(memo, p.BigMemo.activeSelf);
		Assert.Equal(memo ? "bigmemo1" : null, Sprite(p.BigMemo));
		Assert.Equal(!memo, Room.GetComponent<Room0>().RoomTouch);
	}

	[Theory]
	[InlineData(3, new[] { 5, 6, 8 })]
	[InlineData(6, new[] { 3, 5, 8 })]
	[InlineData(8, new[] { 3, 5, 6 })]
	[InlineData(9, new[] { 3, 5, 6, 8 })]
	public void ThrowingClosesTheGap(int thrown, int[] left)
	{
		PlayScene p = Play(3, 5, 6, 8);
		// Throwing an item not held (9) changes nothing. New item 12 is always appended and the
		// boxes stay 100 apart from -170.
		p.Game.Itemthrow(thrown);
		p.Game.ItemGet(12);
		Host.Frame();
		Assert.Equal(left.Append(12), Items());
		Assert.Equal(Enumerable.Range(0, left.Length + 1).Select(i => -170f + 100 * i), Boxes<ItemBox>("ItemBox").Select(b => b.transform.position.x));
	}

	[Theory]
	[InlineData(new[] { 3, 4, 5, 6 }, new int[0], 28, 2)]
	[InlineData(new[] { 3, 6 }, new[] { 12, 13 }, 28, 2)]
	[InlineData(new int[0], new[] { 12, 13, 14, 15 }, 28, 2)]
	[InlineData(new[] { 3, 4, 5 }, new int[0], 6, 1)]
	[InlineData(new[] { 3, 4, 5, 6 }, new int[0], 9, 1)]
	public void QuestTwoNeedsTheFivePieces(int[] held, int[] packed, int got, int status)
	{
		PlayScene p = Play(held);
		foreach (int f in packed) S.FlagData[f] = true;
		p.Game.ItemGet(got);
		Assert.Equal(status, Saved("QuestStatus")[2]);
	}

	[Theory]
	[InlineData(640, 1136, 0)]
	[InlineData(640, 960, 88)]
	[InlineData(1080, 1920, 0)]
	[InlineData(768, 1024, 88)]
	public void SmallScreensShiftTheStrips(int w, int h, int shift)
	{
		Host.SetScreen(w, h);
		PlayScene p = PlayScene.Start(s => s.QuestStatus[0] = s.ItemStatus[3] = 1);
		Assert.Equal(shift == 0 ? 568 : 480, Camera.main.orthographicSize);
		Assert.Equal(480 - shift, Boxes<QuestBox>("QuestBox")[0].transform.position.y);
		Assert.Equal(480 - shift, Boxes<ItemBox>("ItemBox")[0].transform.position.y);
		Assert.Equal(-500 + shift, p.Home.transform.position.y);
		Assert.Equal(-500 + shift, p.Hint.transform.position.y);
		// Taps at the shifted row reach the switch and then slot 0, equipping item 3.
		Tap(-270, 480 - shift);
		Tap(-170, 480 - shift);
		Assert.Equal(3, S.EquipItemNo);
	}

	[Theory]
	[InlineData(false, 10, 0, 1, false, false)]
	[InlineData(false, 10, 1, 0, false, false)]
	[InlineData(false, 10, 2, 1, false, true)]
	[InlineData(false, 34, 2, 0, false, true)]
	[InlineData(false, 34, 1, 1, false, false)]
	[InlineData(false, 28, 0, 1, true, false)]
	[InlineData(true, 10, 0, 1, false, false)]
	[InlineData(true, 10, 1, 0, false, false)]
	[InlineData(true, 10, 2, 1, false, true)]
	[InlineData(true, 10, 3, 1, true, true)]
	[InlineData(true, 10, 4, 1, true, false)]
	public void RoomItemStatusShowsHidesOrSwaps(bool controller, int no, int status, float alpha, bool swapped, bool opens)
	{
		// Built here, as PlayScene.RoomItem always adds a RoomItemScript.
		GameObject item = null, action = null;
		PlayScene.Start(s => s.QuestStatus[0] = 1, (n, room) =>
		{
			if (n != 0) return;
			item = PlayScene.Tap("Item", 0, 0, 100, "RoomItem");
			item.transform.parent = room.transform;
			action = PlayScene.Obj("Action", 0, 0, 79);
			action.transform.parent = item.transform;
			action.AddComponent<Action>();
			action.SetActive(false);
			// The status is written before the item script is added, so the script reads it when
			// the room starts.
			SaveData.Load.RoomItemStatus[no] = status;
			if (controller)
			{
				RoomItemController c = item.AddComponent<RoomItemController>();
				c.RoomItemNo = no;
				c.ActionObj = action;
				c.ChangeSprite = new Sprite("changed");
			}
			else
			{
				RoomItemScript r = item.AddComponent<RoomItemScript>();
				r.RoomItemNo = no;
				r.ActionObj = action;
				r.poster = new Sprite("changed");
			}
		});
		Assert.Equal(alpha, item.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(swapped, Sprite(item) == "changed");
		// The status must be saved back unchanged.
		Assert.Equal(status, Saved("RoomItemStatus")[no]);
		Tap(0, 0);
		Assert.Equal(opens, action.activeSelf);
	}

	[Fact]
	public void ContinuingTheTimeAttackRestartsItInRoomThree()
	{
		// Sceneno 2 restarts the time attack in Room3 whatever RoomNo says. Items and cards are
		// cleared, room item 40 drops from 2 to 1, and quest 11 is saved as 0.
		PlayScene p = PlayScene.Start(s => { s.QuestStatus[0] = 1; s.Sceneno = 2; s.RoomNo = 1; s.ItemStatus[26] = 1; s.card = 3; s.RoomItemStatus[40] = 2; });
		Assert.Equal(new[] { "Room3" }, Host.ScenesRequested);
		Assert.True(p.TimeAttack.activeSelf);
		Assert.Empty(Items());
		Assert.Equal(0, S.card);
		Assert.Equal(new[] { 1, 0 }, new[] { Saved("RoomItemStatus")[40], Saved("QuestStatus")[11] });
	}
}

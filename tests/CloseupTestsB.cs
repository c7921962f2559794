/*
 * Opens close-ups J29-J36 the way a player does and checks the save afterwards. Open builds room
 * item no in room 0 at (0,0) with script T and the given status. It lets make wire T's fields from
 * parts made by C (tappable and parented to the close-up) and K (children without a collider), and
 * it taps (0,0) unless open is false. A holds the close-up object for C, K and Return, so Open
 * must run before them. Items are equipped by tapping strip boxes through Equip; the boxes follow
 * the held items in item order.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Close-ups J29-J36, opened as the game opens them: a waiting room item of room 0 at (0,0) whose
/// ActionObj holds the close-up script, tapped in the room. Held items sit in the item strip from
/// box 0 (world x -170) on, in item order.
/// </summary>
public class CloseupTestsB : GameTest
{
	PlayScene p;
	GameObject A;
	/// <summary>
	/// Read afresh on every access, so each assert sees the save after the latest tap.
	/// </summary>
	SaveData S { get { return SaveData.Load; } }

	/// <summary>
	/// status goes straight to RoomItem and defaults to 2; a test that passes open false opens the
	/// close-up itself after equipping.
	/// </summary>
	T Open<T>(int no, Action<SaveData> saved, Action<T, GameObject> make, string name = "Item", int status = 2, bool open = true) where T : Component
	{
		T t = null;
		p = PlayScene.Start(s => { s.QuestStatus[0] = 1; saved?.Invoke(s); }, (n, room) =>
		{
			if (n != 0) return;
			t = PlayScene.RoomItem<T>(room, no, name, 0, 0, status);
			A = t.gameObject;
			make(t, room);
		});
		if (open) Host.TapWorld(0, 0);
		return t;
	}

	/// <summary>A tappable part of the close-up at world x, y.</summary>
	GameObject C(string name, float x, float y, string tag = null)
	{
		// Parenting to A puts the part under the close-up, so it is hidden along with it.
		GameObject go = PlayScene.Tap(name, x, y, 70, tag);
		go.transform.parent = A.transform;
		return go;
	}

	/// <summary>A part with a sprite and no collider, at its parent's place.</summary>
	GameObject K(GameObject parent, string name, bool on = true)
	{
		// K places the object at its parent's origin; passing on as false creates it hidden.
		GameObject go = PlayScene.Child(parent, name, 0, 0);
		go.SetActive(on);
		return go;
	}

	GameObject Return { get { return A.transform.FindChild("Return").gameObject; } }

	/// <summary>Brings the item strip to the front, then taps box i (equips its item).</summary>
	static void Equip(int box, bool strip = false)
	{
		// The first box tap of a test is preceded by a tap at (-270, 480), which brings the strip
		// forward.
		if (strip) Host.TapWorld(-270, 480);
		// Box i sits 100 to the right of box 0 at -170. With items 9 and 10 held, box 0 holds 9
		// and box 1 at -70 holds 10.
		Host.TapWorld(-170 + 100 * box, 480);
	}

	static void Items(SaveData s, params int[] items) { foreach (int i in items) s.ItemStatus[i] = 1; }

	static Sprite Spr(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite; }

	[Fact]
	public void ClosetRTPaintsPairAndCard()
	{
		GameObject illust = null;
		// Room items 31 and 39 start at 2 and must fall to 1 once the paints are used and the card
		// is taken.
		var c = Open<ClosetRTAction>(30, s => s.RoomItemStatus[31] = s.RoomItemStatus[39] = 2, (c, room) =>
		{
			GameObject card = PlayScene.Obj("Card3ON", 0, 0, 0);
			card.transform.parent = room.transform;
			illust = K(card, "Illust3", false);
			// The card's IllustImage02 is handed the hidden illustration that the test later
			// expects to be shown and then hidden.
			card.AddComponent<IllustImage02>().illustimage02 = illust;
			c.colorspaintsobj = C("Paints", -250, 100);
			c.huekisuobj = C("Huekisu", -250, 0);
			c.hujoshiekisu = K(A, "Hujoshi");
			c.cardobj = C("Card", -250, -200);
		});
		// Paints, fluid, then card, tapped in that order.
		Host.TapWorld(-250, 100);
		Host.TapWorld(-250, 0);
		Host.TapWorld(-250, -200);
		Assert.True(S.ItemStatus[2] == 1 && S.FlagData[3] && S.ItemStatus[22] == 1 && S.RoomItemStatus[31] == 1);
		Assert.True(S.card == 1 && S.RoomItemStatus[39] == 1 && S.ImageData[3] && illust.activeSelf && p.Game.TouchActionOFF);
		// After about two seconds the illustration hides and TouchActionOFF is cleared again.
		Host.Wait(2.1f);
		Assert.False(illust.activeSelf || p.Game.TouchActionOFF);
		// (250, -350) is the return tap; the tap at (0,0) reopens the close-up, where every part
		// already used must stay hidden.
		Host.TapWorld(250, -350);
		Host.TapWorld(0, 0);
		Assert.False(c.colorspaintsobj.activeSelf || c.huekisuobj.activeSelf || c.cardobj.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ClothchestShakeThenFrame()
	{
		var c = Open<ClothchestAction>(30, null, (c, room) =>
		{
			c.cloths = new GameObject[5];
			for (int i = 0; i < 5; i++) c.cloths[i] = K(A, "Cloth" + i);
			C("Frame", 0, 150, "PictureFlame");
		});
		// Before any shaking, tapping the frame gives no item 5.
		Host.TapWorld(0, 150);
		Assert.Equal(0, S.ItemStatus[5]);
		// 32 frames with the tilt alternating left and right.
		for (int i = 0; i < 32; i++)
		{
			Host.SetAcceleration(new Vector3(i % 2 == 0 ? -1 : 1, 0, 0));
			Host.Frame();
		}
		// The range [..4] covers the first four cloths; the fifth is only cleared when the frame
		// is tapped.
		Assert.All(c.cloths[..4], g => Assert.False(g.activeSelf));
		Host.TapWorld(0, 150);
		Assert.True(S.ItemStatus[5] == 1 && S.FlagData[4] && !c.cloths[4].activeSelf);
		// After closing at (250, -300) and tapping the frame spot again, the strip must still hold
		// exactly one box for item 5.
		Host.TapWorld(250, -300);
		Host.TapWorld(0, 150);
		Assert.Single(GameObject.FindGameObjectsWithTag("ItemBox"), b => b.GetComponent<ItemBox>().itemno == 5);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DoolUnscrewedWithTwoTools()
	{
		var d = Open<DoolAction>(30, s => Items(s, 9, 10), (d, room) =>
		{
			d.itemno0 = 9;
			d.itemno1 = 10;
			d.headobj = K(A, "Head");
			d.lhobj = K(A, "LH");
			d.rhobj = K(A, "RH");
			d.lfobj = K(A, "LF");
			d.rfobj = K(A, "RF");
			d.body = K(A, "Body");
			d.moji = K(A, "Moji", false);
			d.key = C("Key", 0, -200);
			d.returnobj = Return;
			d.nuts = new GameObject[10];
			for (int i = 0; i < 10; i++) d.nuts[i] = C("Nut" + i, -200 + 100 * (i % 5), 100 * (i / 5), "PCButton");
		});
		// Uses the same grid as the nut placement: nut i is at (-200 + 100(i % 5), 100(i / 5)), so
		// nut 7 is at (0, 100).
		void Nuts(params int[] n) { foreach (int i in n) Host.TapWorld(-200 + 100 * (i % 5), 100 * (i / 5)); }
		// Box 1 holds item 10, the second of the two held items in item order.
		Equip(1, true);
		Nuts(0);
		Assert.True(d.headobj.activeSelf && d.nuts[0].GetComponent<SpriteRenderer>().color.a == 1);
		Nuts(1, 2, 3, 6, 9);
		// Box 0 holds item 9; nut 0 gets a tap with each tool.
		Equip(0);
		Nuts(0, 7, 8);
		Host.Wait(1.1f);
		Assert.False(d.body.activeSelf || d.returnobj.activeSelf);
		// Tapping the key gives item 11, uses up both tools and closes the close-up.
		Host.TapWorld(0, -200);
		Assert.True(S.ItemStatus[11] == 1 && S.ItemStatus[9] == 0 && S.ItemStatus[10] == 0 && S.FlagData[10]);
		Assert.True(S.QuestStatus[4] == 2 && S.RoomItemStatus[30] == 1 && !A.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DoorCountdownOrExit(bool exit)
	{
		var d = Open<DoorAction>(30, s => Items(s, 25, 27), (d, room) =>
		{
			d.semeobj = C("Seme", -200, 0);
			d.ukeobj = C("Uke", 200, 0);
			d.timeobj = K(A, "Time");
			d.timeobj.AddComponent<TextMesh>();
			d.closebutton = C("Close", 0, -200);
		}, open: false);
		// Box 0 holds item 25; with it equipped, the tap at (0,0) must not open the close-up.
		Equip(0, true);
		Host.TapWorld(0, 0);
		Assert.False(A.activeSelf);
		// Item 27 opens it; the close button at (0, -200) is tapped next.
		Equip(1);
		Host.TapWorld(0, 0);
		Host.TapWorld(0, -200);
		if (exit)
		{
			// With item 25 equipped, tapping uke at (200, 0) must request the title scene after
			// Room0.
			Equip(0);
			Host.TapWorld(200, 0);
			Assert.Equal(new[] { "Room0", "TitleScene" }, Host.ScenesRequested);
			return;
		}
		// At 9.5 s the timer reads 0 with no ending yet, and 0.6 s later the ending is requested,
		// so the countdown finishes between 9.5 and 10.1 seconds.
		Host.Wait(9.5f);
		Assert.Equal("Time:0", d.timeobj.GetComponent<TextMesh>().text);
		Assert.DoesNotContain("Ending", Host.ScenesRequested);
		Host.Wait(0.6f);
		Assert.Contains("Ending", Host.ScenesRequested);
	}

	[Fact]
	public void FireCardThenThirtyHits()
	{
		HAGEOUDA h = null;
		var f = Open<FireAction>(43, null, (f, room) =>
		{
			GameObject g = PlayScene.Obj("HAGEOUDA", 0, 0, 99);
			g.transform.parent = room.transform;
			h = g.AddComponent<HAGEOUDA>();
			h.hageAllobj = K(g, "HageAll", false);
			h.hageobj = K(h.hageAllobj, "Hage");
			h.effectobj = PlayScene.Tap("Effect", 0, 0, 90);
			h.effectobj.transform.parent = g.transform;
			h.effectobj.SetActive(false);
			h.vsobj = K(g, "VS");
			h.moji1 = K(g, "Moji1", false);
			h.moji2 = K(g, "Moji2", false);
			h.Changehage = PlayScene.Sprites("hage", 3);
			f.hageouda = g;
			f.cardobj = K(A, "Card");
			f.illustobj = K(A, "Illust4", false);
			f.returnobj = Return;
			// Return starts hidden; the return tap at (250, -350) is still expected to close the
			// close-up.
			Return.SetActive(false);
			C("backgroundF", 0, 150);
		}, "Fire");
		Host.TapWorld(0, 150);
		Assert.True(S.QuestStatus[10] == 2 && S.card == 1 && S.ImageData[4] && f.illustobj.activeSelf && !f.cardobj.activeSelf);
		// Returning starts the fight: room item 43 falls to 0 and the effect appears.
		Host.TapWorld(250, -350);
		Assert.True(S.RoomItemStatus[43] == 0 && !A.activeSelf && h.effectobj.activeSelf);
		// Each hit taps the effect where it is now, then waits half a second, so the target may
		// move between hits.
		for (int i = 0; i < 30; i++)
		{
			Vector3 e = h.effectobj.transform.position;
			Host.TapWorld(e.x, e.y);
			Host.Wait(0.5f);
		}
		Assert.Equal(2, S.RoomItemStatus[44]);
		// About three seconds after the 30th hit, quest 11 opens and the game moves to room 2.
		Host.Wait(3.1f);
		Assert.True(S.QuestStatus[11] == 1 && S.RoomNo == 2 && Host.ScenesRequested.Contains("Room2"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FireFireOutWithWater()
	{
		GameObject fire = null;
		// Room item 43 has status 1 and is not opened; the firefire flag is set and items 22 and
		// 26 are held.
		Open<Action>(43, s => { s.firefire = true; Items(s, 22, 26); }, (a, room) =>
		{
			fire = PlayScene.Tap("FireFire", 0, 150, 90);
			fire.transform.parent = room.transform;
			fire.AddComponent<FireFire>().firemode = PlayScene.Sprites("fire", 3);
		}, "Fire", 1, false);
		// Box 0 holds item 22; tapping with it leaves the fire showing sprite fire2.
		Equip(0, true);
		Host.TapWorld(0, 150);
		Assert.True(fire.activeSelf && Spr(fire).name == "fire2");
		// Box 1 holds item 26; three taps put the fire out and set room item 43 to 2.
		Equip(1);
		for (int i = 0; i < 3; i++) Host.TapWorld(0, 150);
		Assert.True(!fire.activeSelf && S.RoomItemStatus[43] == 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GameHardDiscIn()
	{
		var g = Open<GameHardAction>(30, s => { Items(s, 9, 13); s.FlagData[20] = true; }, (g, room) =>
		{
			// TV room item 25 at (200,0) starts at status 1 and must rise to 2 once the disc is
			// in.
			PlayScene.RoomItem<Action>(room, 25, "TV", 200, 0, 1);
			g.itemno = 13;
			g.background = C("backgroundGH", 0, 150);
			g.backsprite = PlayScene.Sprites("gh", 3);
		});
		// The first tap is made with nothing equipped.
		Host.TapWorld(0, 150);
		// Box 0 holds item 9; with it equipped the background stays gh0 and flag 19 stays off.
		Equip(0, true);
		Host.TapWorld(0, 150);
		Assert.True(Spr(g.background).name == "gh0" && !S.FlagData[19]);
		Host.TapWorld(0, 150);
		// Box 1 holds disc item 13.
		Equip(1);
		Host.TapWorld(0, 150);
		Assert.Equal("gh2", Spr(g.background).name);
		Host.TapWorld(0, 150);
		Assert.True(S.FlagData[19] && S.ItemStatus[13] == 0 && S.RoomItemStatus[30] == 0 && S.RoomItemStatus[25] == 2 && !A.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GraffitiRubbedWithItem()
	{
		var g = Open<GraffitiAction>(30, s => Items(s, 9, 17), (g, room) =>
		{
			g.itemno = 17;
			g.background = K(A, "backgroundG");
			g.backsprite = PlayScene.Sprites("gr", 3);
			g.Scissors = C("briefs", 0, 150);
			g.returnobj = Return;
			g.mojiobj = K(A, "Moji", false);
		});
		// A stroke in screen space at height 568 that swings between x 20 and 620; moves counts
		// the swings.
		void Rub(int moves = 8)
		{
			Host.Touch(TouchPhase.Began, 20, 568);
			Host.Frame();
			for (int i = 0; i < moves; i++)
			{
				Host.Touch(TouchPhase.Moved, i % 2 == 0 ? 620 : 20, 568);
				Host.Frame();
			}
			Host.Touch(TouchPhase.Ended, 20, 568);
			Host.Frame();
		}
		// With item 9 from box 0, a full rub changes nothing.
		Equip(0, true);
		Rub();
		Assert.False(g.Scissors.activeSelf || Spr(g.background).name != "gr0");
		Equip(1);
		// With item 17, four swings only reach gr1.
		Rub(4);
		Assert.Equal("gr1", Spr(g.background).name);
		// Leaving and reopening resets the background to gr0, so the rub must be finished in one
		// visit.
		Host.TapWorld(250, -350);
		Host.TapWorld(0, 0);
		Assert.Equal("gr0", Spr(g.background).name);
		// Eight swings reach gr2, show the briefs and hide the return button.
		Rub();
		Assert.True(g.Scissors.activeSelf && !g.returnobj.activeSelf && Spr(g.background).name == "gr2");
		Host.TapWorld(0, 150);
		Assert.True(S.ItemStatus[18] == 1 && S.ItemStatus[17] == 0 && S.RoomItemStatus[30] == 1 && !A.activeSelf);
		Assert.Empty(Host.Errors);
	}
}

/*
 * Drives close-up scripts J20-J28 through the simulated play scene. Open starts the scene with
 * quest 0 marked done and builds room item no in room 0 at (0,0) holding script T. It lets the
 * test wire T's fields from parts made by O, Off and Row, then sets the equipped item and taps
 * (0,0) to open the close-up. Open sets the fields p, room, act and no, and every helper after it
 * reads them, so Open must run first in each test. Tests then tap parts, wait on the host clock
 * and check the save through Got, Thrown and Closed; Closed also requires that the host logged no
 * error.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Close-ups J20-J28, each opened by a tap on its waiting room item (no 60 unless told) in room 0
/// of the play scene, and solved by taps in it with the items equipped that the script checks.
/// </summary>
public class CloseupTestsA : GameTest
{
	PlayScene p;
	GameObject room, act;
	int no;

	/// <summary>
	/// Evaluated on each use, so every assert reads SaveData.Load after the latest tap rather than
	/// a value held from when Open ran.
	/// </summary>
	static SaveData Save => SaveData.Load;

	/// <summary>Starts the play scene with the close-up T; make hands it its objects; then equips and opens it.</summary>
	T Open<T>(Action<T> make, Action<SaveData> saved = null, int equip = -1, int itemNo = 60) where T : Component
	{
		// Stays null until the room callback runs for room 0, so Open only returns a component if
		// Start has built room 0 by the time it returns.
		T c = null;
		// Kept in a field so the room callback, Closed and the status asserts all use the same
		// room item number; it defaults to 60.
		no = itemNo;
		p = PlayScene.Start(s => { s.QuestStatus[0] = 1; saved?.Invoke(s); }, (n, r) =>
		{
			// Only room 0 gets the close-up; every other room is built as Start leaves it.
			if (n != 0) return;
			room = r;
			c = PlayScene.RoomItem<T>(r, no, "Item", 0, 0);
			act = c.gameObject;
			make(c);
		});
		// Set after Start, so it wins over anything the saved callback wrote; tests that equip
		// nothing pass the default -1.
		Save.EquipItemNo = equip;
		// The close-up's room item sits at world (0,0), so this tap opens it with EquipItemNo
		// already in force.
		Host.TapWorld(0, 0);
		return c;
	}

	/// <summary>A tappable part of the close-up (not tapped where it is left by default).</summary>
	GameObject O(string name, float x = -250, float y = -250, string tag = null)
	{
		GameObject go = PlayScene.Tap(name, x, y, 78, tag);
		// Parenting to act puts the part under the close-up, so it is hidden along with it.
		go.transform.parent = act.transform;
		return go;
	}

	GameObject Off(string name, float x = -250, float y = -250)
	{
		// A part created inactive, for objects such as the illustration and message that the tests
		// expect the script to switch on itself.
		GameObject go = O(name, x, y);
		go.SetActive(false);
		return go;
	}

	/// <summary>n parts in rows of five, 100 apart, from (-200, y).</summary>
	GameObject[] Row(string name, int n, float y, string tag = null)
	{
		// Index i goes to column i % 5 and row i / 5. For example, i = 7 lands at (-200 + 200, y -
		// 100) = (0, y - 100), and i = 0 lands at (-200, y).
		return Enumerable.Range(0, n).Select(i => O(name + i, -200 + 100 * (i % 5), y - 100 * (i / 5), tag)).ToArray();
	}

	/// <summary>
	/// Relies on the room item having a child named Return; if it has none, FindChild gives null
	/// and reading gameObject throws.
	/// </summary>
	GameObject Ret => act.transform.FindChild("Return").gameObject;
	static Sprite[] S(int n) => PlayScene.Sprites("s", n);
	/// <summary>
	/// Unity's tag lookup returns only active objects, so this lists the item numbers in the boxes
	/// currently shown in the strip.
	/// </summary>
	static int[] Boxes() => GameObject.FindGameObjectsWithTag("ItemBox").Select(b => b.GetComponent<ItemBox>().itemno).ToArray();

	static void Tap(GameObject go, int times = 1)
	{
		// Reads the position on every tap, so a part that the script moves between taps is still
		// hit.
		for (int i = 0; i < times; i++) Host.TapWorld(go.transform.position.x, go.transform.position.y);
	}

	void Closed(int status)
	{
		// Closed checks three things together: the close-up is hidden, the room item has the
		// expected status, and the host logged no error.
		Assert.False(act.activeSelf);
		Assert.Equal(status, Save.RoomItemStatus[no]);
		Assert.Empty(Host.Errors);
	}

	void Got(int item)
	{
		Assert.Equal(1, Save.ItemStatus[item]);
		Assert.Contains(item, Boxes());
		// The memo must show the sprite named itemmemo followed by the item number, for example
		// itemmemo15 for item 15.
		Assert.Equal("itemmemo" + item, p.ItemMemo.GetComponent<SpriteRenderer>().sprite.name);
	}

	void Thrown(params int[] items)
	{
		foreach (int i in items) Assert.Equal(0, Save.ItemStatus[i]);
		// A thrown item must be gone both from the save and from every shown box.
		Assert.Empty(Boxes().Intersect(items));
	}

	/// <summary>J20: opening gives the item and closes; ItemGET throws the used item only when it is the one equipped.</summary>
	[Theory]
	[InlineData(typeof(BatteryAction), 15)]
	[InlineData(typeof(CDAction), 13)]
	[InlineData(typeof(CatFoodAction), 20)]
	[InlineData(typeof(DriverAction), 9)]
	[InlineData(typeof(DropperAction), 21)]
	[InlineData(typeof(GrassesAction), 25)]
	[InlineData(typeof(KeyTVAction), 16)]
	[InlineData(typeof(RemoteAction), 14)]
	[InlineData(typeof(RibbonAction), 6)]
	[InlineData(typeof(Room1BagAction), 0)]
	[InlineData(typeof(Room1WaterAction), 26)]
	[InlineData(typeof(Room2KeyAction), 27)]
	[InlineData(typeof(Room2waterAction), 26)]
	[InlineData(typeof(TorchAction), 7)]
	[InlineData(typeof(WhigAction), 1)]
	[InlineData(typeof(roomclosetmemoAction), 12)]
	[InlineData(typeof(ItemGET), 2, 19)]
	[InlineData(typeof(ItemGET), 2, 3)]
	public void PickupGivesItemAndCloses(Type t, int item, int equip = -1)
	{
		Open<Action>(a =>
		{
			// Only ItemGET gets fields set here: it gives item, sets status 1, and is told to use
			// and throw item 19; the other types get no fields.
			if (a.gameObject.AddComponent(t) is ItemGET g) (g.GetItemNo, g.ChangeStatusNo, g.ItemUse, g.Itemthrow, g.UseItemNo) = (item, 1, true, true, 19);
		}, s => s.ItemStatus[19] = s.ItemStatus[3] = 1, equip);
		Got(item);
		// Worked cases: with equip 19, item 19 drops to 0 and leaves the strip. With equip 3, item
		// 19 stays at 1 and stays boxed. In every other row nothing is equipped and item 19 stays.
		Assert.Equal(equip == 19 ? 0 : 1, Save.ItemStatus[19]);
		Assert.Equal(equip != 19, Boxes().Contains(19));
		Closed(1);
	}

	/// <summary>J21</summary>
	[Fact]
	public void AltarCandlesLitStartTheTimeAttack()
	{
		AltarAction a = Open<AltarAction>(a =>
		{
			(a.nosprite, a.memosprite, a.returnobj) = (S(10), S(4), Ret);
			(a.candles, a.noobjs) = (Row("candle", 4, 200, "PCButton"), Row("no", 2, 100, "PCButton"));
			(a.fires, a.memos, a.Bigmemoobj) = (Row("fire", 4, -250), Row("memo", 4, -250), O("Bigmemo", 0, 0));
			// Room item 62 at (200,0) starts at status 1; the first candle tap is expected to
			// raise it to 2.
			PlayScene.RoomItem<Action>(room, 62, "Poster03", 200, 0, 1);
		}, s => { s.FlagData[26] = s.FlagData[27] = s.FlagData[28] = true; s.ItemStatus[24] = 1; });
		Tap(a.candles[0]); // no item 24: its memo, not its fire
		Assert.False(a.fires[0].activeSelf);
		Assert.True(a.Bigmemoobj.activeSelf);
		Assert.Equal(2, Save.RoomItemStatus[62]);
		Tap(a.Bigmemoobj);
		Tap(a.candles[3]);
		Tap(a.Bigmemoobj);
		Tap(a.noobjs[0], 2);
		Tap(a.noobjs[1], 4);
		// Only now is item 24 equipped, so tapping each candle after this lights all four fires.
		Save.EquipItemNo = 24;
		foreach (GameObject c in a.candles) Tap(c);
		Assert.All(a.fires, f => Assert.True(f.activeSelf));
		// Just over a second, enough for the delayed move to scene 2, room 3 to have happened.
		Host.Wait(1.1f);
		Assert.Equal((2, 3), (Save.Sceneno, Save.RoomNo));
		Assert.True(p.TimeAttack.activeSelf);
		Assert.Equal((2, 1), (Save.QuestStatus[5], Save.QuestStatus[10]));
		Thrown(24);
		Closed(1);
	}

	/// <summary>J22</summary>
	[Fact]
	public void Box1LightsOutGivesCardAndPicture0()
	{
		Box1 b = Open<Box1>(b =>
		{
			(b.circles, b.background, b.returnobj, b.tex, b.boxback) = (Row("circle", 9, 200, "Box1"), O("bg", 0, -150), Ret, S(2), S(2));
			(b.illust, b.mojiobj) = (Off("illust"), Off("moji"));
		});
		// These five taps leave the board one cell short; only the later tap on circle 8 completes
		// it.
		foreach (int i in new[] { 0, 1, 2, 6, 7 }) Tap(b.circles[i]);
		Tap(b.background); // one cell still dark: nothing
		// A wrong try keeps card at 0 and leaves the room item at status 2.
		Assert.Equal((0, 2), (Save.card, Save.RoomItemStatus[no]));
		Tap(b.circles[8]);
		// Status drops to 0 as soon as the board is solved, before the background tap hands out
		// the card.
		Assert.Equal(0, Save.RoomItemStatus[no]);
		Tap(b.background);
		Assert.True(Save.ImageData[0] && b.illust.activeSelf);
		Assert.Equal(1, Save.card);
		// The illustration stays up about two seconds before the close-up shuts.
		Host.Wait(2.1f);
		Closed(0);
	}

	/// <summary>J23</summary>
	[Fact]
	public void Box2Dial801GivesCardAndPicture1()
	{
		Box2Action b = Open<Box2Action>(b =>
		{
			(b.buttons, b.background, b.returnobj, b.sprites, b.boxback) = (Row("dial", 3, 200, "Box2"), O("bg", 0, -150), Ret, S(10), S(2));
			(b.illust, b.mojiobj) = (Off("illust"), Off("moji"));
		});
		// Eight taps bring the first dial to 8.
		Tap(b.buttons[0], 8);
		Tap(b.background); // 8-0-0: nothing
		Assert.Equal((0, 2), (Save.card, Save.RoomItemStatus[no]));
		// One tap on the third dial makes 8-0-1.
		Tap(b.buttons[2]);
		Tap(b.background);
		Assert.True(Save.ImageData[1] && b.illust.activeSelf);
		Assert.Equal(1, Save.card);
		Host.Wait(2.1f);
		Closed(0);
	}

	/// <summary>J24</summary>
	[Fact]
	public void CarryCaseOpenedAndPackedOpensQuests5To9()
	{
		// The seven items to pack, in the order they are equipped below; they match itemno0 to
		// itemno6.
		int[] packs = { 0, 4, 5, 6, 3, 28, 8 };
		CarryCaseAction c = Open<CarryCaseAction>(c =>
		{
			(c.itemno0, c.itemno1, c.itemno2, c.itemno3, c.itemno4, c.itemno5, c.itemno6, c.keyitem) = (0, 4, 5, 6, 3, 28, 8, 11);
			GameObject[] g = Row("packed", 7, -250);
			(c.bag, c.boots, c.cloths, c.ribbon, c.stick, c.wig, c.book) = (g[0], g[1], g[2], g[3], g[4], g[5], g[6]);
			g[6].SetActive(false); // ActionStart hides all but the book
			(c.background, c.mojiobj, c.returnobj, c.backsprite) = (O("bg", 0, 100), O("moji"), Ret, S(2));
		}, s => { foreach (int i in packs.Append(11)) s.ItemStatus[i] = 1; }, 4);
		Tap(c.background); // item 4 is no key
		Assert.False(Save.FlagData[17]);
		Save.EquipItemNo = 11;
		Tap(c.background);
		Assert.True(Save.FlagData[17]);
		// Key item 11 is used up by opening the case.
		Thrown(11);
		// Each packing item is equipped in turn and put in with one background tap.
		foreach (int i in packs)
		{
			Save.EquipItemNo = i;
			Tap(c.background);
		}
		Host.Wait(1.1f);
		Thrown(packs);
		// Quest 0 must end at 2 and quests 5 to 9 at 1.
		Assert.Equal(new[] { 2, 1, 1, 1, 1, 1 }, new[] { 0, 5, 6, 7, 8, 9 }.Select(q => Save.QuestStatus[q]));
		Closed(0);
	}

	/// <summary>J25</summary>
	[Fact]
	public void CatFedTwiceGivesKey23()
	{
		GameObject bg = null;
		CatAction c = Open<CatAction>(c =>
		{
			(c.itemno, c.itemno2, c.CatFoodobj, c.keyobj) = (20, 29, O("food"), O("key"));
			(c.mojiobj, c.returnobj, c.catfoodsprite, bg) = (Off("moji"), Ret, S(2), O("backgroundC", 0, 100));
		}, s => s.ItemStatus[20] = s.ItemStatus[29] = 1, 29);
		Tap(bg); // the can before the food: nothing
		Assert.False(c.CatFoodobj.activeSelf);
		Save.EquipItemNo = 20;
		Tap(bg);
		Assert.True(c.CatFoodobj.activeSelf);
		Save.EquipItemNo = 29;
		Tap(bg);
		// The key only shows after a wait of about three seconds following the second feed.
		Host.Wait(3.1f);
		Assert.True(c.keyobj.activeSelf);
		Tap(bg);
		Got(23);
		Thrown(20, 29);
		Assert.Equal(2, Save.QuestStatus[9]);
		Closed(0);
	}

	/// <summary>A drag on the minute hand, 200 from the clock centre, through angles clockwise from 12.</summary>
	static void Drag(params float[] angles)
	{
		// Each angle a maps to (200 sin a, 200 cos a), so 0 is 12 o'clock and 90 is 3 o'clock.
		// Every point gets its own frame. A single angle sends only Began, and two send Began then
		// Ended.
		for (int i = 0; i < angles.Length; i++)
		{
			double r = angles[i] * Math.PI / 180;
			Vector2 s = Host.ScreenPoint(new Vector2(200 * (float)Math.Sin(r), 200 * (float)Math.Cos(r)));
			Host.Touch(i == 0 ? TouchPhase.Began : i == angles.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved, s.x, s.y);
			Host.Frame();
		}
	}

	/// <summary>J26</summary>
	[Fact]
	public void ClockSetTo801MakesTheCDWait()
	{
		ClockAction c = Open<ClockAction>(c =>
		{
			(c.tyousin, c.tansin, c.returnobj, c.mojiobj) = (O("tyousin", 0, 200), O("tansin"), Ret, Off("moji"));
			PlayScene.RoomItem<CDAction>(room, 61, "CD", 200, 0, 1);
		});
		float[] turn = { 90, 180, 270, 354, 0 };
		// The turn of 90, 180, 270, 354, 0 is repeated six times, with a 0 before and after: 32
		// points in one stroke.
		Drag(Enumerable.Repeat(turn, 6).SelectMany(t => t).Prepend(0).Append(0).ToArray()); // six turns from 2:00, let go at 8:00
		Host.Wait(1.1f);
		Assert.False(c.mojiobj.activeSelf);
		// A short stroke that begins at 12 o'clock and ends 9 degrees past it.
		Drag(0, 9, 9);
		Host.Wait(1.1f);
		// The CD room item must rise from 1 to 2, and quest 9 must be 1.
		Assert.Equal((2, 1), (Save.RoomItemStatus[61], Save.QuestStatus[9]));
		Closed(0);
	}

	/// <summary>J27</summary>
	[Fact]
	public void ClosetKey344OpensTheCloset()
	{
		ClosetKeyAction k = Open<ClosetKeyAction>(k => (k.CloseNo, k.spriteno, k.comicobj, k.returnobj) = (Row("dial", 3, 100), S(10), Off("comic"), Ret), itemNo: 5);
		Tap(k.CloseNo[0], 3);
		Tap(k.CloseNo[1], 4);
		Tap(k.CloseNo[2], 3); // 3-4-3
		Assert.Equal(2, Save.RoomItemStatus[5]);
		// One more tap turns the third dial to 4, giving 3-4-4; the 3-4-3 before it leaves the
		// status at 2.
		Tap(k.CloseNo[2]);
		Host.Wait(1.1f);
		Closed(1);
		Host.TapWorld(0, 0); // the open closet leads into its room
		Assert.Equal("roomCloset", Host.ScenesRequested.Last());
	}

	/// <summary>J28</summary>
	[Fact]
	public void ClosetColours0123GiveBoots4()
	{
		ClosetRBAction r = Open<ClosetRBAction>(r =>
			(r.noobjs, r.boots, r.returnobj, r.mojiobj, r.nosprites) = (Row("colour", 4, 100, "PCButton"), Off("boots", 0, -150), Ret, Off("moji"), S(4)));
		Tap(r.noobjs[0]);
		// Return, then a reopening tap at (0,0), checks that the first colour has gone back to
		// sprite s0.
		Tap(Ret);
		Host.TapWorld(0, 0);
		Assert.Equal("s0", r.noobjs[0].GetComponent<SpriteRenderer>().sprite.name);
		for (int i = 0; i < 4; i++) Tap(r.noobjs[i], Math.Max(i, 1)); // 1-1-2-3
		Host.Wait(1.1f);
		Assert.False(r.boots.activeSelf);
		// Three more taps make four in all on button 0; with four sprites this wraps it back to
		// the first colour.
		Tap(r.noobjs[0], 3);
		Host.Wait(1.1f);
		Tap(r.boots);
		Got(4);
		Assert.True(Save.FlagData[6]);
		Closed(0);
	}
}

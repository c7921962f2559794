using System;
using UnityEngine;

/// <summary>
/// The play scene (GameScene) as the Unity scene holds it for GameSceneControllr, and the room
/// scenes it loads additively. World units equal screen pixels on the default 640x1136 screen.
/// Strips sit at y 480 (the strip area is y >= 380), memos and their CloseButton in front (z -5),
/// room items at y 0 with z 100, so an open close-up (moved to z 79) is in front of them.
/// </summary>
public class PlayScene
{
	public static readonly string[] RoomScenes = { "Room0", "Room1", "Room2", "Room3", "Room4", "Room5", "RoomTENJOU", "roomCloset" };
	static readonly Type[] RoomScripts = { typeof(Room0), typeof(Room1), typeof(Room2), typeof(Room3), typeof(Room4), typeof(Room5), typeof(RoomTENJOU), typeof(RoomCloset) };

	public SaveData Save;
	public GameSceneControllr Game;
	public GameObject QuestAll, ItemAll, QuestChangeButton, ItemChangeButton, QuestMemo, ItemMemo, BigMemo, ItemDamy, Waku, TimeAttack, Home, Hint;

	/// <summary>
	/// Registers GameScene and every room scene (a room holds what fill adds for its number), loads
	/// GameScene, lets saved change the save after SaveData's Awake, and runs until the room has faded in.
	/// </summary>
	public static PlayScene Start(Action<SaveData> saved = null, Action<int, GameObject> fill = null)
	{
		var p = new PlayScene();
		for (int i = 0; i < RoomScenes.Length; i++)
		{
			int no = i;
			Host.Scene(RoomScenes[i], () =>
			{
				GameObject room = Obj("Room" + no, 0, 0, 0, "Room");
				room.AddComponent<ScrollController>();
				room.AddComponent(RoomScripts[no]);
				fill?.Invoke(no, room);
			});
		}
		Host.Scene("GameScene", p.Build);
		Host.Load("GameScene");
		saved?.Invoke(p.Save);
		Host.Wait(0.6f);
		return p;
	}

	void Build()
	{
		Save = Obj("SaveData", 0, 0, 0, "SaveData").AddComponent<SaveData>();
		GameObject cam = Obj("Main Camera", 0, 0, -10, "MainCamera");
		cam.AddComponent<Camera>().orthographicSize = 568;
		cam.AddComponent<CameraController>();
		GameObject ctrl = Obj("GameSceneController", 0, 0, 0, "GameSceneController");
		Game = ctrl.AddComponent<GameSceneControllr>();
		QuestAll = Obj("QuestAll", 0, 0, 2);
		QuestAll.AddComponent<ScrollController>();
		ItemAll = Obj("ItemAll", 0, 0, 4);
		ItemAll.AddComponent<ScrollController>();
		QuestChangeButton = Tap("QuestChangeButton", -270, 480, 2, "Button");
		ItemChangeButton = Tap("ItemChangeButton", -270, 480, 1, "Button");
		// In their strips, so a small screen's shift moves them before Start hands them to the controller.
		QuestChangeButton.transform.parent = QuestAll.transform;
		ItemChangeButton.transform.parent = ItemAll.transform;
		GameObject questbox = Tap("QuestBox", 0, 0, 0, "QuestBox");
		QuestBox qb = questbox.AddComponent<QuestBox>();
		qb.QuestImage = Sprites("quest", 12);
		qb.Spriteimage = Child(questbox, "Spriteimage", 0, 0);
		GameObject itembox = Tap("ItemBox", 0, 0, 0, "ItemBox");
		ItemBox ib = itembox.AddComponent<ItemBox>();
		ib.itemImage = Sprites("item", 30);
		ib.Spriteimage = Child(itembox, "Spriteimage", 0, 0);
		QuestMemo = Memo("QuestMemo");
		QuestMemo qm = QuestMemo.AddComponent<QuestMemo>();
		qm.questsprite = Sprites("questmemo", 12);
		qm.memotextobj = Child(QuestMemo, "memotext", 0, 100);
		ItemMemo = Memo("ItemMemo");
		ItemMemo.AddComponent<BoxCollider2D>().size = new Vector2(400, 400);
		ItemMemo im = ItemMemo.AddComponent<ItemMemo>();
		im.itemsprites = Sprites("itemmemo", 30);
		im.itemname = Sprites("itemname", 30);
		im.batteryspri = Sprites("battery", 4);
		im.itemnameobj = Child(ItemMemo, "itemname", 0, 250);
		BigMemo = Memo("BIGQuestMemo");
		BigMemo.AddComponent<BIGQuestMemo>().questsprite = Sprites("bigmemo", 3);
		ItemDamy = Obj("ItemDamy", 0, 480, 0);
		Waku = Obj("waku", 0, 480, 0);
		Waku.AddComponent<SpriteRenderer>();
		TimeAttack = Obj("TimeAttack", 0, 0, -1);
		TimeAttack ta = TimeAttack.AddComponent<TimeAttack>();
		ta.nowtime = 60;
		ta.textobj = Child(TimeAttack, "TimeText", 0, 400);
		ta.textobj.AddComponent<TextMesh>();
		ta.timeoverobj = Child(TimeAttack, "TIMEOVER", 0, 0);
		ta.timeoverobj.SetActive(false);
		TimeAttack.SetActive(false);
		Home = Tap("HomeButton", -270, -500, -1, "Button");
		Home.AddComponent<HomeButton>();
		Hint = Tap("HintButton", 270, -500, -1, "Button");
		Hint.AddComponent<HintButton>();
		Hint.AddComponent<WebViewObject>();
		Game.FadeTex = new Texture2D("FadeTex");
		Game.QuestAll = QuestAll;
		Game.ItemAll = ItemAll;
		Game.QuestBoxprefab = Host.Asset(questbox);
		Game.ItemBoxprefab = Host.Asset(itembox);
		Game.QuestChangeButton = QuestChangeButton;
		Game.ItemChangeButton = ItemChangeButton;
		Game.QuestMemo = QuestMemo;
		Game.ItemMemo = ItemMemo;
		Game.ItemDamy = ItemDamy;
		Game.TimeAttackobj = TimeAttack;
		Game.wakuobj = Waku;
		Game.bigquestmemoobj = BigMemo;
		Game.homebutton = Home;
		Game.hintbutton = Hint;
	}

	/// <summary>A memo page (inactive until opened) with its CloseButton.</summary>
	static GameObject Memo(string name)
	{
		GameObject memo = Obj(name, 0, 0, -5);
		memo.AddComponent<SpriteRenderer>();
		Child(memo, "CloseButton", 250, -300).AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
		memo.transform.FindChild("CloseButton").gameObject.tag = "Button";
		memo.SetActive(false);
		return memo;
	}

	public static GameObject Obj(string name, float x, float y, float z, string tag = null)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>A tappable object: SpriteRenderer and an 80x80 BoxCollider2D.</summary>
	public static GameObject Tap(string name, float x, float y, float z, string tag = null)
	{
		GameObject go = Obj(name, x, y, z, tag);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
		return go;
	}

	/// <summary>A child with a SpriteRenderer, placed relative to its parent (z one step in front).</summary>
	public static GameObject Child(GameObject parent, string name, float x, float y)
	{
		Vector3 p = parent.transform.position;
		GameObject go = Obj(name, p.x + x, p.y + y, p.z - 1);
		go.AddComponent<SpriteRenderer>();
		go.transform.parent = parent.transform;
		return go;
	}

	public static Sprite[] Sprites(string name, int count)
	{
		var s = new Sprite[count];
		for (int i = 0; i < count; i++) s[i] = new Sprite(name + i);
		return s;
	}

	/// <summary>
	/// A waiting room item (tag RoomItem, RoomItemScript) at world x, y of the room, with its
	/// close-up: an inactive ActionObj child holding a Return button and the close-up's script T (Action
	/// for a close-up with nothing to solve; the others handle Return themselves).
	/// </summary>
	public static T RoomItem<T>(GameObject room, int roomItemNo, string name, float x, float y, int status = 2) where T : Component
	{
		GameObject item = Tap(name, x, y, 100, "RoomItem");
		item.transform.parent = room.transform;
		RoomItemScript ris = item.AddComponent<RoomItemScript>();
		ris.RoomItemNo = roomItemNo;
		SaveData.Load.RoomItemStatus[roomItemNo] = status;
		GameObject action = Obj(name + "Action", 0, 0, 79);
		action.transform.parent = item.transform;
		GameObject ret = Tap("Return", 250, -350, 78);
		ret.transform.parent = action.transform;
		T script = (T)action.AddComponent(typeof(T));
		ris.ActionObj = action;
		action.SetActive(false);
		return script;
	}
}

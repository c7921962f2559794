/*
 * Checks the title, opening, help, gallery and ending scenes, the save store and the ad objects by
 * building each scene through Host, driving it with taps, touches and waits, and asserting on what
 * the host records: requested scenes, camera fade alpha, opened URLs, logs, native call lists and
 * saved values. Scene builders run inside Host.Build. Save values written after the build are seen
 * by the controllers when frames start to run. Most timings assume a fade of roughly one second
 * before a scene is requested.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Title, opening, help, gallery, ending, save and ads (J02-J10).</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Every share post must end with this constant. The share test checks the suffix, not the
	/// whole post.
	/// </summary>
	const string Store = "https://play.google.com/store/apps/details?id=com.example.game";

	/// <summary>
	/// Each call adds a fresh SaveData on an object tagged SaveData. The round-trip test uses it to
	/// load a second copy from the stored values.
	/// </summary>
	static SaveData Save() { return Make("SaveData", tag: "SaveData").AddComponent<SaveData>(); }

	static void Cam()
	{
		// 568 is half of the 1136-unit reference height. The title and play tests expect the scene
		// code to reduce it to 480 on squarer screens.
		Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().orthographicSize = 568;
	}

	static GameObject Hidden(GameObject go)
	{
		// Deactivated objects let the tests check that a controller reveals them later, for
		// example the opening's hints and buttons.
		go.SetActive(false);
		return go;
	}

	/// <summary>Taps where the object shows, then lets tweens run.</summary>
	static void Press(GameObject go, float wait = 0.7f)
	{
		// Taps the object's world position, so it only hits the object's collider when that
		// collider is centred on its transform.
		Host.TapWorld(go.transform.position.x, go.transform.position.y);
		Host.Wait(wait);
	}

	/// <summary>
	/// GameObject.Find only returns active objects, so the named object must be shown when pressed.
	/// </summary>
	static void Press(string name, float wait = 0.7f) { Press(GameObject.Find(name), wait); }

	/// <summary>The title scene (with or without a save), faded in.</summary>
	static TitleSceneController Title(bool saved = true, int w = 640, int h = 1136)
	{
		// The screen size is set before building so the controllers size the camera and layout
		// from it. For example, 640x960 leads to an orthographic size of 480.
		Host.SetScreen(w, h);
		SaveData save = null;
		TitleSceneController t = null;
		Host.Build(() =>
		{
			save = SaveAndCamera();
			t = TitleScene();
		});
		// The save is written after the objects exist and before the waits. The Continue button's
		// expected state follows whether this line ran.
		if (saved) save.DataSave();
		// 1.1 s covers the title's fade-in, so taps made after returning are not swallowed by it.
		Host.Wait(1.1f);
		return t;
	}

	/// <summary>The title scene's own objects, beside the save and the camera.</summary>
	static TitleSceneController TitleScene()
	{
		// Built so the tests can assert that it is still present after a scene change is
		// requested.
		Make("GameFeetAD").AddComponent<GameFeetAD>();
		TitleSceneController t = Make("Title").AddComponent<TitleSceneController>();
		t.SubMenuAll = Make("SubMenuAll");
		string[] sub = { "Title_Folder", "Help", "MoreGames", "Twitter", "Facebook" };
		// The five sub buttons sit at x -240, -120, 0, 120, 240 and y 200 under SubMenuAll. Moving
		// that parent, as the screen-fit test checks, moves them all.
		for (int i = 0; i < sub.Length; i++) Button(sub[i], -240 + 120 * i, 200).transform.parent = t.SubMenuAll.transform;
		// Both main buttons start at the origin. The screen-fit test expects the title to move
		// Continue to x 140.
		t.NewGameButton = Button("NewGameButton", 0, 0);
		t.ContinueButton = Button("ContinueButton", 0, 0);
		return t;
	}

	/// <summary>
	/// After 0.5 s no scene is requested yet and the fade alpha is between 0.5 and 0.99. After 1.1
	/// s in total, exactly the listed scene has been requested.
	/// </summary>
	[Theory]
	[InlineData("NewGameButton", "OpeningScene")]
	[InlineData("ContinueButton", "GameScene")]
	[InlineData("Title_Folder", "IllustScene")]
	[InlineData("Help", "Help")]
	public void TitleButtonFadesThenLoadsItsScene(string button, string scene)
	{
		Title();
		Press(button, 0.5f);
		Assert.Empty(Host.ScenesRequested);
		Assert.InRange(iTween.CameraFadeAlpha, 0.5f, 0.99f);
		Host.Wait(0.6f);
		Assert.Equal(new[] { scene }, Host.ScenesRequested);
		Assert.NotNull(GameObject.Find("GameFeetAD"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// 640x1136 and 720x1280 share the 9:16 shape, giving size 568 with no shift. 640x960 and
	/// 768x1024 give size 480, moving Continue from y -318 to -230 and SubMenuAll up by 88 (568 -
	/// 480). Continue shows only when a save was written.
	/// </summary>
	[Theory]
	[InlineData(640, 1136, true, 568, -318, 0)]
	[InlineData(640, 960, false, 480, -230, 88)]
	[InlineData(720, 1280, false, 568, -318, 0)]
	[InlineData(768, 1024, true, 480, -230, 88)]
	public void TitleFitsTheScreenAndShowsContinueOnlyWithASave(int w, int h, bool saved, float size, float y, float subY)
	{
		TitleSceneController t = Title(saved, w, h);
		Assert.Equal(size, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(140, y, 0), t.ContinueButton.transform.position);
		Assert.Equal(subY, t.SubMenuAll.transform.position.y);
		Assert.Equal(saved, t.ContinueButton.activeSelf);
	}

	[Fact]
	public void TitlePressEndingOnAnotherButtonOrBegunOffThemDoesNothing()
	{
		TitleSceneController t = Title();
		// Host.ScreenPoint converts world positions to screen pixels, so the touches land on the
		// buttons at any screen size.
		Vector2 start = Host.ScreenPoint(t.NewGameButton.transform.position), cont = Host.ScreenPoint(t.ContinueButton.transform.position);
		// First, a touch begins on New Game and ends on Continue.
		Host.Touch(TouchPhase.Began, start.x, start.y);
		Host.Frame();
		Host.Touch(TouchPhase.Ended, cont.x, cont.y);
		Host.Frame();
		// Then a touch begins at screen (320, 1000), away from every button, and ends on New Game.
		// Neither pair may start a fade or request a scene.
		Host.Touch(TouchPhase.Began, 320, 1000);
		Host.Frame();
		Host.Touch(TouchPhase.Ended, start.x, start.y);
		Host.Wait(1.5f);
		Assert.Empty(Host.ScenesRequested);
		Assert.Equal(0, iTween.CameraFadeAlpha);
	}

	[Fact]
	public void TitleAlertYesOpensTheStoreAndTheDemoLogsItsAnswer()
	{
		Title();
		// Building the title leaves an alert with tag 10 open.
		Assert.Equal(10, KTAlertView.sharedInstance.OpenTag);
		// Answer(1) alone opens nothing: the single-URL assertion below counts only what follows
		// Answer(2).
		KTAlertView.sharedInstance.Answer(1);
		// A TestScript object is built after the first answer. The log line checked below is the
		// expected output once it sees the tag 10 alert answered with 2.
		Host.Build(() => Make("Demo").AddComponent<TestScript>());
		Host.Wait(0.6f);
		KTAlertView.sharedInstance.Answer(2);
		// Exactly one opened URL may carry the expected store prefix.
		Assert.Single(Host.OpenedUrls, u => u.StartsWith("https://itunes.apple.com/"));
		Assert.Contains("CS Alertview tag= 10 clicked= 2", Host.Logs);
	}

	[Fact]
	public void TitleSharesAndShowsMoreGames()
	{
		Title();
		// Each press waits 0.7 s so any tween started by the previous button has finished.
		Press("Twitter");
		Press("Facebook");
		Press("MoreGames");
		// Posts are split at the first ':' to check that the share buttons posted in press order.
		Assert.Equal(new[] { "Twitter", "Facebook" }, SocialConector.Posts.Select(p => p.Split(':')[0]));
		// The full-width question mark, a space and Store must close every post.
		Assert.All(SocialConector.Posts, p => Assert.EndsWith("？ " + Store, p));
		// The expected native calls: the activation call must appear somewhere, and the show call
		// must be the last one made.
		Assert.Contains("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin.activateGF", Host.JavaCalls);
		Assert.Equal("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController#show", Host.JavaCalls.Last());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OpeningResetsTheSavePlaysTheIntroPagesHintsAndStarts()
	{
		SaveData save = null;
		OpeningController o = null;
		// Two sprites let the test tell the room image's swap from its return to the first sprite.
		Sprite[] rooms = { new Sprite("room0"), new Sprite("room1") };
		Host.Build(() =>
		{
			save = SaveAndCamera();
			o = Make("Opening").AddComponent<OpeningController>();
			o.roomimage = Hidden(Make("room"));
			o.roomimage.AddComponent<SpriteRenderer>().sprite = rooms[0];
			o.roomsprites = rooms;
			o.titleimage = Hidden(Make("title"));
			o.titleback = Make("titleback");
			o.scenetitleBG = Make("bg");
			o.hintall = Hidden(Make("hints"));
			o.HelpMemoObjs = new[] { Make("p0"), Make("p1"), Make("p2") };
			o.leftbutton = Hidden(Button("left", -250, -450));
			o.rightbutton = Hidden(Button("right", 250, -450));
			o.Startobj = Hidden(Button("Start", 0, -450));
		});
		// RoomNo 3 is saved before any frame runs, so the opening's reset to 0 is visible.
		save.RoomNo = 3;
		save.DataSave();
		Host.Frame();
		// After one frame the save must read room 0, ContinueOK 0 and no equipped item (-1).
		Assert.Equal(new[] { 0, 0, -1 }, new[] { save.RoomNo, save.ContinueOK, save.EquipItemNo });
		Assert.True(save.roomTrue.Take(8).All(r => r));
		// Each room item index is paired with its expected reset value: 19→2, 21→1, 26→2, 29→0,
		// 39→1, 48→2.
		Assert.Equal(new[] { 2, 1, 2, 0, 1, 2 }, new[] { 19, 21, 26, 29, 39, 48 }.Select(i => save.RoomItemStatus[i]));
		// At 24 s the room image has switched to the second sprite and the hints are still hidden.
		// By 30 s it is back on the first sprite, and the hints and the right button are shown.
		Host.Wait(24);
		Assert.Same(rooms[1], o.roomimage.GetComponent<SpriteRenderer>().sprite);
		Assert.False(o.hintall.activeSelf);
		Host.Wait(6);
		Assert.Same(rooms[0], o.roomimage.GetComponent<SpriteRenderer>().sprite);
		Assert.True(o.hintall.activeSelf && o.rightbutton.activeSelf && !o.leftbutton.activeSelf);
		// Hint pages are 640 apart. Each right press moves the hint strip left by one page: 0,
		// then -640, then -1280.
		Press(o.rightbutton);
		Assert.Equal(-640, o.hintall.transform.position.x);
		// Start stays hidden until the last page.
		Assert.True(o.leftbutton.activeSelf && !o.Startobj.activeSelf);
		Press(o.rightbutton);
		Assert.Equal(-1280, o.hintall.transform.position.x);
		Assert.False(o.rightbutton.activeSelf);
		// The 1.1 s wait lets the fade finish before GameScene is requested.
		Press(o.Startobj, 1.1f);
		Assert.Equal(new[] { "GameScene" }, Host.ScenesRequested);
	}

	[Fact]
	public void HelpPagesClampAndReturnToTheTitle()
	{
		HelpSceneController h = null;
		Host.Build(() =>
		{
			Cam();
			h = Make("Help").AddComponent<HelpSceneController>();
			h.hintall = Make("hints");
			h.HelpMemoObjs = new[] { Make("p0"), Make("p1"), Make("p2") };
			h.leftbutton = Button("left", -250, -450);
			h.rightbutton = Button("right", 250, -450);
			h.returnobj = Button("return", 0, 450);
		});
		Host.Wait(1.1f);
		// A left press on the first page must leave the strip at 0 and hide the left button.
		Press(h.leftbutton);
		Assert.Equal(0, h.hintall.transform.position.x);
		Assert.False(h.leftbutton.activeSelf);
		Press(h.rightbutton);
		Press(h.rightbutton);
		// Two right presses reach the third page at -1280, where the right button hides.
		Assert.Equal(-1280, h.hintall.transform.position.x);
		Assert.False(h.rightbutton.activeSelf);
		Press(h.leftbutton);
		Assert.Equal(-640, h.hintall.transform.position.x);
		Assert.True(h.rightbutton.activeSelf);
		// Return, like the title buttons, requests its scene only after the fade: nothing after
		// 0.5 s, TitleScene after 1.1 s.
		Press(h.returnobj, 0.5f);
		Assert.Empty(Host.ScenesRequested);
		Host.Wait(0.6f);
		Assert.Equal(new[] { "TitleScene" }, Host.ScenesRequested);
	}

	[Fact]
	public void GalleryGreysLockedZoomsUnlockedAndReturns()
	{
		SaveData save = null;
		GameObject[] pics = new GameObject[2];
		Host.Build(() =>
		{
			save = SaveAndCamera();
			var g = Make("Illust").AddComponent<IllustSceneController>();
			for (int i = 0; i < 2; i++)
			{
				// Pictures 0 and 1 sit at x -100 and 100, y 400, tagged IllustImage and shrunk to
				// 0.2 so that a zoom to full scale can be measured.
				pics[i] = Button("pic" + i, 200 * i - 100, 400, 400, "IllustImage");
				pics[i].transform.localScale = new Vector3(0.2f, 0.2f, 1);
				pics[i].AddComponent<IllustImage>().illustno = i;
			}
			g.IllustImage = pics;
			Button("Returnbutton", 0, -450);
		});
		// Only picture 1 is unlocked. The gallery is expected to grey picture 0 and leave picture
		// 1 white.
		save.ImageData[1] = true;
		Host.Wait(1.1f);
		Assert.Equal(new[] { Color.gray, Color.white }, pics.Select(p => p.GetComponent<SpriteRenderer>().color));
		// Pressing a locked picture must leave it in place.
		Press(pics[0]);
		Assert.Equal(new Vector3(-100, 400, 0), pics[0].transform.position);
		// An unlocked picture zooms to the origin at scale 1 on the first press, and returns to
		// (100, 400) at 0.2 on the second.
		Press(pics[1]);
		Assert.Equal(new Vector3(0, 0, 0), pics[1].transform.position);
		Assert.Equal(new Vector3(1, 1, 1), pics[1].transform.localScale);
		Press(pics[1]);
		Assert.Equal(new Vector3(100, 400, 0), pics[1].transform.position);
		Assert.Equal(0.2f, pics[1].transform.localScale.x);
		Press("Returnbutton", 1.1f);
		Assert.Equal(new[] { "TitleScene" }, Host.ScenesRequested);
	}

	[Fact]
	public void EndingWaitsForTheFadeThenDeletesTheSaveAndUnlocksPicture5()
	{
		SaveData save = null;
		TitleSceneController title = null;
		// Registers what is built when TitleScene is requested, so the title's Continue button can
		// be checked after the ending hands over.
		Host.Scene("TitleScene", () =>
		{
			SaveAndCamera();
			title = TitleScene();
		});
		Host.Build(() =>
		{
			save = Save();
			var e = Make("Ending").AddComponent<Ending>();
			e.endingimage = Make("image");
			e.endingimage.AddComponent<SpriteRenderer>();
			e.congobj = Make("cong");
			e.congobj.AddComponent<SpriteRenderer>();
		});
		// Room 3 is saved so the ending's reset of RoomNo and ContinueOK can be seen.
		save.RoomNo = 3;
		save.DataSave();
		// A tap at 3.8 s is ignored. At 4.2 s it requests the title.
		Host.Wait(3.8f);
		Host.Tap(320, 568);
		Assert.Empty(Host.ScenesRequested);
		Host.Wait(0.4f);
		Host.Tap(320, 568);
		Assert.Equal(new[] { "TitleScene" }, Host.ScenesRequested);
		// One frame later the title exists and must hide Continue.
		Host.Frame();
		Assert.False(title.ContinueButton.activeSelf);
		// The ending's own SaveData must remain SaveData.Load even though the title build adds
		// another.
		Assert.Same(save, SaveData.Load);
		Assert.True(save.ImageData[5]);
		Assert.Equal(new[] { 0, 0 }, new[] { save.ContinueOK, save.RoomNo });
		// DataInit rereads the stored values, so picture 5 must already be written, not just set
		// in memory.
		save.DataInit();
		Assert.True(save.ImageData[5]);
	}

	[Fact]
	public void SaveReadsBackInANewSaveDataAndDeleteKeepsOnlyPictures()
	{
		SaveData s = null;
		Host.Build(() => s = Save());
		// High indexes of each list are set to check that the whole length is saved and restored.
		s.FlagData[999] = s.ImageData[49] = s.roomTrue[9] = true;
		s.ItemStatus[29] = 5;
		s.QuestStatus[11] = 2;
		s.RoomItemStatus[99] = -1;
		s.RoomNo = 4;
		s.EquipItemNo = 7;
		s.Sceneno = 2;
		s.DataSave();
		// The frame lets the destroy take effect before a second SaveData is built and loads from
		// the stored values.
		Object.Destroy(s.gameObject);
		Host.Frame();
		Host.Build(() => s = Save());
		Assert.Same(s, SaveData.Load);
		Assert.True(s.FlagData[999] && s.ImageData[49] && s.roomTrue[9]);
		// ContinueOK reads 1 after DataSave even though it was never set here.
		Assert.Equal(new[] { 5, 2, -1, 4, 7, 2, 1 }, new[] { s.ItemStatus[29], s.QuestStatus[11], s.RoomItemStatus[99], s.RoomNo, s.EquipItemNo, s.Sceneno, s.ContinueOK });
		// After delete and reload only ImageData keeps its value. The others return to zero, with
		// EquipItemNo back to -1.
		s.DataDelete();
		s.DataInit();
		Assert.True(s.ImageData[49] && !s.FlagData[999] && !s.roomTrue[9]);
		Assert.Equal(new[] { 0, 0, 0, 0, -1, 0, 0 }, new[] { s.ItemStatus[29], s.QuestStatus[11], s.RoomItemStatus[99], s.RoomNo, s.EquipItemNo, s.Sceneno, s.ContinueOK });
	}

	[Fact]
	public void AShortSavedListReadsZeroPastItsEnd()
	{
		SaveData s = null;
		Host.Build(() => s = Save());
		// Lists are stored as comma-separated values with a trailing comma. Here each holds a
		// single entry.
		EncryptedPlayerPrefs.SetString("RoomItemStatus", "3,");
		EncryptedPlayerPrefs.SetString("FlagData", "1,");
		s.DataInit();
		// Index 0 comes from the stored "3,", while indexes 1 and 2 past the stored entries read
		// 0.
		Assert.Equal(new[] { 3, 0, 0 }, s.RoomItemStatus[..3]);
		Assert.True(s.FlagData[0] && !s.FlagData[1]);
	}

	[Fact]
	public void AdsBannerMadeAtBootInterstitialAtStartAndResumeKeptAcrossScenes()
	{
		GameObject banner = null;
		Host.Build(() =>
		{
			banner = Make("iMobileAD");
			banner.AddComponent<iMobileAD>();
			Make("Interstitial").AddComponent<IMobileinterstitial>();
			Make("GameFeetAD").AddComponent<GameFeetAD>();
			Make("Boot").AddComponent<LoadScene>();
		});
		Host.Frame();
		// After one frame there is exactly one banner, and it is shown.
		Assert.True(iMobile.Views.Single().Value);
		// The banner object takes HideAD and Adview by message and toggles that same view.
		banner.SendMessage("HideAD");
		Assert.False(iMobile.Views[0]);
		banner.SendMessage("Adview");
		Assert.True(iMobile.Views.Single().Value);
		// The pause-and-resume pair must show the interstitial a second time, giving the second
		// "show SPOT_ID".
		Host.Pause(true);
		Host.Pause(false);
		Assert.Equal(new[] { "TitleScene" }, Host.ScenesRequested);
		Assert.Equal(new[] { "register SPOT_ID", "start SPOT_ID", "show SPOT_ID", "show SPOT_ID" }, IMobileSdkAdsUnityPlugin.Calls);
		// The three ad objects must still exist after TitleScene is requested.
		Assert.All(new[] { "iMobileAD", "Interstitial", "GameFeetAD" }, n => Assert.NotNull(GameObject.Find(n)));
	}
}

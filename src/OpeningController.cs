/*
 * Plays the new-game opening, then a paged help view, before play starts. Start reseeds the save
 * data, fades in and scrolls titleback for 20 seconds; a 21-second timer tween then calls
 * RoomModeOn. From there each roomimage tween's oncomplete chains into OpeningStart, which steps
 * through roomsprites. ImageScroll then shows the title, and 2.7 seconds later HelpOn opens the
 * help pages. Touches count only after the fade-in calls TouchON, and SelectObj acts on them at
 * release. Tapping the right button before help appears stops the chain and jumps straight to
 * help.
 */
using UnityEngine;

public class OpeningController : MonoBehaviour {

	public Texture2D FadeTex;
	public GameObject roomimage;
	public GameObject titleimage;
	public GameObject titleback;
	public GameObject hintall;
	public GameObject Startobj;
	public GameObject leftbutton;
	public GameObject rightbutton;
	public GameObject scenetitleBG;
	public GameObject[] HelpMemoObjs;
	public Sprite[] roomsprites;
	private int spriteno;
	/// <summary>
	/// Current help page, clamped to 0 through HelpMemoObjs.Length - 1.
	/// </summary>
	private int count;
	private GameObject selectedGameObject;
	private bool TouchOK;
	/// <summary>
	/// Set by HelpOn; turns the right button from skip into next page.
	/// </summary>
	private bool helpon;
	
	private enum switchmode{Notouch,Began,Moved,Ended};
	private switchmode TouchMode;

	// Use this for initialization
	void Start () {
		iTween.CameraFadeAdd(FadeTex ,0);
		iTween.CameraFadeFrom(iTween.Hash ("amount",1,"time",1,"oncomplete","TouchON","oncompletetarget",this.gameObject));
		spriteno = 0;
		titleback.SetActive(true);
		// Starts titleback at y = -Screen.height - 2111 and slides it back to its placed position
		// over 20 seconds.
		iTween.MoveFrom(titleback,iTween.Hash ("y",-Screen.height -2111,"time",20f,"easetype",iTween.EaseType.linear));
		// No scale values are passed, so this tween acts as a 21-second timer. Its oncomplete
		// calls RoomModeOn one second after the scroll ends.
		iTween.ScaleTo(this.gameObject,iTween.Hash ("time",21f,"oncomplete","RoomModeOn","oncompletetarget",this.gameObject));
		
		Init ();
	}

	void ImageScroll(){
		roomimage.GetComponent<SpriteRenderer>().sprite = roomsprites [0];
		roomimage.transform.position = new Vector2(-320,0);
		iTween.FadeTo(roomimage,iTween.Hash ("a",1,"time",0.5f));
		titleimage.SetActive(true);
		iTween.MoveFrom (titleimage,iTween.Hash ("delay",0.5f,"x",titleimage.transform.position.x + 640,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
		iTween.ScaleFrom (titleimage,iTween.Hash ("delay",0.7f,"x",0.1f,"y",2f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
		// Another timer tween: HelpOn runs after 2.7 s, once the title's 0.7 s delay plus 0.5 s
		// scale have finished.
		iTween.ScaleTo (this.gameObject,iTween.Hash ("time",2.7f,"oncomplete","HelpOn","oncompletetarget",this.gameObject));


	}

	private void RoomModeOn(){
		scenetitleBG.SetActive(false);
		titleimage.SetActive(false);
		titleback.SetActive(false);
		roomimage.SetActive(true);
		iTween.FadeFrom(roomimage,iTween.Hash ("a",0,"time",0.5f));
		// After the 0.5 s fade, slides the room to x -960; the oncomplete starts the OpeningStart
		// chain.
		iTween.MoveTo (roomimage,iTween.Hash ("delay",0.5f,"x",-960f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncomplete","OpeningStart","oncompletetarget",this.gameObject));

	}

	//情報書き換え場所
	private void Init(){
		//Dataのセット
		SaveData.Load.DataDelete();
		// The writes below follow DataDelete and DataInit, so they override whatever those calls
		// set, on every new game.
		SaveData.Load.DataInit ();
		SaveData.Load.roomTrue[0] = true;
		SaveData.Load.roomTrue[1] = true;
		SaveData.Load.roomTrue[2] = true;
		SaveData.Load.roomTrue[3] = true;
		SaveData.Load.roomTrue[4] = true;
		SaveData.Load.roomTrue[5] = true;
		SaveData.Load.roomTrue[6] = true;
		SaveData.Load.roomTrue[7] = true;
		// Item slots 0 to 19 all start at 2, and the lines after override single indexes; for
		// example, slot 3 ends at 1. Slot 48 is written, so the array needs at least 49 entries.
		for (int i = 0;i < 20;i++) {
			SaveData.Load.RoomItemStatus[i] = 2;
		}
		SaveData.Load.RoomItemStatus[3] = 1;
		SaveData.Load.RoomItemStatus[21] = 1;
		SaveData.Load.RoomItemStatus[21] = 1;
		
		SaveData.Load.RoomItemStatus[26] = 2;
		SaveData.Load.RoomItemStatus[27] = 2;
		SaveData.Load.RoomItemStatus[28] = 2;
		SaveData.Load.RoomItemStatus[32] = 2;
		SaveData.Load.RoomItemStatus[33] = 2;
		
		SaveData.Load.RoomItemStatus[39] = 1;
		SaveData.Load.RoomItemStatus[40] = 1;
		SaveData.Load.RoomItemStatus[41] = 1;
		SaveData.Load.RoomItemStatus[42] = 1;
		SaveData.Load.RoomItemStatus[43] = 1;
		SaveData.Load.RoomItemStatus[44] = 1;
		SaveData.Load.RoomItemStatus[46] = 1;
		SaveData.Load.RoomItemStatus[47] = 1;
		SaveData.Load.RoomItemStatus[48] = 2;

	}

	private void TouchON(){
		TouchOK = true;
	}

	private void OpeningStart(){
		// The increment comes before use, so the first call shows sprite 1. With 3 sprites the
		// calls show 1, then 2, and the third call reaches 3 == Length, which fades out to
		// ImageScroll instead.
		spriteno ++;
		if (spriteno == roomsprites.Length) {
			iTween.FadeTo(roomimage,iTween.Hash ("a",0,"time",0.5f));
			// Timer tween: ImageScroll follows 1.5 s later, after the 0.5 s fade-out.
			iTween.ScaleTo(this.gameObject,iTween.Hash ("time",1.5f,"oncomplete","ImageScroll","oncompletetarget",this.gameObject));
		}else{
			roomimage.GetComponent<SpriteRenderer>().sprite = roomsprites [spriteno];
			iTween.FadeFrom(roomimage,iTween.Hash ("a",0,"time",0.5f));
			roomimage.transform.position = new Vector2(-320,0);
			iTween.MoveTo (roomimage,iTween.Hash ("delay",0.5f,"x",-960f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncomplete","OpeningStart","oncompletetarget",this.gameObject));

		}
	}

	private void HelpOn(){
		titleimage.SetActive(false);
		rightbutton.SetActive(true);
		hintall.SetActive(true);
		helpon = true;
	}

	// Update is called once per frame
	void Update () {
		// Exact comparison: the start object shows only once hintall rests at -640 * count =
		// -1280, that is on page 2 after its move tween ends.
		if(hintall.transform.position.x == -1280){
			Startobj.SetActive(true);
		}else{
			Startobj.SetActive(false);
		}

		if(Input.touchCount > 0 && TouchOK == true){
			if(Input.touches[0].phase == TouchPhase.Began){
				Vector2 touchpos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(touchpos);
				if(col){
					TouchMode = switchmode.Began;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else {
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Moved){
				Vector2 touchpos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(touchpos);
				if(col){
					TouchMode = switchmode.Moved;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else {
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Ended){
				Vector2 touchpos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(touchpos);
				if(col){
					TouchMode = switchmode.Ended;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else {
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Canceled){
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
			}
		}
	}
	
	private void SelectObj(){
		switch(TouchMode){
		case switchmode.Notouch:
			break;
		case switchmode.Began:

			break;
		case switchmode.Moved:
			break;
		case switchmode.Ended:
			TouchMode = switchmode.Notouch;
			// Buttons act on release only, and only on the object under the release point.
			if(selectedGameObject == Startobj){
				TouchOK = false;
				iTween.CameraFadeTo (iTween.Hash ("amount",1,"time",1,"oncomplete","ChangeScene","oncompletetarget",this.gameObject,"oncompleteparams","GameScene"));
			}else if(selectedGameObject == leftbutton){
				count --;
				// Clamps at page 0; ChangeHint also hides the left button there.
				if(count < 0){
					count = 0;
				}
				ChangeHint();
			}else if(selectedGameObject == rightbutton && helpon){
				count ++;
				if(count >= HelpMemoObjs.Length){
					count = HelpMemoObjs.Length -1;
				}
				ChangeHint();
			}else if(selectedGameObject == rightbutton && !helpon){
				// Skip path: HelpOn runs first, then the tweens on roomimage, titleback and this
				// object are stopped so that no pending oncomplete restarts the chain. The
				// room-mode layout is then set by hand.
				HelpOn();
				iTween.Stop(roomimage);
				iTween.Stop(titleback);
				iTween.Stop (this.gameObject);
				roomimage.GetComponent<SpriteRenderer>().sprite = roomsprites [0];
				roomimage.transform.position = new Vector2(-320,0);
				scenetitleBG.SetActive(false);
				titleimage.SetActive(false);
				titleback.SetActive(false);
				roomimage.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Shows both arrows, hides left on page 0 and right on the last page, then slides hintall to
	/// -640 * count; for example, count 3 moves it to x -1920.
	/// </summary>
	private void ChangeHint(){
		//左のボタンを無効にする
		leftbutton.SetActive(true);
		rightbutton.SetActive(true);
		if(count == 0){
			leftbutton.SetActive(false);
		}
		if(count == HelpMemoObjs.Length - 1){
			rightbutton.SetActive(false);
		}
		iTween.MoveTo (hintall,iTween.Hash ("x",-640f * count,"time",0.6f,"easetype",iTween.EaseType.linear));
	}

	/// <summary>
	/// Gets the scene name that the fade tween passes as oncompleteparams.
	/// </summary>
	private void ChangeScene(string SceneName){
		Application.LoadLevelAsync (SceneName);
	}
}

/*
 * Runs the title screen. It fades in, shows a promotional alert, sizes the camera to the screen
 * shape, lays out the menu and routes button taps to scene loads, ad calls and social posts.
 * Update hit-tests the first touch. SelectObj remembers the button pressed at Began in selectOnobj
 * and acts at Ended only when the release lands on that same button. titletouchon stays false
 * until the fade-in calls TouchON and is cleared before any scene change. Alert answers arrive
 * through AlertViewDelegate, which is registered half a second after OnEnable and removed in
 * OnDisable.
 */
using UnityEngine;
using System.Collections;

public class TitleSceneController : MonoBehaviour {

	public GameObject NewGameButton;
	public GameObject ContinueButton;
	public GameObject SubMenuAll;
	public Texture2D FadeTex;

	private GameObject imobileadobj;
	private GameObject gamefeatobj;

	private GameObject selectedGameObject;
	private GameObject selectOnobj;
	private enum switchmode{Notouch,Began,Moved,Ended};
	private switchmode TouchMode;
	private bool titletouchon ;

	/// <summary>
	/// Tag given to the alert in Start; AlertViewDelegate ignores callbacks with any other tag.
	/// </summary>
	private const int TAG_OF_ALERTVIEW = 10;
	private const int CLICKED_INDEX_OF_YES = 1;

	// Use this for initialization
	void Start () {
		//         アラートで何かを表示させたい場合はこのように渡す
		//		  戻り値は押したボタンのINDEXです。
		string[] items = {"はい"};
		KTAlertView
			.sharedInstance
				.ShowAlertViewCS("「部室脱出」\n"
			                 + "好評リリース中！", "今度は部室から脱出だ！\nAppStoreで確認する？", "いいえ", items, TAG_OF_ALERTVIEW);
		iTween.CameraFadeAdd(FadeTex ,0);
		iTween.CameraFadeFrom(iTween.Hash ("amount",1,"time",1,"oncomplete","TouchON","oncompletetarget",this.gameObject));

		TouchMode = switchmode.Notouch;

		bool smallmode = false;

		float Width;
		float Height;
		float camerasize;
		
		//横幅を取得
		Width = Screen.width;

		//縦幅を取得
		Height = Screen.height;

		// Orthographic half-height in world units: tall screens get 568, shorter ones get 480 plus
		// the compact layout. For other sizes the 16:9 test decides. For example, 720x1280 gives
		// 1280 >= 1280, so 568; 768x1024 gives 1024 < about 1365, so 480.
		if(Height == 1136 && Width == 640){
			camerasize = 568;
		}else if(Height == 960 && Width == 640){
			camerasize = 480;
			smallmode = true;
		}else {
			if(Height >= (Width / 9) * 16 ){
				camerasize = 568;
			}else {
				camerasize = 480;
				smallmode = true;
			}
		}
		Camera.main.orthographicSize = camerasize;

		// The compact layout lifts the buttons from y -318 to -230 and the submenu to y 88 to fit
		// the smaller view.
		if(smallmode){
			NewGameButton.transform.position = new Vector2(-140,-230);
			ContinueButton.transform.position = new Vector2(140,-230);
			SubMenuAll.transform.position = new Vector3(0,88);
		}else {
			NewGameButton.transform.position = new Vector2(-140,-318);
			ContinueButton.transform.position = new Vector2(140,-318);
			SubMenuAll.transform.position = new Vector3(0,0);
		}
		//データがついてたら表示する
		if(SaveData.Load.ContinueOK == 0){
			ContinueButton.SetActive(false);
		}
		// GameFeetAD keeps its object alive with DontDestroyOnLoad, which lets this scene find it
		// by name. If no active object has this exact name, Find returns null and the call on it
		// throws.
		gamefeatobj = GameObject.Find("GameFeetAD");
		gamefeatobj.SendMessage("visibleIconAd");
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.touchCount > 0 && titletouchon == true){
			if(Input.touches[0].phase == TouchPhase.Began){
				Vector2 touchpos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(touchpos);
				if(col){
					TouchMode = switchmode.Began;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else {
					// A press on empty space also forgets the pressed button, so a later release
					// cannot fire it.
					selectedGameObject = null;
					selectOnobj = null;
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
			// Cleared first, so a press on a non-button leaves no old target behind.
			selectOnobj = null;
			if(selectedGameObject.tag == "Button"){
				if(selectedGameObject.name == "NewGameButton"){
					Debug.Log("NewGameON");
				}else if(selectedGameObject.name == "ContinueButton"){
					Debug.Log("ContinueON");
				}else if(selectedGameObject.name == "Title_Folder"){
					Debug.Log("Title_FolderON");
				}else if(selectedGameObject.name == "Help"){
					Debug.Log("HelpON");
				}
				selectOnobj = selectedGameObject;
			}
			break;
		case switchmode.Moved:
			break;
		case switchmode.Ended:
			if(selectedGameObject.tag == "Button"){
				// Each scene button turns touch off, hides the icon ad and fades out. When the
				// fade ends, ChangeScene loads the scene named in oncompleteparams.
				if(selectedGameObject.name == "NewGameButton" && selectOnobj == selectedGameObject){
					titletouchon = false;
					Debug.Log("NewGameTouch");
					iTween.CameraFadeTo (iTween.Hash ("amount",1,"time",1,"oncomplete","ChangeScene","oncompletetarget",this.gameObject,"oncompleteparams","OpeningScene"));
					gamefeatobj.SendMessage("invisibleIconAd");
					//OpeningScene
				}else if(selectedGameObject.name == "ContinueButton" && selectOnobj == selectedGameObject){
					titletouchon = false;
					Debug.Log("ContinueTouch");
					gamefeatobj.SendMessage("invisibleIconAd");
					iTween.CameraFadeTo (iTween.Hash ("amount",1,"time",1,"oncomplete","ChangeScene","oncompletetarget",this.gameObject,"oncompleteparams","GameScene"));
					//GameScene
				}else if(selectedGameObject.name == "Title_Folder" && selectOnobj == selectedGameObject){
					titletouchon = false;
					Debug.Log("Title_FolderTouch");
					gamefeatobj.SendMessage("invisibleIconAd");
					iTween.CameraFadeTo (iTween.Hash ("amount",1,"time",1,"oncomplete","ChangeScene","oncompletetarget",this.gameObject,"oncompleteparams","IllustScene"));
					//IllustScene
				}else if(selectedGameObject.name == "Help" && selectOnobj == selectedGameObject){
					Debug.Log("HelpTouch");
					titletouchon = false;
					gamefeatobj.SendMessage("invisibleIconAd");
					iTween.CameraFadeTo (iTween.Hash ("amount",1,"time",1,"oncomplete","ChangeScene","oncompletetarget",this.gameObject,"oncompleteparams","Help"));
					//Help
				}else if(selectedGameObject.name =="MoreGames" && selectOnobj == selectedGameObject){
					gamefeatobj.SendMessage("loadGF");
				}else if(selectedGameObject.name =="Twitter" && selectOnobj == selectedGameObject){
					string url = "https://play.google.com/store/apps/details?id=com.example.game";
					SocialConector.PostMessage (SocialConector.ServiceType.Twitter,
					                            "腐女子？クエストやってみない？",
					                            url);
				}else if(selectedGameObject.name =="Facebook" && selectOnobj == selectedGameObject){
					string url = "https://play.google.com/store/apps/details?id=com.example.game";
					SocialConector.PostMessage (SocialConector.ServiceType.Facebook,
					                            "腐女子？クエストやってみない？",
					                            url);
				}
				
			}
			// Ended always returns to Notouch, whether or not a button fired.
			TouchMode = switchmode.Notouch;
			break;
		}
	}

	private void TouchON(){
		titletouchon = true;
	}

	private void ChangeScene(string SceneName){
		Application.LoadLevelAsync (SceneName);
	}

	// アラートビューから戻ってきた時のデリゲートを登録する
	void OnEnable()
	{
		StartCoroutine( RegisterForAlertView() );
	}

	// アラートビューから戻ってきた時のデリゲートを解除する
	void OnDisable()
	{
		// Removing a handler that was never added does nothing in C#, for example when the object
		// is disabled during the 0.5 s wait.
		KTAlertView.sharedInstance.AlertViewReturned -= AlertViewDelegate ;
	}


	// Androidはすぐに登録できないので少しwaitをかける
	IEnumerator RegisterForAlertView()
	{
		yield return new WaitForSeconds(.5f);
		KTAlertView.sharedInstance.AlertViewReturned += AlertViewDelegate ;
	}
	
	// アラートビューから戻ってきた時のデリゲート
	void AlertViewDelegate(int tag, int clickedIndex)
	{
		// Only this screen's alert with clicked index 1 opens the store page; any other index does
		// nothing.
		if ( tag == TAG_OF_ALERTVIEW && clickedIndex == CLICKED_INDEX_OF_YES ) {
			Application.OpenURL ("https://itunes.apple.com/us/app/example-app/id100000000?l=ja&ls=1&mt=8");
		}
	}
}

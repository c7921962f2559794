/*
 * Runs the countdown for the card quiz. The first touch starts it; while fewer than 5 cards are
 * held, nowtime drops each frame and the text shows the whole seconds left and the card count.
 * When the time goes below zero, the time-over object fades in, and its completion calls Over,
 * then Title, which loads the title scene. At 4 cards firefire is set once, and above 4 the text
 * is hidden and firefire cleared.
 */
using UnityEngine;

public class TimeAttack : MonoBehaviour {
//クイズのスコアと制限時間を管理する
	public float	nowtime;//タイマー
	public GameObject	textobj;//TIMEテキスト
	public GameObject	timeoverobj;//TIMEOVER
	public GameObject	closebutton;
	bool nextscene;//イベントを一回のみ起動させるためのフラグ
	bool gameoveron;

	bool queston;

	void Start () {

		// In the camera's small mode the panel moves to (0, -88).
		if (GameObject.Find ("Main Camera").GetComponent<CameraController> ().smallmode) {
			transform.position = new Vector2 (0, -88);
		}
		queston = false;
		//初期化
		textobj.GetComponent<TextMesh> ().text = "";
	}
	
	void Update () {
		if (SaveData.Load.card < 5 && queston) {
			//カードが5枚に満たない時
			nowtime -= Time.deltaTime;//タイマーマイナス


			// gameoveron makes the time-over sequence start only once. nowtime is clamped to 0 so
			// the text never shows a negative time.
			if (nowtime < 0 && !gameoveron ) {
				//時間切れ
				textobj.SetActive (false);
				gameoveron = true;
				timeoverobj.SetActive (true);
				iTween.FadeFrom (timeoverobj, iTween.Hash ("a", 0, "time", 1f, "oncomplete", "Over", "oncompletetarget", this.gameObject));
				nowtime = 0;
				// The cast truncates, so 3.7 seconds shows as Time:3.
				textobj.GetComponent<TextMesh> ().text = "Time:" + (int)nowtime + "\n Card:" + SaveData.Load.card+"/5";
			} else {
				//タイムアタック
				textobj.GetComponent<TextMesh> ().text = "Time:" + (int)nowtime + "\n Card:" + SaveData.Load.card+"/5";
			}
		} 
		if (SaveData.Load.card == 4 && !nextscene) {
			nextscene = true;
			//火を消す
			SaveData.Load.firefire = true;
		}
		// Runs every frame while more than 4 cards are held, clearing firefire again.
		if (SaveData.Load.card > 4) {
			textobj.SetActive (false);
			textobj.GetComponent<TextMesh> ().text = "";
			SaveData.Load.firefire = false;
		}

		if (Input.touchCount > 0 && !queston) {
			//どこかを押した時=問題進行開始
			if (Input.touches [0].phase == TouchPhase.Began) {
				queston = true;
			}
		}
	}

	void Over(){
		timeoverobj.SetActive (true);
		// iTween calls Title on this object when this tween completes.
		iTween.ScaleTo (this.gameObject, iTween.Hash ("delay", 1f, "a", 0, "time", 1f, "oncomplete", "Title")); 
	}

	void Title(){
		// Loads the scene by name, asynchronously.
		Application.LoadLevelAsync ("TitleScene");
	}
}

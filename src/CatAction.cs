/*
 * Runs a three-step cat puzzle driven by touch. Update hit-tests the first touch with
 * Physics2D.OverlapPoint and hands the hit object to SelectObj, which reacts only on touch-began
 * events. ActionStart must run first: it enables touch, hides the food and key, and resets
 * progress to 0. Tapping the background with item itemno equipped shows the food. With itemno2
 * equipped, the same tap disables touch, fades the camera out and shows the text; ChangeFood then
 * swaps the food sprite, shows the key and fades back in, and TouchON re-enables touch. A further
 * tap hands items over through the scene controller and ends the action on the parent.
 */
using UnityEngine;

public class CatAction : MonoBehaviour {
	//ネコのアクション
//images/Game/Cat  キャットフード 缶詰 カギ

	public	int	itemno;
	public int itemno2;
	public GameObject	CatFoodobj;//キャットフード
	public GameObject	keyobj;//カギ
	public GameObject	mojiobj;
	public GameObject	returnobj;
	public Sprite[] catfoodsprite;//0フード1缶詰


	//進行状況
	//はじめ 0 ネコレベルが低い
	int progress;

	enum switchmode{
		//タッチしていない
		Notouch = 0,
		//タッチの始まり
		Began   = 1,
		//タッチ中に指が動いた
		Moved   = 2,
		//タッチが終わった
		Ended   = 3
	}
	switchmode TouchMode = switchmode.Notouch;//タッチモード
	/// <summary>
	/// Gates all input in Update. It is cleared during the fade chain, so the stage-2 tap can only
	/// come after TouchON runs.
	/// </summary>
	public	bool touchok;
	GameObject selectedGameObject;


	public	void ActionStart(  ){
		touchok = true;
		CatFoodobj.SetActive (false);
		keyobj.SetActive (false);
		progress=0;
	}

	public void ActionEnd(){
		touchok = false ;
	}
	void Update()
	{
		// Only touches[0] is read, so a second finger never drives the puzzle.
		if (Input.touchCount > 0 && touchok) {
			if (Input.touches [0].phase == TouchPhase.Began) {
				//タッチを始めた時
				Vector2 tp = Camera.main.ScreenToWorldPoint(Input.touches [0].position);
				Collider2D col = Physics2D.OverlapPoint(tp);
				if (col) {
					TouchMode = switchmode.Began;
					selectedGameObject = col.gameObject;
					SelectObj ();
				} else {
					selectedGameObject = null;
				}
			}
			if (Input.touches [0].phase == TouchPhase.Moved) {
				//タッチ中に動いた時
				Vector2 tp = Camera.main.ScreenToWorldPoint(Input.touches [0].position);
				Collider2D col = Physics2D.OverlapPoint(tp);
				if (col) {
					// オブジェクトをタッチしていたら
					TouchMode = switchmode.Moved;
					selectedGameObject = col.gameObject;
					// 選択しているオブジェクトを取得
					SelectObj ();
				} else {
					selectedGameObject = null;
				}
			}

			if (Input.touches [0].phase == TouchPhase.Ended) {
				// タッチを終わった時
				Vector2 tp = Camera.main.ScreenToWorldPoint(Input.touches [0].position);
				Collider2D col = Physics2D.OverlapPoint(tp);

				if (col) {
					TouchMode = switchmode.Ended;
					selectedGameObject = col.gameObject;
					// オブジェクトをタッチしていたら
					SelectObj ();
					// 選択しているオブジェクトを取得
				} else {
					selectedGameObject = null;
				}
			}
			if (Input.touches [0].phase == TouchPhase.Canceled) {
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
			}
		}
	}
	//選択しているオブジェクトに対する処理
	void SelectObj()
	{
		//イベント終了
		if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began) {
			// EndAction reaches the parent object by SendMessage. The parent's scripts decide how
			// the action closes.
			transform.parent.gameObject.SendMessage ("EndAction");
		} else if (selectedGameObject.name == "backgroundC" && TouchMode == switchmode.Began) {
			if (progress == 0 && SaveData.Load.EquipItemNo == itemno) {//ネズミ→フード1に変化、フード1+掃除機
				CatFoodobj.SetActive (true);
				CatFoodobj.GetComponent<SpriteRenderer> ().sprite = catfoodsprite [0];
				progress ++;
			} else if (progress == 1 && SaveData.Load.EquipItemNo == itemno2 && TouchMode == switchmode.Began) {//フード2に変化、ふーど＋缶切り
				// Touch stays off until TouchON runs at the end of the fade-back in ChangeFood, so
				// the key can't be taken before it is shown.
				touchok = false;
				returnobj.SetActive (false);
				// After a 1 s delay the camera fades to opaque over 1 s, then iTween calls
				// ChangeFood on this object.
				iTween.CameraFadeTo (iTween.Hash ("delay", 1f, "amount", 1, "time", 1, "oncomplete", "ChangeFood", "oncompletetarget", this.gameObject));
				mojiobj.SetActive (true);
				iTween.ScaleFrom (mojiobj, iTween.Hash ("x",0,"y",0,"time",0.5f));
				progress ++;
			} else if (progress == 2) {//カギだして終了
				keyobj.SetActive (false);
				GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().ItemGet (23);//カギ
				//エサ消す
				GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().Itemthrow (20);//エサ
				GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().Itemthrow (29);
				// The parent's RoomItemScript status and quest 9 are both updated before EndAction
				// closes the view.
				transform.parent.gameObject.GetComponent<RoomItemScript> ().ChangeStatus (0);
				GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (9, 2);
				//end
				transform.parent.gameObject.SendMessage ("EndAction");
				Debug.Log ("itemget");
			}
		}
	}
	void TouchON(){
		touchok = true;
	}
	void ChangeFood(){//フード変化
		// catfoodsprite needs at least two entries: index 0 is used at stage 0→1 and index 1 here.
		CatFoodobj.GetComponent<SpriteRenderer> ().sprite = catfoodsprite [1];
		keyobj.SetActive (true);
		// Fades back to transparent over 1 s, then TouchON restores input.
		iTween.CameraFadeTo (iTween.Hash ("amount", 0, "time", 1, "oncomplete", "TouchON", "oncompletetarget", this.gameObject));
	}

}

/*
 * Shows a large view of one inventory item and lets the player combine items by tapping it.
 * ItemMemoStart sets the sprite and name and enables touch. Update hit-tests touch 0, and
 * SelectObj acts when this object itself is tapped at touch-begin. With the right item equipped,
 * item 1 becomes 28 and item 22 becomes 29 through the scene controller. Item 14 cycles through
 * battery sprites, and on the third stage with item 15 equipped it sets flag 20, removes item 15
 * and may update the TV.
 */
using UnityEngine;

public class ItemMemo : MonoBehaviour {
//アイテムのタッチ、つかう

	public	Sprite[] itemsprites;
	public	Sprite[] itemname;
	public	Sprite[] batteryspri;
	private	int	itemno;
	/// <summary>
	/// Battery stage from 0 to 3, used as the index into batteryspri. ItemMemoStart resets it to 0.
	/// </summary>
	private	int battery;
	enum switchmode
	{
		//タッチしていない
		Notouch = 0,
		//タッチの始まり
		Began   = 1,
		//タッチ中に指が動いた
		Moved   = 2,
		//タッチが終わった
		Ended   = 3
	}
	private switchmode TouchMode = switchmode.Notouch;//タッチモード
	public	GameObject	itemnameobj;
	public	bool touchok;
	GameObject selectedGameObject;



	public void ItemMemoStart(int memono){
		itemno = memono;
		// itemsprites is also indexed at 28 and 29 by SelectObj, so it needs entries up to 29.
		this.GetComponent<SpriteRenderer>().sprite = itemsprites [memono];
		itemnameobj.GetComponent<SpriteRenderer>().sprite = itemname[memono];
		touchok = true;
		battery = 0;
	}

	void Update () {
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

	void SelectObj(){
		if (selectedGameObject == this.gameObject && TouchMode == switchmode.Began) {
			//あけるはさみ
			if (itemno == 1 && SaveData.Load.EquipItemNo == 2) {
				GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().ItemGet (28);
				GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().Itemthrow (1);
				GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().Itemthrow (2);
				// itemno now tracks the combined item, so later taps are matched against 28 rather
				// than 1. The name sprite is not changed.
				itemno = 28;
				this.GetComponent<SpriteRenderer> ().sprite = itemsprites [itemno];
				//dドライバー
			} else if (itemno == 22 && SaveData.Load.EquipItemNo == 21) {
				// Reaches the same controller methods through SendMessage instead of GetComponent.
				GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("ItemGet", 29);
				GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("Itemthrow", 21);
				itemno = 29;
				this.GetComponent<SpriteRenderer> ().sprite = itemsprites [itemno];
				//電池
			} else if (itemno == 14 && !SaveData.Load.FlagData [20]) {
				// Example: taps move the stage 0→1→2. The third tap goes to 3 and sets flag 20 if
				// item 15 is equipped; otherwise the stage drops back to 0.
				if (battery == 0) {
					this.GetComponent<SpriteRenderer> ().sprite = batteryspri [1];
					battery = 1;
				} else if (battery == 1) {
					this.GetComponent<SpriteRenderer> ().sprite = batteryspri [2];
					battery = 2;
				} else if (battery == 2) {
					if (SaveData.Load.EquipItemNo == 15) {
						this.GetComponent<SpriteRenderer> ().sprite = batteryspri [3];
						battery = 3;
						SaveData.Load.FlagData [20] = true;
						GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().Itemthrow (15);
						//テレビ画面を赤くして、印を貼る
						if (SaveData.Load.FlagData [19]) {
							if (GameObject.Find ("TV") != null) {
								GameObject.Find ("TV").GetComponent<RoomItemScript> ().ChangeStatus (2);
							} else {
								SaveData.Load.RoomItemStatus [25] = 2;
							}
						}
					} else {
						this.GetComponent<SpriteRenderer> ().sprite = batteryspri [0];
						battery = 0;
					}
				}
			} else if (itemno == 14 && SaveData.Load.FlagData [20] && battery == 3) {
				this.GetComponent<SpriteRenderer> ().sprite = batteryspri [0];
				battery = 0;
			}

		}
	}
}

/*
 * Runs a doll-disassembly puzzle. Ten nut objects are paired, two per part: 0-1 head, 2-3 left
 * arm, 4-5 right arm, 6-7 left foot, 8-9 right foot. Tapping a nut with its matching item equipped
 * fades it out. When both nuts of a pair are faded, that part is deactivated, and tapping either
 * nut of a removed part puts the part and both nuts back. Once the head, left arm and both feet
 * are off while the right arm is still active, the clear sequence runs and KeyGet hides the rest.
 * A tap on Key then awards the item and ends the action. Update hit-tests touch 0, and SelectObj
 * acts only on Began touches.
 */
using UnityEngine;

public class DoolAction : MonoBehaviour {
//ビックドールのアクション
//
//nuts/boltnab.png

	public	int	itemno0;
	public int itemno1;
	public GameObject	headobj;//頭
	public GameObject	lhobj;//左腕
	public GameObject	rhobj;//右腕
	public GameObject	lfobj;//左足
	public GameObject	rfobj;//右足
	public GameObject	body;//背中
	public GameObject	key;//カギ
	public GameObject	moji;//文字
	public GameObject	returnobj;
	public GameObject[]	nuts;//ナットアイテム
	/// <summary>
	/// Per-nut flag, true once that nut has been faded out with the right item. It is reset in
	/// pairs whenever a part is restored.
	/// </summary>
	public bool[]		nutsbool;//ナットタッチed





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
	public	bool touchok;
	GameObject selectedGameObject;


	/// <summary>
	/// Set when the clear condition is met. It blocks further nut taps and, together with KeyGet
	/// hiding body, unlocks the Key tap.
	/// </summary>
	bool	clearOK;

	public	void ActionStart(  ){
		// Reallocated on every start, so all flags begin false. SelectObj indexes up to nuts[9],
		// so nuts needs at least ten entries.
		nutsbool = new bool[nuts.Length];
		touchok = true;
		headobj.SetActive (true);
		lhobj.SetActive (true);
		rhobj.SetActive (true);
		lfobj.SetActive (true);
		rfobj.SetActive (true);
		body.SetActive (true);
		key.SetActive (true);
		clearOK = false;
		for (int i = 0; i < nuts.Length; i++) {
			// Alpha 1 marks a nut as still in place; SelectObj sets alpha 0 for a removed nut. The
			// nut object stays active, so it can still be tapped.
			nuts [i].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
			nuts [i].SetActive (true);
		}
	}

	public void ActionEnd(){
		touchok = false ;
	}
	void Update()
	{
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
			transform.parent.gameObject.SendMessage ("EndAction");
		} else if (selectedGameObject.tag == "PCButton" && TouchMode == switchmode.Began && !clearOK) {
			Debug.Log("touch");
			// Required items: nuts 0, 5, 7 and 8 need itemno0, and nuts 1, 2, 3, 4, 6 and 9 need
			// itemno1. A tap with any other item does nothing.
			if (selectedGameObject == nuts [0]) {
				// The part is already off, so tapping either of its nuts undoes the removal: both
				// nuts become visible again and both flags clear.
				if (!headobj.activeInHierarchy) {
					nuts [0].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [1].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					headobj.SetActive (true);
					nutsbool [0] = false;
					nutsbool [1] = false;
				} else if (SaveData.Load.EquipItemNo == itemno0) {
					nuts [0].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [0] = true;
					// Example: tap nut 1 with itemno1 (flag 1 true), then nut 0 with itemno0 (flag
					// 0 true). Both flags are now set, so the head is deactivated.
					if (nutsbool [0] && nutsbool [1]) {
						headobj.SetActive (false);
					}
				}
			} else if (selectedGameObject == nuts [1]) {
				if (!headobj.activeInHierarchy) {
					nuts [0].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [1].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					headobj.SetActive (true);
					nutsbool [0] = false;
					nutsbool [1] = false;
				} else if (SaveData.Load.EquipItemNo == itemno1) {
					nuts [1].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [1] = true;
					if (nutsbool [0] && nutsbool [1]) {
						headobj.SetActive (false);
					}
				} 
			} else if (selectedGameObject == nuts [2]) {
				if (!lhobj.activeInHierarchy) {
					nuts [2].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [3].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					lhobj.SetActive (true);
					nutsbool [2] = false;
					nutsbool [3] = false;
				} else if (SaveData.Load.EquipItemNo == itemno1) {
					nuts [2].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [2] = true;
					if (nutsbool [2] && nutsbool [3]) {
						lhobj.SetActive (false);
					}
				} 
			} else if (selectedGameObject == nuts [3]) {
				if (!lhobj.activeInHierarchy) {
					nuts [2].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [3].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					lhobj.SetActive (true);
					nutsbool [2] = false;
					nutsbool [3] = false;
				} else if (SaveData.Load.EquipItemNo == itemno1) {
					nuts [3].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [3] = true;
					if (nutsbool [2] && nutsbool [3]) {
						lhobj.SetActive (false);
					}
				}
			} else if (selectedGameObject == nuts [4]) {
				if (!rhobj.activeInHierarchy) {
					nuts [4].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [5].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					rhobj.SetActive (true);
					nutsbool [4] = false;
					nutsbool [5] = false;
				} else if (SaveData.Load.EquipItemNo == itemno1) {
					nuts [4].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [4] = true;
					if (nutsbool [4] && nutsbool [5]) {
						rhobj.SetActive (false);
					}
				}
			} else if (selectedGameObject == nuts [5]) {
				if (!rhobj.activeInHierarchy) {
					nuts [4].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [5].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					rhobj.SetActive (true);
					nutsbool [4] = false;
					nutsbool [5] = false;
				} else if (SaveData.Load.EquipItemNo == itemno0) {
					nuts [5].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [5] = true;
					if (nutsbool [4] && nutsbool [5]) {
						rhobj.SetActive (false);
					}
				} 
			} else if (selectedGameObject == nuts [6]) {
				if (!lfobj.activeInHierarchy) {
					nuts [6].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [7].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					lfobj.SetActive (true);
					nutsbool [6] = false;
					nutsbool [7] = false;
				} else if (SaveData.Load.EquipItemNo == itemno1) {
					nuts [6].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [6] = true;
					if (nutsbool [6] && nutsbool [7]) {
						lfobj.SetActive (false);
					}
				}
			} else if (selectedGameObject == nuts [7]) {
				if (!lfobj.activeInHierarchy) {
					nuts [6].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [7].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					lfobj.SetActive (true);
					nutsbool [6] = false;
					nutsbool [7] = false;
				} else if (SaveData.Load.EquipItemNo == itemno0) {
					nuts [7].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [7] = true;
					if (nutsbool [6] && nutsbool [7]) {
						lfobj.SetActive (false);
					}
				}
			} else if (selectedGameObject == nuts [8]) {
				if (!rfobj.activeInHierarchy) {
					nuts [8].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [9].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					rfobj.SetActive (true);
					nutsbool [8] = false;
					nutsbool [9] = false;
				} else if (SaveData.Load.EquipItemNo == itemno0) {
					nuts [8].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [8] = true;
					if (nutsbool [8] && nutsbool [9]) {
						rfobj.SetActive (false);
					}
				}
			} else if (selectedGameObject == nuts [9]) {
				if (!rfobj.activeInHierarchy) {
					nuts [8].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					nuts [9].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 1);
					rfobj.SetActive (true);
					nutsbool [8] = false;
					nutsbool [9] = false;
				} else if (SaveData.Load.EquipItemNo == itemno1) {
					nuts [9].GetComponent<SpriteRenderer> ().color = new	Color (1, 1, 1, 0);
					nutsbool [9] = true;
					if (nutsbool [8] && nutsbool [9]) {
						rfobj.SetActive (false);
					}
				}
			}

			// Checked after every nut tap, including restoring taps. The right arm must still be
			// active here; KeyGet hides it later.
			if (rhobj.activeInHierarchy && !headobj.activeInHierarchy && !lhobj.activeInHierarchy && !rfobj.activeInHierarchy && !lfobj.activeInHierarchy) {
				// Calls KeyGet on this object when the 1 s tween completes.
				iTween.ScaleTo (this.gameObject, iTween.Hash ("time", 1f, "oncomplete", "KeyGet"));
				clearOK = true;
				moji.SetActive (true);
				iTween.ScaleFrom (moji, iTween.Hash ("x",0,"y",0,"time",0.5f));
				// The return button is hidden so the action can't be left during the clear
				// sequence.
				returnobj.SetActive (false);
			}

		} else if (selectedGameObject.name == "Key" && TouchMode == switchmode.Began &&!body.activeInHierarchy && clearOK) {
			Debug.Log ("itemget");
			// Item 11 is granted and both nut tools are removed. Flag 10 and quest 4 are then
			// updated before the parent gets status 1.
			GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().ItemGet (11);
			GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().Itemthrow (itemno0);
			GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().Itemthrow (itemno1);
			SaveData.Load.FlagData [10] = true;
			GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (4, 2);
			transform.parent.gameObject.SendMessage ("ChangeStatus", 1);
			// The key is hidden before EndAction, so a later ActionStart has to reactivate it,
			// which it does.
			key.SetActive (false);
			//end
			transform.parent.gameObject.SendMessage ("EndAction");
		}

	}

	void KeyGet(){
		// Hides the body, the right arm left standing by the clear condition, every nut and the
		// text.
		body.SetActive (false);
		rhobj.SetActive (false);
		for (int i = 0; i < nuts.Length; i++) {
			nuts [i].SetActive (false);
		}
		moji.SetActive (false);
	}
}

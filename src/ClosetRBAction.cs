/*
 * Runs a four-button color lock that reveals boots once it is set to the right pattern. Each press
 * steps that button's sprite index in colorno and redraws every button. The pattern 0, 1, 2, 3
 * hides Return, shows the text and starts a one-second tween whose oncomplete, ClearOK, shows the
 * boots. Tapping the boots gives item 4, sets and saves FlagData[6], and ends the action through
 * the parent.
 */
using UnityEngine;

public class ClosetRBAction : MonoBehaviour {
	public GameObject[] noobjs;
	public GameObject boots, returnobj, mojiobj;
	public Sprite[] nosprites;
	/// <summary>
	/// Holds the current sprite index for each button, in the same order as noobjs; a fresh array
	/// starts every button at 0.
	/// </summary>
	int[] colorno;
	bool itemget;
	switchmode TouchMode = switchmode.Notouch;
	public bool touchok;
	enum switchmode
	{
		Notouch,
		Began,
		Moved,
		Ended
	}
	GameObject selectedGameObject;



	public void ActionStart(){
		touchok = true;
		boots.SetActive (false);

		// With FlagData[6] set, itemget blocks the lock, so the boots stay hidden.
		if (SaveData.Load.FlagData [6]) {
			itemget = true;
			colorno = new int[4];

		} 
		else {
			colorno = new int[4];
			itemget = false;
			// noobjs may have at most four entries, the size of colorno, and nosprites needs at
			// least one sprite.
			for(int i=0; i < noobjs.Length; i++){
				noobjs[i].GetComponent<SpriteRenderer>().sprite = nosprites[colorno[i]];
			}
		}
		
		
	}

	public void ActionEnd(){
		touchok = false;
	}



	void Update () {
		if (Input.touchCount > 0 && touchok) {
			if (Input.touches[0].phase == TouchPhase.Began) {
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);						
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				//タッチしたところになにかあったら
				if (collider2d) {		
					
					TouchMode = switchmode.Began;
					selectedGameObject = collider2d.gameObject;
					
					
					SelectObj ();
					
					
				} else {
					selectedGameObject = null;
				}
			}
			
			
			if (Input.touches[0].phase == TouchPhase.Moved) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);						
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);

				//タッチしたところになにかあったら
				if (collider2d) {		
					
					TouchMode = switchmode.Moved;
					selectedGameObject = collider2d.gameObject;
					SelectObj ();
					
				} else {
					selectedGameObject = null;
				}
			}
			
			if (Input.touches[0].phase == TouchPhase.Ended) {
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);						
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				
				//タッチしたところになにかあったら
				if (collider2d) {		
					
					TouchMode = switchmode.Ended;
					selectedGameObject = collider2d.gameObject;
					SelectObj ();
					
				} else {
					selectedGameObject = null;
				}
			}
			
			if (Input.touches[0].phase == TouchPhase.Canceled) {
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
				
			}
			
		}
	}

	void SelectObj(){
		if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began) {
			this.transform.parent.gameObject.SendMessage ("EndAction");
		} else if (selectedGameObject.tag == "PCButton" && TouchMode == switchmode.Began && !itemget) {

					// Reached for a new tap on a PCButton-tagged object while the boots are not
					// yet earned; only the tapped button's index moves.
					if (selectedGameObject == noobjs [0]) {
						colorno [0]++;
						// The index wraps past the last sprite; with four sprites, 3 steps to 0.
						if (colorno [0] >= nosprites.Length) {
							colorno [0] = 0;
						}
					} else if (selectedGameObject == noobjs [1]) {
						colorno [1]++;
						if (colorno [1] >= nosprites.Length) {
							colorno [1] = 0;
						}
					} else if (selectedGameObject == noobjs [2]) {
						colorno [2]++;
						if (colorno [2] >= nosprites.Length) {
							colorno [2] = 0;
						}
					} else if (selectedGameObject == noobjs [3]) {
						colorno [3]++;
						if (colorno [3] >= nosprites.Length) {
							colorno [3] = 0;
						}
					}
					for(int i=0; i < noobjs.Length; i++){
						noobjs[i].GetComponent<SpriteRenderer>().sprite = nosprites[colorno[i]];
					}

					// Index 3 can be reached only when nosprites has at least four sprites.
					if(colorno[0] == 0 && colorno[1] == 1 && colorno[2] == 2 && colorno[3] == 3){
						Debug.Log("ItemDrop");
						iTween.ScaleTo(gameObject,iTween.Hash("time",1f,"oncomplete","ClearOK"));
						// itemget is set at once, so further presses are ignored while the tween
						// runs.
						itemget = true;
						returnobj.SetActive(false);
						mojiobj.SetActive (true);
						iTween.ScaleFrom (mojiobj, iTween.Hash ("x", 0, "y", 0, "time", 0.5f));
				}
		} else if (selectedGameObject == boots && TouchMode == switchmode.Began && itemget && boots.activeInHierarchy) {

						// This branch needs boots.activeInHierarchy, so a tap counts only after
						// ClearOK has shown the boots.
						boots.SetActive(false);
						// The flag is set before DataSave so the pickup is stored, and the
						// parent's RoomItemScript gets ChangeStatus(0) before the panel closes.
						SaveData.Load.FlagData [6] = true;
						GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("ItemGet", 4);
						this.transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);
						SaveData.Load.DataSave();
						transform.parent.gameObject.SendMessage("EndAction");
			}
		}



	void ClearOK(){
		boots.SetActive (true);
	
	}
	
}

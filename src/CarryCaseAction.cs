/*
 * Runs a case puzzle: using the key item on the closed case opens it, and then seven items, each
 * picked by the item that is equipped, are placed inside one at a time. The open state and each
 * placed item are kept in save flags: 17 for open, and 11 to 16 and 18 for the items. ActionStart
 * rebuilds the view from those flags. Update passes the object under the first touch to SelectObj,
 * which acts only on a Began touch. Once all seven items are visible, a one-second tween calls
 * EndAction, which updates quests and room item statuses and then ends the action through the
 * parent.
 */
using UnityEngine;

public class CarryCaseAction : MonoBehaviour {
	/// <summary>
	/// Item numbers sent with Itemthrow: itemno0 to itemno6 go with bag through book in that order,
	/// and keyitem goes with opening the case.
	/// </summary>
	public int itemno0, itemno1, itemno2, itemno3, itemno4, itemno5, itemno6, keyitem;

	public GameObject background;

	//モーションする図形
	public GameObject bag, boots, cloths, ribbon, stick, wig, book;

	public GameObject mojiobj, returnobj;
	public Sprite[] backsprite;
	/// <summary>
	/// clearOk lets the completion sequence run only once; openon records whether this view shows
	/// the case as open, in step with FlagData[17].
	/// </summary>
	bool clearOk, openon;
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



	/// <summary>
	/// Hides the item objects and text and sets the closed sprite, then reapplies the saved state;
	/// for example, with flags 17, 11 and 13 set, the open sprite shows with the bag and cloths.
	/// </summary>
	public void ActionStart(){
		touchok = true;
		openon = false;
		background.GetComponent<SpriteRenderer>().sprite = backsprite[0];
		bag.SetActive (false);
		boots.SetActive (false);
		cloths.SetActive (false);
		ribbon.SetActive (false);
		stick.SetActive (false);
		wig.SetActive (false);
		mojiobj.SetActive (false);
		// Text scale is restored because the opening tween leaves it shrunk to zero.
		mojiobj.transform.localScale = new Vector3 (1, 1, 1);


		if (SaveData.Load.FlagData [17]) {
			background.GetComponent<SpriteRenderer>().sprite = backsprite[1];
			openon = true;
			if(SaveData.Load.FlagData[11]){
				bag.SetActive(true);
			}
			if(SaveData.Load.FlagData[12]){
				boots.SetActive(true);
			}
			if(SaveData.Load.FlagData[13]){
				cloths.SetActive(true);
			}
			if(SaveData.Load.FlagData[14]){
				ribbon.SetActive(true);
			}
			if(SaveData.Load.FlagData[15]){
				stick.SetActive(true);
			}
			if(SaveData.Load.FlagData[16]){
				wig.SetActive(true);
			}
			if(SaveData.Load.FlagData[18]){
				book.SetActive(true);
			}


		}
		
		
	}

	public void ActionEnd(){
		touchok = false;
		


	}



	void Update () {
		// Only the first touch is read, and nothing happens while touchok is false, as after
		// ActionEnd.
		if (Input.touchCount > 0 && touchok) {
			if (Input.touches[0].phase == TouchPhase.Began) {
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);						
				// The screen point is converted to world space, and the collider under it, if any,
				// becomes the selection.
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
				
			
			// Moved and Ended also call SelectObj, but every branch there requires Began, so
			// dragging or lifting a finger changes nothing.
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
		// A collider named Return closes the panel through the parent's EndAction handler.
		if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began) {
			this.transform.parent.gameObject.SendMessage ("EndAction");
		} else if (selectedGameObject == background && !openon && SaveData.Load.EquipItemNo == keyitem && TouchMode == switchmode.Began) {
			// Reached only when the case is closed, the key item is equipped and the tap is new;
			// the open flag is saved at once.
			SaveData.Load.FlagData [17] = true;
			SaveData.Load.DataSave ();
			background.GetComponent<SpriteRenderer> ().sprite = backsprite [1];
			openon = true;
			GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("Itemthrow", keyitem);
			mojiobj.SetActive (true);
			// The text pops in from zero over 0.5 s, then after a 1 s delay shrinks back to zero
			// in 0.1 s.
			iTween.ScaleFrom (mojiobj, iTween.Hash ("x", 0, "y", 0, "time", 0.5f));
			iTween.ScaleTo (mojiobj, iTween.Hash ("delay", 1f, "x", 0, "y", 0, "time", 0.1f));
				
		} else if (selectedGameObject == background && openon && TouchMode == switchmode.Began) {
		
				// Maps the equipped item number to the object and flag it fills; for example,
				// equipping 28 throws itemno5, shows the wig and sets FlagData[16]. Any other
				// number matches no case, but the completion check below still runs.
				switch (SaveData.Load.EquipItemNo) {
				case 0:
					GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("Itemthrow", itemno0);
					bag.SetActive (true);
					SaveData.Load.FlagData [11] = true;
					break;
				case 4:
					GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("Itemthrow", itemno1);
					boots.SetActive (true);
					SaveData.Load.FlagData [12] = true;
					break;
				case 5:
					GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("Itemthrow", itemno2);
					cloths.SetActive (true);
					SaveData.Load.FlagData [13] = true;
					break;
				case 6:
					GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("Itemthrow", itemno3);
					ribbon.SetActive (true);
					SaveData.Load.FlagData [14] = true;
					break;
				case 3:
					GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("Itemthrow", itemno4);
					stick.SetActive (true);
					SaveData.Load.FlagData [15] = true;
					break;
				case 28:
					GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("Itemthrow", itemno5);
					wig.SetActive (true);
					SaveData.Load.FlagData [16] = true;
					break;
				case 8:
					GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("Itemthrow", itemno6);
					book.SetActive (true);
					SaveData.Load.FlagData [18] = true;
					 
					break;

				}
				// Completion is read from which objects are active, so items restored at load and
				// items placed now count the same; clearOk stops this from running twice.
				if (bag.activeInHierarchy && boots.activeInHierarchy && cloths.activeInHierarchy && ribbon.activeInHierarchy && stick.activeInHierarchy && wig.activeInHierarchy && book.activeInHierarchy && !clearOk) {
					clearOk = true;
					Debug.Log ("Clear");
					background.GetComponent<SpriteRenderer>().sprite = backsprite[0];
					// A one-second tween on this object acts as a timer whose oncomplete calls
					// EndAction here.
					iTween.ScaleTo(gameObject,iTween.Hash("oncomplete","EndAction","time",1f));
					mojiobj.SetActive (true);
					// Scale is set to one first so that ScaleFrom grows the text from zero back to
					// full size.
					mojiobj.transform.localScale = new Vector3 (1, 1, 1);
					iTween.ScaleFrom (mojiobj, iTween.Hash ("x", 0, "y", 0, "time", 0.5f));
					// Return is hidden so the panel cannot be closed before EndAction runs.
					returnobj.SetActive (false);
					bag.SetActive (false);
					boots.SetActive (false);
					cloths.SetActive (false);
					ribbon.SetActive (false);
					stick.SetActive (false);
					wig.SetActive (false);
					book.SetActive (false);
				}
			} 
		}






	/// <summary>
	/// Finishes the puzzle: it changes quests, rewrites room item statuses, then calls the parent's
	/// ChangeStatus(0) and its EndAction handler.
	/// </summary>
	void EndAction(){
		mojiobj.SetActive (false);
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (0, 2);
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (5, 1);
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (6, 1);
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (7, 1);
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (8, 1);
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (9, 1);


		// Sets indices 20 to 37, eighteen entries, to 2, then sets five of them back to 1; for
		// example, 21 ends as 1 and 22 ends as 2.
		for (int i = 20; i < 38; i++) {
			SaveData.Load.RoomItemStatus[i] = 2;
		}
		SaveData.Load.RoomItemStatus[21] = 1;
		SaveData.Load.RoomItemStatus[25] = 1;
		SaveData.Load.RoomItemStatus[35] = 1;
		SaveData.Load.RoomItemStatus[36] = 1;
		SaveData.Load.RoomItemStatus[37] = 1;
	


		transform.parent.gameObject.GetComponent<RoomItemScript> ().ChangeStatus (0);
		transform.parent.gameObject.SendMessage("EndAction");
	}

		
}

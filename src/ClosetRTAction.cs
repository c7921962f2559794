/*
 * Shows the pickups in this closet view from save data and hands them over on tap. The color
 * paints follow FlagData[3], a pair of objects follows RoomItemStatus[31], and a card follows
 * RoomItemStatus[39]. Update passes the first touch's hit object and phase to SelectObj.
 */
using UnityEngine;

public class ClosetRTAction : MonoBehaviour {
	public GameObject cardobj, colorspaintsobj, huekisuobj, hujoshiekisu;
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
		if (!SaveData.Load.FlagData [3]) {
			colorspaintsobj.SetActive(true);
		}
		else{
			colorspaintsobj.SetActive(false);
		}

		// Status 2 or 0 shows the pair and any other value hides it; pickup below needs exactly 2,
		// so at 0 the objects show but do nothing.
		if(SaveData.Load.RoomItemStatus[31] == 2 || SaveData.Load.RoomItemStatus[31] == 0){
		huekisuobj.SetActive(true);
		hujoshiekisu.SetActive(true);
			}else{
		huekisuobj.SetActive(false);
		hujoshiekisu.SetActive(false);
			}

		if(SaveData.Load.RoomItemStatus[39] == 2 || SaveData.Load.RoomItemStatus[39] == 0){
			cardobj.SetActive(true);
		}else{
			cardobj.SetActive(false);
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
		}else if(selectedGameObject == huekisuobj && SaveData.Load.RoomItemStatus[31] == 2){
			// This branch and the two below ignore the touch phase, so they can fire on Began,
			// Moved or Ended; hiding the object or setting status 1 stops a repeat. Only
			// huekisuobj is tested, yet both objects hide because both follow status 31.
			GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("ItemGet", 22);
			SaveData.Load.RoomItemStatus[31] = 1;
			SaveData.Load.DataSave();
			huekisuobj.SetActive(false);
			hujoshiekisu.SetActive(false);
			
		} else if (selectedGameObject == colorspaintsobj) {
				// This pickup has no status check; the object being inactive is what stops it once
				// FlagData[3] is set.
				GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("ItemGet", 2);
				colorspaintsobj.SetActive (false);
				SaveData.Load.FlagData [3] = true;

		} else if (selectedGameObject == cardobj && SaveData.Load.RoomItemStatus[39] == 2)
		{
			cardobj.SetActive(false);
			// Collecting the card raises the card count, marks image 3, and sends
			// StartIllustImage02 to the object named Card3ON, which is looked up by name at tap
			// time.
			SaveData.Load.card++;
			SaveData.Load.RoomItemStatus[39] = 1;
			GameObject.Find("Card3ON").SendMessage("StartIllustImage02");
			SaveData.Load.ImageData[3] = true;
		}
	}
	

}

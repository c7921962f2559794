/*
 * Handles the ceiling room: tilting the device slides two doors, and a touch that begins and ends
 * on a RoomItem sends it StartAction. Two hidden items are collected in two steps while the
 * spotlight's Spoton is true. First a drag across the item marks it found, then a new tap picks it
 * up, giving items 8 and 10 and setting FlagData[8] and [9]. Start hides items already collected.
 */
using UnityEngine;

public class RoomTENJOU : MonoBehaviour {
	public GameObject spotlight;

	public GameObject leftdoor, rightdoor;

	public GameObject BLobj, minusdriverobj;
	GameObject selectedGameObject;
	GameObject selectedObj;

	/// <summary>
	/// The found marks live only in this component and are not saved; they gate pickup in the Began
	/// branch.
	/// </summary>
	bool blfound, driverfound;

	

	switchmode TouchMode = switchmode.Notouch;
	public bool RoomTouch;
	enum switchmode
	{
		Notouch,
		Began,
		Moved,
		Ended
	}

	Vector2 touchpos;


	
	void Start () {
		RoomTouch = true;
		if (SaveData.Load.FlagData [8]) {
			BLobj.SetActive (false);
		}
		if (SaveData.Load.FlagData [9]) {
			minusdriverobj.SetActive (false);
		}

	}

	void RoomTouchOFF(){
		RoomTouch = false;
	
	
	}
	
	
	void RoomTouchON(){
		RoomTouch = true;
	}




	void Update () {
		if(RoomTouch){
		// Tilt past 0.8 either way tweens both doors to x = -145 or 145; the doors take 1 s and
		// 0.8 s, swapped per direction, so one trails the other. The tween is issued again each
		// frame while the device stays tilted.
		if(Input.acceleration.x < -0.8f){
			iTween.MoveTo(rightdoor,iTween.Hash("x",-145f,"time",1f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(leftdoor,iTween.Hash("x",-145f,"time",0.8f,"easetype",iTween.EaseType.linear));
		}else if(Input.acceleration.x > 0.8f){
				iTween.MoveTo(rightdoor,iTween.Hash("x",145f,"time",0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(leftdoor,iTween.Hash("x",145f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		}
			if (Input.touchCount > 0 && RoomTouch) {
				if (Input.touches[0].phase == TouchPhase.Began) {
					Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);						
					Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);

					touchpos = tapPoint;
					selectedObj = null;
				
					//タッチしたところになにかあったら
					if (collider2d) {		
					
						TouchMode = switchmode.Began;
						selectedGameObject = collider2d.gameObject;
						touchpos = tapPoint;

						SelectObj ();
					
					} else {
						selectedGameObject = null;
					}
				}
					

				if (Input.touches [0].phase == TouchPhase.Moved) {
	
					Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);						
					Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
					// A drag of more than 10 world units cancels a pending RoomItem tap.
					if (selectedObj!=null && Vector2.Distance (touchpos, tapPoint) > 10) {
						selectedObj = null;
					}
				
					//タッチしたところになにかあったら
					if (collider2d) {		
					
						TouchMode = switchmode.Moved;
						selectedGameObject = collider2d.gameObject;
						SelectObj ();
					
					} else {
						selectedGameObject = null;
					}
				}

				if (Input.touches [0].phase == TouchPhase.Ended) {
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

				if (Input.touches [0].phase == TouchPhase.Canceled) {
					selectedObj = null;
					selectedGameObject = null;
					TouchMode = switchmode.Notouch;
				
				}
		
			}
		

		


	}



	void SelectObj(){
	

		switch(TouchMode){
			case switchmode.Notouch:
				break;
			case switchmode.Began:
				// RoomItem is tested first, so the pickup branches apply only to objects not
				// tagged RoomItem.
				if(selectedGameObject.tag == "RoomItem"){
					selectedObj = selectedGameObject;
					Debug.Log("Roomitemon");
					

				}else if(selectedGameObject == BLobj && spotlight.GetComponent<Spotlight>().Spoton && blfound){
					// Pickup needs the spotlight on now and the item marked found by an earlier
					// drag; for example, a tap on BLobj with the light on but no drag does
					// nothing.
					BLobj.SetActive(false);
					GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("ItemGet", 8);
					SaveData.Load.FlagData[8] = true;
				}else if(selectedGameObject == minusdriverobj && spotlight.GetComponent<Spotlight>().Spoton && driverfound){
					minusdriverobj.SetActive(false);
					GameObject.FindGameObjectWithTag ("GameSceneController").SendMessage ("ItemGet", 10);
					SaveData.Load.FlagData[9] = true;
				}
				break;
				
			case switchmode.Moved:
				// Dragging across an item with the light on marks it found, even if the touch
				// started elsewhere.
				if(selectedGameObject == BLobj && spotlight.GetComponent<Spotlight>().Spoton){
					blfound = true;
				}else if(selectedGameObject == minusdriverobj && spotlight.GetComponent<Spotlight>().Spoton){
					driverfound = true;
				}

				break;

				case switchmode.Ended:
				// Ended starts only the RoomItem recorded at Began, then clears it.
				if(selectedGameObject.tag == "RoomItem" && selectedGameObject == selectedObj ){
					selectedGameObject.SendMessage("StartAction");
					selectedObj = null;
				}
				break;
	
		}
	





	}


}

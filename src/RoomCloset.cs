/*
 * Handles taps in the closet room: a touch that begins and ends on the same RoomItem, without
 * dragging away, sends StartAction to it. The RoomTouchOFF and RoomTouchON messages pause and
 * resume this input. Start shows hujosiekisu when RoomItemStatus[31] is 2 or 0.
 */
using UnityEngine;

public class RoomCloset : MonoBehaviour {

	public GameObject hujosiekisu;
	GameObject selectedGameObject;
	GameObject selectedObj;
	
	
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
		if(SaveData.Load.RoomItemStatus[31] == 2 || SaveData.Load.RoomItemStatus[31] == 0){
			hujosiekisu.SetActive(true);
		}else{
			hujosiekisu.SetActive(false);
		}

	
	}
	
	void RoomTouchOFF(){
		RoomTouch = false;
		
		
	}
	
	
	void RoomTouchON(){
		RoomTouch = true;
	}
	void Update () {
	
		if (Input.touchCount > 0 && RoomTouch) {
			if (Input.touches[0].phase == TouchPhase.Began) {
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);						
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				// touchpos records where the touch began, and selectedObj is cleared, so a touch
				// that starts on empty space cannot start an item.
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
			
			
			if (Input.touches[0].phase == TouchPhase.Moved) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);						
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				// Moving more than 10 world units from the start cancels the pending tap.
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
				// A cancelled touch drops both the pending item and the mode.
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
			// Began only records a RoomItem as pending; nothing starts until the touch ends.
			if (selectedGameObject.tag == "RoomItem") {
				selectedObj = selectedGameObject;
				Debug.Log ("Roomitemon");
			
			}
			break;
			
		case switchmode.Moved:
			break;
			
		case switchmode.Ended:
			// Ended starts the item only if it is the one recorded at Began; selectedObj is then
			// cleared so one tap starts it only once.
			if (selectedGameObject.tag == "RoomItem" && selectedGameObject == selectedObj) {
				Debug.Log ("RoomitemStart");
				Debug.Log (selectedObj);
				selectedGameObject.SendMessage ("StartAction");
				selectedObj = null;
			}
			break;
		}
	}
}

/*
 * Turns taps in the room into StartAction messages for objects tagged RoomItem. A touch that
 * begins on such an object makes it the candidate in selectedObj; ending on that same object sends
 * StartAction. Moving more than 10 world units from the touch-down point drops the candidate, so
 * drags are not taken as taps. RoomTouchOFF and RoomTouchON switch all of this off and on; Start
 * enables it.
 */
using UnityEngine;

public class Room1: MonoBehaviour {

	enum switchmode{
		Notouch = 0,
		Began,
		Moved,
		Ended,
	}

	private GameObject selectedGameObject;
	/// <summary>
	/// Candidate from the Began phase; null when the touch started off any RoomItem or moved too
	/// far.
	/// </summary>
	private GameObject selectedObj;
	switchmode TouchMode;
	
	public bool RoomTouch=false;
	
	private Vector2 touchpos;
	
	
	void Start () {
		RoomTouch=true;
		
		}

	 /// <summary>
	 /// Private, so these toggles are reachable from other objects only through SendMessage.
	 /// </summary>
	 void RoomTouchOFF(){
		RoomTouch=false;
	}
	
	 void RoomTouchON(){
		RoomTouch=true;
	}
	
	void Update () {
		if(Input.touchCount > 0&&RoomTouch==true)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				touchpos=tapPoint;
				// Cleared on every Began so a touch starting off an item leaves no stale
				// candidate.
				selectedObj=null;
				
				if(collider2d)
				{
					TouchMode=switchmode.Began;
					selectedGameObject = collider2d.transform.gameObject;
					touchpos=tapPoint;
					SelectObj();
				}
				else{
					selectedGameObject=null;
				}
			}
			if(Input.touches[0].phase == TouchPhase.Moved)
			{
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				// Measured from the touch-down point, not the last frame: a 10-unit move keeps the
				// candidate, 10.1 drops it.
				if(selectedObj!=null&&Vector2.Distance(touchpos,tapPoint)>10){
					selectedObj=null;
				}
				if(collider2d)
				{
					TouchMode=switchmode.Moved;
					selectedGameObject = collider2d.transform.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject=null;
				}
				
			}
			if(Input.touches[0].phase == TouchPhase.Ended)
			{	
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				if(collider2d)
				{
					TouchMode=switchmode.Ended;
					selectedGameObject = collider2d.transform.gameObject;
					SelectObj();
				}
				
				else{
					selectedGameObject=null;
				}
				
			}
			if(Input.touches[0].phase == TouchPhase.Canceled)
			{
				selectedObj=null;
				selectedGameObject = null;
				TouchMode=switchmode.Notouch;
			}
		}		
	}

	private void SelectObj(){
		switch (TouchMode) {
		case(switchmode.Notouch):
			break;
		case(switchmode.Began):
			if(selectedGameObject.tag=="RoomItem"){//押してる最中にスクロールで押したことになるのを防ぐ
				selectedObj=selectedGameObject;
				Debug.Log("Roomitemon");
			}
			break;
		case(switchmode.Moved):
			break;
		case(switchmode.Ended):
			// Reference comparison: releasing on a different item, or after the candidate was
			// dropped, sends nothing.
			if(selectedGameObject.tag=="RoomItem"&&selectedGameObject==selectedObj){		
				selectedGameObject.SendMessage("StartAction");
				// Cleared so one tap sends StartAction once.
				selectedObj=null;
			}
			
			break;
		}
	}
}

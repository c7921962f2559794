/*
 * Turns touches in a room into taps on items. A RoomItem gets StartAction only if the touch began
 * on it, did not move more than 10 world units away, and ended on the same object. RoomTouchOFF
 * and RoomTouchON switch all of this on and off through RoomTouch, so other objects can pause room
 * input.
 */
using UnityEngine;

public class Room4 : MonoBehaviour {
	
	enum switchmode
	{
		Notouch,
		Began,
		Moved,
		Ended,
	}
	
	switchmode TouchMode;
	GameObject selectedGameObject;
	GameObject selectedObj;
	
	public bool RoomTouch;
	
	/// <summary>
	/// World point where the current touch began, used to measure drift.
	/// </summary>
	Vector2 touchpos;
	
	void Start () {
		
		RoomTouch = true;
	}
	
	void RoomTouchOFF()
	{
		RoomTouch = false;
	}
	
	void RoomTouchON()
	{
		RoomTouch = true;
	}
	
	void  Update (){
		
		if(Input.touchCount > 0 && RoomTouch)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				
				touchpos=touchPosition;
				
				// Cleared at each new touch so a selection left over from an earlier touch cannot
				// complete.
				selectedObj=null;
				
				if (collision) {
					TouchMode = switchmode.Began;
					selectedGameObject = collision.gameObject;
					touchpos = touchPosition;
					SelectObj();
				}
				
				else{
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Moved)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				
				if(selectedObj != null)
				{
					// Example: a touch begins at (0,0) and moves to (6,8), a distance of exactly
					// 10, so the item stays selected; at (6,9) it is dropped.
					if(Vector2.Distance(touchpos,touchPosition) > 10)
					{
						selectedObj = null;
					}
				}
				
				if (collision) {
					TouchMode = switchmode.Moved;
					
					selectedGameObject = collision.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Ended)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				if (collision) {
					TouchMode = switchmode.Ended;
					selectedGameObject = collision.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject = null;					
				}
			}
			
			// A cancelled touch drops the selection, so its release can never start an item.
			if(Input.touches[0].phase == TouchPhase.Canceled)
			{
				selectedObj = null;
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
				
			}
		}
	}
	
	void SelectObj()
	{
		switch (TouchMode)
		{
			case switchmode.Notouch:
			
				break;
			
			case switchmode.Began:
				
				if(selectedGameObject.tag == "RoomItem")
				{
					selectedObj = selectedGameObject;
					Debug.Log("Roomitemon");
				}
				
				break;
			
			case switchmode.Moved:
			
				break;
			
			case switchmode.Ended:
				
				// The identity check stops a touch that began on one item and ended on another
				// from starting either one.
				if(selectedGameObject.tag == "RoomItem" && selectedGameObject == selectedObj)
				{
					selectedGameObject.SendMessage("StartAction");
					selectedObj = null;
				}
				
				break;
		}
	}
}

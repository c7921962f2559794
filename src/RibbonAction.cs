/*
 * Gives item 6 on every ActionStart, with no saved flag checked. It then immediately sends
 * EndAction and ChangeStatus 1 to the parent. Update hit-tests the first touch in every phase, and
 * a Return tap sends EndAction to the parent again.
 */
using UnityEngine;

public class RibbonAction : MonoBehaviour {
	
	public bool touchok;
	enum switchmode
	{
		Notouch,
		Began,
		Moved,
		Ended,
	}
	
	switchmode TouchMode;
	GameObject selectedGameObject;
	
	public void ActionStart()
	{
		// The item goes to the scene controller by message name, and nothing here stops it being
		// given on each call.
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",6);

		touchok = true;
		// The order is fixed: the item first, then EndAction, then status 1 for the parent.
		transform.parent.gameObject.SendMessage("EndAction");
		transform.parent.gameObject.SendMessage("ChangeStatus",1);
	}
	
	public void ActionEnd()
	{
		touchok = false;
	}
	
	void  Update (){
		
		// Only touches[0] is read, so extra fingers are ignored.
		if(Input.touchCount > 0 && touchok)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				if (collision) {
					TouchMode = switchmode.Began;
					selectedGameObject = collision.gameObject;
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
			
			if(Input.touches[0].phase == TouchPhase.Canceled)
			{
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
				
			}
		}
	}
	
	void SelectObj()
	{
		// Taps in the Moved or Ended phase fall through with no effect.
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began)
		{
			transform.parent.gameObject.SendMessage("EndAction");
		}
	}
	
}

/*
 * Gives item 12 on every ActionStart, then at once sends EndAction and ChangeStatus 1 to the
 * parent. Update hit-tests the first touch in each phase, and a Return tap sends EndAction to the
 * parent.
 */
using UnityEngine;

public class roomclosetmemoAction : MonoBehaviour {
	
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
		// No saved flag guards this, so each call gives the item again.
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",12);

		touchok = true;
		// EndAction goes out before status 1 is sent to the parent.
		transform.parent.gameObject.SendMessage("EndAction");
		transform.parent.gameObject.SendMessage("ChangeStatus",1);
	}
	
	public void ActionEnd()
	{
		touchok = false;
	}
	
	void  Update (){
		
		// Input is read only while touchok is set.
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
		// Only a Return tap in the Began phase has any effect.
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began)
		{
			transform.parent.gameObject.SendMessage("EndAction");
		}
	}
	
}

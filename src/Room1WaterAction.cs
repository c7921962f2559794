/*
 * Grants item 26 when its action starts, then ends the action and sets the parent status to 1.
 * Afterwards, while touchok is true, beginning a touch on Return sends EndAction to the parent.
 * ActionEnd clears touchok, so Update stops reading touches.
 */
using UnityEngine;

public class Room1WaterAction : MonoBehaviour {

	enum switchmode{
		Notouch = 0,
		Began,
		Moved,
		Ended,
	}
	
	/// <summary>
	/// Default Notouch; it changes on hits and returns to Notouch only on cancel.
	/// </summary>
	switchmode TouchMode;
	
	public bool touchok=false;
	private GameObject selectedGameObject;
	
	/// <summary>
	/// ItemGet with 26 goes to the object tagged GameSceneController, then EndAction and
	/// ChangeStatus with 1 go to the parent in that order.
	/// </summary>
	public void ActionStart(){
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",26);
		touchok = true;
		transform.parent.gameObject.SendMessage("EndAction");
		transform.parent.gameObject.SendMessage("ChangeStatus",1);
	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	void Update () {
	// Only touches[0] is used; its screen position is converted to a world point and tested with
	// Physics2D.OverlapPoint.
	if(Input.touchCount > 0&&touchok==true)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				if(collider2d)
				{
					TouchMode=switchmode.Began;
					selectedGameObject = collider2d.transform.gameObject;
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
				selectedGameObject = null;
				TouchMode=switchmode.Notouch;
			}
		}		
	}
	
	/// <summary>
	/// selectedGameObject is always set by a hit just before this call; only Began on Return has an
	/// effect.
	/// </summary>
	void SelectObj(){
		if(selectedGameObject.name=="Return"&&TouchMode==switchmode.Began){
			transform.parent.gameObject.SendMessage("EndAction");
		}
		
	}
}

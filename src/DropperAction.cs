/*
 * Grants item 21 when its action starts and ends the action at once, then follows the first touch
 * while touchok is true. Beginning a touch on an object named Return sends EndAction to the
 * parent. touchok is set by ActionStart and cleared by ActionEnd.
 */
using UnityEngine;

public class DropperAction : MonoBehaviour {

	enum switchmode{
		Notouch = 0,
		Began,
		Moved,
		Ended,
	}
	
	/// <summary>
	/// Stays Notouch until a touch hits a collider; after that it changes again only on a hit or on
	/// a cancelled touch.
	/// </summary>
	switchmode TouchMode;
	
	public bool touchok=false;
	private GameObject selectedGameObject;
	
	/// <summary>
	/// ItemGet with 21 goes to the object tagged GameSceneController; the parent then gets
	/// EndAction followed by ChangeStatus with 1, in that order.
	/// </summary>
	public void ActionStart(){
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",21);
		touchok = true;
		transform.parent.gameObject.SendMessage("EndAction");
		transform.parent.gameObject.SendMessage("ChangeStatus",1);
	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	void Update () {
	// Reads only the first touch; a phase that hits no collider just clears selectedGameObject and
	// leaves TouchMode unchanged.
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
	/// Only a touch beginning on Return has an effect; selectedGameObject was assigned from a
	/// collider just before each call.
	/// </summary>
	void SelectObj(){
		if(selectedGameObject.name=="Return"&&TouchMode==switchmode.Began){
			transform.parent.gameObject.SendMessage("EndAction");
		}
	}
}

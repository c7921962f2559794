/*
 * Grants item 15 as soon as its action starts, then watches the first touch while touchok is true.
 * A touch that begins on an object named Return sends EndAction to the parent. ActionStart sets
 * touchok and ActionEnd clears it, so Update ignores touches outside that window.
 */
using UnityEngine;

public class BatteryAction : MonoBehaviour {

	/// <summary>
	/// Phase of the last touch that landed on a collider; the default is Notouch, which is set
	/// again only when a touch is cancelled.
	/// </summary>
	enum switchmode{
		Notouch = 0,
		Began,
		Moved,
		Ended,
	}
	
	switchmode TouchMode;
	
	public bool touchok=false;
	private GameObject selectedGameObject;
	
	/// <summary>
	/// Sends ItemGet with 15 to the object tagged GameSceneController, then EndAction and
	/// ChangeStatus with 1 to the parent; SendMessage calls the matching method on every script on
	/// that object.
	/// </summary>
	public void ActionStart(){
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",15);
		touchok = true;
		transform.parent.gameObject.SendMessage("EndAction");
		transform.parent.gameObject.SendMessage("ChangeStatus",1);
	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	void Update () {
	// Only touches[0] is read; for each phase its screen position is turned into a world point and
	// the collider there, if any, becomes selectedGameObject.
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
	/// Reached only right after selectedGameObject was set from a hit collider, so it is not null
	/// here; Moved and Ended touches on Return do nothing.
	/// </summary>
	void SelectObj(){
		if(selectedGameObject.name=="Return"&&TouchMode==switchmode.Began){
			transform.parent.gameObject.SendMessage("EndAction");
		}
	}
	
}

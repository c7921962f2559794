/*
 * Grants item 0 when its action starts and immediately ends the action with parent status 1. While
 * touchok is true, the first touch is followed and a touch beginning on Return sends EndAction to
 * the parent. ActionEnd clears touchok, which stops Update reading touches.
 */
using UnityEngine;

public class Room1BagAction : MonoBehaviour {

	enum switchmode{
		Notouch = 0,
		Began,
		Moved,
		Ended,
	}
	
	/// <summary>
	/// Left at its default Notouch until a touch hits a collider; reset to Notouch on a cancelled
	/// touch.
	/// </summary>
	switchmode TouchMode;
	
	public bool touchok=false;
	private GameObject selectedGameObject;
	
	/// <summary>
	/// ItemGet receives 0 here; the parent gets EndAction before ChangeStatus with 1.
	/// </summary>
	public void ActionStart(){
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",0);
		touchok = true;
		transform.parent.gameObject.SendMessage("EndAction");
		transform.parent.gameObject.SendMessage("ChangeStatus",1);
	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	void Update () {
	// Only touches[0] is examined; a miss clears selectedGameObject and keeps the previous
	// TouchMode.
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
	/// Called only after a hit, so selectedGameObject is set; only the Began phase on Return acts.
	/// </summary>
	void SelectObj(){
		if(selectedGameObject.name=="Return"&&TouchMode==switchmode.Began){
			transform.parent.gameObject.SendMessage("EndAction");
		}
	}
}

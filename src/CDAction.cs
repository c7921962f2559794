/*
 * Hands over item 13 as soon as it is started. ActionStart asks the scene controller for item 13,
 * then at once sends EndAction and ChangeStatus(1) to the parent, so the action completes within
 * that one call. The Update and SelectObj touch loop follows the same pattern as the other actions
 * but responds only to a Return tap.
 */
using UnityEngine;

public class CDAction : MonoBehaviour
{
	enum switchmode{Notouch, Began, Moved, Ended}
	switchmode TouchMode = switchmode.Notouch;
	/// <summary>
	/// Starts false, so Update does nothing until ActionStart runs; ActionEnd clears it again.
	/// </summary>
	public bool touchok = false;
	GameObject selectedGameObject;
	
	
	//初期化
	public void ActionStart(){
		// SendMessage passes 13 as the single argument to the controller's ItemGet.
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",13);
		touchok = true;
		// EndAction is sent before ChangeStatus(1), so the parent receives both messages in that
		// order.
		transform.parent.gameObject.SendMessage("EndAction");
		transform.parent.gameObject.SendMessage("ChangeStatus",1);
	}
	
	//Room2から終了命令
	public void ActionEnd(){
		touchok = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Only the first touch is read, and each phase block looks up the collider under that
		// touch in world space.
		if(Input.touchCount>0 && touchok){
			//タッチ開始
			if( Input.touches[0].phase == TouchPhase.Began ){
				Vector2 Touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(Touchpoint);
				if(col)
				{
					TouchMode = switchmode.Began;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else{
					selectedGameObject = null;
				}
			}
			
			//指、動いた
			if( Input.touches[0].phase == TouchPhase.Moved ){
				Vector2 Touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(Touchpoint);
				if(col)
				{
					TouchMode = switchmode.Moved;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else{
					selectedGameObject = null;
				}
			}
			
			//指がはなれた
			if( Input.touches[0].phase == TouchPhase.Ended){
				Vector2 Touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(Touchpoint);
				if(col)
				{
					TouchMode = switchmode.Ended;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else{
					selectedGameObject = null;
				}
			}
			
			if( Input.touches[0].phase == TouchPhase.Canceled ){
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
			}
		}
	}
	
	/// <summary>
	/// Only a Return tap at the Began phase has an effect.
	/// </summary>
	void SelectObj(){
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began){
			transform.parent.gameObject.SendMessage("EndAction");
		}	              
	}
}

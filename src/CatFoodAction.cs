/*
 * Gives item 20 as soon as the action starts, with no tap needed. ActionStart sends ItemGet with
 * 20 to the object tagged GameSceneController, then sends EndAction and ChangeStatus 1 to the
 * parent. The touch loop matches the other actions and only responds to a new tap on an object
 * named Return, which also sends EndAction.
 */
using UnityEngine;

public class CatFoodAction : MonoBehaviour {
	
	private enum switchmode{
		Notouch,
		Began,
		Moved,
		Ended,
	};
	
	switchmode TouchMode;
	public bool touchok;
	GameObject selectedGameObject;
	


	public void ActionStart(){
		
		// FindGameObjectWithTag needs an object with that tag in the scene, and the message
		// reaches any component there with an ItemGet method taking an int.
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",20);
		
		touchok = true;
		transform.parent.gameObject.SendMessage("EndAction");
		// Sent after EndAction, so the parent receives the two messages in that order.
		transform.parent.gameObject.SendMessage ("ChangeStatus", 1);

	}
	
	public void ActionEnd(){
		touchok = false;
	}
	

	void Update(){
		
		//Touch Estimate
		if(Input.touchCount > 0 && touchok){
			
			//touch began
			if(Input.touches[0].phase == TouchPhase.Began) {
				Vector2 point = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint (point);
				if(col){
					TouchMode = switchmode.Began;
					selectedGameObject = col.gameObject;
					
					SelectObj ();
					
				} else {
					
					selectedGameObject = null;
				}
			}
			//touch moved
			if(Input.touches[0].phase == TouchPhase.Moved) {
				Vector2 point = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint (point);
				if(col){
					TouchMode = switchmode.Moved;
					selectedGameObject = col.gameObject;
					
					SelectObj ();
					
				} else {
					
					selectedGameObject = null;
				}
			}
			//touch Ended
			if(Input.touches[0].phase == TouchPhase.Ended) {
				Vector2 point = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint (point);
				if(col){
					TouchMode = switchmode.Ended;
					selectedGameObject = col.gameObject;
					
					SelectObj ();
				} else {
					
					selectedGameObject = null;
				}
			}
			if (Input.touches [0].phase == TouchPhase.Canceled)
			{
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
			}
			
		}
		
		
	}
	
	void SelectObj(){
		//もしセレクトしたのがreturnなら
		if(selectedGameObject.name == "Return" && TouchMode==switchmode.Began){
			transform.parent.gameObject.SendMessage("EndAction");
			
		}
	}
}

/*
 * Hands over item 16 as soon as the action starts: ActionStart sends ItemGet 16 to the scene
 * controller, then asks the parent to end the action and set status 1 in the same call. While
 * touchok stays true, a Began touch on the object named Return sends EndAction again.
 */
using UnityEngine;

public class KeyTVAction : MonoBehaviour {

	public void ActionStart(){
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",16);
		touchok = true;
		// Both messages go through SendMessage, which calls the matching method on every component
		// of the parent, so no component type is named here.
		this.transform.parent.gameObject.SendMessage("EndAction");
		this.transform.parent.gameObject.SendMessage("ChangeStatus",1);
	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	/// <summary>
	/// Reads only the first touch; Moved and Ended hits still reach SelectObj, which ignores them.
	/// </summary>
	void Update () {
		
		if (Input.touchCount > 0 && touchok) {
			
			if (Input.touches [0].phase == TouchPhase.Began) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				
				if (collider2d) {
					TouchMode = switchmode.Began;
					
					selectedGameObject = collider2d.gameObject;
					
					SelectObj ();
				}
				else{
					selectedGameObject = null;
				}
				
			}
			
			if (Input.touches [0].phase == TouchPhase.Moved) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				
				if (collider2d) {
					TouchMode = switchmode.Moved;
					
					selectedGameObject = collider2d.gameObject;
					
					SelectObj ();
				}
				else{
					selectedGameObject = null;
				}
				
			}
			
			if (Input.touches [0].phase == TouchPhase.Ended) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				
				if (collider2d) {
					TouchMode = switchmode.Ended;
					
					selectedGameObject = collider2d.gameObject;
					
					SelectObj ();
				}
				else{
					selectedGameObject = null;
				}
				
			}
			
			if (Input.touches [0].phase == TouchPhase.Canceled) {
				selectedGameObject = null;
				
				TouchMode = switchmode.Notouch;
			}
		}
		
	}
	
	
	private void SelectObj ()
	{
		if (selectedGameObject.name == "Return") {
			if(TouchMode == switchmode.Began){
				this.transform.parent.gameObject.SendMessage("EndAction");
			}
		}
		
	}
	
	private enum switchmode
	{
		Notouch,
		Began,
		Moved,
		Ended
	}
	private switchmode TouchMode;
	
	
	//タッチ操作しているかどうか。falseではしない
	public bool touchok;
	
	private GameObject selectedGameObject;

}

/*
 * Lets a touch on a 2D collider trigger actions while touchok is set; ActionStart and ActionEnd
 * turn it on and off. Each frame, Update takes the first touch, finds the collider under it,
 * stores the touch phase in TouchMode and calls SelectObj. A touch that hits nothing clears the
 * selection. SelectObj reacts only when a touch begins on an object named Return.
 */
using UnityEngine;

public class Action : MonoBehaviour {

	enum switchmode{
		Notouch,
		Began,
		Moved,
		Ended
	}
	switchmode TouchMode = switchmode.Notouch;
	
	public bool touchok;
	GameObject selectedGameObject;

	public void ActionStart(){
		touchok = true;
	}
	public void ActionEnd(){
		touchok = false;
	}

	void Update () {
		//iPhone
		if(Input.touchCount > 0 && touchok){
			//Began
			if(Input.touches[0].phase == TouchPhase.Began){
				// The Vector2 conversion drops z, so OverlapPoint tests the touch against the 2D
				// plane.
				Vector2 touchPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				var hitCollider = Physics2D.OverlapPoint(touchPoint);
				if (hitCollider){
					TouchMode = switchmode.Began;
					selectedGameObject = hitCollider.gameObject;
					SelectObj();
				}else{
					selectedGameObject = null;
				}
			}
			//Moved
			if(Input.touches[0].phase == TouchPhase.Moved){
				Vector2 touchPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				var hitCollider = Physics2D.OverlapPoint(touchPoint);
				if (hitCollider){
					TouchMode = switchmode.Moved;
					selectedGameObject = hitCollider.gameObject;
					SelectObj();
				}else{
					selectedGameObject = null;
				}
			}
			//Ended
			if(Input.touches[0].phase == TouchPhase.Ended){
				Vector2 touchPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				var hitCollider = Physics2D.OverlapPoint(touchPoint);
				if (hitCollider){
					TouchMode = switchmode.Ended;
					selectedGameObject = hitCollider.gameObject;
					SelectObj();
				}else{
					selectedGameObject = null;
				}
			}
			//Canceled
			if(Input.touches[0].phase == TouchPhase.Canceled){
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
			}
		}
	}
	
	void SelectObj(){
		if(selectedGameObject.name == "Return"){
			if(TouchMode == switchmode.Began){
				// The Moved and Ended phases over Return do nothing; only the first contact sends
				// EndAction.
				transform.parent.gameObject.SendMessage("EndAction");
			}
		}
	}//SelectObj end
}

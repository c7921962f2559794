/*
 * A view-only close-up. ActionStart and ActionEnd switch touchok on and off. While touchok is on,
 * Update hit-tests the first touch at each phase, and a touch beginning on the object named
 * "Return" sends EndAction to the parent.
 */
using UnityEngine;

public class YaoImemoAction : MonoBehaviour {
	//タッチモード列挙
	private enum switchmode{Notouch,Began,Moved,Ended};
	private switchmode TouchMode;
	/// <summary>
	/// Gates Update; while false, touches are ignored entirely.
	/// </summary>
	public  bool touchok; //このスクリプトを操作可能かどうか
	
	private GameObject selectedGameObject;

	public void ActionStart(){
		touchok=true;

	}
	public void ActionEnd(){
		touchok=false;
	}
	/// <summary>
	/// Canceled touches only reset the selection and TouchMode; they never reach SelectObj.
	/// </summary>
	void Update () {
		if (Input.touchCount > 0 && touchok) {
			//タッチ開始時
			if(Input.touches[0].phase == TouchPhase. Began){
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				
				if(collider2d){
					TouchMode=switchmode.Began;
					selectedGameObject = collider2d.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject=null;
				}
			}
			//動かしている時
			if(Input.touches[0].phase == TouchPhase.Moved){
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				if (collider2d) {	//タッチしたオブジェクトが存在するかどうか
					TouchMode=switchmode.Moved;
					selectedGameObject = collider2d.gameObject;
					SelectObj();
				}else{
					selectedGameObject=null;
				}
			}
			//止めた時
			if(Input.touches[0].phase == TouchPhase.Ended){
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				if (collider2d) {
					TouchMode=switchmode.Ended;
					selectedGameObject = collider2d.gameObject;
					SelectObj();
				}else{
					selectedGameObject=null;
				}				
			}
			//はなした時
			if(Input.touches[0].phase == TouchPhase.Canceled){
				selectedGameObject=null;
				TouchMode=switchmode.Notouch;
			}
		}
	}
	/// <summary>
	/// Only a Began touch on "Return" acts; Moved and Ended calls change nothing.
	/// </summary>
	void SelectObj(){
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began){
			this.transform.parent.gameObject.SendMessage("EndAction");
		}
	}
}

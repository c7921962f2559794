/*
 * Turns a tap on a room object into the start of its interaction. A touch beginning on a
 * RoomItem-tagged collider remembers that object. A later release on the same object sends it
 * StartAction. Dragging too far or a cancelled touch drops the remembered object. RoomTouch gates
 * all of this, and RoomTouchOFF and RoomTouchON, which can be reached by name through SendMessage,
 * toggle it.
 */
using UnityEngine;

public class Room0 : MonoBehaviour {
	//タッチモード列挙
	private enum switchmode{Notouch,Began,Moved,Ended};
	private switchmode TouchMode;
	private GameObject selectedGameObject;
	/// <summary>
	/// The RoomItem pressed at touch begin, kept until the release so the press and the release can
	/// be matched.
	/// </summary>
	private GameObject selectedObj;
	public bool RoomTouch;//RoomItemのStart
	// Use this for initialization
	private Vector2 touchpos;
	void Start () {
		RoomTouch=true;
	}
	void RoomTouchOFF(){
		RoomTouch=false;
	}
	void RoomTouchON(){
		RoomTouch=true;
	}
	// Update is called once per frame
	void Update () {
		
		if (Input.touchCount > 0 && RoomTouch) {
			//タッチ開始時
			if(Input.touches[0].phase == TouchPhase. Began){
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				touchpos=tapPoint;
				// Cleared on each new touch so a press from an earlier touch can never be matched.
				selectedObj=null;
				
				if(collider2d){
					TouchMode=switchmode.Began;
					selectedGameObject = collider2d.gameObject;
					touchpos=tapPoint;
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
				// Distance is in world units. A touch starting at (0,0) and moving to (8,7) has
				// gone about 10.63, which is over 10, so the pending press is dropped.
				if(selectedObj!=null && Vector2.Distance(touchpos,tapPoint)>10){
					selectedObj = null;
				}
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
				selectedObj=null;
				selectedGameObject=null;
				TouchMode=switchmode.Notouch;
			}
		}
	}
	void SelectObj(){
		switch(TouchMode){
		case switchmode.Notouch :
			break;
		case switchmode.Began :
			if(selectedGameObject.tag == "RoomItem"){
				selectedObj = selectedGameObject;
				Debug.Log ("Roomitemon");
				
			}
			break;
		case switchmode.Moved:
			break;
		case switchmode.Ended:
			// Both checks are needed: pressing one item and releasing over another starts nothing.
			if(selectedGameObject.tag == "RoomItem"  && selectedGameObject == selectedObj){
				Debug.Log("RoomitemStart");
				Debug.Log(selectedObj);
				selectedGameObject.SendMessage("StartAction");
				// Cleared so one release starts exactly one action.
				selectedObj=null;
			}
			break;
		}
	}
	
}

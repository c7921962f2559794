using UnityEngine;

public class DriverAction : MonoBehaviour {
	//タッチモード列挙
	private enum switchmode{Notouch,Began,Moved,Ended};
	private switchmode TouchMode;
	public  bool touchok; //このスクリプトを操作可能かどうか
	private GameObject selectedGameObject;
	public void ActionStart(){
		// SendMessage calls ItemGet by name on every component of the found object.
		GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",9);
		touchok=true;
		// EndAction reaches the parent before ChangeStatus, so the parent sees the close first.
		this.transform.parent.gameObject.SendMessage("EndAction");

		this.transform.parent.gameObject.SendMessage("ChangeStatus",1);
	}
	public void ActionEnd(){
		touchok=false;
	}
	void Update () {
		// Touch is only read while touchok is true; ActionEnd clears it.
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
	void SelectObj(){
		// Moved and Ended touches reach SelectObj but change nothing.
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began){
			this.transform.parent.gameObject.SendMessage("EndAction");
		}
	}
}

/*
 * A three-dial combination lock driven by the first touch on screen. ActionStart resets every dial
 * to value 0, and each touch that begins on a dial advances that dial and redraws all three. Once
 * the dials read 3, 4, 4, input stops and comicobj pops in. The parent's RoomItemScript status is
 * then set to 1, and one second later EndAction is forwarded to the parent. A touch that begins on
 * an object named "Return" closes the view at any time.
 */
using UnityEngine;

public class ClosetKeyAction : MonoBehaviour {
	//タッチモード列挙
	private enum switchmode{Notouch,Began,Moved,Ended};
	/// <summary>
	/// Set just before each SelectObj call so SelectObj can tell which touch phase fired it; only
	/// Began has any effect here.
	/// </summary>
	private switchmode TouchMode;
	public  bool touchok; //このスクリプトを操作可能かどうか

	public GameObject[] CloseNo;
	/// <summary>
	/// The length of this array is the wrap point: with 5 sprites a dial runs 0, 1, 2, 3, 4, 0. The
	/// solution needs value 4, so it needs at least 5 sprites.
	/// </summary>
	public Sprite[] spriteno;
	private GameObject selectedGameObject;
	public GameObject comicobj;

	/// <summary>
	/// Allocated with length 3, so CloseNo may hold at most three dials for the redraw loops to
	/// stay in range.
	/// </summary>
	private int[] CloseNos;
	public GameObject returnobj;

	public void ActionStart(){
		touchok=true;
		// A fresh array is all zeros, so reopening always restarts the dials at spriteno[0].
		CloseNos = new int[3];
		for(int i=0;i<CloseNo.Length;i++){
			
			CloseNo[i].GetComponent<SpriteRenderer>().sprite=spriteno[CloseNos[i]];
		}
	}
	public void ActionEnd(){
		touchok=false;
	}
	/// <summary>
	/// Each phase re-tests the touch point in world space with OverlapPoint. A hit records the
	/// object and phase for SelectObj, and a miss clears the selection.
	/// </summary>
	void Update () {
		if (Input.touchCount > 0 && touchok) {
			//タッチ開始時
			if(Input.touches[0].phase == TouchPhase. Began && touchok){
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
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began){
			this.transform.parent.gameObject.SendMessage("EndAction");
		}
		else if(TouchMode == switchmode.Began){

			// A Began touch on any other collider skips the increment but still reaches the redraw
			// and solution check below.
			if(selectedGameObject == CloseNo[0]){
				CloseNos[0]+=1;
				if(CloseNos[0]==spriteno.Length){
					CloseNos[0]=0;
				}
			}else if(selectedGameObject == CloseNo[1]){
				CloseNos[1]+=1;
				if(CloseNos[1]==spriteno.Length){
					CloseNos[1]=0;
				}
			}else if(selectedGameObject == CloseNo[2]){
				CloseNos[2]+=1;
				if(CloseNos[2]==spriteno.Length){
					CloseNos[2]=0;
				}
			}
			for(int i=0;i<CloseNo.Length;i++){

				CloseNo[i].GetComponent<SpriteRenderer>().sprite=spriteno[CloseNos[i]];
			}
			// Checked after every Began touch, not only after a dial changes.
			if(CloseNos[0]==3 && CloseNos[1]==4 && CloseNos[2]==4){
				Debug.Log("sekikai");
				returnobj.SetActive(false);
				// Stops further taps while the comic and delay run.
				touchok=false;
				comicobj.SetActive(true);
				iTween.ScaleFrom(comicobj,iTween.Hash("x",0,"y",0,"time",0.5f));
				// iTween calls EndAction on this object when the one-second tween completes.
				iTween.ScaleTo(this.gameObject, iTween.Hash("time", 1.0F, "oncomplete","EndAction"));
				// This runs at once, before the delayed EndAction.
				this.transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(1);
			}
		}
	}
	void EndAction(){
		this.transform.parent.gameObject.SendMessage("EndAction");
	}
}

/*
 * Runs a three-dial lock: each tap on a button moves its digit from 0 to 9 and then back to 0, and
 * the lock opens when the digits read 8, 0, 1. ActionStart resets the digits, Update turns the
 * first touch into a collider hit for SelectObj, and ChangeButton redraws after each step. Once
 * the lock is open, a background tap shows the illustration, updates the parent status and
 * SaveData.Load, and ends the action after a two-second tween.
 */
using UnityEngine;

public class Box2Action : MonoBehaviour {
	
	public GameObject[] buttons;
	public GameObject background;
	public GameObject illust;
	public GameObject mojiobj;
	public GameObject returnobj;

	public Sprite[] sprites;

	/// <summary>
	/// Current digit per button, also used to index sprites, so sprites needs ten entries and
	/// buttons at most three.
	/// </summary>
	int[] buttonnos;
	
	public Sprite[] boxback;

	bool ClearOk;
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

		// A new int array is all zeros, so every button starts at digit 0.
		buttonnos = new int[3];

		touchok = true;


		for (int i=0; i<buttons.Length; i++) {

			buttons[i].GetComponent<SpriteRenderer>().sprite=sprites[buttonnos[i]];
		}
	}

	void ChangeButton(){

		for (int i=0; i<buttons.Length; i++) {
			
			buttons[i].GetComponent<SpriteRenderer>().sprite=sprites[buttonnos[i]];
		}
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
			
		}else if(selectedGameObject.tag == "Box2" && TouchMode==switchmode.Began && !ClearOk){
			if(selectedGameObject==buttons[0]){

				buttonnos[0]++;

				// Wraps after 9: nine taps from 0 show 9, and the tenth shows 0 again.
				if(buttonnos[0]>9){
					buttonnos[0]=0;
				}

			}else if(selectedGameObject==buttons[1]){

				buttonnos[1]++;
				
				if(buttonnos[1]>9){
					buttonnos[1]=0;
				}

			}else if(selectedGameObject==buttons[2]){

				buttonnos[2]++;
				
				if(buttonnos[2]>9){
					buttonnos[2]=0;
				}

			}
			ChangeButton();


			// From the start this takes eight taps on the first button, none on the second and one
			// on the third.
			if(buttonnos[0]==8 && buttonnos[1]==0 && buttonnos[2]==1){
				returnobj.SetActive(false);
				Debug.Log ("syouri");

				ClearOk=true;
				for(int i=0;i<buttons.Length;i++){
					buttons[i].SetActive(false);
				}

				background.GetComponent<SpriteRenderer>().sprite=boxback[1];
				mojiobj.SetActive(true);
				iTween.ScaleFrom(mojiobj,iTween.Hash("x",0,"y",0,"time",0.5f));
			}
		}else if(ClearOk && selectedGameObject==background && TouchMode==switchmode.Began){
			// Cleared first so this reward branch runs once per solve.
			ClearOk=false;

			illust.SetActive(true);
			
			iTween.ScaleTo (this.gameObject,iTween.Hash("time",2.0f,"oncomplete","EndScene"));

			transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);

			
			SaveData.Load.card++;
			// Marks image slot 1 unlocked.
			SaveData.Load.ImageData[1]=true;
		}
	}
	
	void EndScene(){
		transform.parent.gameObject.SendMessage("EndAction");
	}
}

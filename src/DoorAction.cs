/*
 * Runs a timed door scene that opens only when item 27 is equipped and otherwise ends at once.
 * Tapping the close button starts a ten-second countdown shown in timeobj. When the countdown
 * reaches zero the Ending scene loads. A Began tap on semeobj or ukeobj with item 25 equipped
 * during the countdown loads TitleScene instead.
 */
using UnityEngine;

public class DoorAction : MonoBehaviour {
	public GameObject semeobj;
	public GameObject ukeobj;
	public GameObject timeobj;
	public GameObject closebutton;
	/// <summary>
	/// Seconds left; the label truncates it, so 9.7 shows as Time:9.
	/// </summary>
	float times;
	
	private enum switchmode{
		Notouch,
		Began,
		Moved,
		Ended,
	};
	
	switchmode TouchMode;
	public bool touchok;
	GameObject selectedGameObject;

	/// <summary>
	/// Set by the close-button tap; it gates both the countdown and the two scene taps.
	/// </summary>
	bool nextOK;

	public void ActionStart(){

		if(SaveData.Load.EquipItemNo != 27){
			transform.parent.gameObject.SendMessage("EndAction");
		}else{

			touchok = true;
			times = 10.0f;
			timeobj.GetComponent<TextMesh>().text = "Time:" + (int)times;
			nextOK=false;
		}
	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	
	
	void Update(){
		if(touchok && nextOK){
			// Decreases by frame time, so the countdown lasts ten seconds whatever the frame rate.
			times -= Time.deltaTime;
			if(times <= 0)
			{
				// Clamped so the label never shows a negative value.
				times = 0;
				Application.LoadLevelAsync("Ending");
			}
			timeobj.GetComponent<TextMesh>().text = "Time:" + (int)times;
			
			
		}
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
		// Checks the equipped item at tap time, so this path needs item 25 equipped then, while
		// ActionStart required 27.
		if(selectedGameObject==semeobj && TouchMode==switchmode.Began && SaveData.Load.EquipItemNo==25 && nextOK){
			Application.LoadLevelAsync("TitleScene");
		}else if(selectedGameObject==ukeobj && TouchMode==switchmode.Began && SaveData.Load.EquipItemNo==25 && nextOK){
			Application.LoadLevelAsync("TitleScene");
		}else if(selectedGameObject == closebutton && TouchMode==switchmode.Began){

			nextOK=true;
			closebutton.SetActive(false);
		}
	}
}

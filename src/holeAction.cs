/*
 * Runs a six-hole order puzzle. The buttons must be tapped in the order held in noarr. Each
 * correct tap hides that button and advances progress, and a wrong tap changes nothing. The sixth
 * correct tap swaps the back sprite and pops a message. A one-second tween then calls Clear1,
 * which saves flag 7 and moves to room 6. If flag 7 is already set, ActionStart skips the puzzle
 * and changes room at once.
 */
using UnityEngine;

public class holeAction : MonoBehaviour {
	
	public GameObject[] buttons;
	/// <summary>
	/// Maps each step to a button index: step 0 expects buttons[2], step 1 buttons[5], and so on.
	/// </summary>
	private int[] noarr = new int[6]{2,5,4,0,3,1};
	
	private int progress;
	
	public GameObject backobj;
	
	public GameObject returnobj;
	
	public GameObject mojiobj;
	
	public bool touchok;
	
	public Sprite[] backsprites;
	
	public Sprite image;
	enum switchmode
	{
		Notouch,
		Began,
		Moved,
		Ended,
	}
	
	switchmode TouchMode;
	GameObject selectedGameObject;
	
	public GameObject background;
	
	public void ActionStart()
	{
		if(SaveData.Load.FlagData[7]){
			transform.parent.gameObject.SendMessage("EndAction");
			GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().RoomChangeLeft(6);
		}
		else{
			touchok = true;
			// Reopening restarts the order from step 0 with all buttons shown.
			progress = 0;
			for(int i=0;i<buttons.Length;i++){
				buttons[i].SetActive(true);
			}
			GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().HomeChange();
		}
	}
	
	public void ActionEnd()
	{
		touchok = false;
	}
	
	void  Update (){
		
		if(Input.touchCount > 0 && touchok)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				if (collision) {
					TouchMode = switchmode.Began;
					selectedGameObject = collision.gameObject;
					SelectObj();
				}
				
				else{
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Moved)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				if (collision) {
					TouchMode = switchmode.Moved;
					
					selectedGameObject = collision.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Ended)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				if (collision) {
					TouchMode = switchmode.Ended;
					selectedGameObject = collision.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject = null;					
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Canceled)
			{
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
			}
		}
	}
	
	void SelectObj()
	{
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began)
		{
			// Leaving through Return also switches the home view through the scene controller.
			transform.parent.gameObject.SendMessage("EndAction");
			GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().HomeChange();
		}
		
		else if(selectedGameObject.tag == "hole" && TouchMode == switchmode.Began)
		{
			// Example: with progress 1 only buttons[5] counts; tapping any other hole leaves
			// progress at 1, with no penalty.
			if(buttons[noarr[progress]] == selectedGameObject)
			{
				// Progress 5 is the last step; it becomes 6 and sets off the finish.
				if(progress == 5)
				{
					progress += 1;
					selectedGameObject.SetActive(false);
	
					Debug.Log("clear");
					backobj.GetComponent<SpriteRenderer>().sprite = backsprites[1];
					mojiobj.SetActive(true);
					iTween.ScaleFrom(mojiobj,iTween.Hash("x",0,"y",0,"time",0.5f));	
					// Clear1 runs when this tween completes, after about one second.
					iTween.ScaleTo(this.gameObject,iTween.Hash("time",1f,"oncomplete","Clear1"));
				}
				else{
					progress += 1;
					selectedGameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Touch is switched off before the flag is set, so no more holes respond during the room
	/// change.
	/// </summary>
	void Clear1()
	{
		touchok = false;
		background.GetComponent<SpriteRenderer>().sprite = image;
		
		// Setting the flag first makes later visits take the shortcut in ActionStart.
		SaveData.Load.FlagData[7] = true;
		
		transform.parent.gameObject.SendMessage("EndAction");
		GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().RoomChangeLeft(6);	
		GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().HomeChange();
	}
}

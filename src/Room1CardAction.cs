/*
 * Unlocks a card on starting its action: the parent gets status 1, the object named Card2ON gets
 * StartIllustImage02, and SaveData marks image 2 and raises the card count. The action is then
 * ended at once. While touchok is true, a touch beginning on Return sends EndAction to the parent.
 */
using UnityEngine;

public class Room1CardAction : MonoBehaviour {

	enum switchmode{
		Notouch = 0,
		Began,
		Moved,
		Ended,
	}
	
	switchmode TouchMode;
	
	public bool touchok=false;
	private GameObject selectedGameObject;
	
	/// <summary>
	/// ChangeStatus is sent before the card messages and EndAction last; GameObject.Find only finds
	/// an active Card2ON.
	/// </summary>
	public void ActionStart(){
		touchok = true;
		transform.parent.gameObject.SendMessage("ChangeStatus",1);

		GameObject.Find("Card2ON").SendMessage("StartIllustImage02");

		// Both fields change in memory only, since DataSave is not called here; card rises by 1 on
		// every ActionStart call.
		SaveData.Load.ImageData[2]=true;
		SaveData.Load.card++;
		
		transform.parent.gameObject.SendMessage("EndAction");
	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	void Update () {
		// Reads only the first touch; each phase that hits a collider records it and calls
		// SelectObj.
		if(Input.touchCount > 0&&touchok==true)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				if(collider2d)
				{
					TouchMode=switchmode.Began;
					selectedGameObject = collider2d.transform.gameObject;
					SelectObj();

				}
				else{
					selectedGameObject=null;
				}
			}
			if(Input.touches[0].phase == TouchPhase.Moved)
			{	
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				if(collider2d)
				{
					TouchMode=switchmode.Moved;
					selectedGameObject = collider2d.transform.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject=null;
				}
				
			}
			if(Input.touches[0].phase == TouchPhase.Ended)
			{	
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				if(collider2d)
				{
					TouchMode=switchmode.Ended;
					selectedGameObject = collider2d.transform.gameObject;
					SelectObj();
				}				
				else{
					selectedGameObject=null;
				}				
			}
			if(Input.touches[0].phase == TouchPhase.Canceled)
			{	
				selectedGameObject = null;
				TouchMode=switchmode.Notouch;
			}
		}		
	}
	
	/// <summary>
	/// Acts only when a touch begins on an object named Return.
	/// </summary>
	void SelectObj(){
		if(selectedGameObject.name=="Return"&&TouchMode==switchmode.Began){
			transform.parent.gameObject.SendMessage("EndAction");
		}
	}
}

/*
 * Runs the close-up view of one room item. ActionStart turns touch on and shows the card. Each
 * frame, Update hit-tests the first touch and passes the object it hits to SelectObj, which reacts
 * only to a touch that has just begun. Tapping backgroundF while the card is visible collects the
 * card once. Tapping Return resets the parent's status, ends the action and starts the HAGEOUDA
 * sequence, and ActionEnd turns touch handling off again.
 */
using UnityEngine;

public class FireAction : MonoBehaviour {
	public GameObject cardobj;
	public GameObject returnobj;
	public GameObject hageouda;
	public GameObject illustobj;
	public void ActionStart(){
		touchok = true;
		cardobj.SetActive(true);

	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	void Update () {
		
		// Only the first touch is read. A phase whose point hits no collider clears
		// selectedGameObject and skips SelectObj, so SelectObj is only reached with a non-null
		// object.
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
				this.transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);
				this.transform.parent.gameObject.SendMessage("EndAction");
				hageouda.GetComponent<HAGEOUDA>().HAGEOUDAStart();
			
		}
		} 
		else if(selectedGameObject.name == "backgroundF"){
			// Requiring cardobj to be active makes the pickup happen once: the first tap hides the
			// card, so later taps fail this test until ActionStart shows it again.
			if(TouchMode == switchmode.Began && cardobj.activeInHierarchy){

				GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().QuestChange(10,2);
				cardobj.SetActive(false);
				Debug.Log("ItemGet");
				SaveData.Load.card ++;
				illustobj.SetActive(true);
				SaveData.Load.ImageData[4] = true;
				returnobj.SetActive(true);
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
	/// <summary>
	/// Phase of the touch that last hit a collider; SelectObj ignores every value except Began, so
	/// dragging onto or lifting off an object does nothing.
	/// </summary>
	private switchmode TouchMode;
	
	
	//タッチ操作しているかどうか。falseではしない
	public bool touchok;
	
	private GameObject selectedGameObject;

	
}

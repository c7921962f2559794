/*
 * Counts long swipes over a poster made while item itemno is equipped. ActionStart resets the
 * count and the sprite. Update records where a touch begins and, when it ends, measures the
 * stroke. A second qualifying stroke changes the sprite, and a third gives item 18, advances quest
 * 8 and saves room item 32's status.
 */
using UnityEngine;

public class HAGEposterAction : MonoBehaviour {

	public int itemno;
	public GameObject background;
	public Sprite[] postersprite;
	Vector2 firstpos;
	/// <summary>
	/// Qualifying swipes since ActionStart.
	/// </summary>
	int count;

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
		
		touchok = true;
		count=0;
		background.GetComponent<SpriteRenderer>().sprite=postersprite[0];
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
				// Stored even when no collider is hit, so a swipe that starts on empty space still
				// counts.
				firstpos = point;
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

				// Distance in world units between where the touch began and ended.
				float distance = Vector2.Distance(firstpos,point);
				Debug.Log (distance);
				
				if(distance>400 && SaveData.Load.EquipItemNo == itemno){
					Debug.Log (itemno);
					count++;

					// Count 1 changes nothing; 2 shows postersprite[1]; 3 or more shows
					// postersprite[2] and makes the reward calls, which run again on each later
					// qualifying swipe.
					if(count>2){
						background.GetComponent<SpriteRenderer>().sprite=postersprite[2];

						Debug.Log ("itemget");
						GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().Itemthrow(18);
						GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().QuestChange(8,2);
						GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().QuestChange(8,1);
						
						transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);
						// Writes room item 32's saved status as 2 directly, apart from the
						// parent's ChangeStatus call.
						SaveData.Load.RoomItemStatus[32] = 2;


					}else if(count > 1 ){
						background.GetComponent<SpriteRenderer>().sprite=postersprite[1];
					}

				}

				
				// Runs after the swipe check, so a swipe that ends off every collider still
				// counts.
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
			
		}
	}
}

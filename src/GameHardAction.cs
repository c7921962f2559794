/*
 * Runs a device with a closed and an open picture: tapping backgroundGH toggles between them, and
 * tapping it while open with item itemno equipped sets CDON. A further tap closes it and sets
 * FlagData[19]. It also passes item 13 to the scene controller's Itemthrow and ends the action;
 * Return ends it at any time. ActionStart must run first to reset the picture and both flags.
 */
using UnityEngine;

public class GameHardAction : MonoBehaviour {

	public int itemno;

	public GameObject background;
	/// <summary>
	/// Index 0 is the closed picture, 1 the open one and 2 the one shown once CDON is set, so at
	/// least three sprites are needed.
	/// </summary>
	public Sprite[] backsprite;

	private bool CDON;
	private bool open;

	public void ActionStart(){
		touchok = true;
		background.GetComponent<SpriteRenderer>().sprite = backsprite[0];
		CDON = false;
		open = false;
	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	void Update () {
		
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
				this.transform.parent.gameObject.SendMessage("EndAction");
			}

		}
		else if(selectedGameObject.name == "backgroundGH"){
			if(TouchMode == switchmode.Began){
				// Branch order matters: the equipped-item test must come before the plain
				// open-and-empty case, which would otherwise close the device instead of setting
				// CDON.
				if (open && CDON){
					background.GetComponent<SpriteRenderer>().sprite = backsprite[0];
					open = false;
					this.transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);
					SaveData.Load.FlagData[19] = true;
					GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().Itemthrow(13);
					// The TV object is switched to status 2 here only if FlagData[20] was set
					// beforehand.
					if(SaveData.Load.FlagData[20] == true){
						GameObject.Find("TV").GetComponent<RoomItemScript>().ChangeStatus(2);
					}
					this.transform.parent.gameObject.SendMessage("EndAction");
				}
				else if(open && !CDON && SaveData.Load.EquipItemNo == itemno){
					CDON = true;
					background.GetComponent<SpriteRenderer>().sprite = backsprite[2];
				}
				else if(open && !CDON){
					background.GetComponent<SpriteRenderer>().sprite = backsprite[0];
					open = false;
				}
				else if(!open && !CDON){
					background.GetComponent<SpriteRenderer>().sprite = backsprite[1];
					open = true;  
				}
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
	private switchmode TouchMode;
	
	
	//タッチ操作しているかどうか。falseではしない
	public bool touchok;
	
	private GameObject selectedGameObject;
	
}

/*
 * Runs a find-the-spots puzzle. ActionStart hides every top and makes every bottom fully
 * transparent. Each tapped object tagged Poster02 then becomes opaque, and if it is bottoms[i],
 * tops[i] is revealed. Once five tops are showing, niceobj appears, FlagData[27] is set and the
 * parent gets status 1; Return ends the action.
 */
using UnityEngine;

public class Poster02Action : MonoBehaviour {

	public GameObject[] bottoms;
	public GameObject[] tops;

	public GameObject niceobj;


	public void ActionStart(){
		// The loop runs over tops.Length and indexes bottoms with the same i, so bottoms must be
		// at least as long as tops and in matching order.
		for(int i =0;i <tops.Length;i++){
			tops[i].SetActive(false);
			bottoms[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		}
		touchok = true;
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
		else if(selectedGameObject.tag == "Poster02"){
			if(TouchMode == switchmode.Began ){
				// Any Poster02 object turns opaque when tapped, even one not listed in bottoms,
				// but only listed ones reveal a top.
				selectedGameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				for(int i =0;i < bottoms.Length;i++){
					if(selectedGameObject == bottoms[i]){
						tops[i].SetActive(true);
					}
				}
				// TOPS is recounted from scratch on each tap, so tapping a spot twice does not
				// count it twice, and activeInHierarchy also needs the tops' parents to be active.
				// Example: with bottoms 0, 2 and 4 found, TOPS is 3, and two more distinct spots
				// give 5.
				int TOPS =0;
				for(int i =0;i < tops.Length;i++){
					if(tops[i].activeInHierarchy){
						TOPS ++;
					}
				}
				if(TOPS == 5){
					Debug.Log("matigaiOK");
					niceobj.SetActive(true);
					SaveData.Load.FlagData[27] = true;
					this.transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(1);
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

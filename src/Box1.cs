/*
 * Runs a 3×3 puzzle in which tapping a circle flips it and its up, down, left and right
 * neighbours, and the puzzle is solved when all nine are on. ActionStart builds the grid and maps
 * the circles into it. Update turns the first touch into a collider hit. SelectObj flips cells,
 * redraws through Change and checks for the win. After the win, a background tap records the
 * reward in SaveData.Load and, after a two-second iTween, tells the parent to end the action.
 */
using UnityEngine;

public class Box1 : MonoBehaviour {

	public GameObject background;
	public GameObject illust;
	public GameObject mojiobj;
	public GameObject returnobj;

	public GameObject[] circles;
	/// <summary>
	/// Grid state indexed [row, column]; true is drawn with tex[0] and false with tex[1].
	/// </summary>
	bool[,] circlesbool;
	/// <summary>
	/// Same layout as circlesbool, so circles[3*row + column] sits at [row, column]; for example
	/// circles[5] is [1,2].
	/// </summary>
	GameObject[,] prcircles;

	public Sprite[] tex;
	public Sprite[] boxback;

	/// <summary>
	/// Set once every cell is on; it stops further flips and lets the next background tap claim the
	/// reward.
	/// </summary>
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
		// Starts with seven cells on and the top-middle [0,1] and bottom-middle [2,1] cells off.
		circlesbool = new bool[3, 3]{{true, false, true},{true, true, true},{true, false, true}};
		prcircles = new GameObject[3,3]{{circles[0],circles[1],circles[2]},{circles[3],circles[4],circles[5]},{circles[6],circles[7],circles[8]}};
		Change ();

		touchok = true;
	}

	void Change(){
		for(int y = 0; y < prcircles.GetLength (0); y++) {
			for(int x = 0; x < prcircles.GetLength (1);x++){
				if(circlesbool[y,x]){
				prcircles[y,x].GetComponent<SpriteRenderer>().sprite = tex[0];
				}else{
					
				prcircles[y,x].GetComponent<SpriteRenderer>().sprite = tex[1];

				}
			}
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
				// Only the first touch is read. The collider under it becomes selectedGameObject,
				// so SelectObj is only called with a non-null object.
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
					// Moved and Ended hits also reach SelectObj, but every branch there needs
					// Began, so only a fresh tap acts.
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
			
		}else if(selectedGameObject.tag == "Box1" && TouchMode==switchmode.Began && !ClearOk){
			// Flips the tapped cell and its in-grid neighbours: three cells for a corner, four for
			// an edge, five for the centre. From the start state, tapping [0,0] turns [0,0] and
			// [1,0] off and [0,1] on, leaving six of nine on.
			if(selectedGameObject==prcircles[0,0]){

				circlesbool[0,0]=!circlesbool[0,0];
				circlesbool[1,0]=!circlesbool[1,0];
				circlesbool[0,1]=!circlesbool[0,1];
	
			}else if(selectedGameObject==prcircles[1,0]){

				circlesbool[0,0]=!circlesbool[0,0];
				circlesbool[1,0]=!circlesbool[1,0];
				circlesbool[2,0]=!circlesbool[2,0];
				circlesbool[1,1]=!circlesbool[1,1];


			}else if(selectedGameObject==prcircles[2,0]){
				circlesbool[1,0]=!circlesbool[1,0];
				circlesbool[2,0]=!circlesbool[2,0];
				circlesbool[2,1]=!circlesbool[2,1];
				
				
			}else if(selectedGameObject==prcircles[0,1]){
				circlesbool[0,0]=!circlesbool[0,0];
				circlesbool[0,1]=!circlesbool[0,1];
				circlesbool[1,1]=!circlesbool[1,1];
				circlesbool[0,2]=!circlesbool[0,2];
				
			}else if(selectedGameObject==prcircles[1,1]){
				circlesbool[1,0]=!circlesbool[1,0];
				circlesbool[0,1]=!circlesbool[0,1];
				circlesbool[1,1]=!circlesbool[1,1];
				circlesbool[2,1]=!circlesbool[2,1];
				circlesbool[1,2]=!circlesbool[1,2];
				
				
			}else if(selectedGameObject==prcircles[2,1]){
				circlesbool[2,0]=!circlesbool[2,0];
				circlesbool[1,1]=!circlesbool[1,1];
				circlesbool[2,1]=!circlesbool[2,1];
				circlesbool[2,2]=!circlesbool[2,2];
				
			}else if(selectedGameObject==prcircles[0,2]){
				circlesbool[0,1]=!circlesbool[0,1];
				circlesbool[0,2]=!circlesbool[0,2];
				circlesbool[1,2]=!circlesbool[1,2];
				
			}else if(selectedGameObject==prcircles[1,2]){
				circlesbool[0,2]=!circlesbool[0,2];
				circlesbool[1,2]=!circlesbool[1,2];
				circlesbool[1,1]=!circlesbool[1,1];
				circlesbool[2,2]=!circlesbool[2,2];
				
				
			}else if(selectedGameObject==prcircles[2,2]){
				circlesbool[2,1]=!circlesbool[2,1];
				circlesbool[1,2]=!circlesbool[1,2];
				circlesbool[2,2]=!circlesbool[2,2];
				
				

			}
			Change();


			// Counts the cells that are on; nine means solved.
			int syori=0;
			for(int y = 0; y < prcircles.GetLength (0); y++) {
				for (int x = 0; x < prcircles.GetLength (1); x++) {
					if(circlesbool[y,x]){
						syori++;
					}
				}
			}

			if(syori==9){
				Debug.Log ("syouri");
				returnobj.SetActive (false);
				background.GetComponent<SpriteRenderer>().sprite=boxback[1];

				for(int i=0;i<circles.Length;i++){
					circles[i].SetActive(false);
				}
				ClearOk=true;

				transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);
				mojiobj.SetActive(true);
				iTween.ScaleFrom(mojiobj,iTween.Hash("x",0,"y",0,"time",0.5f));


			}
		}else if(ClearOk && selectedGameObject==background && TouchMode==switchmode.Began){
			// Cleared first so this reward branch runs once per solve.
			ClearOk=false;

			// One more card, and image slot 0 marked unlocked.
			SaveData.Load.card++;
			SaveData.Load.ImageData[0]=true;

			illust.SetActive(true);

			// When the two-second tween finishes, iTween calls EndScene on this object, which
			// sends EndAction to the parent.
			iTween.ScaleTo (this.gameObject,iTween.Hash("time",2.0f,"oncomplete","EndScene"));
		}
	}

	void EndScene(){
		transform.parent.gameObject.SendMessage("EndAction");
	}
}

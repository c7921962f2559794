/*
 * Handles a picture-frame view driven by touches and SaveData flag 2. While the flag is unset,
 * each release on an object tagged PictureFlame spawns hartprefab there and counts; at 30 the
 * picture switches, mojiobj pops in, Room1Bag gets status 2, and the flag is set and saved.
 * Beginning a touch on the frame with the item numbered itemno equipped shows mojiobj2, sprite 2,
 * and changes the parent and Room1Card statuses. ActionStart picks the starting sprite from the
 * flag.
 */
using UnityEngine;

public class PictureFlameAction : MonoBehaviour {
	enum switchmode{
		Notouch = 0,
		Began,
		Moved,
		Ended,
	}
	
	public GameObject Picture;
	/// <summary>
	/// Releases counted on the frame; restarts at 0 whenever ActionStart runs with flag 2 unset.
	/// </summary>
	private int nadecount;
	public GameObject hartprefab;
	public GameObject mojiobj;//文字用
	public GameObject mojiobj2;//文字用2
	
	/// <summary>
	/// Index 0 is the initial picture, 1 the one after 30 releases or a saved flag, 2 the one shown
	/// for the equipped item.
	/// </summary>
	public Sprite[] picturespreite;
	public int itemno;
	
	/// <summary>
	/// True once the goal is met or already saved; it stops further hearts and counting.
	/// </summary>
	private bool nextscene=false;
	switchmode TouchMode;	
	public bool touchok=false;
	private GameObject selectedGameObject;
	
	/// <summary>
	/// World point of the last release that hit a collider, used as the heart's spawn position.
	/// </summary>
	private Vector2 endpos;
	
	
	/// <summary>
	/// Both text objects are hidden on every start; with flag 2 set, nadecount is left as it was,
	/// since counting is blocked anyway.
	/// </summary>
	public void ActionStart(){
		touchok = true;
		mojiobj.SetActive(false);
		mojiobj2.SetActive(false);
		if(SaveData.Load.FlagData[2]==false){
			Picture.GetComponent<SpriteRenderer>().sprite=picturespreite[0];
			nadecount=0;
			nextscene=false;
		}else{
			Picture.GetComponent<SpriteRenderer>().sprite=picturespreite[1];
			nextscene=true;
		}
	}
	
	public void ActionEnd(){
		touchok = false;

	}
	
	void Update () {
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
					// Stored before SelectObj so the heart spawns where the finger lifted.
					endpos=tapPoint;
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
	
	void SelectObj(){
		if(selectedGameObject.name=="Return"&&TouchMode==switchmode.Began){
			transform.parent.gameObject.SendMessage("EndAction");
		}else if(selectedGameObject.tag=="PictureFlame"&&TouchMode==switchmode.Ended&&nextscene==false){
			// A heart is spawned for every qualifying release, including the 30th.
			Instantiate(hartprefab,new Vector3(endpos.x,endpos.y,0),Quaternion.identity);//endpos
			nadecount++;
			// Example: the 30th release passes this test; nextscene then turns true, so no later
			// release reaches it.
			if(nadecount>=30){
				mojiobj.SetActive(true);
				iTween.ScaleFrom(mojiobj,iTween.Hash("x",0,"y",0,"time",0.5f));
				Picture.GetComponent<SpriteRenderer>().sprite=picturespreite[1];
				nextscene=true;
				GameObject.Find("Room1Bag").GetComponent<RoomItemScript>().ChangeStatus(2);
				// Setting and saving the flag makes later ActionStart calls begin on sprite 1 with
				// counting skipped.
				SaveData.Load.FlagData[2]=true;
				SaveData.Load.DataSave();
			}
		}else if(selectedGameObject.tag=="PictureFlame"&&TouchMode==switchmode.Began&&SaveData.Load.EquipItemNo==itemno){
			// Needs a touch beginning on the frame with the matching item equipped; it is not
			// gated by nextscene.
			mojiobj2.SetActive(true);
			iTween.ScaleFrom(mojiobj2,iTween.Hash("x",0,"y",0,"time",0.5f));
			Picture.GetComponent<SpriteRenderer>().sprite=picturespreite[2];
			transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);
			GameObject.Find("Room1Card").GetComponent<RoomItemScript>().ChangeStatus(2);
		}
		
	}
}

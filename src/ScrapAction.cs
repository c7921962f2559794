/*
 * A picture-frame close-up that moves through stages kept in piccount. ActionStart shows
 * Scrapsprite[0] and sets the stage to 0, and taps on the PictureFlame object move to sprites 1
 * and 2. At stage 2 a tap only counts if the equipped item matches itemno; it then shows mojiobj,
 * and a second later Clear shows sprite 3. The next tap shows sprite 4, swaps item 16 for 17
 * through GameSceneControllr, sets the parent status to 0 and closes.
 */
using UnityEngine;

public class ScrapAction : MonoBehaviour {
	//タッチモード列挙
	private enum switchmode{Notouch,Began,Moved,Ended};
	private switchmode TouchMode;
	public  bool touchok; //このスクリプトを操作可能かどうか
	/// <summary>
	/// The equipped item number that must match SaveData.Load.EquipItemNo for stage 2 to advance.
	/// </summary>
	public int itemno;
	private GameObject selectedGameObject;
	public GameObject ScrapBackground;
	public GameObject mojiobj;
	public Sprite[] Scrapsprite;
	private int piccount;
	/// <summary>
	/// piccount stays 2 during the one-second delay before Clear, so this flag keeps repeat taps
	/// from restarting the reward. Nothing here sets it back to false.
	/// </summary>
	private bool clearOK;
	public GameObject returnobj;

	public void ActionStart(){
		touchok=true;
		piccount=0;
		// Only the sprite and stage are reset here; clearOK keeps its value across opens.
		ScrapBackground.GetComponent<SpriteRenderer>().sprite=Scrapsprite[0];
	}
	public void ActionEnd(){
		touchok=false;
	}
	void Update () {
		if (Input.touchCount > 0 && touchok) {
			//タッチ開始時
			if(Input.touches[0].phase == TouchPhase. Began){
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				
				if(collider2d){
					TouchMode=switchmode.Began;
					selectedGameObject = collider2d.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject=null;
				}
			}
			//動かしている時
			if(Input.touches[0].phase == TouchPhase.Moved){
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				if (collider2d) {	//タッチしたオブジェクトが存在するかどうか
					TouchMode=switchmode.Moved;
					selectedGameObject = collider2d.gameObject;
					SelectObj();
				}else{
					selectedGameObject=null;
				}
			}
			//止めた時
			if(Input.touches[0].phase == TouchPhase.Ended){
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				if (collider2d) {
					TouchMode=switchmode.Ended;
					selectedGameObject = collider2d.gameObject;
					SelectObj();
				}else{
					selectedGameObject=null;
				}				
			}
			//はなした時
			if(Input.touches[0].phase == TouchPhase.Canceled){
				selectedGameObject=null;
				TouchMode=switchmode.Notouch;
			}
		}
	}
	
	void SelectObj(){
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began){
			this.transform.parent.gameObject.SendMessage("EndAction");
		}else if(selectedGameObject.tag=="PictureFlame" && TouchMode==switchmode.Began){
			if(piccount==0){
				ScrapBackground.GetComponent<SpriteRenderer>().sprite=Scrapsprite[1];
				piccount++;
			}else if(piccount==1){
				ScrapBackground.GetComponent<SpriteRenderer>().sprite=Scrapsprite[2];
				piccount++;
			}else if(piccount==2 && SaveData.Load.EquipItemNo==itemno && !clearOK){
				clearOK=true;
				mojiobj.SetActive(true);
				iTween.ScaleFrom(mojiobj,iTween.Hash("x",0,"y",0,"time",0.5f));
				iTween.ScaleTo(this.gameObject, iTween.Hash("time", 1.0F, "oncomplete","Clear"));
				returnobj.SetActive(false);
			}else if(piccount==3 && clearOK){
				ScrapBackground.GetComponent<SpriteRenderer>().sprite=Scrapsprite[4];
				GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().ItemGet(17);
				GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().Itemthrow(16);
				this.gameObject.transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);
				// At stage 4 no branch matches, so only "Return" still reacts.
				piccount++;
				this.transform.parent.gameObject.SendMessage("EndAction");
			}

		}
	}
	/// <summary>
	/// iTween calls Clear by name on this object once the one-second tween ends.
	/// </summary>
	void Clear(){
		ScrapBackground.GetComponent<SpriteRenderer>().sprite=Scrapsprite[3];
		piccount++;
	}


}

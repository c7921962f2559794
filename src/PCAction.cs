/*
 * A two-stage code-entry screen whose progress is saved. SceneControllno is the shared stage
 * counter that gates which taps count. At 0, the four NoObj digits cycle 0–9 until they read 4, 3,
 * 3, 1. At 1, the NoColObj dials take over until they read 1, 4, 6, 2 or 1, 6, 4, 2. At 2, only
 * "Return" reacts. ActionStart picks stage 0 or 2 from SaveData.Load.FlagData[1]. Clear1 sets and
 * saves that flag, so a later open skips straight to the solved screen.
 */
using UnityEngine;

public class PCAction : MonoBehaviour {
	//タッチモード列挙
	private enum switchmode{Notouch,Began,Moved,Ended};
	private switchmode TouchMode;
	public  bool touchok; //このスクリプトを操作可能かどうか

//	GameObject
	public GameObject[] NoObj;
	/// <summary>
	/// Read by fixed index 0–3 in ChangeScene2no and SelectObj, so exactly four entries are
	/// expected.
	/// </summary>
	public GameObject[] NoColObj;
	public GameObject background;
	/// <summary>
	/// Reallocated on every ActionStart, so an unsolved stage always restarts at zeros when
	/// reopened.
	/// </summary>
	private int[] scene1no;
	private int[] scene2no;
	private int SceneControllno;
	//sprite
	public Sprite[] Nosprites;
	/// <summary>
	/// One background per stage: index 0 for the first code, 1 for the second, 2 for solved.
	/// </summary>
	public Sprite[] backsprite;
	/// <summary>
	/// Used for dial values 0–7, so at least 8 sprites are needed.
	/// </summary>
	public Sprite[] colsprite;
	private GameObject selectedGameObject;


	public GameObject niceobj;

	public void ActionStart(){
		scene1no = new int[4];
		scene2no = new int[4];
		// Hidden on each open in case a previous session left it showing.
		niceobj.SetActive(false);
		if (!SaveData.Load.FlagData[1]){

			SceneControllno=0;
			for(int i=0;i<NoObj.Length;i++){
				NoObj[i].SetActive(true);
			}
			for(int i=0;i<NoColObj.Length;i++){
				NoColObj[i].SetActive(false);
			}
			ChangeScene1no();
			// Sets the second-stage sprites to value 0 while those objects are still inactive, so
			// they are ready when Clear0 shows them.
			ChangeScene2no();
			background.GetComponent<SpriteRenderer>().sprite=backsprite[0];

		}else{
			// At stage 2 neither PCButton branch matches, so only "Return" reacts.
			SceneControllno=2;
			for(int i=0;i<NoObj.Length;i++){
				NoObj[i].SetActive(false);
			}
			for(int i=0;i<NoColObj.Length;i++){
				NoColObj[i].SetActive(false);
			}
			background.GetComponent<SpriteRenderer>().sprite=backsprite[2];
		}
		touchok=true;
	}
	public void ActionEnd(){
		touchok=false;
	}
	void ChangeScene1no(){
		for(int i=0;i<NoObj.Length;i++){
			NoObj[i].GetComponent<SpriteRenderer>().sprite=Nosprites[scene1no[i]];
		}
	}
	void ChangeScene2no(){
		// The outer two dials draw from Nosprites and the middle two from colsprite, matching
		// their 10- and 8-value ranges.
		NoColObj[0].GetComponent<SpriteRenderer>().sprite=Nosprites[scene2no[0]];
		NoColObj[1].GetComponent<SpriteRenderer>().sprite=colsprite[scene2no[1]];
		NoColObj[2].GetComponent<SpriteRenderer>().sprite=colsprite[scene2no[2]];
		NoColObj[3].GetComponent<SpriteRenderer>().sprite=Nosprites[scene2no[3]];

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
				if (collider2d) {	//タッチしたオブジェクトが存在するかどうか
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
		}
		else if(selectedGameObject.tag == "PCButton" && TouchMode == switchmode.Began && SceneControllno==0 ){
			if(selectedGameObject == NoObj[0]){
				scene1no[0]+=1;
				// Wraps after 9, e.g. 9 + 1 = 10 becomes 0.
				if(scene1no[0]>9){
					scene1no[0]=0;
				}
			}else if(selectedGameObject == NoObj[1]){
				scene1no[1]+=1;
				if(scene1no[1]>9){
					scene1no[1]=0;
				}
			}else if(selectedGameObject == NoObj[2]){
				scene1no[2]+=1;
				if(scene1no[2]>9){
					scene1no[2]=0;
				}
			}else if(selectedGameObject == NoObj[3]){
				scene1no[3]+=1;
				if(scene1no[3]>9){
					scene1no[3]=0;
				}
			}
			ChangeScene1no();

			if(scene1no[0]==4 && scene1no[1]==3 && scene1no[2]==3 && scene1no[3]==1){
				Debug.Log("seikai");
				// Raised at once so further taps no longer match stage 0 during the one-second
				// delay before Clear0.
				SceneControllno=1;
				// The tween serves as a delay; iTween calls Clear0 on this object when it
				// completes.
				iTween.ScaleTo(this.gameObject, iTween.Hash("time", 1.0F, "oncomplete","Clear0"));
			}
		}else if(selectedGameObject.tag == "PCButton" && TouchMode == switchmode.Began && SceneControllno==1){
			if(selectedGameObject == NoColObj[0]){
				scene2no[0]+=1;
				if(scene2no[0]>9){
					scene2no[0]=0;
				}
			}else if(selectedGameObject == NoColObj[1]){
				scene2no[1]+=1;
				// Middle dials wrap after 7, giving eight values: 7 + 1 = 8 becomes 0.
				if(scene2no[1]>7){
					scene2no[1]=0;
				}
			}else if(selectedGameObject == NoColObj[2]){
				scene2no[2]+=1;
				if(scene2no[2]>7){
					scene2no[2]=0;
				}
			}else if(selectedGameObject == NoColObj[3]){
				scene2no[3]+=1;
				if(scene2no[3]>9){
					scene2no[3]=0;
				}
			}
			ChangeScene2no();
			// Two arrangements are accepted; they differ only by swapping the middle dials.
			if(scene2no[0]==1 && scene2no[1]==4 && scene2no[2]==6 && scene2no[3]==2){
				Debug.Log("seikai2");
				// Stage 2 ends all dial input before Clear1 runs a second later.
				SceneControllno=2;
				niceobj.SetActive(true);
				iTween.ScaleTo(this.gameObject, iTween.Hash("time", 1.0F, "oncomplete","Clear1"));
			}else if(scene2no[0]==1 && scene2no[1]==6 && scene2no[2]==4 && scene2no[3]==2){
				Debug.Log("seikai2");
				SceneControllno=2;
				niceobj.SetActive(true);
				iTween.ScaleTo(this.gameObject, iTween.Hash("time", 1.0F, "oncomplete","Clear1"));
			}


		}
	}
	void Clear0(){
		for(int i=0;i<NoObj.Length;i++){
			NoObj[i].SetActive(false);
		}
		for(int i=0;i<NoColObj.Length;i++){
			NoColObj[i].SetActive(true);
		}
		// Fades the camera in over one second to cover the swap to the second-stage dials.
		iTween.CameraFadeFrom(1,1);
		background.GetComponent<SpriteRenderer>().sprite=backsprite[1];
	}
	void Clear1(){
		niceobj.SetActive(false);
		for(int i=0;i<NoColObj.Length;i++){
			NoColObj[i].SetActive(false);
		}
		iTween.CameraFadeFrom(1,1);
		background.GetComponent<SpriteRenderer>().sprite=backsprite[2];
		// Saving the flag makes the next ActionStart open directly at stage 2.
		SaveData.Load.FlagData[1]=true;
		SaveData.Load.DataSave();
	}
}

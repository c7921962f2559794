/*
 * Drives the game screen: it builds scrolling strips of quest boxes and item boxes from the save
 * data, loads room scenes additively behind a camera fade, and routes single-finger touches to
 * scrolling, strip switching, memo panels and item equipping. Start must run first, since
 * QuestChange, ItemGet and Itemthrow walk the questobjs and itemmemoobjs arrays it fills. Touch
 * handling in Update stays off until the first room fade completes and calls TouchON. State is
 * shared through SaveData.Load, which ItemGet, Itemthrow and RoomChange write and save, and
 * through the QuestMemoON, ItemMemoON and TouchActionOFF flags that decide which touches act.
 */
using UnityEngine;

public class GameSceneControllr : MonoBehaviour
{

	public Texture2D FadeTex;
	public GameObject QuestAll;
	public GameObject ItemAll;
	public GameObject QuestBoxprefab;
	public GameObject ItemBoxprefab;
	public GameObject QuestChangeButton;
	public GameObject ItemChangeButton;
	public GameObject QuestMemo;
	public GameObject ItemMemo;
	public GameObject ItemDamy;
	public GameObject TimeAttackobj;
	public GameObject wakuobj;
	public GameObject bigquestmemoobj;
	public GameObject homebutton;
	public GameObject hintbutton;

	/// <summary>
	/// Filled slots are packed at the front with nulls after them, and Start, ItemGet and Itemthrow
	/// all keep that order; the length equals the number of item statuses.
	/// </summary>
	GameObject []itemmemoobjs;      //クリアしたアイテムを格納していく
	/// <summary>
	/// One box per QuestStatus entry, created in index order; QuestChange finds boxes by their
	/// Questno rather than by their index here.
	/// </summary>
	GameObject[] questobjs;        //クエスト情報を格納

	/// <summary>
	/// True while the item strip is in front; it decides whether ItemBox or QuestBox taps act in
	/// SelectObj, which strip a top-band touch scrolls, and whether the equip frame shows.
	/// </summary>
	bool ItemMode;  //アイテムのストーリー、クエスト切り替え
	/// <summary>
	/// Set by RoomChange and cleared by Update once the newly loaded room has been positioned.
	/// </summary>
	bool RoomPosChange; //部屋の切り替え判定

	/// <summary>
	/// False until TouchON runs at the end of the first camera fade, so Update ignores every touch
	/// before then.
	/// </summary>
	bool GameSceneTouchON;  //タッチ判定
	public bool QuestMemoON,ItemMemoON; //メモ管理用のブール

	/// <summary>
	/// When true, a touch in the middle band no longer starts room scrolling; RoomItemSelect sets
	/// it and Start clears it.
	/// </summary>
	public bool TouchActionOFF; //タッチの判定を強制OFFにする

	GameObject selectedGameObject;  //画面にタッチしたとき判定したオブジェクトの格納
	/// <summary>
	/// Set when a touch begins on a Button-tagged object and cleared if the finger drifts more than
	/// 10 units; CloseButton acts only if this still holds an object of the same name when the
	/// touch ends.
	/// </summary>
	GameObject SelectedObj;         //ストーリーとクエストの切り替え用ボタンの判定用の格納

	enum switchmode     //スクリーンタッチの時状態管理用
	{
		Notouch,
		Began,
		Moved,
		Ended
	}
	
	
	
	Vector2 touchpos;   //タッチしたときの座標(タッチfaseがBegunとMoveDで使う・ボタンを間違って選ばないように判定している)
	
	/// <summary>
	/// Target x for the next room: 0 from RoomChangeLeft, -640 from RoomChangeRight.
	/// </summary>
	float roomxpos;     //部屋の切り替えのときに座標管理用
	GameObject oldroom;     //Destroyを待っている前の部屋
	
	switchmode TouchMode;   //switchmode型のTouchModeの作成
	
	/// <summary>
	/// Runs at the end of every Start, so room item 0 is set to 2 whatever the save or the Sceneno
	/// reset held.
	/// </summary>
	void firstscene()
	{

		SaveData.Load.RoomItemStatus [0] = 2;       //ベッドは最初から出現している状態に
	}
	//タイムアタックモード起動時に実行
	public void TimeAttackStart()
	{
		TimeAttackobj.SetActive (true);     //タイムアタックのタイマー表示をActive
	}
	
	void Start ()
	{
		// No item is equipped when the scene opens, so the equip frame stays hidden until the
		// player picks one.
		SaveData.Load.EquipItemNo = -1;
		// Sceneno 2 rewrites a fixed set of quest, room item and item entries, moves to room 3 and
		// shows the timer before anything is built, so the item strip built below leaves out the
		// items zeroed here.
		if (SaveData.Load.Sceneno == 2) 
		{
			SaveData.Load.QuestStatus [10] = 1;
			SaveData.Load.QuestStatus [11] = 0;
			SaveData.Load.RoomItemStatus [2] = 2;
			
			SaveData.Load.RoomItemStatus [38] = 2;
			SaveData.Load.RoomItemStatus [39] = 2;
			SaveData.Load.RoomItemStatus [40] = 1;
			
			SaveData.Load.RoomItemStatus [41] = 2;
			SaveData.Load.RoomItemStatus [42] = 2;
			SaveData.Load.RoomItemStatus [43] = 1;
			
			
			SaveData.Load.RoomItemStatus [44] = 1;
			SaveData.Load.RoomItemStatus [45] = 2;
			SaveData.Load.RoomItemStatus [46] = 2;
			
			SaveData.Load.RoomNo = 3;

			SaveData.Load.ItemStatus[24] = 0;
			SaveData.Load.ItemStatus[25] = 0;
			SaveData.Load.ItemStatus[26] = 0;
			SaveData.Load.ItemStatus[27] = 0;
			
			SaveData.Load.card = 0;
			SaveData.Load.firefire = false;
			
			TimeAttackobj.SetActive (true);     //タイムアタックのタイマー表示をActive
		}
		iTween.CameraFadeAdd (FadeTex, 0);  //カメラフェード設定
		
		// Loads the saved room at x 0; this also saves the data and starts the fade whose
		// completion calls TouchON.
		RoomChangeLeft (SaveData.Load.RoomNo);      //部屋の変更
		
		// Small mode lowers both strips by 88 units; the home and hint buttons move up by the same
		// 88 in their own Start.
		if (GameObject.Find ("Main Camera").GetComponent <CameraController> ().smallmode)
		{
			ItemAll.transform.position=new Vector3(0,ItemAll.transform.position.y-88,4);
			QuestAll.transform.position=new Vector3(0,QuestAll.transform.position.y-88,2);
		}
		
		// With this object as parent, the buttons do not move when either strip's transform moves.
		QuestChangeButton.transform.parent=transform;       //ボタンの親にGameSceneControllrを指定
		ItemChangeButton.transform.parent=transform;
		
		questobjs = new GameObject[SaveData.Load.QuestStatus.Length];       //クエスト情報をプレハブで生成
		for(int i=0;i<SaveData.Load.QuestStatus.Length;i++)
		{
			GameObject prefabobj = Instantiate(QuestBoxprefab)as GameObject;
			// Box i sits 100*(i+1) right of the quest button and one unit deeper, so box 0 is at
			// +100, box 1 at +200, and so on.
			prefabobj.transform.position=new Vector3((QuestChangeButton.transform.position.x+100*(i+1)),QuestChangeButton.transform.position.y,QuestChangeButton.transform.position.z+1);
			prefabobj.transform.parent=QuestAll.transform;
			// The index is passed by message, so the prefab needs a component with a QuestBoxStart
			// method that accepts it.
			prefabobj.SendMessage("QuestBoxStart",i);
			questobjs[i]=prefabobj;
		}
		
		// The scroll range width is (count+1)*100-640; for example 10 quest entries give 1100-640
		// = 460.
		QuestAll.GetComponent <ScrollController>().ScrollStart(new Rect(0,-QuestAll.transform.position.y,((SaveData.Load.QuestStatus.Length+1)*100-640),0));
		QuestAll.GetComponent<ScrollController>().ScrollOK=false;
		
		//ここからアイテムストーリーまわり
		int itemmemocount = 0;
		itemmemoobjs = new GameObject[SaveData.Load.ItemStatus.Length]; //アイテム情報の配列保管場所確保
		for (int i = 0; i < SaveData.Load.ItemStatus.Length; i++)
		{
			// Each nonzero item takes the next free slot, so boxes stay packed from slot 0 and are
			// placed by rank, not item number: if only items 2 and 7 are nonzero they sit at +100
			// and +200.
			if (SaveData.Load.ItemStatus [i] != 0)      //アイテムの状況を確認しクリアしたアイテムのみを表示
			{
				GameObject prefabobj = Instantiate(ItemBoxprefab)as GameObject;
				prefabobj.transform.position=new Vector3((ItemChangeButton.transform.position.x+100*(itemmemocount+1)),ItemChangeButton.transform.position.y,ItemAll.transform.position.z+1);
				prefabobj.transform.parent=ItemAll.transform;
				prefabobj.SendMessage("ImageBoxStart",i);
				itemmemoobjs[itemmemocount]=prefabobj;
				itemmemocount++;
			}
		}
		
		//クエスト・アイテムボタン位置調整
		QuestChangeButton.transform.position=new Vector3(QuestChangeButton.transform.position.x,QuestChangeButton.transform.position.y,0);
		// Quest button at z 0 and item button at z 1 open the screen in quest mode, matching the
		// ItemChangeButton branch of SelectObj.
		ItemChangeButton.transform.position=new Vector3(ItemChangeButton.transform.position.x,ItemChangeButton.transform.position.y,1);
		
		//アイテムのスクロール合わせ
		if (((itemmemocount+1)*100-640)>0) 
		{
			// The width is clamped at 0: with 3 boxes 400-640 = -240 gives no scroll range, with 8
			// boxes it is 900-640 = 260.
			ItemAll.GetComponent <ScrollController>().ScrollStart(new Rect(0, -ItemAll.transform.position.y,((itemmemocount+1)*100-640), 0));
		} else 
		{
			ItemAll.GetComponent <ScrollController>().ScrollStart(new Rect(0, -ItemAll.transform.position.y, 0, 0));
		}
		
		// ItemDamy sits 100 units per box right of the strip's x and one unit nearer in z.
		ItemDamy.transform.position = new Vector3(ItemAll.transform.position.x + (itemmemocount * 100), ItemAll.transform.position.y, ItemAll.transform.position.z - 1);
		ItemAll.GetComponent <ScrollController>().ScrollOK = false;
		
		QuestMemoON = false;
		ItemMemoON = false;
		TouchActionOFF = false;
		// Quests 0 to 4 become in progress; if quest 0 was still at 0 it also opens the big quest
		// memo, so the game starts with that memo showing and QuestMemoON true.
		QuestChange (0, 1); //Questの状態sampleを進行中に変更
		QuestChange (1, 1); //同様
		QuestChange(2,1);
		QuestChange(3,1);
		QuestChange (4, 1); //同様
		
		firstscene();   //初期配置の物を設置するメソッドを呼ぶ
	}
	
	/// <summary>
	/// Only moves a status forward: 0 to 1, 0 to 2 and 1 to 2 are applied, and any other pair, such
	/// as 2 to 1 or a repeat of the current status, is ignored. Every box whose Questno matches is
	/// checked, so it relies on questobjs having been filled by Start.
	/// </summary>
	public void QuestChange(int changequestno,int changestatus)     //クエストステータスを変更（主にQuestBoxから呼び出しをされる）
	{
		for (int i = 0; i < questobjs.Length; i++) 
		{
			if (questobjs [i].GetComponent <QuestBox> ().Questno == changequestno) 
			{
				if (questobjs [i].GetComponent <QuestBox> ().QuestStatus == 0 && changestatus == 1) 
				{
					questobjs[i].GetComponent <QuestBox> ().ChangeStatus(changestatus);
					
					// Moving quest 0, 5 or 10 to 1 also opens the big memo and sets QuestMemoON,
					// which blocks room scrolling and top-band scrolling in Update until
					// CloseButton clears it.
					if(changequestno==0||changequestno==5||changequestno==10)  //メイン進行クエストの場合はメモを開く
					{
						bigquestmemoobj.GetComponent <BIGQuestMemo>().QuestMemoStart(changequestno);
						QuestMemoON=true;
						bigquestmemoobj.SetActive(true);
						if (GameObject.FindGameObjectWithTag ("Room")!=null)
						{
							GameObject.FindGameObjectWithTag ("Room").SendMessage("RoomTouchOFF");
						}
					}
				} 
				else if (questobjs [i].GetComponent <QuestBox> ().QuestStatus == 0 && changestatus == 2) 
				{
					questobjs[i].GetComponent <QuestBox> ().ChangeStatus(changestatus);
				}
				else if (questobjs [i].GetComponent <QuestBox> ().QuestStatus == 1 && changestatus == 2) 
				{
					questobjs[i].GetComponent <QuestBox> ().ChangeStatus(changestatus);
				}
			}
		}
	}
	
	/// <summary>
	/// Marks the item as owned and saves, appends a box for it, resizes the item scroll range,
	/// checks two quest completions and opens the item memo. It expects a Room-tagged object to
	/// exist when called, because the last step sends that object a message.
	/// </summary>
	public void ItemGet(int getitemno)      //アイテムを得たときの動作
	{
		// Brings the item strip to the front, as a QuestChangeButton tap does in SelectObj, so the
		// new box is visible.
		if (!ItemMode)  //ストーリーモードになっていない場合はストリリーちモードになる
		{
			ItemMode = true;

			if (SaveData.Load.EquipItemNo != -1) 
			{
				wakuobj.SetActive(true);
			}
		
			QuestAll.GetComponent <ScrollController>().ScrollStart(false, true);
			ItemAll.GetComponent <ScrollController>().ScrollStart(true, true);
			
			QuestAll.transform.position=new Vector3( QuestAll.transform.position.x, QuestAll.transform.position.y,4);
			ItemAll.transform.position=new Vector3( ItemAll.transform.position.x, ItemAll.transform.position.y,2);

			QuestChangeButton.transform.position=new Vector3( QuestChangeButton.transform.position.x, QuestChangeButton.transform.position.y,1);
			ItemChangeButton.transform.position=new Vector3( ItemChangeButton.transform.position.x, ItemChangeButton.transform.position.y,0);
		}
		
		SaveData.Load.ItemStatus [getitemno] = 1;
		SaveData.Load.DataSave ();

		int itemmemocount = 0;
		
		for (int i = 0; i < itemmemoobjs.Length; i++) 
		{
			// Thanks to the packed order, itemmemocount ends equal to the number of boxes before
			// the new one; if no slot is null, no box is made.
			if (itemmemoobjs [i] == null)       //情報が何もない場所(配列制限上必ず通る)までループ
			{
				GameObject prefabobj = Instantiate(ItemBoxprefab)as GameObject;
				// Adding ItemAll's current x places the box in its slot even when the strip has
				// been scrolled; slot i is 100*(i+1) right of the item button.
				prefabobj.transform.position=new Vector3(ItemAll.transform.position.x+ItemChangeButton.transform.position.x+(100*(i+1)),ItemChangeButton.transform.position.y,ItemAll.transform.position.z+1);
				prefabobj.transform.parent=ItemAll.transform;
				
				prefabobj.SendMessage("ImageBoxStart",getitemno);   //アイテム情報を渡す
				
				itemmemoobjs[i]=prefabobj;    //情報が存在するか否かで処理する為格納する
				
				i=itemmemoobjs.Length;  //なければループを終了させる
			} 
			else
			{
				itemmemocount++;
			}
		}



		//アイテムスクロールの位置決め
		ItemDamy.transform.position=new Vector3(ItemAll.transform.position.x+((itemmemocount+1)*100),ItemAll.transform.position.y,ItemAll.transform.position.z-1); 

		// itemmemocount excludes the new box, hence +2 where Start uses +1: with 5 earlier boxes
		// the width is 700-640 = 60, with 3 it is clamped to 0.
		if (((itemmemocount+2)*100-640)>0)
		{
			ItemAll.GetComponent <ScrollController>().ScrollStart(new Rect(0, -ItemAll.transform.position.y,((itemmemocount+2)*100-640), 0));
			ItemAll.GetComponent <ScrollController>().ScrollStart(false,false);
		} 
		else 
		{
			ItemAll.GetComponent <ScrollController>().ScrollStart(new Rect(0, -ItemAll.transform.position.y, 0, 0));
			ItemAll.GetComponent <ScrollController>().ScrollStart(false,false);
		}
		
		ItemAll.GetComponent <ScrollController>().ScrollStart(false,false);
		// The count is reused to total five conditions: boxes holding items 3, 4, 5, 6 or 28, plus
		// each true FlagData entry from 12 to 16; only a total of exactly 5 completes quest 2.
		itemmemocount = 0;
		
		
		
		for(int i=0;i<itemmemoobjs.Length;i++)
		{
			if(itemmemoobjs[i]!=null)
			{
				if(itemmemoobjs[i].GetComponent <ItemBox>().itemno==3||itemmemoobjs[i].GetComponent <ItemBox>().itemno==4||
				   itemmemoobjs[i].GetComponent <ItemBox>().itemno==5||itemmemoobjs[i].GetComponent <ItemBox>().itemno ==6||
				   itemmemoobjs[i].GetComponent <ItemBox>().itemno==28) 
				{
					itemmemocount++;
				}
			}
		}
		
		if(SaveData.Load.FlagData[12])
		{
			itemmemocount++;
		}
		if(SaveData.Load.FlagData[13])
		{
			itemmemocount++;
		}
		if(SaveData.Load.FlagData[14])
		{
			itemmemocount++;
		}
		if(SaveData.Load.FlagData[15])
		{
			itemmemocount++;
		}
		if(SaveData.Load.FlagData[16])
		{
			itemmemocount++;
		}
		
		if(itemmemocount==5)
		{
			QuestChange(2,2);
		}
		// Getting item 8 completes quest 3; since QuestChange ignores moves out of status 2,
		// repeating either completion has no effect.
		if(getitemno==8)
		{
			QuestChange(3,2);
		}


		// ItemMemoON stays true until CloseButton closes the panel, which keeps the middle band
		// from scrolling the room meanwhile.
		ItemMemoON = true;
		this.ItemMemo.GetComponent <ItemMemo> ().ItemMemoStart (getitemno);	//アイテムメモページに情報を渡して表示を始める

		this.ItemMemo.SetActive (true);					//アイテムメモページをアクティブ化（表示&情報更新）

		
		GameObject.FindGameObjectWithTag ("Room").SendMessage("RoomTouchOFF");
	}
	
	/// <summary>
	/// Clears the item's status and saves, removes its box, unequips it if equipped, closes the gap
	/// in itemmemoobjs and recomputes the scroll range. throwboxno keeps the slot of the last
	/// matching box, or 0 if none matched, so compaction then starts from slot 0.
	/// </summary>
	public void Itemthrow(int throwitemno)
	{
		SaveData.Load.ItemStatus [throwitemno] = 0;
		SaveData.Load.DataSave ();

		int throwboxno = 0;
		for (int i = 0; i < itemmemoobjs.Length; i++) 
		{
			if (itemmemoobjs [i] != null && itemmemoobjs [i].GetComponent <ItemBox> ().itemno == throwitemno) //アイテムの情報が入る場所＝手に入れたことがある +　ステータスが０＝場所を調べて無い場合の場所
			{
				if(itemmemoobjs [i].GetComponent <ItemBox> ().itemno==SaveData.Load.EquipItemNo)
				{
					SaveData.Load.EquipItemNo=-1;
					wakuobj.SetActive(false);
				}
				// The slot is nulled right away because Destroy only takes effect at the end of
				// the frame, and the compaction below tests slots for null.
				Destroy(itemmemoobjs [i]);
				itemmemoobjs [i] = null;
				throwboxno = i;
			}
		}
		
		Debug.Log (throwboxno);
		// Each step moves the next box down into the gap and the gap up one slot, so a single gap
		// travels to the end: removing B from [A,B,C,null] gives [A,C,null,null] with C moved to
		// slot 1, 200 units right of the button, and the equip frame follows the equipped box.
		for(int i=throwboxno;i<itemmemoobjs.Length-1;i++)        //アイテムボックスを詰めて位置調整する
		{
			if (itemmemoobjs [i] == null && itemmemoobjs [i + 1] != null )
			{
				itemmemoobjs[i]=itemmemoobjs[i+1];
				itemmemoobjs [i + 1] = null;
				itemmemoobjs[i].transform.position=new Vector3(ItemAll.transform.position.x+ItemChangeButton.transform.position.x+(100*(i+1)),ItemChangeButton.transform.position.y,ItemAll.transform.position.z+1);
				if(itemmemoobjs[i].GetComponent<ItemBox>().itemno==SaveData.Load.EquipItemNo)
				{
					wakuobj.transform.position=new Vector3(itemmemoobjs[i].transform.position.x,itemmemoobjs[i].transform.position.y,itemmemoobjs[i].transform.position.z-1);
				}
			}
		}
		int itemmemocount = 0;
		
		for (int i = 0; i < itemmemoobjs.Length; i++) 
		{
			if (itemmemoobjs [i] != null)
			{
				itemmemocount++;           //アイテム総数をはじき出す
				Debug.Log("count" + i);
			}
		}
		
		//スクロール座標調整
		ItemDamy.transform.position=new Vector3(ItemAll.transform.position.x+itemmemocount*100,ItemAll.transform.position.y,ItemAll.transform.position.z-1);
		
		// Here ItemDamy is placed at count*100 and the width is (count+1)*100-640, clamped at 0:
		// with 7 boxes left it is 800-640 = 160, with 5 it is 0.
		if (((itemmemocount+1)*100-640)<0)
		{
			ItemAll.GetComponent <ScrollController>().ScrollStart(new Rect(0, -ItemAll.transform.position.y, 0, 0));
			ItemAll.GetComponent <ScrollController>().ScrollStart(false,false);
		} 
		else 
		{
			ItemAll.GetComponent <ScrollController>().ScrollStart(new Rect(0, -ItemAll.transform.position.y, ((itemmemocount+1)*100-640), 0));
			ItemAll.GetComponent <ScrollController>().ScrollStart(false,false);
		}
	}

	/// <summary>
	/// Each frame sets the equip frame's visibility from state, handles the first touch, then
	/// places a newly loaded room.
	/// </summary>
	void Update ()
	{
		// Because this runs every frame, it settles the frame's visibility by the next frame
		// whatever SetActive calls were made elsewhere.
		if (SaveData.Load.EquipItemNo == -1||!ItemMode)   //アイテムを装備してない場合か、ストーリーモードでない場合は画面外に
		{
			wakuobj.SetActive(false);
		} 
		else 
		{
			wakuobj.SetActive(true);
		}
		
		// Only the first touch is read, and nothing runs until TouchON has fired and a Room-tagged
		// object exists.
		if (Input.touchCount > 0 && GameSceneTouchON && GameObject.FindGameObjectWithTag ("Room")!=null)    //メモが開いてないとき
		{
			if (Input.touches [0].phase == TouchPhase.Began) 
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				Collider2D Overlapped = Physics2D.OverlapPoint (touchPosition);
				touchpos=touchPosition;
				if (Overlapped) 
				{
					TouchMode = switchmode.Began;
					selectedGameObject = Overlapped.gameObject;
					SelectObj ();
				} 
				else 
				{
					selectedGameObject = null;
				}

				// The y test splits the screen in world units: between -380 and 380 a touch
				// scrolls the room unless a memo is open or TouchActionOFF is set; at 380 or above
				// it scrolls whichever strip is in front unless the quest memo is open; below -380
				// nothing scrolls.
				if(touchPosition.y>-10*38&&touchPosition.y<10*38&&!QuestMemoON&&!ItemMemoON&&GameObject.FindGameObjectWithTag ("Room")!=null&&!TouchActionOFF)
				{
					GameObject.FindGameObjectWithTag ("Room").GetComponent <ScrollController>().ScrollStart(true, true);
				}
				else if(touchPosition.y>=10*38&&!QuestMemoON)
				{
					if(ItemMode)
					{
						ItemAll.GetComponent <ScrollController>().ScrollStart(true, true);
					}
					else
					{
						QuestAll.GetComponent <ScrollController>().ScrollStart(true, true);
					}
				}
			}
			
			if (Input.touches [0].phase == TouchPhase.Moved) 
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				Collider2D Overlapped = Physics2D.OverlapPoint (touchPosition);
				// A drift of more than 10 units from the start point drops the remembered button,
				// so a drag that ends on CloseButton does not close the memo.
				if (SelectedObj!=null&&(Vector2.Distance(touchpos,touchPosition)>10))        //指の段差で変わることがあるまたはおっきい（アイテム、クエスト切り替えボタン限定） 
				{
					SelectedObj = null;
				}
				if (Overlapped) 
				{
					TouchMode = switchmode.Moved;
					selectedGameObject = Overlapped.gameObject;
					SelectObj ();
				} 
				else 
				{
					selectedGameObject = null;
				}
			}
			
			if (Input.touches [0].phase == TouchPhase.Ended) 
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				Collider2D Overlapped = Physics2D.OverlapPoint (touchPosition);
				if (Overlapped) 
				{
					TouchMode = switchmode.Ended;
					selectedGameObject = Overlapped.gameObject;
					SelectObj ();
				} 
				else 
				{
					selectedGameObject = null;
				}
				
				// Lifting the finger sends (false, false) to all three scroll controllers,
				// whichever band the touch began in.
				ItemAll.GetComponent <ScrollController>().ScrollStart(false, false);
				QuestAll.GetComponent <ScrollController>().ScrollStart(false, false);
				GameObject.FindGameObjectWithTag ("Room").GetComponent <ScrollController>().ScrollStart(false, false);
			}
			
			// A cancelled touch clears the selection and mode without calling SelectObj, so no tap
			// action fires.
			if (Input.touches [0].phase == TouchPhase.Canceled) 
			{
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
				GameObject.FindGameObjectWithTag ("Room").GetComponent <ScrollController>().ScrollStart(false, false);
				ItemAll.GetComponent <ScrollController>().ScrollStart(false, false);
				QuestAll.GetComponent <ScrollController>().ScrollStart(false, false);
			}
		}
		
		// The room scene is loaded asynchronously, so its position is applied on the first frame
		// after the new tagged room object appears (the old one lasts until the end of its frame).
		if (RoomPosChange&&GameObject.FindGameObjectWithTag ("Room")!=null&&GameObject.FindGameObjectWithTag ("Room")!=oldroom)
		{
			GameObject.FindGameObjectWithTag ("Room").transform.position=new Vector2(roomxpos,0);
			RoomPosChange = false;
		}
	}
	
	/// <summary>
	/// Acts on selectedGameObject according to TouchMode; Update calls it only with a non-null
	/// object. Buttons act when a touch begins, boxes and CloseButton when it ends, and moves do
	/// nothing.
	/// </summary>
	void SelectObj()
	{
		switch (TouchMode) 
		{
		case switchmode.Notouch:        //特になにもしない
			
			break;
		case switchmode.Began:          //クエストアイテムの切り替えボタンを調べて格納（タップしたとき）
			
			if (selectedGameObject.tag == "Button") 
			{
				// A QuestChangeButton tap sets ItemMode and brings the item strip and its button
				// forward by swapping z depths; an ItemChangeButton tap does the reverse.
				if (selectedGameObject.name == "QuestChangeButton") 
				{
					ItemMode=true;

					if (SaveData.Load.EquipItemNo != -1)    //アイテムを装備している場合
					{
						wakuobj.SetActive(true);            //枠を表示する
					}
					QuestAll.GetComponent <ScrollController>().ScrollStart(false, true);
					ItemAll.GetComponent <ScrollController>().ScrollStart(true, true);
					
					
					QuestAll.transform.position=new Vector3( QuestAll.transform.position.x, QuestAll.transform.position.y,4);
					ItemAll.transform.position=new Vector3( ItemAll.transform.position.x, ItemAll.transform.position.y,2);

					QuestChangeButton.transform.position=new Vector3( QuestChangeButton.transform.position.x, QuestChangeButton.transform.position.y,1);
					ItemChangeButton.transform.position=new Vector3( ItemChangeButton.transform.position.x, ItemChangeButton.transform.position.y,-1);
				} 
				else if (selectedGameObject.name == "ItemChangeButton") 
				{
					ItemMode=false;
					wakuobj.SetActive(false);
					QuestAll.GetComponent <ScrollController>().ScrollStart(true, true);
					ItemAll.GetComponent <ScrollController>().ScrollStart(false, true);
					
					QuestAll.transform.position=new Vector3( QuestAll.transform.position.x, QuestAll.transform.position.y,2);
					ItemAll.transform.position=new Vector3( ItemAll.transform.position.x, ItemAll.transform.position.y,4);

					QuestChangeButton.transform.position=new Vector3( QuestChangeButton.transform.position.x, QuestChangeButton.transform.position.y,0);
					ItemChangeButton.transform.position=new Vector3( ItemChangeButton.transform.position.x, ItemChangeButton.transform.position.y,1);
				}
				SelectedObj = selectedGameObject;
			}
			break;
		case switchmode.Moved:
			
			break;
		case switchmode.Ended:      //オブジェクトからタップを離したときに実行
			// Only quests with status 1 open the quest memo; boxes in other states ignore taps.
			if (selectedGameObject.tag == "QuestBox"&&!ItemMode)     //クエストボックスの場合＆ストーリーモードではない場合
			{
				if(selectedGameObject.GetComponent<QuestBox>().QuestStatus==1)   //クエストステータスが進行中の場合のみ
				{
					this.QuestMemo.GetComponent <QuestMemo>().QuestMemoStart(selectedGameObject.GetComponent<QuestBox>().Questno);		//終了条件：選択したアイテムの情報を開く
					QuestMemoON = true;
					this.QuestMemo.SetActive(true);
					GameObject.FindGameObjectWithTag ("Room").SendMessage("RoomTouchOFF");          //アイテムを開いている時はタッチ判定を消す
				}
			} 
			else if (selectedGameObject.tag == "ItemBox"&&ItemMode)  //アイテムボックスかつストーリーモードの場合
			{
				// A tap on an owned box that is not equipped equips it and moves the frame onto
				// it; a tap on the box already equipped opens its item memo. Boxes whose
				// ItemStatus is not 1 do nothing.
				if (selectedGameObject.GetComponent <ItemBox> ().ItemStatus == 1 && SaveData.Load.EquipItemNo != selectedGameObject.GetComponent <ItemBox> ().itemno)   
				{
					SaveData.Load.EquipItemNo = selectedGameObject.GetComponent <ItemBox> ().itemno;
					wakuobj.SetActive(true);
					wakuobj.transform.position=new Vector3(selectedGameObject.transform.position.x,selectedGameObject.transform.position.y,selectedGameObject.transform.position.z-1);
				} 
				else if (selectedGameObject.GetComponent <ItemBox> ().ItemStatus == 1) 
				{
					ItemMemoON = true;
					this.ItemMemo.GetComponent <ItemMemo> ().ItemMemoStart (selectedGameObject.GetComponent <ItemBox> ().itemno);	//終了条件：アイテムメモページに情報を渡して表示を始める
					this.ItemMemo.SetActive (true);					//アイテムメモページをアクティブ化（表示&情報更新）
					GameObject.FindGameObjectWithTag ("Room").SendMessage("RoomTouchOFF");          //アイテムを開いている時はタッチ判定を消す
				}
			} 
			else if (selectedGameObject.name == "CloseButton") 
			{
				// Closes every memo panel at once, but only if the touch began on a Button-tagged
				// object of the same name and did not drift.
				if (SelectedObj != null && SelectedObj.name == selectedGameObject.name) 
				{
					QuestMemoON = false;
					this.QuestMemo.SetActive (false);
					bigquestmemoobj.SetActive (false);
					ItemMemoON = false;
					this.ItemMemo.SetActive (false);
					GameObject.FindGameObjectWithTag ("Room").SendMessage("RoomTouchON");      //アイテムを閉じた後はタッチ判定を開始
				}
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Called by iTween when the room fade finishes; only room 0 gets its RoomTouch flag set here,
	/// kept off while the big memo opened at start is showing.
	/// </summary>
	void TouchON()      //タッチをONにするメソッド
	{
		GameSceneTouchON = true;
		switch (SaveData.Load.RoomNo) 
		{
		case 0:
			GameObject.FindGameObjectWithTag ("Room").GetComponent <Room0> ().RoomTouch = !QuestMemoON;
			break;
		}
	}
	
	
	/// <summary>
	/// Toggles the home button; the hint button is shown only when the home button becomes visible
	/// and the network is reachable, and hiding the home button always hides it.
	/// </summary>
	public void HomeChange()
	{
		if (homebutton.activeInHierarchy)
		{
			homebutton.SetActive(false);
			if(Application.internetReachability==NetworkReachability.NotReachable)
			{
				hintbutton.SetActive(false);
			}
			else 
			{
				hintbutton.SetActive(false);
			}
		} 
		else 
		{
			homebutton.SetActive(true);
			if(Application.internetReachability==NetworkReachability.NotReachable)
			{
				hintbutton.SetActive(false);
			}
			else 
			{
				hintbutton.SetActive(true);
			}
		}
	}
	
	public void RoomChangeLeft(int roomno)
	{
		RoomChange (roomno,0);
	}
	
	public void RoomChangeRight(int roomno)
	{
		RoomChange (roomno,-640);
	}
	
	public void RoomChange(int roomno,float myxpos)         //部屋の切り替えメソッド
	{
		// roomno indexes this table, so only 0 to 7 are valid; each name must be a scene the build
		// can load by name.
		string []roomname={"Room0","Room1","Room2","Room3","Room4","Room5","RoomTENJOU","roomCloset"};
		SaveData.Load.RoomNo = roomno;
		SaveData.Load.DataSave ();
		
		// The fade runs half a second from full and its completion calls TouchON on this object,
		// so touch handling starts only after the first room change.
		iTween.CameraFadeFrom (iTween.Hash("amount",1, "time",0.5f,"oncomplete","TouchON","oncompletetarget",gameObject));
		
		
		if (GameObject.FindGameObjectWithTag ("Room")!=null) 
		{
			oldroom = GameObject.FindGameObjectWithTag("Room");
			Destroy(oldroom);
		}

		Application.LoadLevelAdditiveAsync(roomname[roomno]);
		
		RoomPosChange = true;
		roomxpos = myxpos;
	}
	
	/// <summary>
	/// Sets TouchActionOFF, so Update no longer starts room scrolling from the middle band, and
	/// sends (false, false) to the room's scroll controller.
	/// </summary>
	public void RoomItemSelect()
	{
		TouchActionOFF = true;
		GameObject.FindGameObjectWithTag ("Room").GetComponent <ScrollController>().ScrollStart(false, false);
	}
}

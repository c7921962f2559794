/*
 * Runs a four-candle altar puzzle driven by touch. ActionStart rebuilds the scene from SaveData
 * flags: which fires burn, which memos show, and which digits the two dials display. Update finds
 * the collider under the first touch for each phase and passes it to SelectObj, but SelectObj only
 * acts on the Began phase. Touching a candle does one of two things. It lights the candle if the
 * candle's unlock flag is set and item 24 is equipped. Otherwise it opens a large memo overlay,
 * which blocks candle and dial taps until the overlay is tapped. The dials step through 0–9, and
 * setting them to 2 and 4 sets flag 25. Once flags 29–32 are all set, a one-second tween calls
 * NextScene, which rewrites quest, room and item state and ends the action on the parent.
 */
using UnityEngine;

public class AltarAction : MonoBehaviour
{
    /// <summary>
    /// Digit sprites indexed by the values in nos, which cycle 0–9, so ten entries are read.
    /// </summary>
    public Sprite[] nosprite;
    /// <summary>
    /// Memo images shown on Bigmemoobj, indexed by candle 0–3.
    /// </summary>
    public Sprite[] memosprite;
    public GameObject[] noobjs;
    /// <summary>
    /// fires, memos and candles are parallel arrays: index i in each belongs to the same candle.
    /// </summary>
    public GameObject[] fires;
    public GameObject[] memos;
    public GameObject[] candles;
    public GameObject Bigmemoobj;
    public GameObject returnobj;
    /// <summary>
    /// Current dial digits, drawn onto noobjs[0] and noobjs[1].
    /// </summary>
    private int[] nos;
    //場所用クリックフラグ
    private bool bigmemomode = false;
    /// <summary>
    /// Phase of the touch last handed to SelectObj; every action in SelectObj requires Began.
    /// </summary>
    enum switchmode{Notouch, Began, Moved, Ended}
    switchmode TouchMode = switchmode.Notouch;
    /// <summary>
    /// Update ignores all touches while false; ActionEnd clears it and ActionStart sets it again.
    /// </summary>
    public bool touchok = true;
    GameObject selectedGameObject;
    
    
    //初期化
    public void ActionStart(){
        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().HomeChange ();
        Bigmemoobj.SetActive(false);
        bigmemomode = false;
        // A new int[2] holds {0,0}, so the dials start at zero unless flag 25 replaces them below.
        nos = new int[2]; 
        
        // Fires are switched off first and then relit from flags 29–32, which map to candles 3, 0,
        // 1 and 2 in that order.
        for(int i=0;i<fires.Length;i++){
            fires[i].SetActive(false);
        }
        if(SaveData.Load.FlagData[29]){
            fires[3].SetActive(true);
            memos[3].SetActive(false);
        }
        
        if(SaveData.Load.FlagData[30]){
            fires[0].SetActive(true);
            memos[0].SetActive(false);
        }
        if(SaveData.Load.FlagData[31]){
            fires[1].SetActive(true);
            memos[1].SetActive(false);
        }
        if(SaveData.Load.FlagData[32]){
            fires[2].SetActive(true);
            memos[2].SetActive(false);
        }
        
        
        // Flag 25 means the dials are solved, so they are restored to the winning 2 and 4.
        if(SaveData.Load.FlagData[25]){
            memos[3].SetActive(false);
            nos = new int[]{2,4};
            
            
            
        }
        
        // Flags 26–28 hide memos 0–2; SelectObj also checks these same flags before it will light
        // candles 0–2.
        if(SaveData.Load.FlagData[26]){
            memos[0].SetActive(false);
           
        }
        if(SaveData.Load.FlagData[27]){
            memos[1].SetActive(false);
           
        }
        if(SaveData.Load.FlagData[28]){
            memos[2].SetActive(false);
           
        }
        
        // The sprites are drawn only after nos has its final value for this start.
        noobjs[0].GetComponent<SpriteRenderer>().sprite = nosprite[nos[0]];
        noobjs[1].GetComponent<SpriteRenderer>().sprite = nosprite[nos[1]];
        touchok = true;
    }
    
    //Room2から終了命令
    public void ActionEnd(){
        // Only blocks input; no objects are hidden or reset.
        touchok = false;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Only the first touch is read. A touch has one phase per frame, so at most one of the
        // blocks below runs.
        if(Input.touchCount>0 && touchok){
            //タッチ開始
            if( Input.touches[0].phase == TouchPhase.Began ){
                Vector2 Touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint(Touchpoint);
                if(col)
                {
                    TouchMode = switchmode.Began;
                    selectedGameObject = col.gameObject;
                    SelectObj();
                }else{
                    selectedGameObject = null;
                }
            }
            
            //指、動いた
            if( Input.touches[0].phase == TouchPhase.Moved ){
                Vector2 Touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint(Touchpoint);
                if(col)
                {
                    TouchMode = switchmode.Moved;
                    selectedGameObject = col.gameObject;
                    SelectObj();
                }else{
                    selectedGameObject = null;
                }
            }
            
            //指がはなれた
            if( Input.touches[0].phase == TouchPhase.Ended){
                Vector2 Touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint(Touchpoint);
                if(col)
                {
                    TouchMode = switchmode.Ended;
                    selectedGameObject = col.gameObject;
                    SelectObj();
                }else{
                    selectedGameObject = null;
                }
            }
            
            // A cancelled touch clears the selection without calling SelectObj.
            if( Input.touches[0].phase == TouchPhase.Canceled ){
                selectedGameObject = null;
                TouchMode = switchmode.Notouch;
            }
        }
    }

    
    /// <summary>
    /// Moved and Ended calls reach this method but pass no branch, because every branch also
    /// requires Began.
    /// </summary>
    void SelectObj(){
        Debug.Log(selectedGameObject);
        if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began){
            GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().HomeChange ();
            
            transform.parent.gameObject.SendMessage("EndAction");
        }else if(selectedGameObject.tag == "PCButton" && TouchMode == switchmode.Began&& !bigmemomode){
            
            // Candle 0 lights only when flag 26 is set and item 24 is equipped, and lighting sets
            // flag 30. Otherwise the candle shows memo 0, sets flag 22 and moves Poster03 to
            // status 2.
            if(selectedGameObject == candles[0]){
                if(SaveData.Load.FlagData[26] && SaveData.Load.EquipItemNo == 24){
                    SaveData.Load.FlagData[30] = true;
                    fires[0].SetActive(true);
                    memos[0].SetActive(false);      
                }else{
                    // While bigmemomode is true, the whole PCButton branch is skipped until
                    // Bigmemo is tapped.
                    bigmemomode = true;
                    Bigmemoobj.GetComponent<SpriteRenderer>().sprite = memosprite[0];
                    SaveData.Load.FlagData[22] = true;
                    GameObject.Find("Poster03").GetComponent<RoomItemScript>().ChangeStatus(2);
                    Bigmemoobj.SetActive(true);
                }
                
            
            
            
            }else if(selectedGameObject == candles[1]){
                if(SaveData.Load.FlagData[27] && SaveData.Load.EquipItemNo == 24){
                    SaveData.Load.FlagData[31] = true;
                    fires[1].SetActive(true);
                    memos[1].SetActive(false);
                    
                }else{
                    bigmemomode = true;
                    Bigmemoobj.GetComponent<SpriteRenderer>().sprite = memosprite[1];
                    SaveData.Load.FlagData[23] = true;
                    GameObject.Find("Poster02").GetComponent<RoomItemScript>().ChangeStatus(2);
                    Bigmemoobj.SetActive(true);
                }
            }else if(selectedGameObject == candles[2]){
                if(SaveData.Load.FlagData[28] && SaveData.Load.EquipItemNo == 24){
                    SaveData.Load.FlagData[32] = true;
                    fires[2].SetActive(true);
                    memos[2].SetActive(false);
                    
                }else{
                    bigmemomode = true;
                    Bigmemoobj.GetComponent<SpriteRenderer>().sprite = memosprite[2];
                    SaveData.Load.FlagData[24] = true;
                    GameObject.Find("Poster01").GetComponent<RoomItemScript>().ChangeStatus(2);
                    Bigmemoobj.SetActive(true);
                }
            }else if(selectedGameObject == candles[3]){
                // Unlike candles 0–2, candle 3 uses flag 25 (dials solved) as its precondition,
                // and its memo changes no poster.
                if(SaveData.Load.FlagData[25] && SaveData.Load.EquipItemNo == 24){
                    SaveData.Load.FlagData[29] = true;
                    fires[3].SetActive(true);
                    memos[3].SetActive(false);
                    
                }else{
                    bigmemomode = true;
                    Bigmemoobj.GetComponent<SpriteRenderer>().sprite = memosprite[3];
                    Bigmemoobj.SetActive(true);
                    // Flag 21 is what unlocks the dials below.
                    SaveData.Load.FlagData[21] = true;    
                }
            }else if(selectedGameObject == noobjs[0] && SaveData.Load.FlagData[21] && !SaveData.Load.FlagData[25]){
                nos[0]++;
                // Wraps the digit, for example 9 becomes 10 and then 0.
                if(nos[0] >	9){
                    nos[0] = 0;
                }
            }else if(selectedGameObject == noobjs[1] && SaveData.Load.FlagData[21] && !SaveData.Load.FlagData[25]){
                nos[1]++;
                if(nos[1] >	9){
                    nos[1] = 0;
                }
            }


            
            // Redrawn after every PCButton tap, including taps that changed nothing.
            noobjs[0].GetComponent<SpriteRenderer>().sprite = nosprite[nos[0]];
            noobjs[1].GetComponent<SpriteRenderer>().sprite = nosprite[nos[1]];
            
            
            // Checked after every PCButton tap. Starting from 0,0, two taps on dial 0 and four on
            // dial 1 give 2,4. That hides memo 3 and sets flag 25, which then freezes the dials.
            if(nos[0] == 2 && nos[1] == 4){
                Debug.Log("seikou");
                memos[3].SetActive(false);
                SaveData.Load.FlagData[25] = true;
            }
            
            
            if(SaveData.Load.FlagData[29] && SaveData.Load.FlagData[30] && SaveData.Load.FlagData[31] && SaveData.Load.FlagData[32]){
                // ScaleTo gets only a time and an oncomplete, so its effect here is to call
                // NextScene on this object after one second.
                iTween.ScaleTo(gameObject, iTween.Hash(
                    "time", 1.0f,
                    "oncomplete", "NextScene"
                    ));
                // returnobj is hidden while the transition runs.
                returnobj.SetActive(false);
            }
            
            
            
            // Saves after every PCButton tap, so each lit candle and dial state is stored
            // immediately.
            SaveData.Load.DataSave();
        }else if(selectedGameObject.name == "Bigmemo" && TouchMode == switchmode.Began &&bigmemomode){
            bigmemomode = false;
            Bigmemoobj.SetActive(false);
        }
    }
    
    /// <summary>
    /// Writes the next stage into SaveData.Load and tells the scene controller to start time
    /// attack. EndAction is sent to the parent only after all state is written. This method does
    /// not call DataSave itself.
    /// </summary>
    void NextScene(){
        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().HomeChange ();
        transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(1);
        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().Itemthrow (24);
        
        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (5, 2);
        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (10, 1);
        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (11, 0);
        
        SaveData.Load.Sceneno = 2;

        // Room item slots 38–46 are set to fixed statuses 1 or 2 for the new room.
        SaveData.Load.RoomItemStatus[38] = 2;
        SaveData.Load.RoomItemStatus[39] = 2;
        SaveData.Load.RoomItemStatus[40] = 1;
        SaveData.Load.RoomItemStatus[41] = 2;
        SaveData.Load.RoomItemStatus[42] = 2;
        SaveData.Load.RoomItemStatus[43] = 1;
        SaveData.Load.RoomItemStatus[44] = 1;
        SaveData.Load.RoomItemStatus[45] = 2;
        SaveData.Load.RoomItemStatus[46] = 2;
        
        SaveData.Load.RoomNo = 3;
        
        // Items 24–27 are reset to status 0, including item 24, which was used to light the
        // candles.
        SaveData.Load.ItemStatus[24] = 0;
        SaveData.Load.ItemStatus[25] = 0;
        SaveData.Load.ItemStatus[26] = 0;
        SaveData.Load.ItemStatus[27] = 0;  
        SaveData.Load.card = 0;
        SaveData.Load.firefire = false;

        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().TimeAttackStart ();
        transform.parent.gameObject.SendMessage("EndAction");
    }
}

/*
 * Runs a clock puzzle in which dragging the minute hand sets a time. ActionStart sets the clock to
 * 2:00. When a drag begins on tyousin, Update turns each later finger position into an angle about
 * the world origin. Minhour converts that angle into minutes, counts hour changes when the minute
 * wraps past twelve, and rotates both hands. Releasing at exactly 8:01 locks the clock and shows
 * mojiobj. It then uses a one-second tween to call EndAction, which updates room statuses and
 * quests.
 */
using UnityEngine;

public class ClockAction : MonoBehaviour
{
    
    enum switchmode{Notouch, Began, Moved, Ended}
    switchmode TouchMode = switchmode.Notouch;
    public bool touchok = false;
    GameObject selectedGameObject;
    public GameObject tyousin;
    public GameObject tansin;
    public GameObject returnobj;
    public GameObject mojiobj;
    /// <summary>
    /// Last touch point in world coordinates during a drag.
    /// </summary>
    private Vector2 movepos;
    /// <summary>
    /// Set when a touch begins or moves over tyousin, and cleared on release; only while it is true
    /// do drags turn the hands.
    /// </summary>
    private bool moveon = false;
    /// <summary>
    /// Once set, dragging no longer moves the hands.
    /// </summary>
    private bool ClearOk = false;
    private int hour = 0;
    private int min = 0;
    /// <summary>
    /// Minute from the previous Minhour call, used to detect the hand passing twelve in either
    /// direction.
    /// </summary>
    private int premin;
    
    
    //初期化
    public void ActionStart(){
        
        
        touchok = true;
        hour = 2;
        min = 0;
        // Minhour(0) draws both hands at the freshly set 2:00.
        Minhour(0);
        
    }
    
    //Room2から終了命令
    public void ActionEnd(){
        touchok = false;
    }
    
    /// <summary>
    /// Minutes are angle/6 truncated, so 93° gives 15. Moving from 50 or more to below 10 advances
    /// the hour, and the reverse moves it back; hours wrap 12↔1. The hour hand sits at hour*30 +
    /// min/2 degrees, so 8:01 gives −6° for the minute hand and −240° for the hour hand. Angles are
    /// negated so the hands turn clockwise.
    /// </summary>
    void Minhour(float angle){
        
        
        min = (int)((angle/360)*60);
        if(premin >=50 && min <10){
            hour++;
        }
        if(min >=50 && premin <10){
            hour--;
        }
        if(hour == 0){
            hour = 12;
        }
        if(hour ==13){
            hour = 1;
        }
        premin = min;
        tyousin.transform.eulerAngles = new Vector3(0,0,-(int)((min/60f)*360));
        tansin.transform.eulerAngles = new Vector3(0,0, -(int)((hour/12f)*360) - (int)(0.5f * min));
        
        
        
    }
    
    
    
    
    
    // Update is called once per frame
    void Update()
    {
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
                movepos = Touchpoint;
                if(moveon && !ClearOk){
                    // Atan2 takes (x, y), so the angle is measured clockwise from +y about the
                    // world origin. A finger at (1,0) gives 90° (15 min), and (−1,0) gives −90°,
                    // which becomes 270° (45 min).
                    float angle= Mathf.Atan2(movepos.x, movepos.y) * Mathf.Rad2Deg;
                    
                    // Atan2 returns −180 to 180, so after this step the angle lies in 0–360
                    // without reaching 360, and minutes stay 0–59.
                    if(angle < 0){
                        angle+= 360;
                    }
                    
                    Minhour(angle);
                }
                
                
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
                moveon = false;
                // Checked on every release. Reaching 8 from the starting 2 takes six forward
                // passes of the minute hand past twelve.
                if(hour == 8 && min == 1){
                    ClearOk = true;
                    // Given only a time, this ScaleTo calls EndAction after one second.
                    iTween.ScaleTo (gameObject, iTween.Hash (
                        "time", 1f,
                        "oncomplete", "EndAction"
                    ));
                    mojiobj.SetActive(true);
                    // Grows mojiobj from zero size to its set scale over half a second.
                    iTween.ScaleFrom(mojiobj, iTween.Hash("x",0,"y",0,"time",0.5f));
                    Debug.Log ("ITEMGET");
                    returnobj.SetActive(false);
                }
                if(col)
                {
                    TouchMode = switchmode.Ended;
                    selectedGameObject = col.gameObject;
                    SelectObj();
                }else{
                    selectedGameObject = null;
                }
            }
            
            if( Input.touches[0].phase == TouchPhase.Canceled ){
                selectedGameObject = null;
                TouchMode = switchmode.Notouch;
            }
        }
    }
    
    /// <summary>
    /// Return responds only at Began. Touching tyousin at Began or Moved enables dragging, which
    /// continues even if the finger leaves the hand until the touch ends.
    /// </summary>
    void SelectObj(){
        Debug.Log(selectedGameObject);
        if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began){
            transform.parent.gameObject.SendMessage("EndAction");
            
            
            
            
            
            
            
            
        }else if(selectedGameObject.name == "tyousin" && TouchMode == switchmode.Began){
            moveon = true;
        }else if(selectedGameObject.name == "tyousin" && TouchMode == switchmode.Moved){
            moveon = true;
        }
        
    }
    /// <summary>
    /// Sets the parent to status 0 and CD to status 2, ends the parent's action, then updates
    /// quests 6 and 9.
    /// </summary>
    void EndAction(){
        
        
        transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);
        GameObject.Find("CD").GetComponent<RoomItemScript>().ChangeStatus(2);
        
        transform.parent.gameObject.SendMessage("EndAction");
        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (6, 2);
        
        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (6, 1);
        GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (9, 1);  
        
    }
    
}

/*
 * Handles item taps for this room with the same rules as the other room handler. An object tagged
 * RoomItem receives StartAction only when one touch both begins and ends on it. A drift of more
 * than 10 world units between press and any move cancels the pending tap. RoomTouchOFF and
 * RoomTouchON pause and resume Update.
 */
using UnityEngine;
public class Room3 : MonoBehaviour
{
    /// <summary>
    /// Object under the finger for the current phase.
    /// </summary>
    GameObject selectedGameObject;
    /// <summary>
    /// Item pressed at Began, compared again at Ended before it fires.
    /// </summary>
    GameObject selectedObj;
    
    enum switchmode{Notouch, Began, Moved, Ended}
    //場所用クリックフラグ
    switchmode TouchMode = switchmode.Notouch;
    public bool RoomTouch;
    /// <summary>
    /// World position of the press, used for the drift check.
    /// </summary>
    Vector2 touchpos;
    void Start()
    {
      RoomTouch = true;
   }
    
    /// <summary>
    /// Stops Update from reading touches until RoomTouchON is received.
    /// </summary>
    void RoomTouchOFF(){
        RoomTouch = false;
    }
    void RoomTouchON(){
        RoomTouch = true;
    }
    
    // Update is called once per frame
    void Update()
    {
        if(Input.touchCount>0 && RoomTouch){
            //タッチ開始
            if( Input.touches[0].phase == TouchPhase.Began ){
                Vector2 Touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint(Touchpoint);
                touchpos = Touchpoint;
                // Cleared on each new press, so a press on empty space leaves nothing pending.
                selectedObj = null;
                if(col)
                {
                    TouchMode = switchmode.Began;
                    selectedGameObject = col.gameObject;
                    touchpos = Touchpoint;
                    SelectObj();
                }else{
                    selectedGameObject = null;
                }
            }
            
            //指、動いた
            if( Input.touches[0].phase == TouchPhase.Moved ){
                Vector2 Touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint(Touchpoint);
                
                // Distance is measured in world units, for example a drift of 12 drops the pending
                // item for the rest of this touch.
                if(selectedObj!=null && Vector2.Distance(touchpos,Touchpoint)>10){
                    selectedObj = null;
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
                if(col)
                {
                    TouchMode = switchmode.Ended;
                    selectedGameObject = col.gameObject;
                    SelectObj();
                }else{
                    selectedGameObject = null;
                }
            }
            
            // Cancelling drops the pending item, so no StartAction follows.
            if( Input.touches[0].phase == TouchPhase.Canceled ){
                selectedObj = null;
                selectedGameObject = null;
                TouchMode = switchmode.Notouch;
            }
        }
    }
    
    /// <summary>
    /// Began records a RoomItem, Ended fires it, and Moved and Notouch do nothing here.
    /// </summary>
    void SelectObj(){
        
        switch(TouchMode){
        case switchmode.Notouch:
            break;
            
        case switchmode.Began:
            if(selectedGameObject.tag == "RoomItem"){
                selectedObj = selectedGameObject;
                Debug.Log("Roomitemon");
            }
            break;
        case switchmode.Moved:
            break;
        case switchmode.Ended:
            if(selectedGameObject.tag == "RoomItem"){
                // The identity check means a release on a different item does nothing. Clearing
                // selectedObj afterwards limits each touch to one StartAction.
                if(selectedGameObject == selectedObj){
                    selectedGameObject.SendMessage("StartAction");
                    selectedObj = null;
                }
            }
            break;	              
        }
    }
}

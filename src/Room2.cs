/*
 * Turns touches into item taps for this room. An object tagged RoomItem receives StartAction only
 * when the touch begins and ends on that same object. Update records the item pressed at Began and
 * drops it if the finger drifts more than 10 world units. At Ended, SelectObj compares the
 * released object with the recorded one. Other objects send RoomTouchOFF and RoomTouchON to pause
 * and resume all of this.
 */
using UnityEngine;
public class Room2 : MonoBehaviour
{
    /// <summary>
    /// Object under the finger for the current phase.
    /// </summary>
    GameObject selectedGameObject;
    /// <summary>
    /// Item pressed at Began; it must still match at Ended for the tap to fire.
    /// </summary>
    GameObject selectedObj;
    
    enum switchmode{Notouch, Began, Moved, Ended}
    //場所用クリックフラグ
    switchmode TouchMode = switchmode.Notouch;
    public bool RoomTouch;
    /// <summary>
    /// World position where the touch began, used for the drift check.
    /// </summary>
    Vector2 touchpos;
    void Start()
    {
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
                // Cleared at every new press, so an item left over from an earlier touch cannot
                // fire.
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
                
                // Both points are in world units. A drift of 12 cancels the tap, and moving back
                // afterwards does not restore it.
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
            
            // A cancelled touch drops the pending item, so no StartAction follows.
            if( Input.touches[0].phase == TouchPhase.Canceled ){
                selectedObj = null;
                selectedGameObject = null;
                TouchMode = switchmode.Notouch;
            }
        }
    }
    /// <summary>
    /// Pauses all touch handling in Update until RoomTouchON is received.
    /// </summary>
    void RoomTouchOFF(){
        RoomTouch = false;
    }
    void RoomTouchON(){
        RoomTouch = true;
    }
    
    /// <summary>
    /// Only Began and Ended do anything; the Moved drift check happens in Update instead.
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
                // Object identity guarantees the press and release were on the same item. After
                // firing, selectedObj is cleared so one touch sends StartAction at most once.
                if(selectedGameObject == selectedObj){
                    selectedGameObject.SendMessage("StartAction");
                    selectedObj = null;
                }
            }
            break;	              
        }
    }
}

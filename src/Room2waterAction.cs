/*
 * Handles picking up an item and leaving the view. ActionStart sends ItemGet with 26 to the object
 * tagged GameSceneController, turns touch on and sends EndAction and then ChangeStatus with 1 to
 * its parent. After that, each frame Update finds the collider under the first touch and records
 * its phase. SelectObj sends EndAction to the parent when a touch starts on an object named
 * Return. ActionEnd switches touch handling off.
 */
using UnityEngine;

public class Room2waterAction : MonoBehaviour {
    enum switchmode{Notouch,Began,Moved,Ended}     //タッチ状態の定義
    switchmode TouchMode;   //タッチ状態
//画像がタッチされているかの判定
    public bool touchok;
//タッチしているオブジェクト
    private GameObject selectedGameObject;
    /// <summary>
    /// This relies on an object tagged GameSceneController being present, because ItemGet is sent
    /// to whatever the tag lookup returns.
    /// </summary>
    public void ActionStart(){
        GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet" , 26);
        touchok = true; 
        transform.parent.gameObject.SendMessage("EndAction");
        transform.parent.gameObject.SendMessage("ChangeStatus" , 1);
    }
    public void ActionEnd(){
        touchok = false;
    }
    void Update () {
        // Only touches[0] is considered. The Stationary phase falls through every branch, keeping
        // the previous selection.
        if (Input.touchCount > 0 && touchok) {
            if (Input.touches[0].phase == TouchPhase.Began) {
                Vector2 pos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint (pos);
                // A miss clears the selection without calling SelectObj, so SelectObj never sees
                // null.
                if (col) {
                    TouchMode = switchmode.Began;
                    selectedGameObject = col.gameObject;
                    SelectObj ();
                } else selectedGameObject = null;
            }else if (Input.touches[0].phase == TouchPhase.Moved) {
                Vector2 pos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint (pos);
                if (col) {
                    TouchMode = switchmode.Moved;
                    selectedGameObject = col.gameObject;
                    SelectObj ();
                } else selectedGameObject = null;
            }else if (Input.touches[0].phase == TouchPhase.Ended) {
                Vector2 pos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint (pos);
                if (col) {
                    TouchMode = switchmode.Ended;
                    selectedGameObject = col.gameObject;
                    SelectObj ();
                } else selectedGameObject = null;
            }else if (Input.touches[0].phase == TouchPhase.Canceled) {
                selectedGameObject = null;
                TouchMode = switchmode.Notouch;
            }
        }
    }
    void SelectObj () {
        // Only the Began frame on Return acts; dragging onto Return or lifting over it is ignored.
        if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began) {
            transform.parent.gameObject.SendMessage("EndAction");
        }
    }
}

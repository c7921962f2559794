/*
 * Runs a pick-up interaction. ActionStart sends ItemGet with 27 to the object tagged
 * GameSceneController, turns touch handling on, then sends EndAction and ChangeStatus with 1 to
 * the parent, in that order. While touchok is true, Update hit-tests the first touch each frame,
 * and SelectObj sends EndAction to the parent when a touch begins on an object named Return.
 * ActionEnd turns touch handling off again.
 */
using UnityEngine;

public class Room2KeyAction : MonoBehaviour {
    enum switchmode{Notouch,Began,Moved,Ended}     //タッチ状態の定義
    switchmode TouchMode;   //タッチ状態
//画像がタッチされているかの判定
    public bool touchok;
//タッチしているオブジェクト
    private GameObject selectedGameObject;
    /// <summary>
    /// An object tagged GameSceneController must exist in the scene, since ItemGet is sent to the
    /// result of that tag lookup.
    /// </summary>
    public void ActionStart(){
        GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet" , 27);
        touchok = true; 
        transform.parent.gameObject.SendMessage("EndAction");
        transform.parent.gameObject.SendMessage("ChangeStatus" , 1);
    }
    public void ActionEnd(){
        touchok = false;
    }
    void Update () {
        // Only the first touch is read. A Stationary phase matches no branch and leaves the last
        // selection and mode as they were.
        if (Input.touchCount > 0 && touchok) {
            if (Input.touches[0].phase == TouchPhase.Began) {
                Vector2 pos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint (pos);
                // With no collider under the point, the selection is cleared and SelectObj is
                // skipped, so SelectObj always receives an object.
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
        // Moved and Ended hits on Return do nothing; only the frame in which the touch begins
        // counts.
        if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began) {
            transform.parent.gameObject.SendMessage("EndAction");
        }
    }
}

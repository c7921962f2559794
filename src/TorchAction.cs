/*
 * Gives the player an item and then waits for a touch on Return. ActionStart sends ItemGet with 7
 * to the object tagged GameSceneController, enables touch and sends EndAction and then
 * ChangeStatus with 1 to the parent. While touch is enabled, Update resolves the first touch to
 * the 2D collider under it and SelectObj ends the action through the parent when a touch begins on
 * Return. ActionEnd disables touch.
 */
using UnityEngine;

public class TorchAction : MonoBehaviour {
    enum switchmode{Notouch,Began,Moved,Ended}     //タッチ状態の定義
    switchmode TouchMode;   //タッチ状態
//画像がタッチされているかの判定
    public bool touchok;
//タッチしているオブジェクト
    private GameObject selectedGameObject;
    /// <summary>
    /// Requires an object tagged GameSceneController in the scene, since the ItemGet message is
    /// sent to the tag lookup's result.
    /// </summary>
    public void ActionStart(){
        GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet" , 7);
        touchok = true; 
        transform.parent.gameObject.SendMessage("EndAction");
        transform.parent.gameObject.SendMessage("ChangeStatus" , 1);
    }
    public void ActionEnd(){
        touchok = false;
    }
    void Update () {
        // Only the first touch matters. A Stationary touch hits no branch, so the previous
        // selection is kept.
        if (Input.touchCount > 0 && touchok) {
            if (Input.touches[0].phase == TouchPhase.Began) {
                Vector2 pos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint (pos);
                // When nothing is under the point the selection is cleared and SelectObj is not
                // called, so it is never handed null.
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
        // Return reacts only on the frame the touch begins, not when the finger drags onto it or
        // lifts off over it.
        if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began) {
            transform.parent.gameObject.SendMessage("EndAction");
        }
    }
}

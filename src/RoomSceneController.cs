/*
 * Turns single-finger taps in the room into StartAction messages on objects tagged RoomItem. A
 * Began touch on a RoomItem remembers it as selectedObj along with the touch point, and an Ended
 * touch over that same object sends StartAction, so a tap must start and finish on one item. Room
 * items pause this handling with RoomTouchOFF while their action is open and resume it with
 * RoomTouchON, both sent by SendMessage.
 */
using UnityEngine;

public class RoomSceneController : MonoBehaviour {
    /// <summary>
    /// タップされたオブジェクト
    /// </summary>
    GameObject selectedGameObject;
    /// <summary>
    /// 状態
    /// </summary>
    enum switchmode
    {
        Notouch,
        Began,
        Moved,
        Ended,
    }

    /// <summary>
    /// タップされた状態
    /// </summary>
    switchmode TouchMode;

    GameObject selectedObj;

    /// <summary>
    /// Gates all of Update; true from Start and flipped by the RoomTouchOFF and RoomTouchON
    /// messages.
    /// </summary>
    bool RoomTouch;
    void Start()
    {
        RoomTouch = true;
    }

    void RoomTouchOFF()
    {
        RoomTouch = false;
    }
    void RoomTouchON()
    {
        RoomTouch = true;
    }

    /// <summary>
    /// World position where the current touch began, used to drop a selection that drags too far.
    /// </summary>
    Vector2 touchpos;

    void Update()
    {
        if (Input.touchCount > 0 && RoomTouch == true)
        {
            //タップされたときの処理
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                //タップされた座標を代入
                Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint(worldPoint);
                // selectedObj is cleared on every new touch, so a press that misses all colliders
                // or hits a non-RoomItem cannot complete an earlier selection.
                touchpos = worldPoint;
                selectedObj = null;
                //オブジェクトに当たったら
                if (col)
                {
                    //扱うステータスを変更
                    TouchMode = switchmode.Began;
                    selectedGameObject = col.gameObject;
                    touchpos = worldPoint;
                    SelectObj();
                }
                //オブジェクトに当たっていなかったら
                else
                {
                    selectedGameObject = null;
                }
            }

            //タップされ動いている時の処理
            if (Input.touches[0].phase == TouchPhase.Moved)
            {
                //タップされた座標を代入
                Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint(worldPoint);

                if (selectedObj != null)
                {
                    // Both points come from ScreenToWorldPoint, so the threshold is in world
                    // units; starting at (0,0) and moving to (8,7) gives about 10.6, which drops
                    // the selection and turns the gesture into a drag.
                    if (Vector2.Distance(touchpos, worldPoint) > 10)
                    {
                        selectedObj = null;
                    }
                }

                //オブジェクトに当たったら
                if (col)
                {

                    //扱うステータスを変更
                    TouchMode = switchmode.Moved;
                    // Moved only updates the hit object; SelectObj does nothing in this mode, so
                    // the selection survives moves within the threshold.
                    selectedGameObject = col.gameObject;

                    SelectObj();

                }
                //オブジェクトに当たっていなかったら
                else
                {
                    selectedGameObject = null;
                }
            }

            //タップが終わったときの処理
            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                //タップされた座標を代入
                Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint(worldPoint);

                //オブジェクトに当たったら
                if (col)
                {
                    //扱うステータスを変更
                    TouchMode = switchmode.Ended;
                    selectedGameObject = col.gameObject;
                    SelectObj();

                }
                //オブジェクトに当たっていなかったら
                else
                {
                    selectedGameObject = null;
                }
            }

            //タップがキャンセルされたときの処理
            if (Input.touches[0].phase == TouchPhase.Canceled)
            {
                selectedObj = null;
                selectedGameObject = null;

                //扱うステータスを変更
                TouchMode = switchmode.Notouch;
            }

        }
    }

    void SelectObj()
    {
        //ステータスにより扱いを変える
        switch (TouchMode)
        {
            //タップされていなかったら
            case switchmode.Notouch:

                break;

            //タップされたタイミングで
            case switchmode.Began:

                if (selectedGameObject.tag == "RoomItem")
                {
                    selectedObj = selectedGameObject;
                }

                break;

            //タップされ動いている最中
            case switchmode.Moved:

                break;

            //タップし終わったタイミングで
            case switchmode.Ended:

                // Both conditions must hold: ending on a different item, or after a drag cleared
                // selectedObj, sends nothing. selectedObj is cleared afterwards so one tap fires
                // one action.
                if (selectedGameObject.tag == "RoomItem"  && selectedGameObject == selectedObj)
                {
                    selectedGameObject.SendMessage("StartAction");
                    selectedObj = null;

                }

                break;
        }
    }

}

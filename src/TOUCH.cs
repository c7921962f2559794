/*
 * Tracks the first touch each frame. Whenever it begins, moves or ends over a 2D collider, the hit
 * object and touch mode are recorded and SelectObj is called, which reads both fields. A touch
 * that misses every collider clears selectedGameObject but leaves TouchMode at its last value, and
 * a canceled touch resets both. No gate flag exists here, so this runs on every frame that has a
 * touch.
 */
using UnityEngine;

public class TOUCH : MonoBehaviour
{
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

    // Update is called once per frame
    void Update()
    {
        // Only touches[0] is read, so further fingers are ignored. Each block tests a different
        // phase, so at most one block runs per frame.
        if (Input.touchCount > 0)
        {
            //タップされたときの処理
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                //タップされた座標を代入
                Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                // When colliders overlap here, OverlapPoint reports just one of them, so a single
                // object is selected per touch.
                Collider2D col = Physics2D.OverlapPoint(worldPoint);

                //オブジェクトに当たったら
                if (col)
                {
                    //扱うステータスを変更
                    TouchMode = switchmode.Began;
                    selectedGameObject = col.gameObject;
                    SelectObj();
                }
                //オブジェクトに当たっていなかったら
                else
                {
                    // A miss leaves TouchMode unchanged, so it still holds the phase of the last
                    // hit.
                    selectedGameObject = null;
                }
            }

            //タップされ動いている時の処理
            if (Input.touches[0].phase == TouchPhase.Moved)
            {
                //タップされた座標を代入
                Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint(worldPoint);

                //オブジェクトに当たったら
                if (col)
                {

                    //扱うステータスを変更
                    TouchMode = switchmode.Moved;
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
                // A canceled touch clears state without a raycast or a SelectObj call.
                selectedGameObject = null;

                //扱うステータスを変更
                TouchMode = switchmode.Notouch;
            }

        }
    }

    void SelectObj()
    {
        if (selectedGameObject == null && TouchMode == switchmode.Notouch)
        {

        }
    }

}

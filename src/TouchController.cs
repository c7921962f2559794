/*
 * Reads the first touch each frame once TouchStart has been called, and raycasts its position into
 * the 2D scene. For each Began, Moved or Ended touch over a collider, it stores the hit object and
 * mode, then calls SelectObj to branch on the mode. Until TouchStart runs, TouchOK keeps its
 * default of false and all input is ignored, and nothing in this class sets it back to false. A
 * canceled touch clears the hit and returns to Notouch without calling SelectObj.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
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

    /// <summary>
    /// Latches on: once true, it stays true for the life of the component.
    /// </summary>
    bool TouchOK;

    /// <summary>
    /// Public entry point other objects call to enable input; calling it again has no further
    /// effect.
    /// </summary>
    public void TouchStart()
    {
        TouchOK = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0 && TouchOK)
        {
            //タップされたときの処理
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                //タップされた座標を代入
                Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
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
                if (selectedGameObject.name == "SampleGameobjectname")
                {
                }
                else if (selectedGameObject.tag == "SampleGameobjecttag")
                {
                }
                break;

            //タップされたタイミングで
            case switchmode.Began:
                break;

            //タップされ動いている最中
            case switchmode.Moved:
                break;

            //タップし終わったタイミングで
            case switchmode.Ended:
                break;
        }
    }
}

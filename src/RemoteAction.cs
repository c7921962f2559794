/*
 * Grants an object in one step. ActionStart sends item number 14 to the object tagged
 * GameSceneController through SendMessage("ItemGet"), then sends EndAction and ChangeStatus(1) to
 * the parent. After that, Update reacts only to a tap that begins on an object named "Return",
 * which sends EndAction again.
 */
using UnityEngine;

public class RemoteAction : MonoBehaviour
{
    private enum switchmode
    {
        Notouch,
        Began,
        Moved,
        Ended,
    }

    /// <summary>
    /// Set from the phase of the touch that last hit a collider; SelectObj reacts only when it is
    /// Began.
    /// </summary>
    private switchmode TouchMode;

    public bool touchok;

    GameObject selectedGameObject;

    public void ActionStart()
    {
        // SendMessage calls ItemGet by name on every MonoBehaviour of the tagged object, so this
        // code never needs the receiver's type; a scene object with that tag must exist.
        GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet", 14);

        touchok = true;
        // touchok is set just before EndAction is sent, so whether touches stay enabled afterwards
        // depends on how the parent handles EndAction.
        transform.parent.gameObject.SendMessage("EndAction");

        transform.parent.gameObject.SendMessage("ChangeStatus", 1);

    }

    public void ActionEnd()
    {
        touchok = false;
    }

    void Update()
    {
        if (Input.touchCount > 0 && touchok)
        {
            // Only the first touch is read; its screen position becomes a world point that is
            // tested against 2D colliders.
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);

                Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);

                if (collider2d)
                {
                    TouchMode = switchmode.Began;
                    selectedGameObject = collider2d.gameObject;

                    SelectObj();
                }
                else
                {
                    selectedGameObject = null;
                }
            }

            if (Input.touches[0].phase == TouchPhase.Moved)
            {
                Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);

                Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);

                if (collider2d)
                {
                    TouchMode = switchmode.Moved;
                    selectedGameObject = collider2d.gameObject;

                    SelectObj();
                }
                else
                {
                    selectedGameObject = null;
                }
            }

            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);

                Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);

                if (collider2d)
                {
                    TouchMode = switchmode.Ended;
                    selectedGameObject = collider2d.gameObject;

                    SelectObj();
                }
                else
                {
                    selectedGameObject = null;
                }
            }

            if (Input.touches[0].phase == TouchPhase.Canceled)
            {
                selectedGameObject = null;

                TouchMode = switchmode.Notouch;
            }
        }
    }
    /*tag　と　GameObjが本当かどうかを調べるそれから動く*/
    void SelectObj()
    {
        if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began)
        {
            this.transform.parent.gameObject.SendMessage("EndAction");
        }
    }
}

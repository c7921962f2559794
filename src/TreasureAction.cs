/*
 * Runs a two-tap sequence on the object named "backgroundT". The first tap counts only while the
 * equipped item number equals itemno. It sets clearok, pops in mojiobj and starts a one-second
 * iTween on this object; when that tween completes, ClearObj shows riter and swaps the background
 * sprite. A second tap, accepted only while riter is visible, calls ItemGet(24) and Itemthrow(23)
 * on the scene controller, sets the parent's status to 0 and hides riter. ActionStart resets
 * clearok, riter and the background, and a "Return" tap sends EndAction at any time.
 */
using UnityEngine;

public class TreasureAction : MonoBehaviour
{
    /// <summary>
    /// The item number that must be equipped for the first tap to count.
    /// </summary>
    public int itemno;

    public GameObject background;

    public GameObject returnobj;

    public GameObject mojiobj;

    public GameObject riter;

    public Sprite[] backsprite;

    private enum switchmode
    {
        Notouch,
        Began,
        Moved,
        Ended,
    }

    private switchmode TouchMode;

    public bool touchok;

    GameObject selectedGameObject;

    /// <summary>
    /// Set by the first accepted tap and cleared only in ActionStart, so the first branch cannot
    /// repeat within one session.
    /// </summary>
    private bool clearok;

    public void ActionStart()
    {
        touchok = true;
        clearok = false;

        background.GetComponent<SpriteRenderer>().sprite = backsprite[0];

        riter.SetActive(false);
    }

    public void ActionEnd()
    {
        touchok = false;
    }

    void Update()
    {
        if (Input.touchCount > 0 && touchok)
        {

            //TOUCH BEGAN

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

            //TOUCH MOVED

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

            //TOUCH ENDED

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

            //TOUCH CANCELED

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
        // Every branch requires TouchMode Began, so Moved and Ended hits change nothing.
        if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began)
        {
            this.transform.parent.gameObject.SendMessage("EndAction");
        }
        else if (selectedGameObject.name == "backgroundT" && TouchMode == switchmode.Began && SaveData.Load.EquipItemNo == itemno && !clearok)
        {
            clearok = true;

           // ClearObj is called on this object when the one-second tween completes; until then
           // riter stays hidden, and taps on backgroundT match no branch.
           iTween.ScaleTo(this.gameObject, iTween.Hash("time",1.0f,"oncomplete","ClearObj"));

            mojiobj.SetActive(true);

            // mojiobj grows from zero to its current scale over half a second.
            iTween.ScaleFrom(mojiobj, iTween.Hash("x", 0, "y", 0, "time", 0.5f));

        }else if(selectedGameObject.name == "backgroundT" && TouchMode == switchmode.Began && clearok && riter.activeInHierarchy)
        {
            // Reached only after ClearObj has shown riter; hiding riter below keeps this branch
            // from running twice.
            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().ItemGet(24);
            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().Itemthrow(23);
            this.transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);
            riter.SetActive(false);

            Debug.Log("hiraita!");

            //アイテムゲット
            //アイテムはなくなる
            //riterがfalse
        }
    }

    void ClearObj()
    {
        // Activating riter is what enables the second tap branch in SelectObj.
        riter.SetActive(true);
        background.GetComponent<SpriteRenderer>().sprite = backsprite[1];
    }
}

/*
 * Runs a timing puzzle on four sprites. Touching one of the "Poster03"-tagged objects in greenobjs
 * starts a stopwatch shown on countobj. Releasing the finger while the elapsed time falls in that
 * sprite's one-second window lights the sprite up. ActionStart must run first, because it builds
 * the times and greenon arrays that Update reads; until then, and after ActionEnd clears touchok,
 * Update ignores touches. Once all four sprites are lit, the code sets entry 26 of
 * SaveData.Load.FlagData, shows niceobj and sets the parent's RoomItemScript status to 1.
 */
using UnityEngine;

public class Poster03Action : MonoBehaviour
{
    public GameObject niceobj;

    private enum switchmode
    {
        Notouch,
        Began,
        Moved,
        Ended,
    }

    /// <summary>
    /// Holds the phase of the touch that last hit a collider; SelectObj acts only when it is Began,
    /// so Moved and Ended hits just update selectedGameObject.
    /// </summary>
    private switchmode TouchMode;

    public bool touchok;

    GameObject selectedGameObject;

    public GameObject countobj;

    public GameObject[] greenobjs;

    private float nowtime;

    /// <summary>
    /// Target seconds per sprite, in the same order as greenobjs and greenon.
    /// </summary>
    private float[] times;

    /// <summary>
    /// Which sprites are lit; the all-clear check compares its true count with 4.
    /// </summary>
    private bool[] greenon;

    /// <summary>
    /// Once the first Poster03 touch sets it, it stays true until ActionStart runs again, so time
    /// keeps adding up on every later touch frame.
    /// </summary>
    private bool touchon;

    /// <summary>
    /// Index of the sprite touched most recently, used for times, greenobjs and greenon; it starts
    /// at 0.
    /// </summary>
    private int selectobjno;

    public void ActionStart()
    {
        touchok = true;

        touchon = false;

        nowtime = 0;

        selectobjno = 0;

        // Each window is [t, t+1). For greenobjs[1] the release must come between 9.0 and just
        // under 10.0 seconds, while the counter reads 9.
        times = new float[] { 2f, 9f, 8f, 5f };

        greenon = new bool[] {false, false, false, false};

        for (int i = 0; i < greenobjs.Length; i++)
        {
            // Alpha 0 hides every sprite; a timed release sets its alpha back to 1.
            greenobjs[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        }
        countobj.GetComponent<TextMesh>().text = ""  + (int)nowtime;
    }

    public void ActionEnd()
    {
        touchok = false;
    }

    void Update()
    {
        if (Input.touchCount > 0 && touchok)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                countobj.GetComponent<TextMesh>().text = "" + (int)nowtime;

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

            // Time advances only inside this touch block, so the stopwatch pauses while no finger
            // is down and resumes at the next touch unless a new Poster03 touch resets it.
            if (touchon)
            {
                nowtime += Time.deltaTime;
                countobj.GetComponent<TextMesh>().text = "" + (int)nowtime;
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

                Debug.Log(nowtime);

                // Compares the stopwatch value from the frame the finger lifts, wherever it lifts.
                if(nowtime >= times[selectobjno] && nowtime < times[selectobjno] + 1)
                {
                    Debug.Log("OK");

                    greenobjs[selectobjno].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);

                    greenon[selectobjno] = true;
                }

                int greencount = 0;

                for(int i = 0; i < greenon.Length; i++)
                {
                    if (greenon[i])
                        greencount++;
                }

                // Once all four are lit, this branch repeats on every later release.
                if(greencount == 4)
                {
                    Debug.Log("clear");
                    niceobj.SetActive(true);
                    SaveData.Load.FlagData[26] = true;
                    transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(1);
                }

                countobj.GetComponent<TextMesh>().text = "" + (int)nowtime;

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

                // A cancelled touch zeroes the time but leaves touchon set.
                nowtime = 0;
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
        else if(selectedGameObject.tag == "Poster03" && TouchMode == switchmode.Began)
        {
            // A Poster03 object outside greenobjs leaves selectobjno unchanged but still restarts
            // the stopwatch.
            if(selectedGameObject == greenobjs[0])
            {
                selectobjno = 0;

            }else if(selectedGameObject == greenobjs[1])
            {
                selectobjno = 1;
            }
            else if (selectedGameObject == greenobjs[2])
            {
                selectobjno = 2;
            }
            else if (selectedGameObject == greenobjs[3])
            {
                selectobjno = 3;
            }

            Debug.Log(selectobjno);

            // This runs before the touchon block in the same Update, so the first frame already
            // adds its deltaTime.
            touchon = true;

            nowtime = 0;

        }
    }
}

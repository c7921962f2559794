/*
 * Runs a two-stage minigame that starts only while SaveData.Load.EquipItemNo is 14; otherwise
 * ActionStart sends EndAction to the parent at once. In stage 1, heads fall one at a time, and the
 * player taps "PCButton" objects to slide the cart under each head; one miss ends the game, and
 * ten catches move on. In stage 2, each keobjs hair gets a number of pulls and a twenty-second
 * countdown runs; a touch that begins on a hair removes one pull when it ends. The stages are
 * chained through iTween oncomplete callbacks that name methods of this object, so banner
 * animations decide when each phase begins, and the Stage and touch flags decide which taps count.
 */
using UnityEngine;

public class TVAction : MonoBehaviour
{
    public GameObject textobj;

    public GameObject head;

    public GameObject stage1all;

    public GameObject stage2all;

    public GameObject cart;

    public GameObject background;

    public GameObject countobj;

    public GameObject returnobj;

    public GameObject vsimage;

    public GameObject[] keobjs;

    public Sprite[] backsprite;

    public Sprite[] headsprite;

    public Sprite[] textspreite;

    /// <summary>
    /// True only while heads are falling; SelectObj requires it before moving the cart.
    /// </summary>
    private bool Stage1on;

    /// <summary>
    /// Blocks a new cart move until the current one finishes and Touchokstage1 sets it again.
    /// </summary>
    private bool stage1touchok;

    private bool Stage2on;

    /// <summary>
    /// Set by Stage2OK after the start banner has grown, so hairs cannot be picked during the
    /// intro.
    /// </summary>
    private bool stage2touchok;

    /// <summary>
    /// Drives the countdown in Update; cleared on timeout and when the last hair is removed.
    /// </summary>
    private bool timecounton;

    /// <summary>
    /// Heads caught so far; reaching 10 ends stage 1.
    /// </summary>
    private int Stage1count;

    /// <summary>
    /// Pulls left per hair, indexed like keobjs.
    /// </summary>
    private int[] kehp;

    private float timecount = 15f;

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
    /// The hair picked by the current touch's Began; the pull is applied to it on release.
    /// </summary>
    GameObject kenukiobj;

    public void ActionStart()
    {
        touchok = true;

        // Any other equipped item sends EndAction right away and nothing else starts.
        if (SaveData.Load.EquipItemNo == 14)
        {
            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().HomeChange();

            textobj.SetActive(true);

            Stage1count = 0;

            Stage1on = false;

            stage1touchok = false;

            stage2touchok = false;

            stage1all.SetActive(false);

            stage2all.SetActive(false);

            background.GetComponent<SpriteRenderer>().sprite = backsprite[0];

            textobj.GetComponent<SpriteRenderer>().sprite = textspreite[0];

            // iTween.ScaleFrom jumps to the given scale and animates back to the current one, so
            // the scale is reset to 1 first to make the banner grow from 0 to full size.
            textobj.transform.localScale = new Vector2(1f, 1f);
            // After a 1 second delay the banner grows for 1 second, so its oncomplete starts stage
            // 1 about two seconds after ActionStart.
            iTween.ScaleFrom(textobj, iTween.Hash("delay", 1f, "x", 0, "y", 0, "time", 1f, "oncomplete", "Stage1Start", "oncompletetarget", this.gameObject));

            vsimage.SetActive(true);
            // A 0.01 second fade sets full opacity at once; the second fade then clears it while
            // the banner grows.
            iTween.FadeTo(vsimage, iTween.Hash("a", 1, "time", 0.01f));
            iTween.FadeTo(vsimage, iTween.Hash("delay", 1f, "a", 0, "time", 1f));
        }
        else
        {
            transform.parent.gameObject.SendMessage("EndAction");
        }
    }

    public void ActionEnd()
    {
        touchok = false;
    }

    /*指示が出て頭を選んでくださいを開始する*/
    void Stage1Start()
    {
        vsimage.SetActive(false);

        Stage1on = true;
        textobj.transform.localScale = new Vector2(1f, 1f);

        textobj.SetActive(false);

        stage2all.SetActive(false);

        stage1all.SetActive(true);

        stage1touchok = true;

        head.SetActive(true);

        head.transform.localScale = new Vector2(1f, 1f);

        // The first head always starts at x 250, while the cart starts at x -250.
        head.transform.position = new Vector2(250f, 300f);

        cart.transform.position = new Vector2(-250f, cart.transform.position.y);

        head.GetComponent<SpriteRenderer>().sprite = headsprite[0];

        // The head falls at constant speed to the cart's height, then NextHead decides whether it
        // was caught.
        iTween.MoveTo(head, iTween.Hash("y", cart.transform.position.y, "time", 4f, "oncomplete", "NextHead", "oncompletetarget", this.gameObject,"easetype",iTween.EaseType.linear));

        // Three full turns per fall; the rotation always lasts 4 seconds, even on 2 second drops.
        iTween.RotateTo(head, iTween.Hash("z",1080f,"time",4f,"easetype", iTween.EaseType.linear));
    }

    /*次の頭を出したり文章を変えたり終了したり*/
    void NextHead()
    {
        // A catch needs the cart's x to equal the head's x exactly, which holds when the cart's
        // last move ended at the same x the head was placed at.
        if (cart.transform.position.x == head.transform.position.x) 
        {
            Stage1count++;

            Vector2[] pos = new Vector2[] { new Vector2(-250f, 300f), new Vector2(-150, 300), new Vector2(-50, 300), new Vector2(50, 300), new Vector2(150, 300), new Vector2(250, 300) };

            // Counting from zero, the tenth catch makes Stage1count 10 and skips this branch, so
            // ten heads fall in all.
            if (Stage1count < 10) 
            {
                // The next head appears at one of six columns 100 units apart, from -250 to 250,
                // at height 300.
                head.transform.position = pos[Random.Range(0, pos.Length)];
                
                // The heads dropped after the 3rd and 9th catches use the second sprite and fall
                // in 2 seconds instead of 4.
                if (Stage1count == 3 || Stage1count == 9)
                {
                    head.GetComponent<SpriteRenderer>().sprite = headsprite[1];

                    iTween.MoveTo(head, iTween.Hash("y", cart.transform.position.y, "time", 2f, "oncomplete", "NextHead", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));

                    iTween.RotateTo(head, iTween.Hash("z", 1080f, "time", 4f, "easetype", iTween.EaseType.linear));
                }
                else
                {
                    head.GetComponent<SpriteRenderer>().sprite = headsprite[0];

                    iTween.MoveTo(head, iTween.Hash("y", cart.transform.position.y, "time", 4f, "oncomplete", "NextHead", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));

                    iTween.RotateTo(head, iTween.Hash("z", 1080f, "time", 4f, "easetype", iTween.EaseType.linear));
                }
            } 
            else 
            {
                Debug.Log("stage1gameclear");
                textobj.SetActive(true);

                textobj.transform.localScale = new Vector2(1f, 1f);
                textobj.GetComponent<SpriteRenderer>().sprite = textspreite[1];
                // Stage 2 starts only after this banner has grown.
                iTween.ScaleFrom(textobj, iTween.Hash("x", 0, "y", 0, "time", 1f, "oncomplete", "Stage2Start", "oncompletetarget", this.gameObject));
            }

        } else {
            Debug.Log ("gameover");
            textobj.SetActive(true);

            textobj.transform.localScale = new Vector2(1f, 1f);
            textobj.GetComponent<SpriteRenderer>().sprite = textspreite[2];
            // GameOver waits for the 2 second banner, while the head moves to the world origin and
            // grows fivefold.
            iTween.ScaleFrom(textobj, iTween.Hash("x", 0, "y", 0, "time", 2f, "oncomplete", "GameOver", "oncompletetarget", this.gameObject));

            iTween.MoveTo(head,iTween.Hash("x",0,"y",0,"time",1f));
            iTween.ScaleTo(head, iTween.Hash("x", 5f, "y", 5f, "time", 1f));
        }
    }

    /*けめけめ開始*/
    void Stage2Start()
    {
        Stage1on = false;

        Stage2on = true;

        Debug.Log("StageStart");

        stage1all.SetActive(false);

        stage2all.SetActive(true);

        textobj.SetActive(false);

        background.GetComponent<SpriteRenderer>().sprite = backsprite[1];

        /*体力を決める*/

        kehp = new int[keobjs.Length];

        // Every hair is reactivated, so a new round starts complete. hair0 needs one pull, hair1
        // two and hair2 three. Any other name keeps 0, and its first pull removes it, since 0 - 1
        // is already at or below 0.
        for (int i = 0; i < kehp.Length; i++) 
        {
            keobjs[i].SetActive(true);

            if (keobjs[i].name == "hair0") 
            {
                kehp[i] = 1;
            } 
            else if (keobjs[i].name == "hair1") 
            {
                kehp[i] = 2;
            } 
            else if (keobjs[i].name == "hair2") 
            {
                kehp[i] = 3;
            }

        }

        /*時間を設定*/

        timecount = 20f;

        // Stage 2 always gets 20 seconds, whatever remained in timecount.
        countobj.GetComponent<TextMesh>().text = "Count:" + (int)timecount;

        textobj.SetActive(true);

        textobj.transform.localScale = new Vector2(1f, 1f);
        textobj.GetComponent<SpriteRenderer>().sprite = textspreite[0];
        // Touches and the countdown begin only when this banner finishes, in Stage2OK.
        iTween.ScaleFrom(textobj, iTween.Hash("x", 0, "y", 0, "time", 1f, "oncomplete", "Stage2OK", "oncompletetarget", this.gameObject));

    }

    /*タッチできるように*/
    void Stage2OK()
    {
        textobj.SetActive(false);
        stage2touchok = true;
        timecounton = true;
    }

    void Update()
    {
        /*タイマー設定*/
        if(timecounton)
        {
            // The cast truncates toward zero, so 19.4 shows as 19 and the display reads 0 during
            // the last second.
            timecount -= Time.deltaTime;
            countobj.GetComponent<TextMesh>().text = "Count:" + (int)timecount;
            // Clearing Stage2on stops further pulls at once, while GameOver runs after the 2
            // second banner.
            if (timecount < 0f) 
            {
                Debug.Log("GameOver");
                timecounton = false;
                Stage2on = false;
                textobj.SetActive(true);
                textobj.transform.localScale = new Vector2(1f, 1f);
                textobj.GetComponent<SpriteRenderer>().sprite = textspreite[2];
                iTween.ScaleFrom(textobj, iTween.Hash("x", 0, "y", 0, "time", 2f, "oncomplete", "GameOver", "oncompletetarget", this.gameObject));

            }
        }

        if (Input.touchCount > 0 && touchok)
        {

            //TOUCH BEGAN

            if (Input.touches[0].phase == TouchPhase.Began)
            {
                // Each new touch forgets the previous pick, so only a hair picked by this touch's
                // Began is pulled.
                kenukiobj = null;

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

                // The pull counts wherever the finger lifts, as long as the touch began on a hair.
                if (kenukiobj != null && Stage2on) 
                {
                    int no = 0;

                    // The loop keeps the last match; with no match, index 0 is used.
                    for(int i = 0; i < keobjs.Length; i++)
                    {
                        if(keobjs[i] == kenukiobj)
                        {
                            no = i;
                        }
                    }

                    kehp[no]--;

                    if (kehp[no] <= 0) 
                    {
                        // The hair is removed only after its 0.3 second shake, when iTween calls
                        // KEnuke and passes the hair as the parameter.
                        iTween.ShakeScale(keobjs[no],iTween.Hash("x", 1, "y", 1, "time", 0.3f, "oncomplete", "KEnuke", "oncompletetarget", this.gameObject, "oncompleteparams", keobjs[no]));
                    } 
                    else 
                    {
                        iTween.ShakeScale(keobjs[no],iTween.Hash("x", 1, "y", 1,"time",0.3f));
                    }



                    kenukiobj = null;
                }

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
    /*けぬき終了*/
    void KEnuke(GameObject nukeruke)
    {
        nukeruke.SetActive(false);

        int no = 0;

        for (int i = 0; i < keobjs.Length; i++) 
        {
            // The hair passed in is already hidden, so a count of zero means it was the last one.
            if (keobjs[i].activeInHierarchy) 
            {
                no++;
            }
        }

        if (no == 0)
        {
            timecounton = false;
            Debug.Log("GameClear");
            textobj.SetActive(true);
            textobj.transform.localScale = new Vector2(1f, 1f);
            textobj.GetComponent<SpriteRenderer>().sprite = textspreite[1];
            // Stops the timer but leaves Stage2on set; CloearScene runs once the banner has grown.
            iTween.ScaleFrom(textobj, iTween.Hash("x", 0, "y", 0, "time", 1f, "oncomplete", "CloearScene", "oncompletetarget", this.gameObject));
            // Sent at once, before the banner finishes.
            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().QuestChange(7, 2);

        }
    }

    /*tag　と　GameObjが本当かどうかを調べるそれから動く*/
    void SelectObj()
    {
        // Return works in both stages; it sends EndAction, then calls HomeChange, the same
        // controller call that ActionStart makes.
        if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began)
        {
            this.transform.parent.gameObject.SendMessage("EndAction");

            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().HomeChange();
        }
        else if (selectedGameObject.tag == "PCButton" &&TouchMode == switchmode.Began && Stage1on && stage1touchok)
        {
            stage1touchok = false;

            // The travel time is distance / 200, a speed of 200 units per second. With the cart at
            // x -250 and a button at x 150 on the same height, the move takes 2 seconds. A height
            // difference adds to the distance but not to the path.
            float distance = Vector2.Distance(cart.transform.position, selectedGameObject.transform.position);

            iTween.MoveTo(cart, iTween.Hash("x", selectedGameObject.transform.position.x, "time", distance / 200, "oncomplete", "Touchokstage1", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));

        }
        else if(selectedGameObject.tag == "KEOBJ" && TouchMode == switchmode.Began && Stage2on  && stage2touchok)
        {
            // Only remembers the hair; the pull is applied when the touch ends.
            kenukiobj = selectedGameObject;
        }
    }

    /*GameOverして終了*/
    void GameOver()
    {
        // Both failure paths, a missed head and the timeout, end here.
        GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().HomeChange();
        transform.parent.gameObject.SendMessage("EndAction");
    }

    void CloearScene()
    {
        Debug.Log("itemget");

        // Needs a scene object named "KeyTV" that carries RoomItemScript.
        GameObject.Find("KeyTV").GetComponent<RoomItemScript>().ChangeStatus(2);

        transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(0);

        // returnobj appears only after the clear.
        returnobj.SetActive(true);
    }

    void Touchokstage1()
    {
        stage1touchok = true;
    }

}

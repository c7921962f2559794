/*
 * Runs a connect-the-dots unlock puzzle over buttons at indices 0 to 8. Dragging a touch from one
 * button onto another lights the SmartPhoneLine object for that pair, and firstObj tracks the last
 * button reached so that each new button extends the stroke. On release, Update checks that
 * exactly eight lines are lit and that they form one required set. On success it sets Clearok, and
 * one second later, through an iTween callback, Clear1 updates the quest, shows CrearImage and
 * saves FlagData[0]. A wrong pattern or a canceled touch clears every line. ActionStart reads the
 * same saved flag to show either the buttons or the finished image.
 */
using UnityEngine;

public class SmartPhoneAction : MonoBehaviour {
    enum switchmode{Notouch,Began,Moved,Ended}     //タッチ状態の定義
    switchmode TouchMode;   //タッチ状態
    /// <summary>
    /// SelectObj matches buttons by reference against the fixed indices 0 to 8, so the inspector
    /// order decides which pair lights which line. Each button must also carry the SmartPhoneButton
    /// tag to be drawn through.
    /// </summary>
    public GameObject[] SmartPhoneButton;
    /// <summary>
    /// SelectObj uses indices 0 to 27. The release check counts every active entry in the whole
    /// array, so any extra active element here stops the count from being exactly eight.
    /// </summary>
    public GameObject[] SmartPhoneLine;
    /// <summary>
    /// Clear1 shows this after a solve, and ActionStart shows it when the saved flag says the
    /// puzzle was already solved.
    /// </summary>
    public GameObject CrearImage;
//画像がタッチされているかの判定
    public bool touchok;
    /// <summary>
    /// Set once the right pattern is released. From then on SelectObj draws no more segments and a
    /// release is not checked again, even while the clear tween is still running.
    /// </summary>
    private bool Clearok;
//タッチしているオブジェクト
    private GameObject selectedGameObject;
    /// <summary>
    /// This is the last button the current stroke reached. It stays null until the first Moved
    /// frame over a button, and is reset after a wrong pattern, a canceled touch or Clear1.
    /// </summary>
    private GameObject firstObj;

    /// <summary>
    /// Both branches enable touch so that Return works either way. With FlagData[0] already set the
    /// buttons are deactivated, which leaves no button colliders for a stroke to hit.
    /// </summary>
    public void ActionStart(){
        if(!SaveData.Load.FlagData[0]){
            touchok = true; 
            for(int i = 0 ; i < SmartPhoneButton.Length ; i++){
                SmartPhoneButton[i].SetActive(true);
            }
        }else{
            touchok = true; 
            CrearImage.SetActive(true);
            for(int i = 0 ; i < SmartPhoneButton.Length ; i++){
                SmartPhoneButton[i].SetActive(false);
            }
        }

    }
    public void ActionEnd(){
        touchok = false;
    }
    void Update () {
        if (Input.touchCount > 0 && touchok) {
            if (Input.touches[0].phase == TouchPhase.Began) {
                Vector2 pos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
                Collider2D col = Physics2D.OverlapPoint (pos);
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
            }else if (Input.touches[0].phase == TouchPhase.Ended && !Clearok) {
                int num = 0;
                // The count runs over the whole array, not just the lines the pair table can
                // light.
                for(int i = 0 ; i < SmartPhoneLine.Length ; i++){
                    if(SmartPhoneLine[i].activeInHierarchy){
                        num++;
                    }
                }
                if(num == 8 && SmartPhoneLine[14].activeInHierarchy && SmartPhoneLine[10].activeInHierarchy && SmartPhoneLine[15].activeInHierarchy && SmartPhoneLine[11].activeInHierarchy && SmartPhoneLine[16].activeInHierarchy && SmartPhoneLine[23].activeInHierarchy && SmartPhoneLine[4].activeInHierarchy && SmartPhoneLine[5].activeInHierarchy){
                    Clearok = true;
                    Debug.Log("sekeikai");
                    // Clear1 runs from the tween's oncomplete one second later. Clearok is set
                    // first, so any Moved frames in the meantime draw nothing more.
                    iTween.ScaleTo(gameObject , iTween.Hash("time" , 1f , "oncomplete" , "Clear1"));
                }else{
                    Debug.Log("shippai");
                    // A wrong pattern wipes every segment and forgets the last button, so the next
                    // stroke starts from scratch.
                    for(int i = 0 ; i < SmartPhoneLine.Length ; i++){
                        SmartPhoneLine[i].SetActive(false);
                    }
                    firstObj = null;
                }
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
                // A canceled touch clears the drawn segments and forgets the last dot, as a wrong
                // pattern does.
                for(int i = 0 ; i < SmartPhoneLine.Length ; i++){
                    SmartPhoneLine[i].SetActive(false);
                }
                firstObj = null;
            }
        }
    }
    /// <summary>
    /// Update calls this only with a non-null selectedGameObject. Moved frames over a tagged button
    /// draw segments while the puzzle is unsolved. A Began touch on an object named Return sends
    /// EndAction to the parent. Every other case only logs, including a Began touch on a button,
    /// which does not set the anchor.
    /// </summary>
    void SelectObj () {
        Debug.Log(selectedGameObject);
        if(TouchMode == switchmode.Moved && selectedGameObject.tag == "SmartPhoneButton" && !Clearok){
            // The first button of a stroke only becomes the anchor. No line lights until the
            // finger reaches a different button.
            if(firstObj == null){
                firstObj = selectedGameObject;
            }
            if(firstObj != null && selectedGameObject != firstObj){
                if(firstObj == SmartPhoneButton[0] && selectedGameObject == SmartPhoneButton[1]){
                    SmartPhoneLine[0].SetActive(true);
                }else if(firstObj == SmartPhoneButton[1] && selectedGameObject == SmartPhoneButton[2]){
                    SmartPhoneLine[1].SetActive(true);
                }else if(firstObj == SmartPhoneButton[3] && selectedGameObject == SmartPhoneButton[4]){
                    SmartPhoneLine[2].SetActive(true);
                }else if(firstObj == SmartPhoneButton[4] && selectedGameObject == SmartPhoneButton[5]){
                    SmartPhoneLine[3].SetActive(true);
                }else if(firstObj == SmartPhoneButton[6] && selectedGameObject == SmartPhoneButton[7]){
                    SmartPhoneLine[4].SetActive(true);
                }else if(firstObj == SmartPhoneButton[7] && selectedGameObject == SmartPhoneButton[8]){
                    SmartPhoneLine[5].SetActive(true);
                }else if(firstObj == SmartPhoneButton[0] && selectedGameObject == SmartPhoneButton[4]){
                    SmartPhoneLine[6].SetActive(true);
                }else if(firstObj == SmartPhoneButton[1] && selectedGameObject == SmartPhoneButton[5]){
                    SmartPhoneLine[7].SetActive(true);
                }else if(firstObj == SmartPhoneButton[3] && selectedGameObject == SmartPhoneButton[7]){
                    SmartPhoneLine[8].SetActive(true);
                }else if(firstObj == SmartPhoneButton[4] && selectedGameObject == SmartPhoneButton[8]){
                    SmartPhoneLine[9].SetActive(true);
                }else if(firstObj == SmartPhoneButton[1] && selectedGameObject == SmartPhoneButton[3]){
                    SmartPhoneLine[10].SetActive(true);
                }else if(firstObj == SmartPhoneButton[2] && selectedGameObject == SmartPhoneButton[4]){
                    SmartPhoneLine[11].SetActive(true);
                }else if(firstObj == SmartPhoneButton[4] && selectedGameObject == SmartPhoneButton[6]){
                    SmartPhoneLine[12].SetActive(true);
                }else if(firstObj == SmartPhoneButton[5] && selectedGameObject == SmartPhoneButton[7]){
                    SmartPhoneLine[13].SetActive(true);
                }else if(firstObj == SmartPhoneButton[0] && selectedGameObject == SmartPhoneButton[3]){
                    SmartPhoneLine[14].SetActive(true);
                }else if(firstObj == SmartPhoneButton[1] && selectedGameObject == SmartPhoneButton[4]){
                    SmartPhoneLine[15].SetActive(true);
                }else if(firstObj == SmartPhoneButton[2] && selectedGameObject == SmartPhoneButton[5]){
                    SmartPhoneLine[16].SetActive(true);
                }else if(firstObj == SmartPhoneButton[3] && selectedGameObject == SmartPhoneButton[6]){
                    SmartPhoneLine[17].SetActive(true);
                }else if(firstObj == SmartPhoneButton[4] && selectedGameObject == SmartPhoneButton[7]){
                    SmartPhoneLine[18].SetActive(true);
                }else if(firstObj == SmartPhoneButton[5] && selectedGameObject == SmartPhoneButton[8]){
                    SmartPhoneLine[19].SetActive(true);
                }
                if(firstObj == SmartPhoneButton[1] && selectedGameObject == SmartPhoneButton[0]){
                    SmartPhoneLine[0].SetActive(true);
                }else if(firstObj == SmartPhoneButton[2] && selectedGameObject == SmartPhoneButton[1]){
                    SmartPhoneLine[1].SetActive(true);
                }else if(firstObj == SmartPhoneButton[4] && selectedGameObject == SmartPhoneButton[3]){
                    SmartPhoneLine[2].SetActive(true);
                }else if(firstObj == SmartPhoneButton[5] && selectedGameObject == SmartPhoneButton[4]){
                    SmartPhoneLine[3].SetActive(true);
                }else if(firstObj == SmartPhoneButton[7] && selectedGameObject == SmartPhoneButton[6]){
                    SmartPhoneLine[4].SetActive(true);
                }else if(firstObj == SmartPhoneButton[8] && selectedGameObject == SmartPhoneButton[7]){
                    SmartPhoneLine[5].SetActive(true);
                }else if(firstObj == SmartPhoneButton[4] && selectedGameObject == SmartPhoneButton[0]){
                    SmartPhoneLine[6].SetActive(true);
                }else if(firstObj == SmartPhoneButton[5] && selectedGameObject == SmartPhoneButton[1]){
                    SmartPhoneLine[7].SetActive(true);
                }else if(firstObj == SmartPhoneButton[7] && selectedGameObject == SmartPhoneButton[3]){
                    SmartPhoneLine[8].SetActive(true);
                }else if(firstObj == SmartPhoneButton[8] && selectedGameObject == SmartPhoneButton[4]){
                    SmartPhoneLine[9].SetActive(true);
                }else if(firstObj == SmartPhoneButton[3] && selectedGameObject == SmartPhoneButton[1]){
                    SmartPhoneLine[10].SetActive(true);
                }else if(firstObj == SmartPhoneButton[4] && selectedGameObject == SmartPhoneButton[2]){
                    SmartPhoneLine[11].SetActive(true);
                }else if(firstObj == SmartPhoneButton[6] && selectedGameObject == SmartPhoneButton[4]){
                    SmartPhoneLine[12].SetActive(true);
                }else if(firstObj == SmartPhoneButton[7] && selectedGameObject == SmartPhoneButton[5]){
                    SmartPhoneLine[13].SetActive(true);
                }else if(firstObj == SmartPhoneButton[3] && selectedGameObject == SmartPhoneButton[0]){
                    SmartPhoneLine[14].SetActive(true);
                }else if(firstObj == SmartPhoneButton[4] && selectedGameObject == SmartPhoneButton[1]){
                    SmartPhoneLine[15].SetActive(true);
                }else if(firstObj == SmartPhoneButton[5] && selectedGameObject == SmartPhoneButton[2]){
                    SmartPhoneLine[16].SetActive(true);
                }else if(firstObj == SmartPhoneButton[6] && selectedGameObject == SmartPhoneButton[3]){
                    SmartPhoneLine[17].SetActive(true);
                }else if(firstObj == SmartPhoneButton[7] && selectedGameObject == SmartPhoneButton[4]){
                    SmartPhoneLine[18].SetActive(true);
                }else if(firstObj == SmartPhoneButton[8] && selectedGameObject == SmartPhoneButton[5]){
                    SmartPhoneLine[19].SetActive(true);
                }else if(firstObj == SmartPhoneButton[0] && selectedGameObject == SmartPhoneButton[5]){
                    SmartPhoneLine[20].SetActive(true);
                }else if(firstObj == SmartPhoneButton[3] && selectedGameObject == SmartPhoneButton[8]){
                    SmartPhoneLine[21].SetActive(true);
                }else if(firstObj == SmartPhoneButton[3] && selectedGameObject == SmartPhoneButton[2]){
                    SmartPhoneLine[22].SetActive(true);
                }else if(firstObj == SmartPhoneButton[6] && selectedGameObject == SmartPhoneButton[5]){
                    SmartPhoneLine[23].SetActive(true);
                }else if(firstObj == SmartPhoneButton[1] && selectedGameObject == SmartPhoneButton[6]){
                    SmartPhoneLine[24].SetActive(true);
                }else if(firstObj == SmartPhoneButton[2] && selectedGameObject == SmartPhoneButton[7]){
                    SmartPhoneLine[25].SetActive(true);
                }else if(firstObj == SmartPhoneButton[0] && selectedGameObject == SmartPhoneButton[7]){
                    SmartPhoneLine[26].SetActive(true);
                }else if(firstObj == SmartPhoneButton[1] && selectedGameObject == SmartPhoneButton[8]){
                    SmartPhoneLine[27].SetActive(true);
                }else if(firstObj == SmartPhoneButton[5] && selectedGameObject == SmartPhoneButton[0]){
                    SmartPhoneLine[20].SetActive(true);
                }else if(firstObj == SmartPhoneButton[8] && selectedGameObject == SmartPhoneButton[3]){
                    SmartPhoneLine[21].SetActive(true);
                }else if(firstObj == SmartPhoneButton[2] && selectedGameObject == SmartPhoneButton[3]){
                    SmartPhoneLine[22].SetActive(true);
                }else if(firstObj == SmartPhoneButton[5] && selectedGameObject == SmartPhoneButton[6]){
                    SmartPhoneLine[23].SetActive(true);
                }else if(firstObj == SmartPhoneButton[6] && selectedGameObject == SmartPhoneButton[1]){
                    SmartPhoneLine[24].SetActive(true);
                }else if(firstObj == SmartPhoneButton[7] && selectedGameObject == SmartPhoneButton[2]){
                    SmartPhoneLine[25].SetActive(true);
                }else if(firstObj == SmartPhoneButton[7] && selectedGameObject == SmartPhoneButton[0]){
                    SmartPhoneLine[26].SetActive(true);
                }else if(firstObj == SmartPhoneButton[8] && selectedGameObject == SmartPhoneButton[1]){
                    SmartPhoneLine[27].SetActive(true);
                }

                // The anchor moves on even when the pair lit no line, so the next segment starts
                // from this button. Passing over empty space or a collider without the tag leaves
                // the anchor where it was.
                firstObj = selectedGameObject;
            }
        }else if (selectedGameObject.name == "Return" && TouchMode == switchmode.Began) {
            transform.parent.gameObject.SendMessage("EndAction");
        }
    }
    /// <summary>
    /// Called by name from the tween's oncomplete. It sets and saves FlagData[0], so later
    /// ActionStart calls show CrearImage and hide the buttons. Clearok stays set, so this instance
    /// accepts no further patterns.
    /// </summary>
    void Clear1(){
        GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().QuestChange(1 , 2);
		CrearImage.SetActive(true);
        SaveData.Load.FlagData[0] = true;
        SaveData.Load.DataSave();
        firstObj = null;
    }
    
}

/*
 * Opens the hint page when this button is tapped, counting a tap only when the first touch both
 * begins and ends on this object's collider; each new touch clears any earlier press. On Start it
 * moves up 88 units in small mode and deactivates itself when the device has no network, which
 * also stops its Update. The first tap also initialises the WebViewObject component with a
 * callback that hides the view and drops the reference when the page sends "click", so a later tap
 * initialises it again.
 */
using UnityEngine;


public class HintButton : MonoBehaviour {

    private WebViewObject webViewObject;

    enum switchmode
    {
        Notouch,
        Began,
        Moved,
        Ended
    }

    switchmode TouchMode;
    GameObject selectedGameObject;
    GameObject selectedObj;


    void Start () 
    {
        if (GameObject.Find ("Main Camera").GetComponent <CameraController>().smallmode)
        {
            transform.position=new Vector2(transform.position.x,transform.position.y+88);
        }
        
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            this.gameObject.SetActive(false);
        }
    }
    
    void Update () 
    {
        if (Input.touchCount > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                selectedObj = null;
                Vector2 touchPosition = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D Overlapped = Physics2D.OverlapPoint(touchPosition);
                if (Overlapped)
                {
                    selectedGameObject = Overlapped.gameObject;
                    TouchMode = switchmode.Began;
                    SelectObj();
                }
                else
                {
                    selectedGameObject = null;
                }
            }
            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                Vector2 touchPosition = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                Collider2D Overlapped = Physics2D.OverlapPoint(touchPosition);
                if (Overlapped)
                {
                    selectedGameObject = Overlapped.gameObject;
                    TouchMode = switchmode.Ended;
                    SelectObj();
                }
                else
                {
                    selectedGameObject = null;
                }
            }
        }
    }
    
    void SelectObj()
    {
        if (selectedGameObject == gameObject && TouchMode == switchmode.Began)
        {
            selectedObj = selectedGameObject;
        }
        else if (selectedGameObject == gameObject && TouchMode == switchmode.Ended)
        {
            // selectedObj is set only when the touch began on this object, so a finger that slides
            // onto the button and lifts does not open the page.
            if (selectedObj == selectedGameObject)
            {
                Debug.Log("aa");
                Application.OpenURL("http://hints.example/escape/hint/");
                if (webViewObject == null)
                {
                    webViewObject = gameObject.GetComponent<WebViewObject>();
                    webViewObject.Init(
                        cb: (msg) =>
                    {
                        if (msg.Equals("click"))
                        {
                            webViewObject.SetVisibility(false);
                            webViewObject = null;
                        }
                    }
                    );
                }
            }
        }
    }
}

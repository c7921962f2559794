/*
 * Returns to the title scene when this button is tapped: a tap counts only when the first touch
 * begins and ends on this object's collider, with the remembered press cleared at each new touch.
 * In small mode it starts 88 units higher, mirroring the strips that GameSceneControllr lowers by
 * 88.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour
{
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

    void Start()
    {
		if (GameObject.Find ("Main Camera").GetComponent <CameraController>().smallmode)
		{
			transform.position=new Vector2(transform.position.x,transform.position.y+88);
		}
    }

    void Update()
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
            // A press that began elsewhere leaves selectedObj null, so sliding onto the button and
            // lifting does nothing; otherwise the title scene loads asynchronously.
            if (selectedObj == selectedGameObject)
            {
				Application.LoadLevelAsync("TitleScene");			//タイトルに戻る
            }
        }
    }
}

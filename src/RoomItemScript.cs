/*
 * Drives one numbered room item from its saved status. Awake loads the status, ChangeStatus shows
 * or hides the sprite and persists it, and StartAction opens ActionObj while the item waits for an
 * event. Items 34, 28 and 5 get special cases: 34 inverts visibility, 28 swaps to the poster
 * sprite in noevent, and 5 calls RoomChangeLeft with 7 when tapped outside eventwait. EndAction
 * hands touch back to the room.
 */
using UnityEngine;


public class RoomItemScript : MonoBehaviour
{
    public int RoomItemNo;
    public GameObject ActionObj;

    public Sprite poster;

    Status eventStatus;

    enum Status
    {
        noevent,
        Novisualnoevent,
        eventwait,

    }

    void Awake()
    {
        ChangeStatus(SaveData.Load.RoomItemStatus[RoomItemNo]);
    }

    /// <summary>
    /// Public, so other code can advance an item; the int is cast to Status and saved back
    /// unchanged. Example: item 34 with status 2 (eventwait) is first made opaque by the general
    /// branch, then made transparent by the override below.
    /// </summary>
    public void ChangeStatus(int Statusno)
    {
        eventStatus = (Status)Statusno;

        if (eventStatus == Status.Novisualnoevent)
        {
            if(GetComponent<SpriteRenderer>() != null)
            {
                gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            }
          
        }
        else
        {
            if(GetComponent<SpriteRenderer>() != null)
            {
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
        }

        if(RoomItemNo == 34 && eventStatus == Status.eventwait)
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        }else if(RoomItemNo == 34 && eventStatus == Status.noevent)
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        }else if(RoomItemNo == 34 && eventStatus == Status.Novisualnoevent)
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }

        SaveData.Load.RoomItemStatus[RoomItemNo] = (int)eventStatus;
        SaveData.Load.DataSave();

        // The poster swap comes after saving and is not stored itself, so it is reapplied on every
        // load where item 28 is in noevent.
        if(RoomItemNo == 28 && eventStatus == Status.noevent)
        {
            GetComponent<SpriteRenderer>().sprite = poster;
        }
    }

    void StartAction()
    {
        if(eventStatus == Status.eventwait)
        {
            Debug.Log("ActionStart");

            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().RoomItemSelect();
            GameObject.FindGameObjectWithTag("Room").SendMessage("RoomTouchOFF");
            ActionObj.SetActive(true);
            ActionObj.SendMessage("ActionStart");
            // The room scroll, and any fling, is stopped while the action is open.
            GameObject.FindGameObjectWithTag("Room").GetComponent<ScrollController>().ScrollStart(false,true);
            ActionObj.transform.position = new Vector3(0, 0, 79);

        }else if(RoomItemNo == 5)
        {
            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().RoomChangeLeft(7);

        }
    }

    void EndAction()
    {
        Debug.Log("ActionEnd");
        GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().TouchActionOFF = false;
        GameObject.FindGameObjectWithTag("Room").SendMessage("RoomTouchON");
        ActionObj.SendMessage("ActionEnd");
        ActionObj.SetActive(false);
    }

}

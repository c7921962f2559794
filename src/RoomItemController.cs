/*
 * Restores a room item's saved status when it wakes, shows, hides or reskins its sprite to match,
 * and writes the status straight back to SaveData. A tap delivered as StartAction opens the linked
 * ActionObj only in the two waiting states, taking input away from the room. EndAction reverses
 * that handover.
 */
using UnityEngine;

public class RoomItemController : MonoBehaviour {
    public int RoomItemNo;
    public GameObject ActionObj;

    public Sprite ChangeSprite;

    /// <summary>
    /// Values are cast to and from the ints in SaveData.Load.RoomItemStatus, so member order is the
    /// stored format: noevent is 0, Novisualnoevent 1, eventwait 2, ChangeTexeventwait 3,
    /// ChangeTexNoevent 4.
    /// </summary>
    enum Status
    {
        noevent,
        Novisualnoevent,
        eventwait,
        ChangeTexeventwait,
        ChangeTexNoevent

    }

    Status eventStatus;

	void Awake () {
        ChangeStatus(SaveData.Load.RoomItemStatus[RoomItemNo]);
    }

    void ChangeStatus(int Statusno)
    {
        eventStatus = (Status)Statusno;

        if(GetComponent<SpriteRenderer>() != null)
        {
            if (eventStatus == Status.Novisualnoevent)
            {
                GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            }
            else if (eventStatus == Status.eventwait || eventStatus == Status.noevent)
            {
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            else if (eventStatus == Status.ChangeTexNoevent || eventStatus == Status.ChangeTexeventwait)
            {
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                GetComponent<SpriteRenderer>().sprite = ChangeSprite;
            }
        }
        // Saving runs even when there is no SpriteRenderer, so every call, including the one from
        // Awake, persists the status at once.
        SaveData.Load.RoomItemStatus[RoomItemNo] = (int)eventStatus;
        SaveData.Load.DataSave();

    }

    void StartAction()
    {
        if(eventStatus == Status.eventwait || eventStatus == Status.ChangeTexeventwait)
        {
            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().RoomItemSelect();
            GameObject.FindGameObjectWithTag("Room").SendMessage("RoomTouchOFF");
            ActionObj.SetActive(true);
            ActionObj.SendMessage("ActionStart");
            ActionObj.transform.position = new Vector3(0, 0, 79);
        }
    }

    void EndAction()
    {
        GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().TouchActionOFF = false;
        GameObject.FindGameObjectWithTag("Room").SendMessage("RoomTouchON");
        ActionObj.SendMessage("ActionEnd");
        ActionObj.SetActive(false);
    }
}

/*
 * Runs a drag-to-rub scene: while the item numbered itemno is equipped, drag path length in world
 * units moves the background through three sprites. Every 640 units of travel bumps count, and
 * every second bump advances backno, so 0 becomes 1 and 1 becomes 2. At backno 2 the Scissors
 * object appears and returnobj is hidden. A touch beginning on briefs then gives item 18, calls
 * Itemthrow with 17, sets the parent status to 1 and ends the action. ActionStart resets the stage
 * and ActionEnd stops input.
 */
using UnityEngine;

public class GraffitiAction : MonoBehaviour {

	enum switchmode{
		Notouch = 0,
		Began,
		Moved,
		Ended,

	}
	/// <summary>
	/// Compared with SaveData.Load.EquipItemNo; dragging counts toward the stages only while they
	/// match.
	/// </summary>
	public int itemno;
	switchmode TouchMode;
	
	public bool touchok=false;
	private GameObject selectedGameObject;
	public GameObject background;
	public GameObject Scissors;//ハサミ
	
	public GameObject returnobj;
	public GameObject mojiobj;
	
	/// <summary>
	/// Indexed by backno, which reaches 2, so at least three sprites are needed.
	/// </summary>
	public Sprite[] backsprite;
	/// <summary>
	/// World point of the previous touch sample; distance sums the steps taken from it.
	/// </summary>
	private Vector2 firstpos;
	private float distance;
	/// <summary>
	/// Number of 640-unit stretches since the last stage change; reset to 0 when it passes 1.
	/// </summary>
	private int count;
	private int backno;
	
	/// <summary>
	/// Resets the stage to sprite 0 and hides Scissors, so each opening starts over; distance is
	/// reset on the next Began.
	/// </summary>
	public void ActionStart(){
		touchok = true;
		count = 0;
		backno=0;
		background.GetComponent<SpriteRenderer>().sprite = backsprite[backno];
		Scissors.SetActive(false);
	}
	
	public void ActionEnd(){
		touchok = false;
	}
	
	void Update () {
		if(Input.touchCount > 0&&touchok==true)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);			
				// Set on every Began, even off colliders, so the drag path is measured from the
				// touch-down point.
				firstpos=tapPoint;
				distance=0;
				if(collider2d)
				{
					TouchMode=switchmode.Began;
					selectedGameObject = collider2d.transform.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject=null;
				}
			}
			if(Input.touches[0].phase == TouchPhase.Moved)
			{	
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
                // Adds only this frame's step and moves the anchor, giving path length rather than
                // straight-line distance from the start.
                distance += Vector2.Distance(firstpos, tapPoint);
                firstpos = tapPoint;

                // Example: with the item equipped, the first 640 units make count 1, the next 640
                // make count 2, which resets count and moves backno 0 to 1; any overshoot past 640
                // is discarded by the reset to 0.
                if (distance >= 640f && SaveData.Load.EquipItemNo==itemno)
                {
                    // Shown and pulsed only while backno is below 2 and the object is inactive, so
                    // the looping scale tween is not restarted on every stretch.
                    if (backno < 2 && !mojiobj.activeInHierarchy)
                    {
                        mojiobj.SetActive(true);
                        iTween.ScaleFrom(mojiobj, iTween.Hash("x", 0.8f, "y", 0.8f, "looptype", iTween.LoopType.pingPong));
                    }
                    distance = 0;
                    count++;
                    if (count > 1)
                    {
                        count = 0;
                        if (backno < 1)
                        {
                            backno++;
                            background.GetComponent<SpriteRenderer>().sprite = backsprite[backno];
                        }
                        else if (backno == 1)
                        {
                            // Final stage: after this backno stays 2 and further stretches change
                            // nothing but count.
                            backno++;
                            background.GetComponent<SpriteRenderer>().sprite = backsprite[backno];
                            Scissors.SetActive(true);
                            returnobj.SetActive(false);

                            Debug.Log("syouri");
                        }
                    }
                }
				if(collider2d)
				{
					TouchMode=switchmode.Moved;
					selectedGameObject = collider2d.transform.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject=null;
				}
				
			}
			if(Input.touches[0].phase == TouchPhase.Ended)
			{
				// Hidden on every release, whatever is under the finger, so the next stretch can
				// show it again.
				mojiobj.SetActive(false);
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				Collider2D collider2d = Physics2D.OverlapPoint(tapPoint);
				
				if(collider2d)
				{
					TouchMode=switchmode.Ended;
					selectedGameObject = collider2d.transform.gameObject;
					SelectObj();
				}
				
				else{
					selectedGameObject=null;
				}
				
			}
			if(Input.touches[0].phase == TouchPhase.Canceled)
			{	
				selectedGameObject = null;
				TouchMode=switchmode.Notouch;
			}
		}		
	}
	
	/// <summary>
	/// briefs responds only to a touch beginning on it once backno is 2; before that such touches
	/// do nothing.
	/// </summary>
	void SelectObj(){
		if(selectedGameObject.name=="Return"&&TouchMode==switchmode.Began){
			transform.parent.gameObject.SendMessage("EndAction");
		}else if(selectedGameObject.name=="briefs"&&TouchMode==switchmode.Began&&backno==2){
            Debug.Log("itemget");
            // Calls the controller's component methods directly instead of by SendMessage, then
            // updates the parent before ending the action.
            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().ItemGet(18);
            GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().Itemthrow(17);
            transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(1);
			transform.parent.gameObject.SendMessage("EndAction");
		}
		
	}
}

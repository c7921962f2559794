/*
 * Runs a four-digit combination lock that holds a stick. Each PCButton tap steps its own digit
 * from 0 to 9 and back to 0, and Changeno redraws the digit sprites. When the digits read 1, 1, 2,
 * 3, clear is set and a message pops in. A one-second iTween on this object then calls Clear,
 * which shows the opened case and the stick. Tapping Stickobj gives item 3 and sets flag 5, and
 * ActionStart uses that flag or clear to reopen in the solved state.
 */
using UnityEngine;

public class StickchestAction : MonoBehaviour {
	
	public Sprite[] nosprite;
	public Sprite[] casesprite;
	
	public GameObject[] noobj;
	
	public GameObject caseobj;
	
	public GameObject stickobj;
	
	public GameObject mojiobj;
	/// <summary>
	/// One digit per noobj entry, each used as an index into nosprite, so nosprite needs ten
	/// sprites.
	/// </summary>
	int[] nowno;
	
	bool clear;
	
	public bool touchok;
	
	enum switchmode
	{
		Notouch,
		Began,
		Moved,
		Ended,
	}
	
	switchmode TouchMode;
	GameObject selectedGameObject;
	
	public void ActionStart()
	{
		touchok =true;
		if(SaveData.Load.FlagData[5] || clear)
		{
			// The solved state still resets the digits, but they stay hidden.
			nowno = new int[4]{0,0,0,0};
			caseobj.GetComponent<SpriteRenderer>().sprite = casesprite[1];
			for(int i=0;i<noobj.Length;i++)
			{
				noobj[i].SetActive(false);
			}
		}
		else{	
			nowno = new int[4]{0,0,0,0};
			// Changeno reads nowno[i] for each noobj, so noobj must not have more than four
			// entries.
			Changeno();
			for(int i=0;i<noobj.Length;i++)
			{
				noobj[i].SetActive(true);
			}
		}
	}
	
	public void ActionEnd()
	{
		touchok = false;
	}
	
	void  Update (){
		
		if(Input.touchCount > 0 && touchok)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				if (collision) {
					TouchMode = switchmode.Began;
					selectedGameObject = collision.gameObject;
					SelectObj();
				}
				
				else{
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Moved)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				if (collision) {
					TouchMode = switchmode.Moved;
					
					selectedGameObject = collision.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Ended)
			{
				Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D collision = Physics2D.OverlapPoint (touchPosition);
				if (collision) {
					TouchMode = switchmode.Ended;
					selectedGameObject = collision.gameObject;
					SelectObj();
				}
				else{
					selectedGameObject = null;					
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Canceled)
			{
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
				
			}
		}
	}
	
	void SelectObj()
	{
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began)
		{
			transform.parent.gameObject.SendMessage("EndAction");
		}
		
		else if(selectedGameObject.tag == "PCButton" && TouchMode == switchmode.Began && !clear)
		{
			if(selectedGameObject == noobj[0])
			{
				nowno[0] += 1;
				// Example: a digit at 9 becomes 10 and wraps to 0.
				if(nowno[0] > 9)
				{
					nowno[0] = 0;
				}
			}
			else if(selectedGameObject == noobj[1])
			{
				nowno[1]+=1;
				if(nowno[1] > 9)
				{
					nowno[1]=0;
				}
			}
			else if(selectedGameObject == noobj[2])
			{
				nowno[2]+=1;
				if(nowno[2]>9)
				{
					nowno[2] = 0;
				}
			}
			else if(selectedGameObject == noobj[3])
			{
				nowno[3]+=1;
				if(nowno[3]>9)
				{
					nowno[3] = 0;
				}
			}
			Changeno();
			
			// The check runs after the redraw, so the final digit shows before the solve effects.
			if(nowno[0] == 1 && nowno[1] == 1 && nowno[2] == 2 && nowno[3] == 3 && !clear)
			{
				clear = true;
				// Clear runs when this one-second tween completes, not at once.
				iTween.ScaleTo(this.gameObject,iTween.Hash("time",1f,"oncomplete","Clear"));
				mojiobj.SetActive(true);
				// The message grows from zero scale to its set size over half a second.
				iTween.ScaleFrom(mojiobj,iTween.Hash("x",0,"y",0,"time",0.5f));
			}
			
		}
		else if(selectedGameObject.name == "Stickobj" && TouchMode == switchmode.Began){
			
			// Flag 5 is set here and not saved to disk here.
			stickobj.SetActive(false);
			GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",3);
			SaveData.Load.FlagData[5] = true;
		}		
	}
	
	/// <summary>
	/// Runs at the end of the tween: swaps the case sprite, hides the digits, shows the stick and
	/// removes the message.
	/// </summary>
	void Clear(){
		caseobj.GetComponent<SpriteRenderer>().sprite = casesprite[1];
		for(int i=0;i<noobj.Length;i++)
			{
				noobj[i].SetActive(false);
			}
			stickobj.SetActive(true);
			mojiobj.SetActive(false);
	}
	
	void Changeno()
	{
		for(int i= 0;i<noobj.Length;i++)
		{
			noobj[i].GetComponent<SpriteRenderer>().sprite = nosprite[nowno[i]];
		}
	}
}

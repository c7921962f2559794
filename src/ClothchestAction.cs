/*
 * Runs a shake puzzle with four cloths. While touchok is set and the puzzle is unfinished, Update
 * counts tilts of the device that alternate past -0.8 and 0.8 on the x axis, and each eight
 * counted tilts hide the next cloth. Saved flag 4 decides at ActionStart whether the cloths start
 * hidden. Touches are hit-tested in every phase. A Return tap sends EndAction to the parent, and a
 * PictureFlame tap after the puzzle is finished hides cloths[4], gives item 5 and saves flag 4.
 */
using UnityEngine;

public class ClothchestAction : MonoBehaviour {
	public GameObject[] cloths;
	
	/// <summary>
	/// Index of the next cloth to hide; reaching 4 finishes the puzzle.
	/// </summary>
	int hurinum;
	/// <summary>
	/// Which side the next tilt must reach: true waits for x above 0.8, false for x below -0.8.
	/// </summary>
	bool up;
	int count;
	bool endgame;
	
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
		touchok = true;
		// Flag 4 means already solved and item 5 given: every cloth is hidden.
		if(SaveData.Load.FlagData[4])
		{
			for(int i=0;i<cloths.Length;i++)
			{
				cloths[i].SetActive(false);
			}
			endgame = true;
		}
		else{	
			hurinum = 0;
			up = false;
			for(int i=0;i<cloths.Length;i++)
			{
				cloths[i].SetActive(true);
			}
			endgame = false;
		}
	}
	
	public void ActionEnd()
	{
		touchok = false;
	}
	
	void  Update (){
		
		if(!endgame && touchok)
		{
			// Only a swing to the opposite side counts, so holding the device tilted to one side
			// adds just 1.
			if(up)
			{
				if(Input.acceleration.x > 0.8f)
				{
					up = false;
					count++;
					Debug.Log(Input.acceleration.x);
				}
			}
			else{
			
				if(Input.acceleration.x < -0.8f)
				{
					up = true;
					count++;
					Debug.Log(Input.acceleration.x);
				}
			}
		
			// Example: count climbs 1 to 8, and at 8 it is reset and cloths[hurinum] is hidden, so
			// 32 alternating tilts clear cloths 0 to 3.
			if(count > 7)
			{
				Debug.Log(count);
				count = 0;
				cloths[hurinum].SetActive(false);
				
				hurinum++;
				if(hurinum == 4)
				{
					endgame = true;
				}
			}
		}
			
		// This still runs after endgame, so Return and the PictureFlame tap stay available once
		// the cloths are gone.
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
		// Only the Began phase acts, so one tap fires at most once.
		if(selectedGameObject.name == "Return" && TouchMode == switchmode.Began)
		{
			transform.parent.gameObject.SendMessage("EndAction");
		}
		else if(selectedGameObject.tag == "PictureFlame" && TouchMode == switchmode.Began && endgame && !SaveData.Load.FlagData[4])
		{
			// Flag 4 guards this visit and later ones, so item 5 is given once.
			cloths[4].SetActive(false);
			
			GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",5);
			
			SaveData.Load.FlagData[4] = true;
			SaveData.Load.DataSave();
		}
	}
	
}

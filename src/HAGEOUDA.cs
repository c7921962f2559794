/*
 * Runs a timed tapping game. HAGEOUDAStart disables scene and room touch, fades out vsobj and lets
 * Update place the target effectobj at a random point. Each tap on a waiting target shakes it and
 * shows one of two alternating texts. When the shake ends, Nextobj restores the sprite and sets
 * create so Update places the next target. The 31st count ends the game instead, and GameClear,
 * reached when the closing tween completes, restores touch, updates quest and room and deactivates
 * this object.
 */
using UnityEngine;

public class HAGEOUDA : MonoBehaviour {

	public GameObject hageobj;
	public GameObject hageAllobj;
	public GameObject effectobj;
	public GameObject vsobj;
	public GameObject moji1;
	public GameObject moji2;

	public Sprite[] Changehage;
	
	private Rect hagepos;
	private int count;

	private bool create;
	private bool clearok;

	/// <summary>
	/// Flipped by Nextobj after every hit so moji1 and moji2 take turns.
	/// </summary>
	private bool effectchange;

	public void HAGEOUDAStart(){
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().TouchActionOFF = true;
		GameObject.FindGameObjectWithTag("Room").SendMessage("RoomTouchOFF");
		iTween.FadeTo (vsobj, iTween.Hash ("delay", 1f, "a", 0, "time", 1f));
		transform.position = new Vector3 (0, 0, 99);
		// Rect(x -100, y 300, width 200, height -600) gives xMin -100, xMax 100, yMin 300 and yMax
		// -300, so Random.Range draws x between -100 and 100 and y between 300 and -300.
		hagepos = new Rect (-100, (300) , 200, -600);
		count = 0;
		touchok = true;
		create = true;
		hageAllobj.SetActive (true);
		effectobj.SetActive (true);

	}

	private void GameClear(){
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().QuestChange (11, 1);
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().TouchActionOFF = false;
		GameObject.FindGameObjectWithTag ("Room").SendMessage ("RoomTouchON");
		GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().RoomChangeRight(2);
		this.gameObject.SetActive (false);

	}
	void Update () {
		if (create && !clearok) {
			count++;
			// count rises once per placement, since create is set again only by Nextobj after a
			// hit. Counts 1 to 30 each place a target, and the increment after the thirtieth hit
			// reaches 31 and clears, so thirty hits are needed.
			if (count == 31) {
				clearok = true;
				SaveData.Load.RoomItemStatus [44] = 2;
				hageobj.GetComponent<SpriteRenderer> ().sprite = Changehage [2];
				effectobj.SetActive (false);
				// GameClear runs through iTween's oncomplete message when this 3-second tween on
				// this object ends, after the 2-second fade of hageobj.
				iTween.ScaleTo (gameObject, iTween.Hash ("time", 3f, "oncomplete", "GameClear"));
				iTween.FadeTo (hageobj, iTween.Hash ("a", 0, "time", 2f));
			}
				if (count < 31) {
					effectobj.transform.position = new Vector2 (Random.Range (hagepos.xMin, hagepos.xMax), Random.Range (hagepos.yMin, hagepos.yMax));
					create = false;
				}
		}


		if (Input.touchCount > 0 && touchok) {
			
			if (Input.touches [0].phase == TouchPhase.Began) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				
				if (collider2d) {
					TouchMode = switchmode.Began;
					
					selectedGameObject = collider2d.gameObject;
					
					SelectObj ();
				}
				else{
					selectedGameObject = null;
				}
				
			}
			
			if (Input.touches [0].phase == TouchPhase.Moved) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				
				if (collider2d) {
					TouchMode = switchmode.Moved;
					
					selectedGameObject = collider2d.gameObject;
					
					SelectObj ();
				}
				else{
					selectedGameObject = null;
				}
				
			}
			
			if (Input.touches [0].phase == TouchPhase.Ended) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				
				if (collider2d) {
					TouchMode = switchmode.Ended;
					
					selectedGameObject = collider2d.gameObject;
					
					SelectObj ();
				}
				else{
					selectedGameObject = null;
				}
				
			}
			
			if (Input.touches [0].phase == TouchPhase.Canceled) {
				selectedGameObject = null;
				
				TouchMode = switchmode.Notouch;
			}
		}
		
	}

	private void SelectObj ()
	{
		if (selectedGameObject == effectobj) {
						// A false create means a target is waiting. Nextobj sets create only after
						// the 0.4-second shake, and Update clears it again when it places the next
						// target.
						if (TouchMode == switchmode.Began && !create) {
						iTween.ShakeScale (effectobj, iTween.Hash ("x", 1, "y", 1, "time", .4f, "oncomplete", "Nextobj", "oncompletetarget", gameObject));
						GameObject item;
						if (effectchange) {
								item = moji1;
						} else {
								item = moji2;
						}
						item.SetActive (true);
						iTween.ShakeScale (item, iTween.Hash ("x", 1.2f, "y", 1.2f, "time", .2f));
						hageobj.GetComponent<SpriteRenderer> ().sprite = Changehage [1];
						}
					
		}
	}

	private void Nextobj(){
		create = true;

		hageobj.GetComponent<SpriteRenderer> ().sprite = Changehage [0];
		moji1.SetActive (false);
		moji2.SetActive (false);
		effectchange = !effectchange;

	}
	
	private enum switchmode
	{
		Notouch,
		Began,
		Moved,
		Ended
	}
	
	private switchmode TouchMode;

	//タッチ操作しているかどうか。falseではしない
	public bool touchok;
	private GameObject selectedGameObject;


}

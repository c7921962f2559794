/*
 * Runs a paged help screen. A camera fade-in ends by calling TouchON, and only then does Update
 * hit-test touches. Only a touch that ends on a control acts. The left and right buttons step
 * count through HelpMemoObjs, and ChangeHint slides hintall to that page. The return object turns
 * touch off and fades out before ChangeScene loads the title scene.
 */
using UnityEngine;

public class HelpSceneController : MonoBehaviour {

	public Texture2D FadeTex;
	public GameObject hintall;
	public GameObject leftbutton;
	public GameObject rightbutton;
	public GameObject returnobj;

	public GameObject[] HelpMemoObjs;
	
	enum switchmode{
		Notouch,
		Began,
		Moved,
		Ended
	}
	switchmode TouchMode = switchmode.Notouch;
	
	/// <summary>
	/// Index of the page shown; SelectObj keeps it within 0 to HelpMemoObjs.Length - 1.
	/// </summary>
	int count = 0;
	
	GameObject selectedGameObject;
	/// <summary>
	/// Off until the fade-in ends and off again once the return fade starts, so taps during either
	/// fade are ignored.
	/// </summary>
	bool TouchOK = false;
	
	// Use this for initialization
	void Start () {
		iTween.CameraFadeAdd (FadeTex, 0);
		iTween.CameraFadeFrom (iTween.Hash ("amount", 1, "time", 1, "oncomplete", "TouchON", "oncompletetarget", gameObject));
		
		count = 0;
	}
	
	// Update is called once per frame
	void Update () {
		//iPhone
		if(Input.touchCount > 0 && TouchOK){
			//Began
			if(Input.touches[0].phase == TouchPhase.Began){
				Vector2 touchPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				var hitCollider = Physics2D.OverlapPoint(touchPoint);
				if (hitCollider){
					TouchMode = switchmode.Began;
					selectedGameObject = hitCollider.gameObject;
					SelectObj();
				}else{
					selectedGameObject = null;
				}
			}
			//Moved
			if(Input.touches[0].phase == TouchPhase.Moved){
				Vector2 touchPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				var hitCollider = Physics2D.OverlapPoint(touchPoint);
				if (hitCollider){
					TouchMode = switchmode.Moved;
					selectedGameObject = hitCollider.gameObject;
					SelectObj();
				}else{
					selectedGameObject = null;
				}
			}
			//Ended
			if(Input.touches[0].phase == TouchPhase.Ended){
				Vector2 touchPoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
				var hitCollider = Physics2D.OverlapPoint(touchPoint);
				if (hitCollider){
					TouchMode = switchmode.Ended;
					selectedGameObject = hitCollider.gameObject;
					SelectObj();
				}else{
					selectedGameObject = null;
				}
			}
			//Canceled
			if(Input.touches[0].phase == TouchPhase.Canceled){
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
			}
		}
	}
	
	void SelectObj(){
		switch(TouchMode){

		case switchmode.Notouch:
			break;

		case switchmode.Began:
			break;

		case switchmode.Moved:
			break;

		case switchmode.Ended:
			// Resets the mode so the next touch starts fresh. A touch that ends on any other
			// collider does nothing.
			TouchMode = switchmode.Notouch;
			if(selectedGameObject == leftbutton){
				count--;
				if(count<0){
					count = 0;
				}
				ChangeHint();
			}else if(selectedGameObject == rightbutton){
				count++;
				// With 3 pages, count 2 plus one gives 3, which is clamped back to 2.
				if(count >= HelpMemoObjs.Length){
					count = HelpMemoObjs.Length-1;
				}
				ChangeHint();
			}else if(selectedGameObject == returnobj){
				TouchOK = false;
				iTween.CameraFadeTo(iTween.Hash("amount",1,"time",1,"oncomplete","ChangeScene","oncompletetarget",gameObject));
			}
			break;
		}//switch end;
	}
	
	void ChangeHint(){
		// Both buttons are shown first, then hidden at the ends; with a single page, both are
		// hidden.
		leftbutton.SetActive(true);
		rightbutton.SetActive(true);
		if(count == 0){
			leftbutton.SetActive(false);
		}
		if(count == HelpMemoObjs.Length-1){
			rightbutton.SetActive(false);
		}
		// Each page is 640 units wide, so page 2 moves hintall to x = -1280 over 0.6 seconds.
		iTween.MoveTo (hintall, iTween.Hash ("x", -640f * count, "time", 0.6f, "easetype", iTween.EaseType.linear));
	}
	
	void TouchON(){
		TouchOK = true;
	}
	void ChangeScene(){
		Application.LoadLevelAsync ("TitleScene");
	}
}

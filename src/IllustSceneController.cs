/*
 * Runs the illustration gallery. After a camera fade-in it grays each picture whose saved unlock
 * flag is false. The player can then tap an unlocked picture to zoom it to the screen centre and
 * tap again to send it back. Update hit-tests the first touch and hands the hit object to
 * SelectObj through selectedGameObject and TouchMode. IllustTouchOn blocks input from the start of
 * each animation until the tween's oncomplete calls TouchON, so taps made during a zoom are
 * ignored. IllustOn holds the zoomed picture, or null when none is zoomed.
 */
using UnityEngine;

public class IllustSceneController : MonoBehaviour {

	enum switchmode{Notouch,Began,Moved,Ended};
	
	public GameObject[] IllustImage;

	/// <summary>
	/// Unlock flags read by index: this array must be at least as long as IllustImage and must
	/// cover every illustno that a picture carries.
	/// </summary>
	private bool[] IllustTrue;
	private GameObject selectedGameObject;
	public Texture2D FadeTex;

	private switchmode TouchMode;
	private GameObject IllustOn;
	private bool IllustTouchOn;
	/// <summary>
	/// Where the zoomed picture sat before zooming, so it can be moved back there.
	/// </summary>
	private Vector3 OnIllustpos;
	void Start () {
		iTween.CameraFadeAdd(FadeTex ,0);
		iTween.CameraFadeFrom(iTween.Hash ("amount",1,"time",1,"oncomplete","TouchON","oncompletetarget",this.gameObject));
		IllustTrue = SaveData.Load.ImageData;

		for(int i = 0;i < IllustImage.Length;i++){
			if(IllustTrue[i] == false){
				IllustImage[i].GetComponent<SpriteRenderer>().color = Color.gray;
			}
		}
		IllustOn = null;
	}
	
	// Update is called once per frame
	void Update () {
		// Each phase hit-tests its own touch position, so a release over empty space only clears
		// the selection.
		if(Input.touchCount > 0 &&IllustTouchOn == true){
			if(Input.touches[0].phase == TouchPhase.Began){
				Vector2 touchpos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(touchpos);
				if(col){
					TouchMode = switchmode.Began;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else {
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Moved){
				Vector2 touchpos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(touchpos);
				if(col){
					TouchMode = switchmode.Moved;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else {
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Ended){
				Vector2 touchpos = Camera.main.ScreenToWorldPoint (Input.touches[0].position);
				Collider2D col = Physics2D.OverlapPoint(touchpos);
				if(col){
					TouchMode = switchmode.Ended;
					selectedGameObject = col.gameObject;
					SelectObj();
				}else {
					selectedGameObject = null;
				}
			}
			
			if(Input.touches[0].phase == TouchPhase.Canceled){
				selectedGameObject = null;
				TouchMode = switchmode.Notouch;
			}
		}
	}
	
	private void SelectObj(){
		switch(TouchMode){
		case switchmode.Notouch:
			break;
		case switchmode.Began:
			Debug.Log(IllustTouchOn);
			// Zooms only when no picture is zoomed and the tapped picture's illustno flag is true;
			// locked pictures ignore taps.
			if(selectedGameObject.tag == "IllustImage" && IllustTouchOn == true && IllustOn == null && IllustTrue[selectedGameObject.GetComponent<IllustImage>().illustno] == true)
			{
				IllustOn = selectedGameObject;
				IllustTouchOn = false;
				OnIllustpos = IllustOn.transform.position;
				iTween.MoveTo(IllustOn,iTween.Hash ("x",0,"y",0,"z",0,"time",0.5f,"easetype",iTween.EaseType.linear));
				iTween.ScaleTo(IllustOn,iTween.Hash ("x",1f,"y",1f,"time",0.5f,"oncomplete","TouchON","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
			}else if(selectedGameObject.tag == "IllustImage" && IllustTouchOn == true && IllustOn != null){
				IllustTouchOn = false;
				iTween.MoveTo(IllustOn,iTween.Hash ("x",OnIllustpos.x,"y",OnIllustpos.y,"z",OnIllustpos.z,"time",0.2f,"easetype",iTween.EaseType.linear));
				iTween.ScaleTo(IllustOn,iTween.Hash ("x",0.2f,"y",0.2f,"time",0.2f,"oncomplete","TouchON","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear));
				IllustOn = null;
			}else if(selectedGameObject.name == "Returnbutton" )
			{
				//Titleシーンへ
				IllustTouchOn = false;
				iTween.CameraFadeTo (iTween.Hash ("amount",1,"time",1,"oncomplete","ChangeScene","oncompletetarget",this.gameObject));
			}
			
			break;
		case switchmode.Moved:
			break;
		case switchmode.Ended:
			TouchMode = switchmode.Notouch;
			break;
		}
	}
	
	/// <summary>
	/// Oncomplete target of the fade-in and of every zoom tween; re-enables touch.
	/// </summary>
	private void TouchON(){
		IllustTouchOn = true;
	}

	private void ChangeScene(){
		Application.LoadLevelAsync ("TitleScene");
	}
}

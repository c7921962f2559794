/*
 * Fades in the ending image and then congobj, and allows a tap once the first fade finishes. The
 * tap records ImageData[5], clears the saved progress and returns to the title scene.
 */
using UnityEngine;

public class Ending : MonoBehaviour {

	public GameObject endingimage;
	public GameObject congobj;
	
	bool touchOK;
		
	void Start () {
		iTween.FadeFrom(endingimage,iTween.Hash("delay",1.0f,"a",0,"time",3.0f,"oncomplete","TouchOK","oncompletetarget",gameObject));
		iTween.FadeFrom(congobj,iTween.Hash("delay",4.0f,"a",0,"time",1.0f));
	}
	void Update () {
		if(Input.touchCount > 0 && touchOK && Input.touches[0].phase == TouchPhase.Began){
			SaveData.Load.ImageData[5] = true;
			SaveData.Load.DataSave();
			// DataDelete leaves the ImageData key alone, so the flag just saved survives the
			// reset.
			SaveData.Load.DataDelete();
			SaveData.Load.DataInit();
			Application.LoadLevelAsync("TitleScene");
		}
	}
	void TouchOK(){
		touchOK = true;
	}
}

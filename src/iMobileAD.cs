/*
 * Keeps an Android banner ad view alive across scenes. DataInit, sent by LoadScene, creates the
 * view from the Android ids and position and stores its id. HideAD and Adview use that id to hide
 * or show the view, skipping when it is -1.
 */
using UnityEngine;

public class iMobileAD : MonoBehaviour
{
	public int publisherId;
	public int mediaId;
	public int spotId;
	public float left;
	public float top;
	public int medhiaIdand;
	public int spotIdand;
	public bool testmode;
	private int adViewId;
	void Awake () {
		DontDestroyOnLoad (this.gameObject);
	}
	
	void DataInit(){
		
		adViewId = iMobile.createIMobileAdView_Android(medhiaIdand, spotIdand, (int)left, (int)top);
		Debug.Log(adViewId);
	}
	
	void HideAD(){
		if (adViewId != -1)
		{
			Debug.Log(adViewId);
			iMobile.hideIMobileAdView(adViewId);
		}
	}

	void Adview(){
		if(adViewId != -1){
			Debug.Log(adViewId);
			iMobile.showIMobileAdView(adViewId);
		}
	}
	
	void Update(){
		
	}
	
	
}

/*
 * Registers and starts an interstitial ad spot through the ad plugin and keeps this object across
 * scene loads. The spot is shown on Start and again each time the app resumes from a pause.
 */
using UnityEngine;

public class IMobileinterstitial : MonoBehaviour {

	public string publisherId;
	public string mediaid;
	public string spotid;
	
	void Awake(){
		DontDestroyOnLoad(gameObject);
		
		IMobileSdkAdsUnityPlugin.register("PUBLISHER_ID","MEDIA_ID","SPOT_ID");
		IMobileSdkAdsUnityPlugin.start("SPOT_ID");
		// Start and the resume handler show spotid, so it must match the spot that was started.
		spotid = "SPOT_ID";
	}

	void Start () {
		IMobileSdkAdsUnityPlugin.show(spotid);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			Debug.Log("applicationWillResignActive or onPause");
		}
		else
		{
			Debug.Log("applicationDidBecomeActive or onResume");
			IMobileSdkAdsUnityPlugin.show(spotid);
		}
	}
}

/*
 * Lives across scene loads and bridges to an Android Java ad plugin. Start passes the current
 * Android activity to the plugin's activation call. loadGF, sent by the title screen's MoreGames
 * button, builds the plugin's controller and shows it on the current activity.
 */
using UnityEngine;

public class GameFeetAD : MonoBehaviour
{
	private AndroidJavaClass plugin;
	private AndroidJavaClass unityPlayer;
	private AndroidJavaClass gfAppController;
	private AndroidJavaObject activity;
	void Start () {
		DontDestroyOnLoad (this.gameObject);
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		plugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		plugin.CallStatic("activateGF", activity,false , false ,false);
	}

	public void loadGF(){
		AndroidJavaObject aobj = new AndroidJavaObject ("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		aobj.Call("show", jo);

	}

	private void invisibleIconAd(){
	}

	private void visibleIconAd(){
	}

}

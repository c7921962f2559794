/*
 * Keeps one main camera across scene loads and sets its orthographic size from the screen shape.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	
	public bool smallmode;

	void Awake () {
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("MainCamera");
		if (objs.Length > 1) {
			Destroy (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
		}
		
		float wid = Screen.width;
		float hgt = Screen.height;
		
		if(hgt == 1136 && wid == 640){
			Camera.main.orthographicSize = 568f;
		}else if(hgt == 960 && wid == 640){
			Camera.main.orthographicSize = 480f;
			smallmode = true;
		}else if(hgt >= (wid/9*16)){
			//16:9以上：9:16のカメラサイズを採用：
			Camera.main.orthographicSize = 568f;
		}else{
			//16:9以下：4:3のカメラサイズを採用：
			Camera.main.orthographicSize = 480f;
			smallmode = true;
		}
	}
}

using UnityEngine;

public class LoadScene : MonoBehaviour {

	private GameObject imobileadobj;

	// Use this for initialization
	void Start () {
		// The boot scene makes the banner ad, then hands off to the title scene.
		imobileadobj = GameObject.Find("iMobileAD");
		imobileadobj.SendMessage("DataInit");
		Application.LoadLevelAsync ("TitleScene");
	}
}

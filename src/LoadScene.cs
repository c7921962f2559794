using UnityEngine;

public class LoadScene : MonoBehaviour {

	private GameObject imobileadobj;

	// Use this for initialization
	void Start () {
		// The boot scene only hands off to the title scene.
		Application.LoadLevelAsync ("TitleScene");
	}
}

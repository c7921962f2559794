using UnityEngine;

public class ReturnPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Every frame this sets Return's local position to its own world x and y with z at -20.
		transform.FindChild("Return").transform.parent = transform;
		transform.FindChild("Return").transform.localPosition = new Vector3(transform.FindChild("Return").transform.position.x,transform.FindChild("Return").transform.position.y,-20);
	}
}

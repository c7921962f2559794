using UnityEngine;

public class ReturnPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Every frame this keeps Return's local x and y and sets its local z to -20.
		transform.FindChild("Return").transform.parent = transform;
		transform.FindChild("Return").transform.localPosition = new Vector3(transform.FindChild("Return").transform.localPosition.x,transform.FindChild("Return").transform.localPosition.y,-20);
	}
}

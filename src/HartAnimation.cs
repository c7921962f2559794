/*
 * Removes its own GameObject when HartEnd is called; Start and Update are empty.
 */
using UnityEngine;

public class HartAnimation : MonoBehaviour {
	void Start(){
		
	}
	
	void Update(){

	}	

	public void HartEnd(){
		Destroy (this.gameObject);
	}
}

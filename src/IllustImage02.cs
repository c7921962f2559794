/*
 * Shows illustimage02 at the world origin for two seconds while room touches are off, then hides
 * it and turns room touches back on. StartIllustImage02 and EndScene are linked by an iTween
 * completion callback.
 */
using UnityEngine;

public class IllustImage02 : MonoBehaviour{
	public GameObject illustimage02;

	void StartIllustImage02(){
		illustimage02.SetActive (true);
		// ScaleTo gets only a time, so its effect here is to call EndScene after two seconds.
		iTween.ScaleTo (gameObject, iTween.Hash ("time", 2f, "oncomplete", "EndScene"));
		illustimage02.transform.position = new Vector2 (0f, 0f);
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().RoomItemSelect ();
		GameObject.FindGameObjectWithTag ("Room").SendMessage ("RoomTouchOFF");
	}

	void EndScene (){
		// Clears TouchActionOFF on the controller before room touches resume.
		GameObject.FindGameObjectWithTag ("GameSceneController").GetComponent<GameSceneControllr> ().TouchActionOFF = false;
		GameObject.FindGameObjectWithTag ("Room").SendMessage ("RoomTouchON");
		illustimage02.SetActive (false);
	}
}

/*
 * Sets the memo text sprite to questsprite[memono]; memono must be within the array.
 */
using UnityEngine;

public class QuestMemo : MonoBehaviour {
//クエストボードのメモのスプライト



	//オープンクエストの裏側のスプライト
	public GameObject	memotextobj;
	public Sprite[]		questsprite;





	public		void QuestMemoStart(int memono){

		memotextobj.GetComponent<SpriteRenderer> ().sprite = questsprite [memono];

	}

}

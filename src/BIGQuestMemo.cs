/*
 * Sets the memo sprite; memo numbers 0, 5 and 10 use slots 0, 1 and 2, and any other number
 * indexes directly.
 */
using UnityEngine;

public class BIGQuestMemo : MonoBehaviour {

	public Sprite[] questsprite;
	public void QuestMemoStart(int memono){

		if(memono == 0){
		}else if(memono == 5){
			memono = 1;
		}else if(memono == 10){
			memono = 2;
		}
		GetComponent<SpriteRenderer>().sprite = questsprite[memono];
	}
}

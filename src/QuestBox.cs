/*
 * Shows one quest on the board. QuestBoxStart loads the saved status and picks the sprite by quest
 * number. ChangeStatus writes the status back, saves, and tints the sprite: transparent for 0,
 * normal for 1, black for 2.
 */
using UnityEngine;

public class QuestBox : MonoBehaviour {
//クエストボックスのスプライトを管理するスクリプト

	public int Questno;
	public int QuestStatus;//0ロック1解除済2クリア
	public Sprite[] QuestImage;//0セリフ(赤)1救助(赤)2メンテナンス(赤)
	public GameObject	Spriteimage;


	public void QuestBoxStart(int no){
		Questno = no;
		QuestStatus = SaveData.Load.QuestStatus[Questno];
		// QuestStatus and QuestImage are both indexed by the quest number.
		Spriteimage.GetComponent<SpriteRenderer>().sprite = QuestImage[Questno];
		//クエストの表示
		ChangeStatus (QuestStatus);
	}

	public void ChangeStatus(int no){
		QuestStatus = no;
		//スプライトの更新
		SaveData.Load.QuestStatus [Questno] = QuestStatus;
		// Saves on every call, including the one from QuestBoxStart.
		SaveData.Load.DataSave ();
		//クエストの状態セーブ




		switch(QuestStatus){
		case 0:
			//ロック
			Spriteimage.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
			break;
		case 1:
			//オープン
			Spriteimage.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			break;
		case 2:
			//クリア
			Spriteimage.GetComponent<SpriteRenderer>().color = new Color(0,0,0,1);
			break;
		}
	}
}

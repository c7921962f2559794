/*
 * Shows one entry of the item collection. ImageBoxStart reads the saved status for the given item
 * number and picks that item's sprite. ChangeStatus then stores the status, saves, and sets the
 * tint: fully transparent for 0, opaque white for 1, and unchanged for 2.
 */
using UnityEngine;

public class ItemBox : MonoBehaviour {
//アイテム、アイテム図鑑情報を管理するスクリプト
//スプライトセーブデータを操作する

	public int itemno;
	public int ItemStatus;//0未発見1発見2表示完了
	public int ChangeNo;
	public Sprite[] itemImage;
	public GameObject	Spriteimage;


	public void ImageBoxStart(int no){
		itemno = no;
		// Both ItemStatus and itemImage are indexed by the item number, so no must be in range for
		// both.
		ItemStatus = SaveData.Load.ItemStatus[itemno];
		Spriteimage.GetComponent<SpriteRenderer>().sprite = itemImage[itemno];
		//もちもの図鑑の表示
		ChangeStatus (ItemStatus);
	}

	public void ChangeStatus(int no){
		ItemStatus = no;
		//スプライトの更新
		SaveData.Load.ItemStatus [itemno] = ItemStatus;
		// Saves on every call, including the call from ImageBoxStart that writes back the value
		// just read.
		SaveData.Load.DataSave ();
		//もちもの図鑑の状態セーブ


		switch(ItemStatus){
		case 0:
			//未発見
			Spriteimage.GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
			break;
		case 1:
			//発見
			Spriteimage.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			break;
		case 2:
			//表示完了
			break;
		}
	}


}

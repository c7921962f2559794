/*
 * On ActionStart, grants item GetItemNo through the tagged scene controller, then sends
 * ChangeStatus and EndAction to the parent. Only when ItemUse and Itemthrow are set and the
 * equipped item is UseItemNo does it also send Itemthrow for that item. Every path grants the
 * item.
 */
using UnityEngine;

public class ItemGET : MonoBehaviour {

	public int GetItemNo;
	public int ChangeStatusNo;
	
	public bool ItemUse;
	public int UseItemNo;
	public bool Itemthrow;

	void ActionStart () {
		if(ItemUse){
			if(SaveData.Load.EquipItemNo == UseItemNo){
				if(Itemthrow){
					GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",GetItemNo);
					// SendMessage runs at once, so the controller handles ItemGet before
					// Itemthrow, and the parent gets both messages after that.
					GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("Itemthrow",UseItemNo);
					transform.parent.gameObject.SendMessage("ChangeStatus",ChangeStatusNo);
					transform.parent.gameObject.SendMessage("EndAction");
				}else{
					GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",GetItemNo);
					transform.parent.gameObject.SendMessage("ChangeStatus",ChangeStatusNo);
					transform.parent.gameObject.SendMessage("EndAction");
				}
			}else{///アイテムを使用しないなら
				GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",GetItemNo);
				transform.parent.gameObject.SendMessage("ChangeStatus",ChangeStatusNo);
				transform.parent.gameObject.SendMessage("EndAction");
			}
		}else{
			GameObject.FindGameObjectWithTag("GameSceneController").SendMessage("ItemGet",GetItemNo);
			transform.parent.gameObject.SendMessage("ChangeStatus",ChangeStatusNo);
			transform.parent.gameObject.SendMessage("EndAction");
		}
	}
}

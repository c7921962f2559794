/*
 * Shows a room-change arrow only while roomTrue[roomno] is set in the save data. StartAction asks
 * the tagged scene controller to change room to the right or left.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	public int roomno;
	
	public bool roomxposright;
	
	void Awake(){//ゲームスタート時の状態を適用。
		if(!SaveData.Load.roomTrue[roomno]){
			gameObject.SetActive(false);
		}
	}

	void StartAction(){
		if(SaveData.Load.roomTrue[roomno]){
			if(roomxposright){
				GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().RoomChangeRight(roomno);
			}else{
				GameObject.FindGameObjectWithTag("GameSceneController").GetComponent<GameSceneControllr>().RoomChangeLeft(roomno);
			}
		}
	}
	
	public void ChangeArrowStatus(bool active){
		// The flag is saved at once, so the arrow's state survives a restart.
		SaveData.Load.roomTrue[roomno] = active;
		SaveData.Load.DataSave();
		gameObject.SetActive(active);
	}
}

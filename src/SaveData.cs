/*
 * Holds the game's progress in one persistent object and moves it to and from
 * EncryptedPlayerPrefs. The Load property finds the instance the first time it is used. Awake
 * keeps the first tagged copy and fills it with DataInit. Arrays are stored as comma-terminated
 * strings. DataSave writes them through BoolChangeText and IntChangeText, and DataInit reads them
 * back through ChangeBoolArr and ChangeIntArr into arrays of fixed size. DataDelete removes most
 * keys but not ImageData.
 */
using UnityEngine;

public class SaveData : MonoBehaviour {

	protected static SaveData load;

	public static SaveData Load{
		get{
			// The first instance found is cached. If none exists, an error is logged and null is
			// returned.
			if (load == null) {
				load = (SaveData)FindObjectOfType (typeof(SaveData));
				if (load == null) {
					Debug.LogError ("SaveData Load Error");
				}
			}
			return load;
		}
	}
	
	public bool[] FlagData;//フラグ管理
	public bool[] ImageData;//イメージトゥルー
	
	public int[] ItemStatus;//アイテムステータス
	public int[] RoomItemStatus;//ルームのアイテム情報
	public int[] QuestStatus;//クエストステータス
	
	public bool[] roomTrue;
	
	public int RoomNo;//部屋ナンバー
	public int EquipItemNo;//装備しているアイテムナンバー

	public int Sceneno;
	
	public int card;
	
	public bool firefire;
	
	public int ContinueOK;
	

	// Use this for initialization
	void Awake () {
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("SaveData");
		// A second tagged copy destroys itself, so only the first copy runs DataInit and keeps its
		// loaded state.
		if (objs.Length > 1) {
			Destroy (gameObject);
		}else{
			DataInit();
		}
		DontDestroyOnLoad (gameObject);
	}
	
	public void DataInit(){
		// These sizes fix each array's length. A stored list with more entries fills only the
		// first Length slots, and a shorter one leaves the rest at false or 0.
		FlagData = new bool[1000];
		ImageData = new bool[50];
		ItemStatus = new int[30];
		QuestStatus = new int[12];
		RoomItemStatus = new int[100];
		
		roomTrue = new bool[10];
		
		// The key list is set before any read; DataSave sets the same list again before writing.
		EncryptedPlayerPrefs.keys = new string[]{"KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5"};
		
		FlagData = ChangeBoolArr("FlagData",FlagData);//データ読み出し:文字列を配列に
		ImageData = ChangeBoolArr("ImageData",ImageData);//
				
		ItemStatus = ChangeIntArr("ItemStatus",ItemStatus);
		QuestStatus = ChangeIntArr("QuestStatus",QuestStatus);
		RoomItemStatus = ChangeIntArr("RoomItemStatus",RoomItemStatus);

		roomTrue = ChangeBoolArr("roomTrue",roomTrue);
		
		RoomNo = EncryptedPlayerPrefs.GetInt("RoomNo",0);
		EquipItemNo = EncryptedPlayerPrefs.GetInt("EquipItemNo",-1);//EquipItemNoは-1が初期値
		Sceneno = EncryptedPlayerPrefs.GetInt("Sceneno",0);
		
		ContinueOK = EncryptedPlayerPrefs.GetInt("ContinueOK",0);
		
	}
	
	public void DataDelete(){
		EncryptedPlayerPrefs.DeleteKey("FlagData");//キーを削除する
		EncryptedPlayerPrefs.DeleteKey("ItemStatus");
		EncryptedPlayerPrefs.DeleteKey("QuestStatus");
		EncryptedPlayerPrefs.DeleteKey("RoomItemStatus");
		EncryptedPlayerPrefs.DeleteKey("roomTrue");
		EncryptedPlayerPrefs.DeleteKey("RoomNo");
		EncryptedPlayerPrefs.DeleteKey("EquipItemNo");
		EncryptedPlayerPrefs.DeleteKey("Sceneno");
		EncryptedPlayerPrefs.DeleteKey("ContinueOK");
		
		// firefire is reset in memory only; this class never stores or loads it.
		firefire = false;
	}
	
	public void DataSave(){
		EncryptedPlayerPrefs.keys = new string[]{"KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5"};
		
		BoolChangeText("FlagData",FlagData);
		BoolChangeText("ImageData",ImageData);

		
		IntChangeText("ItemStatus",ItemStatus);
		IntChangeText("QuestStatus",QuestStatus);
		IntChangeText("RoomItemStatus",RoomItemStatus);

		BoolChangeText("roomTrue",roomTrue);
		
		EncryptedPlayerPrefs.SetInt("RoomNo", RoomNo);
		EncryptedPlayerPrefs.SetInt("EquipItemNo",EquipItemNo);
		EncryptedPlayerPrefs.SetInt("Sceneno",Sceneno);
		
		// Every save marks ContinueOK as 1. DataDelete removes it, so a later DataInit reads 0.
		ContinueOK = 1;
		EncryptedPlayerPrefs.SetInt("ContinueOK",ContinueOK);
	}
	
	/// <summary>
	/// The default is "0," repeated once per element, so a missing key reads as all false, and a
	/// short list reads false past its end. Only an entry of exactly 1 reads as true.
	/// </summary>
	bool[] ChangeBoolArr(string keytext,bool[] myarr){//データ読み出し
		string tempStr = string.Empty;
		for (int i = 0; i < myarr.Length; i++) {
			tempStr += "0,";
		}
		
		string getStr = EncryptedPlayerPrefs.GetString(keytext,tempStr);//データを入れる
		bool[] tempbool = new bool[myarr.Length];
				
		int cnt1 = 0;
		
		for(int i = 0;i<myarr.Length;i++){//配列の数繰り返す：
			// For "1,0," with cnt1 at 0, tmp is 1, so the entry is "1". cnt1 then becomes 2, the
			// next search finds 3, and the entry is "0".
			int tmp = getStr.IndexOf(",",cnt1);//cnt1の値から","の位置を探す
			
			if(tmp - cnt1 < 0){
				break;
			}
			// int.Parse throws on an entry that is not a number, such as the empty entry in
			// "1,,0,".
			if(int.Parse(getStr.Substring(cnt1,tmp - cnt1)) == 1){
				tempbool[i] = true;
			}
			cnt1 = tmp + 1;//cnt1を変更：次の","の位置を探すための値
		}
		
		return tempbool;
	}
	
	/// <summary>
	/// Writes "1," or "0," for each element, so {true,false} becomes "1,0,". The trailing comma
	/// lets the reader find the last entry.
	/// </summary>
	void BoolChangeText(string keytext,bool[] myarr){//データ書き込み
		string getStr = string.Empty;
		for (int i = 0; i < myarr.Length; i++) {
			if(myarr[i]){
				getStr += "1,";
			}else{
				getStr += "0,";
			}
		}
		EncryptedPlayerPrefs.SetString(keytext,getStr);
	}
	
	/// <summary>
	/// Parses the same way as ChangeBoolArr but keeps each number. A missing key yields the default
	/// string of zeros, so the array is all zeros.
	/// </summary>
	int[] ChangeIntArr(string keytext,int[] myarr){//データ読み出し
		string tempStr = string.Empty;
		for (int i = 0; i < myarr.Length; i++) {
			tempStr += "0,";
		}
		
		string getStr = EncryptedPlayerPrefs.GetString(keytext,tempStr);//データを入れる
		int[] tempint = new int[myarr.Length];
				
		int cnt1 = 0;
		
		for(int i = 0;i<myarr.Length;i++){//配列の数繰り返す：

			int tmp = getStr.IndexOf(",",cnt1);//cnt1の値から","の位置を探す
			
			// When no comma is found, the length goes negative: the list has ended, so this and the
			// later entries read as 0 instead of throwing.
			if(tmp - cnt1 < 0){
				break;
			}else{
				tempint[i] = int.Parse(getStr.Substring(cnt1,tmp - cnt1));
			}
			cnt1 = tmp + 1;//cnt1を変更：次の","の位置を探すための値

		}
		return tempint;
	}
	
	void IntChangeText(string keytext,int[] myarr){//データ書き込み
		string getStr = string.Empty;
		for (int i = 0; i < myarr.Length; i++) {
			// Negative values keep their sign and int.Parse reads them back, so {-1,3} becomes
			// "-1,3,".
			getStr += myarr[i] + ",";
		}
		EncryptedPlayerPrefs.SetString(keytext,getStr);
	}

}

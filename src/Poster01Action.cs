/*
 * Runs a tilt puzzle: while touch is on, the accelerometer turns gyro about z. Each time its angle
 * passes through the quarters 0–90, 90–180, 180–270 and 270–359 in rising order and comes back
 * into the first, one heart appears. Three such laps show niceobj, set FlagData[28] and give the
 * parent status 1. ActionStart resets the count, the flags and the hearts, and Return ends the
 * action.
 */
using UnityEngine;

public class Poster01Action : MonoBehaviour {
	
	public GameObject gyro;
	

	public GameObject niceobj;
	
	/// <summary>
	/// Quarter borders in degrees; the tests are strict, so an angle of exactly 0, 90, 180 or 270,
	/// or of 359 and above, sets no flag.
	/// </summary>
	private float[] anglez = {0f,90f,180f,270f,359f};
	private bool angleze0,angleze1,angleze2,angleze3;

	private GameObject selectedGameObject;

	/// <summary>
	/// Needs at least three entries, as kaitensuu indexes 0 to 2 before it reaches 3.
	/// </summary>
	public GameObject[] hartobjs;

	private bool GameClear;

	//回転回数
	private int kaitensuu;

	public void ActionStart(){
		touchok = true;
		GameClear =false;
		kaitensuu = 0;
		angleze0 = angleze1 = angleze2 = angleze3 = false;

		for(int i=0; i < hartobjs.Length;i++){
			hartobjs[i].SetActive(false);
		}
	}
	
	public void ActionEnd(){
		touchok = false;
	}

	void Update () {
		
		if (Input.touchCount > 0 && touchok) {
			
			if (Input.touches [0].phase == TouchPhase.Began) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);

				if (collider2d) {
					TouchMode = switchmode.Began;
					
					selectedGameObject = collider2d.gameObject;
					
					SelectObj ();
				}
				else{
					selectedGameObject = null;
				}
				
			}
			
			if (Input.touches [0].phase == TouchPhase.Moved) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				
				if (collider2d) {
					TouchMode = switchmode.Moved;
					
					selectedGameObject = collider2d.gameObject;
					
					SelectObj ();
				}
				else{
					selectedGameObject = null;
				}
				
			}
			
			if (Input.touches [0].phase == TouchPhase.Ended) {
				
				Vector2 tapPoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				
				Collider2D collider2d = Physics2D.OverlapPoint (tapPoint);
				
				if (collider2d) {
					TouchMode = switchmode.Ended;
					
					selectedGameObject = collider2d.gameObject;

					SelectObj ();
				}
				else{
					selectedGameObject = null;
				}
				
			}
			
			if (Input.touches [0].phase == TouchPhase.Canceled) {
				selectedGameObject = null;
				
				TouchMode = switchmode.Notouch;
			}
		}

		if (!GameClear && touchok) {
			//90度づつ回転4パターンでクリア

			float ud = 0;
			// Example: x 0.5 with y -0.8 gives 45 degrees; x 0.5 with y 0.3 gives -225, which
			// eulerAngles reports as 135.
			if(Input.acceleration.y < 0){
				ud = Input.acceleration.x * 90;
			}
			else{
				ud = Input.acceleration.x * -90 -180;
			}
			gyro.transform.rotation = Quaternion.AngleAxis(ud,new Vector3 (0, 0, 1));
			
			bool counted = false;
			// With all four flags set, re-entering the first quarter counts a lap. The flags then
			// reset so the next lap must pass every quarter again, and counted stops the block
			// below from re-arming angleze0 in this same frame.
			if (angleze0 && angleze1 && angleze2 && angleze3) {
				if(gyro.transform.eulerAngles.z > anglez[0]){
					if(gyro.transform.eulerAngles.z < anglez[1] && kaitensuu < 3){
						hartobjs[kaitensuu].SetActive(true);
						kaitensuu ++;
						Debug.Log("kaiten!!"+ kaitensuu);
						if(kaitensuu == 3){
							niceobj.SetActive(true);
							GameClear = true;
							Debug.Log("GameClear");
							SaveData.Load.FlagData[28] = true;
							this.transform.parent.gameObject.GetComponent<RoomItemScript>().ChangeStatus(1);
						}
						else{
							angleze0 =false;
							angleze1 =false;
							angleze2 =false;
							angleze3 =false;
						}
						counted = true;
					}
				}
			}
			
			if (!counted && gyro.transform.eulerAngles.z > anglez[0]) {
				if (gyro.transform.eulerAngles.z < anglez[1]) {
					// Entering the first quarter clears the later flags, so turning back into it
					// partway through a lap restarts that lap.
					angleze0 = true;
					angleze1 = false;
					angleze2 = false;
					angleze3 = false;
				}
			}
			if (angleze0) {
				if (gyro.transform.eulerAngles.z > anglez[1]) {
					if (gyro.transform.eulerAngles.z < anglez[2]) {
						angleze0 = true;
						angleze1 = true;
						angleze2 = false;
						angleze3 = false;
					}
				}
			}
			if (angleze0 && angleze1) {
				if (gyro.transform.eulerAngles.z > anglez[2]) {
					if (gyro.transform.eulerAngles.z < anglez[3]) {
						angleze0 = true;
						angleze1 = true;
						angleze2 = true;
						angleze3 = false;
					}
				}
			}
			if (angleze0 && angleze1 && angleze2) {
				if (gyro.transform.eulerAngles.z > anglez[3]) {
					if (gyro.transform.eulerAngles.z < anglez[4]) {
						angleze0 = true;
						angleze1 = true;
						angleze2 = true;
						angleze3 = true;
					}
				}
			}
		}
	}

	private void SelectObj ()
	{
		if (selectedGameObject.name == "Return") {
			if(TouchMode == switchmode.Began){
				this.transform.parent.gameObject.SendMessage("EndAction");
			}
		}

	}
	
	private enum switchmode
	{
		Notouch,
		Began,
		Moved,
		Ended
	}
	private switchmode TouchMode;
	
	
	//タッチ操作しているかどうか。falseではしない
	public bool touchok;
	
}

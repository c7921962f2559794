/*
 * Shows one of three sprites for a fire object that changes when tapped with certain items
 * equipped: item 26 lowers the stage and item 22 raises it. At Start the object hides itself
 * unless SaveData.Load.firefire is set. Once the stage would drop below zero, it gives the object
 * named Fire status 2 and deactivates itself.
 */
using UnityEngine;

public class FireFire : MonoBehaviour
{

	public Sprite[] firemode;

	/// <summary>
	/// Index into firemode, kept within 0..2 by SelectObj and starting at 1, so firemode needs at
	/// least three sprites.
	/// </summary>
	private int firemodeno;

	/// <summary>
	/// Set true in Start; no other method in this class changes it.
	/// </summary>
	public bool touchok;

	void Start ()
	{
		if (!SaveData.Load.firefire) {
			this.gameObject.SetActive (false);
		}
	
		firemodeno = 1;
		touchok = true;

	}
	// Update is called once per frame
	void Update ()
	{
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


	}


	private void SelectObj ()
	{
		if (selectedGameObject.gameObject == this.gameObject) {

			if(TouchMode == switchmode.Began){
			if(SaveData.Load.EquipItemNo == 26){
				firemodeno --;
			}
			else if(SaveData.Load.EquipItemNo == 22){
				firemodeno ++;
			}
				// Example: from 1, two taps with item 26 give 0 and then -1, which is clamped back
				// to 0 and triggers the Fire status change. A tap with any other item leaves the
				// stage as it is but still reassigns the sprite.
				if(firemodeno >= 2){
					firemodeno = 2;
				}
				else if(firemodeno < 0){
					firemodeno = 0;
					GameObject.Find("Fire").GetComponent<RoomItemScript>().ChangeStatus(2);
					this.gameObject.SetActive(false);
				}
				this.GetComponent<SpriteRenderer>().sprite = firemode[firemodeno];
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
	private GameObject selectedGameObject;


}

/*
 * Each frame, lights this object with range 350 only while the saved equipped item number equals
 * itemno, and while lit, moves it to the first touch's world position.
 */
using UnityEngine;

public class Spotlight : MonoBehaviour 
{
	public int itemno;
	public bool Spoton;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (SaveData.Load.EquipItemNo == itemno) 
		{
			gameObject.GetComponent<Light>().range = 350;
			Spoton = true;
		}

		else 
		{
			gameObject.GetComponent<Light>().range = 0;
			Spoton=false;
		}

		if (Input.touchCount > 0 && Spoton) 
		{
			//フリックの始まりの判定
			if (Input.touches[0].phase == TouchPhase.Began) {
				Vector2 vec = Camera.main.ScreenToWorldPoint(Input.touches[0].position);        
				// Only x and y come from the touch, and the current z is kept, so the light's
				// depth never changes.
				transform.position = new Vector3(vec.x, vec.y, transform.position.z);     
				
				//スワイプしている時はオブジェクトを移動
			}else if (Input.touches[0].phase == TouchPhase.Moved) {
				Vector2 vec = Camera.main.ScreenToWorldPoint(Input.touches[0].position);        
				transform.position = new Vector3(vec.x, vec. y, transform.position.z);
			}
		}
	}
}

/*
 * Drags this object with the first finger and flings it on release, keeping its position inside
 * the negated bounds of scrollrect. A ScrollStart overload arms scrolling. One overload also
 * limits drags to touches whose world y lies between miny and maxy. Moved touches add the finger's
 * delta straight to the position. On Ended, the last delta is projected ahead and iTween eases the
 * object there. Any touch end clears ScrollOK, so ScrollStart must be called again before the next
 * drag.
 */
using UnityEngine;

public class ScrollController : MonoBehaviour {

	public bool ScrollOK;
	[SerializeField]
	bool movemode = false;
	public Rect scrollrect = new Rect();
	Vector2 delta = new Vector2();
	float miny;
	float maxy;
	bool scrollarea;
	
	public void ScrollStart(Rect myrect){
		scrollrect = myrect;
		ScrollOK = true;
	}
	
	public void ScrollStart(Rect myrect,float myminy,float mymaxy){
		miny = myminy;
		maxy = mymaxy;
		scrollrect = myrect;
		ScrollOK = true;
		scrollarea = true;
	}

	/// <summary>
	/// Sets ScrollOK without changing the rect; with tween set, it also stops a fling in progress.
	/// </summary>
	public void ScrollStart(bool myscroll,bool tween){
		if(myscroll){
			ScrollOK = true;
		}
		else{
			ScrollOK = false;
		}
		if(tween){
			iTween.Stop(gameObject);
			movemode = false;
		}
	}
	
	public void rectChange(Rect myrect){
		scrollrect = myrect;
	}
	
	void Update () {
		if(ScrollOK && Input.touchCount > 0){
			bool okscroll = true;
			
			// scrollarea is never cleared, so once the three-argument overload has run, the band
			// limit stays in force for later overloads too.
			if(scrollarea){
				float touchyPosition = Camera.main.ScreenToWorldPoint(Input.touches[0].position).y;
				if(touchyPosition >= miny && touchyPosition <= maxy){okscroll = true;}
				else{okscroll = false;}
			}
			
			if(okscroll){
				// A new touch stops any running fling so the object stays under the finger.
				if(Input.touches[0].phase == TouchPhase.Began){
					iTween.Stop(gameObject);
					movemode = false;
				}
				
				if(Input.touches[0].phase == TouchPhase.Moved){
					movemode = true;
					
					// The last Moved delta is kept for projecting the fling on release.
					delta = Input.touches[0].deltaPosition;
					
					float newx = transform.position.x + Input.touches[0].deltaPosition.x;
					float newy = transform.position.y + Input.touches[0].deltaPosition.y;
					
					// x must stay between -xMax and -xMin. With xMin 0 and xMax 640, it stays
					// within -640 to 0.
					if(newx >= -scrollrect.xMin){
						newx = -scrollrect.xMin;
					}
					if(newx <= -scrollrect.xMax){
						newx = -scrollrect.xMax;
					}
					if(newy >= -scrollrect.yMin){
						newy = -scrollrect.yMin;
					}
					if(newy <= -scrollrect.yMax){
						newy = -scrollrect.yMax;
					}
		
					transform.position = new Vector3(newx,newy,transform.position.z);
				}
			}
		}
		
		if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended){
			ScrollOK = false;
			if(movemode){
				movemode = false;
				// delta/deltaTime is a per-second speed, and dividing by 4 projects a quarter
				// second ahead. At 60 fps, a delta of (10,0) puts the target 150 units to the
				// right before clamping.
				Vector2 wallpoint = new Vector2(transform.position.x + (delta.x/Time.deltaTime/4), transform.position.y + (delta.y/Time.deltaTime/4));
			
				if(wallpoint.x >= -scrollrect.xMin){
					wallpoint = new Vector2(-scrollrect.xMin,wallpoint.y);
				}
				if(wallpoint.x <= -scrollrect.xMax){
					wallpoint = new Vector2(-scrollrect.xMax,wallpoint.y);
				}
				if(wallpoint.y >= -scrollrect.yMin){
					wallpoint = new Vector2(wallpoint.x,-scrollrect.yMin);
				}
				if(wallpoint.y <= -scrollrect.yMax){
					wallpoint = new Vector2(wallpoint.x,-scrollrect.yMax);
				}
			
				float distance = Vector2.Distance(new Vector2(transform.position.x,transform.position.y),wallpoint);
				// Speed is the mean size of delta x and y per second, divided by 8. For example,
				// delta (10,-10) at 60 fps gives 75 units/s. Zero time skips the tween.
				float timer = distance / ((Mathf.Abs(delta.x) + Mathf.Abs(delta.y))/2/Time.deltaTime/8);
			
				if(timer > 0){	
					iTween.MoveTo(gameObject,iTween.Hash("x",wallpoint.x,"y",wallpoint.y,"time",timer,"easetype",iTween.EaseType.easeOutQuart));
				}
			}
		}
	}
}

/*
 * Draws an on-screen steering wheel with IMGUI and turns its rotation into a steer value in
 * PlayerPrefs while controlmode is 1 and pausemenu is 0. total holds the wheel angle in degrees,
 * and steer is total/180. In the editor the Horizontal axis and the mouse drive it; elsewhere,
 * touches inside the larger steeringRect2 do. OnDown records a start angle, OnDrag adds angle
 * changes, and OnUp zeroes steer and sets isMouseUp, so Update springs total back toward 0. OnGUI
 * rotates the texture by total.
 */
using UnityEngine;

	public class Rotation : MonoBehaviour {
	public Camera hcamera;
		bool flag;
		bool isMouseUp;
		Rect steeringRect, steeringRect2;
		public Texture2D touchRectTexture, texture_steering;
		float stx, sty;
	public GameObject Vehicle, Vehicle1, Vehicle2, Vehicle3,Vehicle4;
	public int busNum ;
		Vector2 p1, p2;
		   float angle2;
  		  float angle1;
   			 float total, prevtotal;
   			 bool isClockwise;
   			  RuntimePlatform Platform;
	   		 RaycastHit hit,hit2;
	   		 int steeringTouchPoint=0;
	   		 float currentsteer=0;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Vehicle") == 1) {
			Vehicle = Vehicle1;
		}else if (PlayerPrefs.GetInt ("Vehicle") == 2) {
			Vehicle = Vehicle2;
		} else if (PlayerPrefs.GetInt ("Vehicle") == 3) {
			Vehicle = Vehicle3;
		} else if (PlayerPrefs.GetInt ("Vehicle") == 4) {
			Vehicle = Vehicle4;
		}
		

		// The wheel sits at design point (25,260) in 800x480 units. Both sides use getX, so the
		// wheel stays square: at 1600x960, stx=50, sty=520 and the side is 440. steeringRect2 is a
		// 400-unit touch area shifted 90 units left and up.
		sty = Utils.getY (260);
		stx = Utils.getX(25);
		flag = false;
		
		steeringRect = new Rect (stx, sty , Utils.getX(220),Utils.getX (220) );
		steeringRect2 = new Rect (stx-Utils.getX(90), sty-Utils.getY(90), Utils.getX(400),Utils.getX (400) );
		Platform = Application.platform;

	}

	
	// Update is called once per frame
	void Update () {

		if (PlayerPrefs.GetInt ("controlmode") == 1&&PlayerPrefs.GetInt("pausemenu")==0) {
			Ray ray;
			int touchCount = Input.touchCount;

						ray = hcamera.ScreenPointToRay(Input.mousePosition);
						if (Platform == RuntimePlatform.OSXEditor || Platform == RuntimePlatform.WindowsEditor) {
								if (Input.GetAxis ("Horizontal") > 0) {
									isMouseUp = false;
								// Each frame the axis is held, total moves by axis·8 degrees, so
								// at full axis steer reaches 1 after about 23 frames (180/8).
								// steer is written only while it is under 1, or over -1 when
								// turning left.
								total += Input.GetAxis ("Horizontal") * 8;
								currentsteer = total / 180;
								if(currentsteer<1){
									PlayerPrefs.SetFloat ("steer", currentsteer );
								}
								}
								if (Input.GetAxis ("Horizontal") < 0) {
									isMouseUp = false;
								total += Input.GetAxis ("Horizontal") * 8;
								currentsteer = total / 180;
								if(currentsteer>-1){
								PlayerPrefs.SetFloat ("steer", currentsteer );
								}
								}
						if (Input.GetMouseButtonDown (0)) {
										OnDown (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
								}
								if (Input.GetMouseButton (0)) {
										OnDrag (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
								} else if (Input.GetMouseButtonUp (0)) {
										OnUp ();
								}
						} else {
								// With no touches, OnUp runs every frame, which keeps steer at 0
								// and the return spring active.
								if (touchCount == 0) {
										OnUp ();
								}
						for (int i=0; i <Input.touchCount; i++) {
										Touch myTouch = Input.GetTouch (i);
										ray = hcamera.ScreenPointToRay (myTouch.position);
										if (myTouch.phase == TouchPhase.Began && isInBounds (myTouch.position)) {
											OnDown (myTouch.position);
												// Only an Ended or Canceled phase on the touch index
												// that began on the wheel releases it.
												steeringTouchPoint=i;
										} if (myTouch.phase == TouchPhase.Moved && isInBounds (myTouch.position)) {
												OnDrag (myTouch.position);
										} else if (myTouch.phase == TouchPhase.Ended) {
												if (i == steeringTouchPoint) {
														OnUp ();
												}
										} else if (myTouch.phase == TouchPhase.Canceled) {
												if (i == steeringTouchPoint) {
														OnUp ();
												}
										}
								}
						}



						if (isMouseUp) {
				if(total>0){
					// On release, total moves toward 0 by getX(14) (14 at 800 px wide, 33.6 at
					// 1920). It then moves by a further 14 in the direction isClockwise gives.
					// Passing zero clamps it to 0 and clears isMouseUp.
					total = total - Utils.getX(14);
					if (total <0) {
						total=0;
						isMouseUp = false;
					}
					currentsteer=total/180;
				}else if(total<0){
					total = total + Utils.getX(14);
					if (total >0) {
						total=0;
						isMouseUp = false;
					}
					currentsteer=total/180;
				}
							
								if (isClockwise) {
										total = total - 14;
										if (total < 0) {
												total = 0;
												isMouseUp = false;
										}
										prevtotal = total;
								} else if (!isClockwise) {
										total = total + 14;
										if (total > 0) {
												total = 0;
												isMouseUp = false;
										}
										prevtotal = total;
								}
						}
		}
				}
	
	bool isInBounds (Vector2 position) {
		// GUI rectangles have y pointing down, while touch positions have y pointing up, so y is
		// flipped before Contains.
		Vector2 inversedPosition = new Vector2(position.x, Screen.height - position.y);
		
		
		if (steeringRect2.Contains(inversedPosition))
			return true;
		
		else
			return false;
	}
	void OnDown(Vector2 touch){
		isMouseUp=false;
		 p1 = touch;
		// The wheel centre is given in y-up screen coordinates, which is why sty is subtracted
		// from Screen.height.
		angle1 = GetAngleOfLineBetweenTwoPoints (new Vector2 (stx + steeringRect.width / 2, Screen.height-sty - steeringRect.height / 2), p1);
		}
	

	void OnDrag (Vector2 touch)
	{ 
			angle2 = GetAngleOfLineBetweenTwoPoints (new Vector2 (stx + steeringRect.width / 2,  Screen.height-sty-steeringRect.height / 2), p1);
	if (total > 270)
			total = 270;
	if (total < -270)
			total = -270;
			int a1 = (int)angle1;
			int a2 = (int)angle2;
	
			// A change is added only when both angles have the same sign, so a step that crosses
			// Atan2's wrap is dropped instead of counted as a jump of nearly 360°. For example,
			// a1=30 and a2=20 add 10; a1=-40 and a2=-50 also add 10.
			if (a1 != a2) {
				if (a1 < 0 && a2 < 0) {
					total = total + Mathf.Abs (a2) - Mathf.Abs (a1);
					currentsteer=total/180;
					if(currentsteer<1){
					PlayerPrefs.SetFloat ("steer", currentsteer );
					}
				}
				if (a1 > 0 && a2 > 0) {
					total = total + Mathf.Abs (a1) - Mathf.Abs (a2);
					currentsteer=total/180;
					if(currentsteer>-1){
					PlayerPrefs.SetFloat ("steer", currentsteer );
					}
				}
					// isClockwise records whether total last rose; the release spring in Update
					// uses it for its second step.
					if(total>=prevtotal){
						isClockwise=true;
					}else if(total<=prevtotal){
					isClockwise=false;
					}
					prevtotal=total;
	
			}
			angle1 = angle2;
			p1 = touch;
	}
	
	void OnUp ()
	{
			angle1 = angle2;
			isMouseUp = true;
		PlayerPrefs.SetFloat ("steer",0);
			
	}
	float GetAngleOfLineBetweenTwoPoints (Vector2 p1, Vector2 p2)
	{
		float xDiff = p2.x - p1.x;
		float yDiff = p2.y - p1.y;
		// Atan2 returns -180 to 180 degrees, measured from +x and counterclockwise in y-up
		// coordinates.
		return Mathf.Atan2 (yDiff, xDiff) * Mathf.Rad2Deg;
	}
	
	void OnGUI ()
	{ if(PlayerPrefs.GetInt("pausemenu")==0){
				if (PlayerPrefs.GetInt ("controlmode") == 1 && transform != null) {
		if (total > 270)
			total = 270;
		if (total < -270)
			total = -270;
		GUI.color = new Color32 (255, 255, 255, 150);
		GUI.depth = 2;
		GUI.color = new Color32 (255, 255, 255, 255);
		// The pivot uses GUI y-down coordinates (sty plus half the height), unlike the touch
		// centre in OnDown. The rotation stays in GUI.matrix for the rest of this OnGUI call.
		GUIUtility.RotateAroundPivot (total, new Vector2 (stx + steeringRect.width / 2, sty + steeringRect.height / 2));
		GUI.DrawTexture (steeringRect , touchRectTexture);
					}
				}
	}
}

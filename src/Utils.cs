/*
 * Maps 800x480 design coordinates to the current screen: getX(400) on a 1920-wide screen gives
 * 960, and getY(240) on a 1080-high screen gives 540.
 */
using UnityEngine;

public class Utils {


	public static float getX(float valX){

		float newVal=(valX/800) *100;
		return (newVal/100) * Screen.width;
	}
	public static float getY(float valY){
		
		float newVal=(valY/480) *100;
		return (newVal/100) * Screen.height;
	}
		

	public bool isBackKeyPressed () 
	{
		return Input.GetKeyDown(KeyCode.Escape);	// Back button
	}
}

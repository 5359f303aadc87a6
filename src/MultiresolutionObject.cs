/*
 * Fits an object laid out for an 800x480 design to the current aspect ratio by scaling its local x
 * scale and x position once at start; MultiScaleX applies the same x-position correction to any
 * other object.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {

	public float DesignWidth;
	public float DesignHeight;

	// Use this for initialization
	void Start () {

		DesignWidth = 800f;
		DesignHeight = 480f;
		Screen.orientation =ScreenOrientation.Landscape;

		float screenWidth = Screen.width;
		float screenHeight = Screen.height;

		float scaleX = transform.localScale.x;
		
		// The factor is (480/800)·(width/height): a 1920x1080 screen gives 0.6·1.778 ≈ 1.067, and
		// an 800x480 screen gives exactly 1.
		float newScaleX = scaleX * 480f/800f * screenWidth/screenHeight;

		transform.localScale = new Vector3(newScaleX, transform.localScale.y, transform.localScale.z);
		float xPos = transform.localPosition.x * 480f/800f * screenWidth/screenHeight;

		transform.localPosition = new Vector3(xPos, transform.localPosition.y, transform.localPosition.z);
	}

	public static void MultiScaleX(GameObject obj){
		float xPos = obj.transform.localPosition.x * 480f/800f * Screen.width/Screen.height;
		obj.transform.localPosition = new Vector3(xPos, obj.transform.localPosition.y, obj.transform.localPosition.z);
	}
}

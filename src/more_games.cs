/*
 * Each frame, a left click is raycast through the camera on the object named "UICamera", and
 * hitting "more_btn" opens a store search link.
 */
using UnityEngine;
using DG.Tweening;

public class more_games : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Camera cam = GameObject.Find ("UICamera").GetComponent<Camera>();
		
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.transform.name=="more_btn")
				{
				    more_games_fun();
				}
			}
		}
	}
	public void more_games_fun()
	{
		// If opening the market link throws, the web store page is opened instead.
		try
		{
		Application.OpenURL ("market://search?q=pub:JalbeRex");
		}
		catch
		{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=JalbeRex");
		}
	}
	
}

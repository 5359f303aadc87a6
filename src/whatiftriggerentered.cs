using UnityEngine;

public class whatiftriggerentered : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("left",0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	
	void OnTriggerEnter (Collider col)
	{
		// left is 1 while a collider is inside. The first exit clears it, even if another collider
		// remains.
		PlayerPrefs.SetInt("left",1);
	}
	void OnTriggerExit (Collider col)
	{
		PlayerPrefs.SetInt("left",0);
	}
}

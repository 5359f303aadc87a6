using UnityEngine;

public class whatifrighttriggered : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("right",0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider col)
	{
		// right is 1 while a collider is inside. The first exit clears it, even if another
		// collider remains.
		PlayerPrefs.SetInt("right",1);
	}
	void OnTriggerExit (Collider col)
	{
		PlayerPrefs.SetInt("right",0);
	}
}

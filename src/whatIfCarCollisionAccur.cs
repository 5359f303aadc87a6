using UnityEngine;

public class whatIfCarCollisionAccur : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter (Collision col)
	{
		// Any collision, whatever the other object is, sets this flag. Nothing here clears it.
		PlayerPrefs.SetInt("carcollidingis",1);
	}
}

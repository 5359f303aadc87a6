using UnityEngine;

public class triggerenter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Entering this trigger has no effect; every callback here is empty.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{
	}
}

using UnityEngine;

public class AnimationClose : MonoBehaviour {

	public GameObject strecher,gameplay;
	// Use this for initialization
	void Start () {
		// gameplay stays hidden from scene start.
		gameplay.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter (Collision collision)
	{
		// Only objects tagged Vehicle hide strecher.
		if(collision.gameObject.tag=="Vehicle"){
			Debug.Log("hit with collider");
			strecher.SetActive(false);
		}
	}
}

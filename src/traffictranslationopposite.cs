/*
 * Recycles an oncoming traffic car. When it falls more than 30 units behind the object tagged car,
 * it jumps to one of four lanes 500–799 units ahead; lanes 1–2 turn it 180° and lanes 3–4 reset
 * its rotation. Within 250 units ahead it moves along its local z each frame, at a step set by its
 * x band. Hitting the car sets carcol to 1, which SmoothFollowCSharp reads to end the game.
 */
using UnityEngine;

public class traffictranslationopposite : MonoBehaviour {
	public GameObject car;
	private float selectedLocation_X;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("carcol",0);
	
	}
	
	// Update is called once per frame
	void Update () {
		// An object tagged car must exist, since FindGameObjectWithTag is dereferenced directly
		// here and below.
		if(transform.position.z<GameObject.FindGameObjectWithTag("car").transform.position.z-30){
			// The integer Random.Range excludes its upper bound, so lane is 1 to 4.
			int lane = Random.Range(1,5);

			if(lane==1){
				selectedLocation_X=85.605f;
				transform.localRotation = Quaternion.Euler(0,180f,0);
			}
			else if(lane==2){
				selectedLocation_X=96.617f;
				transform.localRotation = Quaternion.Euler(0,180f,0);
			}
			else if(lane==3){
				selectedLocation_X=107.79f;
				transform.localRotation = Quaternion.identity;
			}
			else if(lane==4){
				selectedLocation_X=119.37f;
				transform.localRotation = Quaternion.identity;
			}
			
			transform.position= new Vector3(selectedLocation_X,transform.position.y,GameObject.FindGameObjectWithTag("car").transform.position.z+Random.Range(500,800));
		}

		if(transform.position.z<GameObject.FindGameObjectWithTag("car").transform.position.z+250){

			if(transform.position.x<=77.000f){
				// Translate moves in local space, so cars rotated 180° move toward -z. The step is
				// fixed per frame, so on-screen speed follows the frame rate.
				transform.Translate(0,0,0.3f);
			}
			else if(transform.position.x<=97.617f){
				transform.Translate(0,0,0.6f);
			}else if(transform.position.x<=108.790f){
				transform.Translate(0,0,0.9f);
			}else if(transform.position.x<=128f){
				transform.Translate(0,0,1f);
			}
		} 

	}


	void OnCollisionEnter (Collision col)
	{
		if (col.collider.tag.Equals("car"))
		{
			PlayerPrefs.SetInt("carcol",1);
		}
	}
}

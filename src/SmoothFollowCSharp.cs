/*
 * Chase camera. In LateUpdate it moves to a point distance behind target along the damped yaw,
 * sets a damped height and looks at the target; the cam key picks distance and height. While
 * carcol is 1 it also shifts along z and, in mode 0, starts gameoverg, which records a Crash after
 * one second and loads the Game Over scene.
 */
using System.Collections;
using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour {

	public Transform target;
	public float distance = 6.0f;
	public float height = 1.5f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 0;
	public GameObject tempObj;
	
	float dist;
	public GameObject car1;
	public GameObject[] followpoints;
	[AddComponentMenu("Camera-Control/Smooth Follow")]
	void  Start (){
		// Start writes Vehicle 1 and mode 0 before reading them, so car1 is activated and target
		// becomes followpoints[0].
		PlayerPrefs.SetInt("Vehicle",1);
		PlayerPrefs.SetInt("mode",0);
		if (PlayerPrefs.GetInt ("Vehicle") == 1) {
			car1.SetActive (true);
			target = followpoints [0].transform;
		} 

	}
	
	void  LateUpdate (){
		if(PlayerPrefs.GetInt("cam")==0){
			distance=10;
			height=5;
		}
		if(PlayerPrefs.GetInt("cam")==1){
			distance=8;
			height=2;
		}

		if(PlayerPrefs.GetInt("carcol")==0){

		}
		if(PlayerPrefs.GetInt("carcol")==1){
			transform.position= new Vector3(transform.position.x,height,target.position.z+dist);
			dist++;
			if(PlayerPrefs.GetInt("mode")==0){
				// Each frame with carcol at 1 starts another gameoverg, and each one waits its own
				// second.
				StartCoroutine("gameoverg");
			}
		}
		if (!target)
			return;
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// With the default rotationDamping of 0, the lerp factor is 0 and the camera yaw stays
		// where it is. heightDamping 2 at 60 fps closes about 3.3% of the height gap each frame.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping*Time.deltaTime);
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		// Starts at the target, backs off distance along the damped yaw, then replaces y with the
		// damped height.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x , currentHeight, transform.position.z);
		transform.LookAt (target);
	}
	IEnumerator gameoverg(){
		// WaitForSeconds uses scaled time, so a paused timeScale of 0 holds the game-over load.
		yield return new WaitForSeconds(1);
		PlayerPrefs.SetString("GameOver","Crash");
		Application.LoadLevel("Game Over");
		StopCoroutine("gameoverg");
	}
}

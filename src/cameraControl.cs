/*
 * Each frame resets the persisted "carcollidingis" flag to 0 whenever it reads 1.
 */
using UnityEngine;

public class cameraControl : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
        if (PlayerPrefs.GetInt("carcollidingis") == 1)
        {
            PlayerPrefs.SetInt("carcollidingis", 0);
        }
	}
}

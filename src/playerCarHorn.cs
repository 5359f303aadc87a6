/*
 * While the "horn" key is 1, casts a ray from this object along world forward; a tagged hit within
 * 150 units is stored as "currentTrafficCar" with "doray" set to 1, which rayCast and rayObject
 * read.
 */
using UnityEngine;
using System.Collections;

public class playerCarHorn : MonoBehaviour {

    public GameObject trucklights;
    public GameObject sunstorm3lights;
    public GameObject sunstorm2lights;
    public GameObject sunstormlights;
   
	// Use this for initialization
	void Start () {
        trucklights.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.GetInt("horn") == 1)
        {
            RaycastHit hit;
            // The lights come on only when the ray hits something; a miss leaves them as they
            // were.
            if(Physics.Raycast(transform.position,Vector3.forward,out hit, 150f))
            {
                trucklights.SetActive(true);
                
                Debug.DrawLine(transform.position,hit.point);
               
                        if (hit.collider.tag != "Untagged" && hit.distance < 350f)
                        {
                            PlayerPrefs.SetString("currentTrafficCar", hit.collider.tag);
                            PlayerPrefs.SetInt("doray", 1);
                        }        
            }
        }
        // Any horn value other than 0 or 1 leaves the lights unchanged.
        if (PlayerPrefs.GetInt("horn") == 0 )
        {
            trucklights.SetActive(false);
        } 
	}
    IEnumerator wait_inactive()
    {
        yield return new WaitForSeconds(0.1f);
        StopCoroutine("wait_inactive");
    }
}

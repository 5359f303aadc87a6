/*
 * Recycles this traffic object: once it falls 30 units behind the chosen player vehicle, it jumps
 * 500 units ahead of the "car"-tagged object into the lane x picked by "Move". Its mesh collider
 * stays a trigger for one second after the jump, and touching the "car" sets "carcol".
 */
using UnityEngine;
using System.Collections;

public class traffic_tranlation : MonoBehaviour {

    public GameObject[] carss;
    GameObject car;
    [HideInInspector]
    public DriveScript driveScript;
    [HideInInspector]
    public GameObject traffic;
    float selectedLocation_X;
    public GameObject enemyCar;
    void Start()
    {
        PlayerPrefs.SetInt("carcol", 0);
        // Vehicle values 1 to 4 pick carss[0] to carss[3], so carss needs four entries.
        if (PlayerPrefs.GetInt("Vehicle") == 1)
        {
            car = carss[0];
        }
        else if (PlayerPrefs.GetInt("Vehicle") == 2)
        {
            car = carss[1];
        }
        else if (PlayerPrefs.GetInt("Vehicle") == 3)
        {
            car = carss[2];
        }
        else if (PlayerPrefs.GetInt("Vehicle") == 4)
        {
            car = carss[3];
        }
    }
	void Update () 
    {
        // Example: with the vehicle at z 1000 and this object at z 960, which is below 970, it
        // respawns at z 1500 when the tagged car is also at z 1000.
        if (transform.position.z < (car.transform.position.z -30f))
        {
            if (PlayerPrefs.GetInt("Move") == 1)
            {
                Debug.Log("moveleft=true");
                // A Move value other than 1 or 2 keeps the previous x, which is 0 before any
                // respawn.
                selectedLocation_X = 91;
            }
            else if (PlayerPrefs.GetInt("Move") == 2)
            {
                Debug.Log("moveright=true");
                selectedLocation_X = 112;
            }
            GetComponentInChildren<MeshCollider>().isTrigger =true;
            transform.position = new Vector3(selectedLocation_X, transform.position.y, GameObject.FindGameObjectWithTag("car").transform.position.z+500);
            StartCoroutine("Delay");
        } 
	}
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "car")
        {
            Debug.Log("CaR ColliSION");
            PlayerPrefs.SetInt("carcol", 1);
        }
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
        GetComponentInChildren<MeshCollider>().isTrigger = false;   
    }
}

/*
 * Each frame saves this object's distance to the "car"-tagged object as "distance" and, when
 * "mode" is 2, shows the seconds left of a 100-second countdown.
 */
using UnityEngine;

public class distanceCal : MonoBehaviour {

    double distance,timeLeft;
    public TextMesh timme;

	// Use this for initialization
	void Start ()
    {
        timme.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Divided by 1000 and rounded to one decimal, so 2360 units stores 2.4.
        distance = System.Math.Round(Vector3.Distance(GameObject.FindGameObjectWithTag("car").transform.position, transform.position) / 1000, 1);
        PlayerPrefs.SetFloat("distance",(float)distance);
        if(PlayerPrefs.GetInt("mode")==2)
        {
            timme.gameObject.SetActive(true);
            timeLeft = System.Math.Round(100 - Time.timeSinceLevelLoad, 0);
            timme.text = timeLeft.ToString()+" sec";
        }
        
       

	}
}

/*
 * While "doray" is 1, casts unlimited rays along world +x and -x from this object and writes
 * "right" and "left": 1 when a tagged collider is within 20 units, and 0 otherwise. rayCast reads
 * 0 as that side being free.
 */
using UnityEngine;

public class rayObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(PlayerPrefs.GetInt("doray")==1)
        {
            RaycastHit hit, hit1;
            // A ray that hits nothing leaves "right" at its last value.
            if (Physics.Raycast(transform.position, Vector3.right, out hit))
            {
                Debug.DrawLine(transform.position, hit.point);
                Debug.Log(hit.collider.tag);
                // Example: a tagged car 15 units away sets right to 1, while an untagged hit at
                // any distance sets it to 0.
                if (hit.collider.tag != "Untagged")
                {

                    // A tagged hit further than 20 units marks that side free.
                    if (hit.distance <= 20f )
                    {
                        PlayerPrefs.SetInt("right", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("right", 0);
                    }

                }
                else if (hit.collider.tag == "Untagged")
                {
                    PlayerPrefs.SetInt("right", 0);
                }
                else
                {
                    PlayerPrefs.SetInt("right", 0);
                }
            }
            if (Physics.Raycast(transform.position, Vector3.left, out hit1))
            {
                Debug.DrawLine(transform.position, hit1.point);
                Debug.Log(hit1.collider.tag);
                if (hit1.collider.tag != "Untagged")
                {
                    // The left side follows the same 20-unit rule as the right.
                    if (hit1.distance <= 20f)
                    {
                        PlayerPrefs.SetInt("left", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("left", 0);
                    }
                }
                else if (hit1.collider.tag == "Untagged")
                {
                    PlayerPrefs.SetInt("left", 0);
                }
                else
                {
                    PlayerPrefs.SetInt("left", 0);
                }
            }
        }
	}
}

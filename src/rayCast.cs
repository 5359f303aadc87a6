/*
 * Drives one traffic car. Each frame it counts close passes of the "car"-tagged object into shared
 * PlayerPrefs. When playerCarHorn has stored this car's tag in "currentTrafficCar", it picks a
 * neighbouring lane from its x position and the "left", "right" and "trafficway" keys, with
 * rayObject writing left and right. The chosen delayMovement coroutine then slides the car 0.05
 * units per step, restarting itself until a stop x is crossed, and finally clears "doray" and the
 * indicator so that a new change can begin.
 */
using UnityEngine;
using System.Collections;

public class rayCast : MonoBehaviour
{
    /// <summary>
    /// Each array needs at least eight entries, one per car tag in the order bus, opentruck, lexis,
    /// lingo, newsvan, garbagetruck, oiltruck, van.
    /// </summary>
    public GameObject[] right,left;
    int count;
    /// <summary>
    /// One indicator per car tag, in the same order; child 1 is lit for moves toward larger x and
    /// child 0 for moves toward smaller x.
    /// </summary>
    public GameObject[] indis;
    /// <summary>
    /// Tag slot of the last lane change; -1 until the first one.
    /// </summary>
    int index=-1;
	// Use this for initialization
	void Start ()
    {
        // Every instance resets both counters when it starts, so the close-call total restarts
        // with each car's Start.
        PlayerPrefs.SetInt("counting", 0);
        for (int i = 0; i < 8; i++)
        {
            right[i].SetActive(false);
            left[i].SetActive(false);
        }
        PlayerPrefs.SetInt("closecalls", 0);
        for (int i = 0; i < 8; i++)
        {
            indis[i].SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Counts while the car is inside a strict window of under 1 unit in z and under 10 units
        // in x: dz 0.5 with dx 5 counts, but dz of exactly 1 does not. Each frame in the window
        // adds one, so a slow pass adds more than a fast one.
        if ((transform.position.z - GameObject.FindGameObjectWithTag("car").transform.position.z) < 1)
        {
            if ((transform.position.z - GameObject.FindGameObjectWithTag("car").transform.position.z) > -1)
            {
                if ((transform.position.x - GameObject.FindGameObjectWithTag("car").transform.position.x) > -10)
                {
                    if ((transform.position.x - GameObject.FindGameObjectWithTag("car").transform.position.x) < 10)
                    {
                        PlayerPrefs.SetInt("counting", PlayerPrefs.GetInt("counting") + 1);
                        // closecalls mirrors counting, which is summed over all traffic cars.
                        PlayerPrefs.SetInt("closecalls", PlayerPrefs.GetInt("counting"));
                    }
                }
            }
        }
        // Every car sharing the tag reacts, not only the one the horn ray hit. The horn hands the
        // tag over every frame it is held, so a car whose indicator is on (a lane change under
        // way) starts no second one.
        if(gameObject.GetComponent<Collider>().tag == PlayerPrefs.GetString("currentTrafficCar") && (index < 0 || !indis[index].activeSelf))
        { 
            // A tag not listed here leaves index at its previous value.
            if(gameObject.GetComponent<Collider>().tag == "bus")
            {
                index = 0;
            }
            else if (gameObject.GetComponent<Collider>().tag == "opentruck")
            {
                index = 1;
            }
            else if (gameObject.GetComponent<Collider>().tag == "lexis")
            {
                index = 2;
            }
            else if (gameObject.GetComponent<Collider>().tag == "lingo")
            {
                index = 3;
            }
            else if (gameObject.GetComponent<Collider>().tag == "newsvan")
            {
                index = 4;
            }
            else if (gameObject.GetComponent<Collider>().tag == "garbagetruck")
            {
                index = 5;
            }
            else if (gameObject.GetComponent<Collider>().tag == "oiltruck")
            {
                index = 6;
            }
            else if (gameObject.GetComponent<Collider>().tag == "van")
            {
                index = 7;
            }



            // Shows this tag's right and left objects and hides the other seven; the first
            // movement step hides them again.
            right[index].SetActive(true);
            left[index].SetActive(true);
            for (int i = 0; i < 8; i++ )  
                    {
                        if(i!=index)
                        {
                            right[i].SetActive(false);
                            left[i].SetActive(false);
                        }
                    }
                
            // Chooses by x band: up to 86.605, up to 97.617, up to 108.79, and up to 120.37;
            // beyond that no move starts. Each move ends inside an adjacent band: moving right
            // from 86 stops once x passes 96.617, which is still at most 97.617.
            float carlocation_X;
            carlocation_X = gameObject.transform.position.x;
            // The first band can only move toward larger x, and only when trafficway is 1 and
            // right is 0.
            if (carlocation_X <= 86.605f)
            {
                   
                        if(PlayerPrefs.GetInt("trafficway")==1 && PlayerPrefs.GetInt("right")==0)
                        {
                            indis[index].SetActive(true);
                            indis[index].transform.GetChild(1).gameObject.SetActive(true);
                            indis[index].transform.GetChild(0).gameObject.SetActive(false);
                            StartCoroutine("delayMovementfirst");
                        }
            }
                else if (carlocation_X <= 97.617f)
                {
                    if(PlayerPrefs.GetInt("trafficway")==1)
                    {
                        if(PlayerPrefs.GetInt("left")==0)
                        {
                            indis[index].SetActive(true);
                            indis[index].transform.GetChild(1).gameObject.SetActive(false);
                            indis[index].transform.GetChild(0).gameObject.SetActive(true);
                            StartCoroutine("delayMovementleftpos");
                        }
                        else if (PlayerPrefs.GetInt("right") == 0)
                        {
                            indis[index].SetActive(true);
                            indis[index].transform.GetChild(1).gameObject.SetActive(true);
                            indis[index].transform.GetChild(0).gameObject.SetActive(false);
                            StartCoroutine("delayMovementrightpos");
                        }
                    }
                }
                else if (carlocation_X <= 108.79f)
                {
                    if(PlayerPrefs.GetInt("right")==0)
                    {
                        indis[index].SetActive(true);
                        indis[index].transform.GetChild(1).gameObject.SetActive(true);
                        indis[index].transform.GetChild(0).gameObject.SetActive(false);
                        StartCoroutine("delayMovementright");
                    }
                    else
                       if (PlayerPrefs.GetInt("left") == 0 && PlayerPrefs.GetInt("trafficway") == 1)
                        {
                            indis[index].SetActive(true);
                            indis[index].transform.GetChild(1).gameObject.SetActive(false);
                            indis[index].transform.GetChild(0).gameObject.SetActive(true);
                            StartCoroutine("delayMovementleft");
                        }
                }
                   else if (carlocation_X <= 120.37f)
                    {
                        if(PlayerPrefs.GetInt("left")==0)
                        {
                            indis[index].SetActive(true);
                            indis[index].transform.GetChild(1).gameObject.SetActive(false);
                            indis[index].transform.GetChild(0).gameObject.SetActive(true);
                    StartCoroutine("delayMovementlast");
                        }
                    }
        }
    }
    /// <summary>
    /// Each step resumes one frame later, as Unity does for a yielded plain number. It moves 0.05
    /// units and starts a fresh copy of itself until x passes 96.617, which takes 201 steps from
    /// 86.605.
    /// </summary>
    IEnumerator delayMovementfirst()
    {
        yield return Time.deltaTime + 0.1f;
        right[index].SetActive(false);
        left[index].SetActive(false);
        transform.Translate(0.05f, 0, 0);
        if (gameObject.transform.position.x <= 96.617f)
        {
            // Clearing the shared target tag stops Update from starting another lane change once
            // the horn is let go; while it is held, the lit indicator does.
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            StartCoroutine("delayMovementfirst");
        }
        else
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            // Setting doray to 0 stops rayObject's side rays, so left and right keep their last
            // values.
            PlayerPrefs.SetInt("doray", 0);
            // Hiding the indicator lets Update accept this car's tag again.
            indis[index].SetActive(false);
            StopCoroutine("delayMovementfirst");
        }
    }
    /// <summary>
    /// Mirror of delayMovementfirst toward smaller x; it stops below 107.79, inside the third band.
    /// </summary>
    IEnumerator delayMovementlast()
    {
        yield return Time.deltaTime + 0.1f;
        right[index].SetActive(false);
        left[index].SetActive(false);
        transform.Translate(-0.05f, 0, 0);
        if (gameObject.transform.position.x >= 107.79f)
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            StartCoroutine("delayMovementlast");
        }
        else
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            PlayerPrefs.SetInt("doray", 0);
            indis[index].SetActive(false);
            StopCoroutine("delayMovementlast");
        }
    }
    /// <summary>
    /// Moves toward larger x from the third band and stops past 119.37, inside the last band.
    /// </summary>
    IEnumerator delayMovementright()
    {
        yield return Time.deltaTime + 0.1f;
        right[index].SetActive(false);
        left[index].SetActive(false);
        transform.Translate(0.05f, 0, 0);
        if (gameObject.transform.position.x <= 119.37f)
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            StartCoroutine("delayMovementright");
        }
        else
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            PlayerPrefs.SetInt("doray", 0);
            indis[index].SetActive(false);
            StopCoroutine("delayMovementright");
        }
    }
    /// <summary>
    /// Moves toward smaller x from the third band and stops below 96.617, inside the second band.
    /// </summary>
    IEnumerator delayMovementleft()
    {
        yield return Time.deltaTime + 0.1f;
        right[index].SetActive(false);
        left[index].SetActive(false);
        transform.Translate(-0.05f, 0, 0);
        if (gameObject.transform.position.x >= 96.617f)
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            StartCoroutine("delayMovementleft");
        }
        else
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            PlayerPrefs.SetInt("doray", 0);
            indis[index].SetActive(false);
            StopCoroutine("delayMovementleft");
        }
    }
    /// <summary>
    /// Moves toward larger x from the second band and stops past 107.79, inside the third band.
    /// </summary>
    IEnumerator delayMovementrightpos()
    {
        yield return Time.deltaTime + 0.1f;
        right[index].SetActive(false);
        left[index].SetActive(false);
        transform.Translate(0.05f, 0, 0);
        if (gameObject.transform.position.x <= 107.79f)
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            StartCoroutine("delayMovementrightpos");
        }
        else
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            PlayerPrefs.SetInt("doray", 0);
            indis[index].SetActive(false);
            StopCoroutine("delayMovementrightpos");
        }
    }
    /// <summary>
    /// Moves toward smaller x from the second band and stops below 85.605, inside the first band.
    /// </summary>
    IEnumerator delayMovementleftpos()
    {
        yield return Time.deltaTime + 0.1f;
        right[index].SetActive(false);
        left[index].SetActive(false);
        transform.Translate(-0.05f, 0, 0);
        if (gameObject.transform.position.x >= 85.605f)
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            StartCoroutine("delayMovementleftpos");
        }
        else
        {
            PlayerPrefs.SetString("currentTrafficCar", "lol");
            PlayerPrefs.SetInt("doray", 0);
            indis[index].SetActive(false);
            StopCoroutine("delayMovementleftpos");
        }
    }
}

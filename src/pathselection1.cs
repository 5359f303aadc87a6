/*
 * Runs a route picker that plays adio on each handled tap. Start syncs each route's child 0 with
 * its saved unlock key, showing it while the key is 0, and Update hands a mouse release over a
 * collider to buttonFunctions. buttonFunctions either loads mode Selection for an unlocked route
 * or slides lockDialog in to sell a locked one for 1000 TotalEarning. routeIndex carries the
 * pending purchase from the route tap to the ok tap.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using DG.Tweening;

public class pathselection1 : MonoBehaviour
{
    public AudioClip adio;
    Ray myRay;
    RaycastHit hit;
    /// <summary>
    /// Slid to y 0 to ask for confirmation, and back to y -6 once a purchase is made.
    /// </summary>
    public GameObject lockDialog;
    /// <summary>
    /// Needs at least five entries: index 0 is hills, and 1 to 4 match routeIndex and the desert,
    /// snow, sea and random keys.
    /// </summary>
    public GameObject[] levels;
    /// <summary>
    /// Route waiting for confirmation, from 1 to 4; -1 means none.
    /// </summary>
    int routeIndex = -1;


    // Use this for initialization
    void Start()
    {
        // Hills never shows its child 0, because it is unlocked at the end of Start.
        levels[0].transform.GetChild(0).gameObject.SetActive(false);
        // A missing key reads as 0, so routes start locked; a value other than 0 or 1 leaves child
        // 0 as it was placed in the scene.
        if (PlayerPrefs.GetInt("desertpath") == 0)
        {
            levels[1].transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("desertpath") == 1)
        {
            levels[1].transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("snowpath") == 0)
        {
            levels[2].transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("snowpath") == 1)
        {
            levels[2].transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("seapath") == 0)
        {
            levels[3].transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("seapath") == 1)
        {
            levels[3].transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("randompath") == 0)
        {
            levels[4].transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("randompath") == 1)
        {
            levels[4].transform.GetChild(0).gameObject.SetActive(false);
        }
        // Written on every load, so the hills check in buttonFunctions always passes.
        PlayerPrefs.SetInt("hillspath", 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Only 0 and 1 change the volume; any other value keeps the current one.
        if (PlayerPrefs.GetInt("volume") == 0)
        {
            GetComponent<AudioSource>().volume = 0;
        }
        else if (PlayerPrefs.GetInt("volume") == 1)
        {
            GetComponent<AudioSource>().volume = 1;
        }
        // The ray is cast every frame, but only a release of the left button over a collider acts.
        myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        
        if (Physics.Raycast(myRay, out hit))
        {
            if (Input.GetMouseButtonUp(0))
            {
                buttonFunctions(hit);
            }
        }
    }
    /// <summary>
    /// Back and ok are checked by independent ifs, then one else-if chain runs on the route tags,
    /// so a single collider runs at most one route branch.
    /// </summary>
    void buttonFunctions(RaycastHit hit)
    {
        if (hit.collider.name == "Back Button")
        {
            GetComponent<AudioSource>().PlayOneShot(adio);
            Application.LoadLevel("Vehicle Selection");
        }
        // Confirms the purchase picked by the last route tap; with routeIndex at -1 nothing is
        // bought.
        if (hit.collider.tag == "ok")
        {
            GetComponent<AudioSource>().PlayOneShot(adio);
            // Example: with TotalEarning 1500, a desert tap sets routeIndex 1; ok then stores
            // desertpath 1 and TotalEarning 500, and the next desert tap loads mode Selection.
            if (routeIndex == 1)
            {
                PlayerPrefs.SetInt("desertpath", 1);
                levels[routeIndex].transform.GetChild(0).gameObject.SetActive(false);
                // The balance was checked when the route was tapped, not here.
                PlayerPrefs.SetInt("TotalEarning", (PlayerPrefs.GetInt("TotalEarning") - 1000));
                iTween.MoveTo(lockDialog, iTween.Hash("y", -6f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
                // Reset so that a second ok tap buys nothing more.
                routeIndex = -1;
            }
            else if (routeIndex == 2)
            {
                PlayerPrefs.SetInt("snowpath", 1);
                levels[routeIndex].transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("TotalEarning", (PlayerPrefs.GetInt("TotalEarning") - 1000));
                iTween.MoveTo(lockDialog, iTween.Hash("y", -6f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
                routeIndex = -1;
            }
            else if (routeIndex == 3)
            {
                PlayerPrefs.SetInt("seapath", 1);
                levels[routeIndex].transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("TotalEarning", (PlayerPrefs.GetInt("TotalEarning") - 1000));
                iTween.MoveTo(lockDialog, iTween.Hash("y", -6f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
                routeIndex = -1;
            }
            else if (routeIndex == 4)
            {
                PlayerPrefs.SetInt("randompath", 1);
                levels[routeIndex].transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("TotalEarning", (PlayerPrefs.GetInt("TotalEarning") - 1000));
                iTween.MoveTo(lockDialog, iTween.Hash("y", -6f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
                routeIndex = -1;
            }
        }
        // Each unlocked route writes all five keys hill, desert, snow, sea and random, so exactly
        // one of them is 1 when mode Selection loads.
        if (hit.collider.tag == "hills")
        {
            GetComponent<AudioSource>().PlayOneShot(adio);
            if (PlayerPrefs.GetInt("hillspath") == 1)
            {
                PlayerPrefs.SetInt("desert", 0);
                PlayerPrefs.SetInt("snow", 0);
                PlayerPrefs.SetInt("random", 0);
                PlayerPrefs.SetInt("hill", 1);
                PlayerPrefs.SetInt("sea", 0);
                Application.LoadLevel("mode Selection");
            }

        }
        else if (hit.collider.tag == "desert")
        {
            GetComponent<AudioSource>().PlayOneShot(adio);
            // With less than 1000 TotalEarning, a tap on a locked route only plays the click
            // sound.
            if (PlayerPrefs.GetInt("desertpath") == 0 && PlayerPrefs.GetInt("TotalEarning") >= 1000)
            {
                routeIndex = 1;
                // Showing the dialog is all a locked tap does; the key is written only by the ok
                // branch.
                iTween.MoveTo(lockDialog, iTween.Hash("y", 0f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));

            }
            // Checked after the purchase branch, yet a locked route never reaches it in the same
            // tap, since its key is still 0.
            if (PlayerPrefs.GetInt("desertpath") == 1)
            {
                PlayerPrefs.SetInt("desert", 1);
                PlayerPrefs.SetInt("snow", 0);
                PlayerPrefs.SetInt("random", 0);
                PlayerPrefs.SetInt("hill", 0);
                PlayerPrefs.SetInt("sea", 0);
                Application.LoadLevel("mode Selection");
            }
        }
        else if (hit.collider.tag == "snow1")
        {
            GetComponent<AudioSource>().PlayOneShot(adio);
            // Same rule as desert, using snowpath and routeIndex 2.
            if (PlayerPrefs.GetInt("snowpath") == 0 && PlayerPrefs.GetInt("TotalEarning") >= 1000)
            {
                routeIndex = 2;
                iTween.MoveTo(lockDialog, iTween.Hash("y", 0f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
            }
            if (PlayerPrefs.GetInt("snowpath") == 1)
            {
                PlayerPrefs.SetInt("desert", 0);
                PlayerPrefs.SetInt("snow", 1);
                PlayerPrefs.SetInt("random", 0);
                PlayerPrefs.SetInt("hill", 0);
                PlayerPrefs.SetInt("sea", 0);
                Application.LoadLevel("mode Selection");
            }
        }
        else if (hit.collider.tag == "sea")
        {
            GetComponent<AudioSource>().PlayOneShot(adio);
            // Same rule as desert, using seapath and routeIndex 3.
            if (PlayerPrefs.GetInt("seapath") == 0 && PlayerPrefs.GetInt("TotalEarning") >= 1000)
            {
                routeIndex = 3;
                iTween.MoveTo(lockDialog, iTween.Hash("y", 0f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
            }
            if (PlayerPrefs.GetInt("seapath") == 1)
            {
                PlayerPrefs.SetInt("desert", 0);
                PlayerPrefs.SetInt("snow", 0);
                PlayerPrefs.SetInt("random", 0);
                PlayerPrefs.SetInt("hill", 0);
                PlayerPrefs.SetInt("sea", 1);
                Application.LoadLevel("mode Selection");

            }

        }
        else if (hit.collider.tag == "random")
        {
            GetComponent<AudioSource>().PlayOneShot(adio);
            // Same rule as desert, using randompath and routeIndex 4.
            if (PlayerPrefs.GetInt("randompath") == 0 && PlayerPrefs.GetInt("TotalEarning") >= 1000)
            {
                routeIndex = 4;
                iTween.MoveTo(lockDialog, iTween.Hash("y", 0f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
            }
                if (PlayerPrefs.GetInt("randompath") == 1 )
            {
                PlayerPrefs.SetInt("desert", 0);
                PlayerPrefs.SetInt("snow", 0);
                PlayerPrefs.SetInt("random", 1);
                PlayerPrefs.SetInt("hill", 0);
                PlayerPrefs.SetInt("sea", 0);
                Application.LoadLevel("mode Selection");

            }
        }
        
    }
}

/*
 * Passes a level button's click to the LevelSelection on the assigned camera, saving the index
 * under "Level" and sending this GameObject's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelSelectionButton : MonoBehaviour
{
    public GameObject maincamera;
    private LevelSelection levelSelectionObj;
    // Use this for initialization
    void Start()
    {
        // GetName relies on this having run first.
        levelSelectionObj = maincamera.GetComponent<LevelSelection>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void GetName(int index)
    {
        PlayerPrefs.SetInt("Level", index);
        string name = gameObject.name;
        levelSelectionObj.LoadLevel(name);
}
}

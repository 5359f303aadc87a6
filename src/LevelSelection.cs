/*
 * Runs a level-select screen: each frame it reads the unlocked-level count from PlayerPrefs, adds
 * one when the "unlockLevelAad" flag is 1 and then clears the flag, and tints that many buttons
 * white. A clicked button's name goes to LoadLevel, which turns its last digits into a level
 * number. nextButtonFunction then loads that level only if it is unlocked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public Button[] levelButton;
    public GameObject loading;
    private int unlockLevelNum;
    public int levelNum = 1;
    public AudioClip click;
    public Animator levelIsLockedDialogAnimator;
    public GameObject skipDlg;
    public GameObject inSufficientCashDlg;

    void Start()
    {
        // A stored "Sound" of 0 plays audio and 1 mutes it; any other value leaves the volume as
        // it is.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.volume = 1f;
        }
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 0f;
        }


        // Start runs before the first Update, so unlockLevelNum is still 0 here and no button is
        // tinted yet.
        unlockLevels(unlockLevelNum);
    }
    void playClickSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(click);
    }
    void Update()
    {

        if (PlayerPrefs.GetInt("unlockLevelAad") == 1)
        {
            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            PlayerPrefs.SetInt("unlockLevelAad", 0);

        }

        // A missing key reads as 0, so on first run this stores 1, which unlocks level 1.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        else
        {
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }

        unlockLevels(unlockLevelNum);

        if (PlayerPrefs.GetInt("unlockLevelAad") == 1)
        {
            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            PlayerPrefs.SetInt("unlockLevelAad", 0);

        }
    }

    public void nextButtonFunction()
    {
        playClickSound();
        Debug.Log("unlocked Level No = " + unlockLevelNum + " LevelNum = "+levelNum);
        // A locked level does nothing beyond the click sound; for example, with 3 unlocked and
        // levelNum 4, no scene loads.
        if (unlockLevelNum >= levelNum)
        {
            

            loading.SetActive(true);
            SceneManager.LoadScene("Level" + levelNum);
        }
    }


    public void unlockLevels(int num)
    {
        // Button i stands for level i+1, and the length bound keeps a count above the number of
        // buttons in range.
        for (int i = 0; i < num && i < levelButton.Length; i++)
        {

            levelButton[i].GetComponent<Image>().color = Color.white;


        }

    }

    void setLevelDefault()
    {
        for (int i = 0; i < levelButton.Length; i++)
        {
            int num = i + 1;

        }
    }

    public void LoadLevel(string levelName)
    {
        Debug.Log("Level name" + levelName);

	string LevelnameString;
// "Level12" (7 chars) gives "12" and "Level5" gives "5"; int.Parse throws if these characters
// aren't digits.
if (levelName.Length > 6) {
	LevelnameString = string.Empty + levelName [levelName.Length - 2] + levelName [levelName.Length - 1];

	
}
else {
	LevelnameString = string.Empty + levelName [levelName.Length - 1];
}

levelNum = int.Parse (LevelnameString);
        Debug.Log("Level Number " + levelNum + " is Clicked ");
        nextButtonFunction();

    }

    public void BackButton()
    {
        playClickSound();
        SceneManager.LoadScene("Mode Selection");
    }

    public void YesFun()
    {



    }



    public void ShowSkipDlg()
    {
        skipDlg.SetActive(true);
    }

}

/*
 * Runs the pause dialog and the in-game buttons. Each frame it syncs the volume, ends a mode-2
 * game after 100 seconds, shows carspeed on the speedometer, and on a mouse release over a HUD
 * collider acts by tag or name. The pausemenu key is set to 1 on pause and to 0 on menu, restart
 * or resume; HudCameraScript and Rotation read it to suspend their input. Time.timeScale is 0
 * while paused and goes back to 1 before leaving or resuming.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {
	public GameObject batterylowIndicator;
	public Camera HudCamera;
	
	private HudCameraScript  hudScript;
	public GameObject pausebutton;
	public GameObject pausedialog;
	RaycastHit hit ;
	Ray myRay;
	public 	AudioClip adio;
	public 	AudioClip coinsound;
	public GameObject mainMenuButton;
	public GameObject restartButton;
	public GameObject resumeButton;
	
	public AudioClip lowbatterysound;
	public TextMesh speedometer;
	private int flag;
	// Use this for initialization
	void Start () {
		// Resetting cam and pausemenu at load makes each scene start unpaused with camera view 0.
		PlayerPrefs.SetInt("cam",0);
		pausebutton.SetActive (true);
		pausedialog.SetActive (false);
		PlayerPrefs.SetInt("pausemenu",0);
	}
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("volume")==0){
			GetComponent<AudioSource>().volume=0;
		}else if(PlayerPrefs.GetInt("volume")==1){
			GetComponent<AudioSource>().volume=1;
		}
	
		// Time.timeSinceLevelLoad advances with scaled time, so time spent paused at timeScale 0
		// does not count toward the 100 seconds.
		if(PlayerPrefs.GetInt("mode")==2&&Time.timeSinceLevelLoad>100){
			PlayerPrefs.SetString("GameOver","TimeUp");
			Application.LoadLevel("Game Over");
		}
		
		speedometer.text=PlayerPrefs.GetInt("carspeed").ToString();
		
		
		
			myRay=HudCamera.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast (myRay, out hit)){
			if(Input.GetMouseButtonUp(0)){
			
			buttonFunctions(hit);
			}
		}
		

	
	}
	void buttonFunctions(RaycastHit mhit){

		if(PlayerPrefs.GetInt("pausemenu")==0){
			if(mhit.collider.tag=="cam"){
				GetComponent<AudioSource>().PlayOneShot(adio);
				Debug.Log("camera touched");
				// Toggles cam between 0 and 1, which SmoothFollowCSharp reads to pick its distance
				// and height; any other stored value is left unchanged.
				if(PlayerPrefs.GetInt("cam")==0){
					PlayerPrefs.SetInt("cam",1);
				}else if(PlayerPrefs.GetInt("cam")==1){
					PlayerPrefs.SetInt("cam",0);
				}
			}
		}
		if(mhit.collider.name=="pause"){

			PlayerPrefs.SetInt("pausemenu",1);
			pausedialog.SetActive(true);
			GetComponent<AudioSource>().PlayOneShot(adio);
			Time.timeScale=0;
		}
		if(mhit.collider.name=="menu-01"){
			PlayerPrefs.SetInt("pausemenu",0);

			GetComponent<AudioSource>().PlayOneShot(adio);
			// timeScale persists across scene loads, so it is restored to 1 before loading, or the
			// next scene would start frozen.
			Time.timeScale=1;
			Application.LoadLevel("Main Menu");
		}
		if(mhit.collider.name=="restart-01"){
			PlayerPrefs.SetInt("pausemenu",0);
			GetComponent<AudioSource>().PlayOneShot(adio);
			Time.timeScale=1;
			Application.LoadLevel(Application.loadedLevel);
		}
		if(mhit.collider.name=="resume-01"){
			PlayerPrefs.SetInt("pausemenu",0);
			GetComponent<AudioSource>().PlayOneShot(adio);
			Time.timeScale=1;
			pausedialog.SetActive(false);
		}
	}
}

/*
 * Turns HUD taps and touches into driving input by writing the throttle, handbrake and horn
 * PlayerPrefs keys, and shows the chosen vehicle and bike objects. Each frame it sets the audio
 * volume from the volume key. It then raycasts every touch and the mouse position through
 * HudCamera and acts on the tag or name of the collider hit. A mouse release, or an ending touch,
 * over any collider restores throttle 1, handbrake 0 and horn 0, so the brake and horn hold only
 * while pressed. Mouse-down buttons act only while the pausemenu key written by PauseMenuScript is
 * 0.
 */
using UnityEngine;

public class HudCameraScript : MonoBehaviour {
	public Camera HudCamera;
	public GameObject pauseButton;
	public GameObject cameraButton;
	public GameObject[] bikes;
	public bool isPause;
	public bool gameOver;
	RaycastHit hit ;
	Ray myRay;
	Ray ray;
	public Touch touch;
	public float mytime;
	public float timeBarValue;
	public int earning;
	public float totalTime;
	private bool consumeLifeFlag;
	public AudioClip adio;
	public GameObject levelStrip;
	public GameObject Challenge;
	public GameObject Vehicle, Vehicle1;
	// Use this for initialization
	void Start () {
		cameraButton.SetActive (false);
		PlayerPrefs.SetInt("trafficway",1);
		PlayerPrefs.SetString("level","Level1");
		PlayerPrefs.SetInt("horn",0);
		// totalTime copies mytime once at start, so later changes to mytime do not reach it.
		totalTime=mytime;
		timeBarValue=0.5229497f;
		consumeLifeFlag=true;

			// Only a stored Vehicle of 1 swaps in Vehicle1; any other value keeps the
			// inspector-assigned Vehicle.
			if (PlayerPrefs.GetInt ("Vehicle") == 1) {
			Vehicle1.SetActive (true);
			Vehicle = Vehicle1;
			}

		if(PlayerPrefs.GetInt("Level")==1){
		}

		levelStrip.transform.GetComponent<Animation>().Play ("challangesAnimation");
		Challenge.transform.GetComponent<Animation>().Play ("challangesAnimation 1");

	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame and activates bikes[Bike]; a stored Bike index outside the array throws
		// here.
		BikesFunction ();

		if(PlayerPrefs.GetInt("volume")==0){
			GetComponent<AudioSource>().volume=0;
		}else if(PlayerPrefs.GetInt("volume")==1){
			GetComponent<AudioSource>().volume=1;
		}
		// fingerid is reset each frame. An ending touch releases the controls, but when a touch
		// began this frame, only if its index matches the last one that began.
		int fingerid=-1;
		for(int i=0; i <Input.touchCount;i++){
			touch=Input.GetTouch(i);
			ray=HudCamera.ScreenPointToRay(touch.position);
			// A touch that hits no collider is skipped entirely, so a touch ending off every
			// collider leaves the controls as they were.
			if(Physics.Raycast(ray,out hit)){
					if(touch.phase==TouchPhase.Began){
					fingerid=i;
					touchBegainFunctions(hit);
					}
					if(touch.phase==TouchPhase.Ended &&(fingerid<0||i==fingerid)){
						touchEndFunctions(hit);
					}
				}
		}
		myRay=HudCamera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast (myRay, out hit)){
			if(Input.GetMouseButtonUp(0)&& !isPause){
				PlayerPrefs.SetInt("horn",0);
				PlayerPrefs.SetFloat ("throttle",1F);
				PlayerPrefs.SetFloat("handbrake",0F);
			}
			if (Input.GetMouseButtonDown (0)) {

				if(PlayerPrefs.GetInt("pausemenu")==0){
					if(hit.collider.tag=="race"){
						Debug.Log("race pressed");
						PlayerPrefs.SetFloat ("throttle",1F);
					}
					if(hit.collider.tag=="brake"){
						PlayerPrefs.SetFloat("handbrake",1F);

				}
					if(hit.collider.tag=="horn"){
						GetComponent<AudioSource>().PlayOneShot(adio);
						PlayerPrefs.SetInt("horn",1);
					}
					if(hit.collider.tag=="setting"){
					}
				}
				if(Input.GetMouseButtonUp(0)){
					PlayerPrefs.SetInt("horn",0);
					PlayerPrefs.SetFloat ("throttle",1F);
					PlayerPrefs.SetFloat("handbrake",0f);
				}
			}
		}
		
		
	}
	
	void touchBegainFunctions(RaycastHit mhit){
		// Touch input matches the collider name, but mouse input matches the tag, so a brake
		// collider needs both the name and the tag "brake" to work for both.
		if(mhit.collider.name=="brake"){
			PlayerPrefs.SetFloat("handbrake",1F);
		}
	}
	void touchEndFunctions(RaycastHit mhit){
		PlayerPrefs.SetInt("horn",0);
				PlayerPrefs.SetFloat ("throttle",1F);
				PlayerPrefs.SetFloat("handbrake",0f);
	}
	public void playBreakSound(){

	}
	public void playBusSound(){

	}
	public void stopBusSound(){
	}
	public void setConsumeLifeFlag(){

		consumeLifeFlag=true;
	}
	
	public void gameOverFunction(){
	}
	public void BusStopFunction(){
	}
	private void BikesFunction(){
		this.bikes [PlayerPrefs.GetInt ("Bike")].SetActive (true);
	}
}

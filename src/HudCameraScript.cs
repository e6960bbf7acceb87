/*
 * Runs the in-level driving HUD, using one MonoBehaviour for timer, input, audio, dialogs and
 * mission flow. Each frame it counts down the level time, scales the time bar and shows the lives.
 * It also raycasts taps and clicks from the HUD camera into race, brake, gear, start, light,
 * camera and pause actions on the chosen truck's DriveScript. Start picks the truck from the
 * stored "Truck" value and loads per-level time and lives. Flags set when the progress bar
 * finishes on a tagged object decide, per level, when the driving part is complete and control
 * passes to the fire-fighting objects; running out of time or lives loads the Game Over scene.
 */
using UnityEngine;

public class HudCameraScript : MonoBehaviour {
	public Camera HudCamera;

	public GameObject pauseButton;
	public GameObject hornButton;
	public GameObject lightButton;
	public GameObject cameraButton;

	public GameObject startButtonHelp;
	public GameObject startButton;

	public  GameObject raceButton;
	public  GameObject breakButton;
	public  GameObject gearButton;	

	public  GameObject timeBar;
	public  GameObject progressBar;

	public  GameObject lifesNumber;
	
	public GameObject objectiveDialog;
	public GameObject objectiveText;

	public  GameObject levelStrip;

	public  GameObject insideView;
	public  GameObject outsideView;

	public  GameObject pauseMenu;

	public GameObject pauseMainMenuButton;
	public GameObject pauseRestartButton;
	public GameObject pauseResumeButton;

	public GameObject hudObj;

	public GameObject checkListDialog;
	/// <summary>
	/// World position of the checklist dialog, captured in Start. Show and hide move the dialog to
	/// fixed offsets from this point, so repeated dialogs do not drift.
	/// </summary>
	private Vector3 checkListDialogOldPosition;

	/// <summary>
	/// Every element that is active when waterControls runs is deactivated before the water truck
	/// is shown.
	/// </summary>
	public GameObject[] driveTrucks = new GameObject[4];
	
	/// <summary>
	/// The driven truck. Start replaces it with Truck1 to Truck4 according to the stored "Truck"
	/// value, and the audio, lights and follow camera all read it.
	/// </summary>
	public  GameObject Truck;
	public  GameObject Truck1;
	public  GameObject Truck2;
	public  GameObject Truck3;
	public  GameObject Truck4;

	public  GameObject TruckLights1;
	public  GameObject TruckLights2;
	public  GameObject TruckLights3;
	public  GameObject TruckLights4;

	/// <summary>
	/// The "Head Lights" child of the selected truck, found in Start and toggled by lightFunction.
	/// </summary>
	public  GameObject SelectedTruckLights ;
		
	public  GameObject OutSideCamera;
	
	public  GameObject InSideCamera1;
	public  GameObject InSideCamera2;
	public  GameObject InSideCamera3;
	public  GameObject InSideCamera4;
	
	/// <summary>
	/// Starts true, so the first camera button press switches to the outside camera.
	/// </summary>
	public bool insideCamera = true;
	/// <summary>
	/// Static, so one value is shared by every instance; Update copies it to the follow camera each
	/// frame.
	/// </summary>
	public static float  outsideCamHeight = 2.0f;
	
	public bool isPause;
	public bool gameOver;

	public  bool startPosition;
	public  bool endPosition;
	public  bool gasStation;
	public  bool repairShop;
	public  bool sleepStation;

	private int isLightOn=0;
	
	
	/// <summary>
	/// Seconds left. setLevelValues sets it and gameCalculation reduces it by frame time.
	/// </summary>
	public float mytime;
	/// <summary>
	/// Fraction shown by the time bar, recomputed each frame from mytime over totalTime minus an
	/// offset; game over fires when it reaches 0.
	/// </summary>
	public float timeBarValue;
	/// <summary>
	/// The level's starting time, copied from mytime in Start and used as the divisor for the bar.
	/// </summary>
	public float totalTime;
	
	public int lifes;
	public int earning;
	
	/// <summary>
	/// Gear value, cycled 0, 1, -1 and back to 0 by the gear button and sent to DriveScript as the
	/// accelerator while race is held.
	/// </summary>
	public float direction = 0;
	
// Audio Clips
	public  AudioClip hornClip;
	public  AudioClip breakClip;
	public  AudioClip busStartClip;
	public  AudioClip busSoundClip;
	public  AudioClip crashSoundClip;
	public  AudioClip lightSoundClip;

	private AudioSource hornAudioSource;
	private AudioSource mAudioSource1;
	private AudioSource lightAudioSource;
	//////////////////////////////////
	
	public  DriveScript driveScript;
	
 	/// <summary>
 	/// The raycast result, rays and touch are fields reused by every touch pass and by the mouse
 	/// check in Update; touchEndFunctions reads hit directly.
 	/// </summary>
 	RaycastHit hit;
	Ray myRay;
	
	Ray ray;
	Touch touch;	
	
// Game Over Variable
	private GameObject lifeAndTimeBar;
// Consume Life Handler
	bool consumeLifeFlag;
	float timebarOffsetx = 0f;

	public GameObject fireControls,waterTruck,outsideCamera,fireDestination;
	public GameObject explosiveObject, mapIndicator;
  	/// <summary>
  	/// Object whose progress bar is running. showProgressBar ignores new objects while one is set,
  	/// and finishing or hiding the bar clears it.
  	/// </summary>
  	private GameObject hitObject = null;

	/// Multi-touch Implementation ///

	void OnApplicationQuit (){ 
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
		// Ends the analytics session when the app quits.
		FlurryAgent.Instance.onEndSession();
	}
	
	
		
	void Awake()
	{
		// Requests an interstitial ad load in Awake, before Start runs.
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
	}


	void Start()
	{
		// The banner is hidden only on iPhone and Android players.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			MoPubAds.hideBanner();
		}

		// setLevelValues must run before totalTime is copied, because totalTime is the divisor for
		// the time bar.
		setLevelValues();
		totalTime	= mytime;
		// Seeds timeBarValue from the bar's authored scale; gameCalculation overwrites it on the
		// first unpaused frame.
		timeBarValue = timeBar.transform.localScale.x;
		
		consumeLifeFlag = true;
		
		// All four trucks start inactive, then only the one matching the stored "Truck" value (1
		// to 4) is enabled. Any other value keeps Truck as assigned in the inspector, with all
		// four hidden.
		Truck1.SetActive(false);
		Truck2.SetActive(false);
		Truck3.SetActive(false);
		Truck4.SetActive(false);
		
		if(PlayerPrefs.GetInt("Truck") == 1){		Truck1.SetActive(true);		Truck = Truck1;}
		if(PlayerPrefs.GetInt("Truck") == 2){		Truck2.SetActive(true);		Truck = Truck2;}
		if(PlayerPrefs.GetInt("Truck") == 3){		Truck3.SetActive(true);		Truck = Truck3;}
		if(PlayerPrefs.GetInt("Truck") == 4){		Truck4.SetActive(true);		Truck = Truck4;}
		
		// Takes the lights from whichever truck was chosen, so lightFunction toggles that truck's
		// lights.
		SelectedTruckLights = Truck.transform.FindChild("Head Lights").gameObject;
		
		driveScript = (DriveScript)Truck.GetComponent("DriveScript");
		
		
		
		
		// Shows the level's starting seconds, for example " 300 Sec" for level 1.
		objectiveText.transform.GetComponent<TextMesh>().text=" "+mytime+" Sec";
		// The strip sprite path ends in the level number, for example "l3" for level 3.
		levelStrip.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/LevelSelection/Levels Text/l"+PlayerPrefs.GetInt("Level"), typeof(Sprite));
		
		// Slides the strip to x 0 after a 1 s delay, then out to x -8 starting at 2 s; each move
		// lasts 1 s.
		iTween.MoveTo(levelStrip, iTween.Hash("x",0f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time",1f,"delay",1f));	
		iTween.MoveTo(levelStrip, iTween.Hash("x",-8f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",1f,"delay",2f));	
		
		// The checklist is found by its tag, and its position is stored before any tween moves it.
		checkListDialog = GameObject.FindWithTag("CheckList");
		checkListDialogOldPosition = checkListDialog.transform.position;

		// Wires the bar animation's finish event to progressbarFinished, which applies the trigger
		// of whichever object showProgressBar recorded.
		progressBar.GetComponent<AnimationEventsScript>().progressBarFinished_Event += new System.Action<GameObject>(progressbarFinished);

		lifeAndTimeBar = GameObject.Find("life and time");
		// In Level_0 the life and time bar and the checklist are hidden. gameCalculation counts
		// down only while that bar is active, so the timer never runs there.
		if(Application.loadedLevelName == "Level_0")
		{
			lifeAndTimeBar.SetActive(false);
			checkListDialog.SetActive(false);
		}
	}
	
	

	void Update () {

		// Runs before input is read, so the timer, level flags and game-over checks use the state
		// left by the previous frame.
		gameCalculation();

		// The follow camera is retargeted every frame to the selected truck and the shared height.
		if(OutSideCamera != null)
		{
			OutSideCamera.GetComponent<SmoothFollowCSharp>().target = Truck.transform;
			OutSideCamera.GetComponent<SmoothFollowCSharp>().height = outsideCamHeight;
		}
		
/* Multi-Touch Perfected Func*/
		
		for(int i = 0; i < Input.touchCount; i++)
		{
			// Every touch is raycast separately, so race, brake and gear presses from different
			// fingers can overlap.
			touch = Input.GetTouch(i);
			ray = HudCamera.ScreenPointToRay(touch.position);
			
			// Touches that hit no collider are ignored.
			if(Physics.Raycast(ray, out hit))
			{
				
						/*******BEGAINg*********/
						if(touch.phase == TouchPhase.Began){
							touchBegainFunctions(hit);
						}
						
						/*******************************************************/
						
			  			 if(touch.phase == TouchPhase.Ended ){
							// A touch ending on any collider releases race and brake, not only one
							// ending on those buttons.
							touchEndFunctions(hit);
						 }
						 
						/*******ENDED*********/
			}
		}
/********************************************New Concept Old**********************************************************************************/
		myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
		
		
		// Mouse path: a release over a HUD collider runs the button actions and a press on the
		// horn plays it, both only while not paused.
		if(Physics.Raycast(myRay, out hit))
		{

			if ((Input.GetMouseButtonUp(0)) && (isPause==false)) 
			{
				BtnFunctions(hit);
			}  
				
			if((Input.GetMouseButtonDown(0)) && (isPause==false))
			{
				
				if(hit.collider.gameObject == hornButton.gameObject){
					playHorn();	
				}	
			}
				
		}
		
		// Bar width is timeBarValue plus 0.14. At the start of a 300 s level timeBarValue is about
		// 0.866, which gives a scale of about 1.006.
		timeBar.transform.localScale = new Vector3(timeBarValue+0.14f,1,1);
		// The life count text is rewritten each frame, for example " x 3".
		lifesNumber.transform.GetComponent<TextMesh>().text = " x "+ lifes;
	}
	
	/// <summary>
	/// Press half of the pedals. Race shows the start hint while the engine is off, swaps to the
	/// pressed sprite and sends the current gear as accelerator; brake swaps its sprite, plays the
	/// sound and brakes.
	/// </summary>
	void touchBegainFunctions(RaycastHit mhit){
		if(mhit.collider.gameObject == raceButton.gameObject){	
			
			if(driveScript.engineStart == 0){
				startButtonHelp.SetActive(true);
			}else{
				startButtonHelp.SetActive(false);
			}
			
			raceButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Race1", typeof(Sprite));
			// In gear 0 this sends an accelerator of 0.
			driveScript.accelerator = direction;
			driveScript.raceOn = true;
		}
				
		if(mhit.collider.gameObject == breakButton.gameObject){ 	
			breakButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Break1", typeof(Sprite));
			playBreakSound();
			driveScript.applyBreak();
			
		}
		
	}
	
	/// <summary>
	/// Handles any touch release over a collider. The gear button advances the gear, and every
	/// release resets both pedal sprites, zeroes the accelerator and releases the brake.
	/// </summary>
	void touchEndFunctions(RaycastHit mhit){
		// Reads the shared hit field, which Update set to the same raycast that was passed in as
		// mhit.
		if(hit.collider.gameObject == gearButton.gameObject){
			// Cycle: 0 goes to 1 with Gear1, 1 goes to -1 with Gear3, and -1 goes to 0 with Gear2.
			if(direction == 0)
			{
				gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear1", typeof(Sprite));	
				direction = 1;
			}
			else if(direction == 1)
			{
				gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear3", typeof(Sprite));	
				direction = -1;
			}
			else if(direction == -1)
			{
				gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear2", typeof(Sprite));
				direction = 0;
			}
		}
				
		raceButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Race", typeof(Sprite));
		breakButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Break", typeof(Sprite));
		driveScript.accelerator = 0;
		driveScript.raceOn = false;
		driveScript.releaseBreak();
		
	}
	
	/// <summary>
	/// Runs on a mouse release over a collider; each button is compared to the hit object
	/// separately.
	/// </summary>
	void BtnFunctions(RaycastHit mhit){
		
				if(mhit.collider.gameObject == pauseButton.gameObject){
					if(PlayerPrefs.GetInt("showAds") != 1){
					}
					pauseFunction();
					Debug.Log("Paused With Leadbolt interstitial ");
						
					}

					if(mhit.collider.gameObject == cameraButton.gameObject){
						
						switchCameraFunction();
					}

					if(mhit.collider.gameObject == startButton.gameObject){
					startFunction();
					}
	
					if(mhit.collider.gameObject == lightButton.gameObject){
						
						lightFunction();
					}
		
	}


	
	/// <summary>
	/// Per-frame rules: countdown and bar, level completion, game over, earning tier and engine
	/// pitch.
	/// </summary>
	public void gameCalculation(){
		
		
		// The countdown stops while paused or while the life and time bar is hidden.
		if(isPause == false && lifeAndTimeBar.activeSelf == true ){
			
			mytime -= Time.deltaTime;
			
			
			if( !gameOver){
				// The fraction is frozen once gameOver is set. Example: a 300 s total with 150 s
				// left gives about 0.5 - 0.13375 = 0.366.
				timeBarValue = ((mytime - Time.deltaTime)/totalTime)-0.13375f;
			}
		}
		

		checkLevelCompleteFlags();
		
		// The bar reaches 0 before mytime does. With 300 s total this happens at about 40 s left,
		// since 0.13375 × 300 = 40.125.
		if(timeBarValue <= 0)
		{
			gameOver = true;
			// The Game Over scene reads the stored earning, time and reason.
			PlayerPrefs.SetInt("Earning",0);
			PlayerPrefs.SetInt("Time",0);
			PlayerPrefs.SetString("GameOver","TimeUp");
			Application.LoadLevel("Game Over");
		}
		
				
		// Lives are taken by consumeLife; the stored reason here is "Crash".
		if(lifes <= 0)
		{
			gameOver = true;
			PlayerPrefs.SetInt("Earning",0);
			PlayerPrefs.SetInt("Time",0);
			PlayerPrefs.SetString("GameOver","Crash");
			Application.LoadLevel("Game Over");
		}
		
		// Later lines overwrite earlier ones at shared bounds, and the else belongs only to the
		// third test. So 0.8 gives 150, 0.5 gives 120, 0.3 gives 90, above 0.8 gives 200, and
		// below 0 leaves earning unchanged. With 300 s total, 200 needs more than about 280 s
		// left.
		if(timeBarValue <= 0.8f && timeBarValue >=0.5f) { earning= 150;}
		if(timeBarValue <= 0.5f && timeBarValue >=0.3f) { earning= 120;}
		if(timeBarValue <= 0.3f && timeBarValue >=0.00f) { earning=  90;}
		else if(timeBarValue>0.8f) { earning=  200;}
		
		
		// Engine pitch rises by 0.01 per frame while race is held until it passes 2 (at most about
		// 2.01), and falls by 0.01 per frame toward 1 after release. The step is per frame, so the
		// rate follows the frame rate.
		if(Truck.audio.pitch <= 2 && driveScript.raceOn)
		{
			Truck.audio.pitch += 0.01f;
		}
		
		if(Truck.audio.pitch > 1 && (driveScript.raceOn == false))
		{
			Truck.audio.pitch -= 0.01f;
		}
		
	}

	/// <summary>
	/// Stores the results of a completed level: earning is the tier last set in gameCalculation,
	/// and time is the seconds left, truncated to an int.
	/// </summary>
	public void setPrefrences()
	{
		PlayerPrefs.SetInt("Earning",earning);
		PlayerPrefs.SetInt("Time",(int)mytime);
		PlayerPrefs.SetString("GameOver","LevelComplete");
	}

	/// <summary>
	/// Each level has a goal flag and prerequisite flags. Reaching the goal while not game over
	/// stores results and switches to the fire-fighting controls. Otherwise, once the prerequisites
	/// are met, the fire destination, explosive object and map indicator are shown. The goal test
	/// reads only its own flag, and level numbers outside 0 to 20 match no case.
	/// </summary>
	public void checkLevelCompleteFlags()
	{
		switch(PlayerPrefs.GetInt("Level"))
		{
		// Level 0 has no completion rule.
		case 0:
			break;

		case 1:
			if(endPosition && gameOver == false)
			{
				Debug.Log("***** checkLevelCompleteFlags");
				setPrefrences();
				waterControls();
			}
			else if(startPosition)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 2:
			if(gasStation && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 3:
			if(repairShop && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 4:
			if(sleepStation && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 5:
			// Example: in level 5 the destination appears once startPosition and gasStation are
			// both set, and setting endPosition completes the level.
			if(endPosition && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && gasStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 6:
			if(endPosition && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && repairShop)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 7:
			if(endPosition && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && sleepStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 8:
			if(gasStation && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && sleepStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 9:
			if(repairShop && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && gasStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 10:
			if(sleepStation && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && repairShop)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 11:
			if(endPosition && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && gasStation && sleepStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 12:
			if(endPosition && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && gasStation && repairShop)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 13:
			if(gasStation && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && repairShop && sleepStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 14:
			if(endPosition && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && repairShop && sleepStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 15:
			if(repairShop && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && sleepStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 16:
			if(sleepStation && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && gasStation && repairShop)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 17:
			if(endPosition && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && sleepStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 18:
			if(gasStation && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && repairShop)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 19:
			if(endPosition && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && gasStation && repairShop && sleepStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;

		case 20:
			if(endPosition && gameOver == false)
			{
				setPrefrences();
				waterControls();
			}
			else if(startPosition && gasStation && repairShop && sleepStation)
			{
				fireDestination.SetActive(true);
				explosiveObject.SetActive(true);
				mapIndicator.SetActive(true);
			}
			break;
		}
	}

	#region New Mission Set
		/// <summary>
		/// Hands control from driving to fire fighting. Deactivating this object stops its Update,
		/// so the completion check does not run again. Then the map and outside camera are hidden,
		/// the fire controls are shown, their "New Text" child is widened by 0.1 in x, every active
		/// drive truck is disabled and the water truck is enabled.
		/// </summary>
		void waterControls(){
			this.gameObject.SetActive(false);
			// GameObject.Find returns only active objects, so "Map" must be active at this point.
			GameObject.Find("Map").SetActive(false);
			outsideCamera.SetActive(false);
			fireControls.SetActive(true);
			if(fireControls.transform.Find("New Text") != null)
				Debug.Log("Not Null");
			else
				Debug.Log("Null");
			fireControls.transform.Find("New Text").localScale += new Vector3(0.1f,0f,0f);

			foreach(GameObject g in driveTrucks){
				if(g.activeSelf){
					g.SetActive(false);
				}
			}
			waterTruck.SetActive(true);
		}
	#endregion
	
// Audio Controls/////////////////////////////////////////////////////////////////////////////////////
	
	
	public void playHorn(){
		// The first horn press adds the horn's AudioSource to the truck; later presses reuse it.
		// stopHorn throws if the horn was never played.
		if(hornAudioSource == null)
			hornAudioSource = Truck.AddComponent<AudioSource>();
		hornAudioSource.clip = hornClip;
		hornAudioSource.PlayOneShot(hornClip);
	}
	
	/// <summary>
	/// One-shot clips on the truck's main AudioSource play over the looping engine sound without
	/// replacing its clip.
	/// </summary>
	public void playCrashSound(){
		Truck.audio.PlayOneShot(crashSoundClip);
	}

	/// <summary>
	/// Like the horn, the light sound gets its own AudioSource added to the truck on first use.
	/// </summary>
	public void playLightSound(){
		if(lightAudioSource == null)
			lightAudioSource = Truck.AddComponent<AudioSource>();
		lightAudioSource.PlayOneShot(lightSoundClip);
	}

	public void stopHorn(){

		hornAudioSource.Stop();
		
	}

	public void playBusStart(){
		Truck.audio.PlayOneShot(busStartClip);
	}
	
	public void playBreakSound(){
		Truck.audio.PlayOneShot(breakClip);
	}
	
	/// <summary>
	/// Sets the engine loop on the truck's main AudioSource and starts it after 1 s; startFunction
	/// plays the start clip right after this call.
	/// </summary>
	public void playBusSound(){
		Truck.audio.clip = busSoundClip;
		Truck.audio.loop = true;
		Truck.audio.PlayDelayed(1f);
	}
	
	/// <summary>
	/// Stopping the main source also stops the engine loop.
	/// </summary>
	public void stopBusSound(){
		Truck.audio.Stop();
	}
////////////////////////////////////////////////////////////////////////////////////////////////////	

// Life funcs...
	public void consumeLife(){
		
			// consumeLifeFlag debounces crashes. After one life is taken, more hits are ignored
			// until the pulse ends about 1.2 s later (the last step starts at 0.9 s and lasts 0.3
			// s) and calls setConsumeLifeFlag.
			if(consumeLifeFlag)
			{
				playCrashSound();
				lifes--;
				consumeLifeFlag = false;
		
				// The scale pulses between 0.2 and 0.1 four times, chained by delays of 0, 0.3,
				// 0.6 and 0.9 s.
				iTween.ScaleTo(lifesNumber, iTween.Hash("x",0.2f, "y",0.2f,"easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",0.3f));
				iTween.ScaleTo(lifesNumber, iTween.Hash("x",0.1f, "y",0.1f,"easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",0.3f,"delay",0.3f));
				iTween.ScaleTo(lifesNumber, iTween.Hash("x",0.2f, "y",0.2f,"easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",0.3f,"delay",0.6f));
				iTween.ScaleTo(lifesNumber, iTween.Hash("x",0.1f, "y",0.1f,"easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",0.3f,"delay",0.9f, "oncomplete", "setConsumeLifeFlag", "oncompletetarget", gameObject));
				
				// In Level_0 the flag is reset at once, so every hit there costs a life.
				if(Application.loadedLevelName == "Level_0")
					setConsumeLifeFlag();

		}
	
	}
	
	/// <summary>
	/// Callback named by the last tween's oncomplete; resumeFunction also calls it.
	/// </summary>
	public void setConsumeLifeFlag(){		
		consumeLifeFlag= true;
	}
///////////////////////////////////////////////////////////////////////////////////////////////////////
	void startFunction(){
		// Starts the engine only once; later presses do nothing while engineStart is 1.
		if(driveScript.engineStart == 0)
		{
			startButtonHelp.SetActive(false);
			startButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/EngineOn", typeof(Sprite));
			playBusSound();
			playBusStart();
			driveScript.engineStart = 1;
		}
		
		
	}
	

/////////////////////////////////////   HUD Functions  /////////////////////////////////////////////////////
	
	public void pauseFunction (){
		// Pausing stops the countdown and mouse button handling, brakes the truck and swaps the
		// HUD for the pause menu.
		isPause=true;
		driveScript.applyBreak();
		hudObj.SetActive(false);

		pauseMenu.SetActive(true);
	}
	
	/// <summary>
	/// Reverses pauseFunction.
	/// </summary>
	public void resumeFunction (){
		isPause=false;
		driveScript.releaseBreak();
		hudObj.SetActive(true);
		
		pauseMenu.SetActive(false);

		setConsumeLifeFlag(); // This makes life consumption normal

	}
	
	
	
	
//////////////////////////////// Change Camera Function //////////////////////////////////////////////////////
	
	public void switchCameraFunction(){
		
		// The inside view enables only the camera for the stored truck number. The outside view
		// disables all four inside cameras, and both branches swap the view icons.
		if(insideCamera == false){
				OutSideCamera.SetActive(false);
				if(PlayerPrefs.GetInt("Truck") == 1){	InSideCamera1.SetActive(true);	}
				if(PlayerPrefs.GetInt("Truck") == 2){	InSideCamera2.SetActive(true);	}
				if(PlayerPrefs.GetInt("Truck") == 3){	InSideCamera3.SetActive(true);	}
				if(PlayerPrefs.GetInt("Truck") == 4){	InSideCamera4.SetActive(true);	}
				outsideView.SetActive(false);
				insideView.SetActive(true);
				insideCamera = true;
			
		}
		else{
				OutSideCamera.SetActive(true);
				InSideCamera1.SetActive(false);
				InSideCamera2.SetActive(false);
				InSideCamera3.SetActive(false);
				InSideCamera4.SetActive(false);
				insideView.SetActive(false);
				outsideView.SetActive(true);
				insideCamera = false;
			
		}
	}

////////////////////////////// Change Light Function ////////////////////////////////////////////////////////
	
	public void lightFunction (){
		
		// The light sound plays on every press, whether turning the lights on or off.
		playLightSound();

		// The headlights: 0 is off and 1 is on.
		if(isLightOn == 0){
			lightButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/HeadlightOn", typeof(Sprite));			
			SelectedTruckLights.SetActive(true);	
			isLightOn =1;
		}else{
			lightButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/HeadlightOff", typeof(Sprite));			
			SelectedTruckLights.SetActive(false);		
			isLightOn =0;
		}
	}

////////////////////////////// Change Hud Dialogs ////////////////////////////////////////////////////////

	public void showLoadingDialog(){
		// Each show dialog swaps the objective sprite, slides it up 5 units over 1 s, calls
		// hideObjectiveBar to slide it back down, and queues the checklist.
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Loading", typeof(Sprite));
		iTween.MoveTo(objectiveDialog, iTween.Hash("y",objectiveDialog.transform.position.y+5, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time",1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", gameObject));
		showCheckListDialog();
	}

	public void showUnloadingDialog(){
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading", typeof(Sprite));
		iTween.MoveTo(objectiveDialog, iTween.Hash("y",objectiveDialog.transform.position.y+5, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time",1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", gameObject));
		showCheckListDialog();
	}

	public void showGasStationDialog(){
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/GasStation", typeof(Sprite));
		iTween.MoveTo(objectiveDialog, iTween.Hash("y",objectiveDialog.transform.position.y+5, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time",1f,"oncomplete", "hideObjectiveBar", "oncompletetarget", gameObject));		
		showCheckListDialog();
	}
	
	public void showSleepingDialog(){
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/SleepingPoint", typeof(Sprite));
		iTween.MoveTo(objectiveDialog, iTween.Hash("y",objectiveDialog.transform.position.y+5, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time",1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", gameObject));
		showCheckListDialog();
	}
	
	public void showRepairDialog(){
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/RepairShop", typeof(Sprite));
		iTween.MoveTo(objectiveDialog, iTween.Hash("y",objectiveDialog.transform.position.y+5, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time",1f, "oncomplete", "hideObjectiveBar", "oncompletetarget", gameObject));
		showCheckListDialog();
	}	

	/// <summary>
	/// Moves 5 down from the dialog's current position, not from a stored one.
	/// </summary>
	public void hideObjectiveBar(){
		iTween.MoveTo(objectiveDialog, iTween.Hash("y",objectiveDialog.transform.position.y-5, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",1f));
	}

	/// <summary>
	/// After 3.5 s the checklist rises to 5 above its stored position. On completion,
	/// hideCheckListDialog moves it to 5 below that position after a further 1 s, then
	/// hideDetectedObject runs.
	/// </summary>
	public void showCheckListDialog(){
		iTween.MoveTo(checkListDialog, iTween.Hash("y",checkListDialogOldPosition.y + 5, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none,"delay",3.5f, "time",1f, "oncomplete", "hideCheckListDialog", "oncompletetarget", gameObject));
	}

	public void hideCheckListDialog(){
		iTween.MoveTo(checkListDialog, iTween.Hash("y",checkListDialogOldPosition.y - 5, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time",1f,"delay",1f, "oncomplete", "hideDetectedObject", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Deactivates the recorded object only if it is still set when the checklist chain ends;
	/// progressbarFinished and hideProgressBar clear it earlier.
	/// </summary>
	public void hideDetectedObject()
	{
		if(hitObject != null)
		{
			hitObject.SetActive(false);
		}
	}

	/////////////// ProgressBar ///////

	public void showProgressBar(GameObject hit)
	{
		// Only one object at a time: calls made while another is pending are ignored until the bar
		// finishes or is hidden.
		if(hitObject == null)
		{
			progressBar.SetActive(true);
			progressBar.animation.Play("ShowProgress");
			hitObject = hit;

			Debug.Log("fab.... ");
		}
	}

	/// <summary>
	/// Event handler, and hitObject must be set when it fires. The recorded object's tag picks
	/// which flag to set, and each match hides the object and shows its dialog; an unmatched tag
	/// only clears the record.
	/// </summary>
	public void progressbarFinished(GameObject sender)
	{
		if(hitObject.tag == "startPosition")
		{
			startPosition = true;
			hitObject.SetActive(false);
			showLoadingDialog();
		}
		
		if(hitObject.tag == "endPosition")
		{
			endPosition = true;
			hitObject.SetActive(false);
			showUnloadingDialog();
		}

		if(hitObject.tag == "gasStation")
		{
			gasStation = true;
			hitObject.SetActive(false);
			showGasStationDialog();
		}

		if(hitObject.tag == "repairShop")
		{
			repairShop = true;
			hitObject.SetActive(false);
			showRepairDialog();
		}

		if(hitObject.tag == "sleepingPosition")
		{
			sleepStation = true;
			hitObject.SetActive(false);
			showSleepingDialog();
		}


		// Cleared so showProgressBar accepts the next object.
		hitObject = null;
	}

	/// <summary>
	/// Cancels a running bar without setting any flag.
	/// </summary>
	public void hideProgressBar()
	{
		progressBar.SetActive(false);
		progressBar.animation.Stop();
		hitObject = null;
	}

	/// <summary>
	/// Per-level starting time and lives. Level 0 gets 15300 s and 150 lives, levels 1 to 18 get
	/// 300 s and levels 19 and 20 get 400 s. Lives drop from 5 to 1 in groups of four levels, and
	/// other level numbers keep the inspector values.
	/// </summary>
	private void setLevelValues()
	{
		switch(PlayerPrefs.GetInt("Level"))
		{
			case 0:
				mytime = 15300f;
				lifes = 150;
				break;
			case 1:
				mytime = 300f;
				lifes = 5;
				break;
			case 2:
				mytime = 300f;
				lifes = 5;
				break;
			case 3:
				mytime = 300f;
				lifes = 5;
				break;
			case 4:
				mytime = 300f;
				lifes = 5;
				break;
			case 5:
				mytime = 300f;
				lifes = 4;
				break;
			case 6:
				mytime = 300f;
				lifes = 4;
				break;
			case 7:
				mytime = 300f;
				lifes = 4;
				break;
			case 8:
				mytime = 300f;
				lifes = 4;
				break;
			case 9:
				mytime = 300f;
				lifes = 3;
				break;
			case 10:
				mytime = 300f;
				lifes = 3;
				break;
			case 11:
				mytime = 300f;
				lifes = 3;
				break;
			case 12:
				mytime = 300f;
				lifes = 3;
				break;
			case 13:
				mytime = 300f;
				lifes = 2;
				break;
			case 14:
				mytime = 300f;
				lifes = 2;
				break;
			case 15:
				mytime = 300f;
				lifes = 2;
				break;
			case 16:
				mytime = 300f;
				lifes = 2;
				break;
			case 17:
				mytime = 300f;
				lifes = 1;
				break;
			case 18:
				mytime = 300f;
				lifes = 1;
				break;
			case 19:
				mytime = 400f;
				lifes = 1;
				break;
			case 20:
				mytime = 400f;
				lifes = 1;
				break;
		}
	}

}

/*
 * Runs one level of the truck-delivery game: Start hides every pooled object, then enables the
 * current level, its goods, the chosen truck, hurdles, idle trucks and a rain loop from
 * GameManager.Instance state. Update polls flags in that shared singleton each frame (goods
 * dropped, damage against truckLife, port collision, the fuel timer) and turns them into game
 * over, win or fuel-out states. Win, game over and pause each set gameStatus before calling
 * showDialog, which picks the dialog texts and buttons from that string. UI buttons then resume,
 * replay, reload or leave the scene.
 */
using UnityEngine;
using System.Collections;

public class GameLogicScript: MonoBehaviour {


	GameObject accelTutorial, brakeTutorial, speedoMetterTutorial, steeringTutorial, mapTutorial;
	/// <summary>
	/// While true, Update calls ApplyBrake every frame, so the active truck keeps slowing until
	/// something clears it.
	/// </summary>
	bool speedZero = false;
	GameObject dialogBox, gameOverText, winText, pauseText, nextLevelBtn, resumeBtnObj, gameStop;
	GameObject frontWheel, rareWheel;
	GameObject helpScreen;
	/// <summary>
	/// Remaining countdown time: starts at 220, drops 0.05 per Update frame outside free mode,
	/// gains 100 in ExtendTime, and GameWinStars reads it to choose the star count.
	/// </summary>
	float lapTime;
	/// <summary>
	/// Latches once timerTime drops under 30, so the fuel warning sound starts only once per scene
	/// load.
	/// </summary>
	bool isFuelReserve=false;
	public GameObject levelCompleteBarObj;
	/// <summary>
	/// One-shot flag: activeLevel or LevelBar_IEnumerator sets it, and Update starts the win bar
	/// tween and clears it in the same frame.
	/// </summary>
	bool youWin;
	/// <summary>
	/// Holds "pause", "gameover" or "win"; showDialog and replayBtn branch on this string.
	/// </summary>
	string gameStatus;
	/// <summary>
	/// Set on the first port hit and reset only in Start, so only a scene reload allows another
	/// delivery.
	/// </summary>
	bool checkDryPort = false;
	public GameObject[] gameLevelsObj;
	public GameObject controlsObj;
	int countValue = 0;
	int countLevels, numberOfLevels;
	public GameObject mainCamera;
	GameObject ResettingObj;
	public GameObject[] starObjArry;
	public GameObject[] playerVehiclesArray;
	public GameObject[] cameraArray1,cameraArray2,cameraArray3,cameraArray4;
	public GameObject[] goodsArray;
	public GameObject[] rainArray;
	public GameObject[] hurdlesArray;
	public GameObject[] idleTruckArray;
	/// <summary>
	/// Damage count at which Update ends the game; Start sets it to 3, 4, 4 or 5 by which vehicle
	/// is active.
	/// </summary>
	int truckLife;
	/// <summary>
	/// Index of the active view in the chosen camera array, cycling 0 to 3.
	/// </summary>
	int cameraCount =0;
	float initialTime;

	void Start() {
		initialTime = Time.timeSinceLevelLoad;
		cameraCount = 0; 
		all_Hide_On_Start_Method (goodsArray);   //*************  goodsArray HideMethod ***************//

		all_Hide_On_Start_Method (idleTruckArray); //*************  idleTruckArray HideMethod ***************//

		hideHelpScreen(); //*************  help screen  ***************//

		//*************  cameraArray HideMethod ***************//
		for(int i=1;i<=3;i++){
			// Indexes 1 to 3 are turned off, leaving index 0 of each camera array as the starting
			// view; each array needs at least four entries.
			cameraArray1[i].SetActive(false);
			cameraArray2[i].SetActive(false);
			cameraArray3[i].SetActive(false);
			cameraArray4[i].SetActive(false); 
		}
		ResettingObj = GameObject.Find("ResettingObject");


		all_Hide_On_Start_Method (playerVehiclesArray);  //*************  playerVehiclesArray HideMethod ***************//

		all_Hide_On_Start_Method (starObjArry);  //*************  starObjArry  HideMethod ***************//

		levelCompleteBarObj.SetActive(false); //*************  levelCompleteBarObj  HideMethod ***************//

		all_Hide_On_Start_Method (gameLevelsObj);  //*************  gameLevelsObj HideMethod ***************//



		youWin = false;
		countLevels=0; numberOfLevels=0;
		checkDryPort = false;
		isFuelReserve = false;

		accelTutorial = GameObject.Find ("ToturialAcc");
		brakeTutorial = GameObject.Find ("ToturialBrake");
		speedoMetterTutorial = GameObject.Find ("ToturialSpeedo");
		steeringTutorial = GameObject.Find ("ToturialSteering");
		mapTutorial = GameObject.Find ("ToturialMap");


		GameManager.Instance.FuelEmpty = false;
		GameManager.Instance.pauseG = false;
		GameManager.Instance.winG = false;
		GameManager.Instance.overG = false;
		speedZero = false;
		GameManager.Instance.activeLevels = false;
		GameManager.Instance.sulphateCounter = 0;

		Time.timeScale = 1f;
		AudioListener.pause = false;
		dialogBox = GameObject.Find ("DialogBox");
		gameOverText = GameObject.Find ("GameOverText");
		resumeBtnObj = GameObject.Find("ResumeBtn");
		winText = GameObject.Find ("WinText");
		pauseText = GameObject.Find("PauseText");
		frontWheel = GameObject.Find ("FL");
		rareWheel = GameObject.Find ("RR");
		nextLevelBtn = GameObject.Find("NextButton");

		lapTime = 220f;
		GameManager.Instance.timerTime = 220f;
		isFuelReserve = false;

		// Parks the dialog at x -900; showDialog brings it to x 0 and resumeBtn sends it back.
		dialogBox.transform.localPosition = new Vector3 (-900f, 0, 6);
		// currentLevel is 1-based, so level 1 uses index 0; a value of 0, or one past the array
		// length, throws here.
		gameLevelsObj [GameManager.Instance.currentLevel - 1].SetActive (true);
		goodsArray [GameManager.Instance.currentLevel - 1].SetActive (true);

		//**********Active Truck And Camera for Main View ********************//

		EnableVehiclesCheck();


		// With every vehicle hidden earlier and only the truckColor one enabled, the first active
		// index picks truckLife and the camera target; if none of indexes 0 to 3 is active,
		// truckLife stays 0.
		if(playerVehiclesArray[0].activeSelf)
		{
			truckLife = 3;

			CameraSetting_Method (playerVehiclesArray[0], 5f, 15f);
		}else if(playerVehiclesArray[1].activeSelf)
		{
			truckLife = 4;
			CameraSetting_Method (playerVehiclesArray[1], 5f, 15f);
		}else if(playerVehiclesArray[2].activeSelf)
		{
			truckLife = 4;
			CameraSetting_Method (playerVehiclesArray[2], 5f, 15f);
		}else if(playerVehiclesArray[3].activeSelf){
			truckLife = 5;
			CameraSetting_Method (playerVehiclesArray[3], 5f, 15f);
		}

		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.startTimer = true;
		GameManager.Instance.isTheifCaught = false;

		// Only level 1 sets countValue and numberOfLevels here; the other level checks have empty
		// bodies.
		if (GameManager.Instance.currentLevel == 1) {
			LevelSetting_Method (0, 1); //{CountValue, numberOfLevel}

		}
		if (GameManager.Instance.currentLevel == 2) {
		}
		if (GameManager.Instance.currentLevel > 2 && GameManager.Instance.currentLevel < 6) {
		}
		if (GameManager.Instance.currentLevel > 5 && GameManager.Instance.currentLevel < 9) {
		}
		if (GameManager.Instance.currentLevel >= 9) {
		}
		if(GameManager.Instance.gameFreeMode){
		}
		IdleTruck_Method();

		//************ hurdles Array ******************//
		EnableHurdles_Method();
		// Starts the rain cycle, which restarts itself and keeps running while this object lives.
		StartCoroutine (Raining_Method (0));
	}



	void Update () {
		// Set elsewhere after a reward video; hides the fuel-out panel and slides the buy-fuel
		// dialog to x 380 over 2 seconds, with ExtendTime called on this object when the tween
		// ends.
		if (GameManager.Instance.Rewardvideo) {
			GameObject.Find ("FuelRunout").transform.localPosition = new Vector3 (900f, 0f, 6.9f);
			iTween.MoveTo (GameObject.Find("BuyFuelDiaLog"), iTween.Hash ("x", 380, "islocal", true, "easeType", iTween.EaseType.linear, "time", 2f, "onComplete", "ExtendTime", "oncompletetarget", gameObject));
			GameManager.Instance.Rewardvideo = false;
		}
		// Win sequence: brakes the truck and scales the level bar to x 1.9 over 5 seconds; gameWin
		// runs on tween completion, so the win dialog appears about 5 seconds after the port hit.
		if (youWin) {
		    Debug.Log ("win Method in Update");
			speedZero = true;
			levelCompleteBarObj.SetActive(true);
			iTween.ScaleTo (GameObject.Find("LevelProBar"), iTween.Hash ("x", 1.9, "islocal", true, "easeType", iTween.EaseType.linear, "time", 5f, "onComplete", "gameWin", "oncompletetarget", gameObject));
			youWin = false;
			GameObject.Find ("FuelSound").GetComponent<AudioSource>().Stop();
		} 
		if (speedZero) {
			ApplyBrake ();
		}

		// The flag is cleared after raising game over so this branch runs once; stopEnvironment
		// then freezes time and audio.
		if (GameManager.Instance.allGoodsDroped) {
			GameManager.Instance.countGoodsCollision = 0;
			gameOver ();
			GameManager.Instance.allGoodsDroped = false;
			stopEnvironment ();
		}

		// With truckLife 3, for example, the third hit ends the game; damagePlayer is reset to 0
		// so the branch fires once.
		if (GameManager.Instance.damagePlayer >= truckLife) {
			gameOver ();
			GameManager.Instance.damagePlayer = 0;
			GameObject.Find ("FuelSound").GetComponent<AudioSource>().Stop();
			stopEnvironment ();
		}

	    // Port delivery is handled only when selectedMode is 2; activeLevel runs after the youWin
	    // check above, so the win sequence starts on the next frame.
	    if (GameManager.Instance.selectedMode == 2 && GameManager.Instance.collideWithPort) {

			// activeLevel skips delivery while checkDryPort is set, so a level counts once.
			activeLevel ();
			GameManager.Instance.collideWithPort = false;
		}

		// The FuelEmpty guard makes this run once when fuel runs out, and none after game over. The
		// other branch does not count down while it stays set.
		if (GameManager.Instance.timerTime < 1 && !GameManager.Instance.FuelEmpty && !GameManager.Instance.gameoverStatus) {
			// Fuel-out: brakes the truck, shows the fuel-out panel at x 0, sets pauseStatus so the
			// countdown branch stops, and moves controlsObj to x 900; ExtendTime puts it back at
			// local x 0.
			speedZero = true;
			GameManager.Instance.FuelEmpty = true;
			GameObject.Find ("FuelSound").GetComponent<AudioSource>().Stop();
			GameObject.Find ("FuelRunout").transform.localPosition = new Vector3 (0f, 0, 6);
			GameManager.Instance.pauseStatus = true;
			Time.timeScale = 1f;
			controlsObj.transform.position = new Vector3 (900, 20, 0);
		} else if (GameManager.Instance.startTimer && !GameManager.Instance.pauseStatus && GameManager.Instance.selectedMode == 2) {
			// Remaining time
			if (!GameManager.Instance.gameFreeMode) {
				// Time drops 0.05 per frame, not per second: 220 / 0.05 is 4400 frames, about 73
				// seconds at 60 frames per second.
				lapTime = lapTime - 0.05f;
			}

			GameManager.Instance.timerTime = lapTime;
			// Crossing below 30 plays the fuel warning sound once, latched by isFuelReserve.
			if (GameManager.Instance.timerTime < 30 && (!isFuelReserve)) {
				isFuelReserve = true;
				GameObject.Find ("FuelSound").GetComponent<AudioSource>().Play();
			}
		}
	}

	//***********  Level complete conditions heree  *********//
	void activeLevel () {
		// Counts a delivery only when no thief is caught and the port has not been used yet; it
		// pauses all audio, stops the truck, moves the controls to x 900 and sets youWin for the
		// next Update.
		if (!GameManager.Instance.isTheifCaught && !checkDryPort) {
			if (GameManager.Instance.collideWithPort) {
				Debug.Log ("Current Level is" + GameManager.Instance.currentLevel);
				countValue++;
				countLevels++;
				checkDryPort = true;
				AudioListener.pause = true;
				speedZero = true;
				controlsObj.transform.localPosition = new Vector3 (900, 20, 0);
				youWin = true;
			}
		}
	}

	/// <summary>
	/// Undoes the stopped state: restarts the timer, clears pause and braking, and resumes audio.
	/// </summary>
	void spotOk () {
		GameManager.Instance.startTimer = true;
		GameManager.Instance.pauseStatus = false;
		speedZero = false;
		AudioListener.pause = false;
	}

	//************  Hide and Show Hurdles  ***********//
    void  EnableHurdles_Method () {
		// Turns on hurdles 0 through currentLevel-1 and hides the rest, so level 3 shows indexes
		// 0, 1 and 2; hurdlesArray needs ten entries.
		for(int i=0; i<=9; i++){
			if (i <= GameManager.Instance.currentLevel - 1) {
				hurdlesArray[i].SetActive (true);
			} else {
				hurdlesArray[i].SetActive (false);
			}
		}
	}

  //******* LEVEL settings  *********//
	void LevelSetting_Method (int localCountValue, int localNumberOfLevel) {
	    countValue=localCountValue;
        numberOfLevels=localNumberOfLevel;
	}


//********** Camera change Method  ***********//

	void CameraChange_General_Method(GameObject[] cameObj){
		// Advances to the next view and wraps: counts 1 to 3 hide the previous view and show the
		// current one, and at 4 view 3 is hidden, view 0 shown and the count reset, giving the
		// order 0, 1, 2, 3, 0.
		cameraCount++;
		if (cameraCount<4) {
			cameObj[cameraCount-1].SetActive(false);
			cameObj[cameraCount].SetActive(true);
		}
		if (cameraCount==4) {
			cameObj[3].SetActive(false);
			cameObj[0].SetActive(true);
			cameraCount = 0;
		}
	}

	/// <summary>
	/// cameraCount is shared by all four arrays; only the array that belongs to the active vehicle
	/// is stepped.
	/// </summary>
	public void CameraChange_Method () {
	      if(playerVehiclesArray[0].activeSelf){
			CameraChange_General_Method(cameraArray1);
		} 

		if(playerVehiclesArray[1].activeSelf){
			CameraChange_General_Method(cameraArray2);
		}  

		if(playerVehiclesArray[2].activeSelf){
			CameraChange_General_Method(cameraArray3);
		}  

		if(playerVehiclesArray[3].activeSelf){
			CameraChange_General_Method(cameraArray4);
		}  
	}


	void EnableVehiclesCheck () {
		// Enables the vehicle chosen by truckColor and parents the current level's goods to it, so
		// the cargo moves with the truck.
		playerVehiclesArray[GameManager.Instance.truckColor].SetActive(true);
		goodsArray[GameManager.Instance.currentLevel - 1].transform.parent = playerVehiclesArray[GameManager.Instance.truckColor].transform;
	}


	/// <summary>
	/// Each cycle is 15 seconds dry, then one of two rain objects for 10 seconds, and another 15
	/// seconds dry; WaitForSeconds uses scaled time, so the cycle halts while timeScale is 0.
	/// </summary>
	IEnumerator Raining_Method (int i) {

		rainArray[0].SetActive(false);
		rainArray[1].SetActive(false);
		yield return new WaitForSeconds(15f);
		// Random.Range with ints returns 1 to 19, so 9 of the 19 values are even and choose
		// rainArray[0].
		int rainRand = Random.Range(1,20);
		if (rainRand %2 == 0) {
			rainArray[0].SetActive(true);
			rainArray[1].SetActive(false);
		}else{
			rainArray[0].SetActive(false);
			rainArray[1].SetActive(true);
		}
		yield return new WaitForSeconds(10F);
		rainArray[0].SetActive(false);
		rainArray[1].SetActive(false);
		yield return new WaitForSeconds(15f);
		// Each cycle starts a new coroutine instead of looping inside this one.
		StartCoroutine(Raining_Method (i));
	}


 //**************  Camera Setting HERE  *************//
	void CameraSetting_Method (GameObject playerObj, float localHeight, float localDistance) {
		// Points the follow camera at the truck with the given height and distance; Start passes 5
		// and 15 for every vehicle.
		mainCamera.GetComponent<RCCCarCamera>().height = localHeight;
		mainCamera.GetComponent<RCCCarCamera>().distance = localDistance;
		mainCamera.GetComponent<RCCCarCamera>().playerCar = playerObj.transform;
	}



//***************** All Hide Games OBjects *************//
	void all_Hide_On_Start_Method (GameObject[] hideGameobject) {
		foreach (GameObject obj in hideGameobject) {
			obj.SetActive(false);
		}
	}

 //***************  Idle Truck Show Methods  **************//
   void IdleTruck_Method () {
		// Levels 1 to 3 show idle trucks 0 and 2, levels 4 to 6 show 3 and 4, and levels 7 to 10
		// show 0 and 1; all others stay hidden from Start.
		if (GameManager.Instance.currentLevel >= 1 && GameManager.Instance.currentLevel <= 3) {
			idleTruckArray[0].SetActive(true);
			idleTruckArray[2].SetActive(true);
		}
		if (GameManager.Instance.currentLevel >= 4 && GameManager.Instance.currentLevel <= 6) {
			idleTruckArray[3].SetActive(true);
			idleTruckArray[4].SetActive(true);
		}

		if (GameManager.Instance.currentLevel >= 7 && GameManager.Instance.currentLevel <= 10) {
			idleTruckArray[0].SetActive(true);
			idleTruckArray[1].SetActive(true);
		}
		
	}

	void  GameObjectPostion_Rotation_Method (GameObject cameraObject, float pX, float pY, float pZ,  float rX, float rY, float rZ) {
		cameraObject.transform.localPosition = new Vector3(pX,pY,pZ);
		cameraObject.transform.localRotation = Quaternion.Euler(rX, rY, rZ);
	}

	void  HidetheLevelBar () {
		// Resets the bar to zero width so the next ScaleTo grows it from 0 to 1.9.
		GameObject.Find("LevelProBar").transform.localScale  = new Vector3 (0, 0.5f, 0);
		levelCompleteBarObj.SetActive(false);
	}


	/// <summary>
	/// Sets youWin after 4 seconds, which makes Update start the win sequence while this 5-second
	/// tween is still running.
	/// </summary>
	IEnumerator LevelBar_IEnumerator () {
		levelCompleteBarObj.SetActive(true);
		iTween.ScaleTo (GameObject.Find("LevelProBar"), iTween.Hash ("x", 1.9, "islocal", true, "easeType", iTween.EaseType.linear, "time", 5f, "onComplete", "HidetheLevelBar", "oncompletetarget", gameObject));
		yield return new WaitForSeconds(4f);
		youWin = true;
	}

	void toturialActive () {
			// Only level 1 shows these tutorial objects; mapTutorial is looked up in Start but not
			// enabled here.
			if (GameManager.Instance.currentLevel==1) {
				accelTutorial.SetActive (true);
				brakeTutorial.SetActive (true);
				speedoMetterTutorial.SetActive (true);
				steeringTutorial.SetActive (true);
				
			}
	}

	/// <summary>
	/// Declines the fuel offer and ends the game; clearing FuelEmpty does not re-arm the fuel-out
	/// branch in Update, because gameOver sets gameoverStatus, which that branch requires to be
	/// false.
	/// </summary>
	void  SkipBuyFuel () {
		GameObject.Find ("FuelRunout").transform.localPosition = new Vector3 (900, 0.08f, 6.9f);
		animateDialog (GameObject.Find ("FuelRunout"), new Vector3 (-8f, 0.52f, 6f)); 
		GameManager.Instance.FuelEmpty = false;
		Time.timeScale = 1f;
		gameOver ();
	}

	//************  Pause Button  ***************//
	public void pauseButton () {
		// Ignored while paused or after game over; from an unpaused state the toggle sets
		// pauseStatus to true, and pauseGame sets it true again.
		if (!isGamePaused ()) {
			Debug.Log ("In**********************************");
			GameManager.Instance.pauseStatus = !GameManager.Instance.pauseStatus;
			pauseGame ();
		}

	}



	// Apply break
	void ApplyBrake () {
		for (int i=0; i<playerVehiclesArray.Length; i++) {
			if (playerVehiclesArray [i].activeSelf) {
			  // Multiplying by 0.9 each frame shrinks the speed geometrically, for example from 20
			  // to 18 to 16.2; only the first active vehicle is slowed.
			  playerVehiclesArray[i].GetComponent <Rigidbody>().velocity = (playerVehiclesArray[i].GetComponent <Rigidbody>().velocity) * 0.90f ;
			break;
			}
		}
	}

	// Returns whether game is paused
	bool isGamePaused () {
		if (GameManager.Instance.pauseStatus || GameManager.Instance.gameoverStatus) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// showDialog ends by setting timeScale to 1, so the timeScale 0 after it is what leaves the
	/// game frozen; this order must stay.
	/// </summary>
	void pauseGame () {
		GameManager.Instance.pauseG = true;

		GameManager.Instance.pauseStatus = true;
		gameStatus = "pause";
		AudioListener.pause = true;
		showDialog ();
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Time is not stopped here; the callers in Update follow with stopEnvironment to freeze time
	/// and audio.
	/// </summary>
	void gameOver () {
		GameManager.Instance.overG = true;
		GameManager.Instance.isTheifCaught = false;
		GameManager.Instance.startTimer = false;
		GameManager.Instance.gameoverStatus = true;
		gameStatus = "gameover";
	    GameObject.Find ("GameOverSound").GetComponent<AudioSource>().Play();
		showDialog ();
	}

	/// <summary>
	/// Runs when the level bar tween completes; showDialog is called before currentLevel is
	/// incremented, so its level 10 check sees the level just won.
	/// </summary>
	void gameWin () {
		GameManager.Instance.winG = true;
		levelCompleteBarObj.SetActive(false);
		GameManager.Instance.pauseStatus = true;
		gameStatus = "win";
		GameObject.Find ("WinSound").GetComponent<AudioSource>().Play(); 
		showDialog ();
		// Winning levels 2, 4 and 7 store truckcounter as 1, 2 and 3.
		if (GameManager.Instance.currentLevel==2) {
			PlayerPrefs.SetInt("truckcounter", 1);
		}
		if (GameManager.Instance.currentLevel==4) {
			PlayerPrefs.SetInt("truckcounter", 2);
		}
		if (GameManager.Instance.currentLevel==7) {
			PlayerPrefs.SetInt("truckcounter", 3);
		}
		// currentLevel advances here, which is why replayBtn decrements it when gameStatus is
		// "win".
		GameManager.Instance.currentLevel++;
		// trackcounter stores unlocked levels up to 10 and rises by at most one per win: winning
		// level 3 makes currentLevel 4, which raises a stored 3 to 4.
		int trackCounter = PlayerPrefs.GetInt("trackcounter",0);
		if (trackCounter<10) {
			if (GameManager.Instance.currentLevel > trackCounter) {
				trackCounter ++;
				PlayerPrefs.SetInt("trackcounter", trackCounter);
			}
		}
	}

	/// <summary>
	/// Only shows an interstitial ad; the refill itself comes through the Rewardvideo flag polled
	/// in Update.
	/// </summary>
	public void buyFuelFree () {
		Debug.Log ("Enter in Fuel Run Out");
		ConsoliAds.Instance.ShowInterstitial(5);

	}

	/// <summary>
	/// Called when the buy-fuel tween completes; lapTime gains 100 and Update copies it into
	/// timerTime on the next frame, so at lapTime 0.9 play resumes with 100.9, while clearing
	/// FuelEmpty and pauseStatus lets the countdown run again.
	/// </summary>
	void ExtendTime () {
		// Time extended
		Debug.Log ("Buy Fuel Triggered...");
		GameManager.Instance.timerTime = 100;
		GameManager.Instance.FuelEmpty = false;
		GameObject.Find ("BuyFuelDiaLog").transform.localPosition = new Vector3 (900, 0, 6.9f);
		lapTime += 100;

		GameManager.Instance.pauseStatus = false;
		speedZero = false;
		Time.timeScale = 1f;
		controlsObj.transform.localPosition = new Vector3 (0, 20, 0);
	}

	void showDialog() {

		// Chooses which texts and buttons show from gameStatus; any other value only moves the
		// dialog.
		if (gameStatus == "gameover") {
			winText.SetActive (false);
			gameOverText.SetActive (true);
			pauseText.SetActive (false);
			resumeBtnObj.SetActive(false);
			nextLevelBtn.SetActive(false);
		} else if (gameStatus == "win") {
			GameManager.Instance.steeringStatus = false;
			winText.SetActive (true);
			gameOverText.SetActive (false);
			pauseText.SetActive (false);
			resumeBtnObj.SetActive(false);
			nextLevelBtn.SetActive(true);
			// The next button stays hidden when the level just won is 10.
			if(GameManager.Instance.currentLevel==10){
				nextLevelBtn.SetActive(false);
			}

			// GameWinStars waits in scaled time, so it depends on the timeScale 1 set at the end
			// of this method.
			StartCoroutine (GameWinStars ());

		} else if (gameStatus == "pause") {
			
			winText.SetActive (false);
			gameOverText.SetActive (false);
			nextLevelBtn.SetActive(false);
			ConsoliAds.Instance.ShowInterstitial(2);

			Time.timeScale = 0f;
		
		}

		dialogBox.transform.localPosition = new Vector3 (0f, 0, 6);

		// This overrides the pause branch's timeScale 0, so a caller that needs a frozen game must
		// set it after this call, as pauseGame does.
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Awards stars from the remaining lapTime: above 60 gives three, above 40 two, above 10 one,
	/// and 10 or less none; 45, for example, shows two stars. After one more second the game is
	/// frozen.
	/// </summary>
	IEnumerator GameWinStars () {
		if (lapTime > 60) {
			Debug.Log ("Enter in Sixty");
			yield return new WaitForSeconds (0.5f);
			starObjArry [0].SetActive (true);
			iTween.PunchPosition (starObjArry [0], iTween.Hash ("y", 50, "time", 2));
			yield return new WaitForSeconds (0.5f);
			starObjArry [1].SetActive (true);
			iTween.PunchPosition (starObjArry [1], iTween.Hash ("y", 50, "time", 2));
			yield return new WaitForSeconds (0.5f);
			starObjArry [2].SetActive (true);
			iTween.PunchPosition (starObjArry [2], iTween.Hash ("y", 50, "time", 2));
		} else if (lapTime > 40) {
			yield return new WaitForSeconds (1f);
			starObjArry [0].SetActive (true);
			iTween.PunchPosition (starObjArry [0], iTween.Hash ("y", 1, "time", 1));
			yield return new WaitForSeconds (1f);
			starObjArry [1].SetActive (true);
			iTween.PunchPosition (starObjArry [1], iTween.Hash ("y", 1, "time", 1));
			starObjArry [2].SetActive (false);
		} else if (lapTime > 10) {
			yield return new WaitForSeconds (1f);
			starObjArry [0].SetActive (true);
			iTween.PunchPosition (starObjArry [0], iTween.Hash ("y", 1, "time", 1));
			starObjArry [1].SetActive (false);
			starObjArry [2].SetActive (false);
		}
		yield return new WaitForSeconds (1f);
		Time.timeScale = 0f;
	}

	public void resumeBtn () {
		Debug.Log ("Resume button clicked !");
		// Clears only pauseStatus; pauseG stays set, and the dialog returns to x -900.
		GameManager.Instance.pauseStatus = false;
		Time.timeScale = 1f;
		AudioListener.pause = false;
		dialogBox.transform.localPosition = new Vector3 (-900f, 0, 6);
	}

	public void mainMenuBtn () {
		// Time.timeScale persists across scene loads, so it is reset before loading scene 0.
		Time.timeScale = 1f;
		Application.LoadLevel(0);
	}

	public void replayBtn () {
		// After a win, currentLevel was already advanced by gameWin, so it is stepped back to
		// restart the same level.
		if (gameStatus == "win") {
			GameManager.Instance.currentLevel--;
		}
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Reloads the same scene with currentLevel already advanced by gameWin, so Start builds the
	/// next level.
	/// </summary>
	public void NextBtn () {
		Time.timeScale = 1f;
		GameManager.Instance.nextlevel = true;
		GameObject.Find ("RestartBtn").transform.localPosition = new Vector3 (7, GameObject.Find ("RestartBtn").transform.position.y, GameObject.Find ("RestartBtn").transform.position.z);
		GameObject.Find ("MainMenuBtn").transform.localPosition = new Vector3 (-7, GameObject.Find ("MainMenuBtn").transform.position.y, GameObject.Find ("MainMenuBtn").transform.position.z);
		GameObject.Find ("NextButton").transform.localPosition = new Vector3 (-7, GameObject.Find ("MainMenuBtn").transform.position.y, GameObject.Find ("MainMenuBtn").transform.position.z);
		Application.LoadLevel(Application.loadedLevel);
	}

	public void showHelpScreen () {
		// Opens only when not paused, and sets pauseStatus so the countdown stops; Time.timeScale
		// is left unchanged.
		if(!GameManager.Instance.pauseStatus){

		GameManager.Instance.helpEnable = false;
		GameManager.Instance.pauseStatus = true;
		animateDialog (GameObject.Find ("HelpScreen"), new Vector3 (0f, 0f, 6f));
		GameObject.Find ("HelpScreen").transform.localPosition = new Vector3 (0f, 0f, 6);

		}
	}

	public void hideHelpScreen () {
		// Start calls this, so level start also clears pauseStatus and gameoverStatus here.
		GameObject.Find ("HelpScreen").transform.localPosition = new Vector3 (-900f,0f, 6);
		animateDialog (GameObject.Find ("HelpScreen"), new Vector3 (-900f,0f, 6));
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
	}

	void stopEnvironment () {
		AudioListener.pause = true;
		Time.timeScale = 0f;
	}

	void resumeEnvironment () {
		Time.timeScale = 1f;
		AudioListener.pause = false;
	}

	void 	animateDialog (GameObject gameObj, Vector3 points) {
	}
}

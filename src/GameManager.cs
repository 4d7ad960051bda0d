/*
 * Runs a level. On Start it reads the saved level or mission number from PlayerPrefs to set the
 * kill target and time limit, schedules failure for when that time runs out, and sizes a pause
 * button. Other scripts drive it through SendMessage to its private methods, which toggle the
 * pause page and controls, spawn the slow-motion bullet and blood effects, and check completion.
 * Static fields share level state with other scripts, such as kill counts, fail reason, zoom flag
 * and default victim root. Awake resets several of them, since static values outlive a scene load.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public GameObject SlowMotionCamObj;

	private GameObject PlayerObj;

	private GUITexture pausebtn;

	/// <summary>
	/// Reference resolution that GUI sizes are written against; see GuiTextureSizer.
	/// </summary>
	private float buildTexPageWidth = 1280; 
	private float buildTexPageHeight = 800;

	public static string levelName;

	public static bool stopZoomingGui;

	public GameObject helpObj;

	/// <summary>
	/// Seconds allowed before failure, set by the contract or mission table; stays 0 for numbers
	/// outside 1 to 10.
	/// </summary>
	private int levelFailTime;

	public static string reasontoFail;

	private GameObject pauseBtnObj;

	private GameObject PlayerTemp;

	public GameObject ControlObj;

	public static bool shouldShowSlowMotion;

	public static GameObject rootObjDefault;

 	/// <summary>
 	/// Compared against noOfEnemyToKill in CheckLevelComplete; both are zeroed in Start.
 	/// </summary>
 	public static int enemyCount;

	public static int noOfEnemyToKill;

	public GameObject[] Levels;

	void Awake () 
	{
		reasontoFail = string.Empty;
		levelName = Application.loadedLevelName;
		shouldShowSlowMotion = false;
		stopZoomingGui = false;
	}

	/// <summary>
	/// Contract levels only. After 4 seconds it hides guns and controls and slides the help panel
	/// in. 8 seconds later it slides the panel out and restores them, and only then starts the fail
	/// timer, so the contract clock begins about 12 seconds in.
	/// </summary>
	private IEnumerator ShowHelp()
	{
		yield return new WaitForSeconds(4);

		Invoke("HideGunsByTime",0.25f);
		Invoke("HideControls",0.25f);
		iTween.MoveTo(helpObj,iTween.Hash("x",-0.25f,"time",0.1,"delay",0.1,"easetype","easeInQuad")); 
		yield return new WaitForSeconds(8);
		Invoke("ShowGunForPause",0.15f);
		iTween.MoveTo(helpObj,iTween.Hash("x",-8,"time",0.1,"delay",0.1,"easetype","easeInQuad")); 
		Invoke("ShowControls",0.25f);
		Invoke("LevelFailedDueTime",levelFailTime);
	}

	/// <summary>
	/// Picks the failure message by scene; the failed result scene then loads after LevelFail's
	/// 7-second wait.
	/// </summary>
	private void LevelFailedDueTime()
	{
		if(Application.loadedLevelName == "Wanted")
		{
			reasontoFail = "Your Fail To Complete \nThe Contract On Time."; 
	
		}
		else 
		{
			reasontoFail = "Your Team Are Destroyed \nBy Opponent.";
		}

		LevelFailByTime();
	}

	private void HideGunsByTime()
	{
		PlayerTemp = GameObject.FindWithTag("Player");
		PlayerTemp.SendMessage("HideGunForGP");
	}

	private void SetContent()
	{
		// A missing or non-positive saved level is treated as level 1, so the contract table and
		// the Levels lookup start at 1.
		if(PlayerPrefs.GetInt("Level")<=0)
		{
			PlayerPrefs.SetInt("Level",1);
		}

		if(Application.loadedLevelName =="Wanted")
		{
			StartCoroutine(ShowHelp());
			SetContentForContract();
			ActiveLevelContent();
		}
		else
		{
			SetContentForMission();
			// Missions have no help screen; the limit gets 10 extra seconds, so mission 1 fails
			// after 190 seconds.
			Invoke("LevelFailedDueTime",levelFailTime+10);
		}
	}

	void Start () 
	{

		enemyCount = 0;
		noOfEnemyToKill = 0;

		// Runs after the counters are zeroed, so the kill target it sets is not overwritten.
		SetContent();

		pauseBtnObj = Instantiate(Resources.Load("PauseBtn")) as GameObject;
		
		pausebtn = pauseBtnObj.GetComponent<GUITexture>();

		// 84 by 84 at 1280 by 800, scaled to the current screen.
		GuiTextureSizer(pausebtn, 84 , 84);

		PlayerObj = GameObject.FindWithTag("Player");

		RequestFullAd();

	}

	private void RequestFullAd()
	{
		if(GameObject.Find("AdController"))
		{
			GameObject.Find("AdController").SendMessage("RequestJAdFullScreen");
		}
	}
	

	void Update () 
	{

		// Pause input is ignored while a login, more-games or exit page exists or more-games is
		// showing.
		if(GameObject.Find("LoginObj")== null && GameObject.Find("MoreGameP") == null && GameObject.Find("ExitPage") == null && !MoreGameAction.ismoreGameShowing)
		{		
			ButtonClick();

		}
	}

	private void ButtonClick()
	{
		// && binds tighter than ||, so either a held left click inside the button or Escape alone
		// opens the pause page.
		if(pausebtn.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButton(0) ||Input.GetKeyDown(KeyCode.Escape))
		{
			ShowPausePage();
		}		

	}

	private void HideControls()
	{
		ControlObj.SetActive(false);
	}

	private void ShowControls()
	{
		ControlObj.SetActive(true);
	}

	private void ShowPausePage()
	{
		// Update keeps running at time scale 0, so this name check stops a second pause page from
		// spawning on repeated input.
		if(GameObject.Find("PausePage(Clone)")== null)
		{
			
			Instantiate(Resources.Load("PausePage"));
			Time.timeScale = 0;
			
			PlayerTemp = GameObject.FindWithTag("Player");
			PlayerTemp.SendMessage("HideGunForGP");
			HideControls();
		}
	}

	private void HidePausePage()
	{
		if(GameObject.Find("PausePage(Clone)")!= null)
		{
			// Invoke uses scaled time, so these fire only once time scale is above zero again.
			Invoke("ShowGunForPause",0.25f);
			Invoke("ShowControls",0.25f);

		}
	}
	private void ShowGunForPause()
	{
		// Relies on PlayerTemp having been set first by HideGunsByTime or ShowPausePage.
		PlayerTemp.SendMessage("ShwoGunForGP");
	}

	private void LoadSlowMotionBullet()
	{
		GameObject bulletObj = Instantiate(Resources.Load("Bullet")) as GameObject;
		PlayerObj = GameObject.FindWithTag("Player");
		bulletObj.transform.position = GameObject.Find("BulletPoint").transform.position;
		// Publishes the new bullet through a static field on SlowMotionCam.
		SlowMotionCam.bulletObj = bulletObj;
	}

	private void EnableSlowMotionCam()
	{
		SlowMotionCamObj = GameObject.FindWithTag("SlowMotionCam");
		Debug.Log("Its Found ");
		SlowMotionCamObj.SendMessage("ActiveCam");
		LoadSlowMotionBullet();
	}

	/// <summary>
	/// Sent by FakeBulletHandler on impact; delays the refocus and blood splat by 1.5 seconds.
	/// </summary>
	private void SwitchToFocus()
	{
		Invoke("CallSlowMotionSwitchToFocus",1.5f);
	} 

	private void CallSlowMotionSwitchToFocus()
	{
		SlowMotionCamObj = GameObject.FindWithTag("SlowMotionCam");
		SlowMotionCamObj.SendMessage("SwitchToFocus");

		GameObject bloodEffect = Instantiate (Resources.Load ("BloodSplat")) as GameObject;

		// The splat sits under the hips horizontally and 1 unit below the root; the root-position
		// assignment below is overwritten at once.
		Vector3 hipVector = new Vector3(SlowMotionCam.rootObj.transform.FindChild ("mixamorig:Hips").transform.position.x,
		                                   SlowMotionCam.rootObj.transform.position.y - 1f,
		                                   SlowMotionCam.rootObj.transform.FindChild ("mixamorig:Hips").transform.position.z);

		bloodEffect.transform.position = SlowMotionCam.rootObj.transform.position;
			                                          
		bloodEffect.transform.position = hipVector;
	}

	/// <summary>
	/// CallODFSB and CallODFFB schedule the same splat at rootObjDefault, level with the root
	/// rather than 1 unit below.
	/// </summary>
	private void CallODFSB()
	{
		Invoke("CallOnlyDieForSplatBlood",1.5f);
	}

	private void CallOnlyDieForSplatBlood()
	{
		GameObject bloodEffect = Instantiate (Resources.Load ("BloodSplat")) as GameObject;
		
		Vector3 hipVector = new Vector3(rootObjDefault.transform.FindChild ("mixamorig:Hips").transform.position.x,
		                                   rootObjDefault.transform.position.y ,
		                                   rootObjDefault.transform.FindChild ("mixamorig:Hips").transform.position.z);
		
		bloodEffect.transform.position = rootObjDefault.transform.position;
		
		bloodEffect.transform.position = hipVector;
	}

	private void CallODFFB()
	{
		Invoke("CallOnlyDieForFireBlood",1.5f);
	}

	private void CallOnlyDieForFireBlood()
	{
		GameObject bloodEffect = Instantiate (Resources.Load ("BloodSplat")) as GameObject;
		
		Vector3 hipVector = new Vector3(rootObjDefault.transform.FindChild ("mixamorig:Hips").transform.position.x,
		                                 rootObjDefault.transform.position.y ,
		                                 rootObjDefault.transform.FindChild ("mixamorig:Hips").transform.position.z);
		
		bloodEffect.transform.position = rootObjDefault.transform.position;
		
		bloodEffect.transform.position = hipVector;
	}

	/// <summary>
	/// On reaching the kill target it loads the result scene after 7 seconds and raises the saved
	/// unlock number to one past the current number unless it is already higher. Example: Level 3
	/// with ContractLockNo 3 sets it to 4; ContractLockNo 5 is left alone.
	/// </summary>
	private void CheckLevelComplete()
	{
		if (Application.loadedLevelName == "Wanted" )
		{
			if( enemyCount >= noOfEnemyToKill)
			{
				StartCoroutine(LevelComplete("ResultContract"));
				Debug.Log("LevelComplete");

				if(PlayerPrefs.GetInt("ContractLockNo") <= PlayerPrefs.GetInt("Level"))
				{
					Debug.Log("Should Be Unlock");
					PlayerPrefs.SetInt("ContractLockNo", PlayerPrefs.GetInt("Level") +1);
				}
			}
		}
		else
		{
			if( enemyCount >= noOfEnemyToKill)
			{
				StartCoroutine(LevelComplete("ResultMission"));

				if(PlayerPrefs.GetInt("MissionLockNo") <= PlayerPrefs.GetInt("MissionNo"))
				{
					PlayerPrefs.SetInt("MissionLockNo", PlayerPrefs.GetInt("MissionNo") +1);
				}
			}
		}
	}

	private IEnumerator LevelComplete(string resultLevel)
	{
		yield return new WaitForSeconds(7);
		Application.LoadLevel(resultLevel);
		Debug.Log("LevelComplete");
	}

	private void LevelFailByTime()
	{
		StartCoroutine(LevelFail());
	}

	private IEnumerator LevelFail()
	{
		yield return new WaitForSeconds(7);
		Application.LoadLevel("ResultFailed");
	}

	private void ActiveLevelContent()
	{
		// Indexes Levels directly by the saved level number, so entry 0 is never activated here
		// and each playable number needs its own entry.
		Levels[PlayerPrefs.GetInt("Level")].SetActive(true);
	}

	private void SetContentForContract()
	{
		// Level number to kill target and seconds allowed; other numbers leave both at their
		// defaults.
		switch(PlayerPrefs.GetInt("Level"))
		{
		case 1:
			noOfEnemyToKill = 1;
			levelFailTime = 60;
			break;
		case 2:
			noOfEnemyToKill = 1;
			levelFailTime = 60;
			break;
		case 3:
			noOfEnemyToKill = 2;
			levelFailTime = 80;
			break;
		case 4:
			noOfEnemyToKill = 2;
			levelFailTime = 120;
			break;
		case 5:
			noOfEnemyToKill = 2;
			levelFailTime = 120;
			
			break;
		case 6:
			noOfEnemyToKill = 2;
			levelFailTime = 120;
			
			break;
		case 7:
			noOfEnemyToKill = 1;
			levelFailTime = 120;
			
			break;
		case 8:
			noOfEnemyToKill = 3;
			levelFailTime = 120;
			
			break;
		case 9:
			noOfEnemyToKill = 4;
			levelFailTime = 180;
			
			break;
		case 10:
			noOfEnemyToKill = 4;
			levelFailTime = 180;
			
			break;
		}

	}

	private void SetContentForMission()
	{
		// Unlike Level, a non-positive MissionNo is not corrected, so it leaves the kill target
		// and the time limit at 0.
		switch(PlayerPrefs.GetInt("MissionNo"))
		{
		case 1:
			noOfEnemyToKill = 6;
			levelFailTime = 180;
			
			break;
		case 2:
			noOfEnemyToKill = 9;
			levelFailTime = 180;
			
			break;
		case 3:
			noOfEnemyToKill = 11;
			levelFailTime = 180;
			
			break;
		case 4:
			noOfEnemyToKill = 15;
			levelFailTime = 180;
			
			break;
		case 5:
			noOfEnemyToKill = 8;
			levelFailTime = 240;
			
			break;
		case 6:
			noOfEnemyToKill = 15;
			levelFailTime = 240;
			
			break;
		case 7:
			noOfEnemyToKill = 17;
			levelFailTime = 240;
			
			break;
		case 8:
			noOfEnemyToKill = 18;
			levelFailTime = 240;
			
			break;
		case 9:
			noOfEnemyToKill = 24;
			levelFailTime = 240;
			
			break;
		case 10:
			noOfEnemyToKill = 16;
			levelFailTime = 240;
			
			break;
		}

		// Falls back to the object named Controller when none was assigned, before the controls
		// are hidden or shown.
		if(ControlObj == null)
		{
			ControlObj = GameObject.Find("Controller");
		}
		Debug.Log(noOfEnemyToKill);
	}

	/// <summary>
	/// Scales a size written for 1280 by 800 to the screen, width and height separately. Example:
	/// 84 on a 1920 by 1080 screen gives 126 by 113.4 pixels, anchored at the inset origin.
	/// </summary>
	private void GuiTextureSizer(GUITexture texture, float textureWidth, float textureHeight) 
	{	
		Debug.Log(texture.name);
		//code to fit texture to screen
		texture.pixelInset = new Rect(0,0, (Screen.width * (textureWidth / buildTexPageWidth)),
		                              (Screen.height * (textureHeight / buildTexPageHeight)));
		
	}
}

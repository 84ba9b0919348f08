/*
 * Runs the in-game UI actions for whichever brain drives the current mode: pause and resume,
 * restart, exit, sound and music toggles, the revive choice and the Android back-key exit dialog.
 * Start resolves the brain by mode when none is assigned, fetches AudioControl from UICamera and
 * registers install callbacks with PlayOtherGames. Every pause or resume here calls brain.setPause
 * and then brain.setTimeScalePause. Reviving chains asynchronous PlayOtherGames calls: EZQFHBtn1,
 * then GetCanDownloadCallBack, then CheckGameInstalledCallBack, ending in ReviveSucceed or a
 * FreeDownLoadFrame popup. Leaving the scene first tears down the virtual controls in vControls.
 */
using System;
using UnityEngine;

public class GameUIEvents : MonoBehaviour
{

    /// <summary>
    /// Declared for a key cooldown in frames; nothing resets KeyExitColdDown to it, so the
    /// countdown stays at zero.
    /// </summary>
    private const int KEY_COLD_DOWN = 10;
    private int KeyExitColdDown = 0;
    /// <summary>
    /// Exit-dialog prefab; Update looks up ExitGameFrame, ExitGameYes and ExitGameNo under it by
    /// name, so a prefab missing any of them makes FindChild return null and the dialog setup
    /// throws.
    /// </summary>
    public GameObject exitGameObj;
    /// <summary>
    /// Live dialog instance: non-null exactly while the dialog is open; EZExitNo destroys it and
    /// sets it back to null so Update can open another.
    /// </summary>
    private GameObject curExitGameObj;
	
	/// <summary>
	/// Virtual controls destroyed before a scene change; each may carry VCButtonEzgui or
	/// VCAnalogJoystickEzgui, whose clearVcName runs before Destroy.
	/// </summary>
	public GameObject[] vControls;
	
	private Camera rayCamera;
	
	/// <summary>
	/// If left empty in the inspector, Start fills this from Brain.gameMode; a mode outside the
	/// three handled leaves it null, and the later brain calls then throw NullReferenceException.
	/// </summary>
	public Brain brain;
	
	/// <summary>
	/// Set by the Get* handlers when the touched object has the expected name, and cleared again on
	/// every finger lift in OnFingerUp.
	/// </summary>
	private bool isClickPause = false;
	private bool isClickStart = false;
	private bool isClickRestart = false;
	private bool isClickExit = false;
	private bool isClickSetup = false;
	
	private AudioControl ac;
	
	private bool isOpenSound = true;
	private bool isOpenMusic = true;
	
	private GameObject curSoundObj;
	private GameObject curMusicObj;
	
	/// <summary>
	/// FingerGestures events are reached through the class, so the handler list outlives this
	/// component; OnDisable removes the same two handlers so a disabled or destroyed instance stops
	/// receiving touches.
	/// </summary>
	void OnEnable ()
	{
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
	}

	void OnDisable ()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
	}
	
	// Use this for initialization
	void  Start ()
	{
		// Requires an object named UICamera in the scene; its camera is used for touch rays and
		// the same object supplies AudioControl below.
		rayCamera = GameObject.Find("UICamera").camera;
		Debug.Log("brain1::" + brain);
		// Each mode's brain sits on a differently named object, and story mode uses the plain name
		// Brain, so scene object names must match these strings.
		if (brain == null) {
			if (Brain.gameMode == (int)Brain.GameMode.Story) {
				brain = GameObject.Find("Brain").GetComponent<StoryBrain>();
			} else if (Brain.gameMode == (int)Brain.GameMode.Unlimited) {
				brain = GameObject.Find("UnlimitedBrain").GetComponent<UnlimitedBrain>();
			} else if (Brain.gameMode == (int)Brain.GameMode.Soldier) {
				brain = GameObject.Find("SoldierBrain").GetComponent<SoldierBrain>();
			}
		}
		
		if(ac == null) {
			ac = GameObject.Find("UICamera").GetComponent<AudioControl>();
		}
		// initAC is also re-run after each sound or music toggle.
		ac.initAC();
		Debug.Log("brain2::" + brain);
		
		// PlayOtherGames reports install results back through these two delegates; only pid "004"
		// is acted on.
		PlayOtherGames.OtherGameInstalled = GameInstalled;
		PlayOtherGames.OtherGameInstallCancel = GameInstalledCancel;
	}
	
	/// <summary>
	/// Reports a completed mission to TestTalkingData only for pid "004"; other pids are ignored.
	/// </summary>
	private void GameInstalled(string pid)
	{
		if (pid == "004") {
			TestTalkingData.MissionCompleted(pid);
		}
	}
	
	/// <summary>
	/// Failure counterpart of GameInstalled, passing a fixed reason string.
	/// </summary>
	private void GameInstalledCancel(string pid)
	{
		if (pid == "004") {
			TestTalkingData.MissionFailed(pid, "下载了不安装?");
		}
	}

	
	// Update is called once per frame
	void  Update ()
	{
		KeyColdDown();
		// The back key is read only on Android; other platforms never get the exit dialog.
		if(Application.platform == RuntimePlatform.Android) {
			// The curExitGameObj check keeps repeated Escape presses from stacking a second exit
			// dialog while one is open; nothing opens while time is stopped (the pause menu).
			if (Input.GetKeyDown(KeyCode.Escape) && curExitGameObj == null && Time.timeScale > 0) {
				GameObject ui = GameObject.Find ("UI");
                // The dialog is placed relative to the object named UI, so that object must exist
                // while the back key can be pressed.
                curExitGameObj = (GameObject)GameObject.Instantiate(exitGameObj);
                curExitGameObj.transform.localScale = new Vector3(160, 160, 1);
                curExitGameObj.transform.position = ui.transform.position + new Vector3(0,0,-50);
				GameObject exitFrame = curExitGameObj.transform.FindChild("ExitGameFrame").gameObject;
				GameObject exitYesBtn = exitFrame.transform.FindChild("ExitGameYes").gameObject;
				UIButton exitYesButton = exitYesBtn.GetComponent<UIButton>();
				// EZ GUI buttons call a method by name on the given script, so renaming EZExitYes
				// or EZExitNo breaks these buttons without a compile error.
				exitYesButton.scriptWithMethodToInvoke = this; 
				exitYesButton.methodToInvoke = "EZExitYes";
				
				GameObject exitNoBtn = exitFrame.transform.FindChild("ExitGameNo").gameObject;
				UIButton exitNoButton = exitNoBtn.GetComponent<UIButton>();
				exitNoButton.scriptWithMethodToInvoke = this;
				exitNoButton.methodToInvoke = "EZExitNo";
				
				// Freezes the game while the dialog is up; EZExitNo resumes with setPause(false).
				brain.setPause(true);
				brain.setTimeScalePause();
			}
		}
	}
	
	/// <summary>
	/// Counts down by one per frame and stops at zero, so the value never goes below zero unless it
	/// is set negative.
	/// </summary>
	private void KeyColdDown() {
		if (KeyExitColdDown != 0) {
			KeyExitColdDown--;
		}
	}
	
	
	
	/// <summary>
	/// Unlike KeyPress, this loads ModelSelect without clearing or destroying the virtual controls.
	/// </summary>
	public void onClickReturnBtn()
	{
		Application.LoadLevelAsync("ModelSelect");
	}
	
	/// <summary>
	/// Same teardown as KeyPress(string), always heading to ModelSelect.
	/// </summary>
	public void KeyPress() {
		foreach (GameObject vControl in vControls) {
			// Components are looked up by type name string; an object can carry both kinds, and
			// each one present gets clearVcName before the object is destroyed.
			if (vControl.GetComponent("VCButtonEzgui") != null) {
				VCButtonEzgui vc = vControl.GetComponent("VCButtonEzgui") as VCButtonEzgui;
				vc.clearVcName();
			}
			
			if (vControl.GetComponent("VCAnalogJoystickEzgui") != null) {
				VCAnalogJoystickEzgui vc = vControl.GetComponent("VCAnalogJoystickEzgui") as VCAnalogJoystickEzgui;
				vc.clearVcName();
			}
			Destroy(vControl);
		}
		
		Application.LoadLevelAsync("ModelSelect");
	}
	
	/// <summary>
	/// Used by EZPauseExit with the scene chosen from mode and guide progress; the load is async,
	/// so the current scene keeps running until it finishes.
	/// </summary>
	public void KeyPress(string sceneName) {
		foreach (GameObject vControl in vControls) {
			if (vControl.GetComponent("VCButtonEzgui") != null) {
				VCButtonEzgui vc = vControl.GetComponent("VCButtonEzgui") as VCButtonEzgui;
				vc.clearVcName();
			}
			
			if (vControl.GetComponent("VCAnalogJoystickEzgui") != null) {
				VCAnalogJoystickEzgui vc = vControl.GetComponent("VCAnalogJoystickEzgui") as VCAnalogJoystickEzgui;
				vc.clearVcName();
			}
			Destroy(vControl);
		}
		
		Application.LoadLevelAsync(sceneName);
	}
	
	/// <summary>
	/// The teardown alone, with no scene load; EZPauseRestart calls it before its own load.
	/// </summary>
	public void clearVCS() {
		foreach (GameObject vControl in vControls) {
			if (vControl.GetComponent("VCButtonEzgui") != null) {
				VCButtonEzgui vc = vControl.GetComponent("VCButtonEzgui") as VCButtonEzgui;
				vc.clearVcName();
			}
			
			if (vControl.GetComponent("VCAnalogJoystickEzgui") != null) {
				VCAnalogJoystickEzgui vc = vControl.GetComponent("VCAnalogJoystickEzgui") as VCAnalogJoystickEzgui;
				vc.clearVcName();
			}
			Destroy(vControl);
		}
	}

	// Gets called when a finger goes down
    void OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {

        //fingerPos - screen location of the original touch
		
		Ray ray = rayCamera.ScreenPointToRay(new Vector3(fingerPos.x, fingerPos.y, 0));
        
        // ScreenPointToRay reads only x and y of the touch; the raycast hit branch takes no
        // action.
        RaycastHit hit;
        if (Physics.Raycast(ray,out hit)){
        	
        }
		
    }
 
    // method that gets called when a finger goes up
    void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {

    	// Resets the click flags on every finger lift, so a flag set during a touch lasts only
    	// until release.
    	if (isClickPause) {
    		isClickPause = false;
	    }
	    
	    if (isClickStart) {
	    	isClickStart = false;
	    }
	    
	    if (isClickRestart) {
	    	isClickRestart = false;
	    }
	    
	    if (isClickExit) {
	    	isClickExit = false;
	    }
    }
     
	
	/// <summary>
	/// Resume order matches the pause path: clear the pause flag first, then update time scale.
	/// </summary>
	private void EZPauseStart()
	{
		brain.setPause(false);
        brain.setTimeScalePause();
    }
	
	/// <summary>
	/// Does nothing until the player has passed the guide game.
	/// </summary>
	private void EZPauseRestart()
	{
        if(GameData.userData.isPassGuideGame) {
			GameStatus.reset();
			brain.isRestart = true;
			clearVCS();
			// Synchronous reload of the current stage, after status reset, isRestart set and
			// controls cleared.
			Application.LoadLevel(Brain.currentStage.stagePrefabID);
		}
    }
    
    /// <summary>
    /// Destination trace: guide passed in story mode goes to SelectLevel, guide passed in any other
    /// mode goes to ModelSelect, guide not passed goes to Cover.
    /// </summary>
    private void EZPauseExit()
	{
		if(GameData.userData.isPassGuideGame) {
			if (Brain.gameMode == (int)Brain.GameMode.Story) {
				KeyPress("SelectLevel");
			} else {
				KeyPress("ModelSelect");
			}
		} else {
			KeyPress("Cover");
		}
		// These run after the async load has only started, so they act on the current scene before
		// it switches.
		GameStatus.reset();
		brain.resetGeneralContainer();
    }
    
    private void GetQFHBtn1(GameObject obj)
	{
		if(obj.name.Equals("Revive_Btn1"))
		{
			Debug.Log("~1~~~~~~~~~");
		}
    }
    
    private void GetQFHBtn2(GameObject obj)
	{
		if(obj.name.Equals("Revive_Btn2"))
		{
			Debug.Log("~2~~~~~~~~~");
		}
    }
    
    /// <summary>
    /// Handles only pid "004": stores the result in user data and saves it at once, then branches
    /// on it.
    /// </summary>
    private void GetCanDownloadCallBack(MethodResult mr)
	{
        switch (mr.Pid) {
	        case "004":
	        	GameData.userData.isJFDOpen004 = mr.ResultBool;
				GameDataReader gameDataReader = new GameDataReader();
				gameDataReader.save(GameData.userData, Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));
				// Trace: flag true and offline shows the popup and stops; flag true and online
				// asks whether the game is installed, continuing in CheckGameInstalledCallBack;
				// flag false revives at once.
				if (GameData.userData.isJFDOpen004)	{
					if (Application.internetReachability == NetworkReachability.NotReachable) {
						// Popup prefab loaded from Resources and positioned relative to the object
						// named UI.
						GameObject freeDownLoadFrameObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/Public/FreeDownLoadFrame"));
						GameObject ui = GameObject.Find("UI");
						freeDownLoadFrameObj.transform.localScale = new Vector3(130, 130, 1);
				        freeDownLoadFrameObj.transform.position = ui.transform.position + new Vector3(0,0,-200);
				        FreeDownLoadGame frdGame = (FreeDownLoadGame)freeDownLoadFrameObj.transform.FindChild("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
						frdGame.SetPid("404");
						return;
					}
					StartCoroutine ( PlayOtherGames.InvokeMethod("004", PlayOtherGames.Methods.CheckGameInstalled, CheckGameInstalledCallBack) );
				} else {
					ReviveSucceed();
				}
            	break;
            default:
            	break;
        }
    }
    
    /// <summary>
    /// Installed gives a successful revive; otherwise the download popup opens for pid "004" and no
    /// revive happens here.
    /// </summary>
    private void CheckGameInstalledCallBack(MethodResult mr)
	{
        switch (mr.Pid) {
	        case "004":
	            bool installed = mr.ResultBool;
				if (installed) {
					ReviveSucceed();
				} else {
					GameObject freeDownLoadFrameObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/Public/FreeDownLoadFrame"));
					GameObject ui = GameObject.Find("UI");
					freeDownLoadFrameObj.transform.localScale = new Vector3(130, 130, 1);
			        freeDownLoadFrameObj.transform.position = ui.transform.position + new Vector3(0,0,-200);
			        FreeDownLoadGame frdGame = (FreeDownLoadGame)freeDownLoadFrameObj.transform.FindChild("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
					frdGame.SetPid("004");
				}
            	break;
            default:
            	break;
        }
    }
    
    /// <summary>
    /// Trace: Android online starts the async chain and returns, leaving the revive to the
    /// callbacks; Android offline falls through to ReviveSucceed; any other platform only shows the
    /// popup.
    /// </summary>
    private void EZQFHBtn1()
	{
		if(Application.platform == RuntimePlatform.Android) {
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				StartCoroutine ( PlayOtherGames.InvokeMethod("004", PlayOtherGames.Methods.GetCanDownload, GetCanDownloadCallBack) );
				return;
			}
		} else {
			GameObject freeDownLoadFrameObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/Public/FreeDownLoadFrame"));
			GameObject ui = GameObject.Find("UI");
			freeDownLoadFrameObj.transform.localScale = new Vector3(130, 130, 1);
	        freeDownLoadFrameObj.transform.position = ui.transform.position + new Vector3(0,0,-200);
	        FreeDownLoadGame frdGame = (FreeDownLoadGame)freeDownLoadFrameObj.transform.FindChild("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
			frdGame.SetPid("004");
			return;
		}
		ReviveSucceed();
	}
	
	/// <summary>
	/// Looks up the mode's brain by object name instead of using the brain field, removes the
	/// revive UI, then reborns with true; a mode outside the three does nothing.
	/// </summary>
	private void ReviveSucceed()
	{
		if (Brain.gameMode == (int)Brain.GameMode.Story)
		{
			StoryBrain storyBrain = GameObject.Find("Brain").GetComponent<StoryBrain>();
   			storyBrain.gameDataUpdate.DestroyRevive();
            storyBrain.reborn(true);
		}
		else if (Brain.gameMode == (int)Brain.GameMode.Unlimited)
		{
			UnlimitedBrain unlimitedBrain = GameObject.Find("UnlimitedBrain").GetComponent<UnlimitedBrain>();
   			unlimitedBrain.gameDataUpdate.DestroyRevive();
            unlimitedBrain.reborn(true);
		}
		else if (Brain.gameMode == (int)Brain.GameMode.Soldier)
		{
			SoldierBrain soldierBrain = GameObject.Find("SoldierBrain").GetComponent<SoldierBrain>();
   			soldierBrain.gameDataUpdate.DestroyRevive();
            soldierBrain.reborn(true);
		}
    }
	
	/// <summary>
	/// Mirror of ReviveSucceed passing false to reborn.
	/// </summary>
	private void ReviveFail()
	{
		if (Brain.gameMode == (int)Brain.GameMode.Story)
		{
			StoryBrain storyBrain = GameObject.Find("Brain").GetComponent<StoryBrain>();
   			storyBrain.gameDataUpdate.DestroyRevive();
            storyBrain.reborn(false);
		}
		else if (Brain.gameMode == (int)Brain.GameMode.Unlimited)
		{
			UnlimitedBrain unlimitedBrain = GameObject.Find("UnlimitedBrain").GetComponent<UnlimitedBrain>();
   			unlimitedBrain.gameDataUpdate.DestroyRevive();
            unlimitedBrain.reborn(false);
		}
		else if (Brain.gameMode == (int)Brain.GameMode.Soldier)
		{
			SoldierBrain soldierBrain = GameObject.Find("SoldierBrain").GetComponent<SoldierBrain>();
   			soldierBrain.gameDataUpdate.DestroyRevive();
            soldierBrain.reborn(false);
		}
    }
    
    /// <summary>
    /// Declining the revive goes straight to ReviveFail.
    /// </summary>
    private void EZQFHBtn2()
	{
		ReviveFail();
    }
    
    private void GetGamePause(GameObject obj)
	{
		if (obj.name.Equals("ExitButton")) {
			isClickPause = true;
		}
	}
    
    /// <summary>
    /// Same pause pair as the back-key dialog.
    /// </summary>
    private void EZGamePause()
	{
		brain.setPause(true);
        brain.setTimeScalePause();
    }
    
    private void GetGameStart(GameObject obj)
	{
		if (obj.name.Equals("Target_KaiShi")) {
			isClickStart = true;
		}
	}
	
	private void GetGameRestart(GameObject obj)
	{
		if (obj.name.Equals("Target_ChongKai")) {
			isClickRestart = true;
		}
	}
    
    /// <summary>
    /// Unlike the other Get* handlers, this also requires the guide game to be passed.
    /// </summary>
    private void GetPauseExit(GameObject obj)
	{
		if (obj.name.Equals("Target_FanHui") && GameData.userData.isPassGuideGame) {
			isClickExit = true;
		}
	}
	
	//====================================
	//  Pause Frame Events.
	//
	private void EZSetupSound()
	{
		// Toggles isMuteVocal and tints Setup_Sound darker (0.2 grey) when muted, back to 0.5 grey
		// when unmuted; the tint is skipped if that object is absent, but the setting still
		// changes.
		curSoundObj = GameObject.Find("Setup_Sound");
		if (!GameData.userData.isMuteVocal) {
			if (curSoundObj != null) {
				curSoundObj.renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1.0f);
			}
			GameData.userData.isMuteVocal = true;
		} else {
			if (curSoundObj != null) {
				curSoundObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			}
			GameData.userData.isMuteVocal = false;
		}
		
		// Saved to the same XML file that GetCanDownloadCallBack writes.
		GameDataReader gameDataReader = new GameDataReader();
		gameDataReader.save(GameData.userData, Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));
		
		ac.initAC();
	}
	
	private void EZSetupMusic()
	{
		curMusicObj = GameObject.Find("Setup_Music");
		if (!GameData.userData.isMuteMusic) {
			if (curMusicObj != null) {
				curMusicObj.renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1.0f);
			}
			GameData.userData.isMuteMusic = true;
		} else {
			if (curMusicObj != null) {
				curMusicObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			}
			GameData.userData.isMuteMusic = false;
		}
		GameDataReader gameDataReader = new GameDataReader();
		gameDataReader.save(GameData.userData, Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));
		ac.initAC();
	}
	
	/// <summary>
	/// On Android, TestTalkingData.OnPause is reported before the quit.
	/// </summary>
	private void EZExitYes()
	{
		if(Application.platform == RuntimePlatform.Android) {
			TestTalkingData.OnPause();
		}
		Application.Quit();
	}
	
	/// <summary>
	/// Does nothing if no dialog is open, so the resume cannot run twice.
	/// </summary>
	private void EZExitNo()
	{
		if (curExitGameObj != null) {
			GameObject.Destroy(curExitGameObj);
			curExitGameObj = null;
			brain.setPause(false);
        	brain.setTimeScalePause();
		}
	}
	
}

/*
 * Drives the title screen. Start resolves the AudioControl, falling back to the one on GuiCamera,
 * and initialises it. Update plays PV once, then moves step to 1 and on the next frame to 2 once
 * DUB_UI_Cover is not playing; after that the sound block no longer runs. On Android, Escape opens
 * a single exit dialog whose buttons call EZExitYes or EZExitNo by name. EZButton sends a player
 * who has not passed the guide to the Guide scene with a new character and stage st00, and anyone
 * else to ModelSelect.
 */
using UnityEngine;

public class CoverEvents : MonoBehaviour {
	public GameObject exitGameObj;
	private GameObject curExitGameObj;
	//音频管理
	public	AudioControl ac;
	//控制标记
	private int step = 0;
	//标记第一帧
	public bool isFirstFrame;
	//开始按钮
	public GameObject btn;
	
	// Use this for initialization
	void Start () {
		if(Application.platform == RuntimePlatform.Android){
			TestTalkingData.OnResume();
		}
		step = 0;
		isFirstFrame = true;
		if(ac == null){
			ac = GameObject.Find("GuiCamera").GetComponent<AudioControl>();
		}
		ac.initAC();
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			// Checking curExitGameObj stops repeated Escape presses from stacking dialogs;
			// EZExitNo clears it so a later press can open a new one.
			if(Input.GetKeyDown(KeyCode.Escape) && curExitGameObj == null){
				curExitGameObj = (GameObject)Instantiate(exitGameObj);
				curExitGameObj.transform.position = new Vector3(0,0,-6);
				
				GameObject exitGameFrame = curExitGameObj.transform.FindChild("ExitGameFrame").gameObject;
				
				GameObject exitGameYes = exitGameFrame.transform.FindChild("ExitGameYes").gameObject;			
				UIButton btn1 = exitGameYes.GetComponent<UIButton>();
				// The button calls the method with this name on this script, so these strings must
				// match the private method names exactly.
				btn1.scriptWithMethodToInvoke = this;
				btn1.methodToInvoke = "EZExitYes";
				
				GameObject exitGameNo = exitGameFrame.transform.FindChild("ExitGameNo").gameObject;			
				UIButton btn2 = exitGameNo.GetComponent<UIButton>();
				btn2.scriptWithMethodToInvoke = this;
				btn2.methodToInvoke = "EZExitNo";
			}
		}
		//音效控制
		if(step < 2){
			switch(step){
			case 0:
				if(!ac.isPlaying("PV") && isFirstFrame){ 
					ac.playOnce("PV");
					isFirstFrame = false;
				}
				if(!ac.isPlaying("DUB_UI_Cover") && !isFirstFrame){
					step = 1;
				}
				break;
			case 1:
				step = 2;
				break;
			default:break;
			}
		}
		//开始按钮点击动画设置
		if(!btn.animation.IsPlaying("Cover_Btn")){
			btn.animation.Play("Cover_BtnMover");
		}
	}
	
	private void EZButton() {
		if(! GameData.userData.isPassGuideGame) {
			ClothVO cv = GameData.clothes["cloth00"];
			Brain.currentCharacter = new CharacterVO("NewPlayer", cv.clothID, cv.defaultWeaponID);
			Brain.currentStage = GameData.stages["st00"];
			Application.LoadLevel("Guide");
		} else {
			Application.LoadLevel("ModelSelect");
		}
		
	}
	
	private void EZExitYes() {
		if(Application.platform == RuntimePlatform.Android){
			TestTalkingData.OnPause();
		}
		Application.Quit();
	}
	private void EZExitNo() {
		if(curExitGameObj != null){
			Destroy(curExitGameObj);
			// Clearing the reference lets the Escape check in Update open the dialog again.
			curExitGameObj = null;
		}
	}
}

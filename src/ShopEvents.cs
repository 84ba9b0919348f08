/*
 * Handles the shop's button callbacks, which UIButton components call by method name, together
 * with background music and the Android exit dialog. Start reuses a persistent AudioBrain or
 * creates one and starts BGM; the EZ handlers play the button sound through ac, so they need Start
 * to have run first. Every coin grant follows one rule: if the new balance would exceed 999999
 * nothing is added and the over-limit frame appears; otherwise the balance is raised, saved to
 * XML_USER_DATA.xml and a frame shows the amount. The free-download button goes through
 * PlayOtherGames callbacks to choose between a reward and a download prompt.
 */
using UnityEngine;
using com.mg;


public class ShopEvents : MonoBehaviour {
	
	// 3个按钮所对应的框架和变量
	private GameObject curJFDTipFrame = null;
	
	
	public GameObject JFDTipFrame1    = null;
	public GameObject JFDTipFrame2    = null;

	
	private bool isLimitMoney      = false;
	
	public GameObject exitGameObj = null;
	private GameObject curExitGameObj = null;
	
	public AudioControl ac = null;//声音控制
	public GameObject audioBrain;
	
	// Use this for initialization
	void Start () {
			// An AudioBrain clone kept by DontDestroyOnLoad from an earlier scene is reused; only
			// when none is found is a new one loaded and marked persistent.
			if (ac==null) {
				audioBrain = GameObject.Find("AudioBrain(Clone)");
				if(audioBrain!=null){
					ac = (AudioControl)audioBrain.GetComponent(typeof(AudioControl));
				}else{
		    audioBrain = Instantiate(Resources.Load("BGM/AudioBrain")) as GameObject;
		    ac = (AudioControl)audioBrain.GetComponent(typeof(AudioControl));
			   DontDestroyOnLoad(audioBrain);
			   Resources.UnloadUnusedAssets();
				}
	    }
			ac.initAC();   
	   ac.play("BGM");
	   
	}
	
	/// <summary>
	/// Rewards pid 003 only, and also records it as a completed mission.
	/// </summary>
	private void GameInstalled(string pid) {
		if (pid == "003") {
			RewardCoins();
			TestTalkingData.MissionCompleted(pid);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// curExitGameObj also serves as an open-dialog flag, so repeated Escape presses open only
		// one dialog until EZExitNo clears it.
		if (Application.platform == RuntimePlatform.Android 
		    && Input.GetKeyDown(KeyCode.Escape)
		    && curExitGameObj == null) {
			curExitGameObj = Instantiate(exitGameObj) as GameObject;
			curExitGameObj.transform.position = new Vector3(0f,0f,-6f);		
			
			GameObject eg = curExitGameObj.transform.FindChild("ExitGameFrame").gameObject;
			
			GameObject egBack = eg.transform.FindChild("ExitGameYes").gameObject;
			UIButton ubback = egBack.GetComponent<UIButton>();
			ubback.scriptWithMethodToInvoke = this;
			ubback.methodToInvoke = "EZExitYes";
				
			GameObject egNext = eg.transform.FindChild("ExitGameNo").gameObject;
			UIButton ubNext = egNext.GetComponent<UIButton>();
			ubNext.scriptWithMethodToInvoke = this;
			ubNext.methodToInvoke = "EZExitNo";
		}
	}
	
	#region 按钮事件
	
	private void EZReturn() {
	
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		
			// Loads the last UI scene, then releases unused assets and forces a collection.
			Application.LoadLevel(ShopClickReturnLastUI.lastUI);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
	}
	
	private void EZQBYBtn1() {
		GameObject qby = GameObject.Find("InitData");
		ShopInitializeData shopID = qby.GetComponent<ShopInitializeData>();
		
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		shopID.DestroyQBY();
		// After removing the QBY prompt, continues into the free-download flow of EZJFDBtn3, which
		// plays the button sound a second time.
		EZJFDBtn3();
	}
	
	private void EZQBYBtn2() {
		GameObject qby = GameObject.Find("InitData");
		ShopInitializeData shopID = qby.GetComponent<ShopInitializeData>();
		
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		shopID.DestroyQBY();
		
	}
	
	private void EZJFDBtn1() {
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		
		int money = GameData.userData.money;
		money += 10000;
		
		// Example: at 995000 the new total of 1005000 is over 999999, so nothing is granted and
		// the limit frame is shown; at 989999 the total of exactly 999999 is allowed.
		if (money > 999999) {
			isLimitMoney = false;
		} else {
			isLimitMoney = true;
			
			GameData.userData.money += 10000;
			GameDataReader gdr = new GameDataReader();
			gdr.save(GameData.userData,Application.persistentDataPath + "/XML_USER_DATA.xml",typeof(PresistantVO));
		}
		
		// 显示信息框
		CreateJFDTipFrame(10000);
	}
	
	private void EZJFDBtn2() {
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		
		int money = GameData.userData.money;
		money += 100000;
		
		if (money > 999999) {
			isLimitMoney = false;
		} else {
			isLimitMoney = true;
			GameData.userData.money += 100000;
			GameDataReader gdr = new GameDataReader();
			gdr.save(GameData.userData,Application.persistentDataPath + "/XML_USER_DATA.xml",typeof(PresistantVO));
		}
		
		// 显示信息框
		CreateJFDTipFrame(100000);
	}
	
	private void GetCanDownloadCallBack(MethodResult mr)
    {
        switch (mr.Pid)
        {
			case "003":
			   	// The server's answer for 003 is stored and saved before anything acts on it.
			   	GameData.userData.isJFDOpen003 = mr.ResultBool;
			   	GameDataReader gdr = new GameDataReader();
			    gdr.save(GameData.userData,Application.persistentDataPath + "/XML_USER_DATA.xml",typeof(PresistantVO));		
			    // Flag set and offline shows the download frame with pid 404; flag set and online
			    // checks installation first; flag cleared grants the 30000 reward directly.
			    if (GameData.userData.isJFDOpen003) {
				    if(Application.internetReachability == NetworkReachability.NotReachable) {
					   GameObject freeDownLoadFrame = (GameObject) Instantiate(Resources.Load("UI/Public/FreeDownLoadFrame"));
	                   freeDownLoadFrame.transform.position = new Vector3(0f,0f,-8f);
	                   FreeDownLoadGame fg = freeDownLoadFrame.transform.FindChild("FreeDownLoadFrame").GetComponent<FreeDownLoadGame>();
	                   fg.SetPid("404");
		            } else {
					   StartCoroutine(PlayOtherGames.InvokeMethod("003", PlayOtherGames.Methods.CheckGameInstalled, CheckGameInstalledCallBack));
		            }
				    
			    } else {
				   RewardCoins();
			    }
				break;
			
		    default:
			    break;
        }
    }
	
    private void CheckGameInstalledCallBack(MethodResult mr)
    {
        switch (mr.Pid)
        {
			case "003":
				// Installed grants the reward; otherwise the download frame opens for 003.
				if(mr.ResultBool) {
					RewardCoins();
				} else {
					GameObject freeDownLoadFrame = (GameObject) Instantiate(Resources.Load("UI/Public/FreeDownLoadFrame"));
	                freeDownLoadFrame.transform.position = new Vector3(0f,0f,-8f);
	                FreeDownLoadGame fg = freeDownLoadFrame.transform.FindChild("FreeDownLoadFrame").GetComponent<FreeDownLoadGame>();
	                fg.SetPid("003");
				}
				break;
			
		    default:
			    break;
        }
    }
	
	private void EZJFDBtn3() {
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		// Only Android asks the server. Offline Android rewards at once, and other platforms
		// always show the download frame for 003.
		if (Application.platform == RuntimePlatform.Android) {
			if(Application.internetReachability != NetworkReachability.NotReachable) {
				StartCoroutine(PlayOtherGames.InvokeMethod("003", PlayOtherGames.Methods.GetCanDownload, GetCanDownloadCallBack));
            } else {
				RewardCoins();
            }
		} else {
		   GameObject freeDownLoadFrame = (GameObject) Instantiate(Resources.Load("UI/Public/FreeDownLoadFrame"));
	       freeDownLoadFrame.transform.position = new Vector3(0f,0f,-8f);
	       FreeDownLoadGame fg = freeDownLoadFrame.transform.FindChild("FreeDownLoadFrame").GetComponent<FreeDownLoadGame>();
	       fg.SetPid("003");
		}
	}
	
	public void RewardCoins()
	{
		// Same limit rule as the purchase buttons, with 30000 coins; reached from both callbacks,
		// GameInstalled and EZJFDBtn3.
		int money = GameData.userData.money;
		money += 30000;

		if (money > 999999) {
			isLimitMoney = false;
		} else {
			isLimitMoney = true;
			GameData.userData.money += 30000;
			GameDataReader gdr = new GameDataReader();
			gdr.save(GameData.userData,Application.persistentDataPath + "/XML_USER_DATA.xml",typeof(PresistantVO));
		}
		
		// 显示信息框
		CreateJFDTipFrame(30000);	
	}
	
	/// <summary>
	/// 创建金发弹提示框.
	/// </summary>
	/// <param name='money'>
	/// Money.金额
	/// </param>
	private void CreateJFDTipFrame(int money) {
		// Only one tip frame at a time: while one is open, later grants still change the balance
		// but show nothing. isLimitMoney is true when the grant was applied, which selects the
		// frame with the amount drawn on it.
		if (curJFDTipFrame == null) {
			if (isLimitMoney) {
				curJFDTipFrame = Instantiate(JFDTipFrame1) as GameObject;
				CreateNum cn = new CreateNum("UI/SelectLevel/Num/");
				cn.GetNumCreateObj(money, curJFDTipFrame.transform.position + new Vector3(-0.07f, 0.5f, -1f), 
							  new Vector3(0.8f, 0.8f, 0.8f), 0.25f, curJFDTipFrame);
			} else {
				curJFDTipFrame = Instantiate(JFDTipFrame2) as GameObject;
			}
			
			curJFDTipFrame.transform.position = new Vector3(0f,0f,-4f);		
			
			// The whole frame is the close button, wired to EZJFDTipExit.
			UIButton ub = curJFDTipFrame.GetComponent<UIButton>();
		    ub.scriptWithMethodToInvoke = this;
		    ub.methodToInvoke = "EZJFDTipExit";
		}
	}
	
	private void EZJFDTipExit() {
		if (curJFDTipFrame != null) {
			Destroy(curJFDTipFrame);
			// Nulling the reference lets the next grant open a new frame.
			curJFDTipFrame = null;
		}
	}
	
	private void EZExitYes() {
		if (Application.platform == RuntimePlatform.Android){
			// On Android, TestTalkingData.OnPause is reported before Application.Quit.
			TestTalkingData.OnPause();
		}
		
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		Application.Quit();
		
	}
	
	private void EZExitNo() {
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		
		if (curExitGameObj != null) {
			Destroy(curExitGameObj);
			curExitGameObj = null;
		}
		
	}
	
	#endregion
}

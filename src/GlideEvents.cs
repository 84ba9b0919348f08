/*
 * Scrolls a row of child cards sideways from touch input and turns taps on those cards into stage
 * launches or shop actions. In the "SelectLevel" scene the cards are levels, and in "Shop" they
 * are character or item cards. A drag moves this transform with the finger, and a release makes
 * Update travel to one of the two snap points around it, then play a damped bounce through
 * SpringbackKuang. Correct then wraps cards that pass either end so the row loops. ClickDown
 * raycasts a press and records the card index, and FixedUpdate launches the stage once ClickUp has
 * set isKeyUp. Stages or unlocks that depend on another game go through PlayOtherGames coroutines,
 * whose callbacks finish the work using childId saved before the call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GlideEvents : MonoBehaviour {
	/// <summary>
	/// Used for every raycast and for screen-to-world conversion of finger positions.
	/// </summary>
	public Camera rayCamera;
	/// <summary>
	/// World spacing between snap points. The snap target x always moves in steps of this size.
	/// </summary>
	public float distance;
	/// <summary>
	/// Any child whose world x is beyond this value is deactivated each frame by beyondMaxSpace.
	/// </summary>
	public float maxSpace;

	public Transform lastObjTra;
	public Transform startObjTra;
	/// <summary>
	/// The wrap ends of the row: Correct moves cards crossing half a distance past startObjPos to
	/// the lastObjPos end, and the reverse.
	/// </summary>
	public Vector3 lastObjPos;
	public Vector3 startObjPos;

	/// <summary>
	/// Compared against "SelectLevel" and "Shop". Card scaling and stage launching only happen for
	/// "SelectLevel".
	/// </summary>
	public String thisScripeAtSceneStr;
	/// <summary>
	/// True from a drag that started on a card until that drag ends. ClickMoving does nothing while
	/// it is false.
	/// </summary>
	private bool isGlideing;
	/// <summary>
	/// Offset from the transform to the raycast hit point at drag start, so the row keeps that
	/// offset to the finger and does not jump.
	/// </summary>
	private Vector3 rayOffcetPos;
	/// <summary>
	/// Index of the card hit by the last press that hit anything. It is -1 when the hit was not a
	/// card.
	/// </summary>
	private int rayCollideId = -1;
	
	
	/// <summary>
	/// Set by a release inside the tap band and consumed, then cleared, by FixedUpdate.
	/// </summary>
	private bool isKeyUp;

	/// <summary>
	/// Last card GameObject matched by GetGlideChlidString. The shop methods pass it to LevelStar
	/// and LevelStarMax.
	/// </summary>
	private GameObject curKuangObj;

	private bool isSpeedinessGlide;

	private AudioControl ac;

	public static bool isEndLevel = false; //是否最后一关

	//允许计费代码开的通关ID
	private int childId;

	/// <summary>
	/// Where the current iPhone touch began, used for the 10-pixel drag threshold.
	/// </summary>
	private Vector3 touchTempPos;

	private float ttposX;
	/// <summary>
	/// Snap target: set in GetRayCollide, shifted by one distance whenever the drag crosses it, and
	/// reset to 0 when a snap finishes.
	/// </summary>
	private float x;
	private Vector3 lastPos;
	private int count;
	private bool speedinessRightGlide;
	private bool speedinessLeftGlide;
	private Vector3 lastSpeedinessPos;
	/// <summary>
	/// Drag-start position rounded down to a snap point. The limits lie half a distance on each
	/// side of it.
	/// </summary>
	private float startCollideX;
	private float rightLimitsX;
	private float leftLimitsX;
	/// <summary>
	/// Move flags: the first letter is the side of 0 the row was on at release (R for x &gt; 0, L
	/// for x &lt; 0), and the second is the travel direction.
	/// </summary>
	private bool isRRightMove;
	private bool isRLeftMove;
	private bool isLRightMove;
	private bool isLLeftMove;
	/// <summary>
	/// Set once the matching move has reached its target; Update then runs the bounce instead of
	/// the travel.
	/// </summary>
	private bool isSpringbackRR;
	private bool isSpringbackRL;
	private bool isSpringbackLR;
	private bool isSpringbackLL;
	/// <summary>
	/// Number of bounce reversals so far. Only the first reversal adds the extra half-amplitude.
	/// </summary>
	private int springbackCount;
	private bool isSpringback;
	/// <summary>
	/// Bounce amplitude. It shrinks on every reversal, and the snap ends when it reaches zero or
	/// below.
	/// </summary>
	private float tempSBSpeed;

	#region 手势操作部分
	private void Start(){

		// Assigning the handlers replaces any handler set before, so only the latest GlideEvents
		// receives install results.
		PlayOtherGames.OtherGameInstalled = new PlayOtherGames.PlayGameInstallHandler(GameIntalled);
		PlayOtherGames.OtherGameInstallCancel = new PlayOtherGames.PlayGameInstallHandler(GameIntallCancel);
	
	}

	//连接计费代码成功下载后响应
	private void GameIntalled(string pid)
	{
		
		Debug.Log("childId = " + childId);
		switch(pid)	
		{
			case "000":
				LevelDiTu login = transform.GetChild(childId).GetComponent<LevelDiTu>();
				// Level ids map to a 4x4 grid by row and column. For example, levelId 6 gives
				// tempX = 5 / 4 = 1 and tempY = 5 % 4 = 1.
				int tempX = (login.levelId - 1) / 4;                                                         
				int tempY = (login.levelId - 1) % 4;
				Brain.currentStage = GameData.stages[LevelInitializeData.stageIds[tempX, tempY]];
				GameObject temp = GameObject.Find("TargetInit");
				TargetInitializeData targetInit = temp.GetComponent<TargetInitializeData>();
				TargetInitializeData.typeId = Brain.currentStage.stTagID[0];
				if(TargetInitializeData.typeId == 1)
				{
					TargetInitializeData.killEnemyCount = Brain.currentStage.stEnemyKill;
				}
				TargetInitializeData.TimeCount = Brain.currentStage.stTime;
				targetInit.CreateTarget();
				// Finds the next grid cell in reading order, wrapping to (0, 0) after (3, 3). For
				// example, (1, 3) gives (2, 0).
				int nextX = tempX;
				int nextY = tempY + 1;
				if (nextY >= 4) {
					nextX = tempX + 1;
					if (nextX >= 4) {
						nextX = 0;
					}
					nextY = 0;
				}
				// isOneWin is true exactly when the following stage is still locked.
				if (LevelInitializeData.isLock [nextX, nextY]) {
					EndInitializeData.isOneWin = true;
				} else {
					EndInitializeData.isOneWin = false;
				}

				TestTalkingData.MissionCompleted(pid);
				break;
			case "001":
				TestTalkingData.MissionCompleted(pid);
				break;
			case "002":
				TestTalkingData.MissionCompleted(pid);
				break;
			case "003":
				TestTalkingData.MissionCompleted(pid);
				break;
			default:
				break;
		}
	}

	//连接计费代码失败响应
	private void GameIntallCancel(string pid)
	{
		switch(pid)	
		{
			case "000":
				TestTalkingData.MissionFailed(pid, "下载了不安装");
				break;			
			case "001":
				TestTalkingData.MissionFailed(pid, "下载了不安装");
				break;		
			case "002":
				TestTalkingData.MissionFailed(pid, "下载了不安装");
				break;		
			case "003":
				TestTalkingData.MissionFailed(pid, "下载了不安装");
				break;		
		}
	}

	//注册事件
	void OnEnable()
	{
		// On iPhone, TouchEvent reads touches directly, so gestures are registered only on other
		// platforms and each platform has a single input path.
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			FingerGestures.OnFingerDown += OnFingerDown;
			FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
			FingerGestures.OnFingerDragMove += OnFingerDragMove;
			FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
			FingerGestures.OnFingerSwipe += OnFingerSwipe;
			FingerGestures.OnFingerUp += OnFingerUp;
		}
	}

	//注销事件
	void OnDisable() 
	{
		// Uses the same platform test as OnEnable, so removal matches what was registered.
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			FingerGestures.OnFingerDown -= OnFingerDown;
			FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
			FingerGestures.OnFingerDragMove -= OnFingerDragMove;
			FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
			FingerGestures.OnFingerSwipe -= OnFingerSwipe;
			FingerGestures.OnFingerUp -= OnFingerUp;
		}
	}

	/// <summary>
	/// Current per-frame bounce velocity. It is reset to 0.04 whenever a snap reaches its target.
	/// </summary>
	private float springbackSpeed = 0.05f;

	/// <summary>
	/// Runs in a fixed order each frame: input, visibility culling, a lazy audio lookup, then the
	/// snap or bounce animation, then the wrap in Correct, which sees the final position.
	/// </summary>
	private void Update () {

		TouchEvent ();

		beyondMaxSpace ();

		// ac stays null until an object named "AudioBrain(Clone)" exists. Every method that plays
		// a sound reads ac.
		if(ac == null){
			GameObject tempGo = GameObject.Find("AudioBrain(Clone)");
			if(tempGo != null) {
				ac = tempGo.GetComponent<AudioControl>();
			}
		}

		// The travel phase moves 0.31 units per frame toward x. On reaching or passing x it clamps
		// there, primes the bounce at 0.04, and ends the drag state.
		if (isRRightMove) {
			if(!isSpringbackRR){
				if (transform.position.x >= x) {
					transform.position = new Vector3(x, transform.position.y, transform.position.z);
					tempSBSpeed = 0.04f;
					springbackSpeed = tempSBSpeed;
					isSpringback = true;
					springbackCount = 0;
					ScaleZoom ();
					// Landing right of 0 toggles the cards' small state once more so the card now
					// at the centre is the large one.
					if(transform.position.x > 0){
						ChangeSamll();
					}
					isSpeedinessGlide = false;
					isGlideing = false; // 解决存放飞机石块时，会回到初始位置的问题
					isSpringbackRR = true;
				}else{
					transform.Translate(Vector3.right * 0.31f);
					ScaleZoom();
				}
			}else{
				// The bounce oscillates around the target until its amplitude runs out. Then the
				// row is placed exactly on the snap point and x is cleared.
				SpringbackKuang(1, tempSBSpeed, false);

				if(tempSBSpeed <= 0f){
					isRRightMove = false;
					transform.position = new Vector3(x, transform.position.y, transform.position.z);
					isSpringbackRR = false;
					x = 0;
				
				}
			}

		} else if (isRLeftMove) {

			if(!isSpringbackRL){
				// Leftward travel from the right side targets x - distance, the lower of the two
				// snap points around the drag.
				if (transform.position.x <= x - distance) {
					transform.position = new Vector3(x-distance, transform.position.y, transform.position.z);
					tempSBSpeed = 0.04f;
					springbackSpeed = tempSBSpeed;
					isSpringback = true;
					springbackCount = 0;
					ScaleZoom ();
					isSpeedinessGlide = false;
					isGlideing = false;
					isSpringbackRL = true;
				}else{
					transform.Translate(Vector3.right * (-0.31f));
					ScaleZoom();
				}
			}else{
				SpringbackKuang(-1, tempSBSpeed, false);

				if(tempSBSpeed <= 0f){
					isRLeftMove = false;
					transform.position = new Vector3(x-distance, transform.position.y, transform.position.z);
					isSpringbackRL = false;
					x = 0;
				}
			}
		} else if (isLLeftMove) {
			
			if(!isSpringbackLL){
				// Mirror of the right-side case: the left side travels down to x, and landing left
				// of 0 toggles the small state.
				if (transform.position.x <= x) {
					transform.position = new Vector3(x, transform.position.y, transform.position.z);
					tempSBSpeed = 0.04f;
					springbackSpeed = tempSBSpeed;
					isSpringback = true;
					springbackCount = 0;
					ScaleZoom ();

					if(transform.position.x < 0){
						ChangeSamll();
					}
					isSpeedinessGlide = false;
					isGlideing = false;
					isSpringbackLL = true;
				}else{
					transform.Translate(Vector3.right * (-0.31f));
					ScaleZoom();
				}
			}else{
				SpringbackKuang(-1, tempSBSpeed, false);

				if(tempSBSpeed <= 0f){
					isLLeftMove = false;
					transform.position = new Vector3(x, transform.position.y, transform.position.z);
					isSpringbackLL = false;

					x = 0;
				}
			}
			
		} else if (isLRightMove) {
			
			if(!isSpringbackLR){
				// Rightward travel from the left side targets x + distance.
				if (transform.position.x >= x + distance) {
					transform.position = new Vector3(x+distance, transform.position.y, transform.position.z);
					tempSBSpeed = 0.04f;
					springbackSpeed = tempSBSpeed;
					isSpringback = true;
					springbackCount = 0;
					ScaleZoom ();
					isSpeedinessGlide = false;
					isGlideing = false;
					isSpringbackLR = true;
				}else{
					transform.Translate(Vector3.right * (0.31f));
					ScaleZoom();
				}
			}else{
				SpringbackKuang(1, tempSBSpeed, false);

				if(tempSBSpeed <= 0f){
					isLRightMove = false;
					transform.position = new Vector3(x+distance, transform.position.y, transform.position.z);
					isSpringbackLR = false;
					x = 0;
				}
			}
		}

		Correct ();
	}

	/// <summary>
	/// Damped oscillation. The speed changes by 0.0035 per frame and the sign of the phase flips at
	/// each zero crossing. Starting at 0.04 with subValue 0.04, the first crossing gives 0.04 -
	/// 0.01 + 0.02 = 0.05. The later reversals give 0.035, 0.025, 0.01 and then about 0, at which
	/// point Update stops the bounce.
	/// </summary>
	private void SpringbackKuang(int dir, float subValue, bool isSpeediness){
		float springbackStep = 0f;
		if(isSpeediness){
			springbackStep = 0.0035f;
		}else{
			springbackStep = 0.0035f;
		}
		
		if(isSpringback){
			springbackSpeed -= springbackStep;
			transform.Translate(Vector3.right * dir * springbackSpeed);
			if(springbackSpeed <= 0f){
				tempSBSpeed -= 0.01f;
				if(springbackCount == 0){
					// Only the first reversal adds half of subValue, so the first swing back is
					// larger than the first overshoot.
					tempSBSpeed += subValue/2f;
				}
				springbackSpeed = -tempSBSpeed;
				isSpringback = false;
				springbackCount ++;
			}
		}else{
			springbackSpeed += springbackStep;
			transform.Translate(Vector3.right * dir * springbackSpeed);
			if(springbackSpeed >= 0f){
				tempSBSpeed -= 0.015f;
				springbackSpeed = tempSBSpeed;
				isSpringback = true;
			}
		}
	}
	//商店选择角色的方法
	public void ShopClickSelect(int id){
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		GameObject temp = GameObject.Find("InitData");
		ShopInitializeData shopInitData = temp.GetComponent<ShopInitializeData>();
		shopInitData.BianShenEff(id);
		ClothVO clothVO = GameData.clothes[shopInitData.GetClothLevelCross(id)];
		GameData.userData.curCloth = clothVO.clothID;
		// Clears every other selected flag first so exactly one character stays selected.
		for(int i = 0; i < ShopInitializeData.isChange_RenWu.Length; i++){
			if(ShopInitializeData.isChange_RenWu[i]){
				ShopInitializeData.isChange_RenWu[i] = false;
				GameData.userData.isShopChangePlayer[i] = false;
			}
		}
		ShopInitializeData.isChange_RenWu[id] = true;
		GameData.userData.isShopChangePlayer[id] = true;
		
		GameDataReader gd = new GameDataReader();
		gd.save(GameData.userData, Application.persistentDataPath + @"/XML_USER_DATA.xml", typeof(PresistantVO));
		

	}
	
	//角色变身的方法
	public void ShopSelectPlayer(int id){
		ShopAniLogic.BianChenChengGong();
		ShopClickSelect(id);
	}
	
	//商店购买、升级的方法 新手引导用的
	public void ShopGuideBuy(int id, bool type){
		// The guide has no raycast, so the card is looked up by its "Shop_Kuang(Clone)" name plus
		// id to give LevelStar a target.
		curKuangObj = transform.FindChild ("Shop_Kuang(Clone)" + id).gameObject;
		ShopBuy (id, type);
	}	
	//商店购买、升级的方法
	public void ShopBuy(int id, bool type){
		
		
		GameObject tempData = GameObject.Find("InitData");
		ShopInitializeData shopInitData = tempData.GetComponent<ShopInitializeData>();
		
		GameObject backPack = GameObject.Find("DaoJuPanel");
		GameObject room = GameObject.Find("RenWuPanel");
		if(room){
			// A star level of 5 means the card is maxed. The return also skips the item branch
			// below.
			if(ShopInitializeData.starLevel_RenWu[id] == 5){
				return;
			}
			ClothVO clothVO = GameData.clothes[shopInitData.GetClothLevel(id)];
			ProductVO clothProductVO = GameData.products[clothVO.clothID];
			if(GameData.userData.money >= clothProductVO.prdPrice){
				List<ClothVO> clothList = GameData.clothShopMap[clothVO.clothPrefabID];//人物对应人物ID
				List<bool> lockList = GameData.clothLockMap[clothVO.clothPrefabID];//人物ID对应解锁状态
				// Finds the position of the current tier in its prefab's list. The saved flags are
				// flat with five slots per prefab, so prefab index 2 and i = 1 give slot 11.
				for(int i = 0; i < clothList.Count; i++){
					if(clothList[i].clothID.Equals(clothVO.clothID)){
						lockList[i] = true;
						GameData.userData.clothes[5 * DataLoad.getClothIndex(clothVO.clothPrefabID) + i] = true;
						// Money is deducted only when a matching tier is found in the list, and it
						// is saved right after.
						GameData.userData.money -= clothProductVO.prdPrice;//扣金币
						GameDataReader gd = new GameDataReader();
						gd.save(GameData.userData, Application.persistentDataPath + @"/XML_USER_DATA.xml", typeof(PresistantVO));

						shopInitData.LevelStar (curKuangObj, id, ShopInitializeData.starLevel_RenWu, ShopInitializeData.isLock_RenWu);
						ac.getAudioSource("ES").PlayOneShot(ac.levelUp);
						// If the upgraded character is the selected one, it is reselected so the
						// new tier is applied.
						if(ShopInitializeData.isChange_RenWu[id]){
							ShopClickSelect(id);
						}
						break;
					}
				}
			}else{
				// On too little money, plays the recharge prompt and shows the panel from
				// CreateQBY, with no change to the data.
				ac.getAudioSource("PV").PlayOneShot(ac.needRecharge);
				shopInitData.CreateQBY();
			}
		}
		if(backPack){
			if(ShopInitializeData.starLevel_DaoJu[id] == 5){
				return;
			}
			WeaponVO weaponVO = GameData.weapons[shopInitData.GetWeaponLevel(id)];
			ProductVO clothProductVO = GameData.products[weaponVO.wpID];
			// Same flow as characters, using the weapon maps and the item star and lock arrays. No
			// reselect follows.
			if(GameData.userData.money >= clothProductVO.prdPrice){
				List<WeaponVO> weaponList = GameData.weaponShopMap[weaponVO.weaponPrefabID];//武器对应武器ID
				List<bool> lockList = GameData.weaponLockMap[weaponVO.weaponPrefabID];//武器ID对应解锁状态
				for(int i = 0; i < weaponList.Count; i++){
					if(weaponList[i].wpID.Equals(weaponVO.wpID)){
						lockList[i] = true;
						GameData.userData.weapons[5 * DataLoad.getWeaponIndex(weaponVO.weaponPrefabID) + i] = true;
						GameData.userData.money -= clothProductVO.prdPrice;//扣金币
						
						GameDataReader gd = new GameDataReader();
						gd.save(GameData.userData, Application.persistentDataPath + @"/XML_USER_DATA.xml", typeof(PresistantVO));
						
						shopInitData.LevelStar (curKuangObj, id, ShopInitializeData.starLevel_DaoJu, ShopInitializeData.isLock_DaoJu);
						ac.getAudioSource("ES").PlayOneShot(ac.levelUp);
						break;
					}
				}
			}else{
				ac.getAudioSource("PV").PlayOneShot(ac.needRecharge);
				shopInitData.CreateQBY();
			}
		}
	}
	
	
	
	
	//收费代码内部方法调用完毕-用于判断是否下载计费代码
	private void GetCanDownloadCallBack(MethodResult mr)
	{
		//存储数据
		GameDataReader gd = new GameDataReader();

		switch(mr.Pid)
		{
		case "000":
			{
				GameData.userData.isJFDOpen000 = mr.ResultBool;
				gd.save(GameData.userData, Application.persistentDataPath + @"/XML_USER_DATA.xml", typeof(PresistantVO));

				if (GameData.userData.isJFDOpen000) {
					//是否允许下载
					if (Application.internetReachability == NetworkReachability.NotReachable) {
						GameObject temp = (GameObject)Instantiate (Resources.Load ("UI/Public/FreeDownLoadFrame"));
						temp.transform.position = new Vector3 (0f, 0f, -8f);
						FreeDownLoadGame startgame = temp.transform.FindChild ("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
						startgame.SetPid ("404");
					} else {
						StartCoroutine (PlayOtherGames.InvokeMethod ("000", PlayOtherGames.Methods.CheckGameInstalled, new PlayOtherGames.MethodResultCallBackHandler (CheckGameInstalledCallBack)));
					}
				} else {
					LevelOpenTip();
				}
			}break;
		case "001":
			{
				GameData.userData.isJFDOpen001 = mr.ResultBool;
				gd.save(GameData.userData, Application.persistentDataPath + @"/XML_USER_DATA.xml", typeof(PresistantVO));

				if(GameData.userData.isJFDOpen001)
					{
					//是否允许下载
					if (Application.internetReachability == NetworkReachability.NotReachable) {
						GameObject temp = (GameObject)Instantiate (Resources.Load ("UI/Public/FreeDownLoadFrame"));
						temp.transform.position = new Vector3 (0f, 0f, -8f);
						FreeDownLoadGame startgame = temp.transform.FindChild ("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
						startgame.SetPid ("404");
					} else {
						StartCoroutine (PlayOtherGames.InvokeMethod ("001", PlayOtherGames.Methods.CheckGameInstalled, new PlayOtherGames.MethodResultCallBackHandler (CheckGameInstalledCallBack)));
					}
				}else
				{
					BuyPlayer(childId);
				}
			}break;
		case "002":
			{
				GameData.userData.isJFDOpen002 = mr.ResultBool;
				gd.save(GameData.userData, Application.persistentDataPath + @"/XML_USER_DATA.xml", typeof(PresistantVO));

				if (GameData.userData.isJFDOpen002) {
					//是否允许下载
					if (Application.internetReachability == NetworkReachability.NotReachable) {
						GameObject temp = (GameObject)Instantiate (Resources.Load ("UI/Public/FreeDownLoadFrame"));
						temp.transform.position = new Vector3 (0f, 0f, -8f);
						FreeDownLoadGame startgame = temp.transform.FindChild ("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
						startgame.SetPid ("404");
					} else {
						StartCoroutine (PlayOtherGames.InvokeMethod ("002", PlayOtherGames.Methods.CheckGameInstalled, new PlayOtherGames.MethodResultCallBackHandler (CheckGameInstalledCallBack)));
					}
				} else {
					BuyWeapon(childId);
				}
			}break;
		default:
			break;
		}
		
	}
	
	//收费代码内部方法调用完毕-用于判断是否下载计费代码
	private void CheckGameInstalledCallBack(MethodResult mr)
	{
		switch(mr.Pid)
		{
		case "000":
			{
				if (mr.ResultBool) {
					LevelOpenTip();
				} else {
					//添加询问面板
					GameObject temp = (GameObject)Instantiate (Resources.Load ("UI/Public/FreeDownLoadFrame"));
					temp.transform.position = new Vector3 (0f, 0f, -8f);
					FreeDownLoadGame startgame = temp.transform.FindChild ("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
					startgame.SetPid ("000");
				}
			}break;
		case "001":
			{
				if (mr.ResultBool) {
					BuyPlayer (childId);
				} else {
					//添加询问面板
					GameObject temp = (GameObject)Instantiate (Resources.Load ("UI/Public/FreeDownLoadFrame"));
					temp.transform.position = new Vector3 (0f, 0f, -8f);
					FreeDownLoadGame startgame = temp.transform.FindChild ("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
					startgame.SetPid ("001");
				}
			}break;
		case "002":
			{
				if (mr.ResultBool) {
					BuyWeapon (childId);
				} else {
					//添加询问面板
					GameObject temp = (GameObject)Instantiate (Resources.Load ("UI/Public/FreeDownLoadFrame"));
					temp.transform.position = new Vector3 (0f, 0f, -8f);
					FreeDownLoadGame startgame = temp.transform.FindChild ("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
					startgame.SetPid ("002");
				}
			}break;

		default:
			break;
		}
	}
	
	//商店内解锁计费方法
	public void ShopJFDLevel(int id){	
		GameObject backPack = GameObject.Find("DaoJuPanel");
		GameObject room = GameObject.Find("RenWuPanel");
		if(room){
			if(ShopInitializeData.starLevel_RenWu[id] == 5){
					return;
			}
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if(Application.internetReachability != NetworkReachability.NotReachable){
					StartCoroutine(PlayOtherGames.InvokeMethod("001", PlayOtherGames.Methods.GetCanDownload,new PlayOtherGames.MethodResultCallBackHandler(GetCanDownloadCallBack)));
					childId = id;
					return;
				}
			}else{
				//添加询问面板
				GameObject temp = (GameObject)Instantiate (Resources.Load ("UI/Public/FreeDownLoadFrame"));
				temp.transform.position = new Vector3 (0f, 0f, -8f);
				FreeDownLoadGame startgame = temp.transform.FindChild ("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
				startgame.SetPid ("001");
				return;
			}
			
			BuyPlayer(id);
		}
		if(backPack){
			if(ShopInitializeData.starLevel_DaoJu[id] == 5){
				return;
			}
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if(Application.internetReachability != NetworkReachability.NotReachable){
					StartCoroutine(PlayOtherGames.InvokeMethod("002", PlayOtherGames.Methods.GetCanDownload,new PlayOtherGames.MethodResultCallBackHandler(GetCanDownloadCallBack)));
					childId = id;
					return;
				}
			}else{
				//添加询问面板
				GameObject temp = (GameObject)Instantiate (Resources.Load ("UI/Public/FreeDownLoadFrame"));
				temp.transform.position = new Vector3 (0f, 0f, -8f);
				FreeDownLoadGame startgame = temp.transform.FindChild ("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
				startgame.SetPid ("002");
				return;
			}

			BuyWeapon(id);
		}
	}
	
	
	//计费代码解锁人物
	public void BuyPlayer(int id){
		GameObject tempData = GameObject.Find("InitData");
		ShopInitializeData shopInitData = tempData.GetComponent<ShopInitializeData>();
		
		ClothVO clothVO = GameData.clothes[shopInitData.GetClothLevel(id)];
		
		List<ClothVO> clothList = GameData.clothShopMap[clothVO.clothPrefabID];//人物对应人物ID
		List<bool> lockList = GameData.clothLockMap[clothVO.clothPrefabID];//人物ID对应解锁状态
		// Unlocks every entry in the prefab's list, not only the current tier. It uses the same
		// five-slots-per-prefab layout as ShopBuy.
		for(int i = 0; i < clothList.Count; i++){
			lockList[i] = true;
			GameData.userData.clothes[5 * DataLoad.getClothIndex(clothVO.clothPrefabID) + i] = true;
		}
		GameDataReader gd = new GameDataReader();
		gd.save(GameData.userData, Application.persistentDataPath + @"/XML_USER_DATA.xml", typeof(PresistantVO));
		
		
		ac.getAudioSource("ES").PlayOneShot(ac.levelUp);
		shopInitData.LevelStarMax(curKuangObj, id, ShopInitializeData.starLevel_RenWu, ShopInitializeData.isLock_RenWu);
		ShopClickSelect(id);
	}
	
	//计费代码解锁武器
	public void BuyWeapon(int id){
		GameObject tempData = GameObject.Find("InitData");
		ShopInitializeData shopInitData = tempData.GetComponent<ShopInitializeData>();
		
		WeaponVO weaponVO = GameData.weapons[shopInitData.GetWeaponLevel(id)];
		List<WeaponVO> weaponList = GameData.weaponShopMap[weaponVO.weaponPrefabID];//武器对应武器ID
		List<bool> lockList = GameData.weaponLockMap[weaponVO.weaponPrefabID];//武器ID对应解锁状态
		for(int i = 0; i < weaponList.Count; i++){
			lockList[i] = true;
			GameData.userData.weapons[5 * DataLoad.getWeaponIndex(weaponVO.weaponPrefabID) + i] = true;
		}
		GameDataReader gd = new GameDataReader();
		gd.save(GameData.userData, Application.persistentDataPath + @"/XML_USER_DATA.xml", typeof(PresistantVO));
		
		ac.getAudioSource("ES").PlayOneShot(ac.levelUp);
		shopInitData.LevelStarMax(curKuangObj, id, ShopInitializeData.starLevel_DaoJu, ShopInitializeData.isLock_DaoJu);
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Completes a tap recorded by ClickUp. The early return leaves isKeyUp set, so a tap waits
	/// until the tip panel closes.
	/// </summary>
	private void FixedUpdate(){

		if (LevelInitializeData.isCreatOpenModelTip) {
			return;
		}
		if(isKeyUp){
			if(thisScripeAtSceneStr == "Shop"){

			}else if(thisScripeAtSceneStr == "SelectLevel"){
				// Taps are ignored while a snap or glide is running, so dragging a card does not
				// also open it.
				if(!skipRayCollide()){
					if(rayCollideId >= 0){
						LevelDiTu login = transform.GetChild(rayCollideId).GetComponent<LevelDiTu>();
						int tempX = (login.levelId - 1) / 4;
						int tempY = (login.levelId - 1) % 4;
						// Sets the scene prefab from the grid row even when the stage turns out to
						// be locked.
						chooseStage(tempX);

						if(!LevelInitializeData.isLock[tempX, tempY]){
							//做关卡是否解锁判断
							if(login.levelId >= 3){
								if (Application.platform == RuntimePlatform.IPhonePlayer) {
									if(Application.internetReachability != NetworkReachability.NotReachable){
										StartCoroutine(PlayOtherGames.InvokeMethod("000", PlayOtherGames.Methods.GetCanDownload,new PlayOtherGames.MethodResultCallBackHandler(GetCanDownloadCallBack)));
										// Remembers which card was tapped for the callbacks, and
										// clears the tap so it is not handled again.
										childId = rayCollideId;
										isKeyUp = false;
										return;
									}
								}else{
									//添加询问面板
									GameObject temp = (GameObject)Instantiate (Resources.Load ("UI/Public/FreeDownLoadFrame"));
									temp.transform.position = new Vector3 (0f, 0f, -8f);
									FreeDownLoadGame startgame = temp.transform.FindChild ("FreeDownLoadFrame").GetComponent<FreeDownLoadGame> ();
									startgame.SetPid ("000");
									isKeyUp = false;
									return;
								}
							}
							// Launch: selects the stage data, then configures and builds the stage
							// target. The kill count is set only for target type 1.
							Brain.currentStage = GameData.stages[LevelInitializeData.stageIds[tempX, tempY]];

							GameObject targetObj = GameObject.Find("TargetInit");
							TargetInitializeData targetInit = targetObj.GetComponent<TargetInitializeData>();
							TargetInitializeData.typeId = Brain.currentStage.stTagID[0];
							if(TargetInitializeData.typeId == 1)
							{
								TargetInitializeData.killEnemyCount = Brain.currentStage.stEnemyKill;
							}
							TargetInitializeData.TimeCount = Brain.currentStage.stTime;
							targetInit.CreateTarget();


							int nextX = tempX;
							int nextY = tempY + 1;
							
							
							if (nextY >= 4) {
								nextX = tempX + 1;
								if (nextX >= 4) {
									nextX = 0;
								}
								nextY = 0;
							}
							
							// (3, 3) is the last cell of the grid, which is levelId 16.
							if (tempX == 3 && tempY == 3) {
								//是最后一个关卡
								isEndLevel = true;
							} else {
								isEndLevel = false;
							}
							
							if (LevelInitializeData.isLock [nextX, nextY]) {
								EndInitializeData.isOneWin = true;
							} else {
								EndInitializeData.isOneWin = false;
							}
					
							ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
						}
					}
				}
			}
			isKeyUp = false;
		}

	}
	
	/// <summary>
	/// Runs after the install check passes. It uses childId, the card tapped before the check, so
	/// a tap that happens in between does not change which stage opens.
	/// </summary>
	public void LevelOpenTip(){
		LevelDiTu login = transform.GetChild(childId).GetComponent<LevelDiTu>();
		int tempX = (login.levelId - 1) / 4;
		int tempY = (login.levelId - 1) % 4;
		// Sets the scene from the grid row before the lock check, as FixedUpdate does.
		chooseStage(tempX);
		
		if(!LevelInitializeData.isLock[tempX, tempY]){
			Brain.currentStage = GameData.stages[LevelInitializeData.stageIds[tempX, tempY]];
			
			GameObject temp = GameObject.Find("TargetInit");
			TargetInitializeData targetInit = temp.GetComponent<TargetInitializeData>();
			TargetInitializeData.typeId = Brain.currentStage.stTagID[0];
			if(TargetInitializeData.typeId == 1)
			{
				TargetInitializeData.killEnemyCount = Brain.currentStage.stEnemyKill;
			}
			TargetInitializeData.TimeCount = Brain.currentStage.stTime;
			targetInit.CreateTarget();
			
			
			int nextX = tempX;
			int nextY = tempY + 1;
			
			
			if (nextY >= 4) {
				nextX = tempX + 1;
				if (nextX >= 4) {
					nextX = 0;
				}
				nextY = 0;
			}
			
			if (tempX == 3 && tempY == 3) {
				//是最后一个关卡
				isEndLevel = true;
			} else {
				isEndLevel = false;
			}
			
			if (LevelInitializeData.isLock [nextX, nextY]) {
				EndInitializeData.isOneWin = true;
			} else {
				EndInitializeData.isOneWin = false;
			}
		}
	}
	

	#region 界面触摸事件

	//检测平台并触发事件
	void TouchEvent(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			foreach(Touch touch in Input.touches)
			{
				if (Input.touchCount == 1)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Began){
						ClickDown(touch.position);
						touchTempPos = touch.position;
					}
					if(Input.GetTouch(0).phase == TouchPhase.Ended){
						// Lifting the finger counts as both a tap release and a drag end.
						// ClickMoveEnd does nothing unless a drag is active.
						ClickUp(touch.position);
						ClickMoveEnd(touch.position);
					}
					if(Input.GetTouch(0).phase == TouchPhase.Moved && Mathf.Abs(Vector3.Distance(touchTempPos, touch.position)) > 10){

						if(!isGlideing){
							ClickMoveBegin(touch.position);
						}
						ClickMoving(touch.position);
					}
				}
			}
		}
	}
	
	
	//按键按下
	void OnFingerDown(int fingerIndex, Vector2 fingerPos)  
	{  
		ClickDown(fingerPos);
	}   
	
	//按键抬起
	void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) 
	{
		ClickUp(fingerPos);
	}
	
	//拖动开始
	void OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) 
	{  
		ClickMoveBegin(fingerPos);
		
		
	}  
	//拖动结束
	void OnFingerDragEnd(int fingerIndex, Vector2 fingerPos) 
	{  
		ClickMoveEnd(fingerPos);
	}  
	//拖动事件
	void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) 
	{  
		ClickMoving(fingerPos);
		
	}  
		
	//按键按下操作集合
	private void ClickDown(Vector2 fingerPos){

		Ray ray = rayCamera.ScreenPointToRay(fingerPos);
		RaycastHit hit;

		if (Physics.Raycast(ray, out hit)) {		

			//关卡
			rayCollideId = -1;

			if(GetGlideChlidString(hit.collider.gameObject) >= 0){
				rayCollideId = GetGlideChlidString(hit.collider.gameObject);
			}

			//商店
			if(RenWuBuyString(hit.collider.gameObject) >= 0){
				int id = RenWuBuyString(hit.collider.gameObject);
				// Shop buttons act only while the row is still, inside the tap band, and, except
				// for select, while the shop guide is not running.
				if(!skipRayCollide() && ClickInArea(fingerPos) && !ShopGuide.isBeginShopGuide){
					ShopBuy(id, true);
				}
			}
			if(RenWuLevelString(hit.collider.gameObject) >= 0){
				int id = RenWuLevelString(hit.collider.gameObject);
				if(!skipRayCollide() && ClickInArea(fingerPos) && !ShopGuide.isBeginShopGuide){
					ShopBuy(id, false);
				}
			}

			if(RenWuSelectString(hit.collider.gameObject) >= 0){
				int id = RenWuSelectString(hit.collider.gameObject);
				// Select needs a character that has at least one star and is not already the
				// selected one.
				if(ShopInitializeData.starLevel_RenWu[id] != 0 && !ShopInitializeData.isChange_RenWu[id] && !skipRayCollide() && ClickInArea(fingerPos)){
					ShopSelectPlayer(id);
				}
			}

			if(RenWuJFDString(hit.collider.gameObject) >= 0){
				int id = RenWuJFDString(hit.collider.gameObject);
				if(!skipRayCollide() && ClickInArea(fingerPos) && !ShopGuide.isBeginShopGuide){
					ShopJFDLevel(id);
				}
			}

		}
	}
	
	
	
	//按键抬起
	private void ClickUp(Vector2 fingerPos){
		// Only releases inside the middle tap band count as taps.
		if(ClickInArea(fingerPos)){
			isKeyUp = true;
		}
	}
	
	//拖拽开始
	private void ClickMoveBegin(Vector2 fingerPos){
		// A new drag cannot start during travel, but it can interrupt the bounce phase.
		if(Moveing()){
			return;
		}
		if(GetRayCollide(fingerPos)){
			isGlideing = true;
			isSpeedinessGlide = true;
		}
	}
	//拖拽中
	private void ClickMoving(Vector2 fingerPos){
		if(isGlideing){
			lastPos = new Vector3(transform.position.x, transform.position.y, 0f);
			Vector3 worldPos = GetWorldPos(fingerPos) - rayOffcetPos;

			if(transform.position.x > 0){
				if(transform.position.x < x - distance){
					x -= distance;
					ChangeSamll();
				}else if(transform.position.x > x){
					x += distance;
					ChangeSamll();
				}
			}else if(transform.position.x < 0){
				if(transform.position.x > x + distance){
					x += distance;
					ChangeSamll();
				}else if(transform.position.x < x){
					x -= distance;
					ChangeSamll();
				}
			}
			ScaleZoom();
			worldPos.y = transform.position.y;
			worldPos.z = transform.position.z;
			transform.position = worldPos;
		}
	}

	//拖拽结束
	private void ClickMoveEnd(Vector2 fingerPos){
		// Chooses the snap direction by whether the row is within 1.5 of the right or left limit.
		// With distance 4 and a start at 0, the right limit is 2, so a release at 0.7 goes right
		// to 4 and one at 0.3 goes back to 0. A position of exactly 0 starts no move.
		if(isGlideing){

			if(transform.position.x > 0){
				if(transform.position.x >= rightLimitsX - 1.5f){
					isRRightMove = true;
				}else{
					isRLeftMove = true;
				}
				if(transform.position.x < x - distance){
					x -= distance;
					ChangeSamll();
				}else if(transform.position.x > x){
					x += distance;
					ChangeSamll();
				}
			}else if(transform.position.x < 0){
				if(transform.position.x <= leftLimitsX + 1.5f){
					isLLeftMove = true;
				}else{
					isLRightMove = true;
				}
				if(transform.position.x > x + distance){
					x += distance;
					ChangeSamll();
				}else if(transform.position.x < x){
					x -= distance;
					ChangeSamll();
				}
			}
			lastSpeedinessPos = GetWorldPos(fingerPos);
			isGlideing = false;
		}
	}

	#region 点击事件判断(射线碰撞点击)
	/// <summary>
	/// Returns i for a card named with an index suffix, checking i from 0 up to childCount - 1.
	/// Every call plays the button sound, match or not, and a match also sets curKuangObj.
	/// </summary>
	private int GetGlideChlidString(GameObject nameObject){
		ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
		for(int i = 0; i < transform.childCount; i++)
		{
			if(nameObject.name == "Shop_Kuang(Clone)" + i || nameObject.name == "Level_Kuang(Clone)" + i)
			{
				curKuangObj = nameObject;
				return i;
			}
		}
		return -1;
	}
	//商店对应的人物框
	private int RenWuBuyString(GameObject nameObject){
		if(nameObject.name.Equals("RenWu_Buy(Clone)")){
			GameObject temp = nameObject.transform.parent.gameObject;
			return GetGlideChlidString(temp);
		}
		return -1;
	}

	private int RenWuLevelString(GameObject nameObject){
		if(nameObject.name.Equals("RenWu_Level(Clone)")){
			GameObject temp = nameObject.transform.parent.gameObject;
			return GetGlideChlidString(temp);
		}
		return -1;
	}

	private int RenWuSelectString(GameObject nameObject){
		if(nameObject.name.Equals("RenWu_Select(Clone)") || nameObject.name.Equals("RenWu_Select1(Clone)")){
			GameObject temp = nameObject.transform.parent.gameObject;
			return GetGlideChlidString(temp);
		}
		return -1;
	}

	private int RenWuJFDString(GameObject nameObject){
		if(nameObject.name.Equals("RenWu_JFD(Clone)") || nameObject.name.Equals("WuQi_JFD(Clone)") || nameObject.name.Equals("RenWu_JFD1(Clone)")){
			GameObject temp = nameObject.transform.parent.gameObject;
			return GetGlideChlidString(temp);
		}
		return -1;
	}

	//点击安全区
	private bool ClickInArea(Vector2 fingerPos){
		float minX = Screen.width/800f*200;
		float maxX = Screen.width/800f*600f;
		if(fingerPos.x > minX && fingerPos.x < maxX){
			return true;
		}else{
			return false;
		}
	}

	//射线碰撞
	private bool GetRayCollide(Vector3 rayPos){
		Ray ray = rayCamera.ScreenPointToRay(rayPos);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit)) {

			//关卡碰撞转换位置
			bool isOverlapping = false;
			for(int i = 0; i < transform.childCount; i++){
				Transform chlid = transform.GetChild(i);
				for(int j = 0; j < chlid.childCount; j++){
					if(hit.collider.name == chlid.GetChild(j).name){
						isOverlapping = true;
					}
				}
				if(hit.collider.name == chlid.name || isOverlapping){
					// Any snap still in progress is finished instantly first, so the new drag
					// starts from a snap point.
					SBCorrect();
					rayOffcetPos = hit.point - transform.position;
				
					// C# % keeps the sign of the dividend. With distance 4, position 5 gives
					// remainder 1, x = 8 and start 4. Position -5 gives remainder -1, x = 0 and
					// start -4.
					float spacePlace = transform.position.x % distance;
					float tempSpacePlace = 0;
					if(spacePlace != 0){
						tempSpacePlace = spacePlace;
					}
					x = transform.position.x + distance - tempSpacePlace;
					
					
					startCollideX = transform.position.x - tempSpacePlace;

					rightLimitsX = startCollideX + distance/2;
					leftLimitsX = startCollideX - distance/2;
					restAllMoveValue();
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Jumps straight to the target of whichever move flag is set, checking the flags in the same
	/// order Update does.
	/// </summary>
	private void SBCorrect(){
		if (isRRightMove) {
			transform.position = new Vector3(x, transform.position.y, transform.position.z);
		}else if(isRLeftMove){
			transform.position = new Vector3(x-distance, transform.position.y, transform.position.z);
		}else if(isLLeftMove){
			transform.position = new Vector3(x, transform.position.y, transform.position.z);
		}else if(isLRightMove){
			transform.position = new Vector3(x+distance, transform.position.y, transform.position.z);
		}
	}
	
	#endregion
	
	/// <summary>
	/// True only while a travel phase is running. A bounce phase counts as not moving.
	/// </summary>
	private bool Moveing(){
		if(speedinessRightGlide && !isSpringbackRR){
			return true;
		}
		if(speedinessLeftGlide && !isSpringbackLL){
			return true;
		}
		if (isRRightMove && !isSpringbackRR) {
			return true;
		}
		if (isLLeftMove && !isSpringbackLL) {
			return true;
		}
		if (isRLeftMove && !isSpringbackRL) {
			return true;
		}
		if (isLRightMove && !isSpringbackLR) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Flips every card's small flag. In "SelectLevel" every child must carry a GlideScale
	/// component.
	/// </summary>
	private void ChangeSamll(){
		if(thisScripeAtSceneStr == "SelectLevel"){
			for(int i = 0; i < transform.childCount; i++){
				GlideScale tempGlideScale = transform.GetChild(i).gameObject.GetComponent<GlideScale>();
				if(tempGlideScale.IsSamll()){
					tempGlideScale.SetSmall(false);
				} else {
					tempGlideScale.SetSmall(true);
				}
			}
		}
	}
	
	//滑动缩放
	private void ScaleZoom(){
		if(thisScripeAtSceneStr == "SelectLevel"){
			float scalePlace = Mathf.Abs(transform.position.x - x)/16;
			for(int i = 0; i < transform.childCount; i++){
				GlideScale tempGlideScale = transform.GetChild(i).gameObject.GetComponent<GlideScale>();
				if(tempGlideScale.IsSamll()){
					tempGlideScale.SetScale(1f - scalePlace);
				}else{
					tempGlideScale.SetScale(0.75f + scalePlace);
				}
			}
		}
	}
	
	//滑动
	void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) 
	{ 
	
	}


	//获取世界坐标转换后的位置
	private Vector3 GetWorldPos(Vector2 screenPos){
		Camera cam = rayCamera;
		return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z)));
	}

	//矫正平台位置
	private void RightCorrect(){
		for (int i = 0; i < transform.childCount; i ++) {
			float childPosX = transform.GetChild(i).position.x;
			if(childPosX >= lastObjPos.x + distance){
				float tempPlace = childPosX -  (lastObjPos.x + distance);
				Vector3 v = startObjPos;
				v.x = startObjPos.x + tempPlace;
				transform.GetChild(i).position = v;
				break;
			}
		}
	}
	
	//左移后恢复
	private void LeftCorrect(){
		// Moves the first card at or before startObjPos.x - distance to the last end, keeping its
		// overshoot.
		for (int i = 0; i < transform.childCount; i ++) {
			float childPosX = transform.GetChild(i).position.x;
			if(childPosX <= startObjPos.x - distance){
				float tempPlace = childPosX -  (startObjPos.x - distance);
				Vector3 v = startObjPos;
				v.x = lastObjPos.x + tempPlace;
				transform.GetChild(i).position = v;
				break;
			}
		}
	}
	
	//矫正平台位置
	private void Correct(){
		for (int i = 0; i < transform.childCount; i ++) {
			Vector3 v = transform.GetChild(i).position;
			if(v.x <= startObjPos.x - distance / 2){
				float tempPlace = v.x - (startObjPos.x - distance);
				Vector3 v1 = startObjPos;
				v1.x = lastObjPos.x + tempPlace;
				transform.GetChild(i).position = v1;
				break;
			}else if(v.x >= lastObjPos.x + distance / 2){
				float tempPlace = v.x - (lastObjPos.x + distance);
				Vector3 v1 = startObjPos;
				v1.x = startObjPos.x + tempPlace;
				transform.GetChild(i).position = v1;
				break;
			}
		}
	}
	
	//重置移动数值
	private void resetMoveValue(){
		isRRightMove = false;
		isRLeftMove = false;
		isLRightMove = false;
		isLLeftMove = false;
	}
	
	//清零所有移动数值
	private void restAllMoveValue(){
		isSpringbackRR = false;
		isSpringbackRL = false;
		isSpringbackLR = false;
		isSpringbackLL = false;
		speedinessRightGlide = false;
		speedinessLeftGlide = false;
		resetMoveValue();
	}
	//判断交互动效中
	private bool skipRayCollide(){
		if(isRRightMove || isRLeftMove || isLRightMove || isLLeftMove || speedinessRightGlide || speedinessLeftGlide){
			return true;
		}
		return false;
	}

	#endregion
	#endregion 
	#region 边界之外消失
	private void beyondMaxSpace(){
		for (int i = 0; i < transform.childCount; i ++) {
			// Re-evaluated every frame, so a card reappears as soon as it moves back inside
			// maxSpace.
			if(transform.GetChild(i).position.x > maxSpace){
				transform.GetChild(i).gameObject.active = false;
			}else{
				transform.GetChild(i).gameObject.active = true;
			}
		}
	}
	//选择关卡
	private void chooseStage(int id){
		// Row index 0 to 3 selects one of four scene prefabs. Any other index falls back to the
		// first prefab and scene id 0.
		switch (id) {
		case 0:
			GameData.currentScenePrefab = "Scence01";
			SceneInitializeData.SceneId = id;
			break;
		case 1:
			GameData.currentScenePrefab = "Scence02";
			SceneInitializeData.SceneId = id;
			break;
		case 2:
			GameData.currentScenePrefab = "Scence03";
			SceneInitializeData.SceneId = id;
			break;
		case 3:
			GameData.currentScenePrefab = "Scence04";
			SceneInitializeData.SceneId = id;
			break;
		default:
			GameData.currentScenePrefab = "Scence01";
			SceneInitializeData.SceneId = 0;
			break;
		}
	}
	#endregion
	#region 新手引导使用矫正位置
	/// <summary>
	/// 引导内部矫正方法加上边界回到原位置
	/// </summary>
	public void GuideShopAdjustPos(float x){
		// Sets y and z to fixed values, then wraps once so cards past the ends are moved around.
		transform.position = new Vector3(x, -0.5f, 0f);
		Correct();
	}
	#endregion
}

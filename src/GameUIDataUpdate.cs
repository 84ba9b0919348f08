/*
 * Drives the in-game HUD for one scene: health bars, super-move slots, weapon icon and durability,
 * score, kill and time counters, boss bars, tip markers and the full-screen popups. init must run
 * first, because it finds the panels by name and builds the per-bar health progress bars that the
 * other methods index into. Numbers are drawn as digit GameObjects built by CreateNum, and each
 * counter destroys its previous digits before drawing new ones. Most popups are held in a single
 * cur* field, so at most one of each exists. Update then advances every fade, timeout and deferred
 * popup once per frame.
 */
using UnityEngine;

/// <summary>
/// 控制游戏界面UI
/// </summary>
public class GameUIDataUpdate : MonoBehaviour {
	//----------------------------
	//-----界面元素属性---------
	//----------------------------
	string numPath = "UI/Gaming/Num/";			//数字
	string weapomIconPath = "UI/Gaming/WeaponIcon/";//武器图标
	
	/// <summary>
	/// Scale and alpha of the kill-count flash copy, reset to 0.8 and 255 each time a new flash
	/// starts.
	/// </summary>
	float killNumScale = 0.8f;
	int killNumAlpha = 255;
	/// <summary>
	/// Same pair for the time-count flash copy.
	/// </summary>
	float timeNumScale = 0.8f;
	int timeNumAlpha = 255;
	string playerIconPath = "UI/Gaming/PlayerIcon/";	
	string playerHpPath = "UI/Gaming/PlayerHp";
	/// <summary>
	/// Set in the inspector as the whole health amount; init divides it in place by maxPlayerHp, so
	/// afterwards it holds the health of one bar.
	/// </summary>
	public float maxPHp = 100;
	string superHpPath = "UI/Gaming/SuperHp";	
	
	//游戏属性
	public static float weaponHp = 100;//武器耐久
	public static int gamePoints = 9856;//游戏积分
	public static int gameTime = 999;//游戏时间
	public static int playerIconType = 2;//角色ICON类型
	public static int playerLevel = 99;//角色等级
	/// <summary>
	/// Number of health bars and of super-move slots; init sizes its arrays from these, so they
	/// must not change after init.
	/// </summary>
	public static int maxPlayerHp = 3;//角色血量
	public static int maxSuperHp = 3;//必杀次数
	//-----------------
	//-----UI物件---------
	//-----------------
	public GameObject PlayerFollow;//角色跟随
	public GameObject overTipFrame;//游戏结束框
	public GameObject overLanguage1;//游戏结束语言1
	public GameObject overLanguage2;//游戏结束语言2
	public GameObject hurtEffect;
	
	public GameObject BossHpNull;//Boss血量
	public GameObject EnemyTip;//敌方提示
	public GameObject BossTip;//Boss提示
	public GameObject PropTip;//道具提示
	public GameObject WeaponTip;//武器提示
	public GameObject PropLanguage;//道具提示
	public GameObject LanguageKillEnemy;
	public GameObject LanguageClickSuperBtn;
	
	public GameObject Weapon_CiXiongJian;
	public GameObject Weapon_DaChui;
	public GameObject Weapon_DaZheShan;
	public GameObject Weapon_QingLongDao;
	public GameObject Weapon_SanDanQiang;
	public GameObject Weapon_TuLongDao;
	public GameObject Weapon_YinYueQiang;
	public GameObject Weapon_YiTianJian;
	public GameObject Weapon_ZhangBaSheMao;
	public GameObject Weapon_FangTianDao;
	
	public GameObject superHp;
	public GameObject BossComeOn;
	public GameObject GameWin;
	public GameObject GameOver;
	public GameObject Revive_Kuang;
	/// <summary>
	/// Only weaponHpPb.Value is reset; the durability bar runs from 0 to 1.
	/// </summary>
	public GameObject[] ReviveLanguage;
	public GameObject AddSign;
	public GameObject UnlimitedTipLanguage;
	
	//数字资源
	public GameObject[] gameNumObjs;//主界面数字
	public GameObject[] gameNumObjs2;//全屏切换文字数字
	public GameObject[] gameNumObjs3;//击败数字
	
	/// <summary>
	/// Current "kill enemy" and "click super button" hint objects; they are null when nothing is
	/// shown, which lets the Create methods refuse duplicates.
	/// </summary>
	GameObject curLanguageKillEnemyObj;
	GameObject curLanguageClickSuperBtn;
	
	//主UI父节点
	GameObject UIParent;
	
	//------------
	//-----武器-----
	//------------
	GameObject weaponPanel;//武器父节点
	/**
	 * 武器变化时为我们创建层以下两种信息
	 */
	GameObject weaponIconObj;//武器图标
	/// <summary>
	/// Id and level of the weapon last passed to ChangeWeaponIcon.
	/// </summary>
	int weaponIconId;//武器ID
	GameObject[] weaponLevelObjs;//武器等级数字
	int weaponIconLevel;
	
	//武器HP
	GameObject weaponHpObj;//武器耐久条
	public void resetWeaponHp(){
		weaponHpPb.Value = 1;
	}
	//武器生命
	UIProgressBar weaponHpPb;
	/**
	 * 通过伤害来减少生命值
	 */
	
	public void SubWeaponHp(float subHp){
		// Damage is scaled by the static weaponHp. With weaponHp 100, SubWeaponHp(10) lowers the
		// bar by 0.1.
		weaponHpPb.Value = weaponHpPb.Value -  (1*subHp/weaponHp);
	}
	
	//-------------------
	//-----积分计数器-----
	//-------------------
	GameObject pointsCounter;
	/// <summary>
	/// Digits currently drawn for the score, and the score they show.
	/// </summary>
	GameObject[] pointsNumObjs;
	/// <summary>
	/// Starts at 0, so PointsNum(0) on a fresh instance draws nothing.
	/// </summary>
	int lastPoints = 0;
	
	//-------------------
	//-----击败计数器-----
	//-------------------
	GameObject killCounter;
	/// <summary>
	/// killNumObjs are the resting digits; tempKillNumObjs are the copy that grows and fades when
	/// the count changes.
	/// </summary>
	GameObject[] killNumObjs;
	GameObject[] tempKillNumObjs;
	int lastKillNum = 0;
	bool isKillNumAni = false;
	/// <summary>
	/// Assigned nowhere in the code here.
	/// </summary>
	float subTime = 0;
	
	//-------------------
	//-----时间计数器-----
	//-------------------
	GameObject timePanel;	
	/// <summary>
	/// Same resting and flash digit pair as the kill counter, for the time display.
	/// </summary>
	GameObject[] timeNumObjs;
	GameObject[] tempTimeNumObjs;
	int lastTimeNum = 0;
	bool isTimeNumAni = false;	
	/// <summary>
	/// Cleared by init and set by countTimeBegin; nothing else here reads it.
	/// </summary>
	bool isBeginTime = false;//是否开始过计时
	
	void Start () {
		
	} 

	
	/**
	 * 初始化(游戏界面调用加载时)
	 */
	public void init(){
		// Every lookup is by scene object name, so those names must exist when init runs.
		UIParent = GameObject.Find("UI");
		isBeginTime = false;
		weaponPanel = GameObject.Find("WeaponPanel");
		weaponHpObj = weaponPanel.transform.FindChild("Weapon_Hp").gameObject;
		pointsCounter = GameObject.Find("PointsCounter");
		timePanel = GameObject.Find("TimePanel");
		playerStatusPanel = GameObject.Find("PlayerStatusPanel");
		killCounter = GameObject.Find("KillCounter");	
		
		//采用新的方法 显示三点血管
		playerHpPb = new UIProgressBar[maxPlayerHp];
		playerHpObjs = new GameObject[maxPlayerHp];
		for(int i=0;i<maxPlayerHp;i++){
			playerHpObjs[i] = playerStatusPanel.transform.FindChild("HpNull"+(i+1)).gameObject;	
			GameObject hpObj = (GameObject) Instantiate(Resources.Load(playerHpPath));
			hpObj.transform.parent = playerHpObjs[i].transform;
			hpObj.transform.position = playerHpObjs[i].transform.position + new Vector3(0,0,-5);
			playerHpPb[i] = hpObj.GetComponent<UIProgressBar>();
			playerHpPb[i].Value = 1;
			
		}
		curPlayerHp = maxPlayerHp;
		curPHp = maxPHp;
		// Call init only once per instance: both lines divide in place. With 100 health and 3
		// bars, maxPHp becomes about 33.3, and a second call would divide it again.
		curPHp /= maxPlayerHp;
		maxPHp /= maxPlayerHp;
		
		//超级能量
		superHpObjs = new GameObject[maxSuperHp];
		// Super slots SuperHp1..SuperHpN are only found here. Filled icons are added later by
		// AddSuperHp.
		for(int i=0;i<maxSuperHp;i++){
			superHpObjs[i] = playerStatusPanel.transform.FindChild("SuperHp"+(i+1)).gameObject;	
		}

		
		
		// The weapon bar's UIProgressBar must be fetched before resetWeaponHp uses it.
		weaponHpPb = weaponHpObj.GetComponent<UIProgressBar>();
		resetWeaponHp();
	}
	
	/**
	 * 重置血量
	 */	
	public void ResetPlayerHp(){
		for(int i=0;i<maxPlayerHp;i++){
			playerHpPb[i].Value = 1;
		}
	}
	
	
	/**
	 * 减少角色HP值
	 */
	public void SubPlayerHp(int hp){
		
		// Damage is taken from the last non-empty bar, counting downward. hp/maxPHp is the share
		// of one bar; with maxPHp 33.3, hp 20 gives 0.6.
		UnityEngine.Debug.Log("maxPHp:"+maxPHp);
		
		//大于1管之后
		for(int i=maxPlayerHp -1;i>=0 ;i--){
			
			// Empty bars are skipped, so damage always lands on the highest bar that still has
			// health.
			if(playerHpPb[i].Value<=0){
				continue;
			}
			
			//当血量剩余一点，又还有好几管没用的情况
			if(playerHpPb[i].Value<(1*hp/maxPHp) && i != 0 ){//非第１管
				
				//还少多少刚好满足下一管
				float overflow = (1*hp/maxPHp) - playerHpPb[i].Value;
				
				//减去上一管血
				playerHpPb[i-1].Value -= overflow;
			}
				//减去当前血管的值
			playerHpPb[i].Value -= (1*hp/maxPHp);
				//跳出循環
			break;
		}
	}
	
	
	/**
	 * 增加角色HP
	 */
	public void AddPlayerHp(int hp){
		//大于1管之后
		for(int i=0;i<maxPlayerHp ;i++){
			// Healing fills bars upward. Full bars are skipped, and the first bar that is not full
			// takes the heal.
			if(playerHpPb[i].Value>=1){
				continue;
			}
			//当血量剩余一点，又还有好几管没用的情况
			if(playerHpPb[i].Value+(1*hp/maxPHp)>1 && i!=maxPlayerHp - 1){//非最后一管
				
				//还少多少刚好满足下一管
				float overflow = playerHpPb[i].Value+(1*hp/maxPHp) - 1;
				
				//加上一管
				playerHpPb[i+1].Value += overflow;
			}
			
			//加上当前血管的值
			playerHpPb[i].Value += 1*hp/maxPHp;
			
			//跳出循環
			break;
		}
	}
	
	/// <summary>
	/// Fades and timeouts advance by a fixed step per frame, so their length depends on frame rate,
	/// not time.
	/// </summary>
	void Update(){
		DestroyBossComeOn();
		
		DestoryLaugagerKillEnemyIng();
		DestoryLaugagerClickSuperBtnIng();
		
		OverTipFrameUpdate();
		
		KillNumEffectAni();
		DestoryHurtEffect();
		TimeNumEffectAni();
		
		DestroyUnlimitedTipLanguage();
		// The boss banner and the unlimited-mode tip never show together. A request made while the
		// other is on screen is deferred, and replayed here once the other is gone.
		if(repeatUnlimitedTipLanguage && curBossComeOnObj == null){
			ShowUnlimitedTipLanguage(tempPromoteCount);
			repeatUnlimitedTipLanguage = false;
		}
		if(repeatBossComeOn && curUnlimitedTipLanguage == null){
			ShowBossComeOn();
			repeatBossComeOn = false;
		}
		
		// Pressing A queues an unlimited-mode tip with a count of 3.
		if(Input.GetKeyDown(KeyCode.A)){
			CreateUnlimitedTipLanguage(3);
		}
	}
	
	/**
	 * 开始计时从现在开始
	 */
	public void countTimeBegin(){
		isBeginTime = true;
	}
	
	/**
	 * 创建BOSS血槽
	 */
	public BossHp CreateBossHp(GameObject bossObj,int typeId){
		// The bar is parented to the boss and given the boss as its model; typeId is passed on to
		// the bar's SetNameId.
		GameObject bossHpObj = (GameObject) Instantiate(BossHpNull);
		bossHpObj.transform.parent = bossObj.transform;
		BossHp bossHp = bossHpObj.GetComponent<BossHp>();
		bossHp.model = bossObj;
		bossHp.SetNameId(typeId);
		return bossHp;
	}
	
	/**
	 * 创建提示标志
	 * 0:敌方
	 * 1:BOSS
	 * 2:道具
	 * 3:武器
	 */
	public void CreateTipIcon(GameObject obj,int typeId){
		// Only typeIds 0 to 3 select a prefab: 0 enemy, 1 boss, 2 prop, 3 weapon. The marker is
		// parented to obj and follows it through TipIcon.model.
		GameObject model=null;
		if(typeId == 0){
			model = (GameObject) Instantiate(EnemyTip);
		}else if(typeId == 1){
			model = (GameObject) Instantiate(BossTip);
		}else if(typeId == 2){
			model = (GameObject) Instantiate(PropTip);
		}else if(typeId == 3){
			model = (GameObject) Instantiate(WeaponTip);
		}
		model.transform.parent = obj.transform;
		TipIcon tipIcon = model.GetComponent<TipIcon>();
		tipIcon.model = obj;
	}
	
	
	public void CreatePropLanguage(GameObject propObj,int typeId){
		// Same pattern as the tip markers: a label is parented to the prop and told its text id.
		GameObject propLanguageObj = (GameObject) Instantiate(PropLanguage);
		propLanguageObj.transform.parent = propObj.transform;
		PropLaugage propLaugage = propLanguageObj.GetComponent<PropLaugage>();
		propLaugage.model = propObj;
		propLaugage.SetLaugageId(typeId);
	}
	
	
	/**
	 * 更换武器图标并显示武器等级数字
	 */
	public void ChangeWeaponIcon(int id,int level){
		// The old icon and its level digits are destroyed before new ones are made, so only one
		// weapon display exists. An id outside 0 to 9 leaves no icon, but the level digits are
		// still drawn.
		if(weaponIconObj != null){
			Destroy(weaponIconObj);
		}
		if(weaponLevelObjs != null ){
			for(int i = 0;i < weaponLevelObjs.Length;i++){
				Destroy(weaponLevelObjs[i]);
			}
		}
		
		this.weaponIconLevel = level;
		this.weaponIconId = id;
		
		switch(id){
			case 0:
				CreateWeapIcon(Weapon_CiXiongJian);
				break;
			case 1:
				CreateWeapIcon(Weapon_DaChui);
				break;
			case 2:
				CreateWeapIcon(Weapon_DaZheShan);
				break;
			case 3:
				CreateWeapIcon(Weapon_QingLongDao);
				break;
			case 4:
				CreateWeapIcon(Weapon_SanDanQiang);
				break;
			case 5:
				CreateWeapIcon(Weapon_TuLongDao);
				break;
			case 6:
				CreateWeapIcon(Weapon_YinYueQiang);
				break;
			case 7:
				CreateWeapIcon(Weapon_YiTianJian);
				break;
			case 8:
				CreateWeapIcon(Weapon_ZhangBaSheMao);
				break;
			case 9:
				CreateWeapIcon(Weapon_FangTianDao);
				break;
		}
		
		CreateNum createNum = new CreateNum(numPath);
		// The level digits are placed at an offset from the weapon panel and parented to it, using
		// the main HUD digit set.
		weaponLevelObjs = createNum.GetNumCreateObj(level, weaponPanel.transform.position + new Vector3(55,30,-2),
			new Vector3(1f,1f,1f), 30,weaponPanel,gameNumObjs);
	}
	/**
	 * 创建武器图标
	 */
	void CreateWeapIcon(GameObject obj){
		weaponIconObj = (GameObject)Instantiate(obj);
		// The prefab's own position is kept as an offset from the panel, moved 22 units left.
		weaponIconObj.transform.position = weaponIconObj.transform.position+weaponPanel.transform.position + new Vector3(-22,0,0);
		weaponIconObj.transform.parent = weaponPanel.transform;
	}
	
	
	/**
	 * 击杀数量，相对来说较为特殊,所以单独写
	 */
	public void KillNum(int num){
		// The resting digits are always rebuilt. The flash copy is made only when the count
		// differs from the last shown count.
		if(killNumObjs != null){
			for(int i=0;i<killNumObjs.Length;i++){
				Destroy(killNumObjs[i]);
			}
		}
		
		if(lastKillNum != num){
			if(tempKillNumObjs != null){
				for(int i=0;i<killNumObjs.Length;i++){
					Destroy(tempKillNumObjs[i]);
				}
			}
			lastKillNum = num;
			CreateNum createNum = new CreateNum(numPath);
			// The flash copy sits at z -3, one unit in front of the resting digits at -2, so it
			// draws on top while it grows and fades.
			tempKillNumObjs = createNum.GetNumCreateObj(num,killCounter.transform.position + new Vector3(-20,-63,-3),
				new Vector3(1f,1f,1f), 35f,killCounter,gameNumObjs3);
			
			killNumAlpha = 255;
			killNumScale = 0.8f;
			isKillNumAni = true;
		}
		
		CreateNum createNum2 = new CreateNum(numPath);
		killNumObjs = createNum2.GetNumCreateObj(num,killCounter.transform.position + new Vector3(-20,-63,-2),
				new Vector3(1f,1f,1f), 35f,killCounter,gameNumObjs3);
	}
	
	public void KillNumEffectAni(){
		if(isKillNumAni){
			// Each frame adds 0.1 to scale and takes 5 from alpha, and shifts digit i left by i
			// units so wider digits spread apart. Scale goes from 0.8 to 3.5 in about 27 frames,
			// with alpha near 120 when the copy is removed.
			killNumScale += 0.1f;
			killNumAlpha -= 5;
			for(int i =0;i<tempKillNumObjs.Length;i++){
				tempKillNumObjs[i].transform.localScale = new Vector3(killNumScale,killNumScale,1);
				tempKillNumObjs[i].renderer.material.color = new Color(0.5f,0.5f,0.5f,killNumAlpha/255f);
				tempKillNumObjs[i].transform.Translate(i*-1,0,0);
			}
			if(killNumScale>=3.5f){
				killNumAlpha = 255;
				killNumScale = 0.8f;
				isKillNumAni = false;
				for(int i=0;i<killNumObjs.Length;i++){
					Destroy(tempKillNumObjs[i]);
				}
			}
		}
	}
	
	/**
	 * -----------------
	 * 时长计数器
	 * -----------------
	 */
	public void TimeNum(int num){
		if(timeNumObjs != null){
			for(int i=0;i<timeNumObjs.Length;i++){
				Destroy(timeNumObjs[i]);
			}
		}
		// The flash plays only outside Unlimited mode and only for values 0 to 10, so it marks the
		// last seconds of a countdown. Mathf.Abs means negative values draw as their magnitude.
		if(Brain.gameMode != (int)Brain.GameMode.Unlimited && num <= 10 && num >= 0){
			if(lastTimeNum!=num){
				if(tempTimeNumObjs != null){
					for(int i=0;i<tempTimeNumObjs.Length;i++){
						Destroy(tempTimeNumObjs[i]);
					}
				}
				CreateNum createNum = new CreateNum(numPath);
				tempTimeNumObjs = createNum.GetNumCreateObj(Mathf.Abs(num), timePanel.transform.position + new Vector3(45,0,-3),
					new Vector3(1f,1f,1f), 30, timePanel,gameNumObjs);
				timeNumAlpha = 255;
				timeNumScale = 0.8f;
				isTimeNumAni = true;
				lastTimeNum = num;
			}
		
		}
		CreateNum createNum2 = new CreateNum(numPath);
		timeNumObjs = createNum2.GetNumCreateObj(Mathf.Abs(num), timePanel.transform.position + new Vector3(45,0,-2),
			new Vector3(1f,1f,1f), 30, timePanel,gameNumObjs);
	}
	
	public void TimeNumEffectAni(){
		if(isTimeNumAni){
			// Same per-frame grow and fade step as KillNumEffectAni, applied to the time flash
			// copy.
			timeNumScale += 0.1f;
			timeNumAlpha -= 5;
			for(int i=0;i<tempTimeNumObjs.Length;i++){
				tempTimeNumObjs[i].transform.localScale = new Vector3(timeNumScale,timeNumScale,1);
				tempTimeNumObjs[i].renderer.material.color = new Color(0.5f,0.5f,0.5f,timeNumAlpha/255f);
				tempTimeNumObjs[i].transform.Translate(i*-1,0,0);
			}
		}
	}
	
	/**
	 * -----------------
	 * 积分计数器
	 * -----------------
	 */
	public void PointsNum(int num){
		// Skips rebuilding when the score has not changed, which avoids destroying and recreating
		// digits every frame.
		if(lastPoints == num){
			return;
		}
		if(pointsNumObjs != null){
			for(int i=0;i<pointsNumObjs.Length;i++){
				Destroy(pointsNumObjs[i]);
			}
		}
		CreateNum createNum = new CreateNum(numPath);
		pointsNumObjs = createNum.GetNumCreateObj(num, pointsCounter.transform.position + new Vector3(40,0,-2),
			new Vector3(1f,1f,1f), 30, pointsCounter,gameNumObjs);
		lastPoints = num;
	}
	
	//--------------------------------
	//--------角色部分---------
	//---------------------------------
	
	int playerLastLevel;//角色上次等级
	/// <summary>
	/// Set by init and used as the parent for health bars, super slots and the character icon.
	/// </summary>
	GameObject playerStatusPanel;//角色面板
	
	GameObject[] playerLeveNumObjs;//角色等级数字
	/// <summary>
	/// Also updates the static playerIconType. Each of the four portraits loads by name and has its
	/// own offset within the status panel. Any other type creates nothing.
	/// </summary>
	public void CreatePlayerIcon(int Type){
		GameObject obj = null;
		playerIconType = Type;
		if(playerIconType == 0){
			obj = (GameObject)Instantiate(Resources.Load(playerIconPath + "ZhaoYun_Icon"));
			obj.transform.position = playerStatusPanel.transform.position + new Vector3(-70,20,-1);
			obj.transform.parent = playerStatusPanel.transform;
		}else if(playerIconType == 1){
			obj = (GameObject)Instantiate(Resources.Load(playerIconPath + "ZhenJi_Icon"));
			obj.transform.position = playerStatusPanel.transform.position + new Vector3(-70,17,-1);
			obj.transform.parent = playerStatusPanel.transform;
		}else if(playerIconType == 2){
			obj = (GameObject)Instantiate(Resources.Load(playerIconPath + "SunShangXiang_Icon"));
			obj.transform.position = playerStatusPanel.transform.position + new Vector3(-73,17,-1);
			obj.transform.parent = playerStatusPanel.transform;
		}else if(playerIconType == 3){
			obj = (GameObject)Instantiate(Resources.Load(playerIconPath + "LvBu_Icon"));
			obj.transform.position = playerStatusPanel.transform.position + new Vector3(-63,25,-1);
			obj.transform.parent = playerStatusPanel.transform;
		}
	}
	
	GameObject curPlayerFollowObj;//角色动态头像
	GameObject[] playerHpObjs;//角色生命值
	/// <summary>
	/// curPlayerHp and curPHp are set in init; nothing else here reads them.
	/// </summary>
	int curPlayerHp;//当前生命值
	float curPHp;
	UIProgressBar[] playerHpPb;//角色生命条
	
	GameObject[] superHpObjs;//超级条
	/// <summary>
	/// Number of filled super slots, from 0 to maxSuperHp. Filled slots are always the lowest
	/// indexes.
	/// </summary>
	int curSuperHp;//当前超级条的数量
	
	GameObject curBossComeOnObj;//boss来了
	GameObject curGameWinObj;//游戏胜利
	GameObject curGameOverObj;//游戏失败
	GameObject curReviveObj = null;//游戏复活
	
	//角色等级数量
	public void PlayerLevelNum(int level){
		
	}
	
	
	/**
	 * 减少超级条
	 */
	public void SubSuperHp(int subHp){
		// Icons are removed from the top filled slot downward. Example: 3 filled, subHp 2 clears
		// slots 2 and 1 and leaves 1. If subHp exceeds the filled count, the loop stops at the
		// first empty index and the count is clamped to 0.
		for(int i=0;i<subHp;i++){
			if(i>=curSuperHp){
				curSuperHp -= subHp;
				if(curSuperHp <= 0 ){
					curSuperHp = 0;
				}
				return;
			}
			Destroy(superHpObjs[curSuperHp-1-i].transform.GetChild(0).gameObject);
		}
		curSuperHp -= subHp;
	}
	/**
	 * 增加
	 */
	public void AddSuperHp(int addHp){
		// Fills slots upward from curSuperHp and stops at maxSuperHp. Example: 1 filled, add 5,
		// max 3 fills slots 1 and 2, then clamps at 3.
		int curHp = curSuperHp;
		while(curSuperHp < curHp + addHp){
			if(curSuperHp >= maxSuperHp){
				curSuperHp = maxSuperHp;
				return;
			}
			GameObject _superHp = (GameObject) Instantiate(superHp);
			_superHp.transform.parent = superHpObjs[curSuperHp].transform;
			_superHp.transform.position = superHpObjs[curSuperHp].transform.position + new Vector3(0,0,-5);
			curSuperHp++;
		}
	}
	//创建游戏胜利
	public void CreateGameWin(){
		curGameWinObj = (GameObject) Instantiate(GameWin);
		curGameWinObj.transform.position = UIParent.transform.position;
		curGameWinObj.transform.parent = UIParent.transform;
		
	}
	//创建游戏失败
	public void CreateGameOver(){
		curGameOverObj = (GameObject) Instantiate(GameOver);
		curGameOverObj.transform.position = UIParent.transform.position;
		curGameOverObj.transform.parent = UIParent.transform;
	}
	//创建复活面板
	public void CreateRevive(){
		// Only one revive panel exists at a time. Its two buttons are wired by method name to the
		// GameUIEvents component on the UIEvents object, so those method names must exist there.
		if(curReviveObj == null){
			GameObject eventObj = GameObject.Find("UIEvents");
			GameUIEvents uiEvents = eventObj.GetComponent<GameUIEvents>();
			
			curReviveObj = (GameObject) Instantiate(Revive_Kuang);
			curReviveObj.transform.position = UIParent.transform.position + new Vector3(0,0,-5);
			curReviveObj.transform.parent = UIParent.transform;
			
			GameObject revive_DiTuObj = curReviveObj.transform.FindChild("Revive_DiTu").gameObject;
			
			GameObject revive_Btn1 = revive_DiTuObj.transform.FindChild("Revive_Btn1").gameObject;
			UIButton uiButton = revive_Btn1.GetComponent<UIButton>();
			
			uiButton.scriptWithMethodToInvoke = uiEvents;
			uiButton.methodToInvoke = "EZQFHBtn1";
			
			GameObject revive_Btn2 = revive_DiTuObj.transform.FindChild("Revive_Btn2").gameObject;
			UIButton uiButton2 = revive_Btn2.GetComponent<UIButton>();
			
			uiButton2.scriptWithMethodToInvoke = uiEvents;
			uiButton2.methodToInvoke = "EZQFHBtn2";
		}
	}
	//销毁复活面板
	public void DestroyRevive(){
		if(curReviveObj != null){
			
			// The field is cleared at once, so CreateRevive can build a new panel without waiting
			// for Unity's deferred destroy.
			Destroy(curReviveObj);
			curReviveObj = null;
		}
	}
	
	/**
	 * 返回剩余武器耐久
	 */
	public float getWeaponHpLeave(){
		// A fraction of a full bar, not raw durability; 1 is full.
		return weaponHpPb.Value;
	}
	
	/**
	 * 创建奖励数字
	 */
	public void CreateRewardNum(GameObject obj,int num){
		// A reward marker follows obj through RewardNum.model, with its digits drawn 30 units to
		// its right.
		GameObject rewardObj = (GameObject) Instantiate(AddSign);
		rewardObj.transform.parent = obj.transform;
		
		RewardNum rewardNum = rewardObj.GetComponent<RewardNum>();
		rewardNum.model = obj;
		CreateNum createNum = new CreateNum(numPath);
		rewardNumObjs = createNum.GetNumCreateObj(num, rewardObj.transform.position + new Vector3(30,0
			,0), new Vector3(1f,1f,1f), 30, rewardObj,gameNumObjs2);
		
	}
	
	GameObject[] rewardNumObjs;
	
	public void CreatePlayerFollow(GameObject obj){
		GameObject playerFollowObj = (GameObject) Instantiate(PlayerFollow);
		playerFollowObj.transform.parent = obj.transform;
		PlayerFollow palyerFollow = playerFollowObj.GetComponent<PlayerFollow>();
		palyerFollow.model = obj;
	}
	
	/**
	 * 创建提示文字
	 */
	
	bool isDestoryLaugagerKillEnemy;
	bool isDestoryLaugagerClickSuperBtn;
	public void CreateLaugagerKillEnemy(){
		// Creates the hint only if none is shown. DestoryLaugagerKillEnemy only requests removal;
		// the frame loop fades it out first.
		if(curLanguageKillEnemyObj == null){
			curLanguageKillEnemyObj = (GameObject) Instantiate(LanguageKillEnemy);
			curLanguageKillEnemyObj.transform.position = UIParent.transform.position;
			curLanguageKillEnemyObj.transform.parent = UIParent.transform;
		}
	}
	public void DestoryLaugagerKillEnemy(){
			if(curLanguageKillEnemyObj != null){
			isDestoryLaugagerKillEnemy = true;//播完才销毁
		}
	}
	int killEnemyTipAlpha = 255;
	private void DestoryLaugagerKillEnemyIng(){
		if(isDestoryLaugagerKillEnemy){
			// Alpha falls by 5 each frame from 255, so the fade takes 51 frames. The alpha is then
			// reset so the next hint starts opaque.
			curLanguageKillEnemyObj.renderer.material.color = new Color(0.5f,0.5f,0.5f,killEnemyTipAlpha/255f);
			killEnemyTipAlpha -= 5;
			if(killEnemyTipAlpha <= 0){
				Destroy(curLanguageKillEnemyObj);
				curLanguageKillEnemyObj = null;	
				isDestoryLaugagerKillEnemy = false;
				killEnemyTipAlpha = 255;
			}
		}
		
	}
	/**
	 * click aoe
	 */
	public void CreateLaugagerClickSuperBtn(){
		if(curLanguageClickSuperBtn == null){
			curLanguageClickSuperBtn = (GameObject) Instantiate(LanguageClickSuperBtn);
			// Adds the UI root position to the prefab's own position, so the prefab's offset is
			// kept.
			curLanguageClickSuperBtn.transform.position += UIParent.transform.position;
			curLanguageClickSuperBtn.transform.parent = UIParent.transform;
		}
	}
	public void DestoryLaugagerClickSuperBtn(){
		if(curLanguageClickSuperBtn != null){
			isDestoryLaugagerClickSuperBtn = true;
		}
	}
	int clickSuperBtnTipAlpha = 255;
	private void DestoryLaugagerClickSuperBtnIng(){
		if(isDestoryLaugagerClickSuperBtn){
			// Same 51-frame fade and reset as the kill-enemy hint.
			curLanguageClickSuperBtn.renderer.material.color = new Color(0.5f,0.5f,0.5f,clickSuperBtnTipAlpha/255f);
			clickSuperBtnTipAlpha -= 5;
			if(clickSuperBtnTipAlpha <= 0){
				Destroy(curLanguageClickSuperBtn);
				curLanguageClickSuperBtn = null;	
				isDestoryLaugagerClickSuperBtn = false;
				clickSuperBtnTipAlpha = 255;
			}
		}
		
	}
	
	GameObject curOverTipFrameObj;
	int randOverTipLanguageId;
	float curOverTipFrameTime;
	//体验时间到
	public void CreateOverTipFrame(){
		if(curOverTipFrameObj == null){
			curOverTipFrameObj = (GameObject) Instantiate(overTipFrame);
			curOverTipFrameObj.transform.position = UIParent.transform.position;
			curOverTipFrameObj.transform.parent = UIParent.transform;
			
			
			GameObject curOverLanguageObj = null;
			// Random.Range with int bounds excludes the upper bound, so this picks 0 or 1 with
			// equal chance.
			randOverTipLanguageId = UnityEngine.Random.Range(0,2);
			if(randOverTipLanguageId == 0){
				curOverLanguageObj = (GameObject) Instantiate(overLanguage1);
				
			}else{
				curOverLanguageObj = (GameObject) Instantiate(overLanguage2);
			}
			curOverLanguageObj.transform.position = curOverTipFrameObj.transform.position + new Vector3(0,-10,-5);
			curOverLanguageObj.transform.parent = curOverTipFrameObj.transform;
		}
	}
	
	/**
	 * 时间结束5秒后跳到商店界面
	 */
	public void OverTipFrameUpdate(){
		if(curOverTipFrameObj != null){
			// Time accumulates with deltaTime while the frame exists. At 5 seconds the game status
			// and the brain's container are reset, then the Shop key event is sent.
			curOverTipFrameTime += Time.deltaTime;
			if(curOverTipFrameTime >= 5){
				GameObject eventObj = GameObject.Find("UIEvents");
				GameUIEvents uiEvents = eventObj.GetComponent<GameUIEvents>();
				GameStatus.reset();
				uiEvents.brain.resetGeneralContainer();
				uiEvents.KeyPress("Shop");
			}
		}
	}
	
	
	GameObject curHurtEffectObj;
	
	/**
	 * 去屏幕受伤效果
	 */
	public void CreateHurtEffect(){
		// Update calls DestoryHurtEffect every frame, so an effect created here is destroyed about
		// 0.3 s later. After that the field compares equal to null, and a new effect can be made.
		if(curHurtEffectObj == null){
			curHurtEffectObj = (GameObject) Instantiate(hurtEffect);
			
			
			curHurtEffectObj.transform.position = UIParent.transform.position + new Vector3(0,0,5);
			curHurtEffectObj.transform.parent = UIParent.transform;
			
		}
	}
	
	public void DestoryHurtEffect(){
		if(curHurtEffectObj != null){
			Destroy(curHurtEffectObj,0.3f);
		}
	}
	GameObject curUnlimitedTipLanguage;
	/**
	 * 创建无限提示文字，Boss提示显示时等待
	 */
	public void CreateUnlimitedTipLanguage(int promoteCount){
		// The tip must not cover the boss banner. While the banner exists, the count is stored and
		// Update shows the tip after the banner is gone.
		if(curBossComeOnObj != null){//不能在顶层:所以等待
			tempPromoteCount = promoteCount;
			repeatUnlimitedTipLanguage = true;
		}else{
			ShowUnlimitedTipLanguage(promoteCount);
		}
	}
	bool repeatUnlimitedTipLanguage;
	bool repeatBossComeOn;
	int tempPromoteCount;
	/// <summary>
	/// Only one tip at a time; a call while one is shown is ignored.
	/// </summary>
	private void ShowUnlimitedTipLanguage(int promoteCount){
		if(curUnlimitedTipLanguage == null){
			curUnlimitedTipLanguage = (GameObject) Instantiate(UnlimitedTipLanguage);
			curUnlimitedTipLanguage.transform.parent = UIParent.transform;
			utl = curUnlimitedTipLanguage.GetComponent<UnlimitedTipLanguage>();
			utl.promoteCount = promoteCount;
		}
	}
	
	UnlimitedTipLanguage utl;
	private void DestroyUnlimitedTipLanguage(){
		if(curUnlimitedTipLanguage != null){
			utl = curUnlimitedTipLanguage.GetComponent<UnlimitedTipLanguage>();
			// The tip's own IsDestroy decides when it is finished; this method only removes the
			// object.
			if(utl.IsDestroy()){
				Destroy(curUnlimitedTipLanguage);
				curUnlimitedTipLanguage = null;
			}
		}
	}
	/**
	 * boss lai le
	 */
	
	public void CreateBossComeOn(){
		// Mirrors the tip rule: the banner waits while an unlimited-mode tip is on screen.
		if(curUnlimitedTipLanguage != null){//不能在顶层:所以等待
			repeatBossComeOn = true;
		}else{
			ShowBossComeOn();
		}
	}
	
	private void ShowBossComeOn(){
		if(curBossComeOnObj == null){
			curBossComeOnObj = (GameObject) Instantiate(BossComeOn);
			curBossComeOnObj.transform.position = curBossComeOnObj.transform.position+ UIParent.transform.position ;
			curBossComeOnObj.transform.parent = UIParent.transform;
			curBossComeOnObj.animation.Play();
			// The alpha is reset so each new banner starts opaque.
			bossComeOnAlpha = 255;
			
		}
	}
	
	int bossComeOnAlpha = 255;
	
	public void DestroyBossComeOn(){
		// Fading starts only after the BossLaiLe animation has stopped. It then takes 51 frames,
		// and the alpha is reset before the object is destroyed.
		if(curBossComeOnObj != null && !curBossComeOnObj.animation.IsPlaying("BossLaiLe")){
			
			bossComeOnAlpha-=5;
			
			curBossComeOnObj.renderer.material.color = new Color(0.5f,0.5f,0.5f,bossComeOnAlpha/255f);
			
			if(bossComeOnAlpha <= 0){
				bossComeOnAlpha = 255;
				Destroy(curBossComeOnObj);
				curBossComeOnObj = null;
			}
		}
	}
}

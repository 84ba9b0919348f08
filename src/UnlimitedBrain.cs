/*
 * Runs the unlimited game mode, and every Unity callback destroys the object unless Brain's
 * gameMode is Unlimited. Start resets state, pauses and starts initGame, which loads stage data,
 * set points, voices, the player and the enemy and boss prefabs one step per frame, then clears
 * isInited. The next Update calls transferToNewSceneCompeleted, which sets the static transfer
 * flag, unpauses and starts the HUD and music. FixedUpdate then spawns soldiers and bosses into
 * empty SetPoint slots, while enemyDie, enemyHurt, takeItem and the weapon methods update score,
 * upgrades and equipment. Player death ends the run through checkGameFinish, and OnDestroy resets
 * shared Brain state.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class UnlimitedBrain : Brain
{
    public GameObject generalContainer;
    /// <summary>
    /// True from Start until initGame has finished its loading steps and its 6 s wait; while it is
    /// true Update runs no game logic, and clearParameters sets it back to true.
    /// </summary>
    protected bool isInited = true;
    /// <summary>
    /// Both limits come from the stage's stSoldierMin and stSoldierMax in Start: FixedUpdate turns
    /// spawning on when enemyCount drops below the low limit, and the spawn loops stop adding
    /// enemies once enemyCount reaches the upper one.
    /// </summary>
    protected int enemyLowLimit { get; set; }
    protected int enemyUpLimit { get; set; }
    /// <summary>
    /// Makes Update call transferToNewSceneCompeleted once per Start, on the first frame where
    /// isInited is false.
    /// </summary>
    private bool isInitedEZGUIControl = false;
    /// <summary>
    /// Static, so its value is shared by every instance of the class; Start clears it and
    /// transferToNewSceneCompeleted sets it, and Update and FixedUpdate return early until it is
    /// set.
    /// </summary>
    private static bool isTransferToNewScene = false;
    public Camera mainCam;
    public int count = 0;
   
    public GameObject bornEff;
    public GameObject createWeaponEff;
	/// <summary>
	/// bossBig picks one of the first three entries at random, so this array needs at least three
	/// prefabs.
	/// </summary>
	public GameObject[] bigBossEffs;
	public GameObject playerPointerEff;
	public GameObject playerWalkEff;
    public GameObject playerShadow;
	public GameObject vs;
    public GameObject hins;

	
	public Guide_Super_Btn gsb;
	
	public AudioClip winAudio;
	public AudioClip loseAudio;
	public AudioClip requestAlive;
	public AudioClip BMG;
	public AudioClip playerVocalWin;
	public AudioClip playerVocalLose;
	public AudioClip playerVocalHurt;
	public AudioClip playerVocalEnter;
	public AudioClip playerVocalSkill;
	public AudioClip hitSound;
    /// <summary>
    /// setHitSoundType and setSkillHitSoundType index this array at 0, 1 and 2, so it needs at
    /// least three clips.
    /// </summary>
    public AudioClip[] hitSounds;
	public AudioControl ac;
	
	public GameObject controlPanel;
	public GameObject PausePanel;
	
	/// <summary>
	/// Kills shown on the HUD; computeSuccessLv rates the run by this count.
	/// </summary>
	private int killTotal=0;
    /// <summary>
    /// Bosses killed this run; enemyDie derives the upgrade multipliers from it.
    /// </summary>
    private int killBossCount = 0;
    private int bossCount = 0;
    
	
	private bool isFinishTarget=false;
	private bool isGameFinished=false;
	private bool isPlayerDead=false;
    private bool isCreatingBoss = false;
    /// <summary>
    /// False while a createEnemies coroutine is running, so FixedUpdate does not start a second one
    /// on top of it.
    /// </summary>
    private bool isCanCreateEnemy = true;

	public GameObject bullet;
	
    /// <summary>
    /// enemyObjs and enemyObjID are parallel lists read in enemyDie's branch for players who have
    /// not passed the guide: an enemy's index in one list finds its ID in the other.
    /// </summary>
    public List<GameObject> enemyObjs;
    protected List<string> enemyObjID;
    /// <summary>
    /// Maps each live soldier or boss to its GameData.enemies ID; enemyDie, enemyHurt and
    /// getClosestEnemy read it, and enemyDie removes the entry.
    /// </summary>
    protected Dictionary<GameObject, string> enemyObjMap;
    protected Dictionary<GameObject, BossHp> bossHps;
    /// <summary>
    /// Filled by initGame step 15 in currentStage.stSoldierID order, so the index returned by
    /// randomID picks the matching prefab.
    /// </summary>
    protected List<GameObject> enPrefabs;
    protected List<Texture> enTextures;
    /// <summary>
    /// Filled by initGame step 16 in currentStage.stBossID order; createBoss uses one random index
    /// into both.
    /// </summary>
    protected List<GameObject> bossPrefabs;
    protected List<Texture> bossTextures;
    /// <summary>
    /// Whether bossBig has already run for a boss, so each boss grows at most once.
    /// </summary>
    protected Dictionary<GameObject, bool> isBossBig;
    
    /// <summary>
    /// Points from soldier kills and star pickups; finalComputeResult copies it into both stars and
    /// points.
    /// </summary>
    public int starCount;
    public PlayerControl pcScript;
    
	/// <summary>
	/// Integer part of Brain.curSuperHp last reported to the HUD; comparing the truncated gauge
	/// with it tells when to add or remove whole units on screen.
	/// </summary>
	protected int lastSuperHp = 0;
    public GameUIDataUpdate gameDataUpdate;

    /// <summary>
    /// Trail prefabs taken from weaponEffs for the current weapon; showTail instantiates them, the
    /// second one on the left-hand weapon.
    /// </summary>
    protected GameObject weaponTails;
    protected GameObject weaponTails2;
    
    /// <summary>
    /// Per-attack effect prefabs of the current weapon, with null where the weapon data has an
    /// empty key; showAttEffect indexes into it.
    /// </summary>
    protected GameObject[] attackEffect;
    /// <summary>
    /// Child EFF_Weap_01 of the right-hand weapon, the parent for weapon effects and trails;
    /// wEff01_2 is the same child on the left-hand copy.
    /// </summary>
    public Transform wEff01;
    public Transform wEff01_2;
    /// <summary>
    /// Built by initCreateEnemyPoint with one entry per stage set point, in the same order as
    /// currentStage.setPoint and createEnemyPoint.
    /// </summary>
    public GameObject[] setPoints;
    public SetPoint[] spScripts;
    /// <summary>
    /// The player's starting weapon ID after DataLoad.getWeaponLastLvWpID in createPlayer;
    /// breakWeapon never wears this weapon and resetDefaultWeapon re-equips it.
    /// </summary>
    private string newDefaultWpID;
    
	/// <summary>
	/// p holds the player model built in createPlayer; w and w2 hold the right- and left-hand
	/// weapon objects that changeWeapon destroys and replaces.
	/// </summary>
	public GameObject p;
	public GameObject w;
	public GameObject w2;

    protected bool isCreatingAI = false;
    /// <summary>
    /// Enemies spawned so far this run; spawning stops once it reaches stEnemyTotal, which Start
    /// takes from the stage or sets to 999999 when the stage gives none.
    /// </summary>
    public int haveCreatedEnemyCount=0;
    public int stEnemyTotal=0;
    public GameObject playerContainer;
    /// <summary>
    /// Spawn centre per set point, from the SetPointVO create coordinates; enemies are placed on a
    /// circle around it, apart from the set point's own trigger position.
    /// </summary>
    protected Vector3[] createEnemyPoint;
    protected int roundCount = 0;

    /// <summary>
    /// Set when enemyCount falls below enemyLowLimit and cleared at the stage maximum or the spawn
    /// total, so spawning runs in bursts from the low limit up to the high one.
    /// </summary>
    protected bool beginCreateAI = false;
    /// <summary>
    /// FixedUpdate ticks left on the attack and speed boosts from items; computeItemEff sets them
    /// to 500, and FixedUpdate writes back the cloth values when they run out.
    /// </summary>
    protected int atkRaiseTime;
    protected int speedRaiseTime;
    protected bool speedRaised = false;
    protected bool atkRaised = false;
    
    /// <summary>
    /// For each spawned enemy, its slot in the SetPoint's enemies array and the index of that set
    /// point; enemyDie uses both to empty the slot so createEnemies can fill it again.
    /// </summary>
    protected Dictionary<GameObject, int> setPointEnemyIndex = new Dictionary<GameObject, int>();
    protected Dictionary<GameObject, int> setPointIndex = new Dictionary<GameObject, int>();
    
    /// <summary>
    /// Grows by 0.02 per FixedUpdate tick, and only on stages with boss IDs; the HUD shows it as
    /// the time, and setCameraFollowTarget compares against it.
    /// </summary>
    protected float timeCountForBoss = 0F;
    /// <summary>
    /// Weapons lying on the ground: createWeapon stops dropping at three, and a pickup or
    /// refreshDropWeaponPool lowers the count.
    /// </summary>
    private int weaponDropCount = 0;
    /// <summary>
    /// Effect prefabs from weapEffsTemp keyed by object name; weapon data names its effects, trails
    /// and attack effects by these keys, with -L appended for the left-hand version.
    /// </summary>
    private Dictionary<string,GameObject> weaponEffs;
    
    public GameObject[] weapEffsTemp;
    
    /// <summary>
    /// Rises by one about every 2252 FixedUpdate ticks, up to 6; while nowBossCount + 1 is below it
    /// createEnemies makes bosses instead of soldiers, so more bosses can be alive as the run goes
    /// on.
    /// </summary>
    private int bossModeChangeCount = 0;
    private int playTimeCount=0;
    /// <summary>
    /// Bosses alive right now: createBoss adds one and enemyDie removes one.
    /// </summary>
    private int nowBossCount = 0;
    
    /// <summary>
    /// Fractions added to 1 when new enemies are built: upgradePow scales HP and speed,
    /// upgradePowAtk scales attack; enemyDie raises both as bosses die.
    /// </summary>
    private float upgradePow = 0F;
    private float upgradePowAtk=0F;

    private CameraFollow sf;
    /// <summary>
    /// Boss entrance and hurt clips keyed by boss ID, filled in initGame step 16; a null hurt clip
    /// means that boss has no hurt voice.
    /// </summary>
    private Dictionary<string, AudioClip> bossCreateSounds;
    private Dictionary<string, AudioClip> bossHurtSounds;
    private int zoomCount = 0;
    /// <summary>
    /// Restores the time scale and resets Brain's shared state for the next scene; clearParameters
    /// runs inside a try, so an exception there is only logged and the asset unload and garbage
    /// collection still run.
    /// </summary>
    void OnDestroy() {
        if (gameMode != (int)GameMode.Unlimited) {
            Destroy(gameObject); return; 
        }
        Debug.Log("OnDestroy .....Unlimited");
        Time.timeScale = 1;
        try {
            clearParameters();
        }catch(Exception e){
            Debug.LogWarning(e.Message);
        }
        Resources.UnloadUnusedAssets();
       	System.GC.Collect();
    }
	void Awake()
	{
        // Every Unity callback here opens with the same check: in any mode other than Unlimited
        // the object is destroyed and the rest of the method is skipped.
        if (gameMode != (int)GameMode.Unlimited) {
            Destroy(gameObject); return;  
        }		
	}
	void Start()
	{
        if (gameMode != (int)GameMode.Unlimited) {
            Destroy(gameObject); return;
        }
        // Undo any zero time scale left behind by setTimeScalePause.
        Time.timeScale=1;
		
		// Full white ambient light while loading; transferToNewSceneCompeleted replaces it with
		// the stage light.
		RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		if(ac==null){
			ac = GameObject.Find("UICamera").GetComponent<AudioControl>();
		}
		
		ac.initAC();
		
		// isInited holds back Update's game logic until initGame is done; the static transfer flag
		// is cleared because its value outlives the previous instance.
		isInited = true;
		isInitedEZGUIControl = false;
        isTransferToNewScene = false;
        isRestart = false;
        isCreatingBoss = false;
        isCanCreateEnemy = true;
        
        Resources.UnloadUnusedAssets();
        GC.Collect();
        upgradePow = 0F;
        upgradePowAtk = 0F;
        atkRaiseTime = 0;
        speedRaiseTime = 0;
        bossCount = 0;
        weaponDropCount = 0;
        
		
		enemyCount = 0;
        haveCreatedEnemyCount = 0;
		stEnemyTotal = 0;
        timeCountForBoss = 0;
        killBossCount = 0;
        nowBossCount = 0;
		
		// A stage total of zero or less means no practical limit, stored as 999999.
		if(currentStage.stEnemyTotal>0){
			stEnemyTotal=currentStage.stEnemyTotal;
		}else{
			stEnemyTotal=999999;
		}
		
		
		enemyLowLimit = currentStage.stSoldierMin;
		enemyUpLimit = currentStage.stSoldierMax;
		
		dropWeaponID = new List<string>();
		dropWeapons = new List<GameObject>();
		
		
		
        // Rebuilt on each Start because clearParameters sets these collections to null.
        enemyObjID = new List<string>();
        enemyObjs =new List<GameObject>();
        enemyObjMap =new Dictionary<GameObject, string>();
        setPointEnemyIndex = new Dictionary<GameObject, int>();
        setPointIndex = new Dictionary<GameObject, int>();
        
        bossHps = new Dictionary<GameObject, BossHp>();
        enPrefabs = new List<GameObject>();
        enTextures = new List<Texture>();
        bossPrefabs = new List<GameObject>();
        bossTextures = new List<Texture>();
        isBossBig = new Dictionary<GameObject, bool>();
        
        weaponEffs = new Dictionary<string, GameObject>();
        zoomCount = 0;
        lastCameraMoveTime = -10f;
        // Starting at -3 means the test Time.time - lastBossHurtSound > 3 passes for the first
        // boss hit at any time after startup.
        lastBossHurtSound = -3f;
        bossCreateSounds = new Dictionary<string, AudioClip>();
        bossHurtSounds = new Dictionary<string, AudioClip>();
        beginCreateAI = false;
        
        // Controls are hidden and play paused during loading; transferToNewSceneCompeleted shows
        // the panel and unpauses.
        controlPanel.SetActive(false);
        GameStatus.isPause = true;
		
		// The vs field is replaced by its instance, so the Destroy(vs) in
		// transferToNewSceneCompeleted removes the object on screen, not the prefab.
		GameObject vsObj = Instantiate(vs) as GameObject;
        vsObj.transform.parent = generalContainer.transform.FindChild("UI");
        vsObj.transform.localPosition = new Vector3(0,0,0);
        vs = vsObj;
        
		// A looping clip plays on the ES source while loading; transferToNewSceneCompeleted stops
		// it and clears the clip.
		AudioSource audio = ac.getAudioSource("ES");
		audio.clip = eyeAgainstSound;
		audio.loop = true;
		audio.Play();
		
        StartCoroutine(initGame());
		Debug.Log("initing");
	}
	
	void Update () {
        if (gameMode != (int)GameMode.Unlimited) {
            Destroy(gameObject); return; 
        }
        // Runs once, on the first frame after initGame clears isInited.
        if(isInitedEZGUIControl==false && (this.isInited==false)){
			isInitedEZGUIControl=true;
			Debug.Log("Unlimited");
			this.transferToNewSceneCompeleted();
		}
		
		// Nothing below runs until the scene transfer is done, loading has finished, the game is
		// not over and play is not paused.
		if(isTransferToNewScene==false){
			return;
		}
        if (this.isInited) return;
		if (this.isGameFinished) return;
		
		if (GameStatus.isPause) {
			return;
		}
		
		checkGameFinish();
		// Reports gauge spent elsewhere: with lastSuperHp 2 and curSuperHp 0.7, the truncated
		// value 0 is lower, so the HUD loses 2 units and lastSuperHp becomes 0.
		if(((int)Brain.curSuperHp)<lastSuperHp){
			gameDataUpdate.SubSuperHp(lastSuperHp-(int)Brain.curSuperHp);
			lastSuperHp=(int)Brain.curSuperHp;
		}
		// The HUD time is the whole seconds of timeCountForBoss.
		gameDataUpdate.TimeNum((int)timeCountForBoss);
	}
	


	void FixedUpdate () {
        if (gameMode != (int)GameMode.Unlimited) {
            Destroy(gameObject); return; 
        }
        if(isTransferToNewScene==false){
			return;
		}
		
		
		if (GameStatus.isPause) {
			return;
		}
		
		// Boost countdowns: after 500 ticks, 10 s at a 0.02 s step, the cloth's base attack or
		// speed is written back and the flag cleared.
		if(atkRaised){
			if(atkRaiseTime>0){
				atkRaiseTime--;
			}else{
				pcScript.editAtk(GameData.clothes[currentCharacter.clothID].clothAtk);
				atkRaised=false;
			}
		}
		
		if(speedRaised){
			if(speedRaiseTime>0){
				speedRaiseTime--;
			}else{
				pcScript.editSpeed(GameData.clothes[currentCharacter.clothID].clothSpeed);
				speedRaised=false;
			}
		}
		
        // bossCount steps each time timeCountForBoss passes the next multiple of 30, becoming 1
        // just past 30 and 2 just past 60.
        if(currentStage.stBossID.Length>0){
            if((timeCountForBoss>30*(bossCount+1))&&(timeCountForBoss>0)){
                bossCount++;
            }
            timeCountForBoss+=0.02F;
        }
        
        // Spawning turns on below the stage minimum and off at the stage maximum or once the spawn
        // total is reached.
        if(enemyCount<enemyLowLimit){
			beginCreateAI=true;
		}
		
		if(enemyCount>=currentStage.stSoldierMax||haveCreatedEnemyCount>=stEnemyTotal){
			beginCreateAI=false;
		}
		
        // isCanCreateEnemy stays false until the running createEnemies coroutine ends, so at most
        // one round runs at a time, each starting with a 0.5 s wait.
        if (isCanCreateEnemy) {
            StartCoroutine(createEnemies()); 
        }
        
        
		#region change Boss mode
		// From its initial 0, playTimeCount goes to -1, then bossModeChangeCount rises and the
		// counter restarts at 2250; the first rise comes on the second tick and each later one
		// takes 2252 ticks, about 45 s at 0.02 s, stopping at 6.
		if(bossModeChangeCount<6){
			if(playTimeCount<0){
				bossModeChangeCount++;
				playTimeCount=2250;
			}else{
				playTimeCount--;
        }
		}
		#endregion
    }
	
	/// <summary>
	/// init the game database and the
	/// level map system
	/// </summary>
	/// <returns>The game.</returns>
	private IEnumerator initGame(){
		// Each pass of the loop yields once and then runs one step, so loading spreads over about
		// 18 frames plus extra yields per prefab in steps 15 and 16; later steps rely on earlier
		// ones, such as step 6 needing the set points from step 4.
		int step=0;
	
		string pn = "";
		while(step<18){
			yield return step;
			if(step==0){
                sf = mainCam.GetComponent<CameraFollow>();
                sf.initTargetTemp();
                playerContainer = GameObject.Find("PlayerContainer");
				step++;
				continue;
			}
			
			if(step==1){
				currentStage.stageLight= DataLoad.getLight(currentStage.stagePrefabID);
				step++;
				continue;
			}
			
			if(step==2){
				currentStage.setPoint=DataLoad.getSetPointVOs(currentStage.stagePrefabID);
				step++;
				continue;
			}
			
			if(step==3){
				// Scene04 gets no camera effect, so getCamEffect is never asked for it.
				if(!"Scene04".Equals(currentStage.stagePrefabID)){
				GameObject camEffObj = Instantiate( Resources.Load("CamEff/"+getCamEffect(currentStage.stagePrefabID))  ) as GameObject;
				camEffObj.transform.parent = mainCam.transform;
				camEffObj.transform.localPosition = new Vector3(0,0,0);
				camEffObj.transform.localRotation = new Quaternion(0,0,0,0);
				}
                step++;
				continue;
			}
			
			if(step==4){
				initCreateEnemyPoint();
				step++;
				continue;	
			}
			if(step==5){
                // Keys are object names, which weapon data uses to refer to effects; a duplicate
                // name makes Add throw.
                foreach(GameObject obj in weapEffsTemp){
                    weaponEffs.Add(obj.name,obj);
                }
				weapEffsTemp = null;
				step++;
				continue;	
			}
			
			if(step==6){
				initPlayerPosition();
				step++;
				continue;
			}
			
			if(step==7){
				BMG = (Resources.Load("BGM/"+getSceneBGMName(currentStage.stagePrefabID) )) as AudioClip;

				// pn is the voice name for the player's cloth group; steps 8 to 12 build their
				// clip paths from it.
				ClothVO cloth = GameData.clothes[currentCharacter.clothID];
				pn = getPlayerIconName(cloth.clothPrefabID);
				step++;
				continue;
			}
			
			if(step==8){
				playerVocalEnter = (Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_ENTER))  as AudioClip;
				step++;
				continue;
			}
			if(step==9){
				playerVocalHurt =   (Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_HURT))  as AudioClip;
				step++;
				continue;
			}
			if(step==10){
				playerVocalLose =   (Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_LOSE))  as AudioClip;
				step++;
				continue;
			}
			
			if(step==11){
				playerVocalSkill =   (Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_SKILL))  as AudioClip;
				step++;
				continue;
			}
			
			if(step==12){
				playerVocalWin =    (Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_WIN))  as AudioClip;
				step++;
				continue;
			}
			
			if(step==13){            
				step++;
				continue;
			}
			
			if(step==14){
				// Needs playerContainer from step 0, weaponEffs from step 5 and the player
				// position from step 6.
				createPlayer();
				step++;
				continue;
			}
			if(step==15){
				
				for(int i=0;i<currentStage.stSoldierID.Length;i++){
					string enID = currentStage.stSoldierID[i];
					EnemyVO enVO=GameData.enemies[enID];
					enPrefabs.Add((Resources.Load("Character/"+enVO.enID)) as GameObject);
					yield return step;
				}
				step++;
				continue;
			}
			if(step==16){
				// bossPrefabs gets one entry per stBossID entry even when an ID repeats, keeping
				// the indices aligned, while the sound dictionaries load each ID only once.
				for(int i=0;i<currentStage.stBossID.Length;i++){
					string bossID = currentStage.stBossID[i];
					EnemyVO bossVO=GameData.enemies[bossID];
					bossPrefabs.Add((Resources.Load("Character/"+bossVO.enID)) as GameObject);
                   
                    if(!bossCreateSounds.ContainsKey(bossID)){
                        // A boss in the player's own cloth group reuses the player's entrance and
                        // hurt voices already loaded; other named bosses load their own clips, and
                        // the rest get the generic warning sound and no hurt voice.
                        if (checkIsTheSameSoundAsPlayer(bossID, GameData.clothes[currentCharacter.clothID].clothPrefabID))
                        {
                            bossCreateSounds.Add(bossID, playerVocalEnter);
                            bossHurtSounds.Add(bossID, playerVocalHurt);
                        }
                        else
                        {
                            string name = getBossCreateSoundName(bossID);
                            if (name != null)
                            {
                                yield return step;
                                bossCreateSounds.Add(bossID, (Resources.Load(name + PLAYER_STATUS_ENTER)) as AudioClip);
                                yield return step;
                                yield return step;
                                bossHurtSounds.Add(bossID, (Resources.Load(name + PLAYER_STATUS_HURT)) as AudioClip);
                            }
                            else
                            {
                                bossCreateSounds.Add(bossID, bossWarnningSound);
                                bossHurtSounds.Add(bossID, null);
                            }
                        }
                       
                       
                    }
					yield return step;
				}
				step++;
				continue;
			}
			if(step==17){
				GC.Collect();
				step++;
				continue;
			}
		}

		// After loading: the entrance voice, the hins object under UI, then a 6 s wait before
		// isInited turns false and Update may start the game.
		ac.getAudioSource("PV").PlayOneShot(playerVocalEnter);
        GameObject hinsObj = Instantiate(hins) as GameObject;
        hinsObj.transform.parent = GameObject.Find("UI").transform;
        hinsObj.transform.localPosition = new Vector3(0, 0, 0);
        hinsObj = null;
        hins = null;
        yield return new WaitForSeconds(6);
        isInited = false;
        Debug.Log("init finish");
	}
	
	/// <summary>
	/// Resets this instance's fields and the shared Brain statics, and drops object references; on
	/// a restart the stage and character are kept but the weapon goes back to the cloth's default,
	/// otherwise both are set to null.
	/// </summary>
	protected void clearParameters(){
        nowBossCount = 0;
        
        weaponEffs = null;
		bossCount=0;
        newDefaultWpID = null;
        killBossCount = 0;
        isBossBig = null;
        bossHps = null;
        enPrefabs=null;
        sf = null;
        zoomCount = 0;
        lastCameraMoveTime = -10f;
        lastBossHurtSound = -3f;
        bossCreateSounds = null;
        bossHurtSounds = null;
        timeCountForBoss = 0F;
		isFinishTarget = false;
		isGameFinished = false;
		isCreatingBoss=false;
		
		GameStatus.isPause = false;
		atkRaised=false;
		speedRaised=false;
        isCanCreateEnemy = true;
		
		speedRaiseTime=0;
		atkRaiseTime=0;
		
		pcScript=null;
		beginCreateAI=false;

       
       
        setPointEnemyIndex.Clear();
        setPointIndex.Clear();
        setPointIndex = null;
        setPointEnemyIndex = null;
        
        
		haveCreatedEnemyCount=0;
        stEnemyTotal = 0;
        starCount = 0;
        // curSuperHp is static on Brain, so without this reset its value would carry into the next
        // run.
        Brain.curSuperHp = 0.0F;
		lastSuperHp = 0;
        upgradePow = 0F;
        upgradePowAtk = 0F;
		
		
        if (!isRestart)
        {
            Debug.Log("is not Restart!");
            currentCharacter = null;
            currentStage = null;
        }
        else
        {
            currentCharacter.weaponID = GameData.clothes[currentCharacter.clothID].defaultWeaponID;
        }

		enemyCount=0;
		
		attackEffect = null;
		
		createEnemyPoint = null;
		
		wEff01 = null;
        wEff01_2 = null;
		
		
		w2 = null;
        weaponTails2 = null;
        weaponTails = null;
		w = null;
		
		playerContainer=null;
		p=null;
		
		isCreatingAI = false;
		
		isInited = true;
		
		dropWeapons = null;
		dropWeaponID = null;
		enemyObjID = null;
		enemyObjs = null;
		enemyObjMap = null; 
		
		
		isRestart = false;
	}

	/// <summary>
	/// Builds one trigger object per stage set point under generalContainer with a kinematic,
	/// gravity-free Rigidbody, since Unity sends trigger messages only when one collider has a
	/// Rigidbody; the sphere radius is twice the set point width, so width 100 gives 200. Each
	/// SetPoint starts in Hold state with the stage total for that point.
	/// </summary>
	private void initCreateEnemyPoint(){
		createEnemyPoint = new Vector3[currentStage.setPoint.Length];
		setPoints = new GameObject[currentStage.setPoint.Length];
		spScripts = new SetPoint[currentStage.setPoint.Length];
		for(int i=0;i<createEnemyPoint.Length;i++){
			
			SetPointVO vo = currentStage.setPoint[i];
			createEnemyPoint[i]=new Vector3(vo.createX,vo.createY,vo.createZ);
			GameObject setPointObj = new GameObject("SetPoint"+i);
			setPointObj.transform.parent=generalContainer.transform;
			setPointObj.transform.position=new Vector3(vo.x,vo.y,vo.z);
			setPointObj.AddComponent("Rigidbody");
			setPointObj.AddComponent("SphereCollider");
			setPointObj.AddComponent("SetPoint");
			SetPoint spScript = setPointObj.GetComponent("SetPoint") as SetPoint;
			spScript.init(i,(int)SetPoint.setPointStateEnum.Hold,currentStage.setPoint[i].total);
			setPointObj.rigidbody.isKinematic=true;
			setPointObj.rigidbody.useGravity=false;
			setPointObj.collider.isTrigger=true;
			SphereCollider col = setPointObj.collider as SphereCollider;
			col.radius=vo.width*2;
			setPoints[i]=setPointObj;
			spScripts[i] = spScript;
		}
	}
	
	/// <summary>
	/// Called from Update once loading ends: sets the static flag that unlocks Update and
	/// FixedUpdate, unpauses, applies the stage light, removes the loading screen and starts the
	/// HUD and music.
	/// </summary>
	public override void transferToNewSceneCompeleted(){
		isTransferToNewScene=true;
		GameStatus.isPause = false;
		mainCam.enabled = true;
        currentStage.stageLight=DataLoad.getLight(currentStage.stagePrefabID);
        // Stage light channels run 0 to 255 and are scaled to Unity's 0 to 1 range, so R 128
        // becomes about 0.502.
        RenderSettings.ambientLight = new Color(currentStage.stageLight.R / 255.0f, currentStage.stageLight.G / 255.0f, currentStage.stageLight.B / 255.0f, currentStage.stageLight.A / 255.0f);
		
		AudioSource audio = ac.getAudioSource("ES");
		audio.Stop();
		audio.clip = null;
		audio.loop = false;
		Destroy(vs);
		
        
        controlPanel.SetActive(true);
		gameDataUpdate.init();
		
		ClothVO cVO = GameData.clothes[currentCharacter.clothID];
        gameDataUpdate.CreatePlayerIcon(getPlayerIcon(cVO.clothPrefabID));
		// Cloth and weapon levels are the last character of their names parsed as an int, so those
		// names must end in a digit; a name ending in 3 gives level 3.
		string cLevel = cVO.clothName.Substring(cVO.clothName.Length - 1);
		gameDataUpdate.PlayerLevelNum(int.Parse(cLevel));
		WeaponVO wVO = GameData.weapons[currentCharacter.weaponID];
        string wLevel = wVO.wpName.Substring(wVO.wpName.Length - 1);
		gameDataUpdate.ChangeWeaponIcon(getWeaponIcon(wVO.weaponPrefabID),int.Parse(wLevel));
		gameDataUpdate.PointsNum(0);
        GameUIDataUpdate.gameTime = currentStage.stTime;
		gameDataUpdate.countTimeBegin();
		// The HUD's maximum player HP is a third of cloth HP, so 300 gives 100.
		gameDataUpdate.maxPHp = cVO.clothHp*1F/3F;
		
		ac.getAudioSource("BGM").clip = BMG;
		ac.getAudioSource("BGM").Play();
		ac.getAudioSource("BGM").loop = true;
	}
	
	public override void resetGeneralContainer(){
		generalContainer = null;
	}
	
	/// <summary>
	/// One spawn round: after 0.5 s, if spawning is on, it finds the first set point not in Attack
	/// state that has an empty slot, picks one random soldier type and fills slots from a random
	/// start to the end of that point's array. If no set point has room, spawning turns off until
	/// FixedUpdate sees enemyCount below the low limit again.
	/// </summary>
	private IEnumerator createEnemies(){
        isCanCreateEnemy = false;
		yield return new WaitForSeconds(0.5F);
		if(beginCreateAI==true && haveCreatedEnemyCount<stEnemyTotal){
				isCreatingAI = true;
			Vector3 pos = createEnemyPoint[0];
				int currentEnemyPointIndex=0;
			
				// The loop ends at the index of the first usable set point, or at spScripts.Length
				// when none qualifies.
				for(currentEnemyPointIndex=0;currentEnemyPointIndex<spScripts.Length;currentEnemyPointIndex++){
					bool isBreak=false;
					if(spScripts[currentEnemyPointIndex].GetSetPointState()==(int)SetPoint.setPointStateEnum.Attack){
						continue;
					}
					
					for(int j=0;j<spScripts[currentEnemyPointIndex].enemies.Length;j++){
						if(spScripts[currentEnemyPointIndex].enemies[j]==null){
							isBreak=true;
							break;
						}
					}
					
					if(isBreak){
						break;
					}
					
				}
				
				if(currentEnemyPointIndex<spScripts.Length){
					pos=createEnemyPoint[currentEnemyPointIndex];
					int indexOfEvo=0;
					string enVOId = randomID(currentStage.stSoldierID,out indexOfEvo);
					// randomID gives -1 and null when the stage lists no soldiers, in which case
					// nothing spawns.
					if(indexOfEvo!=-1 && enVOId!=null && !"".Equals(enVOId)){
						int enemyPointEnemyTotal = spScripts[currentEnemyPointIndex].enemies.Length;
						// Slots sit on a circle around the spawn centre: with 4 slots and width
						// 100 the radius is 50 and the step is 90 degrees, so slot 0 lands 50
						// units along +z and slot 1 50 units along +x.
						float radius = currentStage.setPoint[currentEnemyPointIndex].width-50;
						float angle = 2 * Mathf.PI/enemyPointEnemyTotal;
						// Starting at a random slot fills only the tail of the array in this
						// round, so a start of 2 out of 4 covers slots 2 and 3; WaitAndBuild skips
						// any slot that is still taken.
						for(int i=UnityEngine.Random.Range(0,enemyPointEnemyTotal);i<enemyPointEnemyTotal;i++){
							// This check sees enemyCount before the delayed spawns have landed,
							// which is why WaitAndBuild checks the cap again.
							if(enemyCount>=enemyUpLimit){
								break;
							}
							// While nowBossCount + 1 is below bossModeChangeCount the slot gets a
							// boss: with bossModeChangeCount 3 and one boss alive, 2 < 3, so
							// createBoss runs; otherwise a soldier is built after i seconds.
							if(nowBossCount+1>=this.bossModeChangeCount){
								EnemyVO evo = GameData.enemies[enVOId];
								GameObject currentEnemy = enPrefabs[indexOfEvo];
								Texture enTex = null;
								StartCoroutine(WaitAndBuild(pos, i, currentEnemyPointIndex, currentEnemy, evo.enID, enTex, angle, radius, 1F, evo.enAtkArea));
							}else{
								StartCoroutine(createBoss(1F, i));
							}
						}
					}
				}else{
					beginCreateAI=false;
				}
				isCreatingAI = false;
		}
        isCanCreateEnemy = true;
	}
	
	/// <summary>
	/// Waits lazyTime * i seconds, so slot i of a round spawns i seconds in, then builds only if
	/// the slot is still empty, the player container exists and the cap allows, and records the
	/// slot and set point index for enemyDie.
	/// </summary>
	private IEnumerator WaitAndBuild(Vector3 pos, int i, int currentEnemyPointIndex, GameObject currentEnemy, string enID, Texture enTex, float angle, float radius, float lazyTime, int atkDistance){
		yield return new WaitForSeconds(lazyTime*i);
		if(spScripts[currentEnemyPointIndex].enemies[i]==null && playerContainer!=null && enemyCount<enemyUpLimit){
			Vector3 posNew = new Vector3(pos.x,pos.y,pos.z);
			posNew.x=pos.x+UnityEngine.Mathf.Sin(angle*i)*radius;
			posNew.z=pos.z+UnityEngine.Mathf.Cos(angle*i)*radius;
			GameObject en = createEnemy(posNew, spScripts[currentEnemyPointIndex], i, currentEnemy, enID, enTex, atkDistance);
			setPointEnemyIndex.Add(en,i);
			setPointIndex.Add(en,currentEnemyPointIndex);
		}
	}
	
    /// <summary>
    /// Waits like WaitAndBuild, then places at most one boss in the first empty slot of the first
    /// set point not in Attack state. It spawns nothing when the stage has no bosses, when a
    /// delayed call finds the cap reached, or when the boss quota is already met.
    /// </summary>
    private IEnumerator createBoss(float lazyTime,int i) {
        if (lazyTime > 0)
        {
            yield return new WaitForSeconds(lazyTime * i);
        }
        isCreatingBoss = true;
        bool canCreateBoss = true;
        if (currentStage.stBossID.Length == 0) {
            canCreateBoss=false;
        }
        if (lazyTime>0&&enemyCount >= enemyUpLimit)
        {
            canCreateBoss = false;
        }
        int currentEnemyPointIndex =  0;
        for (; currentEnemyPointIndex < spScripts.Length&&canCreateBoss; currentEnemyPointIndex++)
        {
            bool isBreak = false;
            if (spScripts[currentEnemyPointIndex].GetSetPointState() == (int)SetPoint.setPointStateEnum.Attack)
            {
                continue;
            }

            for (int j = 0; j < spScripts[currentEnemyPointIndex].enemies.Length; j++)
            {
                if (spScripts[currentEnemyPointIndex].enemies[j] == null)
                {
                    isBreak = true;
                    // Another boss may have been created during the wait, so the quota is checked
                    // again here.
                    if (nowBossCount + 1 >= this.bossModeChangeCount) 
                    {
                        break;
                    }
                    
                    Vector3 pos = createEnemyPoint[currentEnemyPointIndex];
                    SetPoint spScript = spScripts[currentEnemyPointIndex];
        
                    // Next's upper bound is exclusive: before bossModeChangeCount reaches 6 the
                    // last stBossID is left out, so with three IDs only 0 and 1 come up; at 6 all
                    // three can. With one ID, Next(0, 0) returns 0.
                    System.Random rd = new System.Random();
                    int rdResult = 0; 
                    if(bossModeChangeCount==6){
                        rdResult=rd.Next(0, currentStage.stBossID.Length);
                    }else{
                        rdResult=rd.Next(0, currentStage.stBossID.Length - 1);
                    }
                    
                    
                    if (rdResult >= currentStage.stBossID.Length)
                    {
                        rdResult = currentStage.stBossID.Length - 1;
                    }
                    
                    
                    
                    string key = currentStage.stBossID[rdResult];
                    EnemyVO evo = GameData.enemies[key];
            
                    GameObject boss = (GameObject)Instantiate(bossPrefabs[rdResult]);
                    boss.transform.parent = generalContainer.transform;
                    GameObject enemyModel = boss.transform.FindChild("Boss").gameObject;
                    Transform mtTransform = enemyModel.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
                    // The boss spawns 50 units off the spawn centre toward -x and +z, at height 3.
                    pos.x = pos.x - 50;
                    pos.z = pos.z + 50;
                    pos.y = 3;
                    boss.transform.position = pos;
                    boss.transform.rotation = new Quaternion(0, 180, 0, 0);
            
            
                    EnemyControl ec = (EnemyControl)boss.GetComponent("EnemyControl");
                    ec.player = playerContainer;
                    GameObject enemyVision = boss.transform.FindChild("DirenVision").gameObject;
                    if (GameData.enemies[key].enWeapAct == 4)
                    {
                        ec.bulletPrefab = bullet;
                        ec.SetIsUseRangeWeapon(true);
                    }
                    EnemyVision ev = (EnemyVision)enemyVision.GetComponent("EnemyVision");

                    ev.player = playerContainer;
                    ev.enemyMain = boss;
                    ev.enemyModel = enemyModel;
                    ev.distance = evo.enAtkArea;
                    ec.enemyModel = enemyModel;
                    ec.brain = this.gameObject;
                    ec.bScript = this;
                    if (spScript.GetSetPointState() == (int)SetPoint.setPointStateEnum.Hold)
                    {
                        ec.init(pos, 6);
                    }
                    else
                    {
                        ec.init(pos, 0);
                    }
                    // HP and speed scale by 1 + upgradePow and attack by 1 + upgradePowAtk, so
                    // enHp 1000 with upgradePow 0.4 gives 1400; the HP bar below gets the same
                    // maximum.
                    ec.initAttackSystem((int)(evo.enHp*(1+upgradePow)),  (int)(evo.enHp * (1 + upgradePow)), (int)evo.enAtkRate, evo.enAtkAniSpd,(int)(evo.enSpeed * (1 + upgradePow)), (int)(evo.enAtk * (1 + upgradePowAtk)));//boss
                    // Registered like a soldier in createEnemy, plus its HP bar and growth flag,
                    // so enemyDie and enemyHurt can find it.
                    spScript.enemies[j] = boss;
                    GameObject bornEffObj = Instantiate(bornEff) as GameObject;
                    bornEffObj.transform.parent = boss.transform;
                    bornEffObj.transform.localPosition = new Vector3(0, 0, 0);
                    enemyObjMap.Add(boss, key);
                    enemyCount++;
                    haveCreatedEnemyCount++;
                    gameDataUpdate.CreateTipIcon(boss, 1);
                    BossHp hpScript = gameDataUpdate.CreateBossHp(boss, getBossNameId(evo.enID));
                    hpScript.SetBossMaxHp((int)(evo.enHp * (1 + upgradePow)));
                    bossHps.Add(boss, hpScript);
                    isBossBig.Add(boss, false);
                    setPointEnemyIndex.Add(boss, j);
                    setPointIndex.Add(boss, currentEnemyPointIndex);
                    nowBossCount++;
                   
                    // initGame step 16 adds a bossCreateSounds entry for every stBossID, so this
                    // key lookup finds one.
                    StartCoroutine(setCameraFollowTarget(boss.transform, bossCreateSounds[key]));
                    
                    break;
                }
            }
           

            if (isBreak)
            {
                break;
            }
            
        }
        isCreatingBoss = false;
    }
	
	
	/// <summary>
	/// Instantiates a soldier at the given position, wires its control and vision components to the
	/// player container and this brain, scales its stats by the upgrade multipliers and registers
	/// it in the slot, enemyObjMap, the counters and the HUD tip icons with type 0.
	/// </summary>
	private GameObject createEnemy(Vector3 position,SetPoint spScript,  int i, GameObject key, string enID, Texture enTexture, int atkDistance){
		Quaternion q = new Quaternion(0, 0, 0, 0);
		
		GameObject enemy = (GameObject)Instantiate(key, position, q);
		
		Debug.Log("enemy::"+enemy);
		
		enemy.transform.parent=generalContainer.transform;
		EnemyControl enemyControl = (EnemyControl)enemy.GetComponent("EnemyControl");
		enemyControl.player=playerContainer;
		
		GameObject enemyModel = enemy.transform.FindChild("DiRen").gameObject;
		GameObject enemyVision = enemy.transform.FindChild("DirenVision").gameObject;
		EnemyVision enemyV = (EnemyVision)enemyVision.GetComponent("EnemyVision");
		enemyV.player=playerContainer;
		enemyV.enemyMain=enemy;
		enemyV.enemyModel = enemyModel;
		enemyV.distance=atkDistance;
		if(!"TEX_CHAR_ZABING".Equals(GameData.enemies[enID].enTextureID)){
			Transform mtTransform = enemyModel.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
		}
		
		enemyControl.enemyModel = enemyModel;
		enemyControl.brain = this.gameObject;
		enemyControl.bScript = this;
		
		// Weapon action 4 marks a ranged enemy, which fires the shared bullet prefab.
		if(GameData.enemies[enID].enWeapAct==4){
			enemyControl.bulletPrefab = bullet;
			enemyControl.SetIsUseRangeWeapon(true);
		}
		
		if(spScript.GetSetPointState()==(int)SetPoint.setPointStateEnum.Hold){
			enemyControl.init(position,6);
		}else{
			enemyControl.init(position,0);
		}
		bool isBig = false;
		// stSoldierBig is a percent chance of a big soldier: 1.8 times the size and twice the
		// vision distance.
		if(isBigOrDrop(currentStage.stSoldierBig)){
		 	enemy.transform.localScale = new Vector3(1.8F,1.8F,1.8F);
			enemyV.distance=enemyV.distance*2;
			isBig = true;
		}
		
		EnemyVO evo = GameData.enemies[enID];
		
		if(isBig){
			enemyControl.initAttackSystem((int)(evo.enHp*(1+upgradePow)), (int)(evo.enHp * (1 + upgradePow)), (int)evo.enAtkRate, evo.enAtkAniSpd, (int)(evo.enSpeed * (1 + upgradePow)), (int)(evo.enAtk * (1 + upgradePowAtk)));
		}else{
			enemyControl.initAttackSystem((int)(evo.enHp*(1+upgradePow)), (int)(evo.enHp * (1 + upgradePow)), (int)evo.enAtkRate, evo.enAtkAniSpd, (int)(evo.enSpeed * (1 + upgradePow)), (int)(evo.enAtk * (1 + upgradePowAtk)));
		}
		
		spScript.enemies[i]=enemy;
		GameObject bornEffObj = Instantiate(bornEff) as GameObject;
		bornEffObj.transform.parent = enemy.transform;
		bornEffObj.transform.localPosition = new Vector3(0,0,0);
		enemyObjMap.Add(enemy,enID);
		enemyCount++;
		haveCreatedEnemyCount++;
		gameDataUpdate.CreateTipIcon(enemy,0);
        return enemy;
	}
	
	/// <summary>
	/// Builds the player from the current cloth and weapon: the model goes into playerContainer,
	/// whose PlayerControl becomes pcScript, and the weapon goes in the right hand, with a second
	/// copy in the left hand for the DouRen type.
	/// </summary>
	private void createPlayer(){
        ClothVO cVO = GameData.clothes[currentCharacter.clothID];
        string pAniName = getPlayerSkillAniName(cVO.clothPrefabID);
        GameObject player = Instantiate(Resources.Load("Character/"+ cVO.clothPrefabID)) as GameObject;
        player.name=currentCharacter.clothID;
        player.tag = "Player";
        Transform mtTransform = player.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
		mtTransform.gameObject.renderer.material.mainTexture = Resources.Load("Texture/"+cVO.clothTextureID) as Texture;
		p = player;
        if (player.GetComponent("Animation") == null)
        {
            player.AddComponent("Animation");
        }
        // The skill clip is copied from this object's own Animation onto the player model, which
        // gets an Animation component first if it has none.
        player.animation.AddClip(base.animation.GetClip(pAniName), pAniName);
		bindPlayerToContainer(player,playerContainer);
        SkillControl sk = playerContainer.GetComponent("SkillControl") as SkillControl;
        if (sk != null)
        {
            sk.playerModel = player;
        }

		
		// The starting weapon is swapped for its last-level ID and kept as newDefaultWpID for
		// breakWeapon and resetDefaultWeapon.
		newDefaultWpID = DataLoad.getWeaponLastLvWpID(currentCharacter.weaponID);
		currentCharacter.weaponID=newDefaultWpID;
		WeaponVO wVO = GameData.weapons[currentCharacter.weaponID];
		GameObject weapon = Instantiate(Resources.Load("Weapon/"+wVO.weaponPrefabID)) as GameObject;
		weapon.transform.parent=getModelRightHandWeap(player);
		weapon.transform.localPosition = new Vector3(0,0,0);
		weapon.transform.localRotation = new Quaternion(0,0,0,0);
		this.w = weapon;
		weapon.collider.enabled = true;
		wEff01 = weapon.transform.FindChild("EFF_Weap_01");
		// Effects, trails and attack effects are looked up by name in weaponEffs, filled in
		// initGame step 5; a name missing from it throws.
		if(GameData.weapons[wVO.wpID].weaponEffect!=null && !"".Equals(GameData.weapons[wVO.wpID].weaponEffect)){
			GameObject eff01 = Instantiate(this.weaponEffs[GameData.weapons[wVO.wpID].weaponEffect]) as GameObject;
			eff01.transform.parent = wEff01;
			eff01.transform.localPosition = new Vector3(0,0,0);
			eff01.transform.localRotation = new Quaternion(0,0,0,0);
			
		}
		if(GameData.weapons[wVO.wpID].weaponTail!=null && !"".Equals(GameData.weapons[wVO.wpID].weaponTail)){
			this.weaponTails = weaponEffs[GameData.weapons[wVO.wpID].weaponTail];
			if(wVO.weaponType==WeaponControl.DouRen){
				this.weaponTails2 = weaponEffs[GameData.weapons[wVO.wpID].weaponTail+"-L"];
			}
		}
		
		if(GameData.weapons[wVO.wpID].attackEffect!=null && GameData.weapons[wVO.wpID].attackEffect.Length>0){
			this.attackEffect = new GameObject[GameData.weapons[wVO.wpID].attackEffect.Length];
			for(int i=0;i<GameData.weapons[wVO.wpID].attackEffect.Length;i++){
				string key = GameData.weapons[wVO.wpID].attackEffect[i];
				
				if("".Equals(key)){
					attackEffect[i]=null;
				}else{
					attackEffect[i] = weaponEffs[key];
				}
				
			}
		}
		
		
		PlayerWeapon pw = weapon.GetComponent("PlayerWeapon") as PlayerWeapon;
		pw.playerContainer = playerContainer;
		
		pw.PackUpWeapon(true);
		pw.brain = this.gameObject;
		pw.bScript = this;
		// pcScript only holds the container's PlayerControl after bindPlayerToContainer above.
		this.pcScript.InitSkillAni(pAniName);
		pcScript.initCloth(cVO.clothName,cVO.clothID,cVO.clothHp,cVO.clothHp,cVO.clothSpeed,
		                   cVO.clothAtk,cVO.clothAtkRate,cVO.clothSkill,cVO.clothSkillCoefficient,
		                   cVO.defaultWeaponID);
		pcScript.bulletPrefab = bullet;
		pw.pcScript = pcScript;
		
		pw.WeaponInit(GameData.commondAniNames[wVO.weaponType][0],
		                   GameData.commondAniNames[wVO.weaponType][1],
		                   GameData.commondAniNames[wVO.weaponType][2],
		                   GameData.atkAniNames[wVO.weaponType],
		                   GameData.commondAniNames[wVO.weaponType][4],
		                   animation);
		pw.InitAttackSystem(wVO.wpChAtk,
		                          getIsControlMovingInAttack(wVO.weaponType),
		                          getIsMovingAttack(wVO.weaponType),
		                          getFrameForAttackMove(wVO.weaponType),
		                          getAttackMovementDir(wVO.weaponType),
		                          getAttackMovementSpeed(wVO.weaponType),
		                          getIsAttackByFrame(wVO.weaponType),
		                          getFrameForAttack(wVO.weaponType),
		                          this.IsUseRangedWeapon(wVO.weaponType),
		                          getAtkType(wVO.weaponType),
		                          getIsShake(wVO.weaponType)
		                          );
		if(wVO.weaponType==WeaponControl.DouRen){
			GameObject weapon2 = null;
			// wp45 has a separate left-hand prefab with -L appended; other dual weapons reuse the
			// same prefab.
			if("wp45".Equals(wVO.weaponPrefabID)){
				weapon2 = Instantiate(Resources.Load("Weapon/"+wVO.weaponPrefabID+"-L")) as GameObject;
			}else{
				weapon2 = Instantiate(Resources.Load("Weapon/"+wVO.weaponPrefabID)) as GameObject;
			}
			
			weapon2.transform.parent=getModelLeftHandWeap(player);
			weapon2.transform.localPosition = new Vector3(0,0,0);
			weapon2.transform.localRotation = new Quaternion(0,0,0,0);
			this.w2 = weapon2;
			if(GameData.weapons[wVO.wpID].weaponEffect!=null && !"".Equals(GameData.weapons[wVO.wpID].weaponEffect)){
				GameObject eff02 = Instantiate(weaponEffs[GameData.weapons[wVO.wpID].weaponEffect+"-L"]) as GameObject;
				wEff01_2 = weapon2.transform.FindChild("EFF_Weap_01");
				eff02.transform.parent = wEff01_2;
				eff02.transform.localPosition = new Vector3(0,0,0);
				eff02.transform.localRotation = new Quaternion(0,0,0,0);
				
			}
			
            
            PlayerWeapon pw2 = weapon2.GetComponent("PlayerWeapon") as PlayerWeapon;
			pw2.playerContainer = playerContainer;
			
			pw2.PackUpWeapon(true);
			pw2.brain = this.gameObject;
			pw2.bScript = this;
			pw2.pcScript = pcScript;
		}
		
        GameObject bornEffObj = Instantiate(bornEff) as GameObject;
        bornEffObj.transform.parent = playerContainer.transform;
        bornEffObj.transform.localPosition = new Vector3(0, 0, 0);
		
		GameObject playerPointerEff01 = Instantiate(playerPointerEff) as GameObject;
		playerPointerEff01.transform.parent = getModelFoot(player);
		playerPointerEff01.transform.localPosition = new Vector3(0,0,0);
		// These prefab fields are nulled after their one use, so createPlayer can run only once
		// per instance.
		playerPointerEff=null;
		
        GameObject shadow01 = Instantiate(playerShadow) as GameObject;
        shadow01.transform.parent = getModelFoot(player);
        shadow01.transform.localPosition = new Vector3(0, 0, 0);
		playerShadow=null;
		
		
		GameObject walkEff01 = Instantiate(playerWalkEff) as GameObject;
		walkEff01.transform.parent = getModelFoot(player);
		walkEff01.transform.localPosition = new Vector3(0,0,0);
		walkEff01.transform.localRotation = new Quaternion(0,0,0,0);
		walkEff01.SetActive(false);
		pcScript.WalkEff = walkEff01;
		playerWalkEff=null;
		
		// setHitSoundType puts the weapon hit clip on the AS source, then setSkillHitSoundType
		// puts the skill clip on EIS and leaves the hitSound field pointing at that clip.
		setHitSoundType(wVO.weaponPrefabID);

        pcScript.InitHit();
		
		setSkillHitSoundType(cVO.clothPrefabID);
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Parents the model at the container's origin and takes pcScript from the container's
	/// PlayerControl, which the rest of createPlayer and the weapon methods rely on.
	/// </summary>
	protected void bindPlayerToContainer(GameObject player,GameObject container){
		player.transform.parent = container.transform;
		player.transform.localPosition = new Vector3(0, 0, 0);
		player.transform.localRotation = new Quaternion(0, 0, 0, 0);
		pcScript = (PlayerControl)container.GetComponent("PlayerControl");
		pcScript.model = player;
		pcScript.brain = this;
	}

	protected void bindPartsToModel(GameObject part,Transform position){
		part.transform.parent = position;
		part.transform.localPosition = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// These lookups follow fixed bone paths; Transform.FindChild returns null for a missing child,
	/// so a model without the path throws on the next call in the chain.
	/// </summary>
	protected Transform getModelHair(GameObject model){
		return model.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Bip01 Neck").FindChild("Bip01 Head").FindChild("Hair");
	}
	protected Transform getModelHat(GameObject model){
		return model.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Bip01 Neck").FindChild("Bip01 Head").FindChild("Hat");
	}
	protected Transform getModelMustache(GameObject model){
		return model.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Bip01 Neck").FindChild("Bip01 Head").FindChild("Mustache");
	}

	protected Transform getModelLeftHandWeap(GameObject model){
		return model.transform.FindChild("Bip01").FindChild("Left Hand Weap");
	}
	
	protected Transform getModelRightHandWeap(GameObject model){
		return model.transform.FindChild("Bip01").FindChild("Right Hand Weap");
	}
	protected Transform getModelFoot(GameObject model){
		return model.transform.FindChild("Foot");
	}
    protected Transform getModelTail(GameObject model) {
        return model.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Tail");
    }
	
	/// <summary>
	/// Instantiates the current weapon's trail under wEff01 and, for DouRen, a second under
	/// wEff01_2; it returns early when the weapon data names no trail or no trail prefab was set.
	/// </summary>
	public override void showTail(){
		if(GameData.weapons[currentCharacter.weaponID].weaponTail==null || "".Equals(GameData.weapons[currentCharacter.weaponID].weaponTail)){
			return;
		}
		
		if(weaponTails==null){
			return;
		}
		GameObject tail = Instantiate(weaponTails) as GameObject;
		tail.transform.parent = wEff01;
		tail.transform.localPosition = new Vector3(0,0,0);
		tail.transform.localRotation = new Quaternion(0,0,0,0);
		if(GameData.weapons[currentCharacter.weaponID].weaponType==WeaponControl.DouRen){
			GameObject tail2 = Instantiate(weaponTails2) as GameObject;
			tail2.transform.parent = wEff01_2;
			tail2.transform.localPosition = new Vector3(0,0,0);
			tail2.transform.localRotation = new Quaternion(0,0,0,0);
		}
	}
	
	/// <summary>
	/// Spawns attack effect number index at the player's feet; an empty key in the weapon data or a
	/// null entry spawns nothing.
	/// </summary>
	public override void showAttEffect(int index){
		if(GameData.weapons[currentCharacter.weaponID].attackEffect==null || GameData.weapons[currentCharacter.weaponID].attackEffect.Length<=0 
			|| "".Equals(GameData.weapons[currentCharacter.weaponID].attackEffect[index])){
			return;
		}
		if(attackEffect[index]==null){
			return;
		}
		GameObject attackEff = Instantiate(attackEffect[index]) as GameObject;
		attackEff.transform.parent = getModelFoot(p);
		attackEff.transform.localPosition = new Vector3(0,0,0);
		attackEff.transform.localRotation = new Quaternion(0,0,0,0);
	}
	
	
	#region 物品接收
	/// <summary>
	/// Handles a picked-up item: item100 only adds its stars; any other item plays the pickup
	/// effect, then its own effect if one is mapped, then applies it through computeItemEff. The
	/// item object is destroyed on every path.
	/// </summary>
	public override void takeItem(GameObject item)
	{
        ItemControl itemControl = item.GetComponent<ItemControl>();
        // The pickup sound is skipped until the guide game has been passed.
        if (GameData.userData.isPassGuideGame) ac.getAudioSource("ES").PlayOneShot(takeItemSound);
		if("item100".Equals(itemControl.itemName)){
			starCount+=itemControl.star;
			gameDataUpdate.PointsNum(starCount);
			gameDataUpdate.CreateRewardNum(item, itemControl.star);
			Destroy(item);return;
		}
        string itemEffId = getItemEffID(itemControl.itemName);
        string eID = "EFF_Item_ShiQu";
        
        
        GameObject itemEffObj = Instantiate(Resources.Load("ItemEff/"+eID)) as GameObject;
        Transform foot = getModelFoot(p);
        itemEffObj.transform.parent = foot;
        itemEffObj.transform.localPosition = new Vector3(0, 0, 0);
        itemEffObj.transform.localRotation = new Quaternion(0, 0, 0, 0);

        if (!"".Equals(itemEffId))
        {
            GameObject itemEffPrefab = Resources.Load("ItemEff/" + itemEffId) as GameObject;
            // If the mapped effect prefab can't be loaded, the item is removed before
            // computeItemEff, so its effect is not applied.
            if (itemEffPrefab == null)
            {
                Destroy(item);
                return;
            }
            GameObject itemEff = Instantiate(itemEffPrefab) as GameObject;
            itemEff.transform.parent = foot;
            itemEff.transform.localPosition = new Vector3(0, 0, 0);
            itemEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
			
			itemEffPrefab=null;
			Resources.UnloadUnusedAssets();
        }
        
        computeItemEff(itemControl.itemName);
       	Destroy(item);
		
		
	}
	#endregion
	
	
	
	
	#region 武器生成
	/// <summary>
	/// May drop a weapon where an enemy died: at most three lie on the ground at once, the chance
	/// is enDropWeap percent, and the weapon is raised to its last level. The object and its ID go
	/// into parallel lists so a pickup can find the ID by index.
	/// </summary>
	public void createWeapon(GameObject enObj, string enID){
		if(weaponDropCount>=3){
			return;
		}
		if(!string.Empty.Equals(enID)){
			EnemyVO evo = GameData.enemies[enID];
			string wID = evo.enWeapID;
			if(isBigOrDrop(evo.enDropWeap)){
                wID = DataLoad.getWeaponLastLvWpID(wID);
				GameObject weaponObj = Instantiate(Resources.Load("Weapon/"+GameData.weapons[wID].weaponPrefabID)) as GameObject;
				
				weaponObj.collider.enabled = true;
				Vector3 pos = enObj.transform.position;
				// Outside Scene03 drops are placed at height 5; in Scene03 they keep the enemy's
				// height.
				if(!currentStage.stagePrefabID.Equals("Scene03")){
				pos.y=5;
				
				}
				weaponObj.transform.position=pos;
				weaponObj.tag="Weapon";
	            PlayerWeapon pw = weaponObj.GetComponent("PlayerWeapon") as PlayerWeapon;
				pw.PackUpWeapon(false);
				pw.brain = this.gameObject;
				pw.bScript = this;
				pw.playerContainer =  playerContainer;
				pw.pcScript = pcScript;
				pw.isShop = false;
				
				dropWeapons.Add(weaponObj);
				dropWeaponID.Add(wID);
				gameDataUpdate.CreateTipIcon(weaponObj,  3);
				GameObject createWEFFObj = Instantiate(createWeaponEff) as GameObject;
				createWEFFObj.transform.position = weaponObj.transform.position;
				createWEFFObj.transform.parent = weaponObj.transform;
				
				// stWeaponBig is a percent chance of a 3x weapon; changeWeapon copies that scale
				// to the left-hand copy.
				if(isBigOrDrop(currentStage.stWeaponBig)){
					weaponObj.transform.localScale = new Vector3(3,3,3);
				}
				weaponDropCount++;
			}
		}
	}
	#endregion
	
	
	#region create item
	/// <summary>
	/// Drops the enemy's enDropItemID with enDrop percent chance, 10 units off in x and z, at
	/// height 5 outside Scene03, and gives its ItemControl this brain.
	/// </summary>
	public void createItem(GameObject enObj, string enID){
		if(!string.Empty.Equals(enID)){
			
			EnemyVO evo = GameData.enemies[enID];
			string itemID = evo.enDropItemID;
			if(isBigOrDrop(evo.enDrop)){
				GameObject itemObj = Instantiate(Resources.Load("Item/"+itemID)) as GameObject;
				Vector3 pos = enObj.transform.position;
				if(!currentStage.stagePrefabID.Equals("Scene03")){
				pos.y=5;
				
				}
				pos.x=pos.x+10;
				pos.z=pos.z+10;
				itemObj.transform.position=pos;
				itemObj.transform.rotation=new Quaternion(0,0,0,0);
				itemObj.tag="Item";
            
				ItemControl itemControl =   itemObj.GetComponent<ItemControl>();
				itemControl.brain = this;
				gameDataUpdate.CreateTipIcon(itemObj,2);
			}
		}
		
	}
	#endregion
	
	
	#region reestablish a default weapon
	/// <summary>
	/// Builds a fresh newDefaultWpID weapon and equips it through changeWeapon(GameObject, string),
	/// which leaves the drop lists alone since this weapon was never dropped.
	/// </summary>
	public void resetDefaultWeapon(){
		WeaponVO wVO = GameData.weapons[newDefaultWpID];
		GameObject weaponObj = Instantiate(Resources.Load("Weapon/"+GameData.weapons[newDefaultWpID].weaponPrefabID)) as GameObject;
				
		weaponObj.collider.enabled = true;
		weaponObj.tag="Weapon";
        PlayerWeapon pw = weaponObj.GetComponent("PlayerWeapon") as PlayerWeapon;
		pw.PackUpWeapon(false);
		pw.brain = this.gameObject;
		pw.bScript = this;
		pw.playerContainer =  playerContainer;
		pw.pcScript = pcScript;
		changeWeapon(weaponObj, wVO.wpID);
	}
	#endregion
	
	
	#region break weapon
	/// <summary>
	/// The default weapon never wears; any other loses b durability on the HUD, and at zero or less
	/// the default weapon is re-equipped.
	/// </summary>
	public void breakWeapon(float b){
		if(!currentCharacter.weaponID.Equals(newDefaultWpID)){
			gameDataUpdate.SubWeaponHp(b);
			if(gameDataUpdate.getWeaponHpLeave()<=0){
				resetDefaultWeapon();
			}
		}
	}
	#endregion
	
	#region change weapon
	/// <summary>
	/// Equips a weapon object by ID. The old weapons go first, and the old weapon ID decides
	/// whether a left-hand copy exists, so currentCharacter.weaponID must change only after that
	/// check; effects, trails, PlayerWeapon set-up, the left-hand copy, HUD icon, durability and
	/// hit sound then follow the new weapon's data.
	/// </summary>
	public override void changeWeapon(GameObject weapObj, string wpID){
		
		Destroy(this.w);this.w=null;
		if(GameData.weapons[currentCharacter.weaponID].weaponType==WeaponControl.DouRen){
			
			Destroy(this.w2);this.w2=null;
			weaponTails2=null;
		}
		attackEffect=null;
		currentCharacter.weaponID = wpID;
		
		WeaponVO wVO = GameData.weapons[currentCharacter.weaponID];
		weapObj.transform.parent=getModelRightHandWeap(p);
		weapObj.transform.localPosition = new Vector3(0,0,0);
		weapObj.transform.localRotation = new Quaternion(0,0,0,0);

		this.w=weapObj;
		w.collider.enabled = true;
		wEff01 = weapObj.transform.FindChild("EFF_Weap_01");
		if(GameData.weapons[wVO.wpID].weaponEffect!=null && !"".Equals(GameData.weapons[wVO.wpID].weaponEffect)){
			GameObject eff01 = Instantiate(weaponEffs[GameData.weapons[wVO.wpID].weaponEffect]) as GameObject;
			eff01.transform.parent = wEff01;
			eff01.transform.localPosition = new Vector3(0,0,0);
			eff01.transform.localRotation = new Quaternion(0,0,0,0);
			
		}
		
		
		if(GameData.weapons[wVO.wpID].weaponTail!=null && !"".Equals(GameData.weapons[wVO.wpID].weaponTail)){
			this.weaponTails = weaponEffs[GameData.weapons[wVO.wpID].weaponTail];
			if(wVO.weaponType==WeaponControl.DouRen){
				this.weaponTails2 = weaponEffs[GameData.weapons[wVO.wpID].weaponTail+"-L"];
			}
		}
		
		if(GameData.weapons[wVO.wpID].attackEffect!=null && GameData.weapons[wVO.wpID].attackEffect.Length>0){
			this.attackEffect = new GameObject[GameData.weapons[wVO.wpID].attackEffect.Length];
			for(int i=0;i<GameData.weapons[wVO.wpID].attackEffect.Length;i++){
				string key = GameData.weapons[wVO.wpID].attackEffect[i];
				
				if("".Equals(key)){
					attackEffect[i]=null;
				}else{
					attackEffect[i] = weaponEffs[key];
				}
				
			}
		}else{
			attackEffect =null;
		}
		
		
		PlayerWeapon pw = weapObj.GetComponent("PlayerWeapon") as PlayerWeapon;
		pw.playerContainer = playerContainer;
		
		pw.PackUpWeapon(true);
		pw.pcScript = pcScript;
		pw.WeaponInit(GameData.commondAniNames[wVO.weaponType][0],
		                   GameData.commondAniNames[wVO.weaponType][1],
		                   GameData.commondAniNames[wVO.weaponType][2],
		                   GameData.atkAniNames[wVO.weaponType],
		                   GameData.commondAniNames[wVO.weaponType][4],
		                   animation);
		
		pw.InitAttackSystem(wVO.wpChAtk,
		                          getIsControlMovingInAttack(wVO.weaponType),
		                          getIsMovingAttack(wVO.weaponType),
		                          getFrameForAttackMove(wVO.weaponType),
		                          getAttackMovementDir(wVO.weaponType),
		                          getAttackMovementSpeed(wVO.weaponType),
		                          getIsAttackByFrame(wVO.weaponType),
		                          getFrameForAttack(wVO.weaponType),this.IsUseRangedWeapon(wVO.weaponType),
		                          getAtkType(wVO.weaponType),getIsShake(wVO.weaponType));
		if(wVO.weaponType==WeaponControl.DouRen){
			GameObject weapon2 = null;
			if("wp45".Equals(wVO.weaponPrefabID)){
				weapon2 = Instantiate(Resources.Load("Weapon/"+wVO.weaponPrefabID+"-L")) as GameObject;
			}else{
				weapon2 = Instantiate(Resources.Load("Weapon/"+wVO.weaponPrefabID)) as GameObject;
			}
			weapon2.transform.parent=getModelLeftHandWeap(p);
			weapon2.transform.localPosition = new Vector3(0,0,0);
			weapon2.transform.localRotation = new Quaternion(0,0,0,0);
			this.w2 = weapon2;
			if(GameData.weapons[wVO.wpID].weaponEffect!=null && !"".Equals(GameData.weapons[wVO.wpID].weaponEffect)){
				GameObject eff02 = Instantiate(weaponEffs[GameData.weapons[wVO.wpID].weaponEffect+"-L"]) as GameObject;
				wEff01_2 = weapon2.transform.FindChild("EFF_Weap_01");
				eff02.transform.parent = wEff01_2;
				eff02.transform.localPosition = new Vector3(0,0,0);
				eff02.transform.localRotation = new Quaternion(0,0,0,0);
				
			}
			
            PlayerWeapon pw2 = weapon2.GetComponent("PlayerWeapon") as PlayerWeapon;
			pw2.playerContainer = playerContainer;
			
			pw2.PackUpWeapon(true);
			pw2.bScript = this;
			pw2.pcScript = pcScript;
		}
		
		string lvID = wVO.wpName.Substring(wVO.wpName.Length - 1);
		
		gameDataUpdate.ChangeWeaponIcon(getWeaponIcon(wVO.weaponPrefabID),int.Parse(lvID));
		// HUD durability restarts at the new weapon's wpDur.
		GameUIDataUpdate.weaponHp = wVO.wpDur;
		gameDataUpdate.resetWeaponHp();
		
		setHitSoundType(wVO.weaponPrefabID);
		pcScript.InitHit();
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Takes a dropped weapon off the ground count and out of both parallel lists; the object must
	/// be in dropWeapons, since IndexOf gives -1 otherwise and RemoveAt(-1) throws.
	/// </summary>
	public override void refreshDropWeaponPool(GameObject weapObj){
		weaponDropCount--;
		int index = dropWeapons.IndexOf(weapObj);
		dropWeaponID.RemoveAt(index);
		dropWeapons.RemoveAt(index);
	}
	
	/// <summary>
	/// Picks up a dropped weapon: its ID is read from dropWeaponID at the object's index in
	/// dropWeapons, both entries and one ground count are removed, and it is then equipped as in
	/// changeWeapon(GameObject, string).
	/// </summary>
	public override void changeWeapon(GameObject weapObj){
		weaponDropCount--;
		Destroy(this.w);this.w=null;
		if(GameData.weapons[currentCharacter.weaponID].weaponType==WeaponControl.DouRen){
			
			Destroy(this.w2);this.w2=null;
			weaponTails2=null;
		}
		attackEffect=null;
		int index = dropWeapons.IndexOf(weapObj);
		
		currentCharacter.weaponID = dropWeaponID[index];
		dropWeaponID.RemoveAt(index);
		dropWeapons.RemoveAt(index);
		
		WeaponVO wVO = GameData.weapons[currentCharacter.weaponID];
		weapObj.transform.parent=getModelRightHandWeap(p);
		weapObj.transform.localPosition = new Vector3(0,0,0);
		weapObj.transform.localRotation = new Quaternion(0,0,0,0);

		this.w=weapObj;
		w.collider.enabled = true;
		// Removes the child EFF_Create(Clone), if there is one, before the weapon goes into the
		// hand.
		Transform createEff = w.transform.FindChild("EFF_Create(Clone)");
		if(createEff!=null){
			Destroy(createEff.gameObject);
		}
		createEff=null;
		wEff01 = weapObj.transform.FindChild("EFF_Weap_01");
		if(wVO.weaponEffect!=null && !"".Equals(wVO.weaponEffect)){
			GameObject eff01 = Instantiate(weaponEffs[GameData.weapons[wVO.wpID].weaponEffect]) as GameObject;
			eff01.transform.parent = wEff01;
			eff01.transform.localPosition = new Vector3(0,0,0);
			eff01.transform.localRotation = new Quaternion(0,0,0,0);
			
		}
		
		
		if(wVO.weaponTail!=null && !"".Equals(wVO.weaponTail)){
			this.weaponTails = weaponEffs[GameData.weapons[wVO.wpID].weaponTail];
			if(wVO.weaponType==WeaponControl.DouRen){
				this.weaponTails2 = weaponEffs[GameData.weapons[wVO.wpID].weaponTail+"-L"];
			}
		}
		
		if(wVO.attackEffect!=null && wVO.attackEffect.Length>0){
			this.attackEffect = new GameObject[wVO.attackEffect.Length];
			for(int i=0;i<wVO.attackEffect.Length;i++){
				string key = wVO.attackEffect[i];
				
				if("".Equals(key)){
					attackEffect[i]=null;
				}else{
					attackEffect[i] = weaponEffs[key];
				}
				
			}
		}else{
			attackEffect =null;
		}
		
		
		PlayerWeapon pw = weapObj.GetComponent("PlayerWeapon") as PlayerWeapon;
		pw.playerContainer = playerContainer;
		
		pw.PackUpWeapon(true);
		pw.bScript = this;
		pw.pcScript = pcScript;
		pw.WeaponInit(GameData.commondAniNames[wVO.weaponType][0],
		                   GameData.commondAniNames[wVO.weaponType][1],
		                   GameData.commondAniNames[wVO.weaponType][2],
		                   GameData.atkAniNames[wVO.weaponType],
		                   GameData.commondAniNames[wVO.weaponType][4],
		                   animation);
		pw.InitAttackSystem(wVO.wpChAtk,
		                          getIsControlMovingInAttack(wVO.weaponType),
		                          getIsMovingAttack(wVO.weaponType),
		                          getFrameForAttackMove(wVO.weaponType),
		                          getAttackMovementDir(wVO.weaponType),
		                          getAttackMovementSpeed(wVO.weaponType),
		                          getIsAttackByFrame(wVO.weaponType),
		                          getFrameForAttack(wVO.weaponType),this.IsUseRangedWeapon(wVO.weaponType),
		                          getAtkType(wVO.weaponType),getIsShake(wVO.weaponType));
		if(wVO.weaponType==WeaponControl.DouRen){
			GameObject weapon2 = null;
			if("wp45".Equals(wVO.weaponPrefabID)){
				weapon2 = Instantiate(Resources.Load("Weapon/"+wVO.weaponPrefabID+"-L")) as GameObject;
			}else{
				weapon2 = Instantiate(Resources.Load("Weapon/"+wVO.weaponPrefabID)) as GameObject;
			}
			weapon2.transform.parent=getModelLeftHandWeap(p);
			weapon2.transform.localPosition = new Vector3(0,0,0);
			weapon2.transform.localRotation = new Quaternion(0,0,0,0);
			
			// A weapon scaled 3x by stWeaponBig is above 1.5, so its left-hand copy gets the same
			// scale.
			if(weapObj.transform.localScale.x>1.5F){
				weapon2.transform.localScale=weapObj.transform.localScale;
			}
			this.w2 = weapon2;
			if(GameData.weapons[wVO.wpID].weaponEffect!=null && !"".Equals(GameData.weapons[wVO.wpID].weaponEffect)){
				GameObject eff02 = Instantiate(weaponEffs[GameData.weapons[wVO.wpID].weaponEffect+"-L"]) as GameObject;
				wEff01_2 = weapon2.transform.FindChild("EFF_Weap_01");
				eff02.transform.parent = wEff01_2;
				eff02.transform.localPosition = new Vector3(0,0,0);
				eff02.transform.localRotation = new Quaternion(0,0,0,0);
				
			}
			
            PlayerWeapon pw2 = weapon2.GetComponent("PlayerWeapon") as PlayerWeapon;
			pw2.playerContainer = playerContainer;
			
			pw2.PackUpWeapon(true);
			pw2.pcScript = pcScript;
		}
		
		string lvID = wVO.wpName.Substring(wVO.wpName.Length - 1);
		
		gameDataUpdate.ChangeWeaponIcon(getWeaponIcon(wVO.weaponPrefabID),int.Parse(lvID));
		GameUIDataUpdate.weaponHp = wVO.wpDur;
		gameDataUpdate.resetWeaponHp();
		setHitSoundType(wVO.weaponPrefabID);
		pcScript.InitHit();
		
		Resources.UnloadUnusedAssets();
	}
	#endregion
	
	#region role hurt
	/// <summary>
	/// After the guide, damage goes to the HUD's player HP with a hurt effect; during the guide the
	/// player's HP is instead set back to the cloth's full HP.
	/// </summary>
	public override void playerHurt(int hp){
		ac.getAudioSource("PV").PlayOneShot(playerVocalHurt);
        if (GameData.userData.isPassGuideGame)
        {
            gameDataUpdate.SubPlayerHp(hp);
            gameDataUpdate.CreateHurtEffect();
        }
        else
        {
            pcScript.editPlayerHp(GameData.clothes[currentCharacter.clothID].clothHp);
        }
	}
	
	public override void playerReserve(int hp){
        gameDataUpdate.AddPlayerHp(hp);
	}
	#endregion
	
	#region role die
	/// <summary>
	/// Only sets the flag; checkGameFinish in the next unpaused Update ends the run.
	/// </summary>
	public override void playerDie(){
		isPlayerDead = true;
	}
	#endregion
	
	#region 
	public override void reborn(bool flag){
	}
	#endregion
	
	#region 
	/// <summary>
	/// After the guide, a mapped enemy is scored, may drop a weapon and is unmapped, and bosses
	/// also raise the upgrade multipliers. In that branch every call lowers enemyCount, counts a
	/// kill and frees the slot through the two index dictionaries, so enObj must be in
	/// setPointIndex.
	/// </summary>
	public override void enemyDie(GameObject enObj){
        if (GameData.userData.isPassGuideGame)
        {
            if (enemyObjMap == null) return;
            if (enemyObjMap.ContainsKey(enObj))
            {
                string id = enemyObjMap[enObj];
                if (GameData.enemies[id].enType == 1)
                {
                    killBossCount++;
                    gameDataUpdate.CreateUnlimitedTipLanguage(killBossCount);
                    // Below 20 boss kills upgradePow is 0.2 per kill, so 19 kills give 3.8, and
                    // after that it gains 1 per kill (4.8, 5.8, ...). upgradePowAtk is only
                    // updated while below 1, so it stops at 1.0 after the fifth kill.
                    if (killBossCount < 20)
                    {
                        if (upgradePowAtk < 1f) {
                            upgradePowAtk = killBossCount * 0.2F;
                        }
                        upgradePow = killBossCount * 0.2F;
                    }
                    else
                    {
                        upgradePow += 1;
                    }
                    nowBossCount--;
                    bossHps[enObj].CurBossHp(0);
                }
                createWeapon(enObj, id);
                computeStarCount(enObj, id);
                enemyObjMap.Remove(enObj);
            }
            enemyCount--;
            killTotal++;
            gameDataUpdate.KillNum(killTotal);
            // Freeing the slot lets createEnemies fill it again.
            spScripts[setPointIndex[enObj]].enemies[setPointEnemyIndex[enObj]] = null;
            setPointEnemyIndex.Remove(enObj);
            setPointIndex.Remove(enObj);
        }else{
            // During the guide the parallel lists identify the enemy, which may drop a weapon and
            // an item, and each kill adds 0.06 to the super gauge up to 3; crossing a whole
            // number, as from 0.96 to 1.02, adds one HUD unit.
            int index = enemyObjs.IndexOf(enObj);
            if(index>=0){
                string id = enemyObjID[index];
                createWeapon(enObj,id);
                createItem(enObj,id);
                computeStarCount(enObj, id);
                enemyObjs.Remove(enObj);
                enemyObjID.Remove(id);
            }
            enemyCount--;

            spScripts[setPointIndex[enObj]].enemies[setPointEnemyIndex[enObj]] = null;
            setPointEnemyIndex.Remove(enObj);
            setPointIndex.Remove(enObj);
		
            if(Brain.curSuperHp<3F){
                Brain.curSuperHp+=0.06f;
                if(((int)Brain.curSuperHp)>lastSuperHp){
                    lastSuperHp=(int)Brain.curSuperHp;
                    gameDataUpdate.AddSuperHp(1);
                }
            }
        }
	}
	#endregion
	
	/// <summary>
	/// Ignored during the guide. Type 0 plays the AS hit sound, charges the super gauge by 0.06 or
	/// starts the super-button animation once the gauge is full, and wears the weapon by 1; other
	/// types play EIS. For bosses it updates the HP bar, may grow the boss and plays a hurt voice.
	/// </summary>
	public override void enemyHurt(float damage, float currentHp, GameObject enemyObj, int type) {
        if (!GameData.userData.isPassGuideGame) return;
		if(type==0){
			AudioSource  audioS = ac.getAudioSource("AS");
			// Falls back to hitSound when the AS source has no clip; setHitSoundType normally sets
			// one.
			if(audioS.clip==null){
				audioS.clip = hitSound;	
			}
			ac.playOnce("AS");
				
			if(Brain.curSuperHp<3F){
	            Brain.curSuperHp+=0.06F;
	            if(((int)Brain.curSuperHp)>lastSuperHp){
	              	lastSuperHp=(int)Brain.curSuperHp;
	              	gameDataUpdate.AddSuperHp(1);
	            }
	        }else{
	        	setSuperBtnAni();
	        }
	        	breakWeapon(1F);
		}else{
			ac.playOnce("EIS");
		}
		
		if(Brain.curSuperHp<3F){
			destroySuperBtnAni();
		}
		
		try {
            if (!enemyObjMap.ContainsKey(enemyObj)) return;
            string id = enemyObjMap[enemyObj];
			if (GameData.enemies[id].enType == 1) {
				bossHps[enemyObj].CurBossHp(currentHp);
                // currentHp / (enHp * 1.5) < 0.5 means below 75% of the base enHp, so a boss with
                // enHp 1000 grows once its HP drops under 750, and only once.
                if (((currentHp*1F) / (GameData.enemies[id].enHp*1.5F)) < 0.5f && isBossBig[enemyObj] == false)
                {
					isBossBig[enemyObj] = true;
					bossBig(enemyObj);
				}

                // One shared timestamp limits boss hurt voices to one per 3 s across all bosses.
                if (Time.time - this.lastBossHurtSound > 3.0f)
                {
                    this.lastBossHurtSound = Time.time;
                    AudioClip tempClip = bossHurtSounds[id];
                    if (tempClip != null)
                    {
                        ac.getAudioSource("PV").PlayOneShot(tempClip);
                    }
                }
			}
		} catch(Exception e) {
			Debug.Log(e.Message);
		}
	}

	/// <summary>
	/// Doubles the boss's size and vision distance, shrinks its HP bar to half scale at height 160
	/// and adds one of the first three bigBossEffs at the model's feet.
	/// </summary>
	private void bossBig(GameObject boss) {
        System.Random rd = new System.Random();
        ac.getAudioSource("ES").PlayOneShot(bossBigSound);
        GameObject enemyVision = boss.transform.FindChild("DirenVision").gameObject;
		EnemyVision ev = (EnemyVision)enemyVision.GetComponent("EnemyVision");
		boss.transform.localScale = new Vector3(2.0F,2.0F,2.0F);
		ev.distance = ev.distance * 2;
        (bossHps[boss]).gameObject.transform.localScale = new Vector3(0.5F,0.5F,0.5F);
		bossHps[boss].SetPosY(160F);
        GameObject bigEff = Instantiate(this.bigBossEffs[rd.Next(0, 3)]) as GameObject;
		GameObject enemyModel = boss.transform.FindChild("Boss").gameObject;
		Transform foot = getModelFoot(enemyModel);
		bigEff.transform.parent = foot;
		bigEff.transform.localPosition= new Vector3(0,0,0);
	}
	public void setSuperBtnAni(){
		gsb.PlayBtnAni();
	}
	
	public override void destroySuperBtnAni(){
		gsb.DestoyBtnAni();
	}
	public override void skillSound(){
		ac.getAudioSource("PV").PlayOneShot(playerVocalSkill);
	}
	
	/// <summary>
	/// Maps cloth prefab IDs, in four groups of four, to icon indices 0 to 3, and any other ID to
	/// 0; getPlayerIconName, getPlayerSkillAniName and checkIsTheSameSoundAsPlayer use the same
	/// groups.
	/// </summary>
	protected int getPlayerIcon(string clothPreID){
		if("cloth00".Equals(clothPreID) || "cloth05".Equals(clothPreID) || "cloth10".Equals(clothPreID) || "cloth15".Equals(clothPreID)){
			return 0;
		}
		
		if("cloth20".Equals(clothPreID) || "cloth25".Equals(clothPreID) || "cloth30".Equals(clothPreID) || "cloth35".Equals(clothPreID)){
			return 1;
		}
		
		if("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID)){
			return 2;
		}
		
		if("cloth60".Equals(clothPreID) || "cloth65".Equals(clothPreID) || "cloth70".Equals(clothPreID) || "cloth75".Equals(clothPreID)){
			return 3;
		}
		return 0;
	}
	
	/// <summary>
	/// The returned name is joined into voice clip paths as BGM/DUB_CHAR_ + name + status; unknown
	/// IDs fall back to the first group's name.
	/// </summary>
	protected string getPlayerIconName(string clothPreID){
		if("cloth00".Equals(clothPreID) || "cloth05".Equals(clothPreID) || "cloth10".Equals(clothPreID) || "cloth15".Equals(clothPreID)){
			return "ZhaoYun";
		}
		
		if("cloth20".Equals(clothPreID) || "cloth25".Equals(clothPreID) || "cloth30".Equals(clothPreID) || "cloth35".Equals(clothPreID)){
			return "ZhenJi";
		}
		
		if("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID)){
			return "SunShangXiang";
		}
		
		if("cloth60".Equals(clothPreID) || "cloth65".Equals(clothPreID) || "cloth70".Equals(clothPreID) || "cloth75".Equals(clothPreID)){
			return "LvBu";
		}
		
		return "ZhaoYun";
	}
	
	/// <summary>
	/// Fixed table from weapon prefab ID to HUD icon index; unknown IDs give 0, the same as wp45.
	/// </summary>
	protected int getWeaponIcon(string weapPreID){
		if("wp00".Equals(weapPreID)){
			return 6;
		}
		if("wp05".Equals(weapPreID)){
			return 1;
		}
		if("wp10".Equals(weapPreID)){
			return 4;
		}
		if("wp15".Equals(weapPreID)){
			return 9;
		}
		if("wp20".Equals(weapPreID)){
			return 7;
		}
		if("wp25".Equals(weapPreID)){
			return 5;
		}
		if("wp30".Equals(weapPreID)){
			return 2;
		}
		if("wp35".Equals(weapPreID)){
			return 3;
		}
		if("wp40".Equals(weapPreID)){
			return 8;
		}
		if("wp45".Equals(weapPreID)){
			return 0;
		}
			return 0;
	}
	
	
	
	/// <summary>
	/// This and the following get methods return per-weaponType arrays passed together to
	/// PlayerWeapon.InitAttackSystem, one entry per combo step: four for type 3 and three for every
	/// other type, so the lengths agree across methods.
	/// </summary>
	public int[] getAtkType(int type){
		if(type==0){
			return new int[]{2,0,1};
		}
		if(type==1){
			return new int[]{2,0,1};
		}
		if(type==3){
			return new int[]{2,0,1,1};
		}
		if(type==4){
			return new int[]{2,0,1};
		}
		if(type==2){
			return new int[]{2,0,1};
		}
		
		
		return new int[]{2,0,1};
	}
	
	public bool[] getIsControlMovingInAttack(int type){
		if(type==0){
			return new bool[]{false,false,true};
		}
		if(type==1){
			return new bool[]{true,true,false};
		}
		if(type==3){
			return new bool[]{false,false,true,true};
		}
		if(type==4){
			return new bool[]{true,true,true};
		}
		if(type==2){
			return new bool[]{false,false,true};
		}
		
		return new bool[]{false,false,true};
	}
	
	public bool[] getIsMovingAttack(int type){
		if(type==0){
			return new bool[]{false,true,true};
		}
		if(type==1){
			return new bool[]{true,true,true};
		}
		if(type==3){
			return new bool[]{true,true,true,true};
		}
		if(type==4){
			return new bool[]{true,true,true};
		}
		if(type==2){
			return new bool[]{true,true,true};
		}
		
		return new bool[]{true,true,true};
	}
	
	/// <summary>
	/// Two values per combo step; type 4 uses fractions below 1, while the other types use whole
	/// numbers.
	/// </summary>
	public Vector2[] getFrameForAttackMove(int type){
		if(type==0){
			return new Vector2[]{new Vector2(0F,0F),new Vector2(2F,5F),new Vector2(2F,5F)};
		}
		if(type==1){
			return new Vector2[]{new Vector2(2F,3F),new Vector2(1F,2F),new Vector2(3F,4F)};
		}
		if(type==3){
			return new Vector2[]{new Vector2(3F,5F),new Vector2(1F,4F),new Vector2(2F,4F),new Vector2(2F,5F)};
		}
		if(type==4){
			return new Vector2[]{new Vector2(0.2F,0.5F),new Vector2(0.1F,0.3F),new Vector2(0.2F,0.4F)};
		}
		if(type==2){
			return new Vector2[]{new Vector2(2F,4F),new Vector2(3F,6F),new Vector2(2F,4F)};
		}
		
		return new Vector2[]{new Vector2(0F,0F),new Vector2(0F,15F),new Vector2(0F,0F)};
	}
	
	/// <summary>
	/// Type 4 moves backward on every step and every other type forward.
	/// </summary>
	public Vector3[] getAttackMovementDir(int type){
		if(type==0){
			return new Vector3[]{Vector3.forward,Vector3.forward,Vector3.forward};
		}
		if(type==1){
			return new Vector3[]{Vector3.forward,Vector3.forward,Vector3.forward};
		}
		if(type==3){
			return new Vector3[]{Vector3.forward,Vector3.forward,Vector3.forward,Vector3.forward};
		}
		if(type==4){
			return new Vector3[]{Vector3.back,Vector3.back,Vector3.back};
		}
		if(type==2){
			return new Vector3[]{Vector3.forward,Vector3.forward,Vector3.forward};
		}
		
		return new Vector3[]{Vector3.forward,Vector3.forward,Vector3.forward};
	}
	
	public float[] getAttackMovementSpeed(int type){
		if(type==0){
			return new float[]{0.0F,3.0F,2.0F};
		}
		if(type==1){
			return new float[]{2.0F,3.0F,2.0F};
		}
		if(type==3){
			return new float[]{2.0F,3.0F,2.0F,2.0F};
		}
		if(type==4){
			return new float[]{2.0F,1.0F,2.0F};
		}
		if(type==2){
			return new float[]{2.0F,1.0F,2.0F};
		}
		
		return new float[]{1.0F,2.0F,1.0F};
	}
	
	/// <summary>
	/// Every entry is false, the default for a new bool array.
	/// </summary>
	public bool[] getIsAttackByFrame(int type){
		if(type==0){
			return new bool[3];
		}
		if(type==1){
			return new bool[3];
		}
		if(type==3){
			return new bool[4];
		}
		if(type==4){
			return new bool[3];
		}
		if(type==2){
			return new bool[3];
		}
		
		return new bool[3];
	}
	
	/// <summary>
	/// Zero vectors for every step of every type.
	/// </summary>
	public Vector2[] getFrameForAttack(int type){
		if(type==0){
			return new Vector2[]{new Vector2(0F,0F),new Vector2(0F,0F),new Vector2(0F,0F)};
		}
		if(type==1){
			return new Vector2[]{new Vector2(0F,0F),new Vector2(0F,0F),new Vector2(0F,0F)};
		}
		if(type==3){
			return new Vector2[]{new Vector2(0F,0F),new Vector2(0F,0F),new Vector2(0F,0F),new Vector2(0F,0F)};
		}
		if(type==4){
			return new Vector2[]{new Vector2(0F,0F),new Vector2(0F,0F),new Vector2(0F,0F)};
		}
		if(type==2){
			return new Vector2[]{new Vector2(0F,0F),new Vector2(0F,0F),new Vector2(0F,0F)};
		}
		
		return new Vector2[]{new Vector2(0F,0F),new Vector2(0F,0F),new Vector2(0F,0F)};
	}
	
	/// <summary>
	/// Only weaponType 4 is ranged, the same type whose attacks move backward.
	/// </summary>
	public bool IsUseRangedWeapon(int type){
		if(type==4){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only the last combo step shakes; an unknown type gets no shaking at all.
	/// </summary>
	public bool[] getIsShake(int type){
		if(type==0){
			return new bool[]{false,false,true};
		}
		if(type==1){
			return new bool[]{false,false,true};
		}
		if(type==3){
			return new bool[]{false,false,false,true};
		}
		if(type==4){
			return new bool[]{false,false,true};
		}
		if(type==2){
			return new bool[]{false,false,true};
		}
		
		return new bool[3];
	}
	
	/// <summary>
	/// Maps item IDs to effect prefabs under ItemEff; an unknown ID returns an empty string, which
	/// takeItem treats as no extra effect.
	/// </summary>
	public string getItemEffID(string itemID){
		if("item00".Equals(itemID))
        {
            return "EFF_Item_BuXue";
        }
        if("item01".Equals(itemID)){
            return "EFF_Item_BucBiSha";
        }
        if("item02".Equals(itemID)){
            return "EFF_Item_FuHuo";
        }
        if("item03".Equals(itemID)){
            return "EFF_Item_BuXueShuangXian";
        }
        if("item04".Equals(itemID)){
            return "EFF_Item_JiaSuDu";
        }
        if("item05".Equals(itemID)){
            return "EFF_Item_WuDi";
        }
        return "";
	}
	
	/// <summary>
	/// Uniform pick from ids; an empty array gives index -1 and null, which createEnemies checks
	/// before spawning.
	/// </summary>
	protected string randomID(string[] ids, out int index) {
        if (ids.Length > 0)
        {
            System.Random rd = new System.Random();
            int i = rd.Next(0, ids.Length);
            index = i;
            return ids[i];
        }
        else
        {
            index = -1;
            return null;
        }
    }

    /// <summary>
    /// rate is a percentage: Range(1, 101) yields 1..100, so rate 30 is true 30 times in 100, 0 or
    /// less never, 100 or more always.
    /// </summary>
    protected bool isBigOrDrop(int rate) {
        bool flag = false;
        int i = UnityEngine.Random.Range(1, 101);
        if (i >= 1 && i <= rate)
        {
            flag = true;
        }
        return flag;
    }
	
	
	

    /// <summary>
    /// Unknown cloth IDs get skillAniName03 rather than the first group's name used by the other
    /// cloth lookups.
    /// </summary>
    protected string getPlayerSkillAniName(string clothPreID) {
        string aniName = "";
        if ("cloth00".Equals(clothPreID) || "cloth05".Equals(clothPreID) || "cloth10".Equals(clothPreID) || "cloth15".Equals(clothPreID))
        {
            aniName = skillAniName01;
        }
        else if ("cloth20".Equals(clothPreID) || "cloth25".Equals(clothPreID) || "cloth30".Equals(clothPreID) || "cloth35".Equals(clothPreID))
        {
            aniName = skillAniName02;
        }
        else if ("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID))
        {
            aniName = skillAniName03;
        }
        else if ("cloth60".Equals(clothPreID) || "cloth65".Equals(clothPreID) || "cloth70".Equals(clothPreID) || "cloth75".Equals(clothPreID))
        {
            aniName = skillAniName04;
        }
        else
        {
            aniName = skillAniName03;
        }
        return aniName;
    }
	
	/// <summary>
	/// Unknown scene IDs fall back to the Scene01 music.
	/// </summary>
	protected string getSceneBGMName(string id){
		string bgmName = "";
		switch(id){
			case "Scene01":
				bgmName = "BMG_SCENE01_BGM";
				break;
			case "Scene02":
				bgmName = "BMG_SCENE02_BGM";
				break;
			case "Scene03":
				bgmName = "BMG_SCENE03_BGM";
				break;
			case "Scene04":
				bgmName = "BMG_SCENE04_BGM";
				break;
			default:
				bgmName = "BMG_SCENE01_BGM";
				break;
		}
		return bgmName;
	}
	
	/// <summary>
	/// Shows or hides the renderers of whichever hand weapons exist.
	/// </summary>
	public override void setWeaponEnable(bool enable)
	{
		if(this.w!=null){
			w.renderer.enabled = enable;
		}
		
		if(this.w2!=null){
			w2.renderer.enabled = enable;
		}
	}
	
	/// <summary>
	/// Maps boss enemy IDs to the name index for the HUD boss bar; several ID pairs share an index,
	/// and unknown IDs give 11, the same as en24.
	/// </summary>
	public int getBossNameId(string enId){
		if("en19".Equals(enId)){
			return 0;
		}
        if ("en25".Equals(enId))
        {
			return 1;
		}
        if ("en27".Equals(enId))
        {
			return 2;
		}
        if ("en16".Equals(enId))
        {
			return 3;
		}
        if ("en15".Equals(enId)) {
			return 4;
		}
        if ("en28".Equals(enId)||"en49".Equals(enId))
        {
			return 5;
		}
        if ("en23".Equals(enId))
        {
			return 6;
		}
        if ("en21".Equals(enId))
        {
			return 7;
		}
        if ("en20".Equals(enId))
        {
			return 8;
		}
        if ("en17".Equals(enId))
        {
			return 9;
		}
        if ("en18".Equals(enId)||"en46".Equals(enId))
        {
			return 10;
		}
        if ("en24".Equals(enId))
        {
			return 11;
		}
        if ("en22".Equals(enId) || "en47".Equals(enId))
        {
			return 12;
		}
        if ("en26".Equals(enId) || "en48".Equals(enId))
        {
			return 13;
		}
		return 11;
	}
	
	/// <summary>
	/// Unknown scene IDs fall back to the Scene01 camera effect.
	/// </summary>
	public string getCamEffect(string pid){
		if("Scene01".Equals(pid)){
			return "EFF_CAM_SC01";
		}
		if("Scene02".Equals(pid)){
			return "EFF_CAM_SC02";
		}
		if("Scene03".Equals(pid)){
			return "EFF_CAM_SC03";
		}
		return "EFF_CAM_SC01";
	}
	
	/// <summary>
	/// wp05 and wp10 get clips 0 and 1; every other weapon gets clip 2.
	/// </summary>
	public void setHitSoundType(string wpPreID){
		if("wp05".Equals(wpPreID)){
			hitSound = hitSounds[0];
		}else if("wp10".Equals(wpPreID)){
			hitSound = hitSounds[1];
		}else{
			hitSound = hitSounds[2];
		}
		ac.getAudioSource("AS").clip = hitSound;
	}
	
	/// <summary>
	/// The third cloth group gets clip 2 and all other cloths clip 0, set on the EIS source that
	/// enemyHurt plays for non-zero types.
	/// </summary>
	public void setSkillHitSoundType(string clothPreID){
		if("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID)){
			hitSound = hitSounds[2];
		}else{
			hitSound = hitSounds[0];
		}
		ac.getAudioSource("EIS").clip = hitSound;
	}
	
	/// <summary>
	/// Soldiers (enType 0) pay their enDropMoney stars at once; any other type drops an item100
	/// pickup 10 units above the body carrying the same stars, which takeItem adds when it is
	/// collected.
	/// </summary>
	public void computeStarCount(GameObject en, string enId){
		
		EnemyVO evo = GameData.enemies[enId];
		
		if(evo.enType==0){
			starCount+=evo.enDropMoney;
			gameDataUpdate.PointsNum(starCount);
			gameDataUpdate.CreateRewardNum(en,evo.enDropMoney);
		}else{
			GameObject itemObj = Instantiate(Resources.Load("Item/item100")) as GameObject;
			ItemControl itemControl =   itemObj.GetComponent<ItemControl>();
			Vector3 pos = en.transform.position;
          	pos.y+=10F;
          	itemObj.transform.position =	pos;
          	itemControl.brain = this;
          	itemControl.star = evo.enDropMoney;
			
          	Resources.UnloadUnusedAssets();
		}
	}
	
	/// <summary>
	/// item00 heals 20% of cloth HP on top of current HP, so 500 max gives +100; item01 adds 1 to
	/// the super gauge capped at 3, so 2.5 becomes 3; item02 and item04 add 20% of the cloth's
	/// attack or speed for 500 ticks; item05 calls editGodTime(250). A repeat boost before expiry
	/// adds another 20% and restarts the timer, and FixedUpdate then restores the base value.
	/// </summary>
	public void computeItemEff(string itemID){
		if("item00".Equals(itemID)){
			pcScript.editPlayerHp((int)(GameData.clothes[currentCharacter.clothID].clothHp*0.2F)+pcScript.GetHp());
			gameDataUpdate.AddPlayerHp((int)(GameData.clothes[currentCharacter.clothID].clothHp * 0.2F));
		}else if("item01".Equals(itemID)){
			if(Brain.curSuperHp<3F){
                if(Brain.curSuperHp+1 <3F){
					Brain.curSuperHp+=1;
				}else{
					Brain.curSuperHp=3F;
				}
                if(((int)Brain.curSuperHp)>lastSuperHp){
                    lastSuperHp=(int)Brain.curSuperHp;
                    gameDataUpdate.AddSuperHp(1);
                }
            }
				
		}else if("item02".Equals(itemID)){
			
			pcScript.editAtk((int)(GameData.clothes[currentCharacter.clothID].clothAtk*0.2F)+pcScript.GetDamagePoint());
			atkRaiseTime=500;
			atkRaised=true;
		}else if("item03".Equals(itemID)){
		
		}else if("item04".Equals(itemID)){
			
			pcScript.editSpeed((GameData.clothes[currentCharacter.clothID].clothSpeed*0.2F)+pcScript.GetSpeed());
			
			speedRaiseTime=500;
			speedRaised=true;
		}else if("item05".Equals(itemID)){
			
			pcScript.editGodTime(250);
		}
	}
	
	#region game finish
	/// <summary>
	/// Checks if is game finish.
	/// </summary>
	public void checkGameFinish(){
        	// In this mode only player death ends the run, and isFinishTarget is set true so
        	// finalComputeResult rates it by kills; isGameFinished keeps this from running twice.
        	if(!isGameFinished && isPlayerDead){
			isFinishTarget=true;
            isGameFinished=true;
			setPause(true);
			EndInitializeData.isWin = isFinishTarget;
			StartCoroutine(finishToCountEnd());
		}
	}
	
	/// <summary>
	/// Pausing hides the controls, shows the pause panel and mutes the AS source; unpausing swaps
	/// the panels back and calls ac.initAC.
	/// </summary>
	public override void setPause(bool pause){
		GameStatus.isPause = pause;
		if(GameStatus.isPause){
			controlPanel.SetActive(false);
			PausePanel.SetActive(true);
			ac.getAudioSource("AS").mute=true;
		}else{
			controlPanel.SetActive(true);
			PausePanel.SetActive(false);
			ac.initAC();
		}
	}
	
	/// <summary>
	/// Maps the pause flag to a time scale of 0 or 1.
	/// </summary>
	public override void setTimeScalePause(){
		if(GameStatus.isPause){
			Time.timeScale =0;
		}else{
			Time.timeScale =1;
		}
	}
	
	/// <summary>
	/// Results are saved only after the guide has been passed, and the 2.5 s wait for the voice is
	/// skipped when vocals are muted. The first finished game marks the guide as passed, and
	/// EndCount is loaded with the stage ID in GameStatus.
	/// </summary>
	public IEnumerator finishToCountEnd(){
		if(GameData.userData.isPassGuideGame)	finalComputeResult();
		ac.getAudioSource("BGM").Stop();
		if(EndInitializeData.isWin){
			ac.getAudioSource("PV").PlayOneShot(loseAudio);
		}else{
			ac.getAudioSource("PV").PlayOneShot(loseAudio);
		}
		if(!GameData.userData.isMuteVocal)	yield return new WaitForSeconds(2.5F);
		GameObject obj = GameObject.Find("UI");
		GameUIEvents guiEvents = obj.GetComponent<GameUIEvents>();
		guiEvents.clearVCS();
        
		if(!GameData.userData.isPassGuideGame){
			EndInitializeData.isGuide=true;
			GameData.userData.isPassGuideGame=true;
		}else{
			EndInitializeData.isGuide=false;
		}
		GameStatus.curStage = currentStage.stID;
		Application.LoadLevel("EndCount");
	}
	
	public void finalComputeResult(){
		// Both stars and points take starCount.
		if(isFinishTarget){
			GameStatus.successLv = computeSuccessLv();
		}else{
			GameStatus.successLv = 0;
		}
		
		GameStatus.killEnemy = killTotal;
		GameStatus.stars = starCount;
		GameStatus.points = starCount;
	}
	/// <summary>
	/// Computes the success lv.
	/// </summary>
	/// <returns>The success lv.</returns>
	public int computeSuccessLv(){
		// Rates kills against stage thresholds: with God 100, Strong 60 and Medium 30, 75 kills
		// give 3 and 10 kills give 1.
		if(killTotal>=currentStage.stAssessGod){
			return 4;
		}
		if(killTotal>=currentStage.stAssessStrong){
			return 3;
		}
		if(killTotal>=currentStage.stAssessMedium){
			return 2;
		}
		if(killTotal<currentStage.stAssessMedium){
			return 1;
		}
		return 0;
	}
	#endregion
	
	private void initPlayerPosition()
	{
		// Next's upper bound is exclusive, so the last set point is never chosen, and with one set
		// point Next(0, 0) gives 0; the player starts 40 units toward -z from it, and a stage
		// without set points uses DataLoad's born point.
		if(setPoints.Length>0){
			int i=0;
			i = new System.Random().Next(0, setPoints.Length-1);
			Vector3 pos = setPoints[i].transform.position;
			pos.z-=40;
			playerContainer.transform.position = pos;
		}else{
			playerContainer.transform.position = DataLoad.getPlayerBornPoint(currentStage.stagePrefabID);
		}
	}
	
    /// <summary>
    /// 获取离玩家最近的敌人
    /// </summary>
    /// <returns>The closest enemy.</returns>
    public override Vector3 getClosestEnemy()
    {
        // Linear scan of enemyObjMap keys by distance to the player container, returning the
        // winner's position with y set to 0; with no enemies closestEnemy stays null, so callers
        // need at least one live enemy.
        GameObject closestEnemy = null;
        foreach (GameObject enemy in enemyObjMap.Keys)
        {
            if (closestEnemy == null)
            {
                closestEnemy = enemy;
            }
            else
            {
                if (Vector3.Distance(closestEnemy.transform.position, playerContainer.transform.position) > Vector3.Distance(enemy.transform.position, playerContainer.transform.position))
                {
                    closestEnemy = enemy;
                } 
            }
        }
        return new Vector3(closestEnemy.transform.position.x,0,closestEnemy.transform.position.z);
    }
    private IEnumerator waitToResetCameraFollowTarget(float delay,GameObject targetObj,float deltaX,float deltaZ,Transform target)
    {
        
        yield return new WaitForSeconds(delay);
        for (int j = 1; j <= 30;j++ )
        {

            targetObj.transform.position = target.position;
            targetObj.transform.rotation = target.rotation;
            Transform temp = targetObj.transform;
            Vector3 pos = new Vector3(temp.position.x + deltaX * j, temp.position.y, temp.position.z + deltaZ * j);
            temp.position = pos;
            sf.SetNewFollowTarget(temp);
            yield return new WaitForSeconds(0.02F);

        }
        sf.ResetTarget();
        Destroy(targetObj);
        setPause(false);
    }
    /// <summary>
    /// lastCameraMoveTime is measured in timeCountForBoss seconds, while lastBossHurtSound is
    /// measured in Time.time seconds.
    /// </summary>
    private float lastCameraMoveTime=-10f;
    private float lastBossHurtSound = -3f;
    /// <summary>
    /// isZoom returns false, so every call takes the else branch: after one 0.02 s wait it shows
    /// the boss-incoming HUD and plays the warning sound on ES.
    /// </summary>
    private IEnumerator setCameraFollowTarget(Transform target,AudioClip bossAudio) {
        if (isZoom() && (this.timeCountForBoss - this.lastCameraMoveTime) >= 10 && this.zoomCount < 5 && pcScript.GetState() != (int)PlayerControl.playerStateEnum.Hurt)
        {
            this.lastCameraMoveTime = this.timeCountForBoss;
            setPause(true);
            float deltaX = (playerContainer.transform.position.x - target.position.x) / 30;
            float deltaZ = (playerContainer.transform.position.z - target.position.z) / 30;

            GameObject targetObj = new GameObject("targetObj");
            for (int i = 1; i <= 30; i++)
            {

                targetObj.transform.position = this.playerContainer.transform.position;
                
                targetObj.transform.rotation = playerContainer.transform.rotation;
                Transform temp = targetObj.transform;
                Vector3 pos = new Vector3(temp.position.x - deltaX * i, temp.position.y, temp.position.z - deltaZ * i);
                temp.position = pos;
                sf.SetNewFollowTarget(temp);
                yield return new WaitForSeconds(0.02F);

            }
            gameDataUpdate.CreateBossComeOn();
            ac.getAudioSource("PV").PlayOneShot(bossAudio);
            zoomCount++;
            StartCoroutine(waitToResetCameraFollowTarget(bossAudio.length, targetObj, deltaX, deltaZ, target));
        }
        else
        {
            yield return new WaitForSeconds(0.02F);
            gameDataUpdate.CreateBossComeOn();
            ac.getAudioSource("ES").PlayOneShot(bossWarnningSound);
        }

    }
    /// <summary>
    /// For the four boss ID pairs, builds a voice path prefix from the matching cloth group's name,
    /// to which initGame appends the entrance or hurt status; other bosses get null and fall back
    /// to the warning sound.
    /// </summary>
    private string getBossCreateSoundName(string enID) {
        if ("en18".Equals(enID) || "en46".Equals(enID))
        {
            return "BGM/DUB_CHAR_" + getPlayerIconName("cloth00");
        }
        else if ("en22".Equals(enID) || "en47".Equals(enID))
        {
            return "BGM/DUB_CHAR_" + getPlayerIconName("cloth20");
        }
        else if ("en26".Equals(enID) || "en48".Equals(enID))
        {
            return "BGM/DUB_CHAR_" + getPlayerIconName("cloth40");
        }
        else if ("en28".Equals(enID) || "en49".Equals(enID))
        {
            return "BGM/DUB_CHAR_" + getPlayerIconName("cloth60");
        }
        else {
            return null;
        }
    }
    /// <summary>
    /// True when the boss pair belongs to the same cloth group as the player's cloth, so initGame
    /// reuses the player's loaded voice clips instead of loading them again.
    /// </summary>
    private bool checkIsTheSameSoundAsPlayer(string enID, string clothPreID) {
        if ("en18".Equals(enID)||"en46".Equals(enID))
        {
            if ("cloth00".Equals(clothPreID) || "cloth05".Equals(clothPreID) || "cloth10".Equals(clothPreID) || "cloth15".Equals(clothPreID)) {
                return true;
            }
        }
        if ("en22".Equals(enID) || "en47".Equals(enID)) {
            if ("cloth20".Equals(clothPreID) || "cloth25".Equals(clothPreID) || "cloth30".Equals(clothPreID) || "cloth35".Equals(clothPreID)) {
                return true;
            }
        }
        if ("en26".Equals(enID) || "en48".Equals(enID)) {
            if ("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID)) {
                return true;
            }
        }
        if ("en28".Equals(enID) || "en49".Equals(enID)) {
            if ("cloth60".Equals(clothPreID) || "cloth65".Equals(clothPreID) || "cloth70".Equals(clothPreID) || "cloth75".Equals(clothPreID)) {
                return true;
            }
        }
        return false;
    }
    private bool isZoom() { 
        return false;
    }
}

/*
 * Runs the Soldier game mode, and every Unity callback destroys the object when Brain.gameMode is
 * some other mode. Start resets the round state and launches initGame, which loads the stage over
 * many frames; six seconds after it finishes, Update calls transferToNewSceneCompeleted to begin
 * play. FixedUpdate then runs timed buffs, a difficulty counter and spawning, which puts soldiers
 * and bosses into free slots of set points and records each slot so enemyDie can free it. The
 * round ends through checkGameFinish's countdown or through playerDie. finishToCountEnd then
 * writes results to GameStatus and loads EndCount, and the teardown that follows runs OnDestroy
 * cleanup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Shares its counters through static Brain fields such as enemyCount, curSuperHp, currentStage,
/// currentCharacter and the drop weapon lists, so Start and clearParameters reset those as well as
/// the instance fields.
/// </summary>
public class SoldierBrain : Brain {
	
	/// <summary>
	/// Parent for spawned enemies, bosses and set points; its child named UI receives the intro
	/// object in Start.
	/// </summary>
	public GameObject generalContainer;
	
	/// <summary>
	/// Latch so Update calls transferToNewSceneCompeleted only once, on the first frame after
	/// initGame clears isInited.
	/// </summary>
	private bool isInitedEZGUIControl = false;
	/// <summary>
	/// Static, so it outlives this instance. Start clears it and transferToNewSceneCompeleted sets
	/// it, and Update and FixedUpdate skip their game logic until it is true.
	/// </summary>
	private static bool isTransferToNewScene = false;
	
	/// <summary>
	/// Live-enemy count below which FixedUpdate switches spawning on; taken from the stage's
	/// soldier minimum.
	/// </summary>
	protected int enemyLowLimit
	{
		get;
		set;
	}
	
	/// <summary>
	/// Live-enemy cap that is checked again right before each delayed spawn, so queued spawns stop
	/// once it is reached.
	/// </summary>
	protected int enemyUpLimit
	{
		get;
		set;
	}
	
	
	public Camera mainCam;
	public int count=0;
	
	public GameObject bornEff;
	public GameObject createWeaponEff;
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
	public AudioClip[] hitSounds;
	
	public AudioControl ac;
	
	public GameObject controlPanel;
	public GameObject PausePanel;
	
	/// <summary>
	/// Kill counter shown in the HUD; only the post-guide branch of enemyDie raises it.
	/// </summary>
	private int killTotal = 0;
	private int killBossCount = 0;
	
	/// <summary>
	/// Seconds left in the round. It starts at the stage time, falls by frame time in
	/// checkGameFinish, and grows by 15 per boss kill and 2 per soldier kill after the guide.
	/// </summary>
	private float gamePlayTime = 0;
	/// <summary>
	/// True only when the countdown ran out; finalComputeResult grades the round only in that case.
	/// </summary>
	private bool isFinishTarget = false;
	private bool isGameFinished = false;
	private bool isPlayerDead = false;
	private bool isCreatingBoss = false;
	
	/// <summary>
	/// Number of 30-unit intervals of timeCountForBoss passed so far; drives upgradePow and the
	/// unlimited-mode tip.
	/// </summary>
	private int bossCount = 0;
	
	public GameObject bullet;
	
	public Transform wEff01;
	public Transform wEff01_2;
	
	#region enemy control
	public GameObject p;
	public GameObject w,w2;
	
	public List<GameObject> enemyObjs;
	protected List<string> enemyObjID;
	protected Dictionary<GameObject, string> enemyObjMap;
	protected Dictionary<GameObject, BossHp> bossHps;

	protected List<GameObject> enPrefabs;
	protected List<Texture> enTextures;
	
	protected List<GameObject> bossPrefabs;
	protected List<Texture> bossTextures;
	
	protected Dictionary<GameObject, bool> isBossBig;

	/// <summary>
	/// Points from kills and star items; copied into both GameStatus.stars and GameStatus.points at
	/// the end.
	/// </summary>
	public int starCount = 0;
	
	public PlayerControl pcScript;
	/// <summary>
	/// Whole super-energy bars the HUD shows. It is compared with the truncated Brain.curSuperHp so
	/// bars are added or removed to match.
	/// </summary>
	protected int lastSuperHp = 0;
	public GameUIDataUpdate gameDataUpdate;
	
	/// <summary>
	/// Tail effect prefabs for the equipped weapon, looked up in weaponEffs; the second is the
	/// left-hand variant used only by DouRen weapons.
	/// </summary>
	protected GameObject weaponTails;
	protected GameObject weaponTails2;
	/// <summary>
	/// Per-combo-stage effect prefabs for the equipped weapon, aligned with the weapon data's
	/// attackEffect names; an entry is null where the name is empty.
	/// </summary>
	protected GameObject[] attackEffect;
	
	/// <summary>
	/// Built by initCreateEnemyPoint. setPoints, spScripts, createEnemyPoint and
	/// Brain.currentStage.setPoint all share one index per set point.
	/// </summary>
	public GameObject[] setPoints;
	public SetPoint[] spScripts;
	
	
	protected bool isCreatingAI = false;
	
	private string newDefaultWpID;
	
	/// <summary>
	/// Enemies and bosses spawned this round; spawning stops once it reaches stEnemyTotal.
	/// </summary>
	public int haveCreatedEnemyCount = 0;
	public int stEnemyTotal = 0;
	
	public GameObject playerContainer;
	
	/// <summary>
	/// Spawn centre per set point, read from the create coordinates, which can differ from the set
	/// point's own trigger position.
	/// </summary>
	protected Vector3[] createEnemyPoint;
	
	protected int roundCount = 0;
	
	/// <summary>
	/// Spawn switch. FixedUpdate sets it when live enemies drop below the minimum and clears it at
	/// the maximum or when the round total is used up.
	/// </summary>
	protected bool beginCreateAI = false;
	
	/// <summary>
	/// Remaining fixed steps of the attack and speed item buffs; when a counter runs out,
	/// FixedUpdate resets the stat to the cloth base value.
	/// </summary>
	protected int atkRaiseTime = 0;
	protected int speedRaiseTime = 0;
	
	protected bool speedRaised = false;
	protected bool atkRaised = false;
	
	
	/// <summary>
	/// Map each spawned enemy or boss to its slot index and to its set point index, so enemyDie can
	/// null spScripts[point].enemies[slot].
	/// </summary>
	protected Dictionary<GameObject, int> setPointEnemyIndex;
	protected Dictionary<GameObject, int> setPointIndex;
	
	/// <summary>
	/// Elapsed-play counter advanced by 0.02 per fixed step on stages with boss IDs; drives
	/// difficulty, camera-pan spacing and the final grade.
	/// </summary>
	protected float timeCountForBoss = 0f;
	/// <summary>
	/// Weapons currently lying on the field; createWeapon stops at 3, and a pickup or
	/// refreshDropWeaponPool lowers it.
	/// </summary>
	private int weaponDropCount = 0;
	
	/// <summary>
	/// Effect prefabs keyed by object name, built from weapEffsTemp in initGame; weapon data names
	/// such as weaponEffect, weaponTail and attackEffect are looked up here.
	/// </summary>
	private Dictionary<string, GameObject> weaponEffs;
	
	public GameObject[] weapEffsTemp;
	
	/// <summary>
	/// Rises from 0 to 5, about once per 1500 fixed steps. It caps how many bosses live at once,
	/// and at 5 it lets createBoss choose the last boss ID too.
	/// </summary>
	private int bossModeChangeCount = 0;
	
	/// <summary>
	/// Countdown in fixed steps until the next bossModeChangeCount increase.
	/// </summary>
	private int playTimeCount = 0;
	
	/// <summary>
	/// Bosses currently alive; createBoss raises it and a boss death after the guide lowers it.
	/// </summary>
	private int nowBossCount = 0;
	
	/// <summary>
	/// Offset applied to spawned enemy HP, speed and attack as a factor of (1 + upgradePow).
	/// </summary>
	private float upgradePow = 0f;
	#endregion
	
	
	private void OnDestroy() {
		
		if (Brain.gameMode != (int)Brain.GameMode.Soldier) {
			GameObject.Destroy(this.gameObject);
			return;
		}
		
		// A pause may have left timeScale at 0; restoring it lets the next scene run.
		Time.timeScale = 1f;
		
		// clearParameters calls Clear on dictionaries that Start creates, so it throws if Start
		// never ran; the catch logs it and keeps the asset unload below running.
		try {
			clearParameters();
		}catch(Exception e) {
			Debug.LogWarning(e.Message);
		}
		
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	
	
	/// <summary>
	/// Removes the object as soon as it loads in any mode other than Soldier.
	/// </summary>
	private void Awake() {
		
		if (Brain.gameMode != (int)Brain.GameMode.Soldier) {
			GameObject.Destroy(this.gameObject);
			return;
		}
		
	}
	
	
	
	/// <summary>
	/// Resets the round state, creates the per-round collections, and shows the intro object with a
	/// looping sound while the game is paused, then launches initGame.
	/// </summary>
	private void Start(){
		
		if (Brain.gameMode != (int)Brain.GameMode.Soldier) {
			GameObject.Destroy(this.gameObject);
			return;
		}
		
		Time.timeScale = 1f;
		
		// Plain white ambient until transferToNewSceneCompeleted applies the stage light.
		RenderSettings.ambientLight = new Color(1f, 1f, 1f, 1f);
		
		
		// Falls back to the AudioControl on the object named UICamera when none is assigned.
		if(ac == null) {
			ac = GameObject.Find("UICamera").GetComponent<AudioControl>();
		}
		
		ac.initAC();
		
		
		// isInited stays true while initGame loads; Update's game logic waits until it turns
		// false.
		this.isInited = true;
		
		this.isInitedEZGUIControl = false;
		
		isTransferToNewScene = false;
		
		isRestart = false;
		
		isCreatingBoss = false;
		
		this.isCanCreateEnemy = true;
		
		Resources.UnloadUnusedAssets();
		GC.Collect();
		
		atkRaiseTime = 0;
		speedRaiseTime = 0;
		
		weaponDropCount = 0;
		
		Brain.enemyCount = 0;
		
		haveCreatedEnemyCount = 0;
		stEnemyTotal = 0;
		
		timeCountForBoss = 0f;
		upgradePow = 0f;
		bossCount = 0;
		killBossCount = 0;
		
		nowBossCount = 0;
		
		playTimeCount = 0;
		bossModeChangeCount = 0;
		
		
		// The countdown starts at the stage time. A stage enemy total of 0 or less becomes 999999,
		// which in effect lifts the spawn total.
		gamePlayTime = Brain.currentStage.stTime;
		
		if(Brain.currentStage.stEnemyTotal > 0) {
			stEnemyTotal = Brain.currentStage.stEnemyTotal;
		}else {
			stEnemyTotal = 999999;
		}
		
		enemyLowLimit = Brain.currentStage.stSoldierMin;

		enemyUpLimit = Brain.currentStage.stSoldierMax;
		
		// Fresh collections every round; clearParameters nulls them when the object is destroyed.
		Brain.dropWeaponID = new List<string>();
		Brain.dropWeapons = new List<GameObject>();

		enemyObjID = new List<string>();
		enemyObjs = new List<GameObject>();
		enemyObjMap = new Dictionary<GameObject, string>();
		
		setPointEnemyIndex = new Dictionary<GameObject, int>();
		setPointIndex = new Dictionary<GameObject, int>();
		
		bossHps = new Dictionary<GameObject, BossHp>();
		
		enPrefabs = new List<GameObject>();
		enTextures = new List<Texture>();
		
		bossPrefabs = new List<GameObject>();
		bossTextures = new List<Texture>();
		
		isBossBig = new Dictionary<GameObject, bool>();
		weaponEffs = new Dictionary<string, GameObject>();
		
		// lastCameraMoveTime of −10 lets the first boss pan pass the 10-unit spacing check at the
		// start, and lastBossHurtSound of −3 does the same for the 3-second hurt-voice throttle.
		zoomCount = 0;
		lastCameraMoveTime = -10f;
		lastBossHurtSound = -3f;
		bossCreateSounds = new Dictionary<string, AudioClip>();
		bossHurtSounds = new Dictionary<string, AudioClip>();
		
		beginCreateAI = false;
		
		// Controls stay hidden and the game stays paused through the intro;
		// transferToNewSceneCompeleted reverses both.
		controlPanel.SetActive(false);
		
		GameStatus.isPause = true;
		
		// The field is replaced by its instance so that transferToNewSceneCompeleted destroys the
		// spawned intro, not the prefab.
		GameObject vsObj = Instantiate(vs) as GameObject;
		
		vsObj.transform.parent = this.generalContainer.transform.FindChild("UI");
		vsObj.transform.localPosition = new Vector3(0, 0, 0);
		vs = vsObj;
		
		// Loops the intro sound on the ES source until transferToNewSceneCompeleted stops it.
		AudioSource tempSound = ac.getAudioSource("ES");
		
		tempSound.clip = eyeAgainstSound;
		tempSound.loop = true;
		tempSound.Play();
		
		
		
		this.StartCoroutine(initGame());
		
		Debug.Log("initing");
		
	}
	
	
	/// <summary>
	/// Per-frame part of the round, running only after the intro and while not paused or finished:
	/// advances the countdown, refreshes the timer and keeps the super bars in step.
	/// </summary>
	private void Update(){
		
		if (Brain.gameMode != (int)Brain.GameMode.Soldier) {
			GameObject.Destroy(this.gameObject);
			return;
		}
		
		// Runs once, on the first frame after initGame sets isInited false, and that call starts
		// the round.
		if(!this.isInitedEZGUIControl && ! this.isInited) {
			this.isInitedEZGUIControl = true;
			this.transferToNewSceneCompeleted();
		}
		
		if(!isTransferToNewScene) {
			return;
		}
		
		if(isInited) {
			return;
		}
		
		if(isGameFinished || isPlayerDead) {
			return;
		}
		
		if(GameStatus.isPause) {
			return;
		}
		
		// Advances the countdown and ends the round once it has fallen below zero.
		checkGameFinish(Brain.currentStage.stTagID[0]);
		
		// The HUD timer shows whole seconds, truncated.
		gameDataUpdate.TimeNum( (int) gamePlayTime);
		
		
		// Super energy can be spent elsewhere, so when its whole-bar count falls the HUD drops the
		// difference. Example: curSuperHp goes from 3.0 to 1.2 with lastSuperHp 3, so 2 bars are
		// removed and lastSuperHp becomes 1.
		if((int)Brain.curSuperHp < lastSuperHp) {
			
			gameDataUpdate.SubSuperHp((lastSuperHp - (int)Brain.curSuperHp));
			lastSuperHp = (int)Brain.curSuperHp;
			
		}
		
	}
	
	
	/// <summary>
	/// Fixed-step game logic: buff timers, the difficulty counter, the spawn switch, spawn passes
	/// and the boss-cap clock.
	/// </summary>
	private void FixedUpdate() {
		
		
		if (Brain.gameMode != (int)Brain.GameMode.Soldier) {
			GameObject.Destroy(this.gameObject);
			return;
		}
		
		// Nothing advances before the round starts or while paused. Both finish paths pause, so
		// this also stops everything at the end of a round.
		if(!isTransferToNewScene) {
			return;
		}
		
		
		
		if(GameStatus.isPause) {
			return;
		}
		
		
		// Item buffs count down in fixed steps. When a buff runs out, the stat is reset to the
		// cloth base value, not to the value it had before the pickup.
		if(atkRaised) {
			
			if(atkRaiseTime > 0) {
				
				atkRaiseTime--;
				
			}else {
				
				pcScript.editAtk(GameData.clothes[Brain.currentCharacter.clothID].clothAtk);
				
				atkRaised = false;
				
			}
			
		}
		
		if(speedRaised) {
			
			if(speedRaiseTime > 0) {
				
				speedRaiseTime--;
				
			}else {
				
				pcScript.editSpeed(GameData.clothes[Brain.currentCharacter.clothID].clothSpeed);
				
				speedRaised = false;
				
			}
			
		}
		
		// Difficulty steps happen only on stages with bosses. Each time the counter passes 30 ×
		// (bossCount + 1), bossCount rises, and upgradePow is 0.5 × bossCount up to 14 steps, then
		// gains 1 per step. Example: just past 30, bossCount is 1 and upgradePow 0.5, so new
		// enemies get 1.5 × base HP; step 14 gives 7.0 and step 15 gives 8.0.
		if(Brain.currentStage.stBossID.Length > 0) {
			
			if( timeCountForBoss > (30 * (bossCount + 1)) && timeCountForBoss > 0) {
				
				bossCount ++;
				
				if(bossCount < 15) {
					upgradePow = (0.5f * bossCount);
				}else {
					upgradePow += 1f;
				}
				
				gameDataUpdate.CreateUnlimitedTipLanguage(bossCount);
			}
			
			
			// Adds 0.02 per fixed step whatever the physics timestep is, so it matches seconds
			// only when that step is 0.02.
			timeCountForBoss += 0.02f;
			
		}
		
		
		
		
		// Spawning turns on below the minimum and off at the maximum. Example: with min 3 and max
		// 8, 2 alive turns it on, it stays on at 5, and it turns off at 8 or when the round total
		// is used up.
		if(Brain.enemyCount < enemyLowLimit ) {
			
			beginCreateAI = true;
			
		}
		
		if(Brain.enemyCount >= Brain.currentStage.stSoldierMax ||  this.haveCreatedEnemyCount >= this.stEnemyTotal ) {
			
			beginCreateAI = false;
			
		}
		
		
		
		// createEnemies clears this flag while it runs and sets it again at its end, so only one
		// pass runs at a time and a new one starts about every 0.5 s.
		if(isCanCreateEnemy) {
			this.StartCoroutine(createEnemies());
		}
		
		
		// Raises the boss cap up to 5. playTimeCount starts at 0, so the first increase comes on
		// the second step; each later one comes about 1502 steps apart (1500 down to −1, then the
		// reset).
		if(this.bossModeChangeCount < 5) {
			
			if(this.playTimeCount < 0) {
				
				bossModeChangeCount ++;
				
				playTimeCount = 1500;
				
			}else {
				playTimeCount --;
			}
			
		}
		
	}
	
	
	private IEnumerator initGame() {
		
		// A step machine that does one step per frame, which spreads stage loading over at least
		// 18 frames. The order matters, because later steps read what earlier ones set.
		int step = 0;
		string pn = string.Empty;
		
		while(step < 18) {
			
			// Yielding a plain value waits one frame before the next step.
			yield return step;
			
				
			if(step == 0) {
				
				sf = mainCam.GetComponent<CameraFollow>();
				sf.initTargetTemp();
				
				playerContainer = GameObject.Find("PlayerContainer");
				
				step ++;
				
			}else if(step == 1) {
				
				// The light is read again in transferToNewSceneCompeleted, where it is applied.
				Brain.currentStage.stageLight = DataLoad.getLight(Brain.currentStage.stagePrefabID);
				
				step ++;
				
			}else if(step == 2) {
				
				
				// Set point data must exist before step 4 builds spawn points and step 6 places
				// the player on one.
				Brain.currentStage.setPoint = DataLoad.getSetPointVOs(Brain.currentStage.stagePrefabID);
				
				step ++;
				
			}else if(step == 3) {
				
				// Scene04 gets no camera effect; other stages load one from CamEff and attach it
				// to the main camera.
				if(!"Scene04".Equals(Brain.currentStage.stagePrefabID)) {
					
					GameObject camEff = Instantiate(Resources.Load("CamEff/" + getCamEffect(Brain.currentStage.stagePrefabID))) as GameObject;
					camEff.transform.parent = this.mainCam.transform;
					camEff.transform.localPosition = new Vector3(0, 0, 0);
					camEff.transform.localRotation = new Quaternion(0,0,0,0);
					
				}
				
				step ++;
				
			}else if(step == 4) {
				
				initCreateEnemyPoint();
				
				step ++;
				
			}else if(step == 5) {
				
				
				
				// Builds the name-to-prefab lookup before createPlayer reads weapon effects from
				// it in step 14. weapEffsTemp is dropped afterwards, so this step cannot run
				// twice.
				foreach( GameObject iter in weapEffsTemp) {
					weaponEffs.Add(iter.name, iter);
				}
				
				
				weapEffsTemp = null;
				
				step ++;
				
			}else if(step == 6) {
				
				// Needs setPoints from step 4 and playerContainer from step 0.
				initPlayerPosition();
				
				step ++;
				
			}else if(step == 7) {
				
				BMG = Resources.Load("BGM/" + getSceneBGMName(Brain.currentStage.stagePrefabID)) as AudioClip;
				
				// pn is the voice prefix for the worn cloth; steps 8 to 12 use it to build clip
				// paths.
				ClothVO cloth = GameData.clothes[Brain.currentCharacter.clothID];
				pn = getPlayerIconName(cloth.clothPrefabID);
				
				step ++;
				
			}else if(step == 8) {
				
				
				playerVocalEnter = Resources.Load("BGM/DUB_CHAR_" + pn + PLAYER_STATUS_ENTER) as AudioClip;
				
				step ++;
				
			}else if(step == 9) {
				
				
				
				playerVocalHurt = Resources.Load("BGM/DUB_CHAR_" + pn + PLAYER_STATUS_HURT) as AudioClip;
				step ++;
			}else if(step == 10) {
				
				
				playerVocalLose = Resources.Load("BGM/DUB_CHAR_" + pn + PLAYER_STATUS_LOSE) as AudioClip;
				
				step ++;
			}else if(step == 11) {
				
				
				playerVocalSkill = Resources.Load("BGM/DUB_CHAR_" + pn + PLAYER_STATUS_SKILL) as AudioClip;
				
				step ++;
			}else if(step == 12) {
				
				
				playerVocalWin = Resources.Load("BGM/DUB_CHAR_" + pn + PLAYER_STATUS_WIN) as AudioClip;
				
				step ++;
			}else if(step == 13) {
				
				step ++;
			}else if(step == 14) {
				
				// Runs after the voice clips and the effect lookup are ready. It also assigns
				// pcScript, which FixedUpdate, item effects and weapon changes use.
				createPlayer();
				
				step ++;
				
			}else if(step == 15) {
				
				// Prefabs are added in stSoldierID order, so the index that randomID returns for
				// an ID also indexes enPrefabs. One frame is yielded per prefab.
				for(int i = 0; i < Brain.currentStage.stSoldierID.Length; i ++) {
					
					string enID = Brain.currentStage.stSoldierID[i];
					EnemyVO enVO = GameData.enemies[enID];
					
					enPrefabs.Add(Resources.Load("Character/" + enVO.enID) as GameObject);
					
					yield return step;
					
				}
				
				step ++;
				
				
			}else if(step == 16) {
				
				// bossPrefabs gets one entry per stBossID entry, even for a repeated ID, so
				// createBoss can use one random index for both. The sound maps are keyed by ID and
				// filled once per ID.
				for(int i = 0; i < Brain.currentStage.stBossID.Length; i ++) {
					
					string bossID = Brain.currentStage.stBossID[i];
					EnemyVO bossVO = GameData.enemies[bossID];
					
					bossPrefabs.Add(Resources.Load("Character/" + bossVO.enID) as GameObject);
					if(!this.bossCreateSounds.ContainsKey(bossID)) {
						
						// When the boss shares a voice with the player's character, the player
						// clips already loaded are reused instead of being loaded again.
						if(checkIsTheSameSoundAsPlayer(bossID, GameData.clothes[Brain.currentCharacter.clothID].clothPrefabID) ) {
							
							this.bossCreateSounds.Add(bossID, playerVocalEnter);
							this.bossHurtSounds.Add(bossID, playerVocalHurt);
						}else {
							
							// Bosses with no voice prefix get the generic warning sound on arrival
							// and a null hurt clip, which enemyHurt skips.
							string sn = getBossCreateSoundName(bossID);
							
							if(sn != null) {
								yield return step;
								
								this.bossCreateSounds.Add(bossID, Resources.Load( sn + PLAYER_STATUS_ENTER) as AudioClip);
								
								yield return step;
								yield return step;
								
								this.bossHurtSounds.Add(bossID, Resources.Load(sn + PLAYER_STATUS_HURT) as AudioClip);
								
								
							}else {
								this.bossCreateSounds.Add(bossID, bossWarnningSound);
								
								this.bossHurtSounds.Add(bossID, null);
							}
							
							
						}
						
					}
					
					
					
					yield return step;
					
				}
				
				
				
				step ++;
				
				
			}else if(step == 17) {
				
				System.GC.Collect();
				step ++;
				
			}
			
		}
		
		// After loading, plays the entry voice and shows the hins object under UI; the prefab
		// field is then dropped.
		ac.getAudioSource("PV").PlayOneShot(this.playerVocalEnter);
		
		
		GameObject hinsObj = Instantiate(hins) as GameObject;
		hinsObj.transform.parent = GameObject.Find("UI").transform;
		hinsObj.transform.localPosition = new Vector3(0, 0, 0);
		hinsObj = null;
		
		hins = null;
		
		
		// After six seconds isInited goes false, and the next Update starts the round.
		yield return new WaitForSeconds(6f);
		
		
		this.isInited = false;
		
		
	}
	
	
	/// <summary>
	/// Tears down the round state on destroy. Counters go back to zero and most references are
	/// nulled so their assets can be unloaded, and static Brain and GameStatus values are reset as
	/// well.
	/// </summary>
	protected void clearParameters() {
		
		nowBossCount = 0;
		playTimeCount = 0;
		bossModeChangeCount = 0;
		
		weaponEffs = null;
		newDefaultWpID= null;
		
		killBossCount = 0;
		isBossBig = null;
		
		bossHps = null;
		
		
		enPrefabs = null;
		
		sf = null;
		
		zoomCount = 0;
		lastCameraMoveTime = -10f;
		lastBossHurtSound = -3f;
		bossCreateSounds = null;
		bossHurtSounds = null;
		
		bossCount = 0;
		
		timeCountForBoss = 0f;
		
		isFinishTarget = false;
		isGameFinished = false;
		isCreatingBoss = false;
		
		// Clears the shared pause flag so the next scene does not start paused.
		GameStatus.isPause = false;
		
		atkRaised = false;
		speedRaised = false;
		isCanCreateEnemy = true;
		speedRaiseTime = 0;
		atkRaiseTime = 0;
		pcScript = null;
		
		beginCreateAI = false;
		
		// Clear throws if Start never created these dictionaries; OnDestroy catches that.
		setPointEnemyIndex.Clear();
		setPointIndex.Clear();
		setPointIndex = null;
		setPointEnemyIndex = null;
		
		haveCreatedEnemyCount = 0;
		stEnemyTotal = 0;
		
		starCount = 0;
		
		Brain.curSuperHp = 0;
		lastSuperHp = 0;
		
		upgradePow = 0f;
		
		// A restart keeps the stage and character but returns the character to the cloth's default
		// weapon; otherwise both are cleared.
		if(!isRestart) {
			Brain.currentCharacter = null;
			Brain.currentStage = null;
		}else {
			Brain.currentCharacter.weaponID = GameData.clothes[Brain.currentCharacter.clothID].defaultWeaponID;
		}
		
		Brain.enemyCount = 0;
		
		
		
		attackEffect = null;
		
		createEnemyPoint = null;
		
		wEff01 = null;
		wEff01_2 = null;
		
		w2 = null;
		
		weaponTails2 = null;
		weaponTails = null;
		
		w = null;
		
		playerContainer = null;
		p = null;
		isCreatingAI = false;
		
		// Back to true, so a fresh instance waits for its own initGame.
		isInited = true;
		
		Brain.dropWeapons = null;
		Brain.dropWeaponID = null;
		
		enemyObjID = null;
		enemyObjs = null;
		enemyObjMap = null;
		
		isRestart = false;
	}
	
	
	/// <summary>
	/// Builds one trigger object per stage set point under generalContainer, each with a kinematic
	/// rigidbody, a trigger sphere, and a SetPoint in Hold state sized by the point's total, and
	/// records its spawn centre in createEnemyPoint.
	/// </summary>
	private void initCreateEnemyPoint() {
		
		
		createEnemyPoint = new Vector3[Brain.currentStage.setPoint.Length];
		
		setPoints = new GameObject[Brain.currentStage.setPoint.Length];
		spScripts = new SetPoint[Brain.currentStage.setPoint.Length];
		
		for(int i = 0; i < createEnemyPoint.Length; i ++) {
			
			SetPointVO spVO = Brain.currentStage.setPoint[i];
			
			createEnemyPoint[i] = new Vector3(spVO.createX, spVO.createY, spVO.createZ);
			
			GameObject levelPoint = new GameObject("SetPoint" + i);
			levelPoint.transform.parent = this.generalContainer.transform;
			levelPoint.transform.position = new Vector3(spVO.x, spVO.y, spVO.z);
			
			levelPoint.AddComponent("Rigidbody");
			levelPoint.AddComponent("SphereCollider");
			levelPoint.AddComponent("SetPoint");
			
			SetPoint temp = levelPoint.GetComponent("SetPoint") as SetPoint;
			temp.init(i, (int)SetPoint.setPointStateEnum.Hold, Brain.currentStage.setPoint[i].total);
			
			// Kinematic with no gravity, so the point stays put while its trigger collider still
			// reports overlaps.
			levelPoint.rigidbody.isKinematic = true;
			levelPoint.rigidbody.useGravity = false;
			levelPoint.collider.isTrigger = true;
			
			SphereCollider collider01 = levelPoint.collider as SphereCollider;
			
			// The trigger radius is twice the point's width, while the spawn ring in createEnemies
			// uses width − 50. Example: width 150 gives a trigger radius of 300 and a spawn radius
			// of 100.
			collider01.radius = spVO.width * 2;
			
			setPoints[i] = levelPoint;
			spScripts[i] = temp;
			
		}
		
	}
	
	
	/// <summary>
	/// Called once from Update when the intro ends. Unpauses, applies the stage light, stops the
	/// intro loop, destroys the intro object, shows the controls, fills the HUD and starts looping
	/// background music.
	/// </summary>
	override public void transferToNewSceneCompeleted() {
		
		
		isTransferToNewScene = true;
		
		GameStatus.isPause = false;
		mainCam.enabled = true;
		
		
		Brain.currentStage.stageLight = DataLoad.getLight(Brain.currentStage.stagePrefabID);
		
		// Stage light channels are 0–255 and become 0–1 colour components. Example: R 128 gives
		// about 0.502.
		RenderSettings.ambientLight = new Color(Brain.currentStage.stageLight.R * 1f / 255f, Brain.currentStage.stageLight.G * 1f / 255f, Brain.currentStage.stageLight.B * 1f / 255f, Brain.currentStage.stageLight.A * 1f / 255f);
		
		AudioSource tempSound = ac.getAudioSource("ES");
		tempSound.Stop();
		tempSound.clip = null;
		tempSound.loop = false;
		
		Destroy(vs);
		
		controlPanel.SetActive(true);
		
		gameDataUpdate.init();
		
		ClothVO cloth = GameData.clothes[Brain.currentCharacter.clothID];
		
		gameDataUpdate.CreatePlayerIcon(this.getPlayerIcon(cloth.clothPrefabID));
		
		// The level is the last character of the cloth name read as a digit, so a name ending in 3
		// gives level 3; int.Parse throws when that character isn't a digit.
		string lvString2 = cloth.clothName.Substring(cloth.clothName.Length - 1);
		
		gameDataUpdate.PlayerLevelNum(int.Parse(lvString2));
		
		WeaponVO weapon = GameData.weapons[Brain.currentCharacter.weaponID];
		
		string lvString = weapon.wpName.Substring(weapon.wpName.Length - 1);
		
		gameDataUpdate.ChangeWeaponIcon(this.getWeaponIcon(weapon.weaponPrefabID), int.Parse(lvString));
		
		gameDataUpdate.PointsNum(0);
		
		GameUIDataUpdate.gameTime = Brain.currentStage.stTime;
		
		gameDataUpdate.countTimeBegin();
		
		// The HUD's player HP scale is one third of the cloth HP.
		gameDataUpdate.maxPHp = cloth.clothHp * 1f/ 3;
		
		gameDataUpdate.TimeNum( (int) gamePlayTime);
		
		
		ac.getAudioSource("BGM").clip = this.BMG;
		ac.getAudioSource("BGM").Play();
		ac.getAudioSource("BGM").loop = true;
		
		
	}
	
	
	/// <summary>
	/// Clears the container reference that spawns, set points and the intro are parented to.
	/// </summary>
	override public void resetGeneralContainer() {
		
		this.generalContainer = null;
	}
	
	
	/// <summary>
	/// One spawn pass started by FixedUpdate. After 0.5 s it finds the first set point that is not
	/// in Attack state and has an empty slot, then queues a soldier or a boss for each slot from a
	/// random start index to the end.
	/// </summary>
	private IEnumerator createEnemies() {
		
		isCanCreateEnemy = false;
		
		yield return new WaitForSeconds(0.5f);
		
		if(beginCreateAI && this.haveCreatedEnemyCount < this.stEnemyTotal) {
			
			isCreatingAI = true;
			
			// Starts at point 0 and is replaced below once a set point with a free slot is found.
			Vector3 pos = this.createEnemyPoint[0];
			
			int currentEnemyPointIndex = 0;
			
			
			while(currentEnemyPointIndex < spScripts.Length) {
				
				bool hasFreeSlot = false;
				
				if(spScripts[currentEnemyPointIndex].GetSetPointState() == (int)SetPoint.setPointStateEnum.Attack) {
					currentEnemyPointIndex ++;
					continue;
				}
				for(int i = 0; i < spScripts[currentEnemyPointIndex].enemies.Length; i ++) {
					
					if(spScripts[currentEnemyPointIndex].enemies[i] == null) {
						
						hasFreeSlot = true;
						
						break;
					}
					
					
				}
				
				
				if(hasFreeSlot) {
					
					break;
					
				}
				
				currentEnemyPointIndex ++;
			}
			
			
			
			// Every set point is attacking or full, so spawning is switched off until FixedUpdate
			// turns it on again below the minimum.
			if(currentEnemyPointIndex < spScripts.Length) {
				
				pos = this.createEnemyPoint[currentEnemyPointIndex];
				
				int indexOfEvo = 0;
				
				// One soldier type per pass; indexOfEvo also indexes enPrefabs because both follow
				// stSoldierID.
				string enVOId = randomID(Brain.currentStage.stSoldierID, out indexOfEvo);
				
				if(indexOfEvo != -1 && enVOId != null && !"".Equals(enVOId)) {
					
					{
						
						// Slots sit on a ring around the spawn centre, one angle step per slot.
						// Example: 4 slots and width 150 give angle π/2 and radius 100.
						int enemyPointEnemyTotal = spScripts[currentEnemyPointIndex].enemies.Length;
						
						
						
						float radius = Brain.currentStage.setPoint[currentEnemyPointIndex].width - 50;
						
						float angle = 2 * Mathf.PI / enemyPointEnemyTotal;
						
						// Slots below startIndex are skipped this pass; slots that are already
						// filled are rejected later, in WaitAndBuild.
						int startIndex = UnityEngine.Random.Range(0, enemyPointEnemyTotal);
						
						for(int i = startIndex; i < enemyPointEnemyTotal; i ++) {
							
							// Checked when queuing; each delayed spawn checks the cap again.
							if(Brain.enemyCount >= this.enemyUpLimit) {
								break;
							}
							
							{
								
								// While the live-boss count stays below the current boss cap minus
								// one, slots get bosses instead of soldiers. Example: cap 3 with 1
								// boss alive spawns a boss, and with 2 alive spawns a soldier. A
								// stage without boss IDs always gets soldiers.
								if(this.nowBossCount + 1 >= this.bossModeChangeCount || Brain.currentStage.stBossID.Length == 0) {
									
									EnemyVO	evo = GameData.enemies[enVOId];
									GameObject currentEnemy = this.enPrefabs[indexOfEvo];
									Texture enTex = null;
									
									
									// The delay is 1 s times the slot index, so slots appear one
									// by one. With startIndex 4 of 6 slots, slots 4 and 5 appear
									// after 4 and 5 s.
									this.StartCoroutine(WaitAndBuild(pos, i, currentEnemyPointIndex, currentEnemy, evo.enID, enTex, angle, radius, 1f, evo.enAtkArea));
									
									enTex = null;
									currentEnemy = null;
									
								}else {
									
									
									
									this.StartCoroutine(createBoss(1f, i, angle, radius));
									
									
									
									
								}
								
							}
							
							
						}
						
						
					}
					
					
				}
				
				
			}else {
				
				beginCreateAI = false;
				
			}
			
			isCreatingAI = false;
		}
		
		
		isCanCreateEnemy = true;
		
	}
	
	
	/// <summary>
	/// Spawns one soldier into a slot after a delay, but only if the slot is still empty, the
	/// player container exists and the live count is under the cap; then records the slot for
	/// enemyDie.
	/// </summary>
	private IEnumerator WaitAndBuild(Vector3 pos, int i, int currentEnemyPointIndex, GameObject currentEnemy, 
	                                 string enID, Texture enTex, float angle, float radius, float lazyTime, int atkDistance) {
		
		
		yield return new WaitForSeconds(lazyTime * i);
		
		if(spScripts[currentEnemyPointIndex].enemies[i] == null && this.playerContainer != null && Brain.enemyCount < this.enemyUpLimit) {
			
			// Ring position: x adds the sine and z the cosine of the slot angle. Example: centre
			// (0, 0, 0), angle π/2, radius 100 and slot 2 give (0, 0, −100).
			Vector3 posNew = new Vector3(pos.x, pos.y, pos.z);
			posNew.x = pos.x + Mathf.Sin(angle * i) * radius;
			posNew.z = pos.z + Mathf.Cos(angle * i) * radius;
			
			GameObject en = createEnemy(posNew, spScripts[currentEnemyPointIndex], i, currentEnemy, enID, enTex, atkDistance);
			setPointEnemyIndex.Add(en, i);
			
			setPointIndex.Add(en, currentEnemyPointIndex);
			
		}
		
	}
	
	
	/// <summary>
	/// Spawns one boss into the first empty slot of the first set point that is not attacking, with
	/// HP, speed and attack scaled by (1 + upgradePow). It registers the boss like a soldier, plus
	/// an HP bar and an arrival cue.
	/// </summary>
	private IEnumerator createBoss(float lazyTime, int i, float angle, float radius) {
		
		if(lazyTime > 0) {
			yield return new WaitForSeconds(lazyTime * i);
		}
		
		this.isCreatingBoss = true;
		
		
		bool canCreateBoss = true;
		
		
		
		if(Brain.currentStage.stBossID.Length == 0) {
			canCreateBoss = false;
		}
		
		// A delayed spawn respects the live cap; a call with no delay skips that check.
		if(lazyTime > 0 && Brain.enemyCount >= this.enemyUpLimit) {
			canCreateBoss = false;
		}
		
		int currentEnemyPointIndex = 0;
		
		while(currentEnemyPointIndex < spScripts.Length && canCreateBoss) {
			
			bool hasFreeSlot = false;
			
			if(spScripts[currentEnemyPointIndex].GetSetPointState() == (int)SetPoint.setPointStateEnum.Attack) {
				currentEnemyPointIndex ++;
				continue;
			}
			
			for(int j = 0; j < spScripts[currentEnemyPointIndex].enemies.Length; j ++) {
				
				if(spScripts[currentEnemyPointIndex].enemies[j] == null) {
					
					hasFreeSlot = true;
					
					// Re-checks the boss cap after the delay. A full cap ends the search without
					// spawning, because hasFreeSlot is already set.
					if(this.nowBossCount + 1 >= this.bossModeChangeCount) {
						break;
					}
					
					Vector3 pos = this.createEnemyPoint[currentEnemyPointIndex];
					
					SetPoint spScript = spScripts[currentEnemyPointIndex];
					
					Vector3 posNew = new Vector3(pos.x, pos.y, pos.z);
					
					// The ring position uses the queued slot i, while the boss is stored in the
					// first free slot j; the two can differ.
					posNew.x = pos.x + Mathf.Sin(angle * i) * radius;
					posNew.z = pos.z + Mathf.Cos(angle * i) * radius;
					
					
					System.Random rd = new System.Random();
					
					int rdResult = 0;
					
					// Until the cap reaches 5 the last stBossID entry is excluded, since Next's
					// upper bound is exclusive; with a single boss ID, Next(0, 0) returns 0.
					if(this.bossModeChangeCount == 5) {
						rdResult = rd.Next(0, Brain.currentStage.stBossID.Length);
					}else {
						rdResult = rd.Next(0, Brain.currentStage.stBossID.Length - 1);
					}
					
					if(rdResult >= Brain.currentStage.stBossID.Length) {
						rdResult = Brain.currentStage.stBossID.Length - 1;
					}
					string key = Brain.currentStage.stBossID[rdResult];
					EnemyVO evo = GameData.enemies[key];
					
					// rdResult indexes bossPrefabs and stBossID together, which initGame keeps
					// aligned.
					GameObject boss = Instantiate(bossPrefabs[rdResult]) as GameObject;
					
					boss.transform.parent = generalContainer.transform;
					
					GameObject enemyModel = boss.transform.FindChild("Boss").gameObject;
					
					Transform mtTransform = enemyModel.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
					
					boss.transform.position = posNew;
					boss.transform.rotation = new Quaternion(0,180,0,0);
					
					EnemyControl ec = (EnemyControl)boss.GetComponent("EnemyControl");
					ec.player = this.playerContainer;
					
					GameObject enemyVision = boss.transform.FindChild("DirenVision").gameObject;
					
					// Attack type 4 marks a ranged boss that fires the shared bullet prefab.
					if(GameData.enemies[key].enWeapAct == 4) {
						ec.bulletPrefab = bullet;
						ec.SetIsUseRangeWeapon(true);
					}
					
					EnemyVision ev = (EnemyVision)enemyVision.GetComponent("EnemyVision");
					ev.player = this.playerContainer;
					ev.enemyMain = boss;
					ev.enemyModel = enemyModel;
					
					ev.distance = evo.enAtkArea;
					
					ec.enemyModel = enemyModel;
					
					ec.brain = this.gameObject;
					ec.bScript = this;
					
					// A set point in Hold state passes 6 to init and any other state passes 0;
					// init receives the spawn centre, not the ring position.
					if(spScript.GetSetPointState() == (int)SetPoint.setPointStateEnum.Hold) {
						ec.init(pos, 6);
					}else {
						ec.init(pos, 0);
					}
					
					// Example: enHp 1000 with upgradePow 1.5 gives 2500 as both current and max
					// HP. Attack rate and animation speed are not scaled.
					ec.initAttackSystem((int)(evo.enHp * (1.0f + this.upgradePow)), 
					                    (int)(evo.enHp * (1.0f + this.upgradePow)), (int)evo.enAtkRate, evo.enAtkAniSpd, (int)(evo.enSpeed * (1.0f + this.upgradePow)), (int)(evo.enAtk * (1.0f + this.upgradePow)));
					
					
					spScript.enemies[j] = boss;
					
					GameObject bornEffObj = Instantiate(bornEff) as GameObject;
					bornEffObj.transform.parent = boss.transform;
					bornEffObj.transform.localPosition = new Vector3(0, 0, 0);
					
					enemyObjMap.Add(boss, key);
					
					Brain.enemyCount ++;
					
					nowBossCount ++;
					
					haveCreatedEnemyCount ++;
					
					gameDataUpdate.CreateTipIcon(boss, 1);
					
					BossHp hp = gameDataUpdate.CreateBossHp( boss, getBossNameId(evo.enID));
					
					// The HP bar's maximum uses the same scaled value, so its ratio matches
					// EnemyControl's.
					hp.SetBossMaxHp((int)(evo.enHp * (1.0f + this.upgradePow)));
					
					bossHps.Add(boss, hp);
					
					// Stays false until enemyHurt sees the boss below half HP and enlarges it,
					// which happens once.
					isBossBig.Add(boss, false);
					
					
					setPointEnemyIndex.Add(boss, j);
					
					setPointIndex.Add(boss, currentEnemyPointIndex);
					
					
					// The arrival cue uses the boss voice that initGame chose for this ID.
					this.StartCoroutine(setCameraFollowTarget(boss.transform, this.bossCreateSounds[key]) );
					
					break;
					
				}
				
				
			}
			
			if(hasFreeSlot) {
				break;
			}
			
			currentEnemyPointIndex ++;
		}
		
		isCreatingBoss = false;
		
	}
	
	
	/// <summary>
	/// Instantiates a soldier and wires its control and vision to the player and this brain. It may
	/// enlarge it, sets scaled stats, stores it in the set point slot and counts it; the caller
	/// records the slot maps.
	/// </summary>
	private GameObject createEnemy(Vector3 position, SetPoint spScript, int i,  GameObject key, string enID, Texture enTexture, int atkDistance){
		
		Quaternion posRotation = new Quaternion(0,0,0,0);
		
		GameObject enemyObj = (GameObject)(Instantiate(key, position, posRotation));
		
		enemyObj.transform.parent = generalContainer.transform;
		
		
		EnemyControl enemyControl = (EnemyControl)enemyObj.GetComponent("EnemyControl");
		enemyControl.player = this.playerContainer;
		
		GameObject enemyModel = enemyObj.transform.FindChild("DiRen").gameObject;
		
		GameObject enemyVision = enemyObj.transform.FindChild("DirenVision").gameObject;
		
		
		EnemyVision ev = (EnemyVision)enemyVision.GetComponent("EnemyVision");
		ev.player = this.playerContainer;
		ev.enemyMain = enemyObj;
		ev.enemyModel = enemyModel;
		
		ev.distance = atkDistance;
                 

		if(!"TEX_CHAR_ZABING".Equals(GameData.enemies[enID].enTextureID)) {
			Transform mtTransform = enemyModel.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
		}
		
		
		enemyControl.enemyModel = enemyModel;
		enemyControl.brain = this.gameObject;
		enemyControl.bScript = this;
		
		
		if(GameData.enemies[enID].enWeapAct == 4) {
			enemyControl.bulletPrefab = bullet;
			enemyControl.SetIsUseRangeWeapon(true);
		}
		
		
		if(spScript.GetSetPointState() == (int)SetPoint.setPointStateEnum.Hold) {
			enemyControl.init(position, 6);
		}else {
			enemyControl.init(position, 0);
		}
		
		bool isBig = false;
		
		// stSoldierBig is a percent chance; a big soldier is scaled 1.8 and its vision distance
		// doubled.
		if(isBigOrDrop(Brain.currentStage.stSoldierBig)) {
			
			enemyObj.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
			
			ev.distance = ev.distance * 2;
			
			isBig = true;
			
		}
		
		EnemyVO evo = GameData.enemies[enID];
                   
		if(isBig) {
			// HP, speed and attack scale by (1 + upgradePow). Example: enAtk 40 with upgradePow
			// 0.5 gives 60.
			enemyControl.initAttackSystem((int)(evo.enHp * (1.0f + this.upgradePow)), (int)(evo.enHp * (1.0f + this.upgradePow)), (int)evo.enAtkRate, evo.enAtkAniSpd, 
		                                  (int)(evo.enSpeed * (1.0f + this.upgradePow)), (int)(evo.enAtk * (1.0f + this.upgradePow) ));
		}else {
			enemyControl.initAttackSystem((int)(evo.enHp * (1.0f + this.upgradePow)), (int)(evo.enHp * (1.0f + this.upgradePow)), (int)evo.enAtkRate, evo.enAtkAniSpd, 
		                             (int)(evo.enSpeed * (1.0f + this.upgradePow)), (int)(evo.enAtk * (1.0f + this.upgradePow)) );
		}
		
		
		spScript.enemies[i] = enemyObj;
		
		GameObject bornEffObj = Instantiate(bornEff) as GameObject;
		bornEffObj.transform.parent = enemyObj.transform;
		bornEffObj.transform.localPosition = new Vector3(0, 0, 0);
		
		// The map value is the enemy ID, which enemyDie and enemyHurt look up; getClosestEnemy
		// walks its keys.
		enemyObjMap.Add(enemyObj, enID);
		
		Brain.enemyCount ++;
		
		haveCreatedEnemyCount ++;
		
		gameDataUpdate.CreateTipIcon(enemyObj, 0);
		
		
		return enemyObj;
		
	}

	
	
	/// <summary>
	/// Builds the player from the worn cloth: model, texture, skill animation, one or two weapons
	/// with effects, foot effects and hit sounds. The pointer, shadow and walk-effect template
	/// fields are cleared after use, so it runs once per instance.
	/// </summary>
	private void createPlayer() {
		
		ClothVO cloth = GameData.clothes[Brain.currentCharacter.clothID];
		
		string skillAni = this.getPlayerSkillAniName(cloth.clothPrefabID);
		
		GameObject player = (GameObject)(Instantiate(Resources.Load("Character/" + cloth.clothPrefabID)));
		
		player.name = Brain.currentCharacter.clothID;
		
		player.tag = "Player";
		
		// The cloth texture goes on the spine bone's renderer.
		Transform modelFT = player.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
		modelFT.gameObject.renderer.material.mainTexture = Resources.Load("Texture/" + cloth.clothTextureID) as Texture;
		
		p = player;
		
		if(player.GetComponent("Animation") == null) {
			player.AddComponent("Animation");
		}
		
		// The skill clip is copied by name from this object's own Animation component.
		player.animation.AddClip(base.animation.GetClip(skillAni), skillAni);
		
		// Must come before any pcScript use below, because it assigns pcScript.
		this.bindPlayerToContainer(player, this.playerContainer);
		
		SkillControl sp = this.playerContainer.GetComponent("SkillControl") as SkillControl;
		
		if(sp != null) {
			
			sp.playerModel = player;
			
		}
		
		// The character's weapon is raised to the last level of its line, and that ID becomes the
		// default that breakWeapon and resetDefaultWeapon fall back to.
		newDefaultWpID = DataLoad.getWeaponLastLvWpID(Brain.currentCharacter.weaponID);
		
		Brain.currentCharacter.weaponID = newDefaultWpID;
		
		WeaponVO wpData = GameData.weapons[Brain.currentCharacter.weaponID];
		
		GameObject weapon = (GameObject)(Instantiate(Resources.Load("Weapon/" + wpData.weaponPrefabID)));
		
		weapon.transform.parent = this.getModelRightHandWeap(player);
		weapon.transform.localPosition = new Vector3(0, 0, 0);
		weapon.transform.localRotation = new Quaternion(0,0,0,0);
		
		w = weapon;
		w.collider.enabled = true;
		
		wEff01 = weapon.transform.FindChild("EFF_Weap_01");
		// An empty or null effect name means no effect; any other name must exist in weaponEffs,
		// or the dictionary indexer throws.
		if(GameData.weapons[wpData.wpID].weaponEffect != null && !"".Equals(GameData.weapons[wpData.wpID].weaponEffect)) {
			
			GameObject effect = Instantiate(weaponEffs[GameData.weapons[wpData.wpID].weaponEffect]) as GameObject;
			
			effect.transform.parent = wEff01;
			effect.transform.localPosition = new Vector3(0, 0, 0);
			effect.transform.localRotation = new Quaternion(0,0,0,0);
			
		}
		
		
		if(GameData.weapons[wpData.wpID].weaponTail != null && !"".Equals(GameData.weapons[wpData.wpID].weaponTail)) {
			
			weaponTails = weaponEffs[GameData.weapons[wpData.wpID].weaponTail];
			
			// DouRen weapons carry a left-hand tail whose name has the -L suffix.
			if(wpData.weaponType == WeaponControl.DouRen) {
				weaponTails2 = weaponEffs[GameData.weapons[wpData.wpID].weaponTail + "-L"];
			}
			
		}
		
		if(GameData.weapons[wpData.wpID].attackEffect != null && GameData.weapons[wpData.wpID].attackEffect.Length > 0) {
			
			attackEffect = new GameObject[GameData.weapons[wpData.wpID].attackEffect.Length];
			
			for(int i = 0; i < GameData.weapons[wpData.wpID].attackEffect.Length; i ++) {
				
				string attackEffName = GameData.weapons[wpData.wpID].attackEffect[i];
				
				if("".Equals(attackEffName)) {
					attackEffect[i] = null;
				}else {
					attackEffect[i] = weaponEffs[attackEffName];
				}
				
			}
			
		}
		
		
		
		PlayerWeapon weaponControl = weapon.GetComponent("PlayerWeapon") as PlayerWeapon;
		
		weaponControl.playerContainer = this.playerContainer;
		weaponControl.PackUpWeapon(true);
		
		weaponControl.brain = this.gameObject;
		
		weaponControl.bScript = this;
		
		pcScript.InitSkillAni(skillAni);
		
		pcScript.initCloth(cloth.clothName, cloth.clothID, cloth.clothHp, cloth.clothHp, cloth.clothSpeed, cloth.clothAtk, cloth.clothAtkRate, cloth.clothSkill, cloth.clothSkillCoefficient, cloth.defaultWeaponID);
		
		pcScript.bulletPrefab = bullet;
		
		weaponControl.pcScript = this.pcScript;
		
		// Animation names come from per-weapon-type tables: indices 0, 1, 2 and 4 of
		// commondAniNames, plus the atkAniNames list for attacks.
		weaponControl.WeaponInit(GameData.commondAniNames[wpData.weaponType][0], GameData.commondAniNames[wpData.weaponType][1],	GameData.commondAniNames[wpData.weaponType][2],
		                         GameData.atkAniNames[wpData.weaponType],
		                         GameData.commondAniNames[wpData.weaponType][4],
		                         base.animation);
		
		// The per-stage arrays come from the table methods below, one entry per combo stage.
		weaponControl.InitAttackSystem(wpData.wpChAtk, 
		                               getIsControlMovingInAttack(wpData.weaponType),
		                               getIsMovingAttack(wpData.weaponType),
		                               getFrameForAttackMove(wpData.weaponType),
		                               getAttackMovementDir(wpData.weaponType),
		                               getAttackMovementSpeed(wpData.weaponType),
		                               getIsAttackByFrame(wpData.weaponType),
		                               getFrameForAttack(wpData.weaponType),
		                               IsUseRangedWeapon(wpData.weaponType),
		                               getAtkType(wpData.weaponType),
		                               getIsShake(wpData.weaponType) );
		
		// DouRen weapons get a second copy in the left hand. wp45 has its own -L prefab, and other
		// weapons reuse the right-hand prefab.
		if(wpData.weaponType == WeaponControl.DouRen) {
			
			GameObject weapon2 = null;
			
			if("wp45".Equals(wpData.weaponPrefabID)) {
				weapon2 = (GameObject)(Instantiate(Resources.Load("Weapon/" + wpData.weaponPrefabID + "-L")));
			}else {
				weapon2 = (GameObject)(Instantiate(Resources.Load("Weapon/" + wpData.weaponPrefabID)));
			}
			
			weapon2.transform.parent = this.getModelLeftHandWeap(player);
			weapon2.transform.localPosition = new Vector3(0, 0, 0);
			weapon2.transform.localRotation = new Quaternion(0,0,0,0);
			
			w2 = weapon2;
			
			if(GameData.weapons[wpData.wpID].weaponEffect != null && !"".Equals(GameData.weapons[wpData.wpID].weaponEffect)) {
				
				GameObject effect = Instantiate(weaponEffs[GameData.weapons[wpData.wpID].weaponEffect + "-L"]) as GameObject;
				
				wEff01_2 = weapon2.transform.FindChild("EFF_Weap_01");
				
				effect.transform.parent = wEff01_2;
				effect.transform.localPosition = new Vector3(0, 0, 0);
				effect.transform.localRotation = new Quaternion(0,0,0,0);
				effect = null;
			}
			
			
			PlayerWeapon weaponControl2 = weapon2.GetComponent("PlayerWeapon") as PlayerWeapon;
			
			weaponControl2.playerContainer = this.playerContainer;
			weaponControl2.PackUpWeapon(true);
			
			weaponControl2.brain = this.gameObject;
			weaponControl2.bScript = this;
			weaponControl2.pcScript = this.pcScript;
			
			weapon2 = null;
			
		}
		
		GameObject bornEffObj = Instantiate(bornEff) as GameObject;
		bornEffObj.transform.parent = this.playerContainer.transform;
		bornEffObj.transform.localPosition = new Vector3(0, 0, 0);
		
		GameObject playerPointer = Instantiate(this.playerPointerEff) as GameObject;
		playerPointer.transform.parent = getModelFoot(player);
		playerPointer.transform.localPosition = new Vector3(0, 0, 0);
		this.playerPointerEff = null;
		
		GameObject shadow =  Instantiate(this.playerShadow) as GameObject;
		shadow.transform.parent = getModelFoot(player);
		shadow.transform.localPosition = new Vector3(0, 0, 0);
		this.playerShadow = null;
		
		Transform foot = getModelFoot(player);
		GameObject walkEff = Instantiate(this.playerWalkEff) as GameObject;
		walkEff.transform.parent = foot;
		walkEff.transform.localPosition = new Vector3(0,0,0);
		walkEff.transform.localRotation = new Quaternion(0,0,0,0);
		
		walkEff.SetActive(false);
		
		pcScript.WalkEff = walkEff;
		this. playerWalkEff = null;
		
		this.setHitSoundType(wpData.weaponPrefabID);
		
		pcScript.InitHit();
		
		// The WuDi item effect is attached to the foot at spawn.
		GameObject itemEff = Instantiate(Resources.Load("ItemEff/EFF_Item_WuDi")) as GameObject;
		itemEff.transform.parent = foot;
		itemEff.transform.localPosition = new Vector3(0, 0, 0);
		itemEff.transform.localRotation = new Quaternion(0,0,0,0);
		
		
		// Runs after setHitSoundType, so the AS source keeps the weapon sound while hitSound and
		// the EIS source end up with the skill sound.
		setSkillHitSoundType(cloth.clothPrefabID);
		
		Resources.UnloadUnusedAssets();
		
	}
	
	
	/// <summary>
	/// Parents the model under the container at zero offset and links the container's PlayerControl
	/// to the model and to this brain; pcScript is set here.
	/// </summary>
	protected void bindPlayerToContainer(GameObject player, GameObject container) {
		
		player.transform.parent = container.transform;
		player.transform.localPosition = new Vector3(0, 0, 0);
		player.transform.localRotation = new Quaternion(0,0,0,0);
		
		pcScript = container.GetComponent("PlayerControl") as PlayerControl;
		pcScript.model = player;
		pcScript.brain = this;
		
	}
	
	
	protected void bindPartsToModel(GameObject part, Transform position) {
		
		part.transform.parent = position;
		part.transform.localPosition = new Vector3(0, 0, 0);
		
	}
	
	
	/// <summary>
	/// Bone paths assume a Bip01 skeleton. FindChild returns null for a missing child, so a model
	/// without the path makes the chained calls throw.
	/// </summary>
	protected Transform getModelHair(GameObject model) {
		return model.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Bip01 Neck").FindChild("Bip01 Head").FindChild("Hair");
	}
	
	
	protected Transform getModelHat(GameObject model) {
		return model.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Bip01 Neck").FindChild("Bip01 Head").FindChild("Hat");
	}
	
	
	protected Transform getModelMustache(GameObject model) {
		return model.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Bip01 Neck").FindChild("Bip01 Head").FindChild("Mustache");
	}
	
	
	protected Transform getModelLeftHandWeap(GameObject model) {
		return model.transform.FindChild("Bip01").FindChild("Left Hand Weap");
	}
	
	
	protected Transform getModelRightHandWeap(GameObject model) {
		return model.transform.FindChild("Bip01").FindChild("Right Hand Weap");
	}
	
	
	protected Transform getModelFoot(GameObject model) {
		return model.transform.FindChild("Foot");
	}
	
	
	protected Transform getModelTail(GameObject model) {
		return model.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine").FindChild("Tail");
	}
	
	
	/// <summary>
	/// Spawns a tail effect under the weapon's EFF_Weap_01 child, and one under the left weapon for
	/// DouRen. Nothing happens when the weapon has no tail or none was cached.
	/// </summary>
	public override void showTail() {
		if (GameData.weapons[Brain.currentCharacter.weaponID].weaponTail == null || "".Equals(GameData.weapons[Brain.currentCharacter.weaponID].weaponTail)) {
			return;
		}
		
		if(this.weaponTails == null) {
			return;
		}
		
		GameObject tailEffect = Instantiate(weaponTails) as GameObject;
		
		tailEffect.transform.parent = wEff01;
		tailEffect.transform.localPosition = new Vector3(0, 0, 0);
		tailEffect.transform.localRotation = new Quaternion(0, 0, 0, 0);
		
		
		
		if(GameData.weapons[Brain.currentCharacter.weaponID].weaponType == WeaponControl.DouRen) {
			
			GameObject tailEffect2 = Instantiate(weaponTails2) as GameObject;
			
			tailEffect2.transform.parent = wEff01_2;
			tailEffect2.transform.localPosition = new Vector3(0, 0, 0);
			tailEffect2.transform.localRotation = new Quaternion(0, 0, 0, 0);
		}
		
	}
	
	
	/// <summary>
	/// Spawns the cached attack effect for combo stage index at the player's feet, and skips when
	/// the weapon has no effect name for that stage. index must lie within the weapon's
	/// attackEffect range.
	/// </summary>
	public override void showAttEffect(int index) {
		
		if(GameData.weapons[Brain.currentCharacter.weaponID].attackEffect == null ||
			GameData.weapons[Brain.currentCharacter.weaponID].attackEffect.Length <= 0 ||
		   "".Equals(GameData.weapons[Brain.currentCharacter.weaponID].attackEffect[index])  ) {
			return;
		}
		
		if(this.attackEffect[index] == null) {
			return;
		}
		
		GameObject thisEffect = Instantiate(attackEffect[index]) as GameObject;
		
		thisEffect.transform.parent = this.getModelFoot(p);
		
		thisEffect.transform.localPosition = new Vector3(0, 0, 0);
		thisEffect.transform.localRotation = new Quaternion(0, 0, 0, 0);
		
	}
	
	
	/// <summary>
	/// Applies a picked-up item. item100 only adds its stars; any other item plays the pickup
	/// effect and any item-specific effect, then applies its stat effect through computeItemEff.
	/// The item object is destroyed on every path.
	/// </summary>
	public override void takeItem(GameObject item) {
		
		ItemControl itemScript = item.GetComponent<ItemControl>();
		
		// The pickup sound plays only after the guide is passed.
		if(GameData.userData.isPassGuideGame) {
			ac.getAudioSource("ES").PlayOneShot(takeItemSound);
		}
		
		if("item100".Equals(itemScript.itemName)) {
			
			starCount += itemScript.star;
			
			gameDataUpdate.PointsNum(starCount);
			
			gameDataUpdate.CreateRewardNum(item, itemScript.star);
			
			Destroy(item);
			
			return;
		}
		
		string effID = getItemEffID(itemScript.itemName);
		
		string effID2 = "EFF_Item_ShiQu";
		
		GameObject itemEff2 = Instantiate(Resources.Load("ItemEff/" + effID2)) as GameObject;
		
		Transform foot = getModelFoot(p);
		
		itemEff2.transform.parent = foot;
		itemEff2.transform.localPosition = new Vector3(0, 0, 0);
		itemEff2.transform.localRotation = new Quaternion(0, 0, 0, 0);
		
		if(!"".Equals(effID)) {
			
			GameObject itemPrefab = Resources.Load("ItemEff/" + effID) as GameObject;
			
			// When a mapped effect prefab fails to load, the item is dropped without applying
			// computeItemEff.
			if(itemPrefab == null){
				
				Destroy(item);
				
				return;
			}
			
			GameObject itemEff= Instantiate(itemPrefab) as GameObject;
			
			
			
			itemEff.transform.parent = foot;
			
			itemEff.transform.localPosition = new Vector3(0, 0, 0);
			itemEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
			
			itemPrefab = null;
			
			Resources.UnloadUnusedAssets();
			
		}
		
		computeItemEff(itemScript.itemName);
		
		Destroy(item);
		
	}
	
	
	/// <summary>
	/// Drops the enemy's weapon with the percent chance enDropWeap, with at most 3 lying at once.
	/// The drop is registered in the parallel dropWeapons and dropWeaponID lists that pickup reads.
	/// </summary>
	public void createWeapon(GameObject enObj, string enID) {
		
		if( weaponDropCount >= 3) {
			return;
		}
		
		if(!"".Equals(enID)) {
			
			EnemyVO evoT = GameData.enemies[enID];
			
			string weaponID = evoT.enWeapID;
			
			if(this.isBigOrDrop(evoT.enDropWeap) )  {
				
				weaponID = DataLoad.getWeaponLastLvWpID(weaponID);
				
				GameObject weapon = Instantiate(Resources.Load("Weapon/" + GameData.weapons[weaponID].weaponPrefabID)) as GameObject;
				weapon.collider.enabled = true;
				
				Vector3 posW = enObj.transform.position;
				
					// Outside Scene03 the drop is lifted to y 5.
					if(!"Scene03".Equals(Brain.currentStage.stagePrefabID)) {
						posW.y = 5;
					}
				
				weapon.transform.position = posW;
				
				weapon.tag = "Weapon";
				
				PlayerWeapon playerWeapon = weapon.GetComponent("PlayerWeapon") as PlayerWeapon;
				
				playerWeapon.PackUpWeapon(false);
				
				playerWeapon.brain = this.gameObject;
				
				playerWeapon.bScript = this;
				
				playerWeapon.playerContainer = this.playerContainer;
				
				playerWeapon.pcScript = this.pcScript;
				
				playerWeapon.isShop = false;
				
				// The two lists must stay in the same order, since changeWeapon and
				// refreshDropWeaponPool remove from both by one shared index.
				dropWeapons.Add(weapon);
				
				dropWeaponID.Add(weaponID);
				
				gameDataUpdate.CreateTipIcon(weapon, 3);
				
				// This effect child becomes EFF_Create(Clone), which changeWeapon removes on
				// pickup.
				GameObject skEff = Instantiate(createWeaponEff) as GameObject;
				
				skEff.transform.position = weapon.transform.position;
				
				skEff.transform.parent = weapon.transform;
				
				
				// stWeaponBig is a percent chance to scale the drop 3×; changeWeapon copies that
				// scale to the left-hand copy.
				if( isBigOrDrop(Brain.currentStage.stWeaponBig)) {
					
					weapon.transform.localScale= new Vector3(3.0f , 3.0f, 3.0f);
					
				}
				
				weaponDropCount ++;
			}
		}
	}
	
	
	/// <summary>
	/// Drops the enemy's item with the percent chance enDrop, offset by 10 along x and z from the
	/// enemy, and links it back to this brain for takeItem; only the guide branch of enemyDie calls
	/// it.
	/// </summary>
	public void createItem(GameObject enObj, string enID) {
		
		if(!"".Equals(enID)) {
			
			EnemyVO evoT = GameData.enemies[enID];
			
			string itemID = evoT.enDropItemID;
			
			if(this.isBigOrDrop(evoT.enDrop)) {
				
				GameObject item = Instantiate(Resources.Load("Item/" + itemID)) as GameObject;
				
				Vector3 pos = enObj.transform.position;
				
					if(!"Scene03".Equals(Brain.currentStage.stagePrefabID)) {
						pos.y = 5;
					}
				
				pos.x += 10;
				pos.z += 10;
				
				item.transform.position = pos;
				item.transform.rotation = new Quaternion(0,0,0,0);
				
				item.tag = "Item";
				
				
				ItemControl itemScript = item.GetComponent<ItemControl>();
				itemScript.brain = this;
				
				gameDataUpdate.CreateTipIcon(item, 2);
				
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Spawns the default weapon chosen in createPlayer and equips it through the two-argument
	/// changeWeapon, which leaves weaponDropCount alone.
	/// </summary>
	public void resetDefaultWeapon() {
		
		WeaponVO wVO = GameData.weapons[newDefaultWpID];
		
		GameObject weapon = Instantiate(Resources.Load("Weapon/" + wVO.weaponPrefabID)) as GameObject;
		weapon.collider.enabled = true;
		weapon.tag = "Weapon";
		
		PlayerWeapon playerWeapon = weapon.GetComponent("PlayerWeapon") as PlayerWeapon;
		
		playerWeapon.PackUpWeapon(false);
		
		playerWeapon.brain = this.gameObject;
		
		playerWeapon.bScript = this;
		
		playerWeapon.playerContainer = this.playerContainer;
		playerWeapon.pcScript = this.pcScript;
		
		changeWeapon(weapon, wVO.wpID);
		
	}
	
	
	/// <summary>
	/// Only non-default weapons wear down; once the HUD weapon HP reaches 0, the default weapon
	/// comes back. enemyHurt passes 1 per player hit.
	/// </summary>
	public void breakWeapon(float b) {
		
		if(!Brain.currentCharacter.weaponID.Equals(this.newDefaultWpID)) {
			
			gameDataUpdate.SubWeaponHp(b);
			
			if(gameDataUpdate.getWeaponHpLeave() <= 0) {
				
				resetDefaultWeapon();
				
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Equips a weapon object under an explicit ID. Removes the current weapon and, for DouRen, its
	/// left copy; attaches the new one, rebuilds the effect caches, sets up attack data and refills
	/// weapon HP to the new durability.
	/// </summary>
	public override void changeWeapon(GameObject weapObj, string wpID) {
		
		Destroy(w);
		w = null;
		
		// This check reads the old weapon ID, so it must run before weaponID is overwritten below.
		if(GameData.weapons[Brain.currentCharacter.weaponID].weaponType == WeaponControl.DouRen) {
			Destroy(w2);
			w2 = null;
			weaponTails2 = null;
		}
		
		attackEffect = null;
		
		Brain.currentCharacter.weaponID = wpID;
		
		WeaponVO wpData = GameData.weapons[Brain.currentCharacter.weaponID];
		
		weapObj.transform.parent = this.getModelRightHandWeap(p);
		weapObj.transform.localPosition = new Vector3(0, 0, 0);
		weapObj.transform.localRotation = new Quaternion(0,0,0,0);
		
		w = weapObj;
		w.collider.enabled = true;
		
		wEff01 = weapObj.transform.FindChild("EFF_Weap_01");
		
		
		if(wpData.weaponEffect != null && !"".Equals(wpData.weaponEffect)) {
			
			GameObject effect = Instantiate(weaponEffs[GameData.weapons[wpData.wpID].weaponEffect]) as GameObject;
			effect.transform.parent = wEff01;
			effect.transform.localPosition = new Vector3(0, 0, 0);
			effect.transform.localRotation = new Quaternion(0,0,0,0);
			
		}
		
		
		if(wpData.weaponTail != null && !"".Equals(wpData.weaponTail)) {
			
			weaponTails = weaponEffs[GameData.weapons[wpData.wpID].weaponTail];
			
			if(wpData.weaponType == WeaponControl.DouRen) {
				weaponTails2 = weaponEffs[GameData.weapons[wpData.wpID].weaponTail + "-L"];
			}
		}
		
		if(wpData.attackEffect != null && wpData.attackEffect.Length > 0) {
			
			attackEffect = new GameObject[wpData.attackEffect.Length];
			
			for(int i = 0; i < wpData.attackEffect.Length; i ++) {
				
				string attackEffName = wpData.attackEffect[i];
				
				if("".Equals(attackEffName)) {
					attackEffect[i] = null;
				}else {
					attackEffect[i] = weaponEffs[attackEffName];
				}
				
			}
			
		}else {
			
			attackEffect = null;
			
		}
		
		PlayerWeapon weaponControl = weapObj.GetComponent("PlayerWeapon") as PlayerWeapon;
		
		weaponControl.playerContainer = this.playerContainer;
		weaponControl.PackUpWeapon(true);
		
		weaponControl.pcScript = this.pcScript;
		
		weaponControl.WeaponInit(GameData.commondAniNames[wpData.weaponType][0], GameData.commondAniNames[wpData.weaponType][1],	GameData.commondAniNames[wpData.weaponType][2],
		                         GameData.atkAniNames[wpData.weaponType],
		                         GameData.commondAniNames[wpData.weaponType][4],
		                         base.animation);
		
		weaponControl.InitAttackSystem(wpData.wpChAtk, 
		                               getIsControlMovingInAttack(wpData.weaponType),
		                               getIsMovingAttack(wpData.weaponType),
		                               getFrameForAttackMove(wpData.weaponType),
		                               getAttackMovementDir(wpData.weaponType),
		                               getAttackMovementSpeed(wpData.weaponType),
		                               getIsAttackByFrame(wpData.weaponType),
		                               getFrameForAttack(wpData.weaponType),
		                               IsUseRangedWeapon(wpData.weaponType),
		                               getAtkType(wpData.weaponType),
		                               getIsShake(wpData.weaponType) );
		
		if(wpData.weaponType == WeaponControl.DouRen) {
			
			GameObject weapon2 = null;
			
			if("wp45".Equals(wpData.weaponPrefabID)) {
				weapon2 = (GameObject)(Instantiate(Resources.Load("Weapon/" + wpData.weaponPrefabID + "-L")));
			}else {
				weapon2 = (GameObject)(Instantiate(Resources.Load("Weapon/" + wpData.weaponPrefabID)));
			}
			
			
			weapon2.transform.parent = this.getModelLeftHandWeap(p);
			weapon2.transform.localPosition = new Vector3(0, 0, 0);
			weapon2.transform.localRotation = new Quaternion(0,0,0,0);
			
			w2 = weapon2;
			
			if(GameData.weapons[wpData.wpID].weaponEffect != null && !"".Equals(GameData.weapons[wpData.wpID].weaponEffect)) {
				
				GameObject effect = Instantiate(weaponEffs[GameData.weapons[wpData.wpID].weaponEffect + "-L"]) as GameObject;
				
				wEff01_2 = weapon2.transform.FindChild("EFF_Weap_01");
				
				effect.transform.parent = wEff01_2;
				effect.transform.localPosition = new Vector3(0, 0, 0);
				effect.transform.localRotation = new Quaternion(0,0,0,0);
				effect = null;
				
			}
			
			
			PlayerWeapon weaponControl2 = weapon2.GetComponent("PlayerWeapon") as PlayerWeapon;
			
			weaponControl2.playerContainer = this.playerContainer;
			weaponControl2.PackUpWeapon(true);
			
			weaponControl2.bScript = this;
			
			weaponControl2.pcScript = this.pcScript;
			
			weapon2 = null;
		}
		
		// Same last-character level parse as for the cloth name.
		string lvString = wpData.wpName.Substring(wpData.wpName.Length - 1);
		
		gameDataUpdate.ChangeWeaponIcon(this.getWeaponIcon(wpData.weaponPrefabID), int.Parse(lvString));
		
		// The static durability is set first so resetWeaponHp refills to it.
		GameUIDataUpdate.weaponHp = wpData.wpDur;
		
		gameDataUpdate.resetWeaponHp();
		
		this.setHitSoundType(wpData.weaponPrefabID);
		
		pcScript.InitHit();
		
		Resources.UnloadUnusedAssets();
		
	}
	
	
	/// <summary>
	/// Forgets a drop without equipping it. weapObj must be in dropWeapons; otherwise IndexOf
	/// returns −1 and RemoveAt throws.
	/// </summary>
	public override void refreshDropWeaponPool(GameObject weapObj) {
		
		this.weaponDropCount --;
		
		int indexOf = dropWeapons.IndexOf(weapObj);
		
		dropWeaponID.RemoveAt(indexOf);
		dropWeapons.RemoveAt(indexOf);
	}
	
	
	/// <summary>
	/// Equips a dropped weapon the player picked up. Its ID comes from dropWeaponID at the same
	/// index, and the entry is removed from both lists.
	/// </summary>
	public override void changeWeapon(GameObject weapObj) {
		
		// Frees one of the 3 drop places.
		weaponDropCount --;
		
		Destroy(w);
		w = null;
		
		if(GameData.weapons[Brain.currentCharacter.weaponID].weaponType == WeaponControl.DouRen) {
			Destroy(w2);
			w2 = null;
			weaponTails2 = null;
		}
		
		attackEffect = null;
		
		
		int indexOf = dropWeapons.IndexOf(weapObj);
		
		
		Brain.currentCharacter.weaponID = dropWeaponID[indexOf];
		
		dropWeaponID.RemoveAt(indexOf);
		dropWeapons.RemoveAt(indexOf);
		
		
		WeaponVO wpData = GameData.weapons[Brain.currentCharacter.weaponID];
		
		weapObj.transform.parent = this.getModelRightHandWeap(p);
		weapObj.transform.localPosition = new Vector3(0, 0, 0);
		weapObj.transform.localRotation = new Quaternion(0,0,0,0);
		
		w = weapObj;
		w.collider.enabled = true;
		
		// Removes the drop spawn effect that createWeapon attached.
		Transform temp = w.transform.FindChild("EFF_Create(Clone)");
		if(temp != null) {
			GameObject.Destroy(temp.gameObject);
		}
		temp = null;
		
		
		Transform effT = weapObj.transform.FindChild("EFF_Weap_01");
		wEff01 = effT;
		if(wpData.weaponEffect != null && !"".Equals(wpData.weaponEffect)) {
			
			GameObject effect = Instantiate(weaponEffs[GameData.weapons[wpData.wpID].weaponEffect]) as GameObject;
			effect.transform.parent = effT;
			effect.transform.localPosition = new Vector3(0, 0, 0);
			effect.transform.localRotation = new Quaternion(0,0,0,0);
		}
		
		if(wpData.weaponTail != null && !"".Equals(wpData.weaponTail)) {
			
			weaponTails = weaponEffs[GameData.weapons[wpData.wpID].weaponTail];
			
			if(wpData.weaponType == WeaponControl.DouRen) {
				weaponTails2 = weaponEffs[GameData.weapons[wpData.wpID].weaponTail + "-L"];
			}
		}
		
		if(wpData.attackEffect != null && wpData.attackEffect.Length > 0) {
			
			attackEffect = new GameObject[wpData.attackEffect.Length];
			
			for(int i = 0; i < wpData.attackEffect.Length; i ++) {
				
				string attackEffName = wpData.attackEffect[i];
				
				if("".Equals(attackEffName)) {
					attackEffect[i] = null;
				}else {
					attackEffect[i] = weaponEffs[attackEffName];
				}
				
			}
			
		}else {
			
			attackEffect = null;
			
		}
		
		
		PlayerWeapon weaponControl = weapObj.GetComponent("PlayerWeapon") as PlayerWeapon;
		
		weaponControl.playerContainer = this.playerContainer;
		weaponControl.PackUpWeapon(true);
		
		weaponControl.bScript = this;
		weaponControl.pcScript = this.pcScript;
		
		weaponControl.WeaponInit(GameData.commondAniNames[wpData.weaponType][0], GameData.commondAniNames[wpData.weaponType][1],	GameData.commondAniNames[wpData.weaponType][2],
		                         GameData.atkAniNames[wpData.weaponType],
		                         GameData.commondAniNames[wpData.weaponType][4],
		                         base.animation);
		
		weaponControl.InitAttackSystem(wpData.wpChAtk, 
		                               getIsControlMovingInAttack(wpData.weaponType),
		                               getIsMovingAttack(wpData.weaponType),
		                               getFrameForAttackMove(wpData.weaponType),
		                               getAttackMovementDir(wpData.weaponType),
		                               getAttackMovementSpeed(wpData.weaponType),
		                               getIsAttackByFrame(wpData.weaponType),
		                               getFrameForAttack(wpData.weaponType),
		                               IsUseRangedWeapon(wpData.weaponType),
		                               getAtkType(wpData.weaponType),
		                               getIsShake(wpData.weaponType) );
		
		if(wpData.weaponType == WeaponControl.DouRen) {
			
			GameObject weapon2 = null;
			
			if("wp45".Equals(wpData.weaponPrefabID)) {
				weapon2 = (GameObject)(Instantiate(Resources.Load("Weapon/" + wpData.weaponPrefabID + "-L")));
			}else {
				weapon2 = (GameObject)(Instantiate(Resources.Load("Weapon/" + wpData.weaponPrefabID)));
			}
			
			
			weapon2.transform.parent = this.getModelLeftHandWeap(p);
			weapon2.transform.localPosition = new Vector3(0, 0, 0);
			weapon2.transform.localRotation = new Quaternion(0,0,0,0);
			
			// A drop enlarged in createWeapon (3×) makes the left copy match; a drop at scale 1
			// leaves it unchanged.
			if(weapObj.transform.localScale.x > 1.5f) {
				weapon2.transform.localScale = weapObj.transform.localScale;
			}
			
			w2 = weapon2;
			
			if(GameData.weapons[wpData.wpID].weaponEffect != null && !"".Equals(GameData.weapons[wpData.wpID].weaponEffect)) {
				
				GameObject effect = Instantiate(weaponEffs[GameData.weapons[wpData.wpID].weaponEffect + "-L"]) as GameObject;
				
				wEff01_2 = weapon2.transform.FindChild("EFF_Weap_01");
				
				effect.transform.parent = wEff01_2;
				effect.transform.localPosition = new Vector3(0, 0, 0);
				effect.transform.localRotation = new Quaternion(0,0,0,0);
				effect = null;
			}
			
			
			PlayerWeapon weaponControl2 = weapon2.GetComponent("PlayerWeapon") as PlayerWeapon;
			
			weaponControl2.playerContainer = this.playerContainer;
			weaponControl2.PackUpWeapon(true);
			
			weaponControl2.pcScript = this.pcScript;
			
			weapon2 = null;
		}
		
		string lvString = wpData.wpName.Substring(wpData.wpName.Length - 1);
		
		gameDataUpdate.ChangeWeaponIcon(this.getWeaponIcon(wpData.weaponPrefabID), int.Parse(lvString));
		
		GameUIDataUpdate.weaponHp = wpData.wpDur;
		
		gameDataUpdate.resetWeaponHp();
		
		this.setHitSoundType(wpData.weaponPrefabID);
		
		pcScript.InitHit();
		
		Resources.UnloadUnusedAssets();
		
	}
	
	
	/// <summary>
	/// During the guide, the player's HP is reset to the cloth HP instead of being reduced.
	/// </summary>
	public override void playerHurt(int hp) {
		
		ac.getAudioSource("PV").PlayOneShot(playerVocalHurt);
		
		if(GameData.userData.isPassGuideGame) {
			gameDataUpdate.SubPlayerHp(hp);
		}else {
			pcScript.editPlayerHp(GameData.clothes[Brain.currentCharacter.clothID].clothHp);
		}
	}
	
	
	/// <summary>
	/// Only raises the HUD HP by hp.
	/// </summary>
	public override void playerReserve(int hp) {
		
		
		gameDataUpdate.AddPlayerHp(hp);
		
	}
	
	
	/// <summary>
	/// Sets the finish flags before pausing so Update and checkGameFinish stop at once. isWin is
	/// set false before the coroutine reads it.
	/// </summary>
	public override void playerDie() {
		
		
		
		ac.getAudioSource("PV").PlayOneShot(playerVocalLose);
		
		
		this.isFinishTarget = false;
		
		gameDataUpdate.CreateGameOver();
		
		this.isGameFinished = true;
		this.isPlayerDead = true;
		this.setPause(true);
		
		EndInitializeData.isWin = this.isFinishTarget;
		
		this.StartCoroutine(this.finishToCountEnd() );
		
	}
	
	
	public override void reborn(bool flag) {
		
	}
	
	
	/// <summary>
	/// Handles a death. After the guide, bosses add 15 s and soldiers 2 s to the countdown, a
	/// weapon may drop and stars are added. During the guide, enemies listed in enemyObjs may drop
	/// weapons and items, and each kill adds 0.06 super energy. Both paths lower the live count and
	/// free the slot.
	/// </summary>
	public override void enemyDie(GameObject enObj) {
		
		
		if(GameData.userData.isPassGuideGame) {
			
			// enemyObjMap is null after clearParameters, so deaths during teardown are ignored.
			if(this.enemyObjMap == null) {
				return;
			}
			
			if(enemyObjMap.ContainsKey(enObj)){
				string enID = enemyObjMap[enObj];
				
				// enType 1 marks a boss, which also lowers the live boss count and empties its HP
				// bar.
				if(GameData.enemies[enID].enType == 1) {
					killBossCount ++;
					
					nowBossCount --;
					
					gamePlayTime += 15;
					
					bossHps[enObj].CurBossHp(0);
				}else {
					gamePlayTime += 2;
				}
				
				
				
				createWeapon(enObj, enID);
				
				computeStarCount(enObj, enID);
				
				enemyObjMap.Remove(enObj);
			}
			
			Brain.enemyCount --;
			
			killTotal ++;
			gameDataUpdate.KillNum(killTotal);
			
			// setPointIndex and setPointEnemyIndex must hold enObj, or the dictionary indexer
			// throws.
			spScripts[setPointIndex[enObj]].enemies[setPointEnemyIndex[enObj]] = null;
			
			setPointEnemyIndex.Remove(enObj);
			setPointIndex.Remove(enObj);
			
		}else {
			
			
			int indexOf = enemyObjs.IndexOf(enObj);
			
			if(indexOf >= 0) {
				
				string enID = enemyObjID[indexOf];
				
				createWeapon(enObj, enID);
				
				createItem(enObj, enID);
				
				computeStarCount(enObj, enID);
				
				enemyObjs.Remove(enObj);
				enemyObjID.Remove(enID);
				
			}
			
			Brain.enemyCount --;
			
			spScripts[setPointIndex[enObj]].enemies[setPointEnemyIndex[enObj]] = null;
			
			setPointEnemyIndex.Remove(enObj);
			setPointIndex.Remove(enObj);
			
			// Example: curSuperHp 0.96 with lastSuperHp 0 becomes 1.02; its whole part, 1, exceeds
			// 0, so one bar is added. About 17 kills fill a bar.
			if(Brain.curSuperHp < 3) {
				Brain.curSuperHp += 0.06f;
				
				if((int)Brain.curSuperHp > lastSuperHp) {
					
					lastSuperHp = (int)Brain.curSuperHp;
					gameDataUpdate.AddSuperHp(1);
					
				}
			}
			
		}
	}
	
	/// <summary>
	/// Boss camera pans done this round; setCameraFollowTarget allows at most 5.
	/// </summary>
	private int zoomCount = 0;
	
	/// <summary>
	/// Camera follower fetched in initGame step 0 and used by the boss-pan coroutines.
	/// </summary>
	private CameraFollow sf;
	
	/// <summary>
	/// Enlarges a boss once it falls below half HP: scale 2, vision distance doubled, HP bar halved
	/// and raised. It also adds one of the first three bigBossEffs, since Next(0, 3) yields 0 to 2,
	/// so that array needs at least three entries.
	/// </summary>
	private void bossBig(GameObject boss) {
		
		System.Random rd = new System.Random();
		
		ac.getAudioSource("ES").PlayOneShot(bossBigSound);
		
		GameObject enemyVision = boss.transform.FindChild("DirenVision").gameObject;
		
		EnemyVision ev = (EnemyVision)enemyVision.GetComponent("EnemyVision");
		
		boss.transform.localScale = new Vector3(2f, 2f, 2f);
		ev.distance = ev.distance * 2;
		
		bossHps[boss].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		bossHps[boss].SetPosY(160);
		
		GameObject effectB = Instantiate(bigBossEffs[rd.Next(0,3)]) as GameObject;
		
		effectB.transform.parent = this.getModelFoot(boss.transform.FindChild("Boss").gameObject);
		
		effectB.transform.localPosition = new Vector3(0, 0, 0);
	}
	
	
	/// <summary>
	/// Reacts to a hit, but only after the guide. Type 0 plays the weapon hit sound, adds super
	/// energy and wears the weapon by 1, while other types play the EIS sound. For bosses it then
	/// updates the HP bar, enlarges the boss once below half HP, and plays its hurt voice at most
	/// once every 3 s.
	/// </summary>
	public override void enemyHurt(float damage, float currentHp, GameObject enemyObj, int type) {
		
		
		if(!GameData.userData.isPassGuideGame) {
			return;
		}
		
		if(type == 0) {
			
			
			
			
			
			AudioSource asource = ac.getAudioSource("AS");
			
			// hitSound fills AS only when the source has no clip; setHitSoundType normally sets
			// one.
			if(asource.clip == null) {
				asource.clip = hitSound;
			}
			
			ac.playOnce("AS");
			
			
			// Below 3 energy each hit adds 0.06; at the full 3, the super button animation plays
			// instead.
			if(Brain.curSuperHp < 3) {
				Brain.curSuperHp += 0.06f;
				
				if((int)Brain.curSuperHp > lastSuperHp) {
					
					lastSuperHp = (int)Brain.curSuperHp;
					gameDataUpdate.AddSuperHp(1);
					
				}
			}else {
				
				this.setSuperBtnAni();
				
			}
			
			
			breakWeapon(1.0f);
		}else {
			ac.playOnce("EIS");
		}
		
		// Stops the button animation whenever energy is below 3.
		if(Brain.curSuperHp < 3) {
			destroySuperBtnAni();
		}
		
		
		try{
			
			if(!this.enemyObjMap.ContainsKey(enemyObj)) {
				return;
			}
			
			string enID = enemyObjMap[enemyObj];
			
			if(GameData.enemies[enID].enType == 1) {
				
				bossHps[enemyObj].CurBossHp(currentHp);
				
				// Example: 400 of a 1000 max is 0.4, below 0.5, so the boss grows if it has not
				// already.
				if((currentHp) * 1f / enemyObj.GetComponent<EnemyControl>().GetMaxHp() < 0.5f && !isBossBig[enemyObj]) {
					
					isBossBig[enemyObj] = true;
					
					bossBig(enemyObj);
				}
				
				// Throttled on game time: a hurt voice plays only when more than 3 s have passed
				// since the last one, counted across all bosses.
				if(Time.time - lastBossHurtSound > 3f) {
					
					this.lastBossHurtSound = Time.time;
					
					AudioClip theClip = this.bossHurtSounds[enID];
					
					if(theClip != null) {
						
						ac.getAudioSource("PV").PlayOneShot(theClip);
						
					}
					
				}
				
				
			}
			
			
		}catch(Exception e) {
			
			// Errors such as a missing map entry are logged, and the hit is otherwise ignored.
			Debug.Log(e.Message);
			
		}
		
	}
	
	public void setSuperBtnAni() {
		
		gsb.PlayBtnAni();
		
	}
	
	
	public override void destroySuperBtnAni() {
		
		gsb.DestoyBtnAni();
		
	}
	
	
	public override void skillSound() {
		
		ac.getAudioSource("PV").PlayOneShot(playerVocalSkill);
		
	}
	
	
	/// <summary>
	/// Cloth prefab IDs come in groups of four, and each group maps to one HUD icon index; unknown
	/// IDs map to 0.
	/// </summary>
	protected  int getPlayerIcon(string clothPreID) {
		if ("cloth00".Equals(clothPreID) || "cloth05".Equals(clothPreID) || "cloth10".Equals(clothPreID) || "cloth15".Equals(clothPreID) ) {
			return 0;
			
		}else if("cloth20".Equals(clothPreID) || "cloth25".Equals(clothPreID) || "cloth30".Equals(clothPreID) || "cloth35".Equals(clothPreID)) {
			return 1;
			
		}else if("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID)) {
			return 2;
			
		}else if("cloth60".Equals(clothPreID) || "cloth65".Equals(clothPreID) || "cloth70".Equals(clothPreID) || "cloth75".Equals(clothPreID)) {
			return 3;
			
		}else {
			return 0;
		}
	}
	
	
	
	/// <summary>
	/// Voice prefix per cloth group, used to build DUB_CHAR_ clip paths; unknown IDs use the first
	/// group's prefix.
	/// </summary>
	protected string getPlayerIconName(string clothPreID) {
		if ("cloth00".Equals(clothPreID) || "cloth05".Equals(clothPreID) || "cloth10".Equals(clothPreID) || "cloth15".Equals(clothPreID) ) {
			return "ZhaoYun";
			
		}else if("cloth20".Equals(clothPreID) || "cloth25".Equals(clothPreID) || "cloth30".Equals(clothPreID) || "cloth35".Equals(clothPreID)) {
			return "ZhenJi";
			
		}else if("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID)) {
			return "SunShangXiang";
			
		}else if("cloth60".Equals(clothPreID) || "cloth65".Equals(clothPreID) || "cloth70".Equals(clothPreID) || "cloth75".Equals(clothPreID)) {
			return "LvBu";
			
		}else {
			return "ZhaoYun";
		}
	}
	
	
	
	/// <summary>
	/// Maps each weapon prefab to a HUD icon index; wp45 and unknown IDs share 0.
	/// </summary>
	protected int getWeaponIcon(string weapPreID) {
		
		if ("wp00".Equals(weapPreID)) {
			return 6;
			
		}else if("wp05".Equals(weapPreID)) {
			return 1;
			
		}else if("wp10".Equals(weapPreID)) {
			return 4;
			
		}else if("wp15".Equals(weapPreID)) {
			return 9;
			
		}else if("wp20".Equals(weapPreID)) {
			return 7;
			
		}else if("wp25".Equals(weapPreID)) {
			return 5;
			
		}else if("wp30".Equals(weapPreID)) {
			return 2;
			
		}else if("wp35".Equals(weapPreID)) {
			return 3;
			
		}else if("wp40".Equals(weapPreID)) {
			return 8;
			
		}else if("wp45".Equals(weapPreID)) {
			return 0;
			
		}else {
			return 0;
		}
		
	}
	
	
	/// <summary>
	/// Each per-weapon-type table below gives one entry per combo stage: CaiRen has four stages and
	/// the others three. InitAttackSystem receives them positionally, so their lengths must stay
	/// equal within a type.
	/// </summary>
	public int[] getAtkType(int type) {
		
		if(type == WeaponControl.DaoRen) {
			return new int[]{2, 0, 1};
		}else if(type == WeaponControl.WooRen) {
			return new int[]{2, 0, 1};
		}else if(type == WeaponControl.CaiRen) {
			return new int[]{2, 0, 1, 1};
		}else if(type == WeaponControl.ShiRen) {
			return new int[]{2, 0, 1};
		}else if(type == WeaponControl.DouRen) {
			return new int[]{2, 0, 1};
		}else {
			return new int[]{2, 0, 1};
		}
		
	}
	
	
	public bool[] getIsControlMovingInAttack(int type) {
		
		if(type == WeaponControl.DaoRen) {
			return new bool[]{false,false, true};
		}else if(type == WeaponControl.WooRen) {
			return new bool[]{true, true, false};
		}else if(type == WeaponControl.CaiRen) {
			return new bool[]{false, false, true, true};
		}else if(type == WeaponControl.ShiRen) {
			return new bool[]{true, true, true};
		}else if(type == WeaponControl.DouRen) {
			return new bool[]{false, false, true};
		}else {
			return new bool[]{false, false, true};
		}
		
	}
	
	
	public bool[] getIsMovingAttack(int type) {
		
		if(type == WeaponControl.DaoRen) {
			return new bool[]{false, true, true};
		}else if(type == WeaponControl.WooRen) {
			return new bool[]{true, true, true};
		}else if(type == WeaponControl.CaiRen) {
			return new bool[]{true, true, true, true};
		}else if(type == WeaponControl.ShiRen) {
			return new bool[]{true, true, true};
		}else if(type == WeaponControl.DouRen) {
			return new bool[]{true, true, true};
		}else {
			return new bool[]{true, true, true};
		}
	}
	
	
	public Vector2[] getFrameForAttackMove(int type) {
		
		if(type == WeaponControl.DaoRen) {
			return new Vector2[]{new Vector2(0,0), new Vector2(2,5), new Vector2(2,5)};
		}else if(type == WeaponControl.WooRen) {
			return new Vector2[]{new Vector2(2,3), new Vector2(1,2), new Vector2(3,4)};
		}else if(type == WeaponControl.CaiRen) {
			return new Vector2[]{new Vector2(3,5), new Vector2(1,4), new Vector2(2,4), new Vector2(2,5)};
		}else if(type == WeaponControl.ShiRen) {
			// ShiRen uses fractional frame ranges and, in getAttackMovementDir, moves with
			// Vector3.back rather than forward.
			return new Vector2[]{new Vector2(0.2f,0.5f), new Vector2(0.1f,0.3f), new Vector2(0.2f,0.4f)};
		}else if(type == WeaponControl.DouRen) {
			return new Vector2[]{new Vector2(2,4), new Vector2(3,6), new Vector2(2,4)};
		}else {
			return new Vector2[]{new Vector2(0,0), new Vector2(0,15), new Vector2(0,0)};
		}
	}
	
	
	public Vector3[] getAttackMovementDir(int type) {
		
		if(type == WeaponControl.DaoRen) {
			return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward};
		}else if(type == WeaponControl.WooRen) {
			return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward};
		}else if(type == WeaponControl.CaiRen) {
			return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward};
		}else if(type == WeaponControl.ShiRen) {
			return new Vector3[]{Vector3.back, Vector3.back, Vector3.back};
		}else if(type == WeaponControl.DouRen) {
			return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward};
		}else {
			return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward};
		}
		
	}
	
	
	public float[] getAttackMovementSpeed(int type) {
		
		if(type == WeaponControl.DaoRen) {
			return new float[]{0, 3, 2};
		}else if(type == WeaponControl.WooRen) {
			return new float[]{2, 3, 2};
		}else if(type == WeaponControl.CaiRen) {
			return new float[]{2, 3, 2, 2};
		}else if(type == WeaponControl.ShiRen) {
			return new float[]{2, 1, 2};
		}else if(type == WeaponControl.DouRen) {
			return new float[]{2, 1, 2};
		}else {
			return new float[]{1, 2, 1};
		}
		
	}
	   
	
	/// <summary>
	/// New bool arrays start all false, so every type gets only false entries.
	/// </summary>
	public bool[] getIsAttackByFrame(int type) {
		
		if(type == WeaponControl.DaoRen) {
			return new bool[3];
		}else if(type == WeaponControl.WooRen) {
			return new bool[3];
		}else if(type == WeaponControl.CaiRen) {
			return new bool[4];
		}else if(type == WeaponControl.ShiRen) {
			return new bool[3];
		}else if(type == WeaponControl.DouRen) {
			return new bool[3];
		}else {
			return new bool[3];
		}
		
	}
	
	
	public Vector2[] getFrameForAttack(int type) {
		
		if(type == WeaponControl.DaoRen) {
			return new Vector2[]{new Vector2(0,0), new Vector2(0,0), new Vector2(0,0)};
		}else if(type == WeaponControl.WooRen) {
			return new Vector2[]{new Vector2(0,0), new Vector2(0,0), new Vector2(0,0)};
		}else if(type == WeaponControl.CaiRen) {
			return new Vector2[]{new Vector2(0,0), new Vector2(0,0), new Vector2(0,0), new Vector2(0,0)};
		}else if(type == WeaponControl.ShiRen) {
			return new Vector2[]{new Vector2(0,0), new Vector2(0,0), new Vector2(0,0)};
		}else if(type == WeaponControl.DouRen) {
			return new Vector2[]{new Vector2(0,0), new Vector2(0,0), new Vector2(0,0)};
		}else {
			return new Vector2[]{new Vector2(0,0), new Vector2(0,0), new Vector2(0,0)};
		}
		
	}
	
	
	public bool IsUseRangedWeapon(int type) {
		
		if(type == WeaponControl.ShiRen) {
			return true;
		}else {
			return false;
		}
		
	}
	
	
	public bool[] getIsShake(int type) {
		
		if(type == WeaponControl.DaoRen) {
			return new bool[]{false, false, true};
		}else if(type == WeaponControl.WooRen) {
			return new bool[]{false, false, true};
		}else if(type == WeaponControl.CaiRen) {
			return new bool[]{false, false, false, true};
		}else if(type == WeaponControl.ShiRen) {
			return new bool[]{false, false, true};
		}else if(type == WeaponControl.DouRen) {
			return new bool[]{false, false, true};
		}else {
			// Unknown types get three false entries.
			return new bool[3];
		}
		
	}
	
	
	/// <summary>
	/// Item ID to effect prefab name under ItemEff. Unknown IDs give an empty string, which
	/// takeItem treats as no specific effect.
	/// </summary>
	public string getItemEffID(string itemID) {
		
		if("item00".Equals(itemID)) {
			return "EFF_Item_BuXue";
			
		}else if("item01".Equals(itemID)) {
			return "EFF_Item_BucBiSha";
			
		}else if("item02".Equals(itemID)) {
			return "EFF_Item_FuHuo";
			
		}else if("item03".Equals(itemID)) {
			return "EFF_Item_BuXueShuangXian";
			
		}else if("item04".Equals(itemID)) {
			return "EFF_Item_JiaSuDu";
			
		}else if("item05".Equals(itemID)) {
			return "EFF_Item_WuDi";
			
		}else {
			
			return "";
			
		}
		
	}
	
	
	/// <summary>
	/// Picks a uniform random entry and reports its index. An empty array gives null and index −1,
	/// which createEnemies checks before spawning.
	/// </summary>
	protected string randomID(string[] ids, out int index) {
		
		if(ids.Length > 0) {
			
			System.Random ram = new System.Random();
			
			int key = ram.Next(0, ids.Length);
			
			index = key;
			
			return ids[key];
		}
		
		index = -1;
		
		return null;
	}
	
	/// <summary>
	/// Percent roll: Range(1, 101) on ints yields 1 to 100, so rate 25 succeeds 25 times in 100, 0
	/// never succeeds, and 100 or more always does.
	/// </summary>
	protected bool isBigOrDrop(int rate) {
		
		bool flag = false;
		
		int result = UnityEngine.Random.Range(1, 101);
		
		if(result >= 1 && result <= rate) {
			flag = true;
		}
		
		return flag;
		
	}
	
	
	/// <summary>
	/// Skill clip name per cloth group; unknown IDs get the third group's clip.
	/// </summary>
	protected string getPlayerSkillAniName(string clothPreID) {
		
		string skillAni = string.Empty;
		
		if("cloth00".Equals(clothPreID) || "cloth05".Equals(clothPreID) || "cloth10".Equals(clothPreID) || "cloth15".Equals(clothPreID)) {
			
			skillAni = skillAniName01;
			
		}else if("cloth20".Equals(clothPreID) || "cloth25".Equals(clothPreID) || "cloth30".Equals(clothPreID) || "cloth35".Equals(clothPreID)) {
			
			skillAni = skillAniName02;
			
		}else if("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID)) {
			
			skillAni = skillAniName03;
			
		}else if("cloth60".Equals(clothPreID) || "cloth65".Equals(clothPreID) || "cloth70".Equals(clothPreID) || "cloth75".Equals(clothPreID)) {
			
			skillAni = skillAniName04;
		}else {
			
			skillAni = skillAniName03;
			
		}
		
		return skillAni;
		
	}
	
	
	/// <summary>
	/// Resource name of the stage music; unknown stages use Scene01's.
	/// </summary>
	protected string getSceneBGMName(string id) {
		
		string bgmName = "";
		
		switch(id) {
			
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
	/// Shows or hides both held weapons' renderers, skipping whichever is null.
	/// </summary>
	public override void setWeaponEnable(bool enable) {
		
		if(w != null) {
			
			w.renderer.enabled = enable;
			
		}
		
		if(w2 != null) {
			
			w2.renderer.enabled = enable;
			
		}
		
	}
	
	
	/// <summary>
	/// Boss ID to HP bar name index. Some IDs share an index, and unknown IDs give 11.
	/// </summary>
	public int getBossNameId(string enId) {
		
		if("en19".Equals(enId)) {
			return 0;
		}else if("en25".Equals(enId)) {
			return 1;
		}else if("en27".Equals(enId)) {
			return 2;
		}else if("en16".Equals(enId)) {
			return 3;
		}else if("en15".Equals(enId)) {
			return 4;
		}else if("en28".Equals(enId) || "en49".Equals(enId)) {
			return 5;
		}else if("en23".Equals(enId)) {
			return 6;
		}else if("en21".Equals(enId)) {
			return 7;
		}else if("en20".Equals(enId)) {
			return 8;
		}else if("en17".Equals(enId)) {
			return 9;
		}else if("en18".Equals(enId) || "en46".Equals(enId)) {
			return 10;
		}else if("en24".Equals(enId)) {
			return 11;
		}else if("en22".Equals(enId) || "en47".Equals(enId)) {
			return 12;
		}else if("en26".Equals(enId) || "en48".Equals(enId)) {
			return 13;
		}
		
		return 11;
		
	}
	
	
	/// <summary>
	/// Camera effect prefab name per stage, defaulting to Scene01's.
	/// </summary>
	public string getCamEffect(string pid) {
		
		if("Scene01".Equals(pid)) {
			return "EFF_CAM_SC01";
		}else if("Scene02".Equals(pid)) {
			return "EFF_CAM_SC02";
		}else if("Scene03".Equals(pid)) {
			return "EFF_CAM_SC03";
		}
		
		return "EFF_CAM_SC01";
	}
	
	
	/// <summary>
	/// wp05 and wp10 have their own hit sounds, and every other weapon uses hitSounds[2]. The clip
	/// goes to the AS source that enemyHurt plays.
	/// </summary>
	public void setHitSoundType(string wpPreID) {
		
		if("wp05".Equals(wpPreID)) {
			this.hitSound = this.hitSounds[0];
		}else if("wp10".Equals(wpPreID)) {
			this.hitSound = this.hitSounds[1];
		}else {
			this.hitSound = this.hitSounds[2];
		}
		
		this.ac.getAudioSource("AS").clip = this.hitSound;
	}
	
	
	/// <summary>
	/// The cloth40 group's skill hit uses hitSounds[2] and every other cloth uses hitSounds[0]; the
	/// clip goes to the EIS source.
	/// </summary>
	public void setSkillHitSoundType(string clothPreID) {
		
		if("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID) ) {
			this.hitSound = this.hitSounds[2];
		}else {
			this.hitSound = this.hitSounds[0];
		}
		
		ac.getAudioSource("EIS").clip = this.hitSound;
		
	}
	
	
	/// <summary>
	/// Soldiers and bosses both add half their drop money, truncated, so enDropMoney 7 adds 3.
	/// enType only changes the number passed to the reward popup: 2 or 15.
	/// </summary>
	public void computeStarCount(GameObject en, string enId) {
		
		EnemyVO evo = GameData.enemies[enId];
		
		if(evo.enType == 0) {
			
			starCount += (int)(evo.enDropMoney * 0.5f);
			
			gameDataUpdate.PointsNum(starCount);
			
			gameDataUpdate.CreateRewardNum(en, 2);
			
		}else {
			
			starCount += (int)(evo.enDropMoney * 0.5f);
			
			gameDataUpdate.PointsNum(starCount);
			
			gameDataUpdate.CreateRewardNum(en, 15);
			
		}
		
	}
	
	
	/// <summary>
	/// Applies an item's stat effect; IDs without a branch here change no stats.
	/// </summary>
	public void computeItemEff(string itemID) {
		
		if("item00".Equals(itemID)) {
			
			// Heals 20% of the cloth HP. Example: cloth HP 500 adds 100.
			pcScript.editPlayerHp( (int)( GameData.clothes[Brain.currentCharacter.clothID].clothHp * 0.2f) + pcScript.GetHp());
			gameDataUpdate.AddPlayerHp( (int)( GameData.clothes[Brain.currentCharacter.clothID].clothHp * 0.2f ));
			
		}else if("item01".Equals(itemID)) {
			
			if(Brain.curSuperHp < 3) {
				
				// Adds a full bar, capped at 3, so 2.5 becomes 3.
				if(Brain.curSuperHp + 1 < 3) {
					Brain.curSuperHp += 1;
				}else {
					Brain.curSuperHp = 3;
				}
				
				if((int)Brain.curSuperHp > lastSuperHp) {
					
					lastSuperHp = (int)Brain.curSuperHp;
					gameDataUpdate.AddSuperHp(1);
					
				}
			}
		}else if("item02".Equals(itemID)) {
			
			// Adds 20% of base attack on top of the current value and restarts the 500-step timer,
			// so a second pickup stacks the bonus while the timer starts over.
			pcScript.editAtk((int)( GameData.clothes[Brain.currentCharacter.clothID].clothAtk * 0.2f) + pcScript.GetDamagePoint());
			
			this.atkRaiseTime = 500;
			this.atkRaised = true;
			
		}else if("item04".Equals(itemID)) {
			
			pcScript.editSpeed( (GameData.clothes[Brain.currentCharacter.clothID].clothSpeed * 0.2f) + pcScript.GetSpeed());
			
			this.speedRaiseTime = 500;
			this.speedRaised = true;
			
		}else if("item05".Equals(itemID)) {
			
			pcScript.editGodTime(250);
			
		}
		
	}
	
	
	/// <summary>
	/// Ends the round once the countdown is below zero and counts that as reaching the target. The
	/// countdown keeps falling by frame time on every call.
	/// </summary>
	public void checkGameFinish(int type) {
		
		if(isGameFinished || isPlayerDead) {
			return;
		}
		
		if(this.gamePlayTime < 0) {
			
			isFinishTarget = true;
			
			isGameFinished = true;
			
			setPause(true);
			
			EndInitializeData.isWin = isFinishTarget;
			this.StartCoroutine(this.finishToCountEnd() );
			
		}
		
		gamePlayTime -= Time.deltaTime;
		
			// Passes the remaining time in 0.02 s steps plus 100 on every call. Example: 60 s left
			// gives 3100.
			pcScript.editGodTime( (int)((gamePlayTime) / 0.02f + 100));
		
		
	}
	
	
	
	
	/// <summary>
	/// Pausing hides the controls, shows the pause panel and mutes the AS source; resuming swaps
	/// the panels back and reinitialises the audio control. Update and FixedUpdate skip their logic
	/// while GameStatus.isPause is set.
	/// </summary>
	public override void setPause(bool pause) {
		
		GameStatus.isPause = pause;
		
		if(GameStatus.isPause) {
			
			this.controlPanel.SetActive(false);
			this.PausePanel.SetActive(true);
			ac.getAudioSource("AS").mute = true;
		}else {
			
			this.controlPanel.SetActive(true);
			this.PausePanel.SetActive(false);
			ac.initAC();
		}
		
	}
	
	
	/// <summary>
	/// Maps the pause flag to a timeScale of 0 or 1.
	/// </summary>
	public override void setTimeScalePause() {
		
		if(GameStatus.isPause) {
			
			Time.timeScale = 0f;
		}else {
			Time.timeScale = 1f;
		}
		
	}
	
	
	/// <summary>
	/// Final sequence: grades the round after the guide, stops the music, plays the win or lose
	/// voice, waits 2.5 s unless vocals are muted, then records the stage and loads EndCount.
	/// </summary>
	public IEnumerator finishToCountEnd() {
		
		if(GameData.userData.isPassGuideGame) {
			
			this.finalComputeResult();
		}
		
		
		ac.getAudioSource("BGM").Stop();
		
		if(EndInitializeData.isWin) {
			ac.getAudioSource("PV").PlayOneShot(winAudio);
		}else {
			ac.getAudioSource("PV").PlayOneShot(loseAudio);
		}
		if(!GameData.userData.isMuteVocal) {
			yield return new WaitForSeconds(2.5f);
		}

		GameObject o = GameObject.Find("UI");
		GameUIEvents guiEvents = o.GetComponent<GameUIEvents>();
		guiEvents.clearVCS();
		// The first finish of the guide marks it as passed, so the next round runs the normal
		// branches.
		if(!GameData.userData.isPassGuideGame) {
			
			EndInitializeData.isGuide = true;
			GameData.userData.isPassGuideGame = true;
			
		}else {
			EndInitializeData.isGuide = false;
		}
		GameStatus.curStage = Brain.currentStage.stID;
		Application.LoadLevel("EndCount");
	}
	
	/// <summary>
	/// Only a completed target gets a grade. killEnemy is the elapsed counter minus 45, floored at
	/// 0; for example 120.5 becomes 120 − 45 = 75.
	/// </summary>
	public void finalComputeResult() {
		
		if(isFinishTarget) {
			GameStatus.successLv = this.computeSuccessLv();
		}else {
			GameStatus.successLv = 0;
		}
		
		GameStatus.killEnemy = (int)this.timeCountForBoss - 45  > 0 ? (int)this.timeCountForBoss - 45 : 0;
		GameStatus.stars = starCount;
		GameStatus.points = starCount;
		
	}
	
	
	
	/// <summary>
	/// Grades the elapsed counter minus 45 against the stage thresholds, highest first. Example: a
	/// counter of 120 against a God threshold of 60 gives 4.
	/// </summary>
	public int computeSuccessLv() {
		
		if(this.timeCountForBoss - 45 >= Brain.currentStage.stAssessGod) {
			return 4;
		}else if(this.timeCountForBoss - 45 >= Brain.currentStage.stAssessStrong) {
			return 3;
		}else if(this.timeCountForBoss - 45 >= Brain.currentStage.stAssessMedium) {
			return 2;
		}else if( timeCountForBoss - 45 < Brain.currentStage.stAssessMedium) {
			return 1;
		}
		
		return 0;
		
	}
	
	
	/// <summary>
	/// Places the player 40 units toward −z from a random set point, or at the stage born point
	/// when there are no set points. Next's upper bound is exclusive, so the last set point is
	/// never chosen; with one set point, Next(0, 0) returns 0.
	/// </summary>
	private void initPlayerPosition() {
		
		if(this.setPoints.Length > 0) {
			
			int randomIndex = 0;
			
			System.Random rd = new System.Random();
			
			randomIndex = rd.Next(0, this.setPoints.Length - 1);
			
			Vector3 posF = this.setPoints[randomIndex].transform.position;
			posF.z -= 40;
			
			this.playerContainer.transform.position = posF;
			
		}else {
			playerContainer.transform.position = 
				DataLoad.getPlayerBornPoint(Brain.currentStage.stagePrefabID);
		}
	}
	
	/// <summary>
	/// Returns the live enemy nearest the player, flattened to y 0. If no enemy is alive,
	/// closestEnemy stays null and this throws.
	/// </summary>
	public override Vector3 getClosestEnemy() {
		GameObject closestEnemy = null;
		
		foreach(GameObject en in this.enemyObjMap.Keys) {
			
			if(closestEnemy == null) {
				closestEnemy = en;
				continue;
			}
			
			if(Vector3.Distance(closestEnemy.transform.position, playerContainer.transform.position) > 
				Vector3.Distance(en.transform.position, playerContainer.transform.position)) {
				
				closestEnemy = en;
				
			}
			
		}
		
		return new Vector3(closestEnemy.transform.position.x, 0, closestEnemy.transform.position.z);
	}
	
	
	/// <summary>
	/// After the boss voice ends, moves the camera target from the boss back to the player in 30
	/// steps of 0.02 s, then restores the normal follow target, destroys the helper object and
	/// unpauses.
	/// </summary>
	private IEnumerator waitToResetCameraFollowTarget(float delay, GameObject targetObj, float deltaX, float deltaZ, Transform target) {
		
		yield return new WaitForSeconds(delay);
		
		for(int i = 1; i <= 30; i ++) {
			
			targetObj.transform.position = target.position;
			targetObj.transform.rotation = target.rotation;
			
			Transform temp = targetObj.transform;
			
			Vector3 pos = new Vector3(temp.position.x + deltaX * i, temp.position.y, temp.position.z + deltaZ * i);
			temp.position = pos;
			
			sf.SetNewFollowTarget(temp);
			
			yield return new WaitForSeconds(0.02f);
		}
		
		sf.ResetTarget();
		
		Destroy(targetObj);
		
		setPause(false);
	}
	
	
	/// <summary>
	/// Boss arrival cue. When isZoom allows it, at least 10 counter units have passed since the
	/// last pan, fewer than 5 pans have run and the player is not hurt, the game pauses and the
	/// camera target pans from player to boss before the voice plays. Otherwise it shows the
	/// arrival warning and plays the generic warning sound.
	/// </summary>
	private IEnumerator setCameraFollowTarget(Transform target, AudioClip bossAudio) {
		
		if(isZoom() && timeCountForBoss - lastCameraMoveTime >= 10f && zoomCount < 5 && pcScript.GetState() != (int)PlayerControl.playerStateEnum.Hurt) {
			
			lastCameraMoveTime = timeCountForBoss;
			
			setPause(true);
			
			// Each step is one thirtieth of the player-to-boss offset. Example: player x 0 and
			// boss x 300 give deltaX −10, so step i sits at x = 10·i and reaches 300 at step 30.
			float deltaX = (playerContainer.transform.position.x - target.position.x) / 30f;
			float deltaZ = (playerContainer.transform.position.z - target.position.z) / 30f;
			
			GameObject targetObj = new GameObject("targetObj");
			
			for(int i = 1; i <= 30; i ++) {
				
				targetObj.transform.position = playerContainer.transform.position;
				targetObj.transform.rotation = playerContainer.transform.rotation;
				
				Transform temp = targetObj.transform;
				
				Vector3 pos = new Vector3(temp.position.x - deltaX * i, temp.position.y, temp.position.z - deltaZ * i);
				temp.position = pos;
				
				sf.SetNewFollowTarget(temp);
				
				yield return new WaitForSeconds(0.02f);
			}
			
			gameDataUpdate.CreateBossComeOn();
			
			ac.getAudioSource("PV").PlayOneShot(bossAudio);
			
			zoomCount ++;
			
			// The return pan waits for the length of the boss clip.
			this.StartCoroutine(waitToResetCameraFollowTarget(bossAudio.length, targetObj, deltaX, deltaZ, target));
			
		}else {
			
			yield return new WaitForSeconds(0.02f);
			
			gameDataUpdate.CreateBossComeOn();
			
			ac.getAudioSource("ES").PlayOneShot(bossWarnningSound);
			
		}
		
	}
	
	
	/// <summary>
	/// Four pairs of boss IDs use a playable character's voice prefix; other bosses get null, which
	/// initGame turns into the generic warning sound.
	/// </summary>
	private string getBossCreateSoundName(string enID) {
		
		if("en18".Equals(enID) || "en46".Equals(enID)) {
			return "BGM/DUB_CHAR_" + getPlayerIconName("cloth00");
		}else if("en22".Equals(enID) || "en47".Equals(enID)) {
			return "BGM/DUB_CHAR_" + getPlayerIconName("cloth20");
		}else if("en26".Equals(enID) || "en48".Equals(enID)) {
			return "BGM/DUB_CHAR_" + getPlayerIconName("cloth40");
		}else if("en28".Equals(enID) || "en49".Equals(enID)) {
			return "BGM/DUB_CHAR_" + getPlayerIconName("cloth60");
		}
		
		return null;
	}
	
	
	/// <summary>
	/// True when the boss shares the voice of the player's cloth group, so initGame can reuse the
	/// player's loaded clips.
	/// </summary>
	private bool checkIsTheSameSoundAsPlayer(string enID, string clothPreID) {
		
		if("en18".Equals(enID) || "en46".Equals(enID)) {
			if("cloth00".Equals(clothPreID) || "cloth05".Equals(clothPreID) || "cloth10".Equals(clothPreID) || "cloth15".Equals(clothPreID)) {
				return true;
			}
		}
		
		if("en22".Equals(enID) || "en47".Equals(enID)) {
			if("cloth20".Equals(clothPreID) || "cloth25".Equals(clothPreID) || "cloth30".Equals(clothPreID) || "cloth35".Equals(clothPreID)) {
				return true;
			}
		}
		
		if("en26".Equals(enID) || "en48".Equals(enID)) {
			if("cloth40".Equals(clothPreID) || "cloth45".Equals(clothPreID) || "cloth50".Equals(clothPreID) || "cloth55".Equals(clothPreID)) {
				return true;
			}
		}
		
		if("en28".Equals(enID) || "en49".Equals(enID)) {
			if("cloth60".Equals(clothPreID) || "cloth65".Equals(clothPreID) || "cloth70".Equals(clothPreID) || "cloth75".Equals(clothPreID)) {
				return true;
			}
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Gate for the boss camera pan in setCameraFollowTarget; while it returns false, every boss
	/// arrival takes the warning-only branch.
	/// </summary>
	private bool isZoom() {
		return false;
	}
	
	
	/// <summary>
	/// True from Start until initGame finishes, and again after clearParameters; Update's game
	/// logic waits for it to be false.
	/// </summary>
	protected bool isInited = true;
	
	/// <summary>
	/// Guards createEnemies so only one spawn pass runs at a time.
	/// </summary>
	private bool isCanCreateEnemy = true;
	
	/// <summary>
	/// Counter value at the last boss pan; the next pan needs 10 more units.
	/// </summary>
	private float lastCameraMoveTime = -10f;
	
	/// <summary>
	/// Time.time of the last boss hurt voice.
	/// </summary>
	private float lastBossHurtSound = -3f;
	
	/// <summary>
	/// Boss voice clips keyed by boss ID, filled in initGame step 16; the hurt map may hold null.
	/// </summary>
	private Dictionary<string, AudioClip> bossCreateSounds;
	private Dictionary<string, AudioClip> bossHurtSounds;
	
}

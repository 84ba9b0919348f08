/*
 * Runs one story-mode stage. It loads the stage over several frames, spawns the player, soldiers
 * and bosses at set points, and handles weapons, items, hits and deaths. It then decides win or
 * loss when the stage timer runs out or the stage target is met. Start shows a versus panel,
 * pauses the game and starts initGame. When initGame clears isInited, Update calls
 * transferToNewSceneCompeleted once; that sets isTransferToNewScene and unpauses, and only after
 * that do Update and FixedUpdate drive the countdown, the boss schedule and enemy spawning. These
 * paths share the set-point arrays, the per-enemy dictionaries and static Brain fields such as
 * currentStage, currentCharacter, enemyCount, curSuperHp and dropWeapons. Outside Story mode,
 * Awake, Start, Update and FixedUpdate destroy the object; in Story mode, OnDestroy resets the
 * shared state through clearParameters.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryBrain :Brain
{
		/// <summary>
		/// Parent of the set-point triggers, soldiers and bosses spawned here; the versus panel
		/// goes under its child named "UI". resetGeneralContainer sets it to null.
		/// </summary>
		public GameObject generalContainer;
		
		/// <summary>
		/// True while the stage is loading. initGame sets it false when it finishes, and
		/// clearParameters sets it true again. Update returns before any game logic while it is
		/// true.
		/// </summary>
		protected bool isInited = true;

		/// <summary>
		/// Makes Update call transferToNewSceneCompeleted only once after initGame ends; Start
		/// resets it to false.
		/// </summary>
		private bool isInitedEZGUIControl;
		
		/// <summary>
		/// Static, so every instance of this class shares it. Start sets it false and
		/// transferToNewSceneCompeleted sets it true; Update and FixedUpdate do nothing while it is
		/// false.
		/// </summary>
		private static bool isTransferToNewScene;

		public Camera mainCam;

		public int count;

		/// <summary>
		/// Spawn effect, instantiated as a child of each new soldier, each boss and the player
		/// container.
		/// </summary>
		public GameObject bornEff;

		public GameObject createWeaponEff;

		//大boss出现时的特效
		public GameObject[] bigBossEffs;

		//角色脚下出现的箭头
		public GameObject playerPointerEff;

		//角色走路出现的特效
		public GameObject playerWalkEff;

		//角色影子
		public GameObject playerShadow;

		public GameObject vs;
		
		/// <summary>
		/// Drives the super button animation through setSuperBtnAni and destroySuperBtnAni.
		/// </summary>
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
		/// Needs at least three clips, because setHitSoundType and setSkillHitSoundType index 0, 1
		/// and 2.
		/// </summary>
		public AudioClip[] hitSounds;

		/// <summary>
		/// Audio sources are fetched from it by name: "ES", "BGM", "PV", "AS" and "EIS". When it is
		/// not assigned, Start takes it from the UICamera object.
		/// </summary>
		public AudioControl ac;

		public GameObject controlPanel;

		public GameObject PausePanel;

		/// <summary>
		/// Fixed steps of invulnerability effect left. The value -2000 means no timer is running.
		/// FixedUpdate counts it down and calls removeGodEff when it reaches zero; 250 steps last 5
		/// s at Unity's default 0.02 s fixed step.
		/// </summary>
		private int godTimeCount = -2000;
	
		//所有不同类型敌人
		public List<GameObject> enemyObjs; 
	
		/// <summary>
		/// Parallel to enemyObjs, so index i of both lists refers to the same enemy. Only the
		/// enemyDie branch used before the guide is passed reads them.
		/// </summary>
		protected List<string> enemyObjID;
		
		/// <summary>
		/// Incremented on each enemyDie call. checkGameFinish and computeSuccessLv compare it with
		/// the stage thresholds.
		/// </summary>
		private int killTotal = 0;
		
		/// <summary>
		/// Every spawned soldier and boss, mapped to its enemy ID. enemyDie removes the entry in
		/// the guide-passed branch. enemyHurt uses it to find bosses, and getClosestEnemy scans its
		/// keys.
		/// </summary>
		protected Dictionary<GameObject, string> enemyObjMap; 
		
		/// <summary>
		/// HP bar for each boss, created in createBoss and updated by enemyHurt and enemyDie.
		/// </summary>
		protected Dictionary<GameObject, BossHp> bossHps;
		
		/// <summary>
		/// Number of dead enemies with enType 1. Stages whose target type is 0 compare it with
		/// stBossID.Length.
		/// </summary>
		private int killBossCount = 0;

		/// <summary>
		/// Seconds left on the stage clock. It starts at stTime, checkGameFinish lowers it by
		/// Time.deltaTime, and reborn refills it.
		/// </summary>
		private float gamePlayTime ; 

		/// <summary>
		/// Whether the stage goal was met. checkGameFinish copies it to EndInitializeData.isWin on
		/// every check.
		/// </summary>
		protected bool isFinishTarget = false;
	
		private bool isGameFinished = false;
	
		private bool isPlayerDead = false;
	
		private bool isCreatingBoss = false;
	
		/// <summary>
		/// Filled in stSoldierID order, so the index that randomID returns for a soldier ID also
		/// picks its prefab.
		/// </summary>
		protected List<GameObject> enPrefabs;
	
		protected List<Texture> enTextures;
	
		/// <summary>
		/// Filled in stBossID order and read at bossCount, so the prefab stays paired with stBossID
		/// and stBossBornTime.
		/// </summary>
		protected List<GameObject> bossPrefabs;
	
		protected List<Texture> bossTextures;
	
		/// <summary>
		/// Marks bosses already enlarged by bossBig, so each boss grows only once.
		/// </summary>
		protected Dictionary<GameObject, bool> isBossBig;
	
		/// <summary>
		/// Number of bosses placed so far. It also serves as the index of the next boss in
		/// stBossID, stBossBornTime and bossPrefabs.
		/// </summary>
		private int bossCount = 0;

		public GameObject bullet;
	
		public Transform wEff01;
	
		public Transform wEff01_2;
	
		public GameObject p;
	
		public GameObject w;
	
		public GameObject w2;
	
		/// <summary>
		/// Points from star pickups and kills. PointsNum shows it, and finalComputeResult copies it
		/// to both GameStatus.stars and GameStatus.points.
		/// </summary>
		public int starCount = 0;
	
		public PlayerControl pcScript;
	
		/// <summary>
		/// The whole part of Brain.curSuperHp that the HUD last showed. Comparing it with
		/// (int)curSuperHp detects gains or losses of whole super points.
		/// </summary>
		protected int lastSuperHp = 0;

		public GameUIDataUpdate gameDataUpdate;

		/// <summary>
		/// Trail prefab cloned by showTail for the right-hand weapon; weaponTails2 is the "-L"
		/// variant for the left hand.
		/// </summary>
		protected GameObject weaponTails;

		protected GameObject weaponTails2;

		/// <summary>
		/// Effect prefab for each attack stage of the current weapon, read by showAttEffect. An
		/// empty name in the weapon data leaves a null entry.
		/// </summary>
		protected GameObject[] attackEffect;

		/// <summary>
		/// setPoints and spScripts run parallel to Brain.currentStage.setPoint and to
		/// createEnemyPoint; initCreateEnemyPoint builds all three.
		/// </summary>
		public GameObject []setPoints;

		public SetPoint[] spScripts;

		protected bool isCreatingAI;

		/// <summary>
		/// Top-level ID of the weapon the character started with, set in createPlayer. breakWeapon
		/// never wears it down, and resetDefaultWeapon falls back to it.
		/// </summary>
		private string newDefaultWpID;

		/// <summary>
		/// Soldiers and bosses spawned so far. Spawning stops once it reaches stEnemyTotal.
		/// </summary>
		public int haveCreatedEnemyCount = 0;

		/// <summary>
		/// Cap on total spawns for this stage. Start uses 999999 when the stage gives zero or less.
		/// </summary>
		public int stEnemyTotal = 0;

		public GameObject playerContainer;

		/// <summary>
		/// Spawn centre for each set point, read from createX/Y/Z. The trigger object sits at the
		/// separate x/y/z position.
		/// </summary>
		protected Vector3[] createEnemyPoint;

		protected int roundCount = 0;

		/// <summary>
		/// Spawning switch. FixedUpdate turns it on and off, and createEnemies turns it off when no
		/// set point has room.
		/// </summary>
		protected bool beginCreateAI = false;

		/// <summary>
		/// Fixed steps left on the attack and speed buffs from items. The value 500 is 10 s at a
		/// 0.02 s step.
		/// </summary>
		protected int atkRaiseTime = 0;

		protected int speedRaiseTime = 0;

		protected bool speedRaised = false;

		protected bool atkRaised = false;

		/// <summary>
		/// For each living enemy, the slot index inside its set point's enemies array.
		/// setPointIndex holds that set point's index; enemyDie uses both to free the slot.
		/// </summary>
		protected Dictionary<GameObject, int> setPointEnemyIndex;

		protected Dictionary<GameObject, int> setPointIndex;

		/// <summary>
		/// Seconds of unpaused fixed steps since the stage began, counted as 0.02 per step.
		/// FixedUpdate compares it with stBossBornTime.
		/// </summary>
		protected float timeCountForBoss = 0;
		
		/// <summary>
		/// The timeCountForBoss value at the last boss camera pan. Starting at -5 lets a pan happen
		/// at time 0.
		/// </summary>
		private float lastCameraMoveTime = -5.0f;
	
		/// <summary>
		/// Time.time of the last boss hurt voice. Starting at -3 lets the first one play.
		/// </summary>
		private float lastBossHurtSound = -3.0f;
	
		protected int enemyLowLimit { get; set;}
	
		protected int enemyUpLimit { get; set;}
		
		/// <summary>
		/// Dropped weapons lying in the stage. createWeapon stops at 3, and pickups or
		/// refreshDropWeaponPool lower it.
		/// </summary>
		private int weaponDropCount = 0;
		
		/// <summary>
		/// Effect prefabs keyed by GameObject name, built from weapEffsTemp in initGame. Left-hand
		/// variants use the same key plus "-L".
		/// </summary>
		protected Dictionary<string, GameObject> weaponEffs;
		
		public GameObject[] weapEffsTemp;
		
		/// <summary>
		/// Set once setGodEff has attached the invulnerability effect after the target is met.
		/// While it is set, item05 adds no second effect or timer.
		/// </summary>
		private bool isSetGodPowerEff = false;
	
		private CameraFollow sf;
	
		/// <summary>
		/// Entry voice and hurt voice per boss ID, filled once per distinct ID in initGame. A null
		/// hurt clip means the boss has no hurt voice.
		/// </summary>
		private Dictionary<string, AudioClip> bossCreateSounds;
	
		private Dictionary<string, AudioClip> bossHurtSounds;

		private TransparentCamera tc;

		/// <summary>
		/// In story mode, this restores normal time scale, in case a pause set it to 0, and then
		/// resets the shared state.
		/// </summary>
		private void OnDestroy ()
		{
		    if (gameMode != (int)GameMode.Story)
		    {
		        Destroy(gameObject);
		        return;
		    }
			Debug.Log("OnDestroy .....");

			Time.timeScale = 1.0f;

			// Any exception from clearParameters is logged as a warning, so unloading assets and
			// the collection still run.
			try {
				clearParameters ();
			} catch (Exception exception) {
				Debug.LogWarning(exception.Message);
			}

			Resources.UnloadUnusedAssets ();
			System.GC.Collect ();
		}

		/// <summary>
		/// Outside story mode the object removes itself here; Start, Update and FixedUpdate repeat
		/// the check.
		/// </summary>
		private void Awake(){
		    if (gameMode != (int)GameMode.Story)
		    {
		        Destroy(gameObject);
		    }
		}

		/// <summary>
		/// Resets every counter and collection, because static Brain state and a restart can carry
		/// values over. It then shows the versus panel and leaves loading to initGame.
		/// </summary>
		void Start ()
		{
		    if (gameMode != (int)GameMode.Story)
		    {
		        Destroy(gameObject);
		        return;
		    }
			Time.timeScale = 1.0f;
			RenderSettings.ambientLight = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			if(ac==null){
				ac = GameObject.Find ("UICamera").GetComponent <AudioControl>();
			}
			if(tc == null){
				tc = mainCam.GetComponent<TransparentCamera>();
			}
			ac.initAC ();
			isInited = true;
			this.isInitedEZGUIControl = false;
			isTransferToNewScene = false;
			isRestart = false;
			isCreatingBoss = false;
			isSetGodPowerEff = false;
			Resources.UnloadUnusedAssets ();
			System.GC.Collect ();
			atkRaiseTime = 0;
			speedRaiseTime = 0;
			godTimeCount = -2000;
			weaponDropCount = 0;
			enemyCount = 0;
			haveCreatedEnemyCount = 0;
			stEnemyTotal = 0;
			timeCountForBoss = 0;
			bossCount = 0;
			killBossCount = 0;
			gamePlayTime = Brain.currentStage.stTime;
			// A total of zero or less means no cap; 999999 stands in for unlimited.
			if(Brain.currentStage.stEnemyTotal > 0){
				stEnemyTotal = Brain.currentStage.stEnemyTotal;
			}else{
				stEnemyTotal = 999999;
			}
			enemyLowLimit = Brain.currentStage.stSoldierMin;
			enemyUpLimit = Brain.currentStage.stSoldierMax;
			Brain.dropWeaponID = new List<string> ();
			Brain.dropWeapons = new List<GameObject> ();
			enemyObjID = new List<string> ();
			enemyObjs = new List<GameObject> ();
			enemyObjMap = new Dictionary<GameObject, string> ();
			setPointEnemyIndex = new Dictionary<GameObject, int> ();
			setPointIndex = new Dictionary<GameObject, int> ();
			bossHps = new Dictionary<GameObject, BossHp> ();
			enPrefabs = new List<GameObject> ();
			enTextures = new List<Texture> ();
			bossPrefabs = new List<GameObject> ();
			bossTextures = new List<Texture> ();
		
			isBossBig = new Dictionary<GameObject, bool> ();
		
			weaponEffs = new Dictionary<string, GameObject>();

			lastCameraMoveTime = -5.0f;
		
			lastBossHurtSound = -3.0f;
		
			bossCreateSounds = new Dictionary<string, AudioClip>();
		
			bossHurtSounds = new Dictionary<string, AudioClip>();

			beginCreateAI = false;

			// Hiding the controls and pausing keeps Update and FixedUpdate idle while initGame
			// loads over the next frames.
			controlPanel.SetActive (false);

			GameStatus.isPause = true;

			// The vs field is replaced by the instance, so transferToNewSceneCompeleted destroys
			// the panel on screen and not the prefab.
			GameObject vsobj = (GameObject)Instantiate (vs);
			vsobj.transform.parent = generalContainer.transform.FindChild ("UI");
			vsobj.transform.localPosition = new Vector3 (0, 0, 0);
			vsobj.transform.FindChild ("VS_TipFrame").gameObject.SetActive (true);
			vs = vsobj;

			// This sound loops on ES until transferToNewSceneCompeleted stops it.
			AudioSource gameAS = ac.getAudioSource ("ES");
			gameAS.clip = eyeAgainstSound;
			gameAS.loop = true;
			gameAS.Play ();

			StartCoroutine (initGame());

			Debug.Log ("initing");
		}

		/// <summary>
		/// The gates run in order: one-time transfer after loading, transfer done, loading done,
		/// game not over, not paused. In the frame where the transfer runs, isTransferToNewScene
		/// becomes true, so the rest of Update still runs.
		/// </summary>
		void Update ()
		{
		    if (gameMode != (int)GameMode.Story)
		    {
		        Destroy(gameObject);
		        return;
		    }
			if(!this.isInitedEZGUIControl && !isInited){
				this.isInitedEZGUIControl = true;
				Debug.Log("JUMP TO SCENE:::"+Brain.currentStage.stagePrefabID);
				transferToNewSceneCompeleted();
			}
			if (!isTransferToNewScene) {
				return;
			}
			if (isInited) {
				return;
			}

			if (isGameFinished || isPlayerDead) {
				return;
			}
			if(GameStatus.isPause){
				return;
			}

			// Only the first target type of the stage decides how checkGameFinish judges the
			// result.
			checkGameFinish (Brain.currentStage.stTagID [0]);
			gameDataUpdate.TimeNum((int)gamePlayTime);
			// Keeps the HUD in step when curSuperHp drops elsewhere. For example, going from 2.3
			// to 1.1 with lastSuperHp 2 removes 1 point and stores 1.
			if ((int)Brain.curSuperHp < lastSuperHp) {
				gameDataUpdate.SubSuperHp(lastSuperHp - (int)Brain.curSuperHp);
				lastSuperHp = (int)Brain.curSuperHp;
			}
		}

	/// <summary>
	/// All timers here count fixed steps, so at the default 0.02 s step, 50 steps make one second.
	/// </summary>
	private void FixedUpdate() {
	    if (gameMode != (int)GameMode.Story)
	    {
	        Destroy(gameObject);
	        return;
	    }
	  if (!isTransferToNewScene)
		{
			return;
		}
		if(GameStatus.isPause){
			return;
		}
    // When a buff runs out, the stat is set back to the cloth's base value and not reduced by the
    // bonus.
    if(atkRaised){
			if(atkRaiseTime>0){
				atkRaiseTime--;
			} else {
				pcScript.editAtk(GameData.clothes[Brain.currentCharacter.clothID].clothAtk);
				atkRaised = false;
			}
		}
		
		if(speedRaised){
			if(speedRaiseTime>0){
				speedRaiseTime--;
			} else {
				pcScript.editSpeed(GameData.clothes[Brain.currentCharacter.clothID].clothSpeed);
				speedRaised = false;
			}
		}
			
			// Once the clock passes the born time of the next boss, createBoss is tried on every
			// step. bossCount advances only when a boss is placed, so a missing free slot just
			// causes a retry on the next step.
			if(Brain.currentStage.stBossID.Length>0 && bossCount<Brain.currentStage.stBossID.Length){
				if(timeCountForBoss > Brain.currentStage.stBossBornTime[bossCount]){
					createBoss();
				}
				timeCountForBoss+=0.02f;
			}
			
			
			// Hysteresis. With min 3 and max 8, spawning starts when enemies fall to 2 and stops
			// at 8 or at the total cap. Between those it keeps its last state.
			if (Brain.enemyCount < enemyLowLimit) {
				beginCreateAI = true;
			}
			
			if(Brain.enemyCount >= Brain.currentStage.stSoldierMax || haveCreatedEnemyCount >= stEnemyTotal){
				beginCreateAI = false;
			}

			// A new createEnemies coroutine starts on every fixed step and each waits 0.5 s, so
			// many overlap. WaitAndBuild checks the slot again before spawning.
			StartCoroutine(createEnemies ());
			
			// Counts down the invulnerability effect, then removes it and returns to the idle
			// value -2000.
			if(godTimeCount != -2000){
				if(godTimeCount>0){
					godTimeCount--;
				}else{
					removeGodEff();
					godTimeCount = -2000;
				}
			}
	}

	/// <summary>
	/// Spreads loading over frames, one step per frame, so no single frame does all of it. Later
	/// steps rely on earlier ones: set points need stage data, player placement needs set points,
	/// and the player needs weaponEffs.
	/// </summary>
	private IEnumerator initGame() {
	    int step = 0;
	    string pn = string.Empty;
	    for(; step<18;) {
	        // Yielding a plain value resumes the coroutine on the next frame.
	        yield return step;
	        if(step == 0){
	            sf = mainCam.GetComponent<CameraFollow>();
	            sf.initTargetTemp();
	            playerContainer = GameObject.Find("PlayerContainer");
	            step ++;
	            continue;
	        }else if(step == 1){
	            Brain.currentStage.stageLight = DataLoad.getLight(Brain.currentStage.stagePrefabID);
	            step ++;
	            continue;
	        }else if(step == 2){
	            Brain.currentStage.setPoint = DataLoad.getSetPointVOs(Brain.currentStage.stagePrefabID);
	            step ++;
	            continue;
	        }else if(step == 3){
	            // Scene04 gets no camera effect. Other scenes load the prefab named by
	            // getCamEffect under "CamEff/" and attach it to the main camera.
	            if( !("Scene04" .Equals(Brain.currentStage.stagePrefabID))){
	                GameObject camEff = (GameObject)GameObject.Instantiate(Resources.Load("CamEff/"+getCamEffect(Brain.currentStage.stagePrefabID)));
	                camEff.transform.parent = mainCam.transform;
	                camEff.transform.localPosition = new Vector3(0, 0, 0);
	                camEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
	            }
	            step ++;
	            continue;
	        }else if(step == 4){
	            // Uses the setPoint data loaded in step 2.
	            initCreateEnemyPoint();
	            step ++;
	            continue;
	        }else if(step == 5){
	            // Dictionary.Add throws ArgumentException if two prefabs share a name. The
	            // inspector array is dropped afterwards, and weaponEffs is the only lookup.
	            foreach (GameObject go in this.weapEffsTemp) {
	                this.weaponEffs.Add(go.name, go);
	            }
	            this.weapEffsTemp = null;
	            step ++;
	            continue;
	        }else if(step == 6){
	            // Needs setPoints from step 4 and playerContainer from step 0.
	            initPlayerPosition();
	            step ++;
	            continue;
	        }else if(step == 7){
	            BMG = Resources.Load("BGM/"+getSceneBGMName(Brain.currentStage.stagePrefabID))as AudioClip;
	            
	            ClothVO cloth = GameData.clothes[Brain.currentCharacter.clothID];
	            // pn is the name fragment for the cloth's character. Steps 8 to 12 build voice
	            // paths from it, for example "BGM/DUB_CHAR_" + pn + PLAYER_STATUS_ENTER.
	            pn = getPlayerIconName(cloth.clothPrefabID);
	            step ++;
	            continue;
	        }else if(step == 8){
	            playerVocalEnter = Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_ENTER) as AudioClip;
	            step ++;
	            continue;
	        }else if(step == 9){
	            playerVocalHurt = Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_HURT) as AudioClip;
	            step ++;
	            continue;
	        }else if(step == 10){
	            playerVocalLose =  Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_LOSE) as AudioClip;
	            step ++;
	            continue;
	        }else if(step == 11){
	            playerVocalSkill = Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_SKILL) as AudioClip;
	            step ++;
	            continue;
	        }else if(step == 12){
	            playerVocalWin = Resources.Load("BGM/DUB_CHAR_"+pn+PLAYER_STATUS_WIN) as AudioClip;
	            step ++;
	            continue;
	        }else if(step == 13){
	            step ++;
	            continue;
	        }else if(step == 14){
	            // createPlayer reads weaponEffs and playerContainer, and it sets pcScript, which
	            // later steps and Update use.
	            createPlayer();
	            step ++;
	            continue;
	        }else if(step == 15){
	            // One frame per soldier type. Because the order is kept, randomID indexes line up
	            // with enPrefabs.
	            for(int j=0;j<Brain.currentStage.stSoldierID.Length;j++){
	                
	                string enID = Brain.currentStage.stSoldierID[j];
	                
	                EnemyVO enVO = GameData.enemies[enID];
	                GameObject ep = Resources.Load ("Character/"+enVO.enID) as GameObject;
	                
	                enPrefabs.Add(ep);

	                yield return step;
	            }
	            step ++;
	            continue;
	        }else if(step == 16){
	            // Boss prefabs are appended in stBossID order. Voices load once per distinct boss
	            // ID, with extra frame yields around each load.
	            for (int i = 0; i < Brain.currentStage.stBossID.Length; i++) {
	                string bossID = Brain.currentStage.stBossID [i];
	                
	                EnemyVO bossVO = GameData.enemies [bossID];
	                GameObject  bossPrefab = Resources.Load ("Character/" + bossVO.enID) as GameObject;
	                
	                bossPrefabs.Add (bossPrefab);
	                if(!bossCreateSounds.ContainsKey(bossID)){
	                    // When the boss is the same character as the player's cloth, it reuses the
	                    // player's entry and hurt voices that are already loaded.
	                    if(checkIsTheSameSoundAsPlayer(bossID, GameData.clothes[Brain.currentCharacter.clothID].clothPrefabID)){
	                        bossCreateSounds.Add(bossID, playerVocalEnter);
	                        bossHurtSounds.Add(bossID, playerVocalHurt);
	                    }else{
	                        string bossSoundResName = getBossCreateSoundName(bossID);
	                        // Bosses without a voice set use the generic warning sound and get a
	                        // null hurt clip, which enemyHurt skips.
	                        if(null != bossSoundResName){
	                            yield return step;
	                            bossCreateSounds.Add(bossID, Resources.Load(bossSoundResName+PLAYER_STATUS_ENTER)as AudioClip);
	                            yield return step;
	                            yield return step;
	                            bossHurtSounds.Add(bossID, Resources.Load(bossSoundResName+PLAYER_STATUS_HURT)as AudioClip);
	                        }else{
	                            bossCreateSounds.Add(bossID, bossWarnningSound);
	                            bossHurtSounds.Add(bossID, null);
	                        }
	                    }
	                }
	                yield return step;
	            }
	            step ++;
	            continue;
	        }else if(step == 17){
	            System.GC.Collect();
	            step ++;
	            continue;
	        }
	    }
	    // After the entry voice and 2 s, clearing isInited lets the next Update call
	    // transferToNewSceneCompeleted.
	    ac.getAudioSource("PV").PlayOneShot(playerVocalEnter);
	    yield return new WaitForSeconds(2);
	    isInited = false;
	    Debug.Log ("init finish");
	}


		/// <summary>
		/// Puts fields back to the values Start expects and drops references so assets can be
		/// unloaded. Static Brain fields are cleared too.
		/// </summary>
		protected void clearParameters ()
		{
			godTimeCount = -2000;
			weaponEffs = null;
			newDefaultWpID = null;
			killBossCount = 0;
			isBossBig = null;
			bossHps = null;
			enPrefabs = null;
			sf = null;
			tc = null;
			lastCameraMoveTime = -5.0f;
			lastBossHurtSound = -3.0f;
		    bossCreateSounds = null;
			bossHurtSounds = null;
			bossCount = 0;
			timeCountForBoss = 0;
			isFinishTarget = false;
			isGameFinished = false;
			isCreatingBoss = false;
			GameStatus.isPause = false;
			isSetGodPowerEff = false;
			atkRaised = false;
			speedRaised = false;
			speedRaiseTime = 0;
			atkRaiseTime = 0;
			pcScript = null;
			beginCreateAI = false;
			// The dictionaries are cleared and then set to null.
			setPointEnemyIndex.Clear ();
			setPointIndex.Clear ();
			setPointIndex = null;
			setPointEnemyIndex = null;
			haveCreatedEnemyCount = 0;
			stEnemyTotal = 0;
			starCount = 0;
			Brain.curSuperHp = 0;
			lastSuperHp = 0;
			
			// Without a restart, the static stage and character are cleared. With a restart, they
			// stay for the next load, and the weapon goes back to the cloth's default ID,
			// replacing the top-level ID that createPlayer set.
			if (!isRestart) {
				Debug.Log ("is not Restart!");
				Brain.currentCharacter = null;
				Brain.currentStage = null;
			} else {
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
			isInited = true;
			
			Brain.dropWeapons = null;
			Brain.dropWeaponID = null;
			enemyObjID = null;
			enemyObjs = null;
			enemyObjMap = null;
			
			isRestart = false;
		}
	
		/// <summary>
		/// For each set point, this builds a trigger object with a kinematic, gravity-free
		/// Rigidbody and a trigger SphereCollider. It gets a SetPoint component started in Hold
		/// state with the point's total slot count. The collider radius is twice the width, so
		/// width 60 gives radius 120.
		/// </summary>
		private void initCreateEnemyPoint(){
			createEnemyPoint = new Vector3[Brain.currentStage.setPoint.Length];
			
			setPoints = new GameObject[Brain.currentStage.setPoint.Length];
			spScripts = new SetPoint[Brain.currentStage.setPoint.Length];
			
			for (int i =0; i<createEnemyPoint.Length; i++) {
				SetPointVO pVO = Brain.currentStage.setPoint[i];
				createEnemyPoint[i] = new Vector3(pVO.createX, pVO.createY, pVO.createZ);
				GameObject p = new GameObject("SetPoint"+i);
				p.transform.parent = generalContainer.transform;
				p.transform.position = new Vector3(pVO.x, pVO.y, pVO.z);
				p.AddComponent("Rigidbody");
				p.AddComponent("SphereCollider");
				p.AddComponent("SetPoint");
				SetPoint spSc = (SetPoint)p.GetComponent("SetPoint");
				spSc.init(i, (int)SetPoint.setPointStateEnum.Hold,Brain.currentStage.setPoint[i].total);
				p.rigidbody.isKinematic = true;
				p.rigidbody.useGravity = false;
				p.collider.isTrigger = true;
				SphereCollider sc = (SphereCollider)p.collider;
				sc.radius = pVO.width*2;
				
				setPoints[i] = p;
				spScripts[i] = spSc;
			}
		}
	
		/// <summary>
		/// Runs once after loading. It applies the stage light, stops the versus sound, removes the
		/// panel, fills the HUD and starts the background music and the HUD clock.
		/// </summary>
		public override void transferToNewSceneCompeleted ()
		{
			isTransferToNewScene = true;

			GameStatus.isPause = false;

			mainCam.enabled = true;

			Brain.currentStage.stageLight = DataLoad.getLight(Brain.currentStage.stagePrefabID);

			// Light channels are stored as 0 to 255 and scaled to 0 to 1, so 255 becomes 1.0 and
			// 51 becomes 0.2.
			RenderSettings.ambientLight = new Color( Brain.currentStage.stageLight.R/255f,
			                                        Brain.currentStage.stageLight.G/255f,
			                                        Brain.currentStage.stageLight.B/255f,
			                                        Brain.currentStage.stageLight.A/255f);

			AudioSource audioSource = ac.getAudioSource ("ES");
			audioSource.Stop ();
			audioSource.clip = null;
			audioSource.loop = false;
			Destroy (vs);
			controlPanel.SetActive (true);
			gameDataUpdate.init ();
			Debug.Log ("here::" + Brain.currentCharacter.clothID);
			ClothVO cloth = GameData.clothes [Brain.currentCharacter.clothID];
			gameDataUpdate.CreatePlayerIcon (getPlayerIcon (cloth.clothPrefabID));
			// The last character of the cloth name is parsed as the level shown. A name that does
			// not end in a digit makes int.Parse throw FormatException; the weapon name below
			// follows the same rule.
			string cn = cloth.clothName.Substring (cloth.clothName.Length - 1);
			gameDataUpdate.PlayerLevelNum (int.Parse (cn));
			WeaponVO wpVO = GameData.weapons [Brain.currentCharacter.weaponID];
			string wt = wpVO.wpName.Substring (wpVO.wpName.Length - 1);
			gameDataUpdate.ChangeWeaponIcon (getWeaponIcon (wpVO.weaponPrefabID), int.Parse (wt));
			gameDataUpdate.PointsNum (0);
			GameUIDataUpdate.gameTime = Brain.currentStage.stTime;
			gameDataUpdate.countTimeBegin ();
			// The HUD's maximum is a third of the cloth HP, so clothHp 300 gives 100.
			gameDataUpdate.maxPHp = cloth.clothHp * 1.0f / 3;
			Debug.Log("cloth.clothHp::" + cloth.clothHp);
		    Debug.Log("gameDataUpdate.maxPHp::" + gameDataUpdate.maxPHp);
			gameDataUpdate.TimeNum ((int)gamePlayTime);
			ac.getAudioSource ("BGM").clip = BMG;
			ac.getAudioSource ("BGM").Play ();
			ac.getAudioSource ("BGM").loop = true;
		}
	
		public override void resetGeneralContainer () {
			generalContainer = null;
		}

		/// <summary>
		/// After 0.5 s, this picks the first set point that is not attacking and has an empty slot.
		/// It then schedules one random soldier type into the free slots of that point.
		/// </summary>
		private IEnumerator createEnemies(){
			yield return(new WaitForSeconds(0.5f));
			if(beginCreateAI && haveCreatedEnemyCount < stEnemyTotal){
				isCreatingAI = true;
				
				Vector3 pos = createEnemyPoint[0];
				int currentEnemyPointIndex = 0;
				// A point in Attack state is skipped whole. Otherwise its slots are scanned for a
				// null entry.
				for(;currentEnemyPointIndex < spScripts.Length; ){
					bool hasFreeSlot = false;
					if(spScripts[currentEnemyPointIndex].GetSetPointState() == (int)SetPoint.setPointStateEnum.Attack){
						currentEnemyPointIndex ++;
						continue;
					}
					for(int i=0; i<spScripts[currentEnemyPointIndex].enemies.Length; i++){
						if(null == spScripts[currentEnemyPointIndex].enemies[i]){
							hasFreeSlot = true;
							break;
						}
					}
					
					if(hasFreeSlot){
						break;
					}
					currentEnemyPointIndex ++;
				}
				// When no point has room, spawning stays off until FixedUpdate sees the count
				// below the low limit again.
				if(currentEnemyPointIndex < spScripts.Length){
					pos = createEnemyPoint[currentEnemyPointIndex];
					int indexOfEvo = 0;
					string enVOId = randomID(Brain.currentStage.stSoldierID, out indexOfEvo);
					
					if(indexOfEvo != -1 && null!=enVOId && !String.Empty.Equals(enVOId) ) {
						int enemyPointEnemyTotal = spScripts[currentEnemyPointIndex].enemies.Length;
						// Slots sit on a circle. Radius is width minus 50, and the angle step is
						// 2π over the slot count. With 4 slots and width 150, the radius is 100
						// and the step is π/2, so slot 1 lands at +100 x and slot 2 at -100 z.
						float radius = Brain.currentStage.setPoint[currentEnemyPointIndex].width-50;
						float angle = 2 * Mathf.PI/enemyPointEnemyTotal;
						// Random.Range with int arguments excludes the upper bound, so the start
						// slot is 0 to n-1. Slots before it are left for a later batch.
						for (int i=UnityEngine.Random.Range(0,enemyPointEnemyTotal); i< enemyPointEnemyTotal; i++) {
							// Checked at scheduling time; WaitAndBuild checks enemyUpLimit again
							// when it fires.
							if(Brain.enemyCount>= enemyUpLimit){
								break;
							}
							EnemyVO evo = GameData.enemies[enVOId];
							GameObject currentEnemy = enPrefabs[indexOfEvo];
							Texture enTex = null;
							// lazyTime is 1, so slot i spawns i seconds later. The texture
							// argument is always null.
							StartCoroutine(WaitAndBuild(pos, i, currentEnemyPointIndex, currentEnemy, evo.enID, enTex, angle, radius, 1f, evo.enAtkArea));
							enTex = null;
							currentEnemy = null;
						}
					}
				}else{
					beginCreateAI = false;
				}
				
				isCreatingAI = false;
			}
		}
	
		/// <summary>
		/// After the delay, this spawns only if the slot is still empty, the player container
		/// exists and both caps still allow it. A batch started by an earlier createEnemies may
		/// already have filled the slot.
		/// </summary>
		private IEnumerator WaitAndBuild(Vector3 pos, int i,int currentEnemyPointIndex, GameObject currentEnemy, string enID, Texture enTex, float angle, float radius, float lazyTime, int atkDistance){
			yield return (new WaitForSeconds(lazyTime*i));
			if(null == spScripts[currentEnemyPointIndex].enemies[i] && null != playerContainer && haveCreatedEnemyCount < stEnemyTotal && Brain.enemyCount< enemyUpLimit){
				Vector3 posNew = new Vector3(pos.x, pos.y, pos.z);
				
				// Sine gives the x offset and cosine the z offset, so slot 0 lies straight along
				// +z from the centre.
				posNew.x = pos.x+ Mathf.Sin(angle*i)*radius;
				
				posNew.z = pos.z+ Mathf.Cos(angle*i)*radius;
				
				GameObject en = createEnemy(posNew, spScripts[currentEnemyPointIndex], i, currentEnemy, enID, enTex, atkDistance);
				// Both maps are filled so that enemyDie can free this exact slot.
				setPointEnemyIndex.Add(en, i);
				setPointIndex.Add(en, currentEnemyPointIndex);
			}
		}
	
		/// <summary>
		/// Places the boss at bossCount in the first set point that is not attacking and has an
		/// empty slot. It fills the same bookkeeping as a soldier, plus an HP bar and a camera
		/// announcement.
		/// </summary>
		private void createBoss(){
			isCreatingBoss = true;
			
			// Stops when the stage has no bosses or the spawn total is reached.
			if(Brain.currentStage.stBossID.Length == 0  || haveCreatedEnemyCount>= stEnemyTotal){
				return;
			}
			
			for (int i =0; i<spScripts.Length; i++) {
				bool isNull = false;
				if(spScripts[i].GetSetPointState() == (int)SetPoint.setPointStateEnum.Attack){
					continue;
				}
				for(int k=0; k<spScripts[i].enemies.Length; k++){
					if(null == spScripts[i].enemies[k]){
						isNull = true;
						
						Vector3 posNew = createEnemyPoint[i];
						
						SetPoint scrpt = spScripts[i];
						
						string bossID = Brain.currentStage.stBossID[bossCount];
						
						EnemyVO bossVO = GameData.enemies[bossID];
						
						GameObject boss = (GameObject)Instantiate(bossPrefabs[bossCount]);
						
						boss.transform.parent = generalContainer.transform;
						
						GameObject model = boss.transform.FindChild("Boss").gameObject;
						
						Transform headContainer = model.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
						
						// The boss stands 50 units off the spawn centre on x and z, at height 3.
						posNew.x = posNew.x-50;
						posNew.z = posNew.z+50;
						
						posNew.y = 3;
						
						boss.transform.position = posNew;
						
						boss.transform.rotation = new Quaternion(0, 180, 0, 0);
						
						EnemyControl ec = (EnemyControl)boss.GetComponent("EnemyControl");
						
						ec.player = playerContainer;
						
						GameObject enVision = boss.transform.FindChild("DirenVision").gameObject;

						// Enemies whose enWeapAct is 4 get the bullet prefab and use ranged
						// attacks; createEnemy does the same for soldiers.
						if (GameData.enemies [bossID].enWeapAct == 4) {
							ec.bulletPrefab = bullet;
							ec.SetIsUseRangeWeapon(true);
						}
						
						EnemyVision ecVision = (EnemyVision)enVision.GetComponent("EnemyVision");
						
						ecVision.player = playerContainer;
						
						ecVision.enemyMain = boss;
						
						ecVision.enemyModel = model;
						
						ecVision.distance = bossVO.enAtkArea;
						
						ec.enemyModel = model;
						
						ec.brain = this.gameObject;
						
						ec.bScript = this;
						
						// Passes 6 for a set point in Hold state and 0 otherwise, the same as
						// createEnemy.
						if(scrpt.GetSetPointState() == (int)SetPoint.setPointStateEnum.Hold){
							ec.init(posNew, 6);
						}else{
							ec.init(posNew, 0);
						}
						
						ec.initAttackSystem(bossVO.enHp, bossVO.enHp,(int)bossVO.enAtkRate, bossVO.enAtkAniSpd, 
						                    bossVO.enSpeed, bossVO.enAtk);
						
						scrpt.enemies[k] = boss;
						
						GameObject be = (GameObject)Instantiate(bornEff);
						
						be.transform.parent = boss.transform;
						
						be.transform.localPosition = new Vector3(0, 0, 0);
						
						enemyObjMap.Add(boss, bossID);
						
						enemyCount ++;
						
						// bossCount rises only here, after a successful placement, so the next
						// boss waits for this one.
						bossCount++;
						
						haveCreatedEnemyCount++;
						
						gameDataUpdate.CreateTipIcon(boss, 1);
						BossHp bh = gameDataUpdate.CreateBossHp(boss, getBossNameId(bossVO.enID));
						bh.SetBossMaxHp(bossVO.enHp);
						bossHps.Add(boss, bh);
						
						isBossBig.Add(boss, false);
						
						setPointEnemyIndex.Add(boss, k);
						
						setPointIndex.Add(boss, i);
						
						// Picks the entry voice loaded for this boss ID in initGame for the pan or
						// the warning.
						StartCoroutine(setCameraFollowTarget(boss.transform, bossCreateSounds[bossID]));
						
						// The break leaves the slot loop, and the isNull check below leaves the
						// set-point loop, so only one boss is placed per call.
						break;
					}
				}
				
				if(isNull){
					break;
				}
				
			}
			isCreatingBoss = false;
		}

		/// <summary>
		/// Instantiates one soldier at the given position, wires its control and vision scripts to
		/// the player and this brain, and may enlarge it. It fills the set-point slot and counters
		/// and returns the new object.
		/// </summary>
		private GameObject createEnemy (Vector3 position, SetPoint spScript, int i, GameObject key, string enID, Texture enTexture, int atkDistance)
		{
			Quaternion qu = new Quaternion (0, 0, 0, 0);
			GameObject soldier = (GameObject)Instantiate (key, position, qu);
	
			soldier.transform.parent = generalContainer.transform;

			EnemyControl ec = (EnemyControl)soldier.GetComponent ("EnemyControl");
			ec.player = playerContainer;
			GameObject enModel = soldier.transform.FindChild("DiRen").gameObject;
			GameObject enVision = soldier.transform.FindChild("DirenVision").gameObject;
			EnemyVision ecVision = (EnemyVision)enVision.GetComponent ("EnemyVision");
			ecVision.player = playerContainer;
			ecVision.enemyMain = soldier;
			ecVision.enemyModel = enModel;
			ecVision.distance = atkDistance;
			if(!("TEX_CHAR_ZABING".Equals(GameData.enemies[enID].enTextureID))){
				Transform headContainer = enModel.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
			}
			ec.enemyModel = enModel;
			ec.brain = this.gameObject;
			ec.bScript = this;
			if (GameData.enemies [enID].enWeapAct == 4) {
				ec.bulletPrefab = bullet;
				ec.SetIsUseRangeWeapon(true);
			}
			if (spScript.GetSetPointState () == (int)SetPoint.setPointStateEnum.Hold) {
				ec.init (position, 6);
			} else {
				ec.init (position, 0);
			}
			bool isBig = false;
			// isBigOrDrop treats stSoldierBig as a percent. A big soldier is scaled 1.8, sees
			// twice as far and gets double HP.
			if (isBigOrDrop (Brain.currentStage.stSoldierBig)) {
				soldier.transform.localScale = new Vector3 (1.8f, 1.8f, 1.8f);
				ecVision.distance= ecVision.distance*2;
				isBig = true;
			}
			EnemyVO enVO = GameData.enemies [enID];
			if (isBig) {
				ec.initAttackSystem (enVO.enHp * 2, enVO.enHp * 2, (int)enVO.enAtkRate, enVO.enAtkAniSpd, enVO.enSpeed, enVO.enAtk);
			} else {
				ec.initAttackSystem (enVO.enHp, enVO.enHp, (int)enVO.enAtkRate, enVO.enAtkAniSpd, enVO.enSpeed, enVO.enAtk);
			}
			// Filling the slot here is what WaitAndBuild and createEnemies read as occupied.
			spScript.enemies [i] = soldier;
		

			GameObject be = (GameObject)Instantiate (bornEff);
	
			be.transform.parent = soldier.transform;
	
			be.transform.localPosition = new Vector3 (0, 0, 0);

			enemyObjMap.Add(soldier, enID);
			
			enemyCount++;
			
			haveCreatedEnemyCount++;
			
			gameDataUpdate.CreateTipIcon(soldier, 0);
			return soldier;
		}

		/// <summary>
		/// Builds the player model, its weapon or weapons, effects and sounds, and sets up
		/// PlayerControl and PlayerWeapon. It also nulls three prefab fields, so it can run only
		/// once per instance.
		/// </summary>
		private void createPlayer ()
		{	
			ClothVO clothVO = GameData.clothes [Brain.currentCharacter.clothID];
		
			// The skill clip is taken from this object's own Animation component and added to the
			// player model under that name.
			string animationName = getPlayerSkillAniName (clothVO.clothPrefabID);

				GameObject p = (GameObject)Instantiate (Resources.Load ("Character/" + clothVO.clothPrefabID));
				p.name = Brain.currentCharacter.clothID;
				p.tag = "Player";

				Transform headContainer = p.transform.FindChild ("Bip01").FindChild ("Bip01 Pelvis").FindChild ("Bip01 Spine");
				headContainer.gameObject.renderer.material.mainTexture = Resources.Load ("Texture/" + clothVO.clothTextureID)as Texture;
			
				this.p = p;
			
				if (p.GetComponent ("Animation") == null) {
					p.AddComponent ("Animation");
				}
				p.animation.AddClip (animation.GetClip (animationName), animationName);

					// This call assigns pcScript, so it has to come before every pcScript use
					// below.
					bindPlayerToContainer (p, playerContainer);
				SkillControl skillControl = playerContainer.GetComponent ("SkillControl") as SkillControl;
			if (skillControl != null) {
				skillControl.playerModel = p;
			}

			// The character's weapon becomes its top-level ID, and that ID is kept as the default
			// that breakWeapon spares.
			newDefaultWpID = DataLoad.getWeaponLastLvWpID (Brain.currentCharacter.weaponID);
			Brain.currentCharacter.weaponID = newDefaultWpID;
			WeaponVO wpVO = GameData.weapons [Brain.currentCharacter.weaponID]; //获得weaponVO
		
			GameObject wpo = (GameObject)Instantiate (Resources.Load ("Weapon/" + wpVO.weaponPrefabID)); //生成武器
			wpo.transform.parent = getModelRightHandWeap (p); //获得武器位置
			wpo.transform.localPosition = new Vector3 (0, 0, 0);
			wpo.transform.localRotation = new Quaternion (0, 0, 0, 0);
			this.w = wpo;
			w.collider.enabled = true;
		
			wEff01 = wpo.transform.FindChild ("EFF_Weap_01");
			if (GameData.weapons [wpVO.wpID].weaponEffect != null && !String.Empty.Equals (GameData.weapons [wpVO.wpID].weaponEffect)) {
				GameObject weaponEffect = (GameObject)Instantiate (weaponEffs [GameData.weapons [wpVO.wpID].weaponEffect]);
			
				weaponEffect.transform.parent = wEff01;
			
				weaponEffect.transform.localPosition = new Vector3 (0, 0, 0);
			
				weaponEffect.transform.localRotation = new Quaternion (0, 0, 0, 0);
			}
		
			// Trail prefabs are stored and only cloned on each swing by showTail. Dual weapons
			// also need the "-L" key in weaponEffs.
			if (GameData.weapons [wpVO.wpID].weaponTail != null && !String.Empty.Equals (GameData.weapons [wpVO.wpID].weaponTail)) {
				weaponTails = weaponEffs [GameData.weapons [wpVO.wpID].weaponTail];
			
				if (wpVO.weaponType == WeaponControl.DouRen) {
					weaponTails2 = weaponEffs [GameData.weapons [wpVO.wpID].weaponTail + "-L"];
				}
			}
		
			// Builds one slot per attack stage. Empty names stay null so showAttEffect can skip
			// them.
			if (GameData.weapons [wpVO.wpID].attackEffect != null && GameData.weapons [wpVO.wpID].attackEffect.Length > 0) {
				attackEffect = new GameObject[GameData.weapons [wpVO.wpID].attackEffect.Length];
				for (int i = 0; i < GameData.weapons [wpVO.wpID].attackEffect.Length; i++) {
					string atEffectName = GameData.weapons [wpVO.wpID].attackEffect [i];
					if (String.Empty.Equals (atEffectName)) {
						attackEffect [i] = null;
					} else {
						attackEffect [i] = weaponEffs [atEffectName];
					}		
				}
			}
		
			PlayerWeapon pw = (PlayerWeapon)wpo.GetComponent ("PlayerWeapon");
		
			pw.playerContainer = playerContainer;
		
			pw.PackUpWeapon (true);
		
			pw.brain = this.gameObject;
		
			pw.bScript = this;
			pcScript.InitSkillAni (animationName);
			pcScript.initCloth (clothVO.clothName, clothVO.clothID, clothVO.clothHp, clothVO.clothHp, clothVO.clothSpeed, 
			                    clothVO.clothAtk, clothVO.clothAtkRate, clothVO.clothSkill, clothVO.clothSkillCoefficient, clothVO.defaultWeaponID);
			pcScript.bulletPrefab = this.bullet;
			pw.pcScript = pcScript;
			// Animation names come from tables indexed by weaponType; entries 0, 1, 2 and 4 of
			// commondAniNames are used.
			pw.WeaponInit (
					GameData.commondAniNames [wpVO.weaponType] [0], 
					GameData.commondAniNames [wpVO.weaponType] [1],
					GameData.commondAniNames [wpVO.weaponType] [2],
					GameData.atkAniNames [wpVO.weaponType],
					GameData.commondAniNames [wpVO.weaponType] [4], animation);
			// Each argument is a per-stage table for the weapon type. Type 3 tables have four
			// entries and the others have three, so the lengths line up.
			pw.InitAttackSystem (
					wpVO.wpChAtk, 
					getIsControlMovingInAttack (wpVO.weaponType),
					getIsMovingAttack (wpVO.weaponType), 
					getFrameForAttackMove (wpVO.weaponType), 
					getAttackMovementDir (wpVO.weaponType), 
					getAttackMovementSpeed (wpVO.weaponType), 
					getIsAttackByFrame (wpVO.weaponType), 
					getFrameForAttack (wpVO.weaponType), 
					this.IsUseRangedWeapon (wpVO.weaponType), 
					this.getAtkType (wpVO.weaponType),
					getIsShake(wpVO.weaponType));
	
			if (wpVO.weaponType == WeaponControl.DouRen) {
				GameObject wpo2 = null;
				// The weapon with prefab ID wp45 has its own left-hand prefab with the "-L"
				// suffix; other dual weapons clone the right-hand prefab.
				if ("wp45".Equals (wpVO.weaponPrefabID)) {
					wpo2 = (GameObject)Instantiate (Resources.Load ("Weapon/" + wpVO.weaponPrefabID + "-L")); //生成武器
				} else {
					wpo2 = (GameObject)Instantiate (Resources.Load ("Weapon/" + wpVO.weaponPrefabID)); //生成武器
				}
				wpo2.transform.parent = getModelLeftHandWeap (p); //获得武器位置
				wpo2.transform.localPosition = new Vector3 (0, 0, 0);
				wpo2.transform.localRotation = new Quaternion (0, 0, 0, 0);
				this.w2 = wpo2;
			
				if (GameData.weapons [wpVO.wpID].weaponEffect != null && !String.Empty.Equals (GameData.weapons [wpVO.wpID].weaponEffect)) {
					GameObject weaponEffect = (GameObject)Instantiate (weaponEffs [GameData.weapons [wpVO.wpID].weaponEffect + "-L"]);
				
					wEff01_2 = wpo2.transform.FindChild ("EFF_Weap_01");
				
					weaponEffect.transform.parent = wEff01_2;
				
					weaponEffect.transform.localPosition = new Vector3 (0, 0, 0);
				
					weaponEffect.transform.localRotation = new Quaternion (0, 0, 0, 0);
				
					weaponEffect = null;
				}
			
				PlayerWeapon pw2 = (PlayerWeapon)wpo2.GetComponent ("PlayerWeapon");
			
				pw2.playerContainer = playerContainer;
			
				pw2.PackUpWeapon (true);
				pw2.brain = this.gameObject;
				pw2.bScript = this;
				pw2.pcScript = pcScript;
				
				wpo2 = null;
			}
		
			GameObject bornEffect = (GameObject)Instantiate (bornEff);
		
			bornEffect.transform.parent = playerContainer.transform;
		
			bornEffect.transform.localPosition = new Vector3 (0, 0, 0);

			GameObject app = (GameObject)Instantiate (playerPointerEff);
	
			app.transform.parent = getModelFoot(p);
	
			app.transform.localPosition = new Vector3 (0, 0, 0);
			
			// These prefab fields are set to null after use, so a second createPlayer would pass
			// null to Instantiate.
			playerPointerEff = null;
		
			GameObject ps = (GameObject)Instantiate (playerShadow);
	
			ps.transform.parent = getModelFoot(p);
	
			ps.transform.localPosition = new Vector3 (0, 0, 0);
			
			playerShadow = null;
			
			GameObject pwe = (GameObject)Instantiate (playerWalkEff);
	
			pwe.transform.parent = getModelFoot(p);
	
			pwe.transform.localPosition = new Vector3 (0, 0, 0);
			
			pwe.transform.localRotation = new Quaternion (0, 0, 0, 0);
			
			// The walk effect starts hidden; PlayerControl gets the reference through WalkEff.
			pwe.SetActive(false);
			
			pcScript.WalkEff = pwe;
			
			playerWalkEff = null;
			
			// setSkillHitSoundType runs second, so afterwards the hitSound field holds the skill
			// clip while the AS source keeps the weapon clip.
			setHitSoundType(wpVO.weaponPrefabID);
			
			pcScript.InitHit();
			
			setSkillHitSoundType(clothVO.clothPrefabID);
			
			Resources.UnloadUnusedAssets ();
		}
	
		/// <summary>
		/// Attaches the model at the container's origin and takes the container's PlayerControl as
		/// pcScript. It also gives that PlayerControl the model and this brain.
		/// </summary>
		protected void bindPlayerToContainer (GameObject player, GameObject container)
		{
			player.transform.parent = container.transform;
		
			player.transform.localPosition = new Vector3 (0, 0, 0);
		
			player.transform.localRotation = new Quaternion (0, 0, 0, 0);
		
			pcScript = container.GetComponent("PlayerControl") as PlayerControl;
		
			pcScript.model = player;
		
			pcScript.brain = this;
		}
	
		//bind武器到人物模型上
		protected void bindPartsToModel (GameObject part, Transform position)
		{
			part.transform.parent = position;
			part.transform.localPosition = new Vector3 (0, 0, 0);
		}
	
		/// <summary>
		/// These helpers walk fixed bone paths under Bip01. If a link is missing, FindChild returns
		/// null and the next FindChild call throws NullReferenceException.
		/// </summary>
		protected Transform getModelHair (GameObject model)
		{
			return model.transform.FindChild ("Bip01").FindChild ("Bip01 Pelvis").FindChild ("Bip01 Spine").FindChild ("Bip01 Neck").FindChild ("Bip01 Head").FindChild ("Hair");
		}
	
		protected Transform getModelHat (GameObject model)
		{
			return model.transform.FindChild ("Bip01").FindChild ("Bip01 Pelvis").FindChild ("Bip01 Spine").FindChild ("Bip01 Neck").FindChild ("Bip01 Head").FindChild ("Hat");
		}
	
	
		protected Transform getModelMustache (GameObject model)
		{
			return model.transform.FindChild ("Bip01").FindChild ("Bip01 Pelvis").FindChild ("Bip01 Spine").FindChild ("Bip01 Neck").FindChild ("Bip01 Head").FindChild ("Mustache");
		}
	
		protected Transform getModelLeftHandWeap (GameObject model)
		{
			return model.transform.FindChild ("Bip01").FindChild ("Left Hand Weap");
		}
	
		protected Transform getModelRightHandWeap (GameObject model)
		{
			return model.transform.FindChild ("Bip01").FindChild ("Right Hand Weap");
		}
	
		/// <summary>
		/// The "Foot" child is the anchor for the pointer, shadow, walk, pickup, attack and
		/// invulnerability effects.
		/// </summary>
		protected Transform getModelFoot (GameObject model)
		{
			return model.transform.FindChild ("Foot");
		}
	
		protected Transform getModelTail (GameObject model)
		{
			return model.transform.FindChild ("Bip01").FindChild ("Bip01 Pelvis").FindChild ("Bip01 Spine").FindChild ("Tail");
		}
	
		/// <summary>
		/// Clones the stored trail onto the weapon's EFF_Weap_01 point for one swing. When the
		/// weapon has no trail name or no stored prefab, nothing happens.
		/// </summary>
		public override void showTail ()
		{
			if (GameData.weapons [Brain.currentCharacter.weaponID].weaponTail == null || String.Empty.Equals (GameData.weapons [Brain.currentCharacter.weaponID].weaponTail)) {
				return;
			}
		
			if (weaponTails == null) {
				return;
			}
		
			GameObject tail = (GameObject)Instantiate (weaponTails);
			tail.transform.parent = wEff01;
			tail.transform.localPosition = new Vector3 (0, 0, 0);
			tail.transform.localRotation = new Quaternion (0, 0, 0, 0);
		
			// Dual weapons also get the left trail on wEff01_2.
			if (GameData.weapons [Brain.currentCharacter.weaponID].weaponType == WeaponControl.DouRen) {
				GameObject tail2 = (GameObject)Instantiate (weaponTails2);
				tail2.transform.parent = wEff01_2;
				tail2.transform.localPosition = new Vector3 (0, 0, 0);
				tail2.transform.localRotation = new Quaternion (0, 0, 0, 0);
			}
		}
	
		/// <summary>
		/// index must fall within the weapon's attackEffect list. Names that are empty in the
		/// weapon data, or slots left null by createPlayer or changeWeapon, show nothing.
		/// </summary>
		public override void showAttEffect (int index)
		{
			if (GameData.weapons [Brain.currentCharacter.weaponID].attackEffect == null ||
			    GameData.weapons [Brain.currentCharacter.weaponID].attackEffect.Length <= 0 ||	
			    String.Empty.Equals (GameData.weapons [Brain.currentCharacter.weaponID].attackEffect [index])) {
				return;
			}
		
			if (attackEffect [index] == null) {
				return;
			}
		
			GameObject atke = (GameObject)Instantiate (attackEffect [index]);
		
			atke.transform.parent = getModelFoot(p);
		
			atke.transform.localPosition = new Vector3 (0, 0, 0);
		
			atke.transform.localRotation = new Quaternion (0, 0, 0, 0);
		}
	
		/// <summary>
		/// Handles a pickup. item100 adds its star value to the points. Every other item plays the
		/// pickup effect plus an item effect and then applies computeItemEff. The item object is
		/// always destroyed.
		/// </summary>
		public override void takeItem (GameObject item)
		{
			ItemControl ic = item.GetComponent<ItemControl> ();
	  	if(GameData.userData.isPassGuideGame){
				ac.getAudioSource("ES").PlayOneShot (takeItemSound);
			}
	
			if ("item100".Equals (ic.itemName)) {
				starCount = starCount + ic.star;
				gameDataUpdate.PointsNum(starCount);
				gameDataUpdate.CreateRewardNum(item, ic.star);
				Destroy (item);
			} else {
			
				string effectID = getItemEffID (ic.itemName);
				
				string shiquID = "EFF_Item_ShiQu";
				GameObject shiquPrefab = (GameObject)Resources.Load ("ItemEff/" + shiquID);
				GameObject shiquEff = (GameObject)Instantiate (shiquPrefab);
				Transform foot = getModelFoot (p);
				shiquEff.transform.parent = foot;
				shiquEff.transform.localPosition = new Vector3 (0, 0, 0);
				shiquEff.transform.localRotation = new Quaternion (0, 0, 0, 0);
				if (!String.Empty.Equals (effectID)) {
					// item05 adds no effect once the stage-target invulnerability effect is on.
					// Otherwise any old item05 effect is removed first, so two never stack.
					if (!("item05".Equals (ic.itemName) && isSetGodPowerEff)) {
						GameObject effObject = (GameObject)Resources.Load ("ItemEff/" + effectID);
						// When the effect prefab cannot be loaded, the item is destroyed and
						// computeItemEff is skipped.
						if (effObject == null) {
							Destroy (item);
							return;
						}
						if ("item05".Equals (ic.itemName)) {
							removeGodEff ();
						}
						GameObject eff = (GameObject)Instantiate (effObject);
						eff.transform.parent = foot;
						eff.transform.localPosition = new Vector3 (0, 0, 0);
						eff.transform.localRotation = new Quaternion (0, 0, 0, 0);
						effObject = null;
						Resources.UnloadUnusedAssets ();
					}
				}
				computeItemEff (ic.itemName);

				Destroy (item);
			}	
		}
	
		/// <summary>
		/// After a kill, drops the enemy's weapon at the top-level ID, with enDropWeap as the
		/// percent chance. No drop happens while three are already on the ground or when the ID is
		/// empty.
		/// </summary>
		public virtual void createWeapon(GameObject enObj, string enID){
			if(weaponDropCount >= 3){
				return;
			}
			if(!String.Empty.Equals(enID)){
				EnemyVO env = GameData.enemies[enID];
				string dropWeaponID = env.enWeapID;
				if(isBigOrDrop(env.enDropWeap)){
					dropWeaponID = DataLoad.getWeaponLastLvWpID(dropWeaponID);
					
					GameObject wpo = (GameObject)Instantiate (Resources.Load ("Weapon/"+GameData.weapons[dropWeaponID].weaponPrefabID)); //生成武器
	
					wpo.collider.enabled = true;
	
					Vector3 pos = enObj.transform.position;
					// Scene03 keeps the enemy's height; other scenes put the drop at y = 5.
					if(!Brain.currentStage.stagePrefabID.Equals("Scene03")){
						pos.y = 5;
					}
					wpo.transform.position = pos;
					
					wpo.tag = "Weapon";
					PlayerWeapon pw = (PlayerWeapon)wpo.GetComponent ("PlayerWeapon");
					pw.PackUpWeapon(false);
					pw.brain = this.gameObject;
					pw.bScript = this;
					pw.playerContainer = playerContainer;
					pw.pcScript = pcScript;
					pw.isShop= false;
	
					// dropWeapons and dropWeaponID are parallel lists; changeWeapon and
					// refreshDropWeaponPool remove from both at the same index.
					Brain.dropWeapons.Add(wpo);
					Brain.dropWeaponID.Add(dropWeaponID);

					gameDataUpdate.CreateTipIcon(wpo, 3);
					
					GameObject createEff = (GameObject)Instantiate(createWeaponEff);

					createEff.transform.position = wpo.transform.position;
					
					createEff.transform.parent = wpo.transform;
					
					// With stWeaponBig percent chance, the weapon is scaled 3. changeWeapon copies
					// that scale to the left-hand twin when x is over 1.5.
					if(isBigOrDrop(Brain.currentStage.stWeaponBig)){
						wpo.transform.localScale = new Vector3 (3f, 3f, 3f);
					}
					
					weaponDropCount++;
				}
				
			}
		}
		
		/// <summary>
		/// Drops the enemy's item with enDrop as the percent chance, 10 units off the enemy on x
		/// and z. createItem has no limit on how many are on the ground.
		/// </summary>
		public virtual void createItem(GameObject enObj, string enID){
			if(!string.Empty.Equals(enID)){
				EnemyVO env = GameData.enemies[enID];
				string dropItemID = env.enDropItemID;
				
				if(isBigOrDrop(env.enDrop)){
					GameObject item = (GameObject)Instantiate (Resources.Load ("Item/"+dropItemID));
					Vector3 pos = enObj.transform.position;
					if(!Brain.currentStage.stagePrefabID.Equals("Scene03")){
						pos.y = 5;
					}
					pos.x = pos.x+10;
					pos.z = pos.z+10;
					item.transform.position = pos;
					item.transform.rotation = new Quaternion (0, 0, 0, 0);
					item.tag = "Item";
					ItemControl ic = item.GetComponent<ItemControl>();
					ic.brain = this;
					
					gameDataUpdate.CreateTipIcon(item, 2);
				}
			}
		}
	
		/// <summary>
		/// Builds a fresh copy of the default weapon and equips it through changeWeapon with its
		/// ID.
		/// </summary>
		public void resetDefaultWeapon ()
		{
			WeaponVO wpvo = GameData.weapons [newDefaultWpID];
			
			GameObject wpo = (GameObject)Instantiate (Resources.Load ("Weapon/" + wpvo.weaponPrefabID)); //生成武器
			wpo.collider.enabled = true;
			wpo.tag = "Weapon";
			PlayerWeapon pw = (PlayerWeapon)wpo.GetComponent ("PlayerWeapon");
			pw.PackUpWeapon (false);
			pw.brain = this.gameObject;
			pw.bScript = this;
			pw.playerContainer = playerContainer;
			pw.pcScript = pcScript;
			this.changeWeapon (wpo, wpvo.wpID);
		}
	
		/// <summary>
		/// Wears the current weapon by b through the HUD, unless it is the default weapon. When
		/// durability reaches zero or below, the default weapon is equipped.
		/// </summary>
		public void breakWeapon (float b)
		{
			if (!Brain.currentCharacter.weaponID.Equals (newDefaultWpID)) {
				gameDataUpdate.SubWeaponHp (b);
		
				if (gameDataUpdate.getWeaponHpLeave () <= 0) {
					this.resetDefaultWeapon ();
				}
			}
		}
	
		/// <summary>
		/// Equips weapObj as wpID. It destroys the current weapon, and its left twin if the
		/// outgoing weapon is dual, then rebuilds effects, attack tables, the left-hand twin, the
		/// HUD icon, durability and hit sound.
		/// </summary>
		public override void changeWeapon (GameObject weapObj, string wpID)
		{
	
			Destroy (w);
			w = null;
		
			// Reads the outgoing weapon's type before weaponID is overwritten below.
			if (GameData.weapons [Brain.currentCharacter.weaponID].weaponType == WeaponControl.DouRen) {
				Destroy (w2);
				w2 = null;
				weaponTails2 = null;
			}
			attackEffect = null;
			Brain.currentCharacter.weaponID = wpID;
			
			WeaponVO wpVO = GameData.weapons [Brain.currentCharacter.weaponID];
		
			weapObj.transform.parent = getModelRightHandWeap (p);
		
			weapObj.transform.localPosition = new Vector3 (0, 0, 0);
		
			weapObj.transform.localRotation = new Quaternion (0, 0, 0, 0);
		
			this.w = weapObj;
			w.collider.enabled = true;
			wEff01 = weapObj.transform.FindChild ("EFF_Weap_01");
			if (wpVO.weaponEffect != null && !String.Empty.Equals (wpVO.weaponEffect)) {
				GameObject weaponEffect = (GameObject)Instantiate (weaponEffs [GameData.weapons [wpVO.wpID].weaponEffect]);
			
				weaponEffect.transform.parent = wEff01;
			
				weaponEffect.transform.localPosition = new Vector3 (0, 0, 0);
			
				weaponEffect.transform.localRotation = new Quaternion (0, 0, 0, 0);
			}
		
			if (wpVO.weaponTail != null && !String.Empty.Equals (wpVO.weaponTail)) {
				weaponTails = weaponEffs [GameData.weapons [wpVO.wpID].weaponTail];
			
				if (wpVO.weaponType == WeaponControl.DouRen) {
					weaponTails2 = weaponEffs [GameData.weapons [wpVO.wpID].weaponTail + "-L"];
				}
			}
		
			if (wpVO.attackEffect != null && wpVO.attackEffect.Length > 0) {
				attackEffect = new GameObject[wpVO.attackEffect.Length];
				for (int i = 0; i < wpVO.attackEffect.Length; i++) {
					string atEffectName = wpVO.attackEffect [i];
					if (String.Empty.Equals (atEffectName)) {
						attackEffect [i] = null;
					} else {
						attackEffect [i] = weaponEffs [atEffectName];
					}		
				}
			} else {
				attackEffect = null;
			}
			
			PlayerWeapon pw = (PlayerWeapon)weapObj.GetComponent ("PlayerWeapon");
		
			pw.playerContainer = playerContainer;
		
			pw.PackUpWeapon (true);
		
			pw.pcScript = pcScript;
		
			pw.WeaponInit (
					GameData.commondAniNames [wpVO.weaponType] [0], 
					GameData.commondAniNames [wpVO.weaponType] [1],
					GameData.commondAniNames [wpVO.weaponType] [2],
					GameData.atkAniNames [wpVO.weaponType],
					GameData.commondAniNames [wpVO.weaponType] [4], animation);
		
			pw.InitAttackSystem (
					wpVO.wpChAtk, 
					getIsControlMovingInAttack (wpVO.weaponType),
					getIsMovingAttack (wpVO.weaponType), 
					getFrameForAttackMove (wpVO.weaponType), 
					getAttackMovementDir (wpVO.weaponType), 
					getAttackMovementSpeed (wpVO.weaponType), 
					getIsAttackByFrame (wpVO.weaponType), 
					getFrameForAttack (wpVO.weaponType), 
					this.IsUseRangedWeapon (wpVO.weaponType), 
					this.getAtkType (wpVO.weaponType),
					getIsShake(wpVO.weaponType));
				if (wpVO.weaponType == WeaponControl.DouRen) {
					GameObject wpo2 = null;
					if ("wp45".Equals (wpVO.weaponPrefabID)) {
						wpo2 = (GameObject)Instantiate (Resources.Load ("Weapon/" + wpVO.weaponPrefabID + "-L")); //生成武器
					} else {
						wpo2 = (GameObject)Instantiate (Resources.Load ("Weapon/" + wpVO.weaponPrefabID)); //生成武器
					}
					wpo2.transform.parent = getModelLeftHandWeap (p); //获得武器位置
					wpo2.transform.localPosition = new Vector3 (0, 0, 0);
					wpo2.transform.localRotation = new Quaternion (0, 0, 0, 0);
					this.w2 = wpo2;
					if (GameData.weapons [wpVO.wpID].weaponEffect != null && !String.Empty.Equals (GameData.weapons [wpVO.wpID].weaponEffect)) {
						GameObject weaponEffect = (GameObject)Instantiate (weaponEffs [GameData.weapons [wpVO.wpID].weaponEffect + "-L"]);
						
						wEff01_2 = wpo2.transform.FindChild ("EFF_Weap_01");
						
						weaponEffect.transform.parent = wEff01_2;
						
						weaponEffect.transform.localPosition = new Vector3 (0, 0, 0);
						
						weaponEffect.transform.localRotation = new Quaternion (0, 0, 0, 0);
						
						weaponEffect = null;
					}
					
					PlayerWeapon pw2 = (PlayerWeapon)wpo2.GetComponent ("PlayerWeapon");
					
					pw2.playerContainer = playerContainer;
					
					pw2.PackUpWeapon (true);
					pw2.bScript = this;
					pw2.pcScript = pcScript;
					
					wpo2 = null;
				}
			// The last character of the weapon name is parsed as its level, and durability resets
			// to wpDur.
			string wct = wpVO.wpName.Substring(wpVO.wpName.Length-1);
			gameDataUpdate.ChangeWeaponIcon(getWeaponIcon(wpVO.weaponPrefabID), int.Parse(wct));
			GameUIDataUpdate.weaponHp = wpVO.wpDur;
			gameDataUpdate.resetWeaponHp();
			setHitSoundType(wpVO.weaponPrefabID);
			pcScript.InitHit();
			Resources.UnloadUnusedAssets ();
		}
		
		/// <summary>
		/// Forgets a dropped weapon without equipping it and frees one drop slot. weapObj must be
		/// in dropWeapons, because IndexOf returns -1 otherwise and RemoveAt(-1) throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public override void refreshDropWeaponPool(GameObject weapObj){
			weaponDropCount --;
			int i = Brain.dropWeapons.IndexOf(weapObj);
			Brain.dropWeaponID.RemoveAt(i);
			Brain.dropWeapons.RemoveAt(i);
		}
		
		/// <summary>
		/// Picks up a dropped weapon. Its ID comes from dropWeaponID at the object's index, both
		/// lists lose that index, and one drop slot is freed. Equipping then follows the same steps
		/// as the two-argument overload.
		/// </summary>
		public override void changeWeapon (GameObject weapObj)
		{
		
			weaponDropCount--;
		
			Destroy (w);
			w = null;
		
			if (GameData.weapons [Brain.currentCharacter.weaponID].weaponType == WeaponControl.DouRen) {
				Destroy (w2);
				w2 = null;
				weaponTails2 = null;
			}
			attackEffect = null;
		
			int i = Brain.dropWeapons.IndexOf (weapObj);
		
			Brain.currentCharacter.weaponID = Brain.dropWeaponID [i];
		
			Brain.dropWeaponID.RemoveAt (i);
		
			Brain.dropWeapons.RemoveAt (i);
		
			WeaponVO wpVO = GameData.weapons [Brain.currentCharacter.weaponID];
		
			weapObj.transform.parent = getModelRightHandWeap (p);
		
			weapObj.transform.localPosition = new Vector3 (0, 0, 0);
		
			weapObj.transform.localRotation = new Quaternion (0, 0, 0, 0);
		
			this.w = weapObj;
			w.collider.enabled = true;
			// Removes the spawn effect that createWeapon attached. Unity names that instance
			// EFF_Create(Clone) when its prefab is called EFF_Create.
			Transform eff = w.transform.FindChild ("EFF_Create(Clone)");
			if (eff != null) {
				Destroy (eff.gameObject);
			}
			wEff01 = weapObj.transform.FindChild ("EFF_Weap_01");
			if (wpVO.weaponEffect != null && !String.Empty.Equals (wpVO.weaponEffect)) {
				GameObject weaponEffect = (GameObject)Instantiate (weaponEffs [GameData.weapons [wpVO.wpID].weaponEffect]);
			
				weaponEffect.transform.parent = wEff01;
			
				weaponEffect.transform.localPosition = new Vector3 (0, 0, 0);
			
				weaponEffect.transform.localRotation = new Quaternion (0, 0, 0, 0);
			}
		
			if (wpVO.weaponTail != null && !String.Empty.Equals (wpVO.weaponTail)) {
				weaponTails = weaponEffs [GameData.weapons [wpVO.wpID].weaponTail];
			
				if (wpVO.weaponType == WeaponControl.DouRen) {
					weaponTails2 = weaponEffs [GameData.weapons [wpVO.wpID].weaponTail + "-L"];
				}
			}
		
			if (wpVO.attackEffect != null && wpVO.attackEffect.Length > 0) {
				attackEffect = new GameObject[wpVO.attackEffect.Length];
				for (int k = 0; k < wpVO.attackEffect.Length; k++) {
					string atEffectName = wpVO.attackEffect [k];
					if (String.Empty.Equals (atEffectName)) {
						attackEffect [k] = null;
					} else {
						attackEffect [k] = weaponEffs [atEffectName];
					}		
				}
			} else {
				attackEffect = null;
			}
		
			PlayerWeapon pw = (PlayerWeapon)weapObj.GetComponent ("PlayerWeapon");
		
			pw.playerContainer = playerContainer;
		
			pw.PackUpWeapon (true);
		
			pw.bScript = this;
		
			pw.pcScript = pcScript;
		
			pw.WeaponInit (
					GameData.commondAniNames [wpVO.weaponType] [0], 
					GameData.commondAniNames [wpVO.weaponType] [1],
					GameData.commondAniNames [wpVO.weaponType] [2],
					GameData.atkAniNames [wpVO.weaponType],
					GameData.commondAniNames [wpVO.weaponType] [4], animation);
		
			pw.InitAttackSystem (
					wpVO.wpChAtk, 
					getIsControlMovingInAttack (wpVO.weaponType),
					getIsMovingAttack (wpVO.weaponType), 
					getFrameForAttackMove (wpVO.weaponType), 
					getAttackMovementDir (wpVO.weaponType), 
					getAttackMovementSpeed (wpVO.weaponType), 
					getIsAttackByFrame (wpVO.weaponType), 
					getFrameForAttack (wpVO.weaponType), 
					this.IsUseRangedWeapon (wpVO.weaponType), 
					this.getAtkType (wpVO.weaponType),
					getIsShake(wpVO.weaponType));
		
			if (wpVO.weaponType == WeaponControl.DouRen) {
				GameObject wpo2 = null;
				if ("wp45".Equals (wpVO.weaponPrefabID)) {
					wpo2 = (GameObject)Instantiate (Resources.Load ("Weapon/" + wpVO.weaponPrefabID + "-L")); //生成武器
				} else {
					wpo2 = (GameObject)Instantiate (Resources.Load ("Weapon/" + wpVO.weaponPrefabID)); //生成武器
				}
				wpo2.transform.parent = getModelLeftHandWeap (p); //获得武器位置
				wpo2.transform.localPosition = new Vector3 (0, 0, 0);
				wpo2.transform.localRotation = new Quaternion (0, 0, 0, 0);
			
				// A weapon dropped at scale 3 has x above 1.5, so the left-hand copy gets the same
				// scale.
				if (weapObj.transform.localScale.x > 1.5) {
					wpo2.transform.localScale = weapObj.transform.localScale;
				}
			
				this.w2 = wpo2;
			
				if (GameData.weapons [wpVO.wpID].weaponEffect != null && !String.Empty.Equals (GameData.weapons [wpVO.wpID].weaponEffect)) {
					GameObject weaponEffect = (GameObject)Instantiate (weaponEffs [GameData.weapons [wpVO.wpID].weaponEffect + "-L"]);
				
					wEff01_2 = wpo2.transform.FindChild ("EFF_Weap_01");
				
					weaponEffect.transform.parent = wEff01_2;
				
					weaponEffect.transform.localPosition = new Vector3 (0, 0, 0);
				
					weaponEffect.transform.localRotation = new Quaternion (0, 0, 0, 0);
				
					weaponEffect = null;
				}
			
				PlayerWeapon pw2 = (PlayerWeapon)wpo2.GetComponent ("PlayerWeapon");
			
				pw2.playerContainer = playerContainer;
				pw2.PackUpWeapon (true);
				pw2.pcScript = pcScript;
			
				wpo2 = null;
			}
			string wct = wpVO.wpName.Substring(wpVO.wpName.Length-1);
			gameDataUpdate.ChangeWeaponIcon(getWeaponIcon(wpVO.weaponPrefabID), int.Parse(wct));
			GameUIDataUpdate.weaponHp = wpVO.wpDur;
			gameDataUpdate.resetWeaponHp();
			setHitSoundType(wpVO.weaponPrefabID);
			pcScript.InitHit();
			Resources.UnloadUnusedAssets ();
		}

	/// <summary>
	/// The hurt voice always plays. Before the guide is passed, HP is refilled to the cloth maximum
	/// instead of lowering the HUD bar.
	/// </summary>
	public override void playerHurt(int hp){
		ac.getAudioSource("PV").PlayOneShot(playerVocalHurt);
		if(GameData.userData.isPassGuideGame){
			gameDataUpdate.SubPlayerHp (hp);
			gameDataUpdate.CreateHurtEffect();
		}else{
			pcScript.editPlayerHp(GameData.clothes [Brain.currentCharacter.clothID].clothHp);
		}
	}
	
	public override void playerReserve(int hp){
		gameDataUpdate.AddPlayerHp (hp);
	}

	/// <summary>
	/// Plays the revive request, shows the revive prompt and pauses until reborn gets an answer.
	/// </summary>
	public override void playerDie(){
		ac.getAudioSource ("PV").PlayOneShot (requestAlive);
		gameDataUpdate.CreateRevive();
		setPause(true);
	}

	/// <summary>
	/// true revives: full cloth stats, HUD HP raised by two AddPlayerHp calls, a full stage clock
	/// and 250 steps of invulnerability with its effect. false ends the stage as a loss and starts
	/// the result sequence.
	/// </summary>
	public override void reborn(bool flag){
		if(flag){
			ClothVO cloth = GameData.clothes[Brain.currentCharacter.clothID];
			pcScript.initCloth (cloth.clothName, cloth.clothID, cloth.clothHp, cloth.clothHp, cloth.clothSpeed, cloth.clothAtk, cloth.clothAtkRate, cloth.clothSkill, cloth.clothSkillCoefficient, cloth.defaultWeaponID);
			gameDataUpdate.AddPlayerHp(cloth.clothHp);
			gameDataUpdate.AddPlayerHp(cloth.clothHp);
			gamePlayTime = Brain.currentStage.stTime;
			pcScript.reborn();
			removeGodEff();
			GameObject godEffPrefab = (GameObject)Resources.Load ("ItemEff/EFF_Item_WuDi");
			GameObject makeEff = (GameObject)Instantiate (godEffPrefab);
			makeEff.transform.parent = getModelFoot(p);
			makeEff.transform.localPosition = new Vector3 (0, 0, 0);
			makeEff.transform.localRotation = new Quaternion (0, 0, 0, 0);
			godEffPrefab = null;
			Resources.UnloadUnusedAssets ();
			pcScript.editGodTime(250);
			godTimeCount = 250;
			setPause(false);
		}else{
			isFinishTarget = false;
			isGameFinished = true;
			isPlayerDead = true;
			setPause(true);
			StartCoroutine (finishToCountEnd ());
			EndInitializeData.isWin = isFinishTarget;
		}
	}
	
		/// <summary>
		/// Handles a kill. It may drop a weapon and an item, add points, and always free the
		/// enemy's set-point slot and lower the live count. After the guide, the ID comes from
		/// enemyObjMap; before it, from the parallel enemyObjs lists.
		/// </summary>
		public override void enemyDie (GameObject enObj)
		{	
		if(GameData.userData.isPassGuideGame){
			if(null == enemyObjMap){
				return;
			}
			if(enemyObjMap.ContainsKey(enObj)){
				string enId = enemyObjMap[enObj];
				Debug.Log("enId:" + enId);
				// A dead boss has its bar set to zero and counts toward type-0 targets.
				if(GameData.enemies[enId].enType == 1){
					killBossCount ++;
					bossHps[enObj].CurBossHp(0);
				}
				createWeapon(enObj, enId);
				createItem(enObj, enId);
				computeStarCount(enObj, enId);
				enemyObjMap.Remove(enObj);
			}
			enemyCount --;
			killTotal ++;
			gameDataUpdate.KillNum (killTotal);
			// enObj must be in setPointIndex and setPointEnemyIndex, or the dictionary lookup
			// throws KeyNotFoundException.
			spScripts[setPointIndex[enObj]].enemies[setPointEnemyIndex[enObj]] = null;
			setPointEnemyIndex.Remove(enObj);
			setPointIndex.Remove(enObj);
		}else{
			int i = enemyObjs.IndexOf(enObj);
			if(i>=0){
				string enId = enemyObjID[i];
				createWeapon(enObj, enId);
				createItem(enObj, enId);
				computeStarCount(enObj, enId);
				enemyObjs.Remove(enObj);
				enemyObjID.Remove(enId);
			}
			enemyCount --;
			spScripts[setPointIndex[enObj]].enemies[setPointEnemyIndex[enObj]] = null;
			setPointEnemyIndex.Remove(enObj);
			setPointIndex.Remove(enObj);
			
			// In this branch each kill adds 0.06 super, up to 3. For example, 0.98 becomes 1.04,
			// so lastSuperHp rises to 1 and the HUD gains one point.
			if(Brain.curSuperHp < 3){
				Brain.curSuperHp += 0.06f;
				if((int)Brain.curSuperHp > lastSuperHp){
					lastSuperHp = (int)Brain.curSuperHp;
					gameDataUpdate.AddSuperHp(1);
				}
			}			
		}
		}

		/// <summary>
		/// Runs only after the guide is passed. Type 0 plays the weapon hit sound, charges super
		/// and wears the weapon; other types play the EIS clip set by setSkillHitSoundType. For
		/// bosses, it also updates the HP bar, enlarges the boss and plays its hurt voice.
		/// </summary>
		public override void enemyHurt(float damage, float currentHp, GameObject enemyObj, int type)
		{
			if(!GameData.userData.isPassGuideGame){
				return;
			}
			if(type == 0){
				AudioSource ases =  ac.getAudioSource ("AS");
				// If the AS source has no clip, the hitSound field is assigned first.
				if(ases.clip==null){
					ases.clip = hitSound;
				}
				ac.playOnce ("AS");
				if(Brain.curSuperHp < 3){
					Brain.curSuperHp += 0.06f;
					if((int)Brain.curSuperHp > lastSuperHp){
						lastSuperHp = (int)Brain.curSuperHp;
						gameDataUpdate.AddSuperHp(1);
					}
				}else{
					setSuperBtnAni();
				}
				// Each type-0 hit wears a non-default weapon by 1.
				breakWeapon(1);
			}else{
				ac.playOnce ("EIS");
			}
			if(Brain.curSuperHp < 3){
				destroySuperBtnAni();
			}
			
			// Exceptions such as a missing dictionary key are logged instead of stopping the hit.
			try{
				if(!enemyObjMap.ContainsKey(enemyObj)){
					return;
				}
				string enId = enemyObjMap[enemyObj];
				if(GameData.enemies[enId].enType == 1){
					
					bossHps[enemyObj].CurBossHp(currentHp);
					
					// Below half HP, the boss grows once. With enHp 1000, a current HP of 499
					// gives 0.499, so bossBig runs and isBossBig blocks a second call.
					if(currentHp*1.0f/GameData.enemies[enId].enHp < 0.5f && 
						!isBossBig[enemyObj])
					{
						isBossBig[enemyObj] = true;
						bossBig(enemyObj);
					}
					// The hurt voice plays at most once every 3 s across all bosses.
					if(Time.time - lastBossHurtSound> 3.0f){
						lastBossHurtSound = Time.time;
						AudioClip hurtClip = bossHurtSounds[enId];
						if(null!=hurtClip){
							this.ac.getAudioSource("PV").PlayOneShot(hurtClip);
						}
					}
				}
			}catch(Exception e){
				Debug.Log(e.Message);
			}
		}

		/// <summary>
		/// Doubles the boss scale and vision distance, shrinks and raises its HP bar, and adds one
		/// of the first three bigBossEffs at the foot of the Boss model. Next(0, 3) returns 0 to 2.
		/// </summary>
		private void bossBig (GameObject boss)
		{
		ac.getAudioSource ("ES").PlayOneShot (bossBigSound);
		System.Random ra = new System.Random ();
		GameObject enVision = boss.transform.FindChild ("DirenVision").gameObject;
		EnemyVision ecVision = (EnemyVision)enVision.GetComponent ("EnemyVision");
		boss.transform.localScale = new Vector3 (2.0f, 2.0f, 2.0f);
		ecVision.distance = ecVision.distance * 2;
		
		bossHps [boss].transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		bossHps [boss].SetPosY (160f);
		GameObject eff = (GameObject)Instantiate (bigBossEffs [ra.Next (0, 3)]);
		eff.transform.parent = getModelFoot(boss.transform.FindChild ("Boss").gameObject);
		eff.transform.localPosition = new Vector3 (0, 0, 0);
		eff = null;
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
		/// Maps each group of four cloth prefab IDs to HUD icon 0 to 3; unknown IDs give 0.
		/// </summary>
		protected int getPlayerIcon (string clothPreID)
		{
			if ("cloth00".Equals (clothPreID) || "cloth05".Equals (clothPreID) 
				|| "cloth10".Equals (clothPreID) || "cloth15".Equals (clothPreID)) {
				return 0;
			} else if ("cloth20".Equals (clothPreID) || "cloth25".Equals (clothPreID) 
				|| "cloth30".Equals (clothPreID) || "cloth35".Equals (clothPreID)) {
				return 1;
			} else if ("cloth40".Equals (clothPreID) || "cloth45".Equals (clothPreID) 
				|| "cloth50".Equals (clothPreID) || "cloth55".Equals (clothPreID)) {
				return 2;
			} else if ("cloth60".Equals (clothPreID) || "cloth65".Equals (clothPreID) 
				|| "cloth70".Equals (clothPreID) || "cloth75".Equals (clothPreID)) {
				return 3;
			}
			return 0;
		}
		
		/// <summary>
		/// Uses the same grouping as getPlayerIcon and returns the name fragment used in voice
		/// resource paths. Unknown IDs get the first group's fragment.
		/// </summary>
		protected string getPlayerIconName (string clothPreID)
		{
			if ("cloth00".Equals (clothPreID) || "cloth05".Equals (clothPreID) 
				|| "cloth10".Equals (clothPreID) || "cloth15".Equals (clothPreID)) {
				return "ZhaoYun";
			} else if ("cloth20".Equals (clothPreID) || "cloth25".Equals (clothPreID) 
				|| "cloth30".Equals (clothPreID) || "cloth35".Equals (clothPreID)) {
				return "ZhenJi";
			} else if ("cloth40".Equals (clothPreID) || "cloth45".Equals (clothPreID) 
				|| "cloth50".Equals (clothPreID) || "cloth55".Equals (clothPreID)) {
				return "SunShangXiang";
			} else if ("cloth60".Equals (clothPreID) || "cloth65".Equals (clothPreID) 
				|| "cloth70".Equals (clothPreID) || "cloth75".Equals (clothPreID)) {
				return "LvBu";
			}
			return "ZhaoYun";
		}
	
		/// <summary>
		/// Maps weapon prefab IDs to HUD icon indexes; unknown IDs give 0, the same as wp45.
		/// </summary>
		protected int getWeaponIcon (string weapPreID)
		{
		if ("wp00".Equals (weapPreID)) {
				return 6;
			} else if ("wp05".Equals (weapPreID)) {
				return 1;
			} else if ("wp10".Equals (weapPreID)) {
				return 4;
			} else if ("wp15".Equals (weapPreID)) {
				return 9;
			} else if ("wp20".Equals (weapPreID)) {
				return 7;
			} else if ("wp25".Equals (weapPreID)) {
				return 5;
			} else if ("wp30".Equals (weapPreID)) {
				return 2;
			} else if ("wp35".Equals (weapPreID)) {
				return 3;
			} else if ("wp40".Equals (weapPreID)) {
				return 8;
			} else if ("wp45".Equals (weapPreID)) {
				return 0;
			}
			return 0;
		}
	
		/// <summary>
		/// Each returned array has one entry per attack stage. Type 3 has four stages and all other
		/// types three, matching the other per-type tables.
		/// </summary>
		public int[] getAtkType (int type)
		{
			if (type == 0) {
				return new int[]{2, 0, 1};
			} else if (type == 1) {
				return new int[]{2, 0, 1};
			} else if (type == 3) {
				return new int[]{2, 0, 1, 1};
			} else if (type == 4) {
				return new int[]{2, 0, 1};
			} else if (type == 2) {
				return new int[]{2, 0, 1};
			}
			return new int[]{2, 0, 1};
		}
		
		public bool[] getIsControlMovingInAttack (int type)
		{
			//bool为true：攻击滑动控制动作会影响角色的移动效果，false：不影响角色移动效果
			if (type == 0) {
				return new bool[]{false, false, true}; //双手
			} else if (type == 1) {
				return new bool[]{true, true, false}; //拳
			} else if (type == 3) {
				return new bool[]{false, false, true, true}; //刺
			} else if (type == 4) {
				return new bool[]{true, true, true}; //拳
			} else if (type == 2) {
				return new bool[]{false, false, true}; //砍
			}
			return new bool[]{false, false, true};
		}
		
		public bool[] getIsMovingAttack (int type)
		{
			//bool为true：攻击滑动控制动作完成会改变角色移动状态，false：不改变角色移动状态。
			if (type == 0) {
				return new bool[]{false, true, true}; //双手
			} else if (type == 1) {
				return new bool[]{true, true, true}; //拳
			} else if (type == 3) {
				return new bool[]{true, true, true, true}; //刺
			} else if (type == 4) {
				return new bool[]{true, true, true}; //拳
			} else if (type == 2) {
				return new bool[]{true, true, true}; //砍
			}
			return new bool[]{true, true, true};
		}
		
		/// <summary>
		/// Type 4 uses fractional values while other types use whole numbers. Unknown types get
		/// (0,0), (0,15), (0,0).
		/// </summary>
		public Vector2[] getFrameForAttackMove (int type)
		{
			//开始移动的帧数				结束移动的帧数
			if (type == 0) {
				return new Vector2[]{new Vector2 (0, 0), new Vector2 (2, 5), new Vector2 (2, 5)}; //双手
			} else if (type == 1) {
				return new Vector2[]{new Vector2 (2, 3), new Vector2 (1, 2), new Vector2 (3, 4)}; //拳
			} else if (type == 3) {
				return new Vector2[]{new Vector2 (3, 5), new Vector2 (1, 4), new Vector2 (2, 4), new Vector2 (2, 5)}; //刺
			} else if (type == 4) {
				return new Vector2[]{new Vector2 (0.2f, 0.5f), new Vector2 (0.1f, 0.3f), new Vector2 (0.2f, 0.4f)}; //拳
			} else if (type == 2) {
				return new Vector2[]{new Vector2 (2, 4), new Vector2 (3, 6), new Vector2 (2, 4)}; //砍
			}
			return new Vector2[]{new Vector2 (0, 0), new Vector2 (0, 15), new Vector2 (0, 0)};
		}
		
		/// <summary>
		/// Type 4 moves backward on every stage; all other types move forward.
		/// </summary>
		public Vector3[] getAttackMovementDir (int type)
		{
			if (type == 0) {
				return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward}; //双手
			} else if (type == 1) {
				return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward}; //拳
			} else if (type == 3) {
				return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward}; //刺
			} else if (type == 4) {
				return new Vector3[]{Vector3.back, Vector3.back, Vector3.back}; //拳
			} else if (type == 2) {
				return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward}; //砍
			}
			return new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward};
		}
		
		public float[] getAttackMovementSpeed (int type)
		{
			if (type == 0) {
				return new float[]{0, 3, 2}; //双手
			} else if (type == 1) {
				return new float[]{2, 3, 2}; //拳
			} else if (type == 3) {
				return new float[]{2, 3, 2, 2}; //刺
			} else if (type == 4) {
				return new float[]{2, 1, 2}; //拳
			} else if (type == 2) {
				return new float[]{2, 1, 2}; //砍
			}
			return new float[]{1, 2, 1};
		}
		
		public bool[] getIsAttackByFrame (int type)
		{
			//攻击准备动作是否是否逐帧bool0，攻击动作是否是否逐帧bool1，攻击完成动作是否逐帧bool2
			if (type == 0) {
				return new bool[]{false, false, false}; //双手
			} else if (type == 1) {
				return new bool[]{false, false, false}; //拳
			} else if (type == 3) {
				return new bool[]{false, false, false, false}; //刺
			} else if (type == 4) {
				return new bool[]{false, false, false}; //拳
			} else if (type == 2) {
				return new bool[]{false, false, false}; //砍
			}
			return new bool[]{false, false, false};
		}
		
		public Vector2[] getFrameForAttack (int type)
		{
			if (type == 0) {
				return new Vector2[]{new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0)}; //双手
			} else if (type == 1) {
				return new Vector2[]{new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0)}; //拳
			} else if (type == 3) {
				return new Vector2[]{new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0)}; //刺
			} else if (type == 4) {
				return new Vector2[]{new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0)}; //拳
			} else if (type == 2) {
				return new Vector2[]{new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0)}; //砍
			}
			return new Vector2[]{new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0)};
		}
		
		
		/// <summary>
		/// Only weapon type 4 counts as ranged.
		/// </summary>
		public bool IsUseRangedWeapon (int type)
		{
			if (type == 4) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only the last stage shakes for known types; unknown types never shake.
		/// </summary>
		public bool[] getIsShake (int type)
		{
			if (type == 0) {
				return new bool[]{false, false, true}; //双手
			} else if (type == 1) {
				return new bool[]{false, false, true}; //拳
			} else if (type == 3) {
				return new bool[]{false, false, false, true}; //刺
			} else if (type == 4) {
				return new bool[]{false, false, true}; //拳
			} else if (type == 2) {
				return new bool[]{false, false, true}; //砍
			}
			return new bool[]{false, false, false};
		}
		
		/// <summary>
		/// Gives the ItemEff prefab name for an item. Unknown IDs return an empty string, which
		/// takeItem treats as no extra effect.
		/// </summary>
		public string getItemEffID (string itemID)
		{
		if ("item00".Equals (itemID)) {
				return "EFF_Item_BuXue";
			} else if ("item01".Equals (itemID)) {
				return "EFF_Item_BucBiSha";
			} else if ("item02".Equals (itemID)) {
				return "EFF_Item_FuHuo";
			} else if ("item03".Equals (itemID)) {
				return "EFF_Item_BuXueShuangXian";
			} else if ("item04".Equals (itemID)) {
				return "EFF_Item_JiaSuDu";
			} else if ("item05".Equals (itemID)) {
				return "EFF_Item_WuDi";
			}
			return string.Empty;
		}
	
		/// <summary>
		/// Returns a random entry and its index, or null and -1 for an empty array. createEnemies
		/// checks both before spawning.
		/// </summary>
		protected string randomID (string[] ids, out int index)
		{
			if (ids.Length > 0) {
				System.Random ra = new System.Random ();
				int i = ra.Next (0, ids.Length);
				index = i;
				return ids [i];
			}
			index = -1;
			return null;
		}
	
		/// <summary>
		/// Treats rate as a percent. Range(1, 101) yields 1 to 100, so rate 30 succeeds on 30 of
		/// 100 values, 0 never does and 100 always does.
		/// </summary>
		protected bool isBigOrDrop (int rate)
		{
			bool flag = false;
			int r = UnityEngine.Random.Range (1, 101);
			if (r >= 1 && r <= rate) {
				flag = true;
			}
			return flag;
		}
	
		/// <summary>
		/// Unknown cloth IDs get skillAniName03, unlike getPlayerIcon, which falls back to the
		/// first group.
		/// </summary>
		protected string getPlayerSkillAniName (string clothPreID)
		{
			string aniName = string.Empty;
			if ("cloth00".Equals (clothPreID) || "cloth05".Equals (clothPreID) 
				|| "cloth10".Equals (clothPreID) || "cloth15".Equals (clothPreID)) {
				aniName = skillAniName01;
			} else if ("cloth20".Equals (clothPreID) || "cloth25".Equals (clothPreID) 
				|| "cloth30".Equals (clothPreID) || "cloth35".Equals (clothPreID)) {
				aniName = skillAniName02;
			} else if ("cloth40".Equals (clothPreID) || "cloth45".Equals (clothPreID) 
				|| "cloth50".Equals (clothPreID) || "cloth55".Equals (clothPreID)) {
				aniName = skillAniName03;
			} else if ("cloth60".Equals (clothPreID) || "cloth65".Equals (clothPreID) 
				|| "cloth70".Equals (clothPreID) || "cloth75".Equals (clothPreID)) {
				aniName = skillAniName04;
			} else {
				aniName = skillAniName03;
			}
			return aniName;
		}
	
		/// <summary>
		/// Scene IDs map to their music under "BGM/"; unknown scenes use the first scene's music.
		/// </summary>
		protected string getSceneBGMName (string id)
		{
			string n = string.Empty;
			switch (id) {
			case "Scene01":
				n = "BMG_SCENE01_BGM";
				break;
			case "Scene02":
				n = "BMG_SCENE02_BGM";
				break;
			case "Scene03":
				n = "BMG_SCENE03_BGM";
				break;
			case "Scene04":
				n = "BMG_SCENE04_BGM";
				break;
			default:
				n = "BMG_SCENE01_BGM";
				break;
			}
			return n;
		}
		
		/// <summary>
		/// Shows or hides the weapon renderers without destroying them; a missing weapon is
		/// skipped.
		/// </summary>
		public override void setWeaponEnable(bool enable){
			if(w != null){
				w.renderer.enabled = enable;
			}
			if(w2 != null){
				w2.renderer.enabled = enable;
			}
		}

		/// <summary>
		/// Gives the boss name index for the HP bar. Paired IDs share an index, and unknown IDs
		/// give 11.
		/// </summary>
		public int getBossNameId(string enId){
			if("en19".Equals(enId)){
				return 0;
			}else if("en25".Equals(enId)){
				return 1;
			}else if("en27".Equals(enId)){
				return 2;
			}else if("en16".Equals(enId)){
				return 3;
			}else if("en15".Equals(enId)){
				return 4;
			}else if("en28".Equals(enId) || "en49".Equals(enId)){
				return 5;
			}else if("en23".Equals(enId)){
				return 6;
			}else if("en21".Equals(enId)){
				return 7;
			}else if("en20".Equals(enId)){
				return 8;
			}else if("en17".Equals(enId)){
				return 9;
			}else if("en18".Equals(enId) || "en46".Equals(enId)){
				return 10;
			}else if("en24".Equals(enId)){
				return 11;
			}else if("en22".Equals(enId) || "en47".Equals(enId)){
				return 12;
			}else if("en26".Equals(enId) || "en48".Equals(enId)){
				return 13;
			}
			return 11;
		}
		
		/// <summary>
		/// Unknown scene IDs get the first scene's effect. initGame never asks for Scene04.
		/// </summary>
		public string getCamEffect(string pid){
			if("Scene01".Equals(pid)){
				return "EFF_CAM_SC01";
			}else if("Scene02".Equals(pid)){
				return "EFF_CAM_SC02";
			}else if("Scene03".Equals(pid)){
				return "EFF_CAM_SC03";
			}
			return "EFF_CAM_SC01";
		}
		
		/// <summary>
		/// wp05 uses clip 0, wp10 uses clip 1 and every other weapon uses clip 2. The result
		/// becomes the AS source clip that enemyHurt plays on type-0 hits.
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
		/// One cloth group uses clip 2 and the rest use clip 0. The result goes to the EIS source
		/// that non-zero hit types play.
		/// </summary>
		public void setSkillHitSoundType(string clothPreID){
			if("cloth40".Equals(clothPreID) || 
				"cloth45".Equals(clothPreID) || 
				"cloth50".Equals(clothPreID) || 
				"cloth55".Equals(clothPreID)){
				hitSound = hitSounds[2];
			}else{
				hitSound = hitSounds[0];
			}
			ac.getAudioSource("EIS").clip = hitSound;
		}
		
		/// <summary>
		/// Type-0 enemies add enDropMoney to points at once. Other types, such as bosses, leave an
		/// item100 pickup 10 units up that carries the amount to takeItem.
		/// </summary>
		public void computeStarCount(GameObject en, string enId){
			EnemyVO enVO = GameData.enemies[enId];
			if(enVO.enType == 0){
				starCount += enVO.enDropMoney;
				gameDataUpdate.PointsNum(starCount);
				gameDataUpdate.CreateRewardNum(en, enVO.enDropMoney);
			}else{
				GameObject item = (GameObject)Instantiate (Resources.Load ("Item/item100"));
				ItemControl ic = item.GetComponent<ItemControl>();
				Vector3 pos = en.transform.position;
				pos.y += 10;
				item.transform.position = pos;
				ic.brain = this;
				ic.star = enVO.enDropMoney;
				
				Resources.UnloadUnusedAssets ();
			}
		}

		/// <summary>
		/// item00 heals 20% of cloth HP, so 300 gives 60. item01 adds one super point capped at 3,
		/// so 2.5 becomes 3 and the HUD gains a point. item02 and item04 add 20% attack or speed
		/// for 500 steps. item05 gives 250 steps of invulnerability. item03 changes nothing here.
		/// </summary>
		public void computeItemEff(string itemID){
			if("item00".Equals(itemID)){
				pcScript.editPlayerHp((int)(GameData.clothes [Brain.currentCharacter.clothID].clothHp*0.2f)+pcScript.GetHp());
				gameDataUpdate.AddPlayerHp((int)(GameData.clothes [Brain.currentCharacter.clothID].clothHp*0.2f));
			}else if("item01".Equals(itemID)){
				if(Brain.curSuperHp<3){
					if(Brain.curSuperHp+1<3){
						Brain.curSuperHp = Brain.curSuperHp +1;
					}else{
						Brain.curSuperHp = 3;
					}
					if((int)Brain.curSuperHp > lastSuperHp){
						lastSuperHp = (int)Brain.curSuperHp;
						gameDataUpdate.AddSuperHp(1);
					}				
				}
			}else if("item02".Equals(itemID)){
				pcScript.editAtk((int)(GameData.clothes [Brain.currentCharacter.clothID].clothAtk*0.2f)+pcScript.GetDamagePoint());
				atkRaiseTime = 500;
				atkRaised = true;
			}else if("item03".Equals(itemID)){
				
			}else if("item04".Equals(itemID)){
				pcScript.editSpeed(GameData.clothes [Brain.currentCharacter.clothID].clothSpeed*0.2f+pcScript.GetSpeed());
				speedRaiseTime = 500;
				speedRaised = true;
			}else if("item05".Equals(itemID)){
				if(!isSetGodPowerEff){
					pcScript.editGodTime(250);
					godTimeCount = 250;
				}
			}
		}

		/// <summary>
		/// Lowers the clock and judges the target for the given type. Types 0 and 1 keep playing
		/// until time runs out even after the target is met, with the player made invulnerable for
		/// the rest. Type 2 ends as soon as enough enemies die. Type 3 is won by being alive when
		/// time runs out.
		/// </summary>
		public void checkGameFinish (int type)
		{
			if (isGameFinished || isPlayerDead) {
				return;
			}
			if (type == 0) {
				if (gamePlayTime > 0) {
					gamePlayTime -= Time.deltaTime;
					if(killBossCount >= Brain.currentStage.stBossID.Length){
						// Invulnerability length is the elapsed time in 0.02 s steps plus 100.
						// With stTime 120 and 30 s left, that is 90 / 0.02 + 100 = 4600 steps.
						pcScript.editGodTime((int)((Brain.currentStage.stTime - gamePlayTime)/0.02f+100));
						isFinishTarget = true;
						setGodEff();
					}
				} else {
					if (killBossCount >= Brain.currentStage.stBossID.Length) {
						isFinishTarget = true;
					}
					isGameFinished = true;
					setPause(true);
					StartCoroutine (finishToCountEnd ());
				}
				EndInitializeData.isWin = isFinishTarget;
			} else if (type == 1) {
				if (gamePlayTime > 0) {
					gamePlayTime -= Time.deltaTime;
					if (killTotal >= Brain.currentStage.stEnemyKill) {
						pcScript.editGodTime((int)((Brain.currentStage.stTime - gamePlayTime)/0.02f+100));
						isFinishTarget = true;
						setGodEff();
					}
				} else {
					if (killTotal >= Brain.currentStage.stEnemyKill) {
						isFinishTarget = true;
					}
					isGameFinished = true;
					setPause(true);
					StartCoroutine (finishToCountEnd ());
					
				}
				EndInitializeData.isWin = isFinishTarget;
			} else if (type == 2) {
				if (gamePlayTime > 0) {
					gamePlayTime -= Time.deltaTime;
					if (killTotal >= Brain.currentStage.stEnemyTotal) {
						pcScript.editGodTime((int)((Brain.currentStage.stTime - gamePlayTime)/0.02f+100));
						isFinishTarget = true;
						isGameFinished = true;
						setPause(true);
						StartCoroutine (finishToCountEnd ());
					}
				} else {
					if (killTotal >= Brain.currentStage.stEnemyTotal) {
						isFinishTarget = true;
					}
					isGameFinished = true;
					setPause(true);
					StartCoroutine (finishToCountEnd ());
				}
				EndInitializeData.isWin = isFinishTarget;
			} else if (type == 3) {
			
				if (gamePlayTime > 0) {
					gamePlayTime -= Time.deltaTime;
				
					if (isPlayerDead) {
						isGameFinished = true;
						setPause(true);
						StartCoroutine (finishToCountEnd ());
					}
				} else {
					if (!isPlayerDead) {
						isFinishTarget = true;
					}
					isGameFinished = true;
					setPause(true);
					StartCoroutine (finishToCountEnd ());
				}
				EndInitializeData.isWin = isFinishTarget;
			}
		}
		
		/// <summary>
		/// Pausing hides the controls, shows the pause panel and mutes AS. Unpausing reverses the
		/// panels and calls initAC on the audio controller. Time scale is left to
		/// setTimeScalePause.
		/// </summary>
		public override void setPause(bool pause){
			GameStatus.isPause = pause;
			if(GameStatus.isPause){
				controlPanel.SetActive(false);
				PausePanel.SetActive(true);
				ac.getAudioSource("AS").mute = true;
			}else{
				controlPanel.SetActive(true);
				PausePanel.SetActive(false);
				ac.initAC();
			}
		}
		
		/// <summary>
		/// Maps GameStatus.isPause to time scale 0 or 1.
		/// </summary>
		public override void setTimeScalePause(){
			if(GameStatus.isPause){
				Time.timeScale = 0;
			}else{
				Time.timeScale = 1;
			}
		}
		
		/// <summary>
		/// Stores results after the guide, stops the music and plays the win or lose voices with
		/// waits that are skipped when vocals are muted. It then clears the UI, marks the guide as
		/// passed on the first run and loads the EndCount scene.
		/// </summary>
		public IEnumerator finishToCountEnd(){
			if(GameData.userData.isPassGuideGame){
				finalComputeResult();
			}
			ac.getAudioSource("BGM").Stop();
			if(isFinishTarget){
				ac.getAudioSource ("PV").PlayOneShot (playerVocalWin);
				if(!GameData.userData.isMuteVocal){
					yield return new WaitForSeconds(3.5f);
				}
				gameDataUpdate.CreateGameWin();
				if(GameData.userData.isPassGuideGame){
					// The extra win system sound plays only after the guide; the lose system sound
					// always plays.
					ac.getAudioSource ("ES").PlayOneShot (winSysSound);
					if(!GameData.userData.isMuteVocal){
						yield return new WaitForSeconds(1.5f);
					}
				}
				ac.getAudioSource ("PV").PlayOneShot (winAudio);
			}else{
				ac.getAudioSource ("PV").PlayOneShot (playerVocalLose);
				if(!GameData.userData.isMuteVocal){
					yield return new WaitForSeconds(3.5f);
				}
				gameDataUpdate.CreateGameOver();
				ac.getAudioSource ("ES").PlayOneShot (loseSysSound);
				if(!GameData.userData.isMuteVocal){
					yield return new WaitForSeconds(1.5f);
				}
				ac.getAudioSource ("PV").PlayOneShot (loseAudio);
			}
			yield return new WaitForSeconds(2.5f);
			GameObject obj =  GameObject.Find ("UI");
			GameUIEvents guiEvents = obj.GetComponent<GameUIEvents>();
			guiEvents.clearVCS();
			if(!GameData.userData.isPassGuideGame){
				EndInitializeData.isGuide = true;
				GameData.userData.isPassGuideGame = true;
			}else{
				EndInitializeData.isGuide = false;
			}
			GameStatus.curStage = Brain.currentStage.stID;
			Application.LoadLevel ("EndCount");
		}

		/// <summary>
		/// A loss scores 0. Points and stars both take starCount.
		/// </summary>
		public void finalComputeResult(){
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
		/// Kills are compared with the thresholds from highest to lowest. With God 100, Strong 60
		/// and Medium 30, 75 kills give 3 and 10 kills give 1.
		/// </summary>
		public int computeSuccessLv ()
		{
			if(killTotal>= Brain.currentStage.stAssessGod){
				return 4;
			}else if(killTotal>= Brain.currentStage.stAssessStrong){
				return 3;
			}else if(killTotal>= Brain.currentStage.stAssessMedium){
				return 2;
			}else if(killTotal< Brain.currentStage.stAssessMedium){
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Scans every spawned enemy for the one nearest the player container and returns its
		/// position with y set to 0. The map must hold at least one enemy, or closestEnemy stays
		/// null and reading its transform throws.
		/// </summary>
		public override Vector3 getClosestEnemy(){
			GameObject closestEnemy = null;
			foreach(GameObject enemy in enemyObjMap.Keys){
				if(closestEnemy == null){
					closestEnemy = enemy;
				}else{
					if(Vector3.Distance(closestEnemy.transform.position, 
						playerContainer.transform.position) > Vector3.Distance(enemy.transform.position, 
							playerContainer.transform.position)){
							closestEnemy = enemy;
						}
				}
			}
			return new Vector3(closestEnemy.transform.position.x, 0, closestEnemy.transform.position.z);
		}

/// <summary>
/// Puts the player 40 units toward -z from a set point, or at the stage's born point when there are
/// none. Next(0, n-1) returns 0 to n-2, so with one point it uses index 0.
/// </summary>
private void initPlayerPosition(){
	if(setPoints.Length > 0){
		int i = 0;
		i = new System.Random().Next(0, setPoints.Length-1);
		Vector3 pos = setPoints[i].transform.position;
		pos.z = pos.z - 40;
		playerContainer.transform.position = pos;
	}else{
		playerContainer.transform.position = DataLoad.getPlayerBornPoint(Brain.currentStage.stagePrefabID);
	}
}

/// <summary>
/// Finds the invulnerability effect under the foot by its instance name, the prefab name plus
/// "(Clone)", and destroys it if present.
/// </summary>
private void removeGodEff ()
{
	string effName = getItemEffID ("item05");
	effName = effName + "(Clone)";
	Transform foot = getModelFoot (p);
	Transform eff = foot.FindChild (effName);
	if (eff != null) {
		GameObject go = eff.gameObject;
		if (go != null) {
		Destroy (go);
		}
		go = null;
	}
	eff = null;
}

/// <summary>
/// Attaches the invulnerability effect once per stage when the target is met. The flag also blocks
/// item05 effects later.
/// </summary>
private void setGodEff(){
	if(!isSetGodPowerEff){
		GameObject godEffPrefab = (GameObject)Resources.Load ("ItemEff/EFF_Item_WuDi");
		GameObject eff2 = (GameObject)Instantiate (godEffPrefab);
		eff2.transform.parent = getModelFoot(p);
		eff2.transform.localPosition = new Vector3 (0, 0, 0);
		eff2.transform.localRotation = new Quaternion (0, 0, 0, 0);
		godEffPrefab = null;
		isSetGodPowerEff = true;
		Resources.UnloadUnusedAssets ();
	}
}

/// <summary>
/// After the boss voice, moves the temporary target from the boss back toward the player in 30
/// steps of 0.02 s. It starts at the boss and adds the deltas, so step 30 ends at the player's
/// position from when the pan began. It then restores the camera targets, removes the temporary
/// object and unpauses.
/// </summary>
private IEnumerator waitToResetCameraFollowTarget(float delay, GameObject targetObj, float deltaX, float deltaZ, 
	                                                        Transform target){
	
		yield return new WaitForSeconds(delay);
	for(int i=1;i<=30;i++){
		targetObj.transform.position = target.position;
		targetObj.transform.rotation = target.rotation;
		Transform targetT = targetObj.transform;
		Vector3 newPos = new Vector3(targetT.position.x+deltaX*i, targetT.position.y, targetT.position.z+deltaZ*i);
		targetT.position = newPos;
		sf.SetNewFollowTarget(targetT);
		yield return new WaitForSeconds (0.02f);
	}
		sf.ResetTarget ();
		tc.resetTarget();
		Destroy (targetObj);
		setPause(false);
}

	private IEnumerator setCameraFollowTarget(Transform target, AudioClip bossAudio){
		// The pan only happens in the stages listed in isCanBeZoomLevel, at most once every 5 s of
		// boss time, and not while the player is hurt. Otherwise the boss warning plays with
		// no pause.
		if (isCanBeZoomLevel() && timeCountForBoss - lastCameraMoveTime >= 5.0f && pcScript.GetState() != (int)PlayerControl.playerStateEnum.Hurt) {
			lastCameraMoveTime = timeCountForBoss;
				
		setPause(true);
		
		// Each delta is a thirtieth of the player-to-boss gap. With the player at x 0 and the boss
		// at x 300, deltaX is -10, so step 1 sits at x 10 and step 30 at x 300.
		float deltaX = (playerContainer.transform.position.x - target.position.x) / 30;
		
		float deltaZ = (playerContainer.transform.position.z - target.position.z) / 30;
		
		GameObject targetObj = new GameObject ("targetObj");
		
		for(int i=1;i<=30;i++){
			
			targetObj.transform.position = playerContainer.transform.position;
			
			targetObj.transform.rotation = playerContainer.transform.rotation;
			
			Transform targetT = targetObj.transform;
			
			Vector3 newPos = new Vector3(targetT.position.x-deltaX*i, targetT.position.y, targetT.position.z-deltaZ*i);
			
			targetT.position = newPos;
			
			sf.SetNewFollowTarget(targetT);
			tc.setTarget(targetT);
			yield return new WaitForSeconds (0.02f);
		}
		
		sf.SetNewFollowTarget(target);

		gameDataUpdate.CreateBossComeOn();

		this.ac.getAudioSource("PV").PlayOneShot (bossAudio);
		
		// The return pan waits for the clip's length, so bossAudio must not be null here.
		StartCoroutine(waitToResetCameraFollowTarget(bossAudio.length, targetObj, deltaX, deltaZ, target));
		} else {
			yield return new WaitForSeconds(0.02f);
			gameDataUpdate.CreateBossComeOn();
			ac.getAudioSource("ES").PlayOneShot (bossWarnningSound);
		}
	}
	
	/// <summary>
	/// Gives the voice path prefix for the boss IDs that have their own voices, built like the
	/// player's paths. Other bosses get null and use the warning sound.
	/// </summary>
	private string getBossCreateSoundName(string enID){
		if("en18".Equals(enID) || "en46".Equals(enID)){
			return "BGM/DUB_CHAR_" + getPlayerIconName("cloth00");
		}else if("en22".Equals(enID) || "en47".Equals(enID)){
			return "BGM/DUB_CHAR_" + getPlayerIconName("cloth20");
		}else if("en26".Equals(enID) || "en48".Equals(enID)){
			return "BGM/DUB_CHAR_" + getPlayerIconName("cloth40");
		}else if("en28".Equals(enID) || "en49".Equals(enID)){
			return "BGM/DUB_CHAR_" + getPlayerIconName("cloth60");
		}
		return null;
	}
	
	/// <summary>
	/// True when the boss ID and the cloth prefab ID belong to the same character group. initGame
	/// then reuses the player's voices for that boss.
	/// </summary>
	private bool checkIsTheSameSoundAsPlayer(string enID, string clothPreID){
		if("en18".Equals(enID) || "en46".Equals(enID)){
			if("cloth00".Equals(clothPreID) 
			|| "cloth05".Equals(clothPreID) 
			|| "cloth10".Equals(clothPreID) 
			|| "cloth15".Equals(clothPreID)){
				return true;
			}
		}
		if("en22".Equals(enID) || "en47".Equals(enID)){
			if("cloth20".Equals(clothPreID) 
			|| "cloth25".Equals(clothPreID) 
			|| "cloth30".Equals(clothPreID) 
			|| "cloth35".Equals(clothPreID)){
				return true;
			}
		}
		if("en26".Equals(enID) || "en48".Equals(enID)){
			if("cloth40".Equals(clothPreID) 
			|| "cloth45".Equals(clothPreID) 
			|| "cloth50".Equals(clothPreID) 
			|| "cloth55".Equals(clothPreID)){
				return true;
			}
		}
		if("en28".Equals(enID) || "en49".Equals(enID)){
			if("cloth60".Equals(clothPreID) 
			|| "cloth65".Equals(clothPreID) 
			|| "cloth70".Equals(clothPreID) 
			|| "cloth75".Equals(clothPreID)){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Lists the stage IDs where setCameraFollowTarget may pan to a new boss.
	/// </summary>
	private bool isCanBeZoomLevel(){
		if("st00".Equals(Brain.currentStage.stID) 
		|| "st01".Equals(Brain.currentStage.stID) 
		|| "st02".Equals(Brain.currentStage.stID)
		|| "st03".Equals(Brain.currentStage.stID)){
			return true;
		}
		return false;
	}
	
}

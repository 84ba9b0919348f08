/*
 * Runs the tutorial stage. Start resets counters and lists, then initGame builds one spawn point,
 * a fixed character and its weapons, and clears isInited so Update starts ticking. On each
 * unpaused frame, GuideLogic tests the current guideStep's exit condition and calls nextStep,
 * which bumps guideStep and lets ChangeStep run the new step's entry action: enemy waves, a weapon
 * drop, an item drop, a boss, and finally a scripted win. Steps 3 and 5 have no exit test here, so
 * they advance only through an outside call to the public nextStep.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NewPlayerGuidBrain :StoryBrain {
	/// <summary>
	/// Tutorial step, 0 to 7; it also gates enemy weapon drops in the createWeapon override.
	/// </summary>
	public int guideStep = 0;
	
	private GameObject enPrefab;
	private GameObject bossPrefab;
	private Texture bossTex;
	/// <summary>
	/// These are only cleared in this class; step 0 waits for both to be true together.
	/// </summary>
	public static bool isTouchedMove = false;
	public static bool isTouchedAttack = false;
	public GameObject superSkillBtn;
	
	/// <summary>
	/// createEnemies adds one to this for each wave it spawns, so a value of at least 1 means a
	/// wave has appeared. Step 6 does not reset it, so there it carries over from step 4.
	/// </summary>
	int stepKillCount = 0;
	/// <summary>
	/// Frames spent in step 1.
	/// </summary>
	int stepCount = 0;						//record each step count
	int enemiesTotal = 0;
	
	/// <summary>
	/// Switches on the guideStep field, not on step. nextStep passes the same value, so the two
	/// match, but a direct call with another value still runs the current step's action.
	/// </summary>
	public void ChangeStep(int step)
	{
		switch (guideStep)
		{
			case 0:
				isTouchedMove		 = false;
				isTouchedAttack	 = false;
				break;
			case 1:
				gameDataUpdate.CreateLaugagerKillEnemy();
				break;
			case 2:
				stepKillCount = 0;
				enemiesTotal = 5;
				break;
			case 3:
				// Drops a weapon at a fixed spot; GuideLogic has no exit test for this step.
				createWeapon(new Vector3(0, 0, -80), "en44");
				break;
			case 4:
				stepKillCount = 0;
				enemiesTotal = 5;
				break;
			case 5:
				createItem(new Vector3(0, 0, -80), "en44");
				break;
			case 6:
				// The boss takes the first empty slot of set point 0. If every slot is filled, no
				// boss is made, and step 6 ends as soon as the enemy count is zero.
				for (int i = 0; i < spScripts[0].enemies.Length; i++)
				{
					if (spScripts[0].enemies[i] == null)
					{
						createBoss(new Vector3(80, 0, 80), spScripts[0], i);
						break;
					}
				}
				Guide_Super_Btn btn = superSkillBtn.GetComponent("Guide_Super_Btn") as Guide_Super_Btn;
				btn.ResetBtnColor();
				btn.PlayBtnAni();
				gameDataUpdate.CreateLaugagerClickSuperBtn();
				break;
			case 7:
				gameDataUpdate.DestoryLaugagerClickSuperBtn();
				setPause(true);
				// Fixed result figures, reported as a win before the end count starts.
				GameStatus.killEnemy = 11;
				GameStatus.stars = 1834;
				GameStatus.successLv = 4;
				EndInitializeData.isWin = true;
				StartCoroutine(finishToCountEnd());
				break;
		}
	}
	
	private void GuideLogic()
	{
		switch (guideStep)
		{
			case 0:
				if (isTouchedMove && isTouchedAttack)
				{
					nextStep();
				}
				break;
			case 1:
				// This fires on the 301st frame of step 1, since the check comes before the
				// increment.
				if (stepCount == 300)
				{
					gameDataUpdate.DestoryLaugagerKillEnemy();
					nextStep();
				}
				stepCount ++ ;
				break;
			case 2:
				// Advance once a wave has spawned and every enemy is gone. Until then,
				// createEnemies is called every frame but only spawns when the count is zero.
				if (stepKillCount >= 1 && Brain.enemyCount == 0)
				{
					nextStep();
					return;
				}
				createEnemies(enemiesTotal, false);
				break;
			case 3:
				break;
			case 4:
				if (stepKillCount >= 1 && Brain.enemyCount == 0)
				{
					nextStep();
					return;
				}
				// Same loop as step 2, but the enemies are doubled in size.
				createEnemies(enemiesTotal, true);
				break;
			case 5:
				break;
			case 6:
				if (stepKillCount >= 1 && Brain.enemyCount == 0)
				{
					nextStep();
					return;
				}
				// Refills the super gauge to 3 whenever it drops and adds the missing amount to
				// the UI; e.g. lastSuperHp 1 adds 2. Setting lastSuperHp keeps Update's
				// subtraction in step with the refill.
				if (Brain.curSuperHp < 3)
				{
					gameDataUpdate.AddSuperHp(3 - lastSuperHp);
					Brain.curSuperHp = lastSuperHp = 3;
				}
				break;
		}
	}
	
	public void nextStep()
	{
		guideStep++;
		ChangeStep(guideStep);
	}
	
	/// <summary>
	/// Order matters here. The stage's set points must be loaded before initCreateEnemyPoint reads
	/// their totals. playerContainer must be found before createPlayer binds to it. weaponEffs must
	/// be filled before the template list is dropped and unused assets are unloaded. Clearing
	/// isInited last lets Update begin.
	/// </summary>
	void initGame(){
		playerContainer = GameObject.Find("PlayerContainer");//get container
		Brain.currentStage.setPoint = DataLoad.getSetPointVOs(Brain.currentStage.stagePrefabID);
		initCreateEnemyPoint();
		RenderSettings.ambientLight = new Color(1f,1f,1f,1f);
		enPrefab = Resources.Load("Character/en00") as GameObject;
		bossPrefab = Resources.Load("Character/en20") as GameObject;
		bossTex = Resources.Load("Texture/TEX_CHAR_XuChu") as Texture;
		gameDataUpdate.init();
		
		// The tutorial always uses this fixed character.
		Brain.currentCharacter = new CharacterVO("SunShangXiang", "cloth44", "wp09");
		
		ClothVO clothVO = GameData.clothes[Brain.currentCharacter.clothID];
		gameDataUpdate.CreatePlayerIcon(getPlayerIcon(clothVO.clothPrefabID));
		// The last character of the name is parsed as the level number; int.Parse throws if it is
		// not a digit.
		string clothLevel = clothVO.clothName.Substring(clothVO.clothName.Length -1);
		gameDataUpdate.PlayerLevelNum(int.Parse(clothLevel));
	
		WeaponVO wpVO = GameData.weapons[Brain.currentCharacter.weaponID];
		string weaponLevel = wpVO.wpName.Substring(wpVO.wpName.Length -1);
		gameDataUpdate.ChangeWeaponIcon(getWeaponIcon(wpVO.weaponPrefabID), int.Parse(weaponLevel));
		gameDataUpdate.PointsNum(0);
		GameUIDataUpdate.gameTime = Brain.currentStage.stTime;
		gameDataUpdate.countTimeBegin();
		
		gameDataUpdate.maxPHp = clothVO.clothHp;
		weaponEffs = new Dictionary<string, GameObject>();
		// Keyed by object name; Dictionary.Add throws if two templates share a name.
		foreach(GameObject obj in weapEffsTemp){
			weaponEffs.Add(obj.name, obj);
		}
		weapEffsTemp = null;
		Resources.UnloadUnusedAssets();//unload all unused resource including textures
		
		createPlayer();
		
		System.GC.Collect();
		isInited = false;
	}
	
	/// <summary>
	/// Builds exactly one spawn point: a trigger sphere on a kinematic, gravity-free rigidbody, so
	/// it detects overlaps without being pushed. It starts in Hold state with the enemy total from
	/// the stage's first set point. Its sphere radius later bounds the spawn ring in createEnemies.
	/// </summary>
	private void initCreateEnemyPoint(){
		createEnemyPoint = new Vector3[1];
		setPoints = new GameObject[1];
		spScripts = new SetPoint[1];
		SetPointVO spVO = new SetPointVO(0,0,0, 200, 200, 200, 10,0,0,0);
		for(int i = 0; i <createEnemyPoint.Length; i++){
			createEnemyPoint[i]= new Vector3(spVO.createX, spVO.createY, spVO.createZ);
			GameObject spObj = new GameObject("SetPoint"+i);
			spObj.transform.position = new Vector3(spVO.x, spVO.y, spVO.z);
			spObj.AddComponent("Rigidbody");
			spObj.AddComponent("SphereCollider");
			spObj.AddComponent("SetPoint");
			SetPoint sp = spObj.GetComponent("SetPoint") as SetPoint;
			sp.init(i, (int)SetPoint.setPointStateEnum.Hold, Brain.currentStage.setPoint[i].total);	
			spObj.rigidbody.isKinematic = true;
			spObj.rigidbody.useGravity = false;
			spObj.collider.isTrigger = true;
			SphereCollider sc = spObj.collider as SphereCollider;
			sc.radius = spVO.width;
			setPoints[i] = spObj;
			spScripts[i] = sp;
		}
	}
	
	/// <summary>
	/// Instantiates the cloth model, tags it Player (the tag ItemControl checks) and textures the
	/// spine bone. It then attaches the weapon to the right hand and wires its PlayerWeapon to this
	/// brain and to the container's PlayerControl.
	/// </summary>
	private void createPlayer(){
		ClothVO clothVO = GameData.clothes[Brain.currentCharacter.clothID];
		string aniName = getPlayerSkillAniName(clothVO.clothPrefabID);
		GameObject p1 = (GameObject)Instantiate(Resources.Load("Character/"+clothVO.clothPrefabID));
		p1.name = Brain.currentCharacter.chName;
		p1.tag = "Player";
		//set quality texture
		Transform p1B = p1.transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
		p1B.gameObject.renderer.material.mainTexture = Resources.Load("Texture/" + clothVO.clothTextureID) as Texture;
		p = p1;
		//add skill animationclip to model
		if(p.GetComponent("Animation") == null){
			p.AddComponent("Animation");
		}
		// The skill clip is copied from this brain object's own Animation; the model first gets an
		// Animation component if it has none.
		p.animation.AddClip(animation.GetClip(aniName), aniName);
		bindPlayerToContainer(p1, playerContainer);//bind child object to container
		SkillControl scScript = playerContainer.GetComponent("SkillControl") as SkillControl;
		if(scScript!=null){
			scScript.playerModel = p1;
		}
		//create weapon
		WeaponVO wpVO = GameData.weapons[Brain.currentCharacter.weaponID];
	
		GameObject wp1 = (GameObject)Instantiate(Resources.Load("Weapon/"+wpVO.weaponPrefabID));
		wp1.transform.parent = getModelRightHandWeap(p1);
		wp1.transform.localPosition = new Vector3(0,0,0);
		wp1.transform.localRotation = new Quaternion(0f,0,0,0);

		w = wp1;
		w.collider.enabled = true;
		wEff01 = wp1.transform.FindChild("EFF_Weap_01");
		// The weapon glow is optional; a null or empty effect name skips it.
		if(GameData.weapons[wpVO.wpID].weaponEffect!=null&&!string.Empty.Equals(GameData.weapons[wpVO.wpID].weaponEffect)){
			GameObject wpEff01 = (GameObject)Instantiate(Resources.Load("WeaponEff/"+GameData.weapons[wpVO.wpID].weaponEffect));
			wpEff01.transform.parent = wEff01;
			wpEff01.transform.localPosition = new Vector3(0,0,0);
			wpEff01.transform.localRotation = new Quaternion(0f,0,0,0);
		}
		if(GameData.weapons[wpVO.wpID].weaponTail!=null&&!string.Empty.Equals(GameData.weapons[wpVO.wpID].weaponTail)){
			weaponTails = Resources.Load("WeaponEff/"+GameData.weapons[wpVO.wpID].weaponTail) as GameObject;
			if(wpVO.weaponType == WeaponControl.DouRen){
				// DouRen weapons load a second trail, with the -L suffix, for the left hand.
				weaponTails2 =	Resources.Load("WeaponEff/"+GameData.weapons[wpVO.wpID].weaponTail+"-L") as GameObject;
			}
		}
		if(GameData.weapons[wpVO.wpID].attackEffect!=null&&GameData.weapons[wpVO.wpID].attackEffect.Length >0){
			attackEffect = new GameObject[GameData.weapons[wpVO.wpID].attackEffect.Length];
			for(int i = 0; i < GameData.weapons[wpVO.wpID].attackEffect.Length;i++){
				string s = GameData.weapons[wpVO.wpID].attackEffect[i];
				// Empty names keep a null slot, so the indexes still line up with the weapon's
				// attack effect list.
				if(string.Empty.Equals(s)){
					attackEffect[i] = null;
					continue;
				}
				s = "WeaponEff/" +GameData.weapons[wpVO.wpID].attackEffect[i];
				attackEffect[i] = Resources.Load(s) as GameObject;
			}
		}
		
		PlayerWeapon pcwScript = wp1.GetComponent("PlayerWeapon") as PlayerWeapon;
		pcwScript.playerContainer = playerContainer;
		pcwScript.PackUpWeapon(true);
		pcwScript.brain = gameObject;
		pcwScript.bScript = this;
		
		PlayerControl pcScript1 = playerContainer.GetComponent("PlayerControl") as PlayerControl;
		pcScript1.InitSkillAni(aniName);
		//初始化角色属性的数据
		pcScript1.initCloth(clothVO.clothName, clothVO.clothID, clothVO.clothHp, clothVO.clothHp, clothVO.clothSpeed, clothVO.clothAtk, 
			clothVO.clothAtkRate, clothVO.clothSkill, clothVO.clothSkillCoefficient, clothVO.defaultWeaponID);
		
		pcwScript.pcScript = pcScript1;
		Debug.Log(GameData.commondAniNames[wpVO.weaponType][4]);
		// Uses entries 0, 1, 2 and 4 of the weapon type's common animation names.
		pcwScript.WeaponInit(GameData.commondAniNames[wpVO.weaponType][0],GameData.commondAniNames[wpVO.weaponType][1],
			GameData.commondAniNames[wpVO.weaponType][2], GameData.atkAniNames[wpVO.weaponType], GameData.commondAniNames[wpVO.weaponType][4], animation );
		
		pcwScript.InitAttackSystem(wpVO.wpChAtk, getIsControlMovingInAttack(wpVO.weaponType), getIsMovingAttack(wpVO.weaponType), 
			getFrameForAttackMove(wpVO.weaponType), 
			getAttackMovementDir(wpVO.weaponType), getAttackMovementSpeed(wpVO.weaponType), 
			getIsAttackByFrame(wpVO.weaponType), getFrameForAttack(wpVO.weaponType),
			IsUseRangedWeapon(wpVO.weaponType), getAtkType(wpVO.weaponType),getIsShake(wpVO.weaponType));
		
		// The left-hand copy shares PlayerControl with the right one but gets no WeaponInit or
		// InitAttackSystem call of its own. Only wp45 loads a separate -L model; other weapons
		// reuse the right-hand prefab.
		if(wpVO.weaponType == WeaponControl.DouRen){//two handing weapon
			GameObject wp2 = null;
			if("wp45".Equals(wpVO.weaponPrefabID)){
				wp2 = (GameObject)Instantiate(Resources.Load("Weapon/"+wpVO.weaponPrefabID+"-L"));
			}else{
				wp2 = (GameObject)Instantiate(Resources.Load("Weapon/"+wpVO.weaponPrefabID));
			}			
			wp2.transform.parent = getModelLeftHandWeap(p1);
			wp2.transform.localPosition = new Vector3(0,0,0);
			wp2.transform.localRotation = new Quaternion(0f,0,0,0);
			w2 = wp2;
			if(GameData.weapons[wpVO.wpID].weaponEffect!=null&&!string.Empty.Equals(GameData.weapons[wpVO.wpID].weaponEffect)){
				GameObject wpEff01_2 = (GameObject)Instantiate(Resources.Load("WeaponEff/"+GameData.weapons[wpVO.wpID].weaponEffect+"-L"));
				wEff01_2 = wp2.transform.FindChild("EFF_Weap_01");
				wpEff01_2.transform.parent = wEff01_2;
				wpEff01_2.transform.localPosition = new Vector3(0,0,0);
				wpEff01_2.transform.localRotation = new Quaternion(0f,0,0,0);
				wpEff01_2 = null;
			}
			PlayerWeapon pcwScript2 = wp2.GetComponent("PlayerWeapon") as PlayerWeapon;
			pcwScript2.playerContainer = playerContainer;
			pcwScript2.PackUpWeapon(true);
			pcwScript2.brain = gameObject;
			pcwScript2.bScript = this;
			pcwScript2.pcScript = pcScript1;
			wp2 = null;
		}
		//re-bind hit sound type
		setHitSoundType(wpVO.weaponPrefabID);
		//unload all unused resource in the end
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Spawns a ring of num enemies around set point 0, but only when no enemies remain, so calling
	/// it every frame yields one wave at a time. Each wave bumps roundCount and stepKillCount. The
	/// ring's radius is the set point's sphere radius less 20.
	/// </summary>
	private void createEnemies(int num, bool isHuge){
		if(Brain.enemyCount<=0){//if no more remined enemies next creating closure should false
			isCreatingAI = true;//set true when begining creating ai
			Vector3 _v3 = createEnemyPoint[0];
			int currentEnemyPointIndex= 0;
			if(currentEnemyPointIndex<spScripts.Length){
				_v3 = createEnemyPoint[currentEnemyPointIndex];
				EnemyVO enVO = GameData.enemies["en44"];
				GameObject prefab = enPrefab;
				float _radius = ((SphereCollider)(setPoints[currentEnemyPointIndex].collider)).radius - 20;
				// With num 5 the spacing is 2π/5, about 1.257 radians (72°). Enemy i sits at angle
				// 72°·i, with sin giving the x offset and cos the z offset, so i=0 lands straight
				// along +z.
				float arc = 2 * Mathf.PI/num ;//占据的圆周大小
				for(int i = 0;i < num; i++){
					// Stops early once enemyUpLimit is reached. Slots that already hold an enemy
					// are skipped, and enemies[] is indexed up to num-1.
					if(Brain.enemyCount>=enemyUpLimit){
						break;
					}
					
					if(spScripts[currentEnemyPointIndex].enemies[i]==null&&playerContainer!=null){
						//create enemy at each setpoint
						Vector3 _v32 = new Vector3(_v3.x,_v3.y,_v3.z);
						_v32.x = _v3.x +  Mathf.Sin(arc*i) * _radius;
						_v32.z = _v3.z +  Mathf.Cos(arc*i) * _radius;
						// This is zeroed for every enemy made, so after a wave with spawns the
						// increment below leaves it at 1.
						roundCount = 0;
						GameObject enemy = createEnemy(_v32,spScripts[currentEnemyPointIndex], i , prefab, enVO.enID, isHuge);
						// These two dictionaries map each enemy back to its slot and set point;
						// createEnemy itself does not fill them.
						setPointEnemyIndex.Add(enemy, i);//hold the key
						setPointIndex.Add(enemy, currentEnemyPointIndex);	
					}
				}
				prefab = null;
				System.GC.Collect();
				roundCount++;
				stepKillCount++;
			}else{
				beginCreateAI = false;
			}
			isCreatingAI = false;//when creating flow finished set it to false
		}
	}
	
	/// <summary>
	/// Instantiates the prefab and links its EnemyControl and EnemyVision to the player container
	/// and this brain. It registers the enemy in the set point slot, in enemyObjs/enemyObjID and in
	/// Brain.enemyCount; the caller fills the index dictionaries.
	/// </summary>
	private GameObject createEnemy(Vector3 position, SetPoint spScript, int i, GameObject key, string enID, bool isHuge){
		Quaternion rotation = new Quaternion(0,0,0,0);
		GameObject enemy = (GameObject)Instantiate(key, position, rotation);//select appropriate prefab
		EnemyControl ec = (EnemyControl)enemy.GetComponent("EnemyControl");
		ec.player = playerContainer;
		GameObject enemyMesh =enemy.transform.FindChild("DiRen").gameObject;
		GameObject enemyVision = enemy.transform.FindChild("DirenVision").gameObject;
		EnemyVision ev = (EnemyVision)enemyVision.GetComponent("EnemyVision");
		ev.player = playerContainer;
		ev.enemyMain  = enemy;
		ev.enemyModel = enemyMesh;
		ec.enemyModel = enemyMesh;
		ec.brain = gameObject;
		ec.bScript = this;
		if(spScript.GetSetPointState()==(int)SetPoint.setPointStateEnum.Hold){
			ec.init(position,6);//this state means create process
		}else{
			ec.init(position,0);//this state means normal process
		}
		// Huge enemies are twice the size and see twice as far.
		if(isHuge){
			enemy.transform.localScale = new Vector3(2, 2, 2);
			ev.distance *= 2;
		}
		EnemyVO enemyVO = GameData.enemies[enID];
		ec.initAttackSystem(enemyVO.enHp, enemyVO.enHp, (int)enemyVO.enAtkRate, enemyVO.enAtkAniSpd, enemyVO.enSpeed, enemyVO.enAtk);
		spScript.enemies[i]=enemy;
		enemyObjs.Add(enemy);
		enemyObjID.Add(enID);
		Brain.enemyCount++;
		gameDataUpdate.CreateTipIcon(enemy, 0);
		return enemy;
	}
	
	/// <summary>
	/// Builds the fixed en45 boss from bossPrefab at 2.5 scale with vision distance 135. It
	/// registers the boss like createEnemy and also fills the index dictionaries, then raises the
	/// boss tip icon, the banner and the warning sound.
	/// </summary>
	private GameObject createBoss(Vector3 position, SetPoint spScript, int i){
		string key = "en45";
		EnemyVO enemyVO = GameData.enemies[key];
		GameObject enemy = Instantiate(bossPrefab) as GameObject;
		GameObject enemyMesh = enemy.transform.FindChild("Boss").gameObject;
		enemy.transform.position = position;
		enemy.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
		EnemyControl ec = enemy.GetComponent("EnemyControl") as EnemyControl;
		ec.player = playerContainer;
		GameObject enemyVision = enemy.transform.FindChild("DirenVision").gameObject;
		EnemyVision ev = enemyVision.GetComponent("EnemyVision") as EnemyVision;
		ev.distance = 45 * 3;
		ev.player = playerContainer;
		ev.enemyMain  = enemy;
		ev.enemyModel = enemyMesh;
		ec.enemyModel = enemyMesh;
		ec.brain = gameObject;
		ec.bScript = this;
		if(spScript.GetSetPointState() == (int)SetPoint.setPointStateEnum.Hold){
			ec.init(position,6);
		}else{
			ec.init(position, 0);
		}
		ec.initAttackSystem(enemyVO.enHp, enemyVO.enHp, (int)enemyVO.enAtkRate, enemyVO.enAtkAniSpd, enemyVO.enSpeed, enemyVO.enAtk);
		spScript.enemies[i] = enemy;
		enemyObjs.Add(enemy);
		enemyObjID.Add(key);
		setPointEnemyIndex.Add(enemy, i);
		setPointIndex.Add(enemy, 0);	
		Brain.enemyCount++;
		gameDataUpdate.CreateTipIcon(enemy, 1);
		gameDataUpdate.CreateBossComeOn();
		ac.getAudioSource("PV").PlayOneShot(bossWarnningSound);
		return enemy;
	}
	// Use this for initialization
	void Start () {
		ac = GameObject.Find("UICamera").GetComponent<AudioControl>();
		isFinishTarget = true;
		isInited = true;
		Resources.UnloadUnusedAssets();//unload all unused resource including textures
		System.GC.Collect();
		roundCount = 2;
		Brain.enemyCount = 0;//clear remained enemies
		haveCreatedEnemyCount = 0;
		// A stage total of zero or less becomes 999999, which is effectively no cap.
		stEnemyTotal = 999999;
		if(Brain.currentStage.stEnemyTotal>0){
			stEnemyTotal = Brain.currentStage.stEnemyTotal;
		}else{
			stEnemyTotal = 999999;
		}
		enemyLowLimit = Brain.currentStage.stSoldierMin;
		enemyUpLimit = Brain.currentStage.stSoldierMax;
		Brain.dropWeaponID = new List<string>();
		Brain.dropWeapons = new List<GameObject>();
		enemyObjID = new List<string>();
		enemyObjs = new List<GameObject>();
		setPointEnemyIndex = new Dictionary<GameObject, int>();
		setPointIndex = new Dictionary<GameObject, int>();
		beginCreateAI = false;
		initGame();
		ac.getAudioSource("BGM").clip = BMG;
		ac.getAudioSource("BGM").Play();
		ac.getAudioSource("BGM").loop = true;
		ac.getAudioSource("PV").PlayOneShot(playerVocalEnter);
	}
	
	void Update(){
		// Nothing runs until initGame has cleared isInited.
		if(isInited){//for unloading resources
			
		}else{
			if(GameStatus.isPause){
				return;
			}
			GuideLogic();
			// The upper check comes second, so reaching the max or the stage total overrides the
			// low-count request.
			if (Brain.enemyCount < enemyLowLimit)
			{
				beginCreateAI = true;
			}
			if (Brain.enemyCount >= Brain.currentStage.stSoldierMax
			                                  || haveCreatedEnemyCount >= stEnemyTotal)
			{
				beginCreateAI = false;
			}
			
			// The gauge is truncated to an int before comparing; e.g. lastSuperHp 3 and curSuperHp
			// 1.6 remove 2 from the UI and set lastSuperHp to 1.
			if (((int)Brain.curSuperHp) < lastSuperHp)
			{
				gameDataUpdate.SubSuperHp(lastSuperHp - (int)Brain.curSuperHp);
				lastSuperHp = (int)Brain.curSuperHp;
			}
		}
	}
	
	/// <summary>
	/// Enemy drops: nothing drops before step 3. isBigOrDrop on the enemy's enDropWeap decides
	/// whether a weapon drops, but it is always wp49. It appears 10 units above the enemy in its
	/// on-the-ground state and is listed in the parallel dropWeapons and dropWeaponID lists.
	/// </summary>
	public override void createWeapon(GameObject enObj, string enID){
		if (guideStep <= 2)
		{
			return;
		}
		if(!string.Empty.Equals(enID)){
			string key = "wp49";
			EnemyVO enVO = GameData.enemies[enID];
			if(isBigOrDrop(enVO.enDropWeap)){
				GameObject wp1 = (GameObject)Instantiate(Resources.Load("Weapon/"+GameData.weapons[key].weaponPrefabID));
				wp1.collider.enabled = true;
				Vector3 v3 = enObj.transform.position;
				v3.y = v3.y + 10;
				wp1.transform.position = v3;
				wp1.tag = "Weapon";
				PlayerWeapon pwScript = wp1.GetComponent("PlayerWeapon") as PlayerWeapon;
				pwScript.PackUpWeapon(false);
				pwScript.brain = gameObject;
				pwScript.bScript = this;
				pwScript.playerContainer = playerContainer;
				PlayerControl pcScript = playerContainer.GetComponent("PlayerControl") as PlayerControl;
				pwScript.pcScript = pcScript;
				Brain.dropWeapons.Add(wp1);
				Brain.dropWeaponID.Add(key);
				gameDataUpdate.CreateTipIcon(wp1, 3);
			}
		}
	}
	
	/// <summary>
	/// Scripted drop at a given point. Unlike the override, it always drops, shows the prop prompt
	/// and sets the hit sound from wp49.
	/// </summary>
	public void createWeapon(Vector3 pos, string enID){
		if(!string.Empty.Equals(enID)){
			string key = "wp49";
			EnemyVO enVO = GameData.enemies[enID];
			GameObject wp1 = (GameObject)Instantiate(Resources.Load("Weapon/"+GameData.weapons[key].weaponPrefabID));
			wp1.collider.enabled = true;
			pos.y = pos.y + 10;
			wp1.transform.position = pos;
			wp1.tag = "Weapon";
			PlayerWeapon pwScript = wp1.GetComponent("PlayerWeapon") as PlayerWeapon;
			pwScript.PackUpWeapon(false);
			pwScript.brain = gameObject;
			pwScript.bScript = this;
			pwScript.playerContainer = playerContainer;
			PlayerControl pcScript = playerContainer.GetComponent("PlayerControl") as PlayerControl;
			pwScript.pcScript = pcScript;
			Brain.dropWeapons.Add(wp1);
			Brain.dropWeaponID.Add(key);
			gameDataUpdate.CreateTipIcon(wp1, 3);
			gameDataUpdate.CreatePropLanguage(wp1, 3);
			setHitSoundType(GameData.weapons[key].weaponPrefabID);
		}
	}
	
	/// <summary>
	/// Drops the enemy's own item when isBigOrDrop allows. The brain reference lets ItemControl
	/// report the pickup through takeItem.
	/// </summary>
	public override void createItem(GameObject enObj, string enID){
		if(!string.Empty.Equals(enID)){
			EnemyVO enVO = GameData.enemies[enID];
			string itemID = enVO.enDropItemID;//the default item
			if(isBigOrDrop(enVO.enDrop)){//conditions for dropping
				GameObject item = (GameObject)Instantiate(Resources.Load("Item/"+itemID));
				Vector3 v3 = enObj.transform.position;
				v3.y = v3.y + 10;
				item.transform.position = v3;
				item.transform.rotation = new Quaternion(0,0,0,0);
				item.tag = ("Item");
				ItemControl ic = item.GetComponent<ItemControl>();
				ic.brain = this;//give a reference
				gameDataUpdate.CreateTipIcon(item, 2);
			}
		}
	}
	/// <summary>
	/// Scripted drop: always item01 at the given point, with the prop prompt.
	/// </summary>
	public void createItem(Vector3 pos, string enID){
		if(!string.Empty.Equals(enID)){
			EnemyVO enVO = GameData.enemies[enID];
			string itemID = "item01";//the default item
			GameObject item = (GameObject)Instantiate(Resources.Load("Item/"+itemID));
			pos.y = pos.y + 10;
			item.transform.position = pos;
			item.transform.rotation = new Quaternion(0,0,0,0);
			item.tag = ("Item");
			ItemControl ic = item.GetComponent<ItemControl>();
			ic.brain = this;//give a reference
			gameDataUpdate.CreateTipIcon(item, 2);
			gameDataUpdate.CreatePropLanguage(item, 0);
		}
	}
	
	public override void enemyDie(GameObject enObj){
		base.enemyDie(enObj);
	}
	
	/// <summary>
	/// Plays the hit sound after the shared handling.
	/// </summary>
	public override void enemyHurt(float damage, float currentHp, GameObject enemyObj, int type){
		base.enemyHurt(damage, currentHp, enemyObj, type);//common procedure
		ac.playOnce("AS");
	}
	
	public override void skillSound(){
		print("I am in GuideMode SS");
		ac.getAudioSource("PV").PlayOneShot(playerVocalSkill);
	}
	
	
	void FixedUpdate () {
		
	}
	
}

/*
 * Component on a weapon that is in a shop, lying on the ground, or held by the player. While not
 * held and not in a shop, FixedUpdate counts physics steps and after 750 of them removes the
 * weapon from Brain's drop pool and destroys it. While not held, a player in the Move state
 * standing in the trigger makes Brain.changeWeapon take this object. Once PackUpWeapon(true) marks
 * it as held, trigger contacts in the Attack state show hit effects and camera shake on enter and
 * deal damage on stay. WeaponInit and InitAttackSystem pass the weapon's animation names and
 * attack settings on to PlayerControl.
 */
using UnityEngine;

public class PlayerWeapon : MonoBehaviour {
	//Brain的载体
	public GameObject brain;
	
	//Brain的脚本
	public Brain bScript;
	
	//玩家的载体
	public GameObject playerContainer;
	
	//打击特效
	public GameObject hitEffect;
	
	//玩家的脚本
	public PlayerControl pcScript;
	
	//玩家的移动速度
	private float playerSpeed;
	
	//武器的伤害
	private int weaponDamage;
	
	//站立动画
	private string playerIdleAni;
	//走动动画
	private string playerWalkAni;
	//受伤动画
	private string playerHurtAni;
	//死亡动画
	private string playerDieAni;
	//技能动画
	private string playerSkillAni;
	//攻击动画
	private string[] playerAttackAnis;
	
	//是否是商店中的
	public bool isShop = true;
	
	//武器名字
	private string weaponName;
	//武器Id
	private string weaponId;
	//耐久度
	private int weaponDur;
	
	//是否被拿起
	private bool isInHand;
	
	//计数删减
	private int destroyCount;
	
	//设定站立动画
	private void SetPlayerIdleAni(string playerIdleAni){
		this.playerIdleAni = playerIdleAni;
	}
	
	//读取站立动画
	public string GetPlayerIdleAni(){
		return this.playerIdleAni;
	}
	
	//设定走动动画
	private void SetPlayerWalkAni(string playerWalkAni){
		this.playerWalkAni = playerWalkAni;
	}
	
	//读取走动动画 
	public string GetPlayerWalkAni(){
		return this.playerWalkAni;
	}
	
	//设定受伤动画
	private void SetPlayerHurtAni(string playerHurtAni){
		this.playerHurtAni = playerHurtAni;
	}
	
	//读取受伤动画
	public string GetPlayerHurtAni(){
		return this.playerHurtAni;
	}
	
	//设定死亡动画
	private void SetPlayerDieAni(string playerDieAni){
		this.playerDieAni = playerDieAni;
	}
	
	//读取死亡动画
	public string GetPlayerDieAni(){
		return this.playerDieAni;
	}
	
	//设定技能动画
	private void SetPlayerSkillAni(string playerSkillAni){
		this.playerSkillAni = playerSkillAni;
	}
	
	//读取技能动画
	public string GetPlayerSkillAni(){
		return this.playerSkillAni;
	}
		
	//设定攻击动画
	private void SetPlayerAtackAnis(string[] playerAtackAnis){
		this.playerAttackAnis = playerAtackAnis;
	}
	
	//读取攻击动画
	public string[] GetPlayerAtackAnis(){
		return this.playerAttackAnis;
	}
		
	//设定武器的伤害
	private void SetWeaponDamage(int weaponDamage){
		this.weaponDamage = weaponDamage;
	}
	
	//读取武器的伤害
	public int GetWeaponDamage(){
		return this.weaponDamage;
	}
	
	//设定武器名字
	private void SetWeaponName(string weaponName){
		this.weaponName = weaponName;
	}
	
	//读取武器名字
	public string GetWeaponName(){
		return this.weaponName;
	}
	
	//设定武器ID
	private void SetWeaponId(string id){
		weaponId = id;
	}
	
	//读取武器ID
	public string GetWeaponId(){
		return weaponId;
	}
	
	//设定武器耐久度
	private void SetWeaponDur(int dur){
		weaponDur = dur;
	}
	
	//读取武器耐久度
	public int GetWeaponDur(){
		return weaponDur;
	}
	
	//设定抓起
	private void SetIsInHand(bool isInHand){
		this.isInHand = isInHand;
	}
	
	//返回是否已经被抓起
	public bool GetIsInHand(){
		return isInHand;
	}
	// Use this for initialization
	void Start () {
				
	}
	
	//初始化动画
	public void WeaponInit(string playerWalkAni,string playerHurtAni,string playerDieAni,string[] playerAttackAnis,string playerIdleAni,Animation brainAnim){	
		// The model may have no Animation component yet; one is added before any clips are copied
		// onto it.
		if(pcScript.model.GetComponent("Animation") == null){
			pcScript.model.AddComponent("Animation");
		}
		
		SetPlayerIdleAni(playerIdleAni);
		SetPlayerWalkAni(playerWalkAni);
		SetPlayerHurtAni(playerHurtAni);
		SetPlayerDieAni(playerDieAni);
		SetPlayerAtackAnis(playerAttackAnis);
		
		pcScript.InitAnis(playerWalkAni,playerHurtAni,playerDieAni,playerAttackAnis,playerIdleAni);
		
		//添加动画剪辑
		pcScript.model.animation.AddClip(brainAnim.GetClip(playerWalkAni), playerWalkAni);
		pcScript.model.animation.AddClip(brainAnim.GetClip(playerHurtAni), playerHurtAni);
		pcScript.model.animation.AddClip(brainAnim.GetClip(playerDieAni), playerDieAni);
		pcScript.model.animation.AddClip(brainAnim.GetClip(playerIdleAni), playerIdleAni);
		
		for(int i = 0; i < playerAttackAnis.Length; i++){
			pcScript.model.animation.AddClip(brainAnim.GetClip(playerAttackAnis[i]), playerAttackAnis[i]);
			// Each attack clip plays at the player's attack rate; for example, a rate of 1.5 plays
			// the attack 1.5 times faster.
			pcScript.model.animation[playerAttackAnis[i]].speed = 	pcScript.GetAtkRate();
		}
		
		
	}
	
	//初始化武器攻击系统
	public void InitAttackSystem(int weaponDamage,bool[] isControlMovingInAttack,bool[] isMovingAttack,Vector2[] frameForAttackMove,Vector3[] attackMovementDir,float[] attackMovementSpeed,bool[] isAttackByFrame,Vector2[] frameForAttack,
        bool IsUseRangedWeapon,int[] attackType,bool[] bIsShake){
		pcScript.InitAttackSystem(weaponDamage, isControlMovingInAttack,isMovingAttack,frameForAttackMove,attackMovementDir,attackMovementSpeed,isAttackByFrame,frameForAttack,IsUseRangedWeapon,attackType, bIsShake);
	}
	
	//初始化武器的数据
	public void InitWeaponData(string weaponName,string weaponId,int weaponDur){
		SetWeaponName(weaponName);
		SetWeaponId(weaponId);
		SetWeaponDur(weaponDur);
	}
	
	//被捡起,Brain那边通知
	public void PackUpWeapon(bool isPack){
		SetIsInHand(isPack);
	}
	
	void FixedUpdate(){
		
		//掉地上存在的时间
		if(!GetIsInHand() && !isShop){
			// 15 × 50 = 750 physics steps, which is 15 seconds at a 0.02 s fixed timestep.
			if(destroyCount >= 15 * 50){
				//脚本删除,回收池要删除
				if(bScript != null){
					bScript.refreshDropWeaponPool(gameObject);	
					// Destroy waits for the end of the frame; a second physics step in this frame
					// must not hand the weapon in again.
					bScript = null;
				}
				Destroy(gameObject);
			}
			
			// destroyCount is private and is never reset here, so picking the weapon up pauses the
			// count, and a weapon dropped again resumes from where it stopped.
			destroyCount++;
		}
		
		
		
		
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// On enter, only the visuals are handled (hit effect and camera shake); damage is applied in
	/// OnTriggerStay.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
		//如果武器没捡起，返回
		if(!GetIsInHand()){
			return;
		}
		//判断当前武器状态
		switch(pcScript.GetState()){
		//待机状态
		case (int)PlayerControl.playerStateEnum.Move:
			break;
		//攻击状态
		case (int)PlayerControl.playerStateEnum.Attack:
			//攻击
			AttackBehaviorForTriggerEnter(other);
			break;
		//死亡
		case (int)PlayerControl.playerStateEnum.Die:
			break;
		//技能
		case (int)PlayerControl.playerStateEnum.Skill:
			break;
		}
	}
	
	void OnTriggerStay(Collider other) {
		
		//如果没拿起
		if(!GetIsInHand()){
			//判断碰到的物体是不是玩家，从而是否开始 捡起
			if(other.gameObject.CompareTag("Player") && pcScript.GetState() == (int)PlayerControl.playerStateEnum.Move){
				//获得Brain的脚本
				Brain br = brain.GetComponent<Brain>();
				//武器换用
				br.changeWeapon(gameObject);
			}
		}else{//拿起使用中，
			//判断当前武器状态
			switch(pcScript.GetState()){
			//待机状态
			case (int)PlayerControl.playerStateEnum.Move:
				break;
			//攻击状态
			case (int)PlayerControl.playerStateEnum.Attack:
				//攻击
				AttackBehaviorForTriggerStay(other);
				break;
			//死亡
			case (int)PlayerControl.playerStateEnum.Die:
				break;
			case (int)PlayerControl.playerStateEnum.Skill:
				break;
				
				
			}
		}
	}	
	
	//攻击的行为
	private void AttackBehaviorForTriggerEnter(Collider other) {
		//如果碰到的物体tag为：Enemy,并且EnemyControl脚本不为空
		if(other.gameObject.CompareTag("Enemy") && other.gameObject.GetComponent("EnemyControl") != null && !pcScript.GetIsUseRangedWeapon()){
			EnemyControl eScript = other.gameObject.GetComponent("EnemyControl") as EnemyControl;
			
			//死亡 和 BOSS 摇摆动作 不减少血
			if(eScript.GetState() == (int)EnemyControl.enemyStateEnum.Die || eScript.GetState() == (int)EnemyControl.enemyStateEnum.Fly){
				return;
			}
			
			Vector3 hitEffectPos = new Vector3();	
				
			// If the enemy is farther along z than the player, the effect goes at the point on the
			// enemy's bounds nearest the main camera, moved 20 units down; otherwise it goes 28
			// units above the enemy's pivot.
			if(other.transform.position.z > playerContainer.transform.position.z){
				hitEffectPos = other.ClosestPointOnBounds(Camera.main.transform.position) - Vector3.up * 20;	
			}else{
				hitEffectPos = new Vector3(other.transform.position.x,other.transform.position.y + 28,other.transform.position.z);	
			}
			
			if(hitEffect!=null){
				GameObject hitEffectObj = (GameObject)Instantiate(hitEffect, hitEffectPos, other.transform.rotation);
			}
			// GetHit() is read as 1-based: hit 1 reads index 0 of the shake flags, so it must be
			// at least 1 when this runs.
			if(pcScript.GetIsShake()[pcScript.GetHit()-1]) {
				CameraShake.Shake();
			}
		}
	}
	
	//攻击的行为
	private void AttackBehaviorForTriggerStay(Collider other) {
		
		//如果碰到的物体tag为：Enemy,并且EnemyControl脚本不为空
		if(other.gameObject.CompareTag("Enemy") && other.gameObject.GetComponent("EnemyControl") != null && !pcScript.GetIsUseRangedWeapon()){
			EnemyControl eScript = other.gameObject.GetComponent("EnemyControl") as EnemyControl;
			
			//死亡 和 BOSS 摇摆动作 不减少血
			if(eScript.GetState() == (int)EnemyControl.enemyStateEnum.Hurt || eScript.GetState() == (int)EnemyControl.enemyStateEnum.Die || eScript.GetState() == (int)EnemyControl.enemyStateEnum.Fly){
				return;
			}
			
			// Damage is the player's damage point plus the weapon damage; for example, 30 + 12 =
			// 42.
			eScript.Hurt(pcScript.GetAttackMode(), pcScript.GetDamagePoint() + pcScript.GetWeaponDamage(), 0);
		}
	}
}

/*
 * Drives one enemy as an integer state machine over enemyStateEnum values. Update first checks for
 * death and then runs the per-frame behavior of the current state, while FixedUpdate counts down
 * invulnerability and runs the timed parts of Move and Attack. Transitions go through ChangeState,
 * which sets physics constraints, stops the NavMeshAgent and starts the entry animation before it
 * stores the new state. Incoming hits arrive through Hurt, which lowers hp, picks Hurt, FullHurt
 * or Fly, and reports to the Brain script; the reaction states go back to Move when their
 * animation or timer ends. Nothing runs while GameStatus.isPause is set.
 */
using UnityEngine;
using System.Collections;

public class EnemyControl : MonoBehaviour {		

	/// <summary>
	/// EnemyWeapon compares GetState() with the raw ints, so they must not be renumbered.
	/// </summary>
	public enum enemyStateEnum
	{
		Move = 0,
        Attack=1,
        Hurt=2,
        Die=3,
        Fly=4,
        Idle=5,
        Patrol=6,
        Monitor=7,
		FullHurt=8
    };

	public GameObject brain;
	public Brain bScript;
    public NavMeshAgent eNav;
	public int weaponType;
			
	public GameObject player;
	public GameObject enemyModel;

	#region set得到副本装备

	/// <summary>
	/// Current state as an enemyStateEnum value. It starts at 0, which is Move, and only SetState
	/// changes it; ChangeState calls SetState as its last step.
	/// </summary>
	private int enemyState;	
	private int maxHp;
	private int hp;
	private int damagePoint;
	/// <summary>
	/// Invulnerability counter in fixed steps. CheckGodTime is true while it is above zero, and
	/// FixedUpdate lowers it by one per step: Start gives 50 steps, a normal or full hurt 30, and a
	/// knock-up 100.
	/// </summary>
	private int godTime;
	
	private Ray enemyViewRay;
	private RaycastHit enemyViewRayHit;	
	/// <summary>
	/// Starts at 25 so that the first fixed step in Move sets a destination at once; see
	/// MoveBehaviorForFixed.
	/// </summary>
	private int moveStepCount = 25;
	private Vector3 enemyViewDir;

	public bool isAttacking = false;
	
	private int setPointId;	
	/// <summary>
	/// Point that PatrolBehavior steers the enemy back to; set by init.
	/// </summary>
	private Vector3 backPoint;
	private bool isBackToPoint;
	
	/// <summary>
	/// Update frames left in Monitor before the switch to Patrol; ChangeState resets it to 300 on
	/// entry.
	/// </summary>
	private int monitorCount = 300;

	private int speed;	
	private bool isUseRangedWeapon;
	/// <summary>
	/// Length of the attack wind-up; AttackBehaviorForFixed multiplies it by 50 to get a count of
	/// fixed steps.
	/// </summary>
	private float ackRate;

	private string enemyIdleAni;
	private string enemyWalkAni;
	private string enemyHurtAni;
	private string enemyDieAni;
	private string enemyFlyAni;
	private string enemyAttackAni;
	private string enemyFullHurtAni;
		
	private float atkAniSpeed;
		
	public GameObject bulletPrefab;
		
	private bool isAttackByFrame;
	/// <summary>
	/// Window used by AttackForRangedWeapon when isAttackByFrame is set: x is the lower bound and y
	/// the upper bound, both compared against the attack clip's normalizedTime multiplied by the
	/// clip count.
	/// </summary>
	private Vector2 frameForAttack;
	private int hit;
	private bool isInitNav = true;
	#endregion

    #region 控制函数
		
	public void SetIsUseRangeWeapon(bool isUse)
	{
		SetIsUseRangedWeapon(isUse);
	}
	
	/// <summary>
	/// Stores the return point and enters Move directly through SetState, so none of ChangeState's
	/// entry steps run; status is not read.
	/// </summary>
	public void init(Vector3 backPoint, int status)
	{
		SetBackPoint(backPoint);
		SetState((int)enemyStateEnum.Move);
	}
	
	/// <summary>
	/// Copies the combat stats; speed and maxHp are only stored here and read back through their
	/// getters.
	/// </summary>
	public void initAttackSystem(int maxHp, int hp, float ackRate, float atkAniSpeed, int speed, int damage)
	{
		SetMaxHp(maxHp);
		SetHp(hp);
		SetAckRate(ackRate);
		SetAtkAniSpeed(atkAniSpeed);
		SetSpeed(speed);
		SetDamagePoint(damage);
	}

    #endregion

    /// <summary>
    /// Animation names come from GameData tables indexed by weaponType: entries 0, 1, 2, 3 and 5 of
    /// commondAniNames give walk, hurt, die, fly and full hurt, and the attack clip is the first
    /// entry of atkAniNames for that weapon.
    /// </summary>
    void Start()
    {
        string[] lib = GameData.commondAniNames[weaponType];
        SetEnemyWalkAni(lib[0]);
        SetEnemyAttackAni(GameData.atkAniNames[weaponType][0]);
        SetEnemyDieAni(lib[2]);
        SetEnemyHurtAni(lib[1]);
        SetEnemyFlyAni(lib[3]);
        SetEnemyFullHurtAni(lib[5]);
        SetGodTime(50);
        // The agent is enabled only after the transform has moved to the nearest NavMesh point
        // found within 200 units, so the agent starts from a spot on the mesh.
        eNav = gameObject.GetComponent<NavMeshAgent>();
        NavMeshHit hit;
        NavMesh.SamplePosition(gameObject.transform.position, out hit, 200, eNav.walkableMask);
        gameObject.transform.position = hit.position;
        eNav.enabled = true;
    }

    void Update () 
	{
		if(GameStatus.isPause == true)
			return;
		// Runs before the state switch, so hp at or below zero turns into Die on the same frame,
		// except in the states that CheckDie skips.
		CheckDie();
		switch(enemyState)
		{
			case (int)enemyStateEnum.Move:
				MoveBehavior();
				break;
			case (int)enemyStateEnum.Attack:
                AttackBehavior();
				break;
			case (int)enemyStateEnum.Hurt:
				HurtBehavior();
				break;
			case (int)enemyStateEnum.Die:
				DieBehavior();
				break;
			case (int)enemyStateEnum.Fly:
				FlyBehavior();
				break;
			case (int)enemyStateEnum.Idle:
				IdleBehavior();
				break;
			case (int)enemyStateEnum.Patrol:
				PatrolBehavior();
				break;
            case (int)enemyStateEnum.Monitor:
                MonitorBehavior();
                break;
			case (int)enemyStateEnum.FullHurt:
				FullHurtBehavior();
				break;
			default:
				break;
		}
		
    }
	
	void FixedUpdate()
	{
		if(GameStatus.isPause == true)
			return;
		// The invulnerability countdown runs on fixed steps rather than frames, and it pauses
		// along with the game.
		if(CheckGodTime())
			SetGodTime(GetGodTime() - 1);
			
		if(GetState() == (int)enemyStateEnum.Move)
			MoveBehaviorForFixed();
		else if(GetState() == (int)enemyStateEnum.Attack)
			AttackBehaviorForFixed();
	}

    #region 更新数据

	void SetState(int state)
	{
		enemyState = state;
	}
	
	public int GetState()
	{
		return enemyState;
	}
	
	void SetHp(int hp)
	{
		this.hp = hp;
	}
	
	public int GetHp()
	{
		return hp;
	}
	
	void SetDamagePoint(int point)
	{
		damagePoint = point;
	}
	
	public int GetDamagePoint()
	{
		return damagePoint;
	}
	
	void SetGodTime(int time)
	{
		godTime = time;
	}
	
	public int GetGodTime()
	{
		return godTime;
	}
	
	void SetSetPointId(int id)
	{
		setPointId = id;
	}
	
	public int GetSetPointId()
	{
		return setPointId;
	}
	
	void SetBackPoint(Vector3 point)
	{
		backPoint = point;
	}
	
	public Vector3 GetBackPoint()
	{
		return backPoint;
	}
	
	void SetIsBackToPoint(bool isBack)
	{
		isBackToPoint = isBack;
	}
	
	public bool GetIsBackToPoint()
	{
		return isBackToPoint;
	}
	
	void SetIsUseRangedWeapon(bool isUse)
	{
		isUseRangedWeapon = isUse;
	}
	
	public bool GetIsUseRangedWeapon()
	{
		return isUseRangedWeapon;
	}
		
	void SetEnemyIdleAni(string enemyIdleAni)
	{
		this.enemyIdleAni = enemyIdleAni;
	}
		
	public string GetEnemyIdleAni()
	{
		return enemyIdleAni;
	}
		
	void SetEnemyWalkAni(string enemyWalkAni)
	{
		this.enemyWalkAni = enemyWalkAni;
	}
		
	public string GetEnemyWalkAni()
	{
		return enemyWalkAni;
	}
		
	void SetEnemyHurtAni(string enemyHurtAni)
	{
		this.enemyHurtAni = enemyHurtAni;
	}
		
	public string GetEnemyHurtAni()
	{
		return enemyHurtAni;
	}
	
	void SetEnemyDieAni(string enemyDieAni)
	{
		this.enemyDieAni = enemyDieAni;
	}
	
	public string GetEnemyDieAni()
	{
		return enemyDieAni;
	}
	
	void SetEnemyFlyAni(string enemyFlyAni)
	{
		this.enemyFlyAni = enemyFlyAni;
	}
	
	public string GetEnemyFlyAni()
	{
		return enemyFlyAni;
	}
		
	void SetEnemyAttackAni(string enemyAttackAni)
	{
		this.enemyAttackAni = enemyAttackAni;
	}
		
	public string GetEnemyAttackAni()
	{
		return enemyAttackAni;
	}
	
	void SetEnemyFullHurtAni(string enemyFullHurtAni)
	{
		this.enemyFullHurtAni = enemyFullHurtAni;
	}
	
	public string GetEnemyFullHurtAn()
	{
		return enemyFullHurtAni;
	}
	
	void SetAckRate(float ackRate)
	{
		this.ackRate = ackRate;
	}
	
	public float GetAckRate()
	{
		return ackRate;
	}
		
	void SetFrameForAttack(Vector2 frame)
	{
		frameForAttack = frame;
	}
	
	public Vector2 GetFrameForAttack()
	{
		return frameForAttack;
	}
	
	void SetIsAttackByFrame(bool isAttackByFrame)
	{
		this.isAttackByFrame = isAttackByFrame;
	}
	
	public bool GetIsAttackByFrame()
	{
		return isAttackByFrame;
	}
	
	void SetHit(int hit)
	{
		this.hit = hit;
	}
	
	public int GetHit()
	{
		return hit;
	}
			
	bool IsCombo;
	int preState;
	
	void SetIsCombo(bool combo)
	{
		IsCombo = combo;
	}
	
	public bool GetIsCombo()
	{
		return IsCombo;
	}
		
	void SetMaxHp(int maxHp)
	{
		this.maxHp = maxHp;
	}
	
	public int GetMaxHp()
	{
		return maxHp;
	}
		
	void SetAtkAniSpeed(float atkAniSpeed)
	{
		this.atkAniSpeed = atkAniSpeed;
	}
	
	public float GetAtkAniSpeed()
	{
		return atkAniSpeed;
	}

	void SetSpeed(int speed)
	{
		this.speed = speed;
	}
	
	public int GetSpeed()
	{
		return speed;
	}
	
	void SetIsAttacking(bool isAttacking)
	{
		this.isAttacking = isAttacking;
	}
	
	public bool GetIsAttacking()
	{
		return isAttacking;
	}
	
	#endregion	
	
	/// <summary>
	/// Fixed steps counted since the enemy entered Attack. ChangeState resets it to 0 on each
	/// entry, and Combo resets it by going through ChangeState.
	/// </summary>
	int atkColdDown = 0;
	
	/// <summary>
	/// 设置敌人状态  
	/// </summary>
	/// <param name="state"></param> 状态参数
	public void ChangeState(int state)
    {
		// While isInitNav is false, no transition happens at all, Die included.
		if (!isInitNav)
			return;
        switch (state)
        {
            case (int)enemyStateEnum.Move://move 移动状态
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
				break;
            case (int)enemyStateEnum.Attack://attack  攻击状态
                // Attack, Hurt, Die and FullHurt all zero the velocity and stop the agent. They
                // also freeze Y, so the body holds its height while the animation plays.
                rigidbody.velocity = Vector3.zero;
                eNav.Stop();
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation
                                                        | RigidbodyConstraints.FreezePositionY;

                atkColdDown = 0;//攻击延迟时间归零
                // Clearing isShooted lets AttackForRangedWeapon fire once more in this attack.
                if (GetIsUseRangedWeapon())
                    isShooted = false;
                preState = GetState();

                break;
            case (int)enemyStateEnum.Hurt://hurt  受伤状态
                rigidbody.velocity = Vector3.zero;
                eNav.Stop();
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation
                                                        | RigidbodyConstraints.FreezePositionY;

                enemyModel.animation.Play(enemyHurtAni);//播放受伤动画 
                enemyModel.animation.wrapMode = WrapMode.Once;
                break;
            case (int)enemyStateEnum.Die://die 死亡状态
                rigidbody.velocity = Vector3.zero;
                eNav.Stop();
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation
                                                        | RigidbodyConstraints.FreezePositionY;

                enemyModel.animation.Play(enemyDieAni);//播放死亡动画 
                enemyModel.animation.wrapMode = WrapMode.Once;
                // This is the only place the Brain is told of the death, once per entry into Die;
                // DieBehavior destroys the object later.
                bScript.enemyDie(this.gameObject);//调用Brain的enemyDie函数 
                break;
            case (int)enemyStateEnum.Fly://fly 被击飞状态
                rigidbody.velocity = Vector3.zero;
                eNav.Stop();
                // Clearing isFlying lets the next FlyBehavior call start the Flying coroutine,
                // which puts the enemy back in Move after one second.
                isFlying = false;
                enemyModel.animation.wrapMode = WrapMode.Once;
                enemyModel.animation.Play(enemyFlyAni);//播放被击飞动画 

                // Only rotation is frozen, so the upward force can lift the body.
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
                rigidbody.AddForce(Vector3.up * 15000);
                break;
            case (int)enemyStateEnum.Idle://idle  空闲状态
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
                break;
            case (int)enemyStateEnum.Patrol://patrol  巡逻状态
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
                // Entering Patrol always restarts the walk back to backPoint.
                isBackToPoint = true;//判断是否返回原点
                break;
            case (int)enemyStateEnum.Monitor://monitor 监视状态
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
                monitorCount = 300;
                break;
            case (int)enemyStateEnum.FullHurt://全身受伤
                rigidbody.velocity = Vector3.zero;
                eNav.Stop();
                rigidbody.constraints = RigidbodyConstraints.FreezeRotation
                                                        | RigidbodyConstraints.FreezePositionY;

                enemyModel.animation.Play(enemyFullHurtAni);//播放全身受伤动画 
                enemyModel.animation.wrapMode = WrapMode.Once;
                Debug.Log(enemyFullHurtAni);
                break;
        }
        // The new state is stored after the entry steps, so code above that calls GetState, such
        // as the preState copy, still sees the old state.
        SetState(state);//设置敌人状态 
    }
	
	/// <summary>
	/// Example: hp 100 and damage 30 leave hp 70, give 30 steps of invulnerability and enter Hurt.
	/// With damage of 100 or more, CheckDie enters Die instead and Hurt is skipped.
	/// </summary>
	public void Damage(int damage)
	{
		SetHp(hp - damage);
		SetGodTime(30);
		if(!CheckDie())
		ChangeState((int)enemyStateEnum.Hurt);//check attack way and use relevant animation
	}
	
	public void FullDamage(int damage)
	{
		SetHp(hp - damage);
		SetGodTime(30);
		if(!CheckDie())
		ChangeState((int)enemyStateEnum.FullHurt);//check attack way and use relevant animation
	}
	
    /// <summary>
    /// 击飞伤害
    /// </summary>
    /// <param name="hp"></param>
	public void Hit(int hp)
	{
		// Unlike Damage, it does not check for death. If hp is at or below zero, Update's CheckDie
		// enters Die only after the Flying coroutine has put the enemy back in Move.
		SetHp(this.hp - hp);
		SetGodTime(100);
		ChangeState((int)enemyStateEnum.Fly);//check attack way and use relevant animation
	}
	
	public void Hurt(int attackMode, int damage, int type)
	{
		if (!isInitNav)
			return;
		// A hit is ignored when damage is negative, while a reaction or death is in progress, and
		// while the enemy is invulnerable, so a second hit cannot land within the godTime window.
		if(damage < 0 || GetState() == (int)enemyStateEnum.Fly 
		              || GetState() == (int)enemyStateEnum.Die 
		              || GetState() == (int)enemyStateEnum.Hurt
		              || GetState() == (int)enemyStateEnum.FullHurt
		              || CheckGodTime())
			return;
		// Mode 0 is a normal hurt, 2 a full-body hurt and 1 a knock-up. Any other mode changes
		// nothing here but is still reported below.
		switch(attackMode)
		{
			case 0:
				Damage(damage);
				break;
			case 2:
				FullDamage(damage);
				break;
			case 1:
				Hit(damage);
				break;
			default:
				break;
		}
		// The Brain receives the damage as passed in and the hp that remains after it.
		bScript.enemyHurt(damage, GetHp(), this.gameObject, type);
	}
	
	void InitHit()
	{
		SetHit(1);
	}
	
	void NextHit()
	{
	}
	
	/// <summary>
	/// ChangeState to Attack resets atkColdDown, so a combo restarts the whole wind-up and attack
	/// cycle.
	/// </summary>
	void Combo()
	{
        NextHit();
        ChangeState((int)enemyStateEnum.Attack);
        SetIsCombo(false);
	}
	
	bool CheckGodTime()
	{
		if(GetGodTime() > 0)
			return true;
		return false;
	}
	
    /// <summary>
    /// 判断敌人是否死亡
    /// </summary>
    /// <returns></returns>
	bool CheckDie()
	{
        // In Die, Hurt and Fly, hp is not checked and the method returns false; a death from a hit
        // in those states waits until the enemy leaves them.
        if (GetState() == (int)enemyStateEnum.Die ||
            GetState() == (int)enemyStateEnum.Hurt ||
            GetState() == (int)enemyStateEnum.Fly)
        {
            return false;
        }
		if(GetHp() <= 0)
		{
            ChangeState((int)enemyStateEnum.Die);
            return true;
		}
        return false;
	}

    /// <summary>
    /// 判断前方视线射线是否命中指定tag的物体
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
	bool checkViewRayHitByTag(string tag, int distance)
	{
        // The ray starts at the pivot and follows the facing. Only the first collider it hits is
        // tested, so an untagged object in front hides a tagged one behind it. The hit stays in
        // enemyViewRayHit, where PatrolBehavior reads its distance.
        enemyViewRay.origin = this.transform.position;
        enemyViewRay.direction = this.transform.forward;
		if(Physics.Raycast(enemyViewRay, out enemyViewRayHit, distance))
		{
			if(enemyViewRayHit.collider.CompareTag(tag))
			{
				return true;
			}
		}
		return false;
	}
	
	void MoveBehavior()
	{
		if(isInitNav)
		{
			// The target keeps this enemy's own y, so LookAt turns the enemy only around the
			// vertical axis.
			enemyViewDir = new Vector3(player.transform.position.x, 
			                           this.transform.position.y, 
			                           player.transform.position.z);
			this.transform.LookAt(enemyViewDir);
		}
		else
		{
			rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
		}
		if(enemyModel.animation != null)
		enemyModel.animation.Play(enemyWalkAni);
	}
	
	void MoveBehaviorForFixed()
	{
            // Re-paths every 26 fixed steps. At 25 it sets the destination and resets the counter
            // to 0, then counts from 0 back up to 25 over the next 25 steps.
            if (moveStepCount == 25)
            {
				if(isInitNav)
                eNav.SetDestination(player.gameObject.transform.position);
                moveStepCount = 0;//移动运算归零。
            }
            else
            {
                moveStepCount++;
            }
	}
	
	void AttackBehavior()
	{
	}
	
	bool isShooted;
	
	/// <summary>
	/// Fires at most one bullet per entry into Attack, because isShooted blocks later calls until
	/// ChangeState clears it. When attacks are frame-gated, nothing fires while the animation
	/// position lies outside frameForAttack.
	/// </summary>
	void AttackForRangedWeapon()
	{
		if(GetIsAttackByFrame())
		{
			if(GetFrameForAttack()[0] > enemyModel.animation[enemyAttackAni].normalizedTime * enemyModel.animation.GetClipCount()
				|| GetFrameForAttack()[1] < enemyModel.animation[enemyAttackAni].normalizedTime * enemyModel.animation.GetClipCount())
				return;
		}
        if (isShooted)         
            return;
		// The bullet spawns at a child transform found by a fixed path under enemyModel and takes
		// the enemy's rotation; initBullet receives the damage point.
		Transform weaponPoint = enemyModel.transform.FindChild("Bip01/Right Hand Weap/MDL_WEAP_SanDanQiang/EFF_Weap_01");
        GameObject bullet = Instantiate(bulletPrefab, weaponPoint.position, gameObject.transform.rotation) as GameObject;
		Bullet bulletScript = bullet.GetComponent("Bullet") as Bullet;
        bulletScript.initBullet(false, GetDamagePoint());
		isShooted = true;
	}

	void AttackBehaviorForFixed()
	{
		// Three phases, set by comparing atkColdDown with ackRate * 50. Example: ackRate 1.5 gives
		// 75, so steps 0 to 74 face the player and walk, step 75 starts the attack clip once, and
		// from step 76 on the enemy waits for the clip to end, firing if ranged, then goes back to
		// Move.
		if(atkColdDown == GetAckRate() * 50)
        {			
            enemyModel.animation.Play(enemyAttackAni, PlayMode.StopAll);
            enemyModel.animation.wrapMode = WrapMode.Once;

            SetIsAttacking(true);
            atkColdDown ++;
		}
		else if(atkColdDown < GetAckRate() * 50)
        {
			enemyViewDir = new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z);
			this.transform.LookAt(enemyViewDir);
			enemyModel.animation.Play(GetEnemyWalkAni());
			enemyModel.animation.wrapMode = WrapMode.Once;
            atkColdDown ++;
		}
		else
		{
			if(GetIsUseRangedWeapon())
			{
				AttackForRangedWeapon();
			}
            if (!enemyModel.animation.IsPlaying(enemyAttackAni))
            {
				SetIsAttacking(false);
                ChangeState((int)enemyStateEnum.Move);
            }
            else if (GetIsCombo())
            {
                Combo();
            }
        }
    }
	
	void DieBehavior()
	{		
		// Destruction waits for the death clip to finish, then happens half a second later.
		if(!enemyModel.animation.IsPlaying(enemyDieAni))
		{
			Destroy(this.gameObject, 0.5f);
		}
	}
	
	void IdleBehavior()
	{
		// The enemy stays idle only while the forward ray within 100 units hits something tagged
		// Enemy; otherwise it switches to Move.
		if(!checkViewRayHitByTag("Enemy", 100))
		{
            ChangeState((int)enemyStateEnum.Move);
		}
		enemyViewDir = new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z);
		this.transform.LookAt(enemyViewDir);		
		if(enemyModel.animation != null)		
			enemyModel.animation.Play(enemyWalkAni);
	}
	
	void FlyBehavior()
	{
		// While airborne, each frame pushes the body away from the player with force 600 and down
		// with force 250.
		Vector3 tempVol = this.transform.position - player.transform.position;
		rigidbody.AddForceAtPosition(tempVol.normalized * 600, player.transform.position);
		rigidbody.AddForce(Vector3.down * 250);		
		if(!isFlying)
		StartCoroutine(Flying());
	}
	
	bool isFlying;
	
	/// <summary>
	/// Puts the enemy back in Move one second after the knock-up starts; isFlying keeps FlyBehavior
	/// from starting the coroutine twice.
	/// </summary>
	IEnumerator Flying()
	{
		isFlying = true;
		yield return new WaitForSeconds(1f);
        ChangeState((int)enemyStateEnum.Move);
	}
	
	/// <summary>
	/// Both hurt states end as soon as their clip stops playing, and both go back to Move.
	/// </summary>
	void HurtBehavior()
	{
		if(!enemyModel.animation.IsPlaying(enemyHurtAni))
		{
            ChangeState((int)enemyStateEnum.Move);
		}
	}
	
    /// <summary>
    /// 返回原点运算
    /// </summary>
	void PatrolBehavior()
	{
		// While returning: a Wall within 80 units ahead makes the enemy back off if it is closer
		// than 50, and also slide sideways, to the right when its yaw is above 90 and up to 180
		// degrees and to the left otherwise. With no wall ahead, it faces backPoint and is pushed
		// toward it.
		if(isBackToPoint)
		{
			if(checkViewRayHitByTag("Wall", 80))
			{
				if(enemyViewRayHit.distance < 50)
				{
					rigidbody.AddRelativeForce(Vector3.back * 200);
				}				
				if(rigidbody.rotation.eulerAngles.y > 90 && rigidbody.rotation.eulerAngles.y <= 180)
					rigidbody.AddRelativeForce(Vector3.right * 200);
				else
					rigidbody.AddRelativeForce(Vector3.left * 200);
			}
			else
			{				
				this.transform.LookAt(backPoint);	
				Vector3 tempVol = backPoint - this.transform.position;
				rigidbody.AddForceAtPosition(tempVol.normalized * 250, backPoint);
			}
			// Within 20 units of backPoint the return ends and the spin is stopped; the walk clip
			// keeps playing.
			if(Vector3.Distance(this.transform.position, backPoint) <= 20)
			{
				isBackToPoint = false;
				rigidbody.angularVelocity = Vector3.zero;
			}
		}
		
		if(enemyModel.animation != null)
		enemyModel.animation.Play(enemyWalkAni);
	}
	
    /// <summary>
    /// 监控玩家运算
    /// </summary>
	void MonitorBehavior()
	{
		enemyViewDir = new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z);
		this.transform.LookAt(enemyViewDir);
		// Counts Update frames, so Monitor lasts 300 frames rather than a fixed time.
		monitorCount --;
		if(monitorCount == 0)
			ChangeState((int)enemyStateEnum.Patrol);
	}
	
	void FullHurtBehavior()
	{
		if(!enemyModel.animation.IsPlaying(enemyFullHurtAni))
		{
            ChangeState((int)enemyStateEnum.Move);
		}
	}
}

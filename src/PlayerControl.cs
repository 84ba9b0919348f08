using UnityEngine;

/// <summary>
/// The hero, on the GameObject "PlayerContainer" (tag "Player") whose child is the model. It walks
/// with the on-screen joystick "stick", attacks with the button "attack" in the combo of the weapon
/// in hand, and casts the super skill with the button "super". Speeds are distances per fixed
/// step, as the brains' attack tables give them.
/// </summary>
public class PlayerControl : MonoBehaviour {

	public enum playerStateEnum
	{
		Move = 0,
		Attack = 1,
		Die = 2,
		Skill = 3,
		Hurt = 4
	};

	public Brain brain;
	public GameObject model;
	public GameObject bulletPrefab;
	public GameObject WalkEff;

	private const string STICK = "stick";
	private const string ATTACK_BUTTON = "attack";
	private const string SUPER_BUTTON = "super";

	/// <summary>
	/// Fixed steps of invulnerability after a hit, 1 second at the default 0.02 s step.
	/// </summary>
	private const int HURT_GOD_TIME = 50;

	private int playerState;
	private int hp;
	private int maxHp;
	private float hpRecovery;
	private float recoveryTime;
	private float speed;
	private int damagePoint;
	private float atkRate;
	private float skillCoefficient;
	private int godTime;

	private string playerIdleAni;
	private string playerWalkAni;
	private string playerHurtAni;
	private string playerDieAni;
	private string[] playerAttackAnis;
	private string playerSkillAni;

	private int weaponDamage;
	private bool[] isControlMovingInAttack;
	private bool[] isMovingAttack;
	private Vector2[] frameForAttackMove;
	private Vector3[] attackMovementDir;
	private float[] attackMovementSpeed;
	private bool[] isAttackByFrame;
	private Vector2[] frameForAttack;
	private bool isUseRangedWeapon;
	private int[] attackType;
	private bool[] isShake;

	private int hit;
	private bool isCombo;
	private bool isShooted;
	private Vector3 moveDir;
	private SkillControl skillControl;

	#region 初始化

	public void initCloth(string clothName, string clothID, int hp, int maxHp, int speed, int atk, float atkRate, int skill, float skillCoefficient, string defaultWeaponID)
	{
		// Name, skill and default weapon are the brain's business; the hero keeps the numbers it
		// fights and heals with.
		this.hp = hp;
		this.maxHp = maxHp;
		hpRecovery = GameData.clothes[clothID].clothHpRecovery;
		this.speed = speed;
		damagePoint = atk;
		this.atkRate = atkRate;
		this.skillCoefficient = skillCoefficient;
	}

	public void InitSkillAni(string skillAniName)
	{
		playerSkillAni = skillAniName;
	}

	public void InitAnis(string walkAni, string hurtAni, string dieAni, string[] attackAnis, string idleAni)
	{
		playerWalkAni = walkAni;
		playerHurtAni = hurtAni;
		playerDieAni = dieAni;
		playerAttackAnis = attackAnis;
		playerIdleAni = idleAni;
	}

	/// <summary>
	/// One entry per combo step in every array.
	/// </summary>
	public void InitAttackSystem(int weaponDamage, bool[] isControlMovingInAttack, bool[] isMovingAttack, Vector2[] frameForAttackMove, Vector3[] attackMovementDir, float[] attackMovementSpeed, bool[] isAttackByFrame, Vector2[] frameForAttack, bool isUseRangedWeapon, int[] attackType, bool[] isShake)
	{
		this.weaponDamage = weaponDamage;
		this.isControlMovingInAttack = isControlMovingInAttack;
		this.isMovingAttack = isMovingAttack;
		this.frameForAttackMove = frameForAttackMove;
		this.attackMovementDir = attackMovementDir;
		this.attackMovementSpeed = attackMovementSpeed;
		this.isAttackByFrame = isAttackByFrame;
		this.frameForAttack = frameForAttack;
		this.isUseRangedWeapon = isUseRangedWeapon;
		this.attackType = attackType;
		this.isShake = isShake;
	}

	public void InitHit()
	{
		hit = 1;
	}

	#endregion

	#region 数据

	public int GetState()
	{
		return playerState;
	}

	public int GetHp()
	{
		return hp;
	}

	public void editPlayerHp(int hp)
	{
		this.hp = System.Math.Min(hp, maxHp);
	}

	public float GetSpeed()
	{
		return speed;
	}

	public void editSpeed(float speed)
	{
		this.speed = speed;
	}

	public int GetDamagePoint()
	{
		return damagePoint;
	}

	public void editAtk(int atk)
	{
		damagePoint = atk;
	}

	public void editGodTime(int time)
	{
		godTime = time;
	}

	public float GetAtkRate()
	{
		return atkRate;
	}

	public float GetSkillCoefficient()
	{
		return skillCoefficient;
	}

	public string GetPlayerSkillAni()
	{
		return playerSkillAni;
	}

	public int GetWeaponDamage()
	{
		return weaponDamage;
	}

	public bool GetIsUseRangedWeapon()
	{
		return isUseRangedWeapon;
	}

	/// <summary>
	/// The combo step, counted from 1.
	/// </summary>
	public int GetHit()
	{
		return hit;
	}

	public bool[] GetIsShake()
	{
		return isShake;
	}

	/// <summary>
	/// The EnemyControl.Hurt mode of the current step: 0 hit, 1 knock-up, 2 full-body hit.
	/// </summary>
	public int GetAttackMode()
	{
		return attackType[hit - 1];
	}

	#endregion

	void Start()
	{
		skillControl = gameObject.GetComponent("SkillControl") as SkillControl;
		InitHit();
	}

	void Update()
	{
		if(GameStatus.isPause)
			return;
		Recover();
		switch(playerState)
		{
			case (int)playerStateEnum.Move:
				MoveBehavior();
				break;
			case (int)playerStateEnum.Attack:
				AttackBehavior();
				break;
			case (int)playerStateEnum.Skill:
				SkillBehavior();
				break;
			case (int)playerStateEnum.Hurt:
				HurtBehavior();
				break;
		}
	}

	void FixedUpdate()
	{
		if(GameStatus.isPause)
			return;
		// Invulnerability counts down in fixed steps, like the brains' editGodTime arguments.
		if(godTime > 0)
			godTime--;
		if(playerState == (int)playerStateEnum.Move)
			transform.Translate(moveDir * speed, Space.World);
		else if(playerState == (int)playerStateEnum.Attack)
			AttackMoveForFixed();
	}

	/// <summary>
	/// Leaving the attack ends the combo, and leaving the super skill shows the weapon again.
	/// </summary>
	void ChangeState(int state)
	{
		moveDir = Vector3.zero;
		if(state != (int)playerStateEnum.Attack)
			InitHit();
		if(playerState == (int)playerStateEnum.Skill && state != (int)playerStateEnum.Skill)
			brain.setWeaponEnable(true);
		playerState = state;
		switch(state)
		{
			case (int)playerStateEnum.Attack://attack 攻击
				isCombo = false;
				isShooted = false;
				SetWalkEff(false);
				model.animation.Play(playerAttackAnis[hit - 1], PlayMode.StopAll);
				model.animation.wrapMode = WrapMode.Once;
				brain.showTail();
				brain.showAttEffect(hit - 1);
				break;
			case (int)playerStateEnum.Die://die 死亡
				SetWalkEff(false);
				model.animation.Play(playerDieAni, PlayMode.StopAll);
				model.animation.wrapMode = WrapMode.Once;
				// The brain is told once, at the switch to Die; Hurt ignores a dead hero.
				brain.playerDie();
				break;
			case (int)playerStateEnum.Skill://super skill 大招
				SetWalkEff(false);
				model.animation.Play(playerSkillAni, PlayMode.StopAll);
				model.animation.wrapMode = WrapMode.Once;
				brain.setWeaponEnable(false);
				break;
			case (int)playerStateEnum.Hurt://hurt 受伤
				SetWalkEff(false);
				model.animation.Play(playerHurtAni, PlayMode.StopAll);
				model.animation.wrapMode = WrapMode.Once;
				break;
		}
	}

	/// <summary>
	/// Enemy swings call this on every physics step while they overlap the hero, so the god time
	/// a hit starts keeps one swing from hurting twice.
	/// </summary>
	public void Hurt(int damage)
	{
		if(playerState == (int)playerStateEnum.Die || godTime > 0)
			return;
		hp -= damage;
		godTime = HURT_GOD_TIME;
		// Before the death check: until the guide is passed, the brain sets HP back to full here.
		brain.playerHurt(damage);
		if(hp <= 0)
			ChangeState((int)playerStateEnum.Die);
		else if(playerState != (int)playerStateEnum.Skill)
			ChangeState((int)playerStateEnum.Hurt);
	}

	/// <summary>
	/// The brain restores the stats with initCloth first.
	/// </summary>
	public void reborn()
	{
		ChangeState((int)playerStateEnum.Move);
	}

	/// <summary>
	/// A living hero below its maximum regains the outfit's clothHpRecovery each second, and the
	/// brain raises the HUD bars by the same.
	/// </summary>
	void Recover()
	{
		if(playerState == (int)playerStateEnum.Die || hp >= maxHp)
		{
			recoveryTime = 0;
			return;
		}
		recoveryTime += Time.deltaTime;
		if(recoveryTime < 1)
			return;
		recoveryTime -= 1;
		int gain = System.Math.Min((int)hpRecovery, maxHp - hp);
		hp += gain;
		brain.playerReserve(gain);
	}

	void MoveBehavior()
	{
		if(CheckSuperSkill())
			return;
		if(IsPressed(ATTACK_BUTTON))
		{
			ChangeState((int)playerStateEnum.Attack);
			return;
		}
		if(ReadStick(out moveDir))
		{
			transform.LookAt(transform.position + moveDir);
			model.animation.Play(playerWalkAni);
			SetWalkEff(true);
		}
		else
		{
			model.animation.Play(playerIdleAni);
			SetWalkEff(false);
		}
	}

	/// <summary>
	/// A press while a step plays chains the next step once the clip ends; after the last step,
	/// or without a press, the combo starts again from step 1.
	/// </summary>
	void AttackBehavior()
	{
		if(CheckSuperSkill())
			return;
		if(IsPressed(ATTACK_BUTTON))
			isCombo = true;
		if(isUseRangedWeapon && !isShooted && (!isAttackByFrame[hit - 1] || IsInFrames(frameForAttack[hit - 1])))
			Shoot();
		if(!model.animation.IsPlaying(playerAttackAnis[hit - 1]))
		{
			if(isCombo && hit < playerAttackAnis.Length)
			{
				hit++;
				ChangeState((int)playerStateEnum.Attack);
			}
			else
			{
				ChangeState((int)playerStateEnum.Move);
			}
		}
	}

	/// <summary>
	/// The step moves the hero only while its clip is inside its frame window; where the table
	/// allows it, the stick turns the hero during the move.
	/// </summary>
	void AttackMoveForFixed()
	{
		int i = hit - 1;
		if(!isMovingAttack[i] || !IsInFrames(frameForAttackMove[i]))
			return;
		Vector3 dir;
		if(isControlMovingInAttack[i] && ReadStick(out dir))
			transform.LookAt(transform.position + dir);
		transform.Translate(attackMovementDir[i] * attackMovementSpeed[i], Space.Self);
	}

	/// <summary>
	/// Frames are counted as EnemyControl and the Skill scripts count them: normalizedTime times
	/// the model's clip count.
	/// </summary>
	bool IsInFrames(Vector2 frames)
	{
		float frame = model.animation[playerAttackAnis[hit - 1]].normalizedTime * model.animation.GetClipCount();
		return frame >= frames[0] && frame <= frames[1];
	}

	/// <summary>
	/// One bullet a step, from the right hand, aimed at the nearest enemy when there is one.
	/// </summary>
	void Shoot()
	{
		if(Brain.enemyCount > 0)
		{
			Vector3 target = brain.getClosestEnemy();
			transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
		}
		Transform weaponPoint = model.transform.FindChild("Bip01/Right Hand Weap");
		GameObject bullet = Instantiate(bulletPrefab, weaponPoint.position, transform.rotation) as GameObject;
		Bullet bulletScript = bullet.GetComponent("Bullet") as Bullet;
		bulletScript.initBullet(true, GetDamagePoint() + GetWeaponDamage());
		isShooted = true;
	}

	/// <summary>
	/// useSuperSkill spends 3 points of the meter only when it casts, so a fuller meter afterwards
	/// means it did not.
	/// </summary>
	bool CheckSuperSkill()
	{
		if(!IsPressed(SUPER_BUTTON))
			return false;
		float superHp = Brain.curSuperHp;
		skillControl.useSuperSkill();
		if(Brain.curSuperHp >= superHp)
			return false;
		ChangeState((int)playerStateEnum.Skill);
		return true;
	}

	void SkillBehavior()
	{
		if(!model.animation.IsPlaying(playerSkillAni))
			ChangeState((int)playerStateEnum.Move);
	}

	void HurtBehavior()
	{
		if(!model.animation.IsPlaying(playerHurtAni))
			ChangeState((int)playerStateEnum.Move);
	}

	/// <summary>
	/// The stick's x runs along world x and its y along world z, as the camera looks down +z.
	/// </summary>
	bool ReadStick(out Vector3 dir)
	{
		dir = Vector3.zero;
		VCAnalogJoystickBase stick = VCAnalogJoystickBase.GetInstance(STICK);
		if(stick == null || (stick.AxisX == 0 && stick.AxisY == 0))
			return false;
		dir = new Vector3(stick.AxisX, 0, stick.AxisY).normalized;
		return true;
	}

	bool IsPressed(string buttonName)
	{
		VCButtonBase button = VCButtonBase.GetInstance(buttonName);
		return button != null && button.Pressed;
	}

	void SetWalkEff(bool isWalking)
	{
		// The guide's brain makes no walk effect.
		if(WalkEff != null)
			WalkEff.SetActive(isWalking);
	}
}

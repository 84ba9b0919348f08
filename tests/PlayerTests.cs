using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The hero (PlayerControl) on a live story stage that BattleKit builds and StoryBrain's
// createPlayer equips: cloth00 with its default spear wp00.
public class PlayerTests
{
	// An enemy bullet reaching the hero, as the engine reports the trigger.
	internal static void Shoot(StoryBrain brain, int damage)
	{
		Bullet bullet = ((GameObject)Object.Instantiate(brain.bullet)).GetComponent<Bullet>();
		bullet.initBullet(false, damage);
		Host.Send(bullet, "OnTriggerEnter", BattleKit.Hero().collider);
	}

	// The HUD's health bar i (1 to 3), which the brain puts under HpNull i.
	internal static UIProgressBar HpBar(int i)
	{
		return GameObject.Find("HpNull" + i).transform.GetChild(0).GetComponent<UIProgressBar>();
	}

	[Fact]
	public void TheStickWalksTheHeroItsWayAtItsSpeedWithTheWalkEffectOn()
	{
		BattleKit.LiveStory();
		PlayerControl hero = BattleKit.Hero();
		string[] clips = GameData.commondAniNames[GameData.weapons[Brain.currentCharacter.weaponID].weaponType];
		VCAnalogJoystickBase stick = VCAnalogJoystickBase.GetInstance("stick");

		stick.AxisY = -1;
		Host.Frame(0.02f);
		Vector3 start = hero.transform.position;
		// One fixed step a frame: speed units each.
		Host.Run(0.2f, 0.02f);

		Assert.Equal(start + new Vector3(0, 0, -10 * hero.GetSpeed()), hero.transform.position);
		Assert.True(new Vector3(0, 0, -1) == hero.transform.forward);
		Assert.True(hero.WalkEff.activeSelf);
		Assert.True(hero.model.animation.IsPlaying(clips[0]));

		stick.AxisY = 0;
		Host.Frame(0.02f);
		Vector3 stop = hero.transform.position;
		Host.Run(0.2f, 0.02f);

		Assert.Equal(stop, hero.transform.position);
		Assert.False(hero.WalkEff.activeSelf);
		Assert.True(hero.model.animation.IsPlaying(clips[4]));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AnAttackStepHurtsTheEnemyInReachAndAPressDuringItChainsTheNextStep()
	{
		StoryBrain brain = BattleKit.LiveStory();
		Host.Run(2);
		EnemyControl enemy = BattleKit.Enemies(brain)[0].GetComponent<EnemyControl>();
		// Past the enemy's spawn invulnerability.
		Host.Run(1.1f);
		PlayerControl hero = BattleKit.Hero();
		hero.transform.position = enemy.transform.position + new Vector3(0, 0, -20);
		VCButtonBase attack = VCButtonBase.GetInstance("attack");
		int hp = enemy.GetHp();

		attack.Pressed = true;
		Host.Frame();
		attack.Pressed = false;
		Assert.Equal(1, hero.GetState());
		Assert.Equal(1, hero.GetHit());
		// The weapon in hand overlaps the enemy while the step plays.
		PlayerWeapon weapon = brain.w.GetComponent<PlayerWeapon>();
		Host.Send(weapon, "OnTriggerEnter", enemy.collider);
		Host.Send(weapon, "OnTriggerStay", enemy.collider);

		// The spear's first step is a full-body hit (mode 2) of the hero's attack plus the weapon's.
		Assert.Equal(hp - (hero.GetDamagePoint() + hero.GetWeaponDamage()), enemy.GetHp());
		Assert.Equal((int)EnemyControl.enemyStateEnum.FullHurt, enemy.GetState());

		attack.Pressed = true;
		Host.Frame();
		attack.Pressed = false;
		Host.Run(0.4f);
		Assert.Equal(2, hero.GetHit());
		Assert.Equal(1, hero.GetState());

		// Without another press the combo ends with its step and starts again from 1.
		Host.Run(0.4f);
		Assert.Equal(0, hero.GetState());
		Assert.Equal(1, hero.GetHit());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AHitCostsHpOnceInItsGodTimeALethalOneAsksForARevivalAndRebornRestoresTheHero()
	{
		StoryBrain brain = BattleKit.LiveStory();
		PlayerControl hero = BattleKit.Hero();
		brain.gameDataUpdate.Revive_Kuang = RevivePanel();
		new GameObject("UIEvents").AddComponent<GameUIEvents>();
		Host.Frame();
		int full = hero.GetHp();
		UIProgressBar lastBar = HpBar(3);

		Shoot(brain, 30);
		Assert.Equal(full - 30, hero.GetHp());
		Assert.Equal(4, hero.GetState());
		// The brain took it off the HUD's last third.
		float bar = lastBar.Value;
		Assert.Equal(1 - 30 / (full / 3f), bar, 3);

		Shoot(brain, 30);
		Assert.Equal(full - 30, hero.GetHp());
		Assert.Equal(bar, lastBar.Value);

		Host.Run(1.1f);
		Assert.Equal(0, hero.GetState());
		Shoot(brain, hero.GetHp());

		Assert.Equal(2, hero.GetState());
		Assert.True(GameStatus.isPause);
		GameObject revive = GameObject.Find("Revive_Kuang(Clone)");
		Assert.NotNull(revive);

		// On Android with a network, the first button asks the partner server, which offers no
		// game here, so the hero revives.
		Application.platform = RuntimePlatform.Android;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		revive.transform.FindChild("Revive_DiTu/Revive_Btn1").GetComponent<UIButton>().Click();
		Host.Run(0.1f);

		Assert.Equal(full, hero.GetHp());
		for (int i = 1; i <= 3; i++)
			Assert.Equal(1, HpBar(i).Value);
		Assert.Equal(0, hero.GetState());
		Assert.False(GameStatus.isPause);
		Shoot(brain, 30);
		Assert.Equal(full, hero.GetHp());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AHurtHeroRegainsItsOutfitsRecoveryEachSecondUpToItsMaximumAndTheHudFollows()
	{
		StoryBrain brain = BattleKit.LiveStory();
		PlayerControl hero = BattleKit.Hero();
		int full = hero.GetHp();
		int rate = (int)GameData.clothes["cloth00"].clothHpRecovery;
		UIProgressBar lastBar = HpBar(3);

		Shoot(brain, 25);
		Host.Run(1.05f);
		Assert.Equal(full - 25 + rate, hero.GetHp());
		Assert.Equal(1 - (25 - rate) / (full / 3f), lastBar.Value, 3);

		Host.Run(2);
		Assert.Equal(full, hero.GetHp());
		Assert.Equal(1, lastBar.Value, 3);
		Host.Run(1);
		Assert.Equal(full, hero.GetHp());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheSuperButtonCastsOnlyOnAFullMeterAndHidesTheWeaponWhileTheSkillPlays()
	{
		StoryBrain brain = BattleKit.LiveStory();
		PlayerControl hero = BattleKit.Hero();
		hero.GetComponent<SkillControl>().skills01 = new[] { Host.Prefab("EFF_Skill01_Hand"), Host.Prefab("EFF_Skill01_Foot") };
		VCButtonBase super = VCButtonBase.GetInstance("super");

		super.Pressed = true;
		Host.Frame();
		Assert.Equal(0, hero.GetState());

		Brain.curSuperHp = 3;
		Host.Frame();
		super.Pressed = false;
		Assert.Equal(3, hero.GetState());
		Assert.Equal(0, Brain.curSuperHp);
		Assert.False(brain.w.renderer.enabled);
		Assert.True(hero.model.animation.IsPlaying(hero.GetPlayerSkillAni()));

		Host.Run(1.1f);
		Assert.Equal(0, hero.GetState());
		Assert.True(brain.w.renderer.enabled);
		Assert.Empty(Host.errors);
	}

	// Each outfit's skill effect (Skill_01 to Skill_04 on its prefab) hurts an enemy in it, inside
	// the skill clip's hit window, by the outfit's coefficient times the hero's attack.
	[Fact]
	public void ASkillEffectHurtsAnEnemyInItByTheOutfitsCoefficientTimesTheAttack()
	{
		StoryBrain brain = BattleKit.LiveStory();
		// One enemy comes a second; those of the first 5 s are past their spawn invulnerability
		// once the skill is cast.
		Host.Run(5);
		List<GameObject> enemies = BattleKit.Enemies(brain);
		Host.Run(1.1f);
		PlayerControl hero = BattleKit.Hero();
		GameObject effect = Host.Prefab("EFF_Skill01_Hand");
		effect.AddComponent<Skill_01>().hitEff = Host.Prefab("EFF_Hit");
		effect.AddComponent<Skill_02>();
		effect.AddComponent<Skill_03>();
		effect.AddComponent<Skill_04>();
		hero.GetComponent<SkillControl>().skills01 = new[] { effect, Host.Prefab("EFF_Skill01_Foot") };
		Brain.curSuperHp = 3;
		VCButtonBase.GetInstance("super").Pressed = true;
		Host.Frame();
		Host.Frame();
		GameObject cast = GameObject.Find("EFF_Skill01_Hand(Clone)");
		MonoBehaviour[] skills = { cast.GetComponent<Skill_01>(), cast.GetComponent<Skill_02>(), cast.GetComponent<Skill_03>(), cast.GetComponent<Skill_04>() };
		AnimationState clip = hero.model.animation[hero.GetPlayerSkillAni()];
		clip.time = 7 * clip.length / hero.model.animation.GetClipCount();

		Assert.Equal(4.5f, hero.GetSkillCoefficient());
		for (int i = 0; i < skills.Length; i++)
		{
			EnemyControl enemy = enemies[i].GetComponent<EnemyControl>();
			int hp = enemy.GetHp();
			Host.Send(skills[i], "OnTriggerStay", enemy.collider);
			Assert.Equal(hp - (int)(4.5f * hero.GetDamagePoint()), enemy.GetHp());
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AGunStepShootsOneBulletFromTheHandAtTheNearestEnemy()
	{
		BattleKit.Data();
		StoryBrain brain = BattleKit.Story("st01");
		Brain.currentCharacter.weaponID = "wp10";
		BattleKit.Live();
		Host.Run(2);
		PlayerControl hero = BattleKit.Hero();
		Vector3 target = brain.getClosestEnemy();

		VCButtonBase.GetInstance("attack").Pressed = true;
		Host.Frame();
		VCButtonBase.GetInstance("attack").Pressed = false;
		Host.Frame();

		Vector3 aim = new Vector3(target.x, hero.transform.position.y, target.z) - hero.transform.position;
		Assert.True(aim.normalized == hero.transform.forward);
		GameObject shot = GameObject.Find("Bullet(Clone)");
		Bullet bullet = shot.GetComponent<Bullet>();
		Assert.True(bullet.GetIsPlayerUse());
		Assert.Equal(hero.GetDamagePoint() + hero.GetWeaponDamage(), bullet.GetDamage());
		Assert.True(hero.model.transform.FindChild("Bip01/Right Hand Weap").position == shot.transform.position);
		Assert.True(hero.transform.forward == shot.transform.forward);
		shot.name = "first shot";
		Host.Run(0.2f);
		Assert.Equal(1, hero.GetState());
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		Assert.Empty(Host.errors);
	}

	// The HUD's revive panel (GameUIDataUpdate.Revive_Kuang), whose buttons call the GameUIEvents
	// of "UIEvents".
	static GameObject RevivePanel()
	{
		GameObject panel = Host.Prefab("Revive_Kuang");
		GameObject frame = Host.Prefab("Revive_DiTu");
		frame.transform.parent = panel.transform;
		foreach (string name in new[] { "Revive_Btn1", "Revive_Btn2" })
		{
			GameObject button = Host.Prefab(name);
			button.AddComponent<UIButton>();
			button.transform.parent = frame.transform;
		}
		return panel;
	}
}

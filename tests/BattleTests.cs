/*
 * Drives live battles on the BattleKit scene frame by frame through Host, then checks what the
 * brain, enemies, items, dropped weapons and camera did. Most tests start from
 * BattleKit.LiveStory, which reloads the shipped data and runs frames until stage st01 is
 * unpaused. Enemies are read from the brain's set-point slots through BattleKit.Enemies.
 * KillForAnItem and KillForAWeapon rewrite the loaded enemy data's drop fields before the first
 * kill, so that kill is expected to drop what the test needs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Battles of a story stage and the tutorial, on the scene BattleKit builds.
public class BattleTests
{
	[Fact]
	public void EnemiesSpawnAroundTheStageSetPointsAndAKillCountsWithItsPoints()
	{
		StoryBrain brain = BattleKit.LiveStory();
		SetPointVO[] points = DataLoad.getSetPointVOs("Scene01");
		// Each enemy's distance is checked only on the first frame it is seen, because after that
		// it is free to walk off its spawn ring.
		var seen = new HashSet<GameObject>();
		for (int f = 0; f < 90; f++)
		{
			Host.Frame();
			// Each slot's enemy appears on a ring of radius width - 50 around the point's spawn centre.
			for (int k = 0; k < points.Length; k++)
				foreach (GameObject en in brain.spScripts[k].enemies)
					if (en != null && seen.Add(en))
						Assert.Equal(points[k].width - 50, Vector3.Distance(new Vector3(en.transform.position.x, 0, en.transform.position.z), new Vector3(points[k].createX, 0, points[k].createZ)), 2);
		}

		// The set-point objects sit at the data's x, y, z, while spawns ring a separate centre,
		// createX and createZ.
		Assert.Equal(points.Length, brain.setPoints.Length);
		Assert.NotEmpty(seen);
		for (int k = 0; k < points.Length; k++)
			Assert.Equal(new Vector3(points[k].x, points[k].y, points[k].z), brain.setPoints[k].transform.position);

		GameObject killed = BattleKit.Enemies(brain)[0];
		// Spawned enemies carry the prefab name plus "(Clone)", and the prefab name is the enemy
		// ID key.
		int money = GameData.enemies[killed.name.Replace("(Clone)", "")].enDropMoney;
		BattleKit.Kill(killed);
		// Called directly so GameStatus.points can be read after a single kill, which must equal
		// that enemy's enDropMoney.
		brain.finalComputeResult();

		Assert.Equal(1, GameStatus.killEnemy);
		Assert.True(money > 0);
		Assert.Equal(money, GameStatus.points);
		Host.Frame();
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AnEnemySpawnedAwayFromTheHeroWalksUpToItAndAttacks()
	{
		StoryBrain brain = BattleKit.LiveStory();
		Host.Run(2);
		Transform hero = BattleKit.Hero().transform;
		GameObject far = BattleKit.Enemies(brain)[0];
		// Picks the spawned enemy farthest from the hero.
		foreach (GameObject en in BattleKit.Enemies(brain))
			if (Vector3.Distance(en.transform.position, hero.position) > Vector3.Distance(far.transform.position, hero.position)) far = en;
		EnemyControl enemy = far.GetComponent<EnemyControl>();
		int reach = far.transform.FindChild("DirenVision").GetComponent<EnemyVision>().distance;
		// Starting beyond the vision distance makes the later Attack state prove the enemy walked
		// in first.
		Assert.True(Vector3.Distance(far.transform.position, hero.position) > reach);

		for (int i = 0; i < 300 && enemy.GetState() != (int)EnemyControl.enemyStateEnum.Attack; i++) Host.Frame();

		Assert.Equal((int)EnemyControl.enemyStateEnum.Attack, enemy.GetState());
		Assert.True(Vector3.Distance(far.transform.position, hero.position) <= reach);
		Assert.Empty(Host.errors);
	}

	// A live story stage where the first kill drops the item given, which is returned.
	static ItemControl KillForAnItem(string itemId, out StoryBrain brain)
	{
		brain = BattleKit.LiveStory();
		Host.Run(2);
		foreach (string id in Brain.currentStage.stSoldierID)
		{
			// Every soldier type of the stage gets the same drop settings, so whichever enemy dies
			// first drops the item.
			GameData.enemies[id].enDrop = 100;
			GameData.enemies[id].enDropItemID = itemId;
		}
		BattleKit.Kill(BattleKit.Enemies(brain)[0]);
		return GameObject.Find(itemId + "(Clone)").GetComponent<ItemControl>();
	}

	[Fact]
	public void AHeroTouchingADroppedAttackItemHitsHarderForTenSeconds()
	{
		ItemControl item = KillForAnItem("item02", out StoryBrain brain);
		PlayerControl hero = BattleKit.Hero();
		int atk = GameData.clothes["cloth00"].clothAtk;

		// Calls the trigger handler directly, as if the hero's collider had touched the item.
		Host.Send(item, "OnTriggerEnter", hero.collider);
		Host.Frame();

		// item02: attack +20% of the outfit's for 500 fixed steps, then back.
		Assert.Equal(atk + (int)(atk * 0.2f), hero.GetDamagePoint());
		// Unity's == reports a destroyed object as null, which Assert.Null would not see.
		Assert.True(item == null);
		// 500 fixed steps of 0.02 s make 10 s, so 10.1 s is past the buff's end.
		Host.Run(10.1f);
		Assert.Equal(atk, hero.GetDamagePoint());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AHealthItemAtFullHpLeavesTheHeroAtItsMaximumSoTheHudStillMatchesAfterAHit()
	{
		ItemControl item = KillForAnItem("item00", out StoryBrain brain);
		PlayerControl hero = BattleKit.Hero();
		int full = hero.GetHp();

		Host.Send(item, "OnTriggerEnter", hero.collider);
		Host.Frame();
		// Healing at full hp must not raise hp above its maximum.
		Assert.Equal(full, hero.GetHp());

		PlayerTests.Shoot(brain, 25);
		Assert.Equal(full - 25, hero.GetHp());
		// Worked example: with full at 300 each bar holds 100, so a 25 hit leaves 1 - 25/100 =
		// 0.75.
		Assert.Equal(1 - 25 / (full / 3f), PlayerTests.HpBar(3).Value, 3);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheBattleCameraFollowsTheHeroAsTheStickMovesIt()
	{
		BattleKit.LiveStory();
		Transform hero = BattleKit.Hero().transform;
		CameraFollow follow = GameObject.Find("Main Camera").GetComponent<CameraFollow>();
		Vector3 start = hero.position;

		VCAnalogJoystickBase.GetInstance("stick").AxisX = 1;
		Host.Run(0.5f);

		Assert.True(hero.position.x > start.x + 50);
		Assert.Equal(hero.position.x, follow.transform.position.x, 3);
		// The camera keeps the hero's x and trails its z by follow.distance.
		Assert.Equal(hero.position.z - follow.distance, follow.transform.position.z, 3);
		Assert.Empty(Host.errors);
	}

	// A live story stage whose first kill drops its weapon.
	static GameObject KillForAWeapon(out StoryBrain brain)
	{
		brain = BattleKit.LiveStory();
		Host.Run(2);
		// With enDropWeap at 100 for every soldier type, the first kill leaves a weapon.
		foreach (string id in Brain.currentStage.stSoldierID) GameData.enemies[id].enDropWeap = 100;
		BattleKit.Kill(BattleKit.Enemies(brain)[0]);
		return BattleKit.DroppedWeapons()[0];
	}

	[Fact]
	public void AnIdleHeroTouchingADroppedWeaponTakesIt()
	{
		GameObject dropped = KillForAWeapon(out StoryBrain brain);
		string droppedId = BattleKit.DroppedWeaponIds()[0];
		PlayerControl hero = BattleKit.Hero();
		// State 0 is the idle state the pick-up relies on.
		Assert.Equal(0, hero.GetState());
		Assert.NotEqual(droppedId, Brain.currentCharacter.weaponID);

		Host.Send(dropped.GetComponent<PlayerWeapon>(), "OnTriggerStay", hero.collider);

		Assert.Equal(droppedId, Brain.currentCharacter.weaponID);
		// The dropped object itself becomes the brain's held weapon, not a copy.
		Assert.Same(dropped, brain.w);
		Assert.Empty(BattleKit.DroppedWeapons());
		Host.Frame();
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AWeaponLeftOnTheGroundForFifteenSecondsGoesAndFreesItsPlace()
	{
		GameObject dropped = KillForAWeapon(out _);

		// Two physics steps a frame, as on a phone at 25 frames a second.
		Host.Run(15.1f, 0.04f);

		Assert.True(dropped == null);
		Assert.Empty(BattleKit.DroppedWeapons());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TutorialKillsDropNoWeaponBeforeItsWeaponStepAndItsOwnWp49After()
	{
		BattleKit.Data(passedGuide: false);
		NewPlayerGuidBrain guide = BattleKit.Guide();
		// en44's own drop is forced, so any weapon seen before step 3 would come from the enemy
		// data.
		GameData.enemies["en44"].enDropWeap = 100;
		// As the move and attack hints leave them when they go.
		NewPlayerGuidBrain.isTouchedMove = NewPlayerGuidBrain.isTouchedAttack = true;
		// 10.5 s brings the tutorial into step 2.
		Host.Run(10.5f);

		// Step 2, the first wave: a kill drops no weapon.
		Assert.Equal(2, guide.guideStep);
		List<GameObject> wave = BattleKit.Enemies(guide);
		BattleKit.Kill(wave[0]);
		Assert.Empty(BattleKit.DroppedWeaponIds());

		// The cleared wave opens step 3: the tutorial's wp49, which the hero picks up.
		foreach (GameObject en in wave) en.GetComponent<EnemyControl>().Hurt(0, 99999, 0);
		Host.Frame();
		Assert.Equal(3, guide.guideStep);
		Host.Send(BattleKit.DroppedWeapons()[0].GetComponent<PlayerWeapon>(), "OnTriggerStay", BattleKit.Hero().collider);
		Host.Run(0.2f);

		// Step 4, the huge wave: a kill drops wp49, not the enemy data's wp20.
		Assert.Equal(4, guide.guideStep);
		BattleKit.Kill(BattleKit.Enemies(guide)[0]);
		Assert.Equal(new[] { "wp49" }, BattleKit.DroppedWeaponIds());
		Assert.Empty(Host.errors);
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static Scenes;

// Builds a battle scene in code: the scene objects,
// prefabs and inspector values that a brain's Start/initGame/createPlayer/createEnemies, the HUD
// (GameUIDataUpdate, GameUIEvents) and the hero (PlayerControl) look up. Missing art stays
// missing: prefabs are empty objects with just the children and components the scripts use.
static class BattleKit
{
	// A fresh engine and save folder, the shipped data, and a save that has passed the tutorial
	// (or not, for the "Guide" scene).
	public static void Data(bool passedGuide = true)
	{
		Scenes.Fresh();
		DataLoad.getInstance().load();
		GameData.userData.isPassGuideGame = passedGuide;
		GameStatus.reset();
	}

	// A story stage as level select starts it: the outfit with its default weapon, mode 0.
	public static StoryBrain Story(string stageId, string clothId = "cloth00")
	{
		ClothVO cloth = GameData.clothes[clothId];
		Brain.gameMode = 0;
		Brain.currentStage = GameData.stages[stageId];
		Brain.currentCharacter = new CharacterVO(cloth.clothID, cloth.clothID, cloth.defaultWeaponID);
		return Scene<StoryBrain>();
	}

	// The tutorial scene "Guide" as the title screen starts it on a new save.
	public static NewPlayerGuidBrain Guide()
	{
		ClothVO cloth = GameData.clothes["cloth00"];
		Brain.gameMode = 0;
		Brain.currentStage = GameData.stages["st00"];
		Brain.currentCharacter = new CharacterVO("NewPlayer", cloth.clothID, cloth.defaultWeaponID);
		NewPlayerGuidBrain guide = Scene<NewPlayerGuidBrain>();
		guide.superSkillBtn = guide.gsb.gameObject;
		return guide;
	}

	// Story stage st01, live.
	public static StoryBrain LiveStory()
	{
		Data();
		StoryBrain brain = Story("st01");
		Live();
		return brain;
	}

	// The battle scene for brain type T (StoryBrain or NewPlayerGuidBrain on "Brain",
	// UnlimitedBrain, SoldierBrain on objects of their own names), for the Brain.gameMode,
	// currentStage and currentCharacter the caller has set. The brain starts on the next frame.
	public static T Scene<T>() where T : Brain
	{
		Prefabs();
		Scenes.Audio("UICamera", "ES", "PV", "BGM", "AS", "EIS").gameObject.AddComponent<Camera>();

		GameObject hero = new GameObject("PlayerContainer");
		hero.tag = "Player";
		hero.AddComponent<BoxCollider>().size = new Vector3(20, 40, 20);
		hero.AddComponent<PlayerControl>();
		hero.AddComponent<SkillControl>();

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<Animation>();
		camera.AddComponent<CameraShake>();
		camera.AddComponent<CameraFollow>().target = hero.transform;
		camera.AddComponent<TransparentCamera>();

		GameObject general = new GameObject("GeneralContainer");
		GameObject ui = Node(general, "UI");
		Node(Node(ui, "WeaponPanel"), "Weapon_Hp").AddComponent<UIProgressBar>();
		Node(ui, "PointsCounter");
		Node(ui, "TimePanel");
		Node(ui, "KillCounter");
		GameObject status = Node(ui, "PlayerStatusPanel");
		for (int i = 1; i <= 3; i++)
		{
			Node(status, "HpNull" + i);
			Node(status, "SuperHp" + i);
		}
		GameObject controls = Node(ui, "ControlPanel");
		GameObject stick = Node(controls, "Stick");
		stick.AddComponent<VCAnalogJoystickEzgui>().vcName = "stick";
		GameObject attack = Node(controls, "Attack");
		attack.AddComponent<VCButtonEzgui>().vcName = "attack";
		GameObject super = Node(controls, "Super");
		super.AddComponent<VCButtonEzgui>().vcName = "super";
		GameObject pause = Node(ui, "PausePanel");
		pause.SetActive(false);
		GameObject superBtn = Node(ui, "SuperBtn");
		superBtn.AddComponent<Animation>();

		GameObject brainObject = new GameObject(typeof(T) == typeof(UnlimitedBrain) || typeof(T) == typeof(SoldierBrain) ? typeof(T).Name : "Brain");
		brainObject.AddComponent<Animation>();
		T brain = brainObject.AddComponent<T>();
		ui.AddComponent<GameUIEvents>().vControls = new[] { stick, attack, super };
		Hud(ui.AddComponent<GameUIDataUpdate>());

		// The inspector values every brain type has under the same names.
		dynamic b = brain;
		b.generalContainer = general;
		b.mainCam = camera.GetComponent<Camera>();
		b.controlPanel = controls;
		b.PausePanel = pause;
		b.gsb = superBtn.AddComponent<Guide_Super_Btn>();
		b.gameDataUpdate = ui.GetComponent<GameUIDataUpdate>();
		GameObject vs = Prefab("VS");
		Child(vs, "VS_TipFrame").SetActive(false);
		b.vs = vs;
		if (brain is UnlimitedBrain || brain is SoldierBrain) b.hins = Prefab("Hins");
		b.bornEff = Prefab("EFF_Born");
		b.createWeaponEff = Prefab("EFF_Create");
		b.bigBossEffs = new[] { Prefab("EFF_Big1"), Prefab("EFF_Big2"), Prefab("EFF_Big3") };
		b.playerPointerEff = Prefab("EFF_Pointer");
		b.playerShadow = Prefab("Shadow");
		b.playerWalkEff = Prefab("EFF_Walk");
		b.bullet = Prefab("Bullet", typeof(Bullet), typeof(SphereCollider));
		b.weapEffsTemp = weaponEffects.ToArray();
		b.hitSounds = new AudioClip[3];
		brain.bossWarnningSound = new AudioClip();
		return brain;
	}

	// Runs frames until the brain has loaded the stage and the battle is live (unpaused).
	public static void Live()
	{
		Host.Frame();
		for (int i = 0; i < 600 && GameStatus.isPause; i++) Host.Frame();
	}

	public static PlayerControl Hero()
	{
		return GameObject.Find("PlayerContainer").GetComponent<PlayerControl>();
	}

	// The weapons the brain records as lying on the ground (Brain.dropWeaponID, by index with
	// Brain.dropWeapons).
	public static List<string> DroppedWeaponIds()
	{
		return (List<string>)typeof(Brain).GetField("dropWeaponID", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	public static List<GameObject> DroppedWeapons()
	{
		return (List<GameObject>)typeof(Brain).GetField("dropWeapons", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	// The living enemies in the brain's set-point slots.
	public static List<GameObject> Enemies(Brain brain)
	{
		var list = new List<GameObject>();
		foreach (SetPoint sp in ((dynamic)brain).spScripts)
			foreach (GameObject en in sp.enemies)
				if (en != null) list.Add(en);
		return list;
	}

	// A hit that kills, once the enemy's spawn invulnerability (50 fixed steps) is over.
	public static void Kill(GameObject enemy)
	{
		Host.Run(1.1f);
		enemy.GetComponent<EnemyControl>().Hurt(0, 99999, 0);
	}

	static readonly List<GameObject> weaponEffects = new List<GameObject>();

	// The assets the battle loads by path (Resources), as the engine's asset database holds them.
	static void Prefabs()
	{
		foreach (ClothVO cloth in GameData.clothes.Values)
			if (Resources.Load("Character/" + cloth.clothPrefabID) == null)
				Resources.Register("Character/" + cloth.clothPrefabID, Model(cloth.clothPrefabID));
		foreach (EnemyVO en in GameData.enemies.Values)
		{
			GameObject e = Prefab(en.enID, typeof(EnemyControl), typeof(NavMeshAgent), typeof(Rigidbody), typeof(BoxCollider));
			e.tag = "Enemy";
			e.GetComponent<NavMeshAgent>().speed = 150;
			Model(en.enType == 1 ? "Boss" : "DiRen").transform.parent = e.transform;
			Child(e, "DirenVision", typeof(EnemyVision));
			Resources.Register("Character/" + en.enID, e);
		}

		weaponEffects.Clear();
		foreach (WeaponVO wp in GameData.weapons.Values)
		{
			if (Resources.Load("Weapon/" + wp.weaponPrefabID) == null)
			{
				Weapon(wp.weaponPrefabID);
				if (wp.weaponType == 2) Weapon(wp.weaponPrefabID + "-L");
			}
			var names = new List<string> { wp.weaponEffect, wp.weaponTail };
			if (wp.weaponType == 2) names.AddRange(new[] { wp.weaponEffect + "-L", wp.weaponTail + "-L" });
			if (wp.attackEffect != null) names.AddRange(wp.attackEffect);
			foreach (string name in names)
				if (!string.IsNullOrEmpty(name) && Resources.Load("WeaponEff/" + name) == null)
				{
					weaponEffects.Add(Prefab(name));
					Resources.Register("WeaponEff/" + name, weaponEffects[weaponEffects.Count - 1]);
				}
		}

		foreach (string item in new[] { "item00", "item01", "item02", "item03", "item04", "item05", "item100" })
		{
			GameObject it = Prefab(item, typeof(SphereCollider));
			ItemControl ic = it.AddComponent<ItemControl>();
			ic.itemName = item;
			ic.destroyTime = 15;
			Resources.Register("Item/" + item, it);
		}
		foreach (string eff in new[] { "EFF_Item_ShiQu", "EFF_Item_BuXue", "EFF_Item_BucBiSha", "EFF_Item_FuHuo", "EFF_Item_BuXueShuangXian", "EFF_Item_JiaSuDu", "EFF_Item_WuDi" })
			Resources.Register("ItemEff/" + eff, Prefab(eff));
		for (int i = 1; i <= 3; i++) Resources.Register("CamEff/EFF_CAM_SC0" + i, Prefab("EFF_CAM_SC0" + i));
		Resources.Register("UI/Gaming/PlayerHp", Prefab("PlayerHp", typeof(UIProgressBar)));
		foreach (string hero in new[] { "ZhaoYun", "ZhenJi", "SunShangXiang", "LvBu" })
			Resources.Register("UI/Gaming/PlayerIcon/" + hero + "_Icon", Prefab(hero + "_Icon"));
		foreach (string boss in new[] { "CaoCao", "DaQiao", "DiaoChan", "GuanYu", "LiuBei", "LvBu", "SunQuan", "XiaHouYuan", "XuZhu", "ZhangFei", "ZhaoYun", "ZhouYu", "ZhenJi", "SunShangXiang" })
			Resources.Register("UI/Gaming/BossName/Boss_" + boss, Prefab("Boss_" + boss));
		for (int i = 11; i <= 16; i++)
			Resources.Register("UI/Gaming/PropLanguage/PropLanguage" + i, Prefab("PropLanguage" + i, typeof(Renderer)));
	}

	// The HUD's inspector prefabs: digits, markers, banners and the boss bar.
	static void Hud(GameUIDataUpdate hud)
	{
		hud.gameNumObjs = Digits("Num");
		hud.gameNumObjs2 = Digits("Reward");
		hud.gameNumObjs3 = Digits("Kill");
		hud.EnemyTip = Prefab("EnemyTip", typeof(TipIcon), typeof(Renderer));
		hud.BossTip = Prefab("BossTip", typeof(TipIcon), typeof(Renderer));
		hud.PropTip = Prefab("PropTip", typeof(TipIcon), typeof(Renderer));
		hud.WeaponTip = Prefab("WeaponTip", typeof(TipIcon), typeof(Renderer));
		hud.AddSign = Prefab("AddSign", typeof(RewardNum), typeof(Renderer));
		hud.PropLanguage = Prefab("PropLanguage", typeof(PropLaugage), typeof(Renderer));
		hud.BossHpNull = Prefab("BossHpNull", typeof(BossHp));
		Child(hud.BossHpNull, "BossHp", typeof(UIProgressBar));
		hud.BossComeOn = Prefab("BossComeOn", typeof(Animation), typeof(Renderer));
		hud.UnlimitedTipLanguage = Prefab("UnlimitedTipLanguage", typeof(SpriteText), typeof(UnlimitedTipLanguage));
		hud.superHp = Prefab("SuperHp");
		hud.hurtEffect = Prefab("HurtEffect");
		hud.GameWin = Prefab("GameWin");
		hud.GameOver = Prefab("GameOver");
		hud.LanguageKillEnemy = Prefab("LanguageKillEnemy", typeof(Renderer));
		hud.LanguageClickSuperBtn = Prefab("LanguageClickSuperBtn", typeof(Renderer));
		// The weapon icons Weapon_CiXiongJian .. Weapon_FangTianDao.
		foreach (FieldInfo f in typeof(GameUIDataUpdate).GetFields())
			if (f.Name.StartsWith("Weapon_")) f.SetValue(hud, Prefab(f.Name));
	}

	static GameObject[] Digits(string prefix)
	{
		var digits = new GameObject[10];
		for (int d = 0; d < 10; d++) digits[d] = Prefab(prefix + d, typeof(Renderer));
		return digits;
	}

	// A character model as createPlayer, createEnemy and createBoss look into it.
	static GameObject Model(string name)
	{
		GameObject model = Prefab(name, typeof(Animation));
		GameObject bip = Child(model, "Bip01");
		Child(Child(bip, "Bip01 Pelvis"), "Bip01 Spine", typeof(Renderer));
		Child(bip, "Right Hand Weap");
		Child(bip, "Left Hand Weap");
		Child(model, "Foot");
		return model;
	}

	static void Weapon(string prefabId)
	{
		GameObject w = Prefab(prefabId, typeof(PlayerWeapon), typeof(BoxCollider), typeof(Renderer));
		Child(w, "EFF_Weap_01");
		Resources.Register("Weapon/" + prefabId, w);
	}



	// A scene object under a parent.
	static GameObject Node(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}

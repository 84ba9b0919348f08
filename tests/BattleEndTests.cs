using System.IO;
using UnityEngine;
using Xunit;

public class BattleEndTests
{
	// The results scene ("EndCount") after a battle that left its tallies in GameStatus: the
	// award is computed and saved in EndInitializeData.Start on the first frame.
	static void OpenResults(int mode, int stars, int rating, int money)
	{
		Scenes.Fresh();
		DataLoad.getInstance().load();
		GameData.userData.isPassGuideGame = true;
		GameData.userData.money = money;
		Brain.gameMode = mode;
		// Level select's marks as a new save leaves them (other tests' wins stay in the statics).
		LevelInitializeData.isLevelPass = new bool[4, 4];
		LevelInitializeData.LevelState = new int[4, 4];
		GameStatus.reset();
		GameStatus.stars = stars;
		GameStatus.successLv = rating;
		GameStatus.killEnemy = 12;
		// The player picked the first stage, whose successor was still locked: a first win.
		GameStatus.curStage = GameData.sceneMap["Scene01"][0].stID;
		EndInitializeData.isOneWin = true;
		EndInitializeData.isGuide = false;
		EndInitializeData.isWin = true;
		ResultsScene();
	}

	// The results scene's objects and inspector prefabs; EndInitializeData starts on the frame.
	static void ResultsScene()
	{
		AudioControl camera = Scenes.Audio("UICamera", "BGM");
		camera.gameObject.AddComponent<Camera>();
		new GameObject("End_Kuang");
		foreach (string digit in new[] { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" })
			Resources.Register("UI/SelectLevel/Num/" + digit, Host.Prefab(digit));

		EndInitializeData end = new GameObject("EndInit").AddComponent<EndInitializeData>();
		end.pingJiaClip = new AnimationClip();
		end.endFrameObj = new GameObject("End_Frame");
		end.killFrameObj = Host.Prefab("KillFrame");
		end.TimeFrameObj = Host.Prefab("TimeFrame");
		end.oneWinObj = Host.Prefab("OneWin");
		end.godObject = end.godGirlObj = Host.Prefab("God");
		end.strongObject = end.strongGirlObj = Host.Prefab("Strong");
		end.milledObject = end.milledGirlObj = Host.Prefab("Milled");
		end.YoungObject = end.YoungGirlObj = Host.Prefab("Young");

		EndEvents events = new GameObject("EndEvents").AddComponent<EndEvents>();
		events.rayCamera = camera.camera;
		events.ac = camera;
		Host.Frame();
	}

	// A mercenary (mode 2) or endless (mode 1) stage as mode select builds it, in a live battle.
	static void ModeBattle<T>(int mode, string id, string name, int time, int a, int b, int c, string[] bosses = null) where T : Brain
	{
		BattleKit.Data();
		ClothVO cloth = GameData.clothes[GameData.userData.curCloth];
		Brain.gameMode = mode;
		Brain.currentStage = new StageVO(id, name, time, false, 999999999, 3, 6, new[] { "en00", "en07", "en14", "en35" }, 5, 5, bosses ?? new[] { "en15", "en20", "en25", "en28" }, new int[] { 30, 60, 90 }, a, b, c, 0, new SetPointVO[] { }, new StageLightVO(255, 255, 255, 255), "Scene01", 0);
		Brain.currentCharacter = new CharacterVO(cloth.clothID, cloth.clothID, cloth.defaultWeaponID);
		BattleKit.Scene<T>();
		BattleKit.Live();
	}

	static PresistantVO Saved()
	{
		return (PresistantVO)new GameDataReader().load(Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));
	}

	// The first shipped stage, as level select opens it on a new save, played by a hero who
	// fights each enemy that comes until the goal ends the stage.
	[Fact]
	public void TheFirstShippedStageIsWonByKillsAndItsResultsPayCoinsAndUnlockTheNextStage()
	{
		BattleKit.Data();
		StageVO first = GameData.sceneMap["Scene01"][0];
		StoryBrain brain = BattleKit.Story(first.stID);
		EndInitializeData.isOneWin = true;
		BattleKit.Live();
		for (int i = 0; i < 600 && Application.loadedLevelName != "EndCount"; i++)
		{
			if (BattleKit.Enemies(brain).Count > 0) BattleKit.Kill(BattleKit.Enemies(brain)[0]);
			else Host.Frame();
		}

		Assert.Equal("EndCount", Application.loadedLevelName);
		Assert.True(EndInitializeData.isWin);
		Assert.Equal(first.stEnemyTotal, GameStatus.killEnemy);
		Assert.True(GameStatus.stars > 0);
		ResultsScene();

		PresistantVO saved = Saved();
		Assert.True(EndInitializeData.totality > 0);
		Assert.Equal(EndInitializeData.totality, saved.money);
		Assert.True(saved.levelStars[0] > 0);
		Assert.True(saved.levels[1]);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AFirstStoryWinPaysUnlocksTheNextStageAndReturnsToLevelSelect()
	{
		OpenResults(0, 100, 3, 500);

		// 100 stars at rating 3 (x1.0 for a first win).
		Assert.Equal(100, EndInitializeData.totality);
		Assert.Equal(600, GameData.userData.money);
		Assert.Equal(GameData.sceneMap["Scene01"][1].stID, GameStatus.nextStage);
		Assert.True(GameData.userData.levels[1]);
		Assert.Equal(3, GameData.userData.levelStars[0]);
		PresistantVO saved = Saved();
		Assert.Equal(600, saved.money);
		Assert.True(saved.levels[1]);
		Assert.NotNull(GameObject.Find("OneWin(Clone)"));
		Assert.False(EndInitializeData.isOneWin);

		FingerGestures.RaiseFingerDown(0, new Vector2(480, 320));
		FingerGestures.RaiseFingerUp(0, new Vector2(480, 320), 0.1f);
		Host.Frame();

		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Equal(0, GameStatus.stars);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AMercenaryRunPaysCappedCoinsAndLeavesForModeSelectAfterFiveSeconds()
	{
		OpenResults(2, 100, 3, 999950);

		// x1.5 at rating 3 in mercenary mode; the purse stops at 999999; nothing is unlocked.
		Assert.Equal(150, EndInitializeData.totality);
		Assert.Equal(999999, GameData.userData.money);
		Assert.Equal(999999, Saved().money);
		Assert.Equal("", GameStatus.nextStage);
		Assert.False(GameData.userData.levels[1]);
		Assert.NotNull(GameObject.Find("TimeFrame(Clone)"));

		Host.Run(5.1f);

		Assert.Equal("ModelSelect", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	// A pause-menu button as the scene binds it: EZ GUI calls the named GameUIEvents handler.
	static void Press(string handler)
	{
		UIButton button = new GameObject(handler).AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = GameObject.Find("UI").GetComponent<GameUIEvents>();
		button.methodToInvoke = handler;
		button.Click();
		Host.Frame();
	}

	[Fact]
	public void PauseStopsTheBattleResumeRestartsItAndExitLeavesForLevelSelect()
	{
		BattleKit.Data();
		StoryBrain brain = BattleKit.Story("st01");
		BattleKit.Live();
		Transform hero = BattleKit.Hero().transform;
		VCAnalogJoystickBase.GetInstance("stick").AxisX = 1;

		Press("EZGamePause");
		Vector3 held = hero.position;
		Host.Run(0.5f);

		Assert.True(GameStatus.isPause);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(brain.PausePanel.activeSelf);
		Assert.Equal(held, hero.position);

		Press("EZPauseStart");
		Host.Run(0.5f);

		Assert.False(GameStatus.isPause);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(brain.PausePanel.activeSelf);
		Assert.True(hero.position.x > held.x + 50);

		Press("EZGamePause");
		Press("EZPauseExit");

		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.errors);
	}

	// On Android the back key opens the exit dialog, also on a frame shorter than a physics step
	// (0.02 s); its No button closes it and the battle goes on.
	[Fact]
	public void OnAndroidTheBackKeyOpensTheExitDialogAndNoResumesTheBattle()
	{
		BattleKit.LiveStory();
		Application.platform = RuntimePlatform.Android;
		GameObject exit = Scenes.Prefab("ExitGame");
		GameObject frame = Scenes.Child(exit, "ExitGameFrame");
		Scenes.Child(frame, "ExitGameYes", typeof(UIButton));
		Scenes.Child(frame, "ExitGameNo", typeof(UIButton));
		GameObject.Find("UI").GetComponent<GameUIEvents>().exitGameObj = exit;

		Host.PressKey(KeyCode.Escape);
		Host.Frame(0.001f);

		GameObject dialog = GameObject.Find("ExitGame(Clone)");
		Assert.NotNull(dialog);
		Assert.True(GameStatus.isPause);
		Assert.Equal(0f, Time.timeScale);

		dialog.transform.FindChild("ExitGameFrame/ExitGameNo").GetComponent<UIButton>().Click();
		Host.Frame();

		Assert.Null(GameObject.Find("ExitGame(Clone)"));
		Assert.False(GameStatus.isPause);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.errors);
	}

	// A mercenary stage as mode select builds it, with a 5 s clock instead of 45.
	[Fact]
	public void AMercenaryRunEndsWhenItsClockRunsOutAndReachesTheResults()
	{
		ModeBattle<SoldierBrain>(2, "stSoldier", "UnSoldier", 5, 420, 60, 210);

		Host.Run(4);
		Assert.False(GameStatus.isPause);
		Host.Run(1.5f);
		Assert.True(GameStatus.isPause);
		Host.Run(2.6f);

		Assert.Equal("EndCount", Application.loadedLevelName);
		Assert.True(EndInitializeData.isWin);
		Assert.Equal("stSoldier", GameStatus.curStage);
		Assert.Equal(1, GameStatus.successLv);
		Assert.Empty(Host.errors);
	}

	// A mercenary stage without boss IDs, on a 60 s clock: from the second boss phase, 30 s in,
	// the slots that would take a boss take soldiers. A spawn lands up to 9.5 s after its pass and
	// is invulnerable for 1 s, so the field is cleared at 41 s.
	[Fact]
	public void AMercenaryStageWithoutBossesKeepsSpawningSoldiersInItsSecondBossPhase()
	{
		ModeBattle<SoldierBrain>(2, "stSoldier", "UnSoldier", 60, 420, 60, 210, new string[0]);
		SoldierBrain brain = GameObject.Find("SoldierBrain").GetComponent<SoldierBrain>();
		Host.Run(41);

		foreach (GameObject enemy in BattleKit.Enemies(brain))
			enemy.GetComponent<EnemyControl>().Hurt(0, 99999, 0);
		Host.Run(10);

		Assert.NotEmpty(BattleKit.Enemies(brain));
		Assert.Empty(Host.errors);
	}

	// An endless stage as mode select builds it.
	[Fact]
	public void AnEndlessRunEndsWhenTheHeroDiesAndReachesTheResults()
	{
		ModeBattle<UnlimitedBrain>(1, "stUnlimited", "Unlimited", 0, 400, 40, 150);
		Host.Run(3);

		BattleKit.Hero().Hurt(999999);
		Host.Frame();
		Assert.True(GameStatus.isPause);
		Host.Run(2.6f);

		Assert.Equal("EndCount", Application.loadedLevelName);
		Assert.True(EndInitializeData.isWin);
		Assert.Equal("stUnlimited", GameStatus.curStage);
		Assert.Equal(1, GameStatus.successLv);
		Assert.Empty(Host.errors);
	}

	// The endless battle's two-page mode tip: a click turns the page, and the second page then
	// shows for its own 4 seconds before the tip goes.
	[Fact]
	public void TheModeTipsSecondPageShowsFourSecondsAfterAClick()
	{
		Scenes.Fresh();
		Brain.gameMode = 1;
		GameObject tip = new GameObject("ModelTipFrame");
		UIButton button = tip.AddComponent<UIButton>();
		ModelTipFrame frame = tip.AddComponent<ModelTipFrame>();
		frame.endlessLanguage1 = Scenes.Prefab("Endless1");
		frame.endlessLanguage2 = Scenes.Prefab("Endless2");

		Host.Run(3.5f);
		button.Click();
		Host.Run(3.5f);
		Assert.NotNull(GameObject.Find("Endless2(Clone)"));

		Host.Run(0.6f);
		Assert.Null(GameObject.Find("ModelTipFrame"));
		Assert.Empty(Host.errors);
	}
}

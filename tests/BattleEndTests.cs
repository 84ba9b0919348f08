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

	static PresistantVO Saved()
	{
		return (PresistantVO)new GameDataReader().load(Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));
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
}

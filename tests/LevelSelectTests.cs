using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	// A new save (levels given as unlocked too) with the data loaded, the level select screen
	// built and started.
	static void OpenLevelSelect(params int[] unlocked)
	{
		Scenes.Fresh();
		DataLoad.getInstance().load();
		foreach (int i in unlocked) GameData.userData.levels[i] = true;
		Brain.currentStage = null;
		Brain.currentCharacter = null;
		GameData.currentScenePrefab = string.Empty;
		GameStatus.reset();
		Scenes.SelectLevel();
		Host.Frame();
	}

	static void Tap(float x)
	{
		FingerGestures.RaiseFingerDown(0, new Vector2(x, 320));
		FingerGestures.RaiseFingerUp(0, new Vector2(x, 320), 0.1f);
		Host.Frame();
	}

	static Transform Card(int i)
	{
		return GameObject.Find("GlideDiTu").transform.FindChild("Level_Kuang(Clone)" + i);
	}

	[Fact]
	public void PickingAnUnlockedLevelOpensItsBriefingAndStartsIt()
	{
		OpenLevelSelect();
		StageVO first = GameData.sceneMap["Scene01"][0];
		Assert.False(Card(0).GetComponent<LevelDiTu>().isLock);

		Tap(480);

		Assert.Same(first, Brain.currentStage);
		Assert.Equal(first.stTagID[0], TargetInitializeData.typeId);
		Assert.Equal(first.stTime, TargetInitializeData.TimeCount);
		GameObject briefing = GameObject.Find("LevelTarget(Clone)");
		Transform goal = briefing.transform.FindChild("TargetType" + first.stTagID[0] + "(Clone)");
		Assert.Equal(first.stTime + "s", goal.GetChild(0).GetComponent<SpriteText>().text);
		Assert.Empty(Host.errors);

		Tap(480);

		Assert.Equal("Demo", Application.loadedLevelName);
		Assert.Equal(GameData.clothes[GameData.userData.curCloth].clothID, Brain.currentCharacter.clothID);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ALockedLevelDoesNothing()
	{
		OpenLevelSelect();
		Assert.True(Card(1).GetComponent<LevelDiTu>().isLock);

		Tap(484);

		Assert.Equal("Scence01", GameData.currentScenePrefab);
		Assert.Null(Brain.currentStage);
		Assert.Null(GameObject.Find("LevelTarget(Clone)"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AStoryWinUnlocksTheNextStageAndKeepsTheBetterStars()
	{
		OpenLevelSelect();
		string[,] ids = LevelInitializeData.stageIds;

		GameStatus.successLv = 3;
		Assert.Equal(ids[0, 1], GameStatus.unlockStage(ids[0, 0]));
		GameStatus.successLv = 2;
		GameStatus.unlockStage(ids[0, 0]);

		Assert.True(GameData.userData.levels[1]);
		Assert.Equal(3, GameData.userData.levelStars[0]);
		Assert.False(LevelInitializeData.isLock[0, 1]);
		Assert.True(LevelInitializeData.isLevelPass[0, 0]);
		Assert.Equal(3, LevelInitializeData.LevelState[0, 0]);

		// Back on the level select screen, the cards show what was written.
		Application.LoadLevel("SelectLevel");
		Host.Frame();
		Scenes.SelectLevel();
		Host.Frame();
		Assert.False(Card(1).GetComponent<LevelDiTu>().isLock);
		Assert.Equal(3, Card(0).GetComponent<LevelDiTu>().LevelState);
		Assert.True(Card(2).GetComponent<LevelDiTu>().isLock);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void WinningAScenesLastStageUnlocksTheNextScene()
	{
		OpenLevelSelect(3);
		string[,] ids = LevelInitializeData.stageIds;
		Assert.Equal(GameData.sceneMap["Scene02"][0].stID, ids[1, 0]);

		GameStatus.successLv = 2;
		Assert.Equal(ids[1, 0], GameStatus.unlockStage(ids[0, 3]));

		Assert.True(GameData.userData.sceneLock[1]);
		Assert.True(GameData.userData.levels[4]);
		Assert.Equal(2, GameData.userData.levelStars[3]);
		Assert.False(LevelInitializeData.isLock[1, 0]);
		Assert.True(LevelInitializeData.isLevelPass[0, 3]);
		Assert.Empty(Host.errors);
	}
}

/*
 * Drives the level select screen with simulated finger and touch input, then checks what a tap
 * leaves behind: the chosen stage in Brain, the briefing, the loaded scene, or a partner-game
 * dialog. OpenLevelSelect must run first in each test, because it resets the engine, the save and
 * the static state the screen reads. The last two tests call GameStatus.unlockStage directly,
 * check the save arrays and LevelInitializeData tables it fills, and rebuild the screen to see the
 * cards follow them.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	// A new save (levels given as unlocked too) with the data loaded, the level select screen
	// built and started on the given platform (the desktop when none).
	static void OpenLevelSelect(RuntimePlatform? platform = null, params int[] unlocked)
	{
		Scenes.Fresh();
		if (platform != null) Application.platform = platform.Value;
		DataLoad.getInstance().load();
		// Set after the load has made the new save and before the screen is built, so the cards
		// read these flags; indexes run flat over all stages, so 2 is the third stage of Scene01.
		foreach (int i in unlocked) GameData.userData.levels[i] = true;
		// These are static, so they are cleared here; otherwise a value left by an earlier test
		// could pass the later null checks.
		Brain.currentStage = null;
		Brain.currentCharacter = null;
		GameData.currentScenePrefab = string.Empty;
		GameStatus.reset();
		Scenes.SelectLevel();
		// One frame lets the screen's scripts start and build the cards before any input arrives.
		Host.Frame();
	}

	static void Tap(float x)
	{
		// A down and an up at the same point, 0.1 s apart with no drag between, count as a tap.
		// Scenes.SelectLevel puts card i at screen x 480 + 4i, so x 480 hits card 0, 484 card 1
		// and 488 card 2.
		FingerGestures.RaiseFingerDown(0, new Vector2(x, 320));
		FingerGestures.RaiseFingerUp(0, new Vector2(x, 320), 0.1f);
		Host.Frame();
	}

	// A touch tap on an iPhone: the touch begins on one frame and ends on the next.
	static void TouchTap(float x)
	{
		Host.SetTouches(new Touch(0, new Vector2(x, 320), TouchPhase.Began));
		Host.Frame();
		// No frame follows the Ended touch, so callers must advance time for it to be read.
		Host.SetTouches(new Touch(0, new Vector2(x, 320), TouchPhase.Ended));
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

		// This tap opens the briefing for card 0; the second tap at the same x lands on the start
		// button, which Scenes puts at the screen centre.
		Tap(480);

		Assert.Same(first, Brain.currentStage);
		Assert.Equal(first.stTagID[0], TargetInitializeData.typeId);
		Assert.Equal(first.stTime, TargetInitializeData.TimeCount);
		GameObject briefing = GameObject.Find("LevelTarget(Clone)");
		Transform goal = briefing.transform.FindChild("TargetType" + first.stTagID[0] + "(Clone)");
		// The prefab label text "s" is replaced by the stage time plus "s", so an stTime of 60
		// would show "60s".
		Assert.Equal(first.stTime + "s", goal.GetChild(0).GetComponent<SpriteText>().text);
		Assert.Empty(Host.errors);

		Tap(480);

		Assert.Equal("Demo", Application.loadedLevelName);
		// The character is built from the outfit the save has equipped.
		Assert.Equal(GameData.clothes[GameData.userData.curCloth].clothID, Brain.currentCharacter.clothID);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AFingerDragScrollsTheRowAndItSnapsToTheNextCard()
	{
		OpenLevelSelect();
		Transform row = GameObject.Find("GlideDiTu").transform;

		FingerGestures.RaiseFingerDown(0, new Vector2(480, 320));
		FingerGestures.RaiseFingerDragBegin(0, new Vector2(480, 320), new Vector2(480, 320));
		// The finger moves a pixel a frame.
		for (int x = 479; x >= 477; x--)
		{
			FingerGestures.RaiseFingerDragMove(0, new Vector2(x, 320), new Vector2(-1, 0));
			Host.Frame();
		}
		// Three one-pixel moves carry the row three units, so one pixel maps to one world unit
		// with this camera.
		Assert.Equal(-3, row.position.x, 3);
		FingerGestures.RaiseFingerDragEnd(0, new Vector2(477, 320));
		// Once released, the row settles at -4, one card spacing, which moves card 1 from x 4 to
		// 0.
		Host.Run(2);

		// Card 1 now stands at the centre.
		Assert.Equal(-4, row.position.x, 3);
		Assert.Equal(0, Card(1).position.x, 3);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OnAnIPhoneATouchTapOnAnUnlockedCardOpensItsBriefing()
	{
		OpenLevelSelect(RuntimePlatform.IPhonePlayer);

		TouchTap(480);
		Host.Run(0.1f);

		Assert.Same(GameData.sceneMap["Scene01"][0], Brain.currentStage);
		Assert.NotNull(GameObject.Find("LevelTarget(Clone)"));
		Assert.Empty(Host.errors);
	}

	// On an iPhone with a network, level 3 first asks the partner server, which offers nothing;
	// the briefing then opens for the card tapped, though another card is touched meanwhile.
	[Fact]
	public void OnAnIPhoneLevelThreeOpensItsOwnBriefingAfterTheDownloadCheck()
	{
		OpenLevelSelect(RuntimePlatform.IPhonePlayer, 2);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// x 488 is card 2; the touch that begins at 480 lands on card 0 while the check is still
		// pending.
		TouchTap(488);
		Host.Frame();
		Host.SetTouches(new Touch(0, new Vector2(480, 320), TouchPhase.Began));
		Host.Run(0.1f);

		Assert.Same(GameData.sceneMap["Scene01"][2], Brain.currentStage);
		Assert.NotNull(GameObject.Find("LevelTarget(Clone)"));
		Assert.Empty(Host.errors);
	}

	// Off the iPhone, level 3 and up first offer a partner game instead of the briefing.
	[Fact]
	public void OnAndroidThePartnerGameOfferOfLevelThreeEndsInTheGamesOwnAnswer()
	{
		OpenLevelSelect(RuntimePlatform.Android, 2);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// The dialog prefab is registered under the Resources path the game loads it from, and the
		// Yes button is wired to EZYes by name, as the inspector would do.
		GameObject frame = Host.Prefab("FreeDownLoadFrame");
		GameObject dialog = Scenes.Child(frame, "FreeDownLoadFrame", typeof(FreeDownLoadGame));
		FreeDownLoadGame offer = dialog.GetComponent<FreeDownLoadGame>();
		offer.parent = frame;
		offer.myText = Scenes.Child(dialog, "Text", typeof(SpriteText)).GetComponent<SpriteText>();
		UIButton yes = Scenes.Child(dialog, "Yes", typeof(UIButton)).GetComponent<UIButton>();
		yes.scriptWithMethodToInvoke = offer;
		yes.methodToInvoke = "EZYes";
		Resources.Register("UI/Public/FreeDownLoadFrame", frame);

		Tap(488);
		Host.Frame();
		// The game uses its instantiated clone rather than the prefab, so the component is fetched
		// again from the clone.
		offer = GameObject.Find("FreeDownLoadFrame(Clone)").transform.FindChild("FreeDownLoadFrame").GetComponent<FreeDownLoadGame>();
		// No partner server has named a game yet.
		Assert.Contains("【】(unknown)", offer.myText.Text);
		Assert.Null(Brain.currentStage);

		offer.transform.FindChild("Yes").GetComponent<UIButton>().Click();
		Host.Run(0.2f);

		Assert.Null(GameObject.Find("FreeDownLoadFrame(Clone)"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ALockedLevelDoesNothing()
	{
		OpenLevelSelect();
		// A new save leaves card 1 locked, and x 484 taps it.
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

		// A 3-star win followed by a 2-star win of the same stage: the first call returns the next
		// stage's id, and the second must not lower the stored stars.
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
		OpenLevelSelect(null, 3);
		string[,] ids = LevelInitializeData.stageIds;
		Assert.Equal(GameData.sceneMap["Scene02"][0].stID, ids[1, 0]);

		GameStatus.successLv = 2;
		// The flat save arrays count four stages per scene here. Winning ids[0, 3] writes stars at
		// index 3, unlocks index 4 (the first stage of the next scene) and sets that scene's
		// sceneLock entry.
		Assert.Equal(ids[1, 0], GameStatus.unlockStage(ids[0, 3]));

		Assert.True(GameData.userData.sceneLock[1]);
		Assert.True(GameData.userData.levels[4]);
		Assert.Equal(2, GameData.userData.levelStars[3]);
		Assert.False(LevelInitializeData.isLock[1, 0]);
		Assert.True(LevelInitializeData.isLevelPass[0, 3]);
		Assert.Empty(Host.errors);
	}
}

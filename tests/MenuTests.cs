/*
 * Drives the splash, title and mode select menus, the menu and battle sound settings, and the
 * WTest data tool in the emulated engine. Each test checks which scene loads, what Brain and the
 * save hold, and which audio channels are muted. Helpers build each scene's objects by hand and
 * wire buttons to their handlers by method name. Fresh, or OpenModelSelect, which calls it, must
 * come first so the game data and a new save exist. Saved reads the file back, so checks on it
 * show that each change is written at once.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// A clean engine with the game data loaded and a new save, as GameDataLoader leaves them.
	static void Fresh()
	{
		Scenes.Fresh();
		DataLoad.getInstance().load();
	}

	static PresistantVO Saved()
	{
		// Reading this file with a fresh reader shows what reached disk rather than the in-memory
		// GameData.userData.
		string path = Application.persistentDataPath + "/XML_USER_DATA.xml";
		return (PresistantVO)new GameDataReader().load(path, typeof(PresistantVO));
	}

	static void Splash()
	{
		new GameObject("Splash").AddComponent<SimpleSplashScreen>().levelToLoad = "Cover";
	}

	[Fact]
	public void SplashLoadsItsLevelAfterItsDurationOrAtOnceOnAKey()
	{
		Scenes.Fresh();
		Splash();
		// Nothing loads at 9.9 s and Cover loads at 10.1 s, so the splash duration lies between
		// the two.
		Host.Run(9.9f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Cover", Application.loadedLevelName);

		Scenes.Fresh();
		Splash();
		Host.Frame();
		// After one frame of running, a key press loads Cover without waiting out the duration.
		Host.PressKey(KeyCode.A);
		Host.Frame();
		Assert.Equal("Cover", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	// The title scene ("Cover"): GuiCamera with the PV and DUB_UI_Cover channels, and the start
	// button "btn" wired to CoverEvents.EZButton in the inspector.
	static UIButton Cover()
	{
		Scenes.Audio("GuiCamera", "PV", "DUB_UI_Cover");
		GameObject btn = new GameObject("btn");
		btn.AddComponent<Animation>();
		UIButton start = btn.AddComponent<UIButton>();
		CoverEvents cover = new GameObject("CoverEvents").AddComponent<CoverEvents>();
		cover.btn = btn;
		start.scriptWithMethodToInvoke = cover;
		start.methodToInvoke = "EZButton";
		Host.Frame();
		return start;
	}

	[Fact]
	public void TitleStartsTheGuideUntilItIsPassedThenModeSelect()
	{
		Fresh();
		Cover().Click();
		Host.Frame();

		// A new save has not passed the guide, so Start leads to Guide with cloth00, its default
		// weapon and stage st00.
		ClothVO cloth = GameData.clothes["cloth00"];
		Assert.Equal("Guide", Application.loadedLevelName);
		Assert.Equal(cloth.clothID, Brain.currentCharacter.clothID);
		Assert.Equal(cloth.defaultWeaponID, Brain.currentCharacter.weaponID);
		Assert.Same(GameData.stages["st00"], Brain.currentStage);

		// Once the guide is marked passed, the title is rebuilt and the same button leads to
		// ModelSelect instead.
		GameData.userData.isPassGuideGame = true;
		Application.LoadLevel("Cover");
		Host.Frame();
		Cover().Click();
		Host.Frame();
		Assert.Equal("ModelSelect", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	// The menus' music object, created from Resources "BGM/AudioBrain" on the first visit.
	static void AudioBrainPrefab()
	{
		GameObject prefab = Host.Prefab("AudioBrain");
		AudioControl ac = prefab.AddComponent<AudioControl>();
		// The toggle tests find the channels through getAudioSource by these names.
		ac.audiosNames = new string[] { "BGM", "ES", "PV" };
		ac.audios = new AudioSource[3];
		for (int i = 0; i < 3; i++) ac.audios[i] = prefab.AddComponent<AudioSource>();
		Resources.Register("BGM/AudioBrain", prefab);
	}

	/// <summary>
	/// A notice or settings prefab that is itself a button, which the mercenary test clicks to
	/// close it, plus named child buttons with renderers.
	/// </summary>
	static GameObject Panel(string name, params string[] buttons)
	{
		GameObject panel = Host.Prefab(name);
		panel.AddComponent<UIButton>();
		panel.AddComponent<Animation>();
		foreach (string b in buttons)
		{
			GameObject child = Host.Prefab(b);
			child.AddComponent<UIButton>();
			child.AddComponent<Renderer>();
			child.transform.parent = panel.transform;
		}
		return panel;
	}

	// The mode select scene ("ModelSelect"): the three mode buttons, the settings icon and
	// ModelSelectEvents with its notice and settings panel prefabs; started.
	static ModelSelectEvents ModelSelect()
	{
		for (int i = 0; i < 3; i++) new GameObject("Select_Btn" + i).AddComponent<Renderer>();
		ModelSelectEvents menu = new GameObject("ModelSelectEvents").AddComponent<ModelSelectEvents>();
		menu.notOpenMercenary = Panel("NotOpenMercenary");
		menu.notOpenEndless = Panel("NotOpenEndless");
		menu.setupObject = Panel("Setup", "Setup_Sound", "Setup_Music", "Setup_GongZuoRenYuan");
		// The settings icon calls EZSetup on the menu by name.
		UIBtnChangePanel setup = new GameObject("Select_Ico_SheZhi").AddComponent<UIBtnChangePanel>();
		setup.scriptWithMethodToInvoke = menu;
		setup.methodToInvoke = "EZSetup";
		Host.Frame();
		return menu;
	}

	// A new save with the given level flags set, and the mode select screen open.
	static ModelSelectEvents OpenModelSelect(params int[] passed)
	{
		Fresh();
		// Flags go in after the load has made the new save and before the screen starts and reads
		// them.
		foreach (int i in passed) GameData.userData.levels[i] = true;
		AudioBrainPrefab();
		return ModelSelect();
	}

	[Fact]
	public void StoryModeGoesToLevelSelect()
	{
		ModelSelectEvents menu = OpenModelSelect();
		// Setting mode 2 first makes the story button's reset to 0 visible.
		Brain.gameMode = 2;
		Host.Send(menu, "EZButton1");
		Host.Frame();
		Assert.Equal(0, Brain.gameMode);
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MercenaryAndEndlessStayShutUntilTheirLevelsArePassed()
	{
		// With flags 7 and 11 set, both modes stay shut; the next test opens them with 8 and 12.
		ModelSelectEvents menu = OpenModelSelect(7, 11);
		Brain.currentStage = null;
		// EZButton0 is mercenary and EZButton2 is endless; each shows its notice instead of
		// loading a stage.
		Host.Send(menu, "EZButton0");
		Host.Send(menu, "EZButton2");
		Host.Frame();

		Assert.NotNull(GameObject.Find("NotOpenEndless(Clone)"));
		Assert.Null(Brain.currentStage);
		Assert.Equal("", Application.loadedLevelName);
		GameObject.Find("NotOpenMercenary(Clone)").GetComponent<UIButton>().Click();
		Host.Frame();
		Assert.Null(GameObject.Find("NotOpenMercenary(Clone)"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OpenMercenaryAndEndlessBuildTheirStageAndLoadItsScene()
	{
		ModelSelectEvents menu = OpenModelSelect(8, 12);
		string[] scenes = { "Scene01", "Scene02", "Scene03", "Scene04" };
		Host.Send(menu, "EZButton0");
		Host.Frame();

		// Mercenary builds stSoldier with a 45 s limit in game mode 2 and one of the four battle
		// scenes, and uses only enemies known to the data.
		StageVO stage = Brain.currentStage;
		Assert.Equal("stSoldier", stage.stID);
		Assert.Equal(45, stage.stTime);
		Assert.Equal(2, Brain.gameMode);
		Assert.Contains(stage.stagePrefabID, scenes);
		Assert.Equal(stage.stagePrefabID, Application.loadedLevelName);
		Assert.All(stage.stSoldierID, id => Assert.True(GameData.enemies.ContainsKey(id)));
		Assert.All(stage.stBossID, id => Assert.True(GameData.enemies.ContainsKey(id)));
		ClothVO cloth = GameData.clothes[GameData.userData.curCloth];
		Assert.Equal(cloth.clothID, Brain.currentCharacter.clothID);
		Assert.Equal(cloth.defaultWeaponID, Brain.currentCharacter.weaponID);
		// No menu music object is left after entering the battle scene.
		Assert.Null(GameObject.Find("AudioBrain(Clone)"));

		// The menu is built again because the first choice left for a battle scene.
		menu = ModelSelect();
		Host.Send(menu, "EZButton2");
		Host.Frame();
		stage = Brain.currentStage;
		Assert.Equal("stUnlimited", stage.stID);
		Assert.Equal(0, stage.stTime);
		Assert.Equal(1, Brain.gameMode);
		Assert.Contains(stage.stagePrefabID, scenes);
		Assert.Equal(stage.stagePrefabID, Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ShopButtonOpensTheShopAndComesBackHere()
	{
		ModelSelectEvents menu = OpenModelSelect();
		// A different value set first shows that the shop button records ModelSelect as the screen
		// to return to.
		ShopClickReturnLastUI.lastUI = "LevelTarget";
		Host.Send(menu, "EZShop");
		Host.Frame();
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.Equal("ModelSelect", ShopClickReturnLastUI.lastUI);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MenuSoundAndMusicTogglesMuteTheirChannelsAndAreSaved()
	{
		OpenModelSelect();
		AudioControl ac = GameObject.Find("AudioBrain(Clone)").GetComponent<AudioControl>();
		GameObject.Find("Select_Ico_SheZhi").GetComponent<UIBtnChangePanel>().Click();
		Host.Frame();
		Transform setup = GameObject.Find("Setup(Clone)").transform;
		UIButton sound = setup.FindChild("Setup_Sound").GetComponent<UIButton>();

		// The sound switch mutes ES and PV but not BGM, and the file holds the flag after one
		// click.
		sound.Click();
		Assert.True(GameData.userData.isMuteVocal);
		Assert.True(Saved().isMuteVocal);
		Assert.True(ac.getAudioSource("ES").mute);
		Assert.True(ac.getAudioSource("PV").mute);
		Assert.False(ac.getAudioSource("BGM").mute);

		setup.FindChild("Setup_Music").GetComponent<UIButton>().Click();
		Assert.True(Saved().isMuteMusic);
		Assert.True(ac.getAudioSource("BGM").mute);

		// A second sound click unmutes ES while BGM stays muted, because the two flags are
		// independent.
		sound.Click();
		Assert.False(Saved().isMuteVocal);
		Assert.False(ac.getAudioSource("ES").mute);
		Assert.True(ac.getAudioSource("BGM").mute);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BattleSoundAndMusicTogglesMuteTheirChannelsAndAreSaved()
	{
		Fresh();
		// Music is muted in the save before the battle UI starts, so BGM starts muted while ES
		// plays.
		GameData.userData.isMuteMusic = true;
		Brain.gameMode = 0;
		new GameObject("Brain");
		AudioControl ac = Scenes.Audio("UICamera", "BGM", "ES");
		ac.gameObject.AddComponent<Camera>();
		GameUIEvents ui = new GameObject("GameUIEvents").AddComponent<GameUIEvents>();
		Host.Frame();
		Assert.True(ac.getAudioSource("BGM").mute);
		Assert.False(ac.getAudioSource("ES").mute);

		Host.Send(ui, "EZSetupSound");
		Assert.True(Saved().isMuteVocal);
		Assert.True(ac.getAudioSource("ES").mute);

		// Here the music switch turns a muted track back on, clearing the flag both in memory and
		// in the file.
		Host.Send(ui, "EZSetupMusic");
		Assert.False(GameData.userData.isMuteMusic);
		Assert.False(Saved().isMuteMusic);
		Assert.False(ac.getAudioSource("BGM").mute);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DataToolSaveWritesTheFiveDataFilesThatDataLoadReads()
	{
		// WTest writes under the working folder's Assets/Resources/Data: a project folder of its own.
		string project = Path.Combine(Scenes.Fresh(), "project");
		Directory.CreateDirectory(Path.Combine(project, "Assets", "Resources", "Data"));
		// The working folder and Resources.root point at the temporary project and are restored in
		// finally, because both outlive this test.
		string cwd = Directory.GetCurrentDirectory();
		string root = Resources.root;
		try
		{
			Directory.SetCurrentDirectory(project);
			Resources.root = project;
			new GameObject("WTest").AddComponent<WTest>();
			Host.Frame();
			// One GUI pass lets WTest see the pressed Save button and write its files.
			GUI.Press("Save");
			Host.OnGUI();

			// The reload now reads the files just written, so the checks cover the tool's own
			// data.
			DataLoad.getInstance().load();
			Assert.Equal(new[] { "st00", "st08", "st16", "st24" }, GameData.stages.Keys);
			Assert.Equal("st08", GameData.sceneMap["Scene02"][0].stID);
			Assert.Equal(194f, DataLoad.getLight("Scene02").R);
			Assert.Equal(5, DataLoad.getSetPointVOs("Scene03").Length);
			Assert.Equal(7, GameData.enemies.Count);
			Assert.Equal("TEX_CHAR_GuanYu", GameData.enemies["en21"].enTextureID);
			Assert.Equal("wp45", GameData.clothes["cloth40"].defaultWeaponID);
			Assert.Equal(4, GameData.clothShopMap.Count);
			Assert.Equal(9, GameData.weapons.Count);
			Assert.Equal("", GameData.weapons["wp00"].attackEffect[1]);
			Assert.Equal("cloth00", GameData.products["cloth00"].prdItemID);
			Assert.Empty(Host.errors);
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
			Resources.root = root;
		}
	}
}

/*
 * Checks data loading: GameDataLoader on the splash scene, DataLoad.load reading the shipped
 * tables and the XML save at SavePath, and the index and lookup helpers. Each test starts with
 * Scenes.Fresh, so there is no save yet and the first load makes one.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataLoadTests
{
	static string SavePath { get { return Application.persistentDataPath + "/XML_USER_DATA.xml"; } }

	[Fact]
	public void SplashLoadsTheShippedDataAndMakesANewSave()
	{
		Scenes.Fresh();
		new GameObject("GameDataLoader").AddComponent<GameDataLoader>();
		// The frame runs GameDataLoader's start, which does the load.
		Host.Frame();

		Assert.True(GameData.isLoaded);
		Assert.Equal(new[] { 16, 80, 50, 48, 130 }, new[] { GameData.stages.Count, GameData.clothes.Count,
			GameData.weapons.Count, GameData.enemies.Count, GameData.products.Count });
		Assert.Equal(new[] { "st08", "st09", "st10", "st11" }, GameData.sceneMap["Scene02"].ConvertAll(st => st.stID));
		Assert.Equal("wp00", GameData.clothes["cloth00"].defaultWeaponID);
		Assert.Equal(600, GameData.products["wp46"].prdPrice);
		Assert.Equal(4, GameData.atkAniNames[(int)GameData.WeaponType.Spear].Length);

		Assert.True(GameData.isFirstTimeAccessGameFlag);
		Assert.True(File.Exists(SavePath));
		Assert.Equal("cloth40", GameData.userData.curCloth);
		Assert.Equal(0, ShopInitializeData.starLevel_RenWu[8]);
		Assert.True(ShopInitializeData.isLock_RenWu[8]);
	}

	[Fact]
	public void TheNextLoadReadsTheSaveAndTheShopFollowsIt()
	{
		Scenes.Fresh();
		DataLoad.getInstance().load();
		GameData.userData.money = 4321;
		GameData.userData.levels[1] = true;
		// Save arrays hold five levels per shop card: cloth40 is card 8, so 8 * 5 = 40 and 41 are
		// its first two levels. In the same way wp45 is card 9, so 45 and 46.
		GameData.userData.clothes[5 * 8] = GameData.userData.clothes[5 * 8 + 1] = true;
		GameData.userData.weapons[5 * 9] = GameData.userData.weapons[5 * 9 + 1] = true;
		new GameDataReader().save(GameData.userData, SavePath, typeof(PresistantVO));

		// Loading again reads the save written above instead of making a new one.
		DataLoad.getInstance().load();

		Assert.False(GameData.isFirstTimeAccessGameFlag);
		Assert.Equal(4321, GameData.userData.money);
		Assert.True(GameData.userData.levels[1]);
		Assert.Equal(new[] { true, true, false, false, false }, GameData.clothLockMap["cloth40"]);
		// Two owned levels of card 8 give two stars and unlock it.
		Assert.Equal(2, ShopInitializeData.starLevel_RenWu[8]);
		Assert.False(ShopInitializeData.isLock_RenWu[8]);
		Assert.Equal(2, ShopInitializeData.starLevel_DaoJu[9]);
		// Card 0 is owned at no level, so it stays locked.
		Assert.True(ShopInitializeData.isLock_DaoJu[0]);
		// The player's weapon and drops of an owned line become its highest owned level.
		Assert.Equal("wp46", DataLoad.getWeaponLastLvWpID("wp45"));
		Assert.Equal("wp20", DataLoad.getWeaponLastLvWpID("wp20"));
	}

	[Fact]
	public void LookUpsAnswerTheirCallers()
	{
		Scenes.Fresh();
		DataLoad.getInstance().load();

		// Rows of the 4x4 level arrays; shop cards in ShopInitializeData.ModelPath/WeaponPath order.
		Assert.Equal(2, DataLoad.getSceneIndex("Scene03"));
		Assert.Equal(8, DataLoad.getClothIndex("cloth40"));
		Assert.Equal(9, DataLoad.getWeaponIndex("wp45"));
		// Light on the 0-255 scale the brains divide; the scene's spawn areas.
		Assert.Equal(194f, DataLoad.getLight("Scene02").R);
		Assert.Equal(5, DataLoad.getSetPointVOs("Scene04").Length);
		Assert.Equal(329f, DataLoad.getSetPointVOs("Scene01")[1].x);
	}
}

// The start: plays the engine's part for the game's first scene (the splash) on the stand-in.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		// The splash scene's objects: the data loader and the splash that moves on to the title.
		new GameObject("GameDataLoader").AddComponent<GameDataLoader>();
		new GameObject("SplashScreen").AddComponent<SimpleSplashScreen>().levelToLoad = "Cover";

		string level = Application.loadedLevelName;
		while (Application.loadedLevelName == level)
			Host.Frame();

		PresistantVO save = GameData.userData;
		Console.WriteLine("data:   " + GameData.stages.Count + " stages, " + GameData.clothes.Count + " outfits, "
			+ GameData.weapons.Count + " weapons, " + GameData.enemies.Count + " enemies, " + GameData.products.Count + " products");
		Console.WriteLine("save:   " + Application.persistentDataPath + "/XML_USER_DATA.xml ("
			+ (GameData.isFirstTimeAccessGameFlag ? "new" : "read") + ")");
		Console.WriteLine("        money " + save.money + ", unlocked levels " + Array.FindAll(save.levels, open => open).Length + " of " + save.levels.Length);
		Console.WriteLine("level:  " + Application.loadedLevelName);
		foreach (Exception e in Host.errors)
			Console.WriteLine("error:  " + e);
	}
}

using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Loads the game data (Resources/Data, one serialized object a line, as WTest saves it) and the
/// player's save into GameData, and answers the look-ups keyed by scene, outfit and weapon ids.
/// </summary>
public class DataLoad {

	private static DataLoad instance;

	public static DataLoad getInstance(){
		if(instance == null){
			instance = new DataLoad();
		}
		return instance;
	}

	public void load(){
		GameDataReader reader = new GameDataReader();

		// sceneMap keeps each scene's stages in file order, which is their play order.
		GameData.stages = new Dictionary<string, StageVO>();
		GameData.sceneMap = new Dictionary<string, List<StageVO>>();
		foreach(StageVO st in loadData(reader, "XML_STAGES", typeof(StageVO))){
			GameData.stages[st.stID] = st;
			if(!GameData.sceneMap.ContainsKey(st.stagePrefabID)){
				GameData.sceneMap[st.stagePrefabID] = new List<StageVO>();
			}
			GameData.sceneMap[st.stagePrefabID].Add(st);
		}

		GameData.enemies = new Dictionary<string, EnemyVO>();
		foreach(EnemyVO en in loadData(reader, "XML_ENEMIES", typeof(EnemyVO))){
			GameData.enemies[en.enID] = en;
		}

		// The shop looks a price up by the outfit or weapon id, not by prdID.
		GameData.products = new Dictionary<string, ProductVO>();
		foreach(ProductVO prd in loadData(reader, "XML_PRODUCTS", typeof(ProductVO))){
			GameData.products[prd.prdItemID] = prd;
		}

		// The save is read before the shop maps, whose lock lists follow it.
		string savePath = Application.persistentDataPath + "/XML_USER_DATA.xml";
		GameData.userData = null;
		if(File.Exists(savePath)){
			GameData.userData = reader.load(savePath, typeof(PresistantVO)) as PresistantVO;
		}
		GameData.isFirstTimeAccessGameFlag = GameData.userData == null;
		if(GameData.isFirstTimeAccessGameFlag){
			GameData.userData = new PresistantVO(true);
			reader.save(GameData.userData, savePath, typeof(PresistantVO));
		}

		// Each card's levels are listed in file order; level i is owned when the save's flag at
		// 5 * card + i is set.
		GameData.clothes = new Dictionary<string, ClothVO>();
		GameData.clothShopMap = new Dictionary<string, List<ClothVO>>();
		GameData.clothLockMap = new Dictionary<string, List<bool>>();
		foreach(ClothVO cl in loadData(reader, "XML_CLOTHES", typeof(ClothVO))){
			GameData.clothes[cl.clothID] = cl;
			if(!GameData.clothShopMap.ContainsKey(cl.clothPrefabID)){
				GameData.clothShopMap[cl.clothPrefabID] = new List<ClothVO>();
				GameData.clothLockMap[cl.clothPrefabID] = new List<bool>();
			}
			List<ClothVO> levels = GameData.clothShopMap[cl.clothPrefabID];
			GameData.clothLockMap[cl.clothPrefabID].Add(GameData.userData.clothes[5 * getClothIndex(cl.clothPrefabID) + levels.Count]);
			levels.Add(cl);
		}

		GameData.weapons = new Dictionary<string, WeaponVO>();
		GameData.weaponShopMap = new Dictionary<string, List<WeaponVO>>();
		GameData.weaponLockMap = new Dictionary<string, List<bool>>();
		foreach(WeaponVO wp in loadData(reader, "XML_WEAPS", typeof(WeaponVO))){
			GameData.weapons[wp.wpID] = wp;
			if(!GameData.weaponShopMap.ContainsKey(wp.weaponPrefabID)){
				GameData.weaponShopMap[wp.weaponPrefabID] = new List<WeaponVO>();
				GameData.weaponLockMap[wp.weaponPrefabID] = new List<bool>();
			}
			List<WeaponVO> levels = GameData.weaponShopMap[wp.weaponPrefabID];
			GameData.weaponLockMap[wp.weaponPrefabID].Add(GameData.userData.weapons[5 * getWeaponIndex(wp.weaponPrefabID) + levels.Count]);
			levels.Add(wp);
		}

		// A shop card shows one star for each owned level and is locked until it has one.
		for(int i = 0; i < ShopInitializeData.RenWukuangNum; i++){
			ShopInitializeData.starLevel_RenWu[i] = ownedLevels(GameData.userData.clothes, i);
			ShopInitializeData.isLock_RenWu[i] = ShopInitializeData.starLevel_RenWu[i] == 0;
		}
		for(int i = 0; i < ShopInitializeData.DaoJukuangNum; i++){
			ShopInitializeData.starLevel_DaoJu[i] = ownedLevels(GameData.userData.weapons, i);
			ShopInitializeData.isLock_DaoJu[i] = ShopInitializeData.starLevel_DaoJu[i] == 0;
		}

		// Clip names by weapon type (GameData.WeaponType): the attack combo, one clip a step
		// (the spear has four), and walk, hurt, die, fly, idle and full-body hurt.
		GameData.atkAniNames = new Dictionary<int, string[]>();
		GameData.commondAniNames = new Dictionary<int, string[]>();
		string[] typeNames = {"DanShou", "ShuangShou", "ShuangChi", "TuCi", "SheJi"};
		for(int type = 0; type < typeNames.Length; type++){
			string pre = "ACT_" + typeNames[type] + "_";
			if(type == (int)GameData.WeaponType.Spear){
				GameData.atkAniNames[type] = new string[]{pre + "Atk1", pre + "Atk2", pre + "Atk3", pre + "Atk4"};
			}else{
				GameData.atkAniNames[type] = new string[]{pre + "Atk1", pre + "Atk2", pre + "Atk3"};
			}
			GameData.commondAniNames[type] = new string[]{pre + "Walk", pre + "Hurt", pre + "Die", pre + "Fly", pre + "Idle", pre + "FullHurt"};
		}

		GameData.isLoaded = true;
	}

	/// <summary>
	/// Copies Resources/Data/name out to the data folder and reads it back one object a line.
	/// </summary>
	private List<object> loadData(GameDataReader reader, string name, Type clz){
		string path = Application.persistentDataPath + "/" + name + ".xml";
		reader.copyGameData(path, "Data/" + name);
		return reader.loadObjects(path, clz);
	}

	private int ownedLevels(bool[] owned, int card){
		int count = 0;
		for(int i = 0; i < 5; i++){
			if(owned[5 * card + i]){
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// "Scene01".."Scene04" give 0..3, the row of the level arrays.
	/// </summary>
	public static int getSceneIndex(string stagePrefabID){
		return int.Parse(stagePrefabID.Substring("Scene".Length)) - 1;
	}

	/// <summary>
	/// Card of an outfit line: "cloth00" 0, "cloth05" 1 .. "cloth75" 15 (ShopInitializeData.ModelPath).
	/// </summary>
	public static int getClothIndex(string clothPrefabID){
		return int.Parse(clothPrefabID.Substring("cloth".Length)) / 5;
	}

	/// <summary>
	/// Card of a weapon line: "wp00" 0, "wp05" 1 .. "wp45" 9 (ShopInitializeData.WeaponPath).
	/// </summary>
	public static int getWeaponIndex(string weaponPrefabID){
		return int.Parse(weaponPrefabID.Substring("wp".Length)) / 5;
	}

	/// <summary>
	/// The highest level of the weapon's line that the player owns, or the weapon itself when
	/// none is owned.
	/// </summary>
	public static string getWeaponLastLvWpID(string weaponID){
		string prefabID = GameData.weapons[weaponID].weaponPrefabID;
		List<WeaponVO> levels = GameData.weaponShopMap[prefabID];
		List<bool> owned = GameData.weaponLockMap[prefabID];
		string lastID = weaponID;
		for(int i = 0; i < levels.Count; i++){
			if(owned[i]){
				lastID = levels[i].wpID;
			}
		}
		return lastID;
	}

	/// <summary>
	/// Light and set points belong to the scene: they are its first stage's.
	/// </summary>
	public static StageLightVO getLight(string stagePrefabID){
		return GameData.sceneMap[stagePrefabID][0].stageLight;
	}

	public static SetPointVO[] getSetPointVOs(string stagePrefabID){
		return GameData.sceneMap[stagePrefabID][0].setPoint;
	}

	/// <summary>
	/// Asked only when the scene has no set points: the player starts at the scene's centre.
	/// </summary>
	public static Vector3 getPlayerBornPoint(string stagePrefabID){
		return Vector3.zero;
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level select screen: reads the saved progress into the static [scene, stage] arrays and builds
/// the row of 16 level cards, one per stage, in play order.
/// </summary>
public class LevelInitializeData : MonoBehaviour
{
	public GameObject glideDiTu;
	public GameObject levelKuang;
	public float kuangDistance;

	/// <summary>
	/// Indexed [scene, stage] like the save's 4*scene+stage slots. GameStatus.unlockStage writes
	/// them together with the save, so both agree while the game runs.
	/// </summary>
	public static string[,] stageIds = new string[4, 4];
	public static bool[,] isLock = new bool[4, 4];
	public static bool[,] isLevelPass = new bool[4, 4];
	public static int[,] LevelState = new int[4, 4];
	public static bool isCreatOpenModelTip;

	void Start()
	{
		InitLevelData();
		InitLevel();
	}

	void InitLevelData()
	{
		foreach (KeyValuePair<string, List<StageVO>> scene in GameData.sceneMap)
		{
			int sceneId = DataLoad.getSceneIndex(scene.Key);
			for (int i = 0; i < scene.Value.Count; i++)
			{
				stageIds[sceneId, i] = scene.Value[i].stID;
				// Saved flags mean unlocked, so they are inverted. A win always rates 1 or more,
				// so a stage with stars has been passed.
				isLock[sceneId, i] = !GameData.userData.levels[4 * sceneId + i];
				LevelState[sceneId, i] = GameData.userData.levelStars[4 * sceneId + i];
				isLevelPass[sceneId, i] = LevelState[sceneId, i] > 0;
			}
		}
	}

	void InitLevel()
	{
		for (int i = 0; i < 16; i++)
		{
			GameObject kuang = (GameObject)Instantiate(levelKuang);
			kuang.name = kuang.name + i;
			kuang.transform.position = glideDiTu.transform.position + new Vector3(i * kuangDistance, 0, -0.5f);
			kuang.transform.parent = glideDiTu.transform;

			// Card i is stage i%4 of scene i/4, the same order as the save.
			LevelDiTu levelDiTu = kuang.GetComponent<LevelDiTu>();
			levelDiTu.levelId = i + 1;
			levelDiTu.isLock = isLock[i / 4, i % 4];
			levelDiTu.LevelState = LevelState[i / 4, i % 4];
			kuang.GetComponent<GlideScale>().SetScale(1f);
		}
		GlideEvents ge = glideDiTu.GetComponent<GlideEvents>();
		ge.lastObjTra = glideDiTu.transform.GetChild(glideDiTu.transform.childCount - 1);
		ge.startObjTra = glideDiTu.transform.GetChild(0);
		ge.lastObjPos = ge.lastObjTra.position;
		ge.startObjPos = ge.startObjTra.position;
	}
}

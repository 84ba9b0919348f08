/*
 * Holds the current run's state in static fields that any code can read. On a stage clear, it
 * records progress in both LevelInitializeData's per-scene tables and GameData.userData's flat
 * arrays, then returns the id of the stage to load next. reset clears every field except
 * musicTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStatus {
	public static string curStage = string.Empty;
	public static string nextStage = string.Empty;
	public static bool isPause;
	public static int killEnemy;	// 杀敌总数
	public static int stars;		//使用的星数
	public static int points;		//得分
	public static int successLv;	//通过的关卡难度
	public static float musicTime;
	
	public static void reset(){
		isPause = false;
		killEnemy  = 0;
		stars = 0;
		points = 0;
		successLv = 0;
		curStage = string.Empty;
		nextStage = string.Empty;
	}
	
	/// <summary>
	/// The parameter shadows the static curStage. Returns an empty string if no stage in the
	/// scene's list has a matching stID.
	/// </summary>
	public static string unlockStage(string curStage){
		string nextStageName = string.Empty;
		StageVO _curStage = GameData.stages[curStage];
		List<StageVO> stages = GameData.sceneMap[_curStage.stagePrefabID];
		for(int i=0;i<stages.Count;i++){
			if(stages[i].stID == _curStage.stID){
				int sceneIndex = DataLoad.getSceneIndex(_curStage.stagePrefabID);
				if(i<stages.Count-1){//process of stage inside its scene
					nextStageName = stages[i+1].stID;
					LevelInitializeData.isLevelPass[sceneIndex,i] = true;
					LevelInitializeData.isLock[sceneIndex, i+1] = false;
					// User data flattens [scene, stage] as 4*scene+stage; e.g. clearing scene 1
					// stage 2 unlocks levels[7].
					GameData.userData.levels[4*sceneIndex+i+1] = true;
					
					// The star record only rises, when this run's successLv beats it.
					if(successLv>LevelInitializeData.LevelState[sceneIndex,i]){
						LevelInitializeData.LevelState[sceneIndex,i] = successLv;
						GameData.userData.levelStars[4*sceneIndex+i] = successLv;
					}
				}else if(sceneIndex<3){//to unlock next scene's first stage
					GameData.userData.sceneLock[sceneIndex+1] = true;
					LevelInitializeData.isLevelPass[sceneIndex,i] = true;
					LevelInitializeData.isLock[sceneIndex+1,0] = false;
					nextStageName = LevelInitializeData.stageIds[sceneIndex+1,0];
					GameData.userData.levels[4*(sceneIndex+1)] = true;
					
					if(successLv>LevelInitializeData.LevelState[sceneIndex,i]){
						LevelInitializeData.LevelState[sceneIndex,i] = successLv;
						GameData.userData.levelStars[4*sceneIndex+i] = successLv;
					}
				}else if(sceneIndex==3){//all cleared
					LevelInitializeData.isLevelPass[sceneIndex,i] = true;
					nextStageName = LevelInitializeData.stageIds[sceneIndex,3];
					
					if(successLv>LevelInitializeData.LevelState[sceneIndex,i]){
						LevelInitializeData.LevelState[sceneIndex,i] = successLv;
						GameData.userData.levelStars[4*sceneIndex+i] = successLv;
					}
				}
			}
		}
		return nextStageName;
	}
}

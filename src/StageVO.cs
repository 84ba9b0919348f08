/*
 * Plain stage record holding time, enemy counts, soldier and boss settings, four assess values,
 * set points, lighting and a prefab ID, filled by the long constructor.
 */
using UnityEngine;
public class StageVO
{
	public string stName;
	public string stID;
	public int stTime;
	public int[] stTagID;
	public int stEnemyTotal;
	public int stEnemyKill;
	public int stSoldierMin;
	public int stSoldierMax;
	public string[] stSoldierID;
	public int stSoldierBig;
	public int stWeaponBig;
	public string[] stBossID;
	public int[] stBossBornTime;
	public int stAssessGod;
	public int stAssessStrong;
	public int stAssessMedium;
	public int stAssessWeak;
	public SetPointVO[] setPoint;
	public StageLightVO stageLight;
	public string stagePrefabID;

	public StageVO(){
	}
	
	/// <summary>
	/// The argument order differs from the field order: assessMedium comes before assessStrong, and
	/// enemyKill is the last argument.
	/// </summary>
	public StageVO(string id,string name,int time,bool enemyTotalLock,int enemyTotal,
	              int sMin, int sMax, string[] soldierID,
	              int soldierBig, int weapBig,string[] bossId,int[] bossBornTime,int assessGod,int assessMedium,int assessStrong,int assessWeak,SetPointVO[] sp,StageLightVO light,string preID,int enemyKill){
		// stTagID is always set to a one-element array holding 2, whatever the arguments are.
		this.stTagID = new int[]{2};
		this.stName = name;
		this.stID = id;
		this.stTime = time;
		this.stEnemyTotal = enemyTotal;
		this.stSoldierMin = sMin;
		this.stSoldierMax = sMax;
		this.stSoldierID = soldierID;
		this.stSoldierBig = soldierBig;
		this.stWeaponBig = weapBig;
		this.stBossID = bossId;
		this.stAssessGod = assessGod;
		this.stAssessMedium = assessMedium;
		this.stAssessStrong = assessStrong;
		this.stAssessWeak = assessWeak;
		// The set points, the light and the arrays are stored by reference, so later changes to
		// the caller's objects show through here.
		this.setPoint = sp;
		this.stageLight = light;
		this.stagePrefabID = preID;

		this.stBossBornTime = bossBornTime;
		this.stEnemyKill = enemyKill;
	}
}

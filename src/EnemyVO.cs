/*
 * Serializable record of an enemy's stats, drop values and asset IDs.
 */
using System;

[Serializable]
public class EnemyVO
{
	public string enName;
	public string enID;
	public int enType;
	public string enWeapID;
	public int enHp;
	public int enSpeed;
	public int enScan;
	public int enAtkArea;
	public bool enAI;
	public int enAtk;
	public float enAtkRate;
	public int enDrop;
	public string enDropItemID;
	public int enDropWeap;
	public int enDropMoney;
	public string enTextureID;
	public int enWeapAct;
	public float enAtkAniSpd;
	public string enPrefadID;
	/// <summary>
	/// Leaves strings null, numbers at 0 and enAI false.
	/// </summary>
	public EnemyVO(){
	}
	
	/// <summary>
	/// Parameters map to fields in declaration order. enType has the same name as its field, so the
	/// assignment needs this., and the prefabID parameter is stored in enPrefadID.
	/// </summary>
	public EnemyVO(string name,string id,int enType,string wpId,int hp,
	               int speed, int scan, int atkArea, bool ai,int atk, 
	               float atkRate, int drop, string dropItemId,int dropWp, int dropMoney , string textureId,
	               int weapAct, float atkAniSpd, string prefabID ){
		this.enName = name;
		this.enID = id;
		this.enType = enType;
		this.enWeapID = wpId;
		this.enHp = hp;
		this.enSpeed = speed;
		this.enScan = scan;
		this.enAtkArea = atkArea;
		this.enAI = ai;
		this.enAtk = atk;
		this.enAtkRate = atkRate;
		this.enDrop = drop;
		this.enDropItemID = dropItemId;
		this.enDropWeap = dropWp;
		this.enDropMoney = dropMoney;
		this.enTextureID = textureId;
		this.enWeapAct = weapAct;
		this.enAtkAniSpd = atkAniSpd;
		this.enPrefadID = prefabID;
	}
}	

/*
 * Plain record of a cloth's stats and asset IDs; unlike the neighbouring records, it is not marked
 * Serializable.
 */
using UnityEngine;
public class ClothVO
{
	public string clothName;
	public string clothID;
	public int clothHp;
	public float clothHpRecovery;
	public int clothSpeed;
	public int clothAtk;
	public float clothAtkRate;
	public int clothSkill;
	public float clothSkillCoefficient;
	public string defaultWeaponID;
	public string clothTextureID;
	public string clothPrefabID;
	
	public ClothVO(){
	}
	
	/// <summary>
	/// Copies each argument into the field in declaration order; the parameterless constructor
	/// leaves strings null and numbers at 0.
	/// </summary>
	public ClothVO(string name,string id,int hp, float hpRecov,
	               int speed, int atk, float atkRate, int skill, float skillCoefficient, string defaultWeap, string textureID, string prefabID){
		this.clothName = name;
		this.clothID = id;
		this.clothHp = hp;
		this.clothHpRecovery = hpRecov;
		this.clothSpeed = speed;
		this.clothAtk = atk;
		this.clothAtkRate = atkRate;
		this.clothSkill = skill;
		this.clothSkillCoefficient = skillCoefficient;
		this.defaultWeaponID = defaultWeap;
		this.clothTextureID = textureID;
		this.clothPrefabID = prefabID;
	}
}	

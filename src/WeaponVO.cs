/*
 * Serializable weapon record of names, IDs, effect names and a type.
 */
using System;
[Serializable]
public class WeaponVO
{
	public string wpName;
	public string wpID;
	public int wpChAtk;
	public int wpEnAtk;
	public int wpDur;
	public string wpLvUpValue;
	public string weaponEffect;
	public string weaponTail;
	public string[] attackEffect;
	public int weaponType;
	public string weaponPrefabID;
	public WeaponVO(){
	}
	
	/// <summary>
	/// Sets only seven fields: wpChAtk, wpEnAtk and wpDur stay 0, and wpLvUpValue stays null.
	/// </summary>
	public WeaponVO(string name,string id,string weaponEff,string tail, 
	                string[] atkEff,int type,string weapPreID){
		this.wpName = name;
		this.wpID = id;
		this.weaponEffect = weaponEff;
		this.attackEffect = atkEff;
		this.weaponTail = tail;
		this.weaponType = type;
		this.weaponPrefabID = weapPreID;
	}
}	

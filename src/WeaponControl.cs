using UnityEngine;

/// <summary>
/// Weapon type ids as WeaponVO.weaponType holds them; they are the values of GameData.WeaponType.
/// </summary>
public class WeaponControl {
	public const int DaoRen = (int)GameData.WeaponType.SingleHand;	//单手
	public const int WooRen = (int)GameData.WeaponType.DoubleHand;	//双手
	public const int DouRen = (int)GameData.WeaponType.TowHold;		//双持
	public const int CaiRen = (int)GameData.WeaponType.Spear;		//长枪
	public const int ShiRen = (int)GameData.WeaponType.Gun;			//远攻
}

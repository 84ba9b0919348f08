/*
 * Serializable record of a character's name with its cloth and weapon IDs.
 */
using System;

[Serializable]
public class CharacterVO
{
	public string chName;
	public string clothID;
	public string weaponID;
	
	public CharacterVO(){
	}
	
	public CharacterVO(string name,string cloth,string weapon){
		this.chName = name;
		this.clothID = cloth;
		this.weaponID = weapon;
	}

}

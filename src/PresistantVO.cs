/*
 * Serializable record of saved player state: the flags, the unlock arrays for clothes, weapons,
 * levels and scenes, the level stars, money and two mute flags.
 */
using System;

[Serializable]
public class PresistantVO
{
	public bool isBuyGame;
	public bool isJFDOpen000;
	public bool isJFDOpen001;
	public bool isJFDOpen002;
	public bool isJFDOpen003;
	public bool isJFDOpen004;
	public bool isPassGuideGame;
	public bool[] Achievements;
	
	public bool[] clothes;
	public bool[] weapons;
	public string curCloth;
	
	public bool[] levels;
	public int[] levelStars;
	public int money;
	public bool[] sceneLock;

	public bool isMuteMusic;
	public bool isMuteVocal;
	public bool isPassShopGuide;
	public bool[] isShopChangePlayer;
	public PresistantVO(){
	}
	
	/// <summary>
	/// Leaves the isJFDOpen flags, both mute flags, isPassShopGuide and isShopChangePlayer at their
	/// defaults. The arrays are stored by reference, not copied.
	/// </summary>
	public PresistantVO(bool isBuyGame ,bool isPassGuideGame,bool[] Achievements,bool[] clothes, bool[] weapons,string curCloth,bool[] levels,int[] levelStars,int money,bool[] sceneLock){
		this.Achievements = Achievements;
		this.isBuyGame = isBuyGame;
		this.isPassGuideGame = isPassGuideGame;
		this.clothes = clothes;
		this.weapons = weapons;
		this.curCloth = curCloth;
		this.levels = levels;
		this.levelStars = levelStars;
		this.money = money;
		this.sceneLock = sceneLock;
	}

	/// <summary>
	/// Passing false leaves every field at its default, with all arrays null.
	/// </summary>
	public PresistantVO(bool isNewGame){
		if (isNewGame) {
			Achievements = new bool[1];
			isJFDOpen000 = false;
			isJFDOpen001 = false;
			isJFDOpen002 = false;
			isJFDOpen003 = false;
			isJFDOpen004 = false;
			isBuyGame = false;
			isPassGuideGame = false;
			isMuteMusic = false;
			isMuteVocal = false;
			isShopChangePlayer = new bool[16];

			clothes = new bool[80];
			// These fill loops only repeat the false and 0 values that new arrays already hold.
			for (int i = 0; i < clothes.Length; i++) {
				clothes [i] = false;
			}
			
			weapons = new bool[50];
			for (int i = 0; i < weapons.Length; i++) {
				weapons [i] = false;
			}
			curCloth = "cloth40";
			levels = new bool[16];
			for (int i = 0; i < levels.Length; i++) {
				levels [i] = false;
			}
			// After the loop, only the first of the 16 levels is true.
			levels[0] = true;
			
			levelStars = new int[16];
			for (int i = 0; i < levelStars.Length; i++) {
				levelStars [i] = 0;
			}
			money = 0;

			isPassShopGuide = false;
			// Holds four scene entries, and only the first one is true.
			sceneLock = new bool[]{true,false,false,false};
		}
	}


}

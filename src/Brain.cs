using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Base for the central game controller; subclasses handle player, enemy, weapon and pause events.
/// </summary>
public abstract class Brain : MonoBehaviour {
	public enum GameMode{
		Story,
		Unlimited,
		Soldier,
	}
	/// <summary>
	/// Holds the GameMode as an int, so callers compare it with (int)GameMode values.
	/// </summary>
	public static int gameMode = (int)GameMode.Story;
	public AudioClip bossBigSound;	//boss放招式个牛逼的声音
	public AudioClip takeItemSound;
	public AudioClip eyeAgainstSound;
	public AudioClip loseSysSound;
	public AudioClip winSysSound;
	public AudioClip bossWarnningSound;
	//主角相关
	public const string PLAYER_VOCAL_HEAD = "DUB_CHAR_";
	public const string PLAYER_STATUS_ENTER = "_Enter";		//进场
	public const string PLAYER_STATUS_HURT = "_Hurt";		//受伤
	public const string PLAYER_STATUS_SKILL = "_Skill";		//招术
	public const string PLAYER_STATUS_LOSE = "_Lose";		//失败
	public const string PLAYER_STATUS_WIN = "_Win";			//胜利
	
	protected const string skillAniName01 = "ACT_BiSha1";	//大招时播放的动画
	protected const string skillAniName02 = "ACT_BiSha2";	//大招时播放的动画
	protected const string skillAniName03 = "ACT_BiSha3";	//大招时播放的动画
	protected const string skillAniName04 = "ACT_BiSha4";	//大招时播放的动画
	
	//-----------------静态变量（方便在别处使用）
	protected static List<GameObject> dropWeapons;		//注意用到了theList.Remove(obj)，该操作不能作用与数组！
	protected static List<string> dropWeaponID;			//由于武器刷新会销毁和创建对象，所以，该列表存放着武器的ID,方便释放之后重建。
	public static CharacterVO currentCharacter;			//当前玩家角色的配置信息
	public static float curSuperHp;						//主角当前的槽值
	public static int enemyCount;						//当前还活着的敌人数量
	public static StageVO currentStage;					//当前关关卡的信息
	//------------------成员变量，在外部脚本中初始化
	public bool isRestart;
	//---------------------以下是抽象方法

	//场景切换结束
	public abstract void transferToNewSceneCompeleted();
	/// <summary>
	/// Rebuilds the training-ground containers.
	/// </summary>
	public abstract void resetGeneralContainer();		//训练场相关

	//角色相关
	public abstract void showTail();					//角色技能触发尾迹
	public abstract void showAttEffect(int index);		//角色攻击时，会触发攻击的特效
	public abstract void takeItem(GameObject item);		//player拿起道具时的处理
	public abstract void playerHurt(int hp);			//主角受伤
	public abstract void playerReserve(int hp);			//主角的血量恢复
	public abstract void playerDie();					//主角死亡
	/// <summary>
	/// Pass true for a revive in the room and false for a revive during battle.
	/// </summary>
	public abstract void reborn(bool flag);				//复活 ,【传true代表是在room中复活，传false代表复活来自battle中】
	//敌人相关
	public abstract void enemyDie(GameObject enObj);	//敌人死亡的处理
	public abstract void enemyHurt(float damage,float currentHp,
	                               GameObject enemyObj
	                               ,int type);			//敌人受伤的处理
	public abstract void skillSound();					//主角skill时特殊声效
	//updateUI相关
	public abstract void setWeaponEnable(bool enable);	//阻止主角在不需要的时候取武器
	public abstract void destroySuperBtnAni();			//删除ui上的动画脚本（当大招条满时播放的动画）
	
	//武器相关
	public abstract void changeWeapon(GameObject weapObj,string wpID);	//换上指定的武器（释放完武器时调用）
	/// <summary>
	/// Handles both picking a weapon up and it landing on the ground.
	/// </summary>
	public abstract void changeWeapon(GameObject weapObj);					//武器的切换操作（包括拾取和降落地上后的操作）
	public abstract void setPause(bool pause);							//设置游戏的暂停操作
	public abstract void setTimeScalePause();							//设置游戏的暂停操作
	/// <summary>
	/// Takes the weapon out of the drop pool, lowering the count of dropped weapons.
	/// </summary>
	public abstract void refreshDropWeaponPool(GameObject weapObj);		//操作武器池（减小武器个数）
	public abstract Vector3 getClosestEnemy();								//获取视线范围内离自身最近的敌人

}

using UnityEngine;

/// <summary>
/// Melee weapon of an enemy; ranged enemies deal damage through bullets instead, so this trigger
/// returns at once for them.
/// </summary>
public class EnemyWeapon : MonoBehaviour {
	
	//敌人
	public GameObject enemy;
	
	//敌人的脚本
	private EnemyControl eScript;

	// Use this for initialization
	void Start () {
		eScript = enemy.GetComponent("EnemyControl") as EnemyControl;
	}
	
	// Update is called once per frame
	void Update () {
	}
		
	void OnTriggerStay(Collider other) {
		
		//如果是射击武器，返回
		if(eScript.GetIsUseRangedWeapon()){
			return;
		}
		
		//判断敌人状态
		switch(eScript.GetState()){
		//待机状态
		case 0:
			break;
		//攻击状态
		case 1:
			//攻击
			AttackBehaviorForTriggerStay(other);
			break;
		//死亡
		case 2:
			break;
		//Boss
		case 3:
			break;
		case 4:
			break;	
		
		}
	}	
		
	//攻击的行为
	private void AttackBehaviorForTriggerStay(Collider other) {
		//如果碰到的物体tag为：Player,并且PlayerControl脚本不为空
		if(other.gameObject.CompareTag("Player") && other.gameObject.GetComponent("PlayerControl") != null && !eScript.GetIsUseRangedWeapon()){
			PlayerControl pcScript = other.gameObject.GetComponent("PlayerControl") as PlayerControl;
			
			//如果正在攻击，造成伤害
			if(eScript.GetIsAttacking()){
				pcScript.Hurt(eScript.GetDamagePoint());
			}			
		}
	}
}

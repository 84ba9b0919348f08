/*
 * Damages every Enemy-tagged object with EnemyControl that stays in this trigger while the
 * player's skill is inside a hit window. The window compares hitTime {6,10} with the skill clip's
 * normalizedTime multiplied by the model's clip count; for example, 0.5 × 10 clips = 5 falls
 * outside, while 0.7 × 10 = 7 falls inside. Damage is applied on every stay callback within the
 * window.
 */
using UnityEngine;

public class Skill_04 : MonoBehaviour {
	//金庸的载体
	public GameObject playerContainer;
	//金庸的脚本
	private PlayerControl pcScript;
	
	//指定技能打击范围
	private int[] hitTime;
	
	// Use this for initialization
	void Start () {
		playerContainer = GameObject.Find("PlayerContainer");
		pcScript = playerContainer.GetComponent("PlayerControl") as PlayerControl;
		hitTime = new int[2]{6,10};
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerStay(Collider other){
		//判断打击刀
		if(hitTime[0] > pcScript.model.animation[pcScript.GetPlayerSkillAni()].normalizedTime * pcScript.model.animation.GetClipCount()
			|| hitTime[1] < pcScript.model.animation[pcScript.GetPlayerSkillAni()].normalizedTime * pcScript.model.animation.GetClipCount())
		{
			return;
		}
		//被打物体有Enemy的Tag并且有EnemyControl的script
		if(other.gameObject.CompareTag("Enemy") && other.gameObject.GetComponent("EnemyControl") != null){
			EnemyControl eScript = other.gameObject.GetComponent("EnemyControl") as EnemyControl;

			// The product is truncated toward zero; for example, a coefficient of 1.2 × damage
			// point 33 = 39.6 gives 39.
			int damage = (int)(pcScript.GetSkillCoefficient() * pcScript.GetDamagePoint());
			
			eScript.Hurt(0,damage,1);
				
		}
	}
}

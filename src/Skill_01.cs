using UnityEngine;

public class Skill_01 : MonoBehaviour {
	
	//金庸的载体
	public GameObject playerContainer;

	//金庸的脚本
	private PlayerControl pcScript;
	
	//打击特效
	public GameObject hitEff;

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
	
	/// <summary>
	/// Damage applies only while normalizedTime times the clip count lies within 6 to 10 inclusive;
	/// outside that window the trigger is ignored.
	/// </summary>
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
			// No hit effect for hurt, dead or flying enemies, but damage below is still applied to
			// them.
			if(eScript.GetState() != (int)EnemyControl.enemyStateEnum.Die && eScript.GetState() != (int)EnemyControl.enemyStateEnum.Fly && eScript.GetState() != (int)EnemyControl.enemyStateEnum.Hurt){
				Vector3 hitEffectPos = new Vector3(other.transform.position.x,other.transform.position.y + 28,other.transform.position.z);
				GameObject hitEffectObj = (GameObject)Instantiate(hitEff,hitEffectPos,other.transform.rotation);
				
				Destroy(hitEffectObj,2f);
			}
			
			int damage = (int)(pcScript.GetSkillCoefficient() * pcScript.GetDamagePoint());
							
			eScript.Hurt(0,damage,1);				
		}
	}
}

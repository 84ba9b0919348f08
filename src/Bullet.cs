/*
 * Moves a projectile along its local forward axis every frame and destroys it once it is farther
 * than its range from where it was initialised. initBullet must run right after the bullet is
 * placed: until then speed and range are 0 and the start point is the origin. On a trigger
 * contact, a player's bullet hurts only Enemy-tagged objects with EnemyControl and spawns the hit
 * effect. An enemy's bullet hurts only Player-tagged objects with PlayerControl. In both cases the
 * bullet is destroyed only on such a hit and passes through anything else.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	//打中后产生特效
	public GameObject hitEffect;
	
	public GameObject model;
	
	//玩家使用
	private bool isPlayerUse;
	private Vector3 direction;
	private float speed;
	private float distance;			
	
	//伤害值
	private int damage;
	
	//起始点
	private Vector3 startPoint;
	
	// Use this for initialization
	void Start () {
		
	}
	
	//得到起始点
	private void GetStartPoint(){
		startPoint = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		//如果是玩家使用
		if(GetIsPlayerUse()){
			transform.Translate(Vector3.forward * GetSpeed()  * Time.deltaTime,Space.Self);
		}else{
			transform.Translate(Vector3.forward * GetSpeed()  * Time.deltaTime,Space.Self);
		}
		
		//超出可飞行范围，销毁
		if(Vector3.Distance(startPoint,transform.position) > distance){
			Destroy(gameObject);
		}
	}	
	
	//初始化子弹
	public void initBullet(bool isPlayerUse,int damage){
		SetIsPlayerUse(isPlayerUse);
		SetDamage(damage);
		//初始化数据
		SetSpeed(150.0f);
		// Reads the current position, so the bullet must already sit at its firing point when
		// initBullet is called.
		GetStartPoint();
		// At 150 units per second the 500-unit range is covered in about 3.3 seconds, after which
		// Update destroys the bullet.
		SetDistance(500.0f);
	}
	
	//打中之后
	void OnTriggerEnter(Collider other) {
		//如果是玩家使用
		if(GetIsPlayerUse()){
			
			//获得打中物体的脚本
			if(other.gameObject.CompareTag("Enemy") && other.gameObject.GetComponent("EnemyControl") != null){
				EnemyControl eScript = other.gameObject.GetComponent("EnemyControl") as EnemyControl;
				// The damage passed is the bullet's own damage plus the enemy's damage point, for
				// example 10 + 5 = 15; the first and third arguments are 0.
				eScript.Hurt(0 , (GetDamage()+eScript.GetDamagePoint()), 0);
							
				// The effect is placed 28 units above the target's pivot and takes the target's
				// rotation.
				Vector3 hitEffectPos = new Vector3(other.transform.position.x,other.transform.position.y + 28,other.transform.position.z);
				if(hitEffect!=null){
					GameObject hitEffectObj = (GameObject)Instantiate(hitEffect, hitEffectPos, other.transform.rotation);
				}
				Destroy(gameObject);
			}
		}else{
			//获得打中物体的脚本
			if(other.gameObject.CompareTag("Player") && other.gameObject.GetComponent("PlayerControl") != null){
				PlayerControl pcScript = other.gameObject.GetComponent("PlayerControl") as PlayerControl;
				pcScript.Hurt(GetDamage());    				
				Destroy(gameObject);				
			}
		}
    }
	
	//设定是谁使用
	private void SetIsPlayerUse(bool isPlayerUse){
		this.isPlayerUse = isPlayerUse;
	}
	
	//得到玩家是不是使用
	public bool GetIsPlayerUse(){
		return isPlayerUse;
	}

	//设定射击的方向
	private void SetDirection(Vector3 direction){
		this.direction = direction;
	}
	
	//得到射击方向
	public Vector3 GetDirection(){
		return direction;
	}
	
	//设定子弹飞行的速度
	private void SetSpeed(float speed){
		this.speed = speed;
	}
	
	//得到子弹飞行速度
	public float GetSpeed(){
		return speed;
	}
	
	//设定可以射击的距离
	private void SetDistance(float distance){
		this.distance = distance;
	}
	
	//得到射击距离
	public float GetDistance(){
		return distance;
	}
	
	//设定子弹的伤害
	private void SetDamage(int damage){
		this.damage = damage;
	}
	
	//得到子弹的伤害
	public int GetDamage(){
		return damage;
	}
}

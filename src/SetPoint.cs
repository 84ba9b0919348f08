/*
 * Spawn point that tracks whether the player is inside its trigger. A stay contact with a
 * Player-tagged collider switches it to Attack, and the player leaving switches it back to Hold.
 * init sets the id, the starting state and the enemy count, and allocates enemies with one empty
 * slot per enemy.
 */
using UnityEngine;

public class SetPoint:MonoBehaviour{
	
	/// <summary>
	/// Values are stored as plain ints in setPointState and compared through casts.
	/// </summary>
	public enum setPointStateEnum{
		Hold = 0,
		Attack = 1,
	};
	
	//每个出怪点的Id，用于分辨是怎么样的出怪点。
	private int setPointId;
	
	//放置敌人
	public GameObject enemy;
	public GameObject[] enemies;
	
	//出怪点的状态
	private int setPointState;	
	
	//出怪数量
	private int enemyTotal;
	
	// Use this for initialization
	void Start () {
				
	}
	
	// Update is called once per frame
	void Update () {
				
	}
	
	//设定Id
	private void SetSetPointId(int id){
		this.setPointId = id;
	}
	
	//获得Id
	public int GetSetPointId(){
		return this.setPointId;
	}	
	
	//设定状态
	private void SetSetPointState(int state){
		this.setPointState = state;
	}

	//获得状态
	public int GetSetPointState(){
		return this.setPointState;
	}	
	
	public int GetEnemyTotal(){
		return this.enemyTotal;
	}
	
	private void SetEnemyTotal(int total){
		this.enemyTotal = total;
	}
	
	//改变状态
	private void ChangeState(int state){
		switch(setPointState){
		case (int)setPointStateEnum.Hold:
			break;
		case (int)setPointStateEnum.Attack:
			break;
		default:
			break;
		}	
		SetSetPointState(state);
	}
	
	private void Acttack(){
		ChangeState((int)setPointStateEnum.Attack);
	}
	
	private void Hold(){
		ChangeState((int)setPointStateEnum.Hold);
	}
	
	private void OnTriggerStay(Collider other) {
		if(other.gameObject.tag.Equals("Player")){
			// The state check means the switch to Attack happens once on entry rather than on
			// every stay callback.
			if(GetSetPointState() != (int)setPointStateEnum.Attack){
				Acttack();
			}
		}
	}

	private void OnTriggerExit(Collider other) {
		if(other.gameObject.tag.Equals("Player")){
			Hold();
		}						
	}
	
	//初始化
	public void init(int id,int status,int enemyTotal){
		SetSetPointId(id);
		SetSetPointState(status);
		ChangeState(status);
		SetEnemyTotal(enemyTotal);
		// An enemyTotal of 0 gives an empty array, and a negative value makes this allocation
		// throw.
		enemies = new GameObject[GetEnemyTotal()];
		
	}
}

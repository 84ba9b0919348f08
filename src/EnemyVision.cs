/*
 * Switches the enemy to Attack when the player comes within distance of enemyMain while its
 * EnemyControl is in Move; in every other state the component does nothing.
 */
using UnityEngine;

public class EnemyVision : MonoBehaviour {
	public GameObject player;
	public GameObject enemyMain;
	public GameObject enemyModel;
	public int viewDistance;
	public int distance;
	
	private EnemyControl eScript;

	// Use this for initialization
	void Start () 
	{
		// The controller is read from enemyMain, not from this object.
		eScript = enemyMain.GetComponent("EnemyControl") as EnemyControl;
	}
	
	// Update is called once per frame
	void Update () 
	{				
		switch(eScript.GetState())
		{
			case (int)EnemyControl.enemyStateEnum.Move:
				if(eScript.GetState() == (int)EnemyControl.enemyStateEnum.Hurt ||
					eScript.GetState() == (int)EnemyControl.enemyStateEnum.Fly)
					return;
				// Distance is measured in 3D between the two root positions, with height included.
				if (CountDistance() <= distance) 
				{
                    eScript.ChangeState((int)EnemyControl.enemyStateEnum.Attack);
                }
				break;
			case (int)EnemyControl.enemyStateEnum.Attack:
				break;
			case (int)EnemyControl.enemyStateEnum.Hurt:
				return;
			case (int)EnemyControl.enemyStateEnum.Die:
				return;
			case (int)EnemyControl.enemyStateEnum.Idle:
				break;
			case (int)EnemyControl.enemyStateEnum.Monitor:
				break;
			default:
				return;
		}
	}
	
	float CountDistance()
	{
		return Vector3.Distance(enemyMain.transform.position, player.transform.position);
	}
	
	/// <summary>
	/// Sets the range that Update compares against.
	/// </summary>
	public void SetEnemyAtkDistance(int dis)
	{
		distance = dis;
	}
	
}

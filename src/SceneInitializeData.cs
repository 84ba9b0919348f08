/*
 * Copies the saved sceneLock flags, inverted, into static isLockScene, then puts a copy of
 * suoTouObject just in front of each locked sceneKuang entry.
 */
using UnityEngine;

public class SceneInitializeData : MonoBehaviour {
	public GameObject suoTouObject;
	public GameObject[] sceneKuang;
	public static bool[] isLockScene=new bool[]{false,true,true,true};
	public static int SceneId;
	// Use this for initialization
	void Start () {
		for(int i=0;i<GameData.userData.sceneLock.Length;i++)
		{
			isLockScene[i]=!GameData.userData.sceneLock[i];
		}	
		
		// sceneKuang must have at least as many entries as isLockScene.
		for(int i=0;i<isLockScene.Length;i++)
		{
			if(isLockScene[i])
			{
				GameObject suoTou=(GameObject)Instantiate(suoTouObject);
				suoTou.transform.position=sceneKuang[i].transform.position+new Vector3(0,0,-0.1f);
				suoTou.transform.parent=sceneKuang[i].transform;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

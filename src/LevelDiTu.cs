/*
 * At start, when isLock is set, tints this object and its direct children a translucent grey;
 * InitObject spawns a prefab copy parented to this object.
 */
using UnityEngine;

public class LevelDiTu : MonoBehaviour {
	private int glideObjectId;
	public GameObject GodObject;
	public GameObject StrongObject;
	public GameObject MiddleObject;
	public GameObject YoungObject;
	
	public int LevelState;
	public int levelId;
	public bool isLock=true;
	
	// Use this for initialization
	void Start () {
		if(isLock)
		{
			transform.renderer.material.color=new Color(0.3f,0.3f,0.3f,0.8f);//调试关卡的时候把这里设为false；
			for(int i=0;i<transform.childCount;i++)
			transform.GetChild(i).renderer.material.color=new Color(0.3f,0.3f,0.3f,0.8f);	
		}
	}
	
	void InitObject(GameObject obj)
	{
		GameObject o=(GameObject)Instantiate(obj);
		// Places the copy 1.5 right, 1.5 down and 0.2 lower on z than this object, so it sits at a
		// lower z than its parent.
		o.transform.position=transform.position+new Vector3(1.5f,-1.5f,-0.2f);
		o.transform.parent=transform;
	}
	// Update is called once per frame
	void Update () {
	
	}
}

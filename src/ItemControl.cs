/*
 * A pickup that optionally reskins its model and despawns after destroyTime seconds on the ground.
 * When an object tagged Player touches it, it stops that timer and hands itself to brain.takeItem,
 * so its spawner must set brain.
 */
using UnityEngine;

public class ItemControl : MonoBehaviour {
	public string itemName;  //道具名
	public float destroyTime;
	public bool isInHand;
	private float elapsedTime;		//时间记时     
	public float itemDur;
	public Texture tex;
	public Brain brain;			//脚本入口
	public int star;
	// Use this for initialization
	void Start () {
		if(tex!=null){//if has texture, replace
			gameObject.transform.FindChild("MDL_ITEM_Public").gameObject.renderer.material.mainTexture = tex;
			if("item100".Equals(itemName)){
				gameObject.transform.FindChild("MDL_ITEM_Public").gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
			}
		}
	}
	
	void Update () {
		if(isInHand){
			return ;
		}else{
			elapsedTime+=Time.deltaTime;
		    // Only ground time counts; once isInHand is set, the timer freezes.
		    if(elapsedTime > destroyTime){
				Destroy(gameObject);
		    }
		}
	}
	void OnTriggerStay(Collider other){
	
	}
	
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Player")){
			isInHand = true;
			brain.takeItem(gameObject);//调用脚本实现
		}
	}
}

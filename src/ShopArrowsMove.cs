/*
 * Bobs an arrow above its parent: each frame it rises 0.01 and fades by 5 of 255, then restarts
 * after about 50 frames.
 */
using UnityEngine;

public class ShopArrowsMove : MonoBehaviour {
	
	
	public GameObject parent = null;
	
	private float speed = 0f;
	private float alpha = 255f;
	
	void Start () {
	
	}
	

	void Update () 
	{	
		speed += 0.01f;
		alpha -= 5f;
		
		if (speed >= 0.5f) {
			speed = 0f;
			alpha = 255f;
		}
		
		transform.position = parent.transform.position + new Vector3(0,speed + 0.1f,-0.5f);
		renderer.material.color = new Color(0.5f, 0.5f, 0.5f, alpha / 255); 
	}
}

/*
 * Keeps this UI object over a 3D model each frame by projecting the model through the main camera
 * and mapping the pixel position into UI units, 90 units above the model at z -110.
 */
using UnityEngine;

public class PlayerFollow : MonoBehaviour
{
	
	public GameObject model;
	public Camera camera3D;
	
	// 屏幕的大小
	private float screenW;
	private float screenH;
	
	// 屏幕与正交相机的比率
	private float rate;

	// 正交相机的大小
	private float orthographicSize = 384f;
	
	private GameObject UI;
	
	// Use this for initialization
	void Start ()
	{
		UI = GameObject.Find("UI");
		camera3D = GameObject.Find("Main Camera").camera;
		screenW = Screen.width;
		screenH = Screen.height;
		orthographicSize = 384f;
		// Pixels to UI units, assuming a UI half-height of 384: a 768-pixel-high screen gives 1.0,
		// a 1536-pixel one 0.5.
		rate = orthographicSize / (screenH / 2);	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.rotation = Quaternion.Euler(0, 0, 0);

		Vector3 screenPos = camera3D.WorldToScreenPoint(model.transform.position);
		// Negative z means the model is behind the camera; the object keeps its last position.
		if (screenPos.z < 0) {
			return;
		}
		
		Vector2 point = screenPos;
		point.x *= rate;
		point.y *= rate;
		// Moves the origin from the screen's bottom-left corner to the UI root's centre, so a
		// model at the screen centre lands on the UI position.
		point.x += UI.transform.position.x - screenW / 2 * rate;
		point.y += UI.transform.position.y - screenH / 2 * rate;
		transform.position = new Vector3(point.x, point.y + 90, -110);
	}
	
	
	
}

/*
 * A reward number that pops up over a model and fades out. Start places it once, 80 units above
 * the model's projected screen position. Update lifts it 2 units per frame while alpha climbs 5
 * per frame from 0 to 255 over 51 frames. It then holds its place and fades 5 per frame,
 * destroying itself after about 102 frames in all.
 */
using UnityEngine;

public class RewardNum : MonoBehaviour
{
	
	public GameObject model;

	public Camera camera3D;
	
	// 屏幕的大小
	private float screenW;
	private float screenH;
	
	private float iconW;
	
	// 屏幕与正交相机的比率
	private float rate;
	private float aphle;

	// 正交相机的大小
	private float orthographicSize = 384f;
	
	private GameObject UI;
	
	private bool isFadeIn = true;

	// Use this for initialization
	void Start ()
	{
		UI = GameObject.Find("UI");
		
		// Assigned but never read.
		iconW = 22.5f;
		screenW = Screen.width;
		screenH = Screen.height;
		orthographicSize = 384f;
		rate = orthographicSize / (screenH / 2);
		camera3D = GameObject.Find("Main Camera").camera;


		transform.rotation = Quaternion.Euler(0, 0, 0);

		Vector3 screenPos = camera3D.WorldToScreenPoint(model.transform.position);
		// If the model is behind the camera, the number stays where it was spawned.
		if (screenPos.z < 0) {
			return;
		}
		
		Vector2 point = screenPos;
		point.x *= rate;
		point.y *= rate;
		point.x += UI.transform.position.x - screenW / 2 * rate;
		point.y += UI.transform.position.y - screenH / 2 * rate;
		transform.position = new Vector3(point.x, point.y + 80, -110);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isFadeIn) {
			aphle += 5.0f;
			// Rotation was set to identity in Start, so this local-space move goes straight up on
			// screen.
			transform.Translate(Vector3.up * 2);
			if (aphle >= 255) {
				isFadeIn = false;
				aphle = 255;
			}
		} else {
			transform.Translate(0, 0, 0);
			aphle -= 5.0f;
			if (aphle <= 0) {
				GameObject.Destroy(gameObject);
			}
		}
		// Children share the tint, so the whole number fades together.
		renderer.material.color = new Color(0.5f, 0.5f, 0.5f, aphle / 255.0f);
        for (int i = 0; i < transform.childCount; i++) {
        	transform.GetChild(i).renderer.material.color = new Color(0.5f, 0.5f, 0.5f, aphle / 255.0f);
        }
	}
}

/*
 * A floating label that follows a model on screen and shows one of six PropLanguage prefabs chosen
 * by laugageId. SetLaugageId must run before Start, which reads the id once. Update places it 350
 * units above the model using the same screen-to-UI mapping as PlayerFollow, fades it after
 * ClickProp, and for id 3 destroys it once the model's PlayerWeapon reports it is in hand.
 * OnDestroy then moves the new-player guide on at steps 3 and 5.
 */
using UnityEngine;

public class PropLaugage : MonoBehaviour
{
	private int laugageId = 0;
	
	public GameObject model;
	
	private PlayerWeapon pScript;
	
	private ItemControl iScript;
	
	public Camera camera3D;
	
	// 屏幕的大小
	private float screenW;
	private float screenH;
	
	// 屏幕与正交相机的比率
	private float rate;

	// 正交相机的大小
	private float orthographicSize = 384f;
	
	private GameObject UI;
	
	public void SetLaugageId(int id) {
		laugageId = id;
	}

	// Use this for initialization
	void Start ()
	{
		UI = GameObject.Find("UI");
		GameObject obj = null;
		// An id outside 0 to 5 leaves obj null, and setting its position below throws
		// NullReferenceException.
		if (laugageId == 0) {
			obj = (GameObject)GameObject.Instantiate(Resources.Load(propLaugagePath + "PropLanguage11"));
		} else if (laugageId == 1) {
			obj = (GameObject)GameObject.Instantiate(Resources.Load(propLaugagePath + "PropLanguage12"));
		} else if (laugageId == 2) {
			obj = (GameObject)GameObject.Instantiate(Resources.Load(propLaugagePath + "PropLanguage13"));
		} else if (laugageId == 3) {
			obj = (GameObject)GameObject.Instantiate(Resources.Load(propLaugagePath + "PropLanguage14"));
		} else if (laugageId == 4) {
			obj = (GameObject)GameObject.Instantiate(Resources.Load(propLaugagePath + "PropLanguage15"));
		} else if (laugageId == 5) {
			obj = (GameObject)GameObject.Instantiate(Resources.Load(propLaugagePath + "PropLanguage16"));
		}
		obj.transform.position = transform.position + new Vector3(0, 20, -6);
		obj.transform.parent = transform;
		
		screenW = Screen.width;
		screenH = Screen.height;
		orthographicSize = 384f;
		rate = orthographicSize / (screenH / 2);	
		
		camera3D = GameObject.Find("Main Camera").camera;
		
		// pScript is fetched only for id 3, the only id whose Update reads it.
		if (laugageId == 3) {
			pScript = model.GetComponent("PlayerWeapon") as PlayerWeapon;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		transform.rotation = Quaternion.Euler(0, 0, 0);

		Vector3 screenPos = camera3D.WorldToScreenPoint(model.transform.position);
		// While the model is behind the camera this return also skips the fade and the in-hand
		// check.
		if (screenPos.z < 0) {
			return;
		}
		
		Vector2 point = screenPos;
		point.x *= rate;
		point.y *= rate;
		point.x += UI.transform.position.x - screenW / 2 * rate;
		point.y += UI.transform.position.y - screenH / 2 * rate;
		transform.position = new Vector3(point.x, point.y + 350, -110);
		
		if (isAlpha) {
			// Alpha drops by 3 per frame from 255, so it reaches 0 after 85 frames.
			alpha -= 3;
			renderer.material.color = new Color(0.5f, 0.5f, 0.5f, ((float)alpha)/255.0f);
	        for (int i = 0; i < transform.childCount; i++) {
	        	// Children get the same tint so the whole label fades; each child needs a renderer
	        	// or this line throws.
	        	transform.GetChild(i).renderer.material.color = new Color(0.5f, 0.5f, 0.5f, ((float)alpha) / 255.0f);
	        }
		}
		
		if (laugageId == 3) {
			if (!pScript.GetIsInHand()) {
				return;
			} else {
				GameObject.Destroy(gameObject);
			}
		}
		
	}
	
	private int alpha = 255;
	
	public void ClickProp()
	{
		isAlpha = true;
	}
	
	private bool isAlpha = false;
	
	private string propLaugagePath = "UI/Gaming/PropLanguage/";
	
	/// <summary>
	/// Needs an object named Brain with NewPlayerGuidBrain; removing the label at guide step 3 or 5
	/// completes that step.
	/// </summary>
	private void OnDestroy()
	{
		GameObject brainObj = GameObject.Find("Brain");
		NewPlayerGuidBrain newPlayerGuidBrain = brainObj.GetComponent("NewPlayerGuidBrain") as NewPlayerGuidBrain;
		if (newPlayerGuidBrain.guideStep == 3 || newPlayerGuidBrain.guideStep == 5) {
			newPlayerGuidBrain.nextStep();
		}
	}
	
}

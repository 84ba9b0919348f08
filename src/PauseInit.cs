/*
 * Builds the goal panel of the pause screen on Start. It picks one of six target prefabs from
 * Brain.gameMode and, in story mode, TargetInitializeData.typeId, fills in its text with the stage
 * values, and parents it under curTargetParent at scale 150. Update only logs curSetupObj's scale
 * when that is set.
 */
using System;
using UnityEngine;

public class PauseInit : MonoBehaviour
{
	
	public GameObject curTargetParent;
	
	public GameObject setupObj;	
	private GameObject curSetupObj;
	
	private GameObject ui;
	
	public GameObject targetType0;
	public GameObject targetType1;
	public GameObject targetType2;
	public GameObject targetType3;
	public GameObject targetType4;
	public GameObject targetType5;
	
	// Use this for initialization
	void Start ()
	{
		ui = GameObject.Find("UI");
		
		SpriteText spriteText = null;
		GameObject targetObj = null;
		if (Brain.gameMode == (int)Brain.GameMode.Unlimited) {
			// Unlimited and soldier targets sit at x offset 0; story targets use x offset -210.
			targetObj = (GameObject)GameObject.Instantiate(targetType4);
			targetObj.transform.localScale = new Vector3(150, 150, 150);
		    targetObj.transform.position = curTargetParent.transform.position + new Vector3(0, 70, -1);
			targetObj.transform.parent = curTargetParent.transform;
	    } else if (Brain.gameMode == (int)Brain.GameMode.Soldier) {
	    	targetObj = (GameObject)GameObject.Instantiate(targetType5);
			targetObj.transform.localScale = new Vector3(150, 150, 150);
		    targetObj.transform.position = curTargetParent.transform.position + new Vector3(0, 70, -1);
			targetObj.transform.parent = curTargetParent.transform;
	    } else if (Brain.gameMode == (int)Brain.GameMode.Story) {
	    	if (TargetInitializeData.typeId == 0) {
				targetObj = (GameObject)GameObject.Instantiate(targetType0);
				spriteText = targetObj.transform.FindChild("Target_Type10").GetComponent<SpriteText>();
				// The prefab's own text becomes a suffix: for example TimeCount 60 and prefab text
				// "s" give "60s".
				spriteText.Text = TargetInitializeData.TimeCount + spriteText.text;
			} else if (TargetInitializeData.typeId == 1) {
				targetObj = (GameObject)GameObject.Instantiate(targetType1);
				spriteText = targetObj.transform.FindChild("Target_Type11").GetComponent<SpriteText>();
				string temp = spriteText.text;
				// The template is split at its first "/": for example TimeCount 90, killEnemyCount
				// 20 and template "A/B" give "90A20B", dropping the slash; a template with no
				// slash makes IndexOf return -1 and Substring throw.
				spriteText.Text = TargetInitializeData.TimeCount + temp.Substring(0, temp.IndexOf("/")) + TargetInitializeData.killEnemyCount + temp.Substring(temp.IndexOf("/") + 1);
			} else if (TargetInitializeData.typeId == 2) {
				targetObj = (GameObject)GameObject.Instantiate(targetType2);
				spriteText = targetObj.transform.FindChild("Target_Type12").GetComponent<SpriteText>();
				spriteText.Text = TargetInitializeData.TimeCount + spriteText.text;
			} else if (TargetInitializeData.typeId == 3) {
				targetObj = (GameObject)GameObject.Instantiate(targetType3);
			}
			// A typeId outside 0 to 3 leaves targetObj null, so no target is shown.
			if (targetObj != null) {
				targetObj.transform.localScale = new Vector3(150, 150, 150);
			    targetObj.transform.position = curTargetParent.transform.position + new Vector3(-210, 70, -1);
				targetObj.transform.parent = curTargetParent.transform;
			}
	    }
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (curSetupObj != null) {
	    	Debug.Log("" + curSetupObj.transform.localScale);
	    }
	}
}

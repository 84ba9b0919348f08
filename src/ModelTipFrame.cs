/*
 * Shows a two-page tip on the frame it sits on, choosing endless or time pages from
 * Brain.gameMode, then destroys the frame. Start wires the frame's UIButton to EZClick and shows
 * page one. EZClick advances a page on a click, and Update calls it when 4 seconds pass. The third
 * page turn destroys the frame.
 */
using UnityEngine;

public class ModelTipFrame : MonoBehaviour
{
	
	/// <summary>
	/// 0 selects endless pages, 1 time pages; in story mode Start sets neither, so the static keeps
	/// its previous value, initially 0.
	/// </summary>
	public static int modelType = 0;
	
	public GameObject endlessLanguage1;
	public GameObject endlessLanguage2;
	
	private GameObject curEndlessLanguage1;
	private GameObject curEndlessLanguage2;
	
	public GameObject TimeLanguage1;
	public GameObject TimeLanguage2;
	
	private GameObject curTimeLanguage1;
	private GameObject curTimeLanguage2;

	// Initialization
	void  Start ()
	{
		UIButton uiButton = GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "EZClick";
		
		if (Brain.gameMode == (int)Brain.GameMode.Unlimited) {
			modelType = 0;
		} else if (Brain.gameMode == (int)Brain.GameMode.Soldier) {
			modelType = 1;
		}
		
		// pageId is still 0 here unless EZClick ran before Start.
		if (pageId == 0) {
			if (modelType == 0) {
				curEndlessLanguage1 = (GameObject)GameObject.Instantiate(endlessLanguage1);
				curEndlessLanguage1.transform.position = transform.position + new Vector3(0, 0, -5);
				curEndlessLanguage1.transform.parent = transform;    
			} else {
				curTimeLanguage1 = (GameObject)GameObject.Instantiate(TimeLanguage1);
				curTimeLanguage1.transform.position = transform.position + new Vector3(0, 0, -5);
				curTimeLanguage1.transform.parent = transform;    
			}   
		}
	}

	// Update is called once per frame
	void Update ()
	{
		pageTime += Time.deltaTime;
		// Timer is reset on every page turn, by click or by time, so each page shows for about 4
		// seconds.
		if (pageTime >= 4.0f) {
			EZClick();            
			pageTime = 0.0f;
		}
	}
	
	private int pageId = 0;
	
	private float pageTime = 0f;
	
	private void EZClick()
	{
		// Trace: the first advance makes pageId 1 and swaps page one for page two; the second
		// makes it 2 and destroys the frame, taking the parented pages with it.
		pageId++;
		pageTime = 0.0f;
		if (pageId == 1) {
			if (modelType == 0) {
				curEndlessLanguage2 = (GameObject)GameObject.Instantiate(endlessLanguage2);
				curEndlessLanguage2.transform.position = transform.position + new Vector3(0, 0, -5);
				curEndlessLanguage2.transform.parent = transform;  
				if (curEndlessLanguage1 != null) {
					GameObject.Destroy(curEndlessLanguage1);
					curEndlessLanguage1 = null;
				}
			} else {
				if (curTimeLanguage1 != null) {
					GameObject.Destroy(curTimeLanguage1);
					curTimeLanguage1 = null;
				}
				curTimeLanguage2 = (GameObject)GameObject.Instantiate(TimeLanguage2);
				curTimeLanguage2.transform.position = transform.position + new Vector3(0, 0, -5);
				curTimeLanguage2.transform.parent = transform;  
			}    
		} else if (pageId >= 2) {
			GameObject.Destroy(gameObject);
		}
	}
	
}

/*
 * Handles touches on the scene-selection screen. Each finger down raycasts through rayCamera. A
 * hit on an object named Return arms a scene change that runs on finger up. A hit on one of the
 * changJingKuang frames unlocks the matching scene if it is locked.
 */
using UnityEngine;

public class ShopCJEvents : MonoBehaviour {
	
	public Camera rayCamera = null;
	public GameObject[] changJingKuang = null;
	
	void OnEnable () {
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp 	+= OnFingerUp;
	}
	
	void OnDisable () {
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp 	-= OnFingerUp;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	bool isClickReturn = false;
	// Update is called once per frame
	void Update () {
	
		
	}
	
	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{	
		Ray ray = rayCamera.ScreenPointToRay(fingerPos);
		RaycastHit hit;
			
		if (Physics.Raycast(ray, out hit))
		{
			
			GetReturnString(hit.collider.gameObject);
			int index = GetCJKuangString(hit.collider.gameObject);
			
			if (index >= 0) {
				// changJingKuang and ShopInitializeData.isLockScene must share indices; unlocking
				// shows the unlock tip, removes the frame's second child and clears the lock.
				if (ShopInitializeData.isLockScene[index] == true) {
					ShopAniLogic.JieSuoChengGong();
					Destroy(changJingKuang[index].transform.GetChild(1).gameObject);
					ShopInitializeData.isLockScene[index] = false;
				}
			}
		}
	}
	
	void OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown )
	{
		if (isClickReturn == true) {
			Application.LoadLevel(ShopClickReturnLastUI.lastUI);
			isClickReturn = false;
		}
	}
	
	private void GetReturnString(GameObject nameObject) {
		if (nameObject.name == "Return") {
			isClickReturn = true;
		}
	}
	
	private int GetCJKuangString(GameObject nameObject) {
		// Matches by name and returns the first hit, or -1 when nothing matches.
		for (int i = 0; i < changJingKuang.Length; ++i) {
			if (nameObject.name == changJingKuang[i].name) {
				return i;
			}
		}
		
		return -1;
	}
}

/*
 * Handles touches on the level-target screen and keeps its UI music playing across scenes. A
 * finger-down raycast checks the name of the object that was hit and sets a click flag. The next
 * finger-up acts on any set flags by loading a scene and then clears them. Update saves the
 * music's playback time to GameStatus.musicTime every frame, and Start resumes the music from that
 * time.
 */
using UnityEngine;

public class TargetEvents : MonoBehaviour {
    public Camera rayCamera;
    public AudioControl ac;

    private bool isClickReturn;
    private bool isClickShop;
    private bool isClickStart;
    private bool isClickRefresh;
    private bool isClickExit;
    private bool isClickKaiShi;

	void Start ()
    {
        // When no AudioControl is assigned, the one on the GuiCamera object is used; that object
        // must exist.
        if (ac == null)
            ac = GameObject.Find("GuiCamera").GetComponent<AudioControl>();
        ac.play("BMG_UI_BGM",GameStatus.musicTime);
	}
	
	void Update ()
    {
        // Saving the position every frame lets the next screen's Start continue the same track
        // without jumping back to the beginning.
        GameStatus.musicTime = ac.getTime("BMG_UI_BGM");
	}

    /// <summary>
    /// FingerGestures events are static, so the handlers are added here and removed in OnDisable;
    /// without that, events would still reach a disabled or destroyed component.
    /// </summary>
    void OnEnable()
    {
        FingerGestures.OnFingerDown += OnFingerDown;
        FingerGestures.OnFingerUp += OnFingerUp;
    }

    // unregister the event when disabled
    void OnDisable()
    {
        FingerGestures.OnFingerDown -= OnFingerDown;
        FingerGestures.OnFingerUp -= OnFingerUp;
    }

    /// <summary>
    /// Only the nearest collider under the finger counts. Each name check runs on it, and since
    /// each checks a different name, at most one flag is set per touch.
    /// </summary>
    void OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        Ray ray = rayCamera.ScreenPointToRay(fingerPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            GetClickReturnString(hit.collider.gameObject);
            GetClickShopString(hit.collider.gameObject);
            GetClickStartString(hit.collider.gameObject);
            GetClickRefreshString(hit.collider.gameObject);
            GetClickExitString(hit.collider.gameObject);
        }
    }

    /// <summary>
    /// A flag set on finger-down fires on the next release wherever the finger lifts, not only over
    /// the same button.
    /// </summary>
    void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        
        if (isClickReturn)
        {
            // LoadLevel is deferred to the end of the frame, so clearing the flag afterwards still
            // happens before the scene changes.
            Application.LoadLevel("SelectLevel");
            isClickReturn = false;
        }
        if (isClickShop)
        {
            Application.LoadLevel("Shop");
            ShopClickReturnLastUI.lastUI = "LevelTarget";
            isClickShop = false;
        }
        if (isClickStart)
        {
            isClickStart = false;
            // The character is built from the equipped cloth before "Demo" loads, so the stage
            // starts with the current outfit and its default weapon.
            ClothVO tempClothVO = GameData.clothes[GameData.userData.curCloth];
            Debug.Log("GameData.userData.curCloth::" + GameData.userData.curCloth);
            Brain.currentCharacter = new CharacterVO(tempClothVO.clothID, tempClothVO.clothID, tempClothVO.defaultWeaponID);
            Application.LoadLevel("Demo");
        }
        // The refresh button only clears its flag and triggers nothing else.
        if (isClickRefresh)
        {
            isClickRefresh = false;
        }
        if (isClickExit)
        {
            Application.LoadLevel("ModelSelect");
            isClickExit = false;
        }
        if (isClickKaiShi)
        {
            isClickKaiShi = false;
            ClothVO tempClothVO = GameData.clothes[GameData.userData.curCloth];
            Brain.currentCharacter = new CharacterVO(tempClothVO.clothID, tempClothVO.clothID, tempClothVO.defaultWeaponID);
            Application.LoadLevel("Demo");
        }
    }

    void GetClickShopString(GameObject nameObject)
    {
        if (nameObject.name == "Target_Shop")
        {
            isClickShop = true;
        }
    }
    void GetClickReturnString(GameObject nameObject)
    {
        if (nameObject.name == "Target_Return")
        {
            isClickReturn = true;
        }
    }
    void GetClickStartString(GameObject nameObject)
    {
        if (nameObject.name == "Target_Btn_KaiShi")
        {
            isClickStart = true;
        }
    }
    void GetClickRefreshString(GameObject nameObject)
    {
        if (nameObject.name == "Target_Btn_ShuaXin")
        {
            isClickRefresh = true;
        }
    }
    void GetClickExitString(GameObject nameObject)
    {
        if (nameObject.name == "Target_Btn_TuiChu")
        {
            isClickExit = true;
        }
    }
    void GetClickKaiShiString(GameObject nameObject)
    {
        if (nameObject.name == "Target_Start")
        {
            isClickKaiShi = true;
        }
    }
}

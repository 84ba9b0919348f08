/*
 * Runs the mode-select screen. Start greys out locked mode buttons from saved level flags, finds
 * or creates a shared AudioBrain, and starts the background music. The button handlers are reached
 * by name through each UIButton's methodToInvoke. The mercenary and endless handlers either show a
 * not-open popup or build a StageVO with randomly drawn enemies and load that stage. The settings
 * panel is created by EZSetup and removed in two steps: EZSetupExit starts the exit animation,
 * then Update destroys the panel when it ends. On Android the back key opens an exit confirmation.
 */
using UnityEngine;

public class ModelSelectEvents : MonoBehaviour {
    public GameObject notOpenEndless;
    public GameObject notOpenMercenary;
    private GameObject curNotOpenEndless = null;
    private GameObject curNotOpenMercenary = null;
    /// <summary>
    /// EZButton2 sets 0, EZButton1 sets 1 and EZButton0 sets 2. The field is static, so the chosen
    /// mode can still be read after the scene changes.
    /// </summary>
    public static int modelType;

    /// <summary>
    /// Both unlock flags are static, but Start recomputes them from GameData on every visit to this
    /// screen.
    /// </summary>
    public static bool isOpenEndlessModel = false;
    public static bool isOpenMercenaryModel;

    public GameObject aboutFont;
    private GameObject curAboutFontObj;

    public GameObject helpFont;
    private GameObject curHelpFont;

    public GameObject exitGameObj;
    private GameObject curExitGameObj;

    public Camera rayCamera;
    private GameObject btn0;
    private GameObject btn1;
    private GameObject btn2;
    private GameObject btn0Shadow;
    private GameObject btn1Shadow;
    private GameObject btn2Shadow;
    private float scaleBtn = 1.1f;
    public GameObject setupObject;
    private GameObject curSetupObj;
    private bool isEnterSetupState = false;
    public System.Collections.Generic.Dictionary<string, StageVO> stages;
    public System.Collections.Generic.Dictionary<string, CharacterVO> characters;
    public AudioControl ac;
    public GameObject audioBrain;





    /// <summary>
    /// IsBtnAniMoving tests these three flags, and any handler that checks it returns early while
    /// one of them is set.
    /// </summary>
    private bool isClickBtn0 = false;
    private bool isClickBtn1 = false;
    private bool isClickBtn2 = false;

    /// <summary>
    /// These hold the settings panel's sound and music buttons so the toggle handlers can retint
    /// them.
    /// </summary>
    private GameObject curSoundObj = null;
    private GameObject curMusicObj = null;
    private bool isOpenSound = false;
    private bool isOpenMusic = false;
    /// <summary>
    /// EZSetupExit sets this and Update polls it, finishing the panel teardown once its exit
    /// animation has stopped.
    /// </summary>
    private bool isSetupExit = false;

	void Start ()
    {
        // The buttons are found by name. A missing object leaves its field null, and the
        // recolouring below would then throw.
        btn0 = GameObject.Find("Select_Btn0");
        btn1 = GameObject.Find("Select_Btn1");
        btn2 = GameObject.Find("Select_Btn2");

        isOpenEndlessModel = false;
        isOpenMercenaryModel = false;
        // Mercenary mode unlocks when the level flag at index 8 is set, endless mode when the flag
        // at index 12 is set; levels needs at least 13 entries.
        if (GameData.userData.levels[8] == true)
        {
            isOpenMercenaryModel = true;
        }
        if (GameData.userData.levels[12] == true)
        {
            isOpenEndlessModel = true;
        }

        // A locked mode's button is tinted 0.2 grey but still receives clicks; its handler then
        // shows the not-open popup instead of starting a game.
        if (isOpenEndlessModel == false)
        {
            btn2.renderer.material.color = new Color(0.2f, 0.2f, 0.2f);
        }
        if (isOpenMercenaryModel == false)
        {
            btn0.renderer.material.color = new Color(0.2f, 0.2f, 0.2f);
        }

        isClickBtn2 = false;
        isClickBtn1 = false;
        isClickBtn0 = false;

        #region 加载、检测AudioBrain
        // ac may already be set in the inspector. Otherwise an existing "AudioBrain(Clone)", the
        // name Unity gives an instantiated copy, is reused, so returning to this scene does not
        // create a second audio object.
        if (this.ac == null)
        {
            audioBrain = GameObject.Find("AudioBrain(Clone)");
            if (audioBrain != null)
            {
                ac = audioBrain.GetComponent<AudioControl>();
            }
            else
            {
                audioBrain = Instantiate(Resources.Load("BGM/AudioBrain")) as GameObject;
                ac = audioBrain.GetComponent<AudioControl>();
                // The newly created AudioBrain is kept across scene loads, so the mode handlers
                // destroy it explicitly before loading a stage.
                DontDestroyOnLoad(audioBrain);
                Resources.UnloadUnusedAssets();
            }
        }
        // initAC and play run whichever way ac was obtained, so the BGM restarts each time this
        // scene starts.
        ac.initAC();
        ac.play("BGM");
        #endregion
    }
	
	void Update ()
    {
        // The curExitGameObj null check stops repeated back presses from stacking dialogs;
        // EZExitNo clears the field so the key works again.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) && curExitGameObj == null)
        {
            curExitGameObj = (GameObject)Instantiate(exitGameObj);
            curExitGameObj.transform.position = new Vector3(0, 0, -6);
            // The prefab must contain ExitGameFrame with children ExitGameYes and ExitGameNo, or
            // these lookups return null and the wiring throws.
            Transform tempTransform = curExitGameObj.transform.FindChild("ExitGameFrame");
            GameObject tempObject = tempTransform.gameObject;
            Transform tempYesBtn = tempObject.transform.FindChild("ExitGameYes");
            GameObject tempYesObj = tempYesBtn.gameObject;
            UIButton tempYesUIButton = tempYesObj.GetComponent<UIButton>();
            tempYesUIButton.scriptWithMethodToInvoke = this;
            tempYesUIButton.methodToInvoke = "EZExitYes";

            Transform tempNoBtn = tempObject.transform.FindChild("ExitGameNo");
            GameObject tempNoObj = tempNoBtn.gameObject;
            UIButton tempNoUIButton = tempNoObj.GetComponent<UIButton>();
            tempNoUIButton.scriptWithMethodToInvoke = this;
            tempNoUIButton.methodToInvoke = "EZExitNo";
        }

        if (isSetupExit)
        {
            // curSetupObj is only destroyed once the exit animation has finished, so the panel is
            // visible for its whole close animation.
            if (!curSetupObj.animation.IsPlaying("Model_Setup_Exit"))
            {
                Destroy(curSetupObj);
                curSetupObj = null;
                GameObject tempBtnIconSheZhi = GameObject.Find("Select_Ico_SheZhi");
                UIBtnChangePanel tempUiIconSheZhi = tempBtnIconSheZhi.GetComponent<UIBtnChangePanel>();
                // This restores the handler that EZSetup blanked, so the settings icon can open
                // the panel again.
                tempUiIconSheZhi.methodToInvoke = "EZSetup";
                isSetupExit = false;
            }
        }
	}

    /// <summary>
    /// Mercenary mode: if locked, shows the popup; otherwise builds a Soldier-mode stage with
    /// random scenery and enemies, and loads it.
    /// </summary>
    void EZButton0()
    {
        if (isOpenMercenaryModel == false)
        {
            CreatNotOpenMercenary();
        }
        else
        {
            // modelType is written before the IsBtnAniMoving check, so it changes even when the
            // handler then returns early.
            modelType = 2;
            if (IsBtnAniMoving())
                return;
            ac.getAudioSource("ES").PlayOneShot(ac.btnPress);

            string[] stageStrArray = new string[] { "Scene01", "Scene02", "Scene03", "Scene04" };
            string[] soldierIDPool = new string[]
        {
            "en00",
            "en01",
            "en02",
            "en03",
            "en04",
            "en05",
            "en06",
            "en07",
            "en08",
            "en09",
            "en10",
            "en11",
            "en12",
            "en13",
            "en14",

            "en29",
            "en30",
            "en31",
            "en32",
            "en33",
            "en34",
            "en35",

            "en37",
            "en38",
            "en39",
            "en40",
            "en41",
            "en42"

        };

            string[] bossIDPool = new string[]
        {
            "en15",
            "en16",
            "en17",
            "en18",
            "en19",
            "en20",
            "en21",
            "en22",
            "en23",
            "en24",
            "en25",
            "en26",
            "en27"
        };
            // =============== 随机敌人 ===============
            // 计算敌人编号字符串
            System.Random r = new System.Random();
            // Next(0, 4) returns 0 to 3, which picks one of the four scene names in stageStrArray.
            int randIndex = r.Next(0, 4);
            if (randIndex >= 4)
                randIndex = 3;
            // 普通敌人编号
            string[] soldierIDs = new string[4];
            // 特殊敌人编号
            string[] bossIDs = new string[4];

            for (int i = 0; i < 4; i++)
            {
                int index = 0;
                // Group i picks from indices 7i to 7i+6 (Next's upper bound is exclusive), so
                // every one of the 28 regular names can be chosen.
                index = r.Next(7 * i, 7 * i + 7);
                // The pool has 28 names, so for i = 2 the range 14 to 20 yields en14 or en29 to
                // en34, and for i = 3 the range 21 to 27 yields en35 or en37 to en42.
                soldierIDs[i] = soldierIDPool[index];
            }
            for (int i = 0; i < 3; i++)
            {
                int index = 0;
                if (i == 0)
                {
                    // Special picks come from indices 0-4, 5-9 and 10-12.
                    index = r.Next(0, 5);
                }
                if (i == 1)
                {
                    index = r.Next(5, 10);
                }
                if (i == 2)
                {
                    index = r.Next(10, 13);
                }
                // So bossIDs[0] is one of en15 to en19, [1] one of en20 to en24, and [2] one of
                // en25 to en27.
                bossIDs[i] = bossIDPool[index];
            }
            // The fourth special enemy is always en28 and is never drawn at random.
            bossIDs[3] = "en28";
            // =============== 随机敌人 ===============
            Brain.currentStage = new StageVO("stSoldier", "UnSoldier", 45, false, 999999999, 3, 6, soldierIDs, 5, 5, bossIDs, new int[] { 30, 60, 90 }, 420, 60, 210, 0, new SetPointVO[] { }, new StageLightVO(255, 255, 255, 255), stageStrArray[randIndex], 0);
            Brain.gameMode = (int)Brain.GameMode.Soldier;
            // The player character uses the currently equipped cloth, passing its clothID twice
            // together with its default weapon.
            ClothVO tempClothVO = GameData.clothes[GameData.userData.curCloth];
            Brain.currentCharacter = new CharacterVO(tempClothVO.clothID, tempClothVO.clothID, tempClothVO.defaultWeaponID);
            // The persistent AudioBrain is destroyed here, and Start creates or finds one again on
            // the next visit to this screen.
            Destroy(audioBrain);
            Application.LoadLevel(Brain.currentStage.stagePrefabID);
        }
    }

    /// <summary>
    /// Story mode is always available, so it skips the lock check and goes straight to the
    /// level-select scene.
    /// </summary>
    void EZButton1()
    {
        modelType = 1;
        if (IsBtnAniMoving())
            return;
        ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
        Brain.gameMode = (int)Brain.GameMode.Story;
        Application.LoadLevel("SelectLevel");
    }

    /// <summary>
    /// Endless mode follows the same lock check and random draw as EZButton0 and differs only in
    /// the stage arguments and game mode.
    /// </summary>
    void EZButton2()
    {
        if (isOpenEndlessModel == false)
        {
            CreatNotOpenEndless();
        }
        else
        {
            modelType = 0;
            if (IsBtnAniMoving())
                return;
            ac.getAudioSource("ES").PlayOneShot(ac.btnPress);

            string[] stageStrArray = new string[] { "Scene01", "Scene02", "Scene03", "Scene04" };
            string[] soldierIDPool = new string[]
        {
            "en00",
            "en01",
            "en02",
            "en03",
            "en04",
            "en05",
            "en06",
            "en07",
            "en08",
            "en09",
            "en10",
            "en11",
            "en12",
            "en13",
            "en14",

            "en29",
            "en30",
            "en31",
            "en32",
            "en33",
            "en34",
            "en35",

            "en37",
            "en38",
            "en39",
            "en40",
            "en41",
            "en42"

        };

            string[] bossIDPool = new string[]
        {
            "en15",
            "en16",
            "en17",
            "en18",
            "en19",
            "en20",
            "en21",
            "en22",
            "en23",
            "en24",
            "en25",
            "en26",
            "en27"
        };
            // =============== 随机敌人 ===============
            // 计算敌人编号字符串
            System.Random r = new System.Random();
            // Same random stage and enemy draw as mercenary mode, with the same index ranges.
            int randIndex = r.Next(0, 4);
            if (randIndex >= 4)
                randIndex = 3;
            // 普通敌人编号
            string[] soldierIDs = new string[4];
            // 特殊敌人编号
            string[] bossIDs = new string[4];

            for (int i = 0; i < 4; i++)
            {
                int index = 0;
                index = r.Next(7 * i, 7 * i + 7);
                soldierIDs[i] = soldierIDPool[index];
            }
            for (int i = 0; i < 3; i++)
            {
                int index = 0;
                if (i == 0)
                {
                    index = r.Next(0, 5);
                }
                if (i == 1)
                {
                    index = r.Next(5, 10);
                }
                if (i == 2)
                {
                    index = r.Next(10, 13);
                }
                bossIDs[i] = bossIDPool[index];
            }
            bossIDs[3] = "en28";
            // =============== 随机敌人 ===============
            Brain.currentStage = new StageVO("stUnlimited", "Unlimited", 0, false, 999999999, 3, 6, soldierIDs, 5, 5, bossIDs, new int[] { 30, 60, 90 }, 400, 40, 150, 0, new SetPointVO[] { }, new StageLightVO(255, 255, 255, 255), stageStrArray[randIndex], 0);
            Brain.gameMode = (int)Brain.GameMode.Unlimited;
            ClothVO tempClothVO = GameData.clothes[GameData.userData.curCloth];
            Brain.currentCharacter = new CharacterVO(tempClothVO.clothID, tempClothVO.clothID, tempClothVO.defaultWeaponID);
            Destroy(audioBrain);
            Application.LoadLevel(Brain.currentStage.stagePrefabID);
        }
    }

    /// <summary>
    /// Opens the settings panel, plays its open animation, and wires the exit, sound, music and
    /// staff buttons back to this component.
    /// </summary>
    void EZSetup()
    {
        ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
        curSetupObj = (GameObject)Instantiate(setupObject);

        #region 退出按钮
        // The panel root carries a UIButton itself, so clicking it runs EZSetupExit.
        UIButton setupExitButton = curSetupObj.GetComponent<UIButton>();
        setupExitButton.scriptWithMethodToInvoke = this;
        setupExitButton.methodToInvoke = "EZSetupExit";
        curSetupObj.animation.Play("Model_Setup");
        #endregion

        #region 音效按钮
        curSoundObj = curSetupObj.transform.FindChild("Setup_Sound").gameObject;
        UIButton tempCurSoundUiButton = curSoundObj.GetComponent<UIButton>();
        tempCurSoundUiButton.scriptWithMethodToInvoke = this;
        tempCurSoundUiButton.methodToInvoke = "EZSetupSound";
        // A bright 0.5 tint means the sound is on and a dark 0.2 tint means it is muted;
        // EZSetupSound keeps the same convention.
        if (!GameData.userData.isMuteVocal)
        {
            curSoundObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            curSoundObj.renderer.material.color = new Color(0.2f, 0.2f, 0.2f);
        }
        #endregion

        #region 音乐按钮
        curMusicObj = curSetupObj.transform.FindChild("Setup_Music").gameObject;
        UIButton tempCurMusicUiButton = curMusicObj.GetComponent<UIButton>();
        tempCurMusicUiButton.scriptWithMethodToInvoke = this;
        tempCurMusicUiButton.methodToInvoke = "EZSetupMusic";
        if (!GameData.userData.isMuteMusic)
        {
            curMusicObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            curMusicObj.renderer.material.color = new Color(0.2f, 0.2f, 0.2f);
        }
        #endregion

        #region 工作人员按钮
        GameObject tempGzryObj = curSetupObj.transform.FindChild("Setup_GongZuoRenYuan").gameObject;
        UIButton tempGzryUiButton = tempGzryObj.GetComponent<UIButton>();
        tempGzryUiButton.scriptWithMethodToInvoke = this;
        tempGzryUiButton.methodToInvoke = "EZSetupGongZuoRenYuan";
        #endregion

        // The settings icon's methodToInvoke stays blank while the panel exists; Update sets it
        // back to "EZSetup" after the exit animation ends.
        GameObject tempBtnIconSheZhi = GameObject.Find("Select_Ico_SheZhi");
        UIBtnChangePanel tempUiIconSheZhi = tempBtnIconSheZhi.GetComponent<UIBtnChangePanel>();
        tempUiIconSheZhi.methodToInvoke = "";
    }

    private void resetClickBtn()
    {
        isClickBtn0 = false;
        isClickBtn1 = false;
        isClickBtn2 = false;
    }

    /// <summary>
    /// The exit request is ignored while the open animation "Model_Setup" is still playing, so the
    /// two animations never overlap.
    /// </summary>
    void EZSetupExit()
    {
        if (curSetupObj.animation.IsPlaying("Model_Setup"))
            return;
        curSetupObj.animation.Play("Model_Setup_Exit");
        ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
        // The panel is not destroyed here; Update waits for "Model_Setup_Exit" to finish before
        // destroying it.
        isSetupExit = true;
    }

    /// <summary>
    /// Flips isMuteVocal, retints the button, writes all user data to XML_USER_DATA.xml under
    /// persistentDataPath, then calls initAC again so the AudioControl is re-initialised after the
    /// change.
    /// </summary>
    void EZSetupSound()
    {
        ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
        if (!GameData.userData.isMuteVocal)
        {
            // curSoundObj is checked because its object could already be gone by the time this
            // handler runs.
            if (curSoundObj != null)
            {
                curSoundObj.renderer.material.color = new Color(0.2f, 0.2f, 0.2f);
            }
            GameData.userData.isMuteVocal = true;
        }
        else
        {
            if (curSoundObj != null)
            {
                curSoundObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f);
            }
            GameData.userData.isMuteVocal = false;
        }
        GameDataReader gr = new GameDataReader();
        gr.save(GameData.userData, Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));
        ac.initAC();
    }

    /// <summary>
    /// Flips isMuteMusic in the same way EZSetupSound flips isMuteVocal: retint, save the whole
    /// user data file, then call initAC.
    /// </summary>
    void EZSetupMusic()
    {
        ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
        if (!GameData.userData.isMuteMusic)
        {
            if (curMusicObj != null)
            {
                curMusicObj.renderer.material.color = new Color(0.2f, 0.2f, 0.2f);
            }
            GameData.userData.isMuteMusic = true;
        }
        else
        {
            if (curMusicObj != null)
            {
                curMusicObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f);
            }
            GameData.userData.isMuteMusic = false;
        }
        GameDataReader gr = new GameDataReader();
        gr.save(GameData.userData, Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));
        ac.initAC();
    }

    /// <summary>
    /// Opens at most one staff panel at a time; its own button closes it through EZExitAbout, which
    /// clears the field so it can open again.
    /// </summary>
    void EZSetupGongZuoRenYuan()
    {
        if (curAboutFontObj == null)
        {
            curAboutFontObj = (GameObject)Instantiate(aboutFont);
            UIButton tempBackUIButton = curAboutFontObj.GetComponent<UIButton>();
            tempBackUIButton.scriptWithMethodToInvoke = this;
            tempBackUIButton.methodToInvoke = "EZExitAbout";
        }
    }

    void EZExitAbout()
    {
        if (curAboutFontObj != null)
        {
            Destroy(curAboutFontObj);
            curAboutFontObj = null;
        }
    }

    /// <summary>
    /// LoadLevel only takes effect at the end of the current frame, so lastUI is still set before
    /// the Shop scene starts.
    /// </summary>
    void EZShop()
    {
        ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
        Application.LoadLevel("Shop");
        ShopClickReturnLastUI.lastUI = "ModelSelect";
    }

    /// <summary>
    /// Returns true while any of the three click flags is set, and the mode handlers then ignore
    /// the press.
    /// </summary>
    private bool IsBtnAniMoving()
    {
        if (isClickBtn2 || isClickBtn0 || isClickBtn1)
        {
            return true;
        }
        return false;
    }

    private void clearVControlsStatus()
    {
    }

    /// <summary>
    /// Like the staff panel, only one help panel exists at a time, and EZHelpExit destroys it and
    /// clears the field.
    /// </summary>
    void EZHelp()
    {
        if (curHelpFont == null)
        {
            curHelpFont = (GameObject)Instantiate(helpFont);
            UIButton tempBackUIButton = curHelpFont.GetComponent<UIButton>();
            tempBackUIButton.scriptWithMethodToInvoke = this;
            tempBackUIButton.methodToInvoke = "EZHelpExit";
        }
    }

    void EZHelpExit()
    {
        if (curHelpFont != null)
        {
            Destroy(curHelpFont);
            curHelpFont = null;
        }
    }

    /// <summary>
    /// On Android, TestTalkingData.OnPause is called before the click sound and Application.Quit.
    /// </summary>
    void EZExitYes()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            TestTalkingData.OnPause();
        }
        ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
        Application.Quit();
    }

    /// <summary>
    /// Clearing curExitGameObj re-enables the back-key check in Update.
    /// </summary>
    void EZExitNo()
    {
        ac.getAudioSource("ES").PlayOneShot(ac.btnPress);
        if (curExitGameObj != null)
        {
            Destroy(curExitGameObj);
            curExitGameObj = null;
        }
    }

    void CreatNotOpenEndless()
    {
        if (curNotOpenEndless == null)
        {
            curNotOpenEndless = (GameObject)Instantiate(notOpenEndless);
            UIButton tempUiButton = curNotOpenEndless.GetComponent<UIButton>();
            tempUiButton.scriptWithMethodToInvoke = this;
            tempUiButton.methodToInvoke = "EZNotOpenEndless";
        }
    }

    /// <summary>
    /// The field is not reset, but once Unity destroys the object it compares equal to null, so
    /// CreatNotOpenEndless can show the popup again.
    /// </summary>
    void EZNotOpenEndless()
    {
        if (curNotOpenEndless != null)
        {
            Destroy(curNotOpenEndless);
        }
    }

    void CreatNotOpenMercenary()
    {
        if (curNotOpenMercenary == null)
        {
            curNotOpenMercenary = (GameObject)Instantiate(notOpenMercenary);
            UIButton tempUiButton = curNotOpenMercenary.GetComponent<UIButton>();
            tempUiButton.scriptWithMethodToInvoke = this;
            tempUiButton.methodToInvoke = "EZNotOpenMercenary";
        }
    }

    /// <summary>
    /// This works the same way as EZNotOpenEndless, for the mercenary popup.
    /// </summary>
    void EZNotOpenMercenary()
    {
        if (curNotOpenMercenary != null)
        {
            Destroy(curNotOpenMercenary);
        }
    }
}

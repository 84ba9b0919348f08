/*
 * Builds the end-of-battle results screen and pays out the battle's reward. Start copies kills,
 * stars and success level from GameStatus into statics and turns stars into totality with a
 * multiplier that depends on the mode. It adds that to the saved money and writes the user data
 * file. It then spawns the kill or time frame, the rating badge with its figure, the total digits
 * and, for a first Story win, an extra badge. The win, guide and first-win flags must be set
 * before this scene starts, and OnDestroy clears the flags and scores.
 */
using System.Xml.Serialization;
using UnityEngine;

public class EndInitializeData : MonoBehaviour
{
    #region 静态
    static public bool isGuide = true;

    static public bool isOneWin = false;

    static public bool isWin = false;
    #endregion

    public AnimationClip pingJiaClip;

    public GameObject godObject;
    public GameObject strongObject;
    public GameObject milledObject;
    public GameObject YoungObject;

    public GameObject godGirlObj;
    public GameObject strongGirlObj;
    public GameObject milledGirlObj;
    public GameObject YoungGirlObj;

    static public int type = 0;

    public GameObject endFrameObj;

    public GameObject killFrameObj;
    public GameObject TimeFrameObj;


    public GameObject oneWinObj;

    GameObject curEndKuang;

    public static int liveTime = 0;
    public static int killCount = 0;
    public static int gainCoin = 0;

    public static int multiplyPower = 0;
    public static int totality = 0;

    /// <summary>
    /// Ranges from 0 to 4, and Start overwrites it with GameStatus.successLv.
    /// </summary>
    static public int assessLevel = 2; //评价 0不及格，1新手级，2老手级，3骁将级，4神将级

    void OnDestroy()
    {
        // Clearing these statics keeps one battle's flags and totals from carrying into the next
        // results screen.
        isGuide = false;
        isWin = false;

        assessLevel = 0;

        gainCoin = 0;

        multiplyPower = 0;
        totality = 0;

        GameStatus.reset();

        EndInitializeData.reset();
    }

    static public void reset()
    {
        isGuide = false;
        isWin = false;
    }

    // Use this for initialization
    void Start()
    {
        curEndKuang = GameObject.Find("End_Kuang");
        killCount = GameStatus.killEnemy;

        gainCoin = GameStatus.stars;

        multiplyPower = GameStatus.successLv;

        assessLevel = GameStatus.successLv;

        // The multiplier reads isOneWin, so this must run before isOneWin is cleared further down.
        // The float product is truncated toward zero.
        totality = (int)(GameStatus.stars * getBonusPoint(GameStatus.successLv));
        GameStatus.points = totality;

        // Only a won Story battle outside the guide unlocks a stage.
        if (isWin && !isGuide && Brain.gameMode == (int)Brain.GameMode.Story)
        {
            GameStatus.nextStage = GameStatus.unlockStage(GameStatus.curStage);
        }

        // Money is clamped to 999999 after the payout is added, and then the whole user data is
        // saved under the persistent data path.
        GameData.userData.money += totality;
        if (GameData.userData.money > 999999)
        {
            GameData.userData.money = 999999;
        }

        GameDataReader gdr = new GameDataReader();
        gdr.save(GameData.userData, Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));

        // Soldier mode shows a time frame and every other mode a kill frame. Both are parented
        // under endFrameObj.
        if (Brain.gameMode == (int)Brain.GameMode.Soldier)
        {
            GameObject timeFrameObjc = (GameObject)Instantiate(TimeFrameObj);
            timeFrameObjc.transform.parent = endFrameObj.transform;

            CreateLiveTime(curEndKuang);
        }
        else
        {
            GameObject killFrameObjc = (GameObject)Instantiate(killFrameObj);
            killFrameObjc.transform.parent = endFrameObj.transform;
            CreateKillNum(curEndKuang);
        }

        CreateAssess();

        CreateTotality(curEndKuang);

        // Uses the same conditions as the unlock plus isOneWin. It clears isOneWin so the badge
        // appears only for this result.
        if (isOneWin && isWin && !isGuide && Brain.gameMode == (int)Brain.GameMode.Story)
        {
            GameObject oneWinObjc = (GameObject)Instantiate(oneWinObj);
            // Offsets the badge from the prefab's own position, moving it left and along negative
            // z.
            oneWinObjc.transform.position += new Vector3(-0.3f, 0, -2);

            isOneWin = false;
        }
    }

    /// <summary>
    /// Gives the multiplier for stars by success level and mode. In Story, levels 0 to 4 give 0, 0,
    /// 0.3, 1.0 and 1.2. That value is then multiplied by 0.3 unless this is a first win outside
    /// the guide. Level 3 on a repeat win therefore gives 0.3, so 100 stars pay 30. Levels outside
    /// 0 to 4 give 0.
    /// </summary>
    float getBonusPoint(int slv)
    {
        float point = 0;

        if (Brain.gameMode == (int)Brain.GameMode.Story)
        {
            switch (slv)
            {
                case 0:
                    point = 0;
                    break;
                case 1:
                    point = 0;
                    break;
                case 2:
                    point = 0.3f;
                    break;
                case 3:
                    point = 1.0f;
                    break;
                case 4:
                    point = 1.2f;
                    break;
                default:
                    break;
            }

            if (!isOneWin || !isWin || isGuide)
            {
                point *= 0.3f;
            }
        }
        else if (Brain.gameMode == (int)Brain.GameMode.Soldier)
        {
            // Soldier mode is never reduced: it goes from 0.3 for levels 0 and 1 up to 2 for level
            // 4.
            switch (slv)
            {
                case 0:
                    point = 0.3f;
                    break;
                case 1:
                    point = 0.3f;
                    break;
                case 2:
                    point = 0.7f;
                    break;
                case 3:
                    point = 1.5f;
                    break;
                case 4:
                    point = 2;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Any other mode goes from 0.1 for levels 0 and 1 up to 1.2 for level 4.
            switch (slv)
            {
                case 0:
                    point = 0.1f;
                    break;
                case 1:
                    point = 0.1f;
                    break;
                case 2:
                    point = 0.5f;
                    break;
                case 3:
                    point = 1f;
                    break;
                case 4:
                    point = 1.2f;
                    break;
                default:
                    break;
            }
        }

        // The guide overrides every mode and level with a flat 1.5.
        if (isGuide)
        {
            point = 1.5f;
        }

        return point;
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnDisable()
    {

    }


    public GameObject CreateAssess()
    {
        GameObject assessObj = null;
        GameObject girlObj = null;

        // Levels 4 to 1 each pick a badge and a figure. Level 0 and any other value reuse the
        // level-1 pair.
        if (assessLevel == 4)
        {
            assessObj = (GameObject)Instantiate(godObject);

            girlObj = (GameObject)Instantiate(godGirlObj);
        }
        else if (assessLevel == 3)
        {
            assessObj = (GameObject)Instantiate(strongObject);

            girlObj = (GameObject)Instantiate(strongGirlObj);
        }
        else if (assessLevel == 2)
        {
            assessObj = (GameObject)Instantiate(milledObject);

            girlObj = (GameObject)Instantiate(milledGirlObj);
        }
        else if (assessLevel == 1)
        {
            assessObj = (GameObject)Instantiate(YoungObject);

            girlObj = (GameObject)Instantiate(YoungGirlObj);
        }
        else
        {
            assessObj = (GameObject)Instantiate(YoungObject);

            girlObj = (GameObject)Instantiate(YoungGirlObj);
        }

        // Both objects get fixed world positions and are not parented to the frame. The badge sits
        // in front of the figure on z.
        girlObj.transform.position = new Vector3(-0.8f, 0.6f, -1);
        assessObj.transform.position = new Vector3(1.0f, 0.6f, -2);
        // The rating clip is attached at runtime under the name pingJiaClip and started
        // immediately.
        Animation ani = assessObj.AddComponent<Animation>();
        ani.AddClip(pingJiaClip, "pingJiaClip");
        ani.Play("pingJiaClip");
        return assessObj;
    }


    //返回击杀数
    public GameObject[] CreateKillNum(GameObject parent)
    {
        // CreateNum builds the killCount digits from the prefabs under this path, with parent
        // passed through to GetNumCreateObj.
        CreateNum cn = new CreateNum("UI/SelectLevel/Num/");
        GameObject[] gs = cn.GetNumCreateObj(killCount, new Vector3(0.2f, -0.4f, -3), new Vector3(1, 1, 1), 0.3f, parent);

        return gs;
    }

    //返回获得铜钱
    public GameObject[] CreateGainCoin(GameObject parent)
    {
        CreateNum cn = new CreateNum("UI/SelectLevel/Num/");
        GameObject[] gs = cn.GetNumCreateObj(gainCoin, new Vector3(-0.5f, 0.1f, -3), new Vector3(0.5f, 0.5f, 0.5f), 0.3f, parent);

        return gs;
    }

    //返回生存时间
    public GameObject[] CreateLiveTime(GameObject parent)
    {
        CreateNum cn = new CreateNum("UI/SelectLevel/Num/");
        GameObject[] gs = cn.GetNumCreateObj(killCount, new Vector3(0.2f, -0.4f, -3), new Vector3(1, 1, 1), 0.3f, parent);

        return gs;
    }

    //返回获得钱
    public GameObject[] CreateTotality(GameObject parent)
    {
        CreateNum cn = new CreateNum("UI/SelectLevel/Num/");
        // Shows totality, the payout that Start already added to the saved money.
        GameObject[] gs = cn.GetNumCreateObj(totality, new Vector3(-0.45f, -1.25f, -3), new Vector3(1, 1, 1), 0.3f, parent);

        return gs;
    }


    #region 场景功能
    public void OpenScene(int id)
    {
        // Only ever sets the flag to true, and id must be a valid index into
        // SceneInitializeData.isLockScene.
        SceneInitializeData.isLockScene[id] = true;
    }
    #endregion

    #region 关卡功能
    public void OpenNextLevel(int sceneId, int levelId)
    {
        LevelInitializeData.isLock[sceneId, levelId] = true;
    }

    /// <summary>
    /// Marks the level as passed and stores pingJia as its rating in the parallel LevelState array.
    /// </summary>
    public void LevelPass(int sceneId, int levelId, int pingJia)
    {
        LevelInitializeData.isLevelPass[sceneId, levelId] = true;
        LevelInitializeData.LevelState[sceneId, levelId] = pingJia;
    }
    #endregion
}

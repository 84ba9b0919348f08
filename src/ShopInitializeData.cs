/*
 * Builds and runs a shop screen with two scrolling rows of frames: sixteen character slots and ten
 * weapon slots. Each frame holds a 3D model, stat labels, a price label, buy and select buttons,
 * and up to five stars. Each slot's star level, lock flag and selection flag live in static
 * arrays, so they outlast this component. Lookup methods turn a slot index and its star level into
 * keys for GameData.clothes, GameData.weapons and GameData.products. Start builds the character
 * row at once and the weapon row through a coroutine, and Update spins the models and blinks
 * select buttons. LevelStar and LevelStarMax add stars, raise the level, then refresh the buttons
 * and labels from the new keys.
 */
using UnityEngine;
using System.Collections;

public class ShopInitializeData : MonoBehaviour
{
    /// <summary>
    /// Parent transform for the sixteen character frames. Its GlideEvents component gets the first
    /// and last child transforms and their positions at the end of InitPlayer, so frames must be
    /// parented here before that step runs.
    /// </summary>
    public GameObject glideDiTu_RenWu;
    public GameObject renWuBuy;
    public GameObject renWuLevel;
    public GameObject renWuSelect;
    public GameObject renWuSelect1;
    /// <summary>
    /// Two prefabs for the button to the right of a character's buy button. InitPlayer picks one
    /// per slot by index, so slots 3, 7, 11 and 13 get renWuJFD and the rest get renWuJFD1.
    /// </summary>
    public GameObject renWuJFD;
    public GameObject renWuJFD1;
    public GameObject wuQiJFD;
    /// <summary>
    /// Prefab for every text label on both rows; each copy is read through
    /// GetComponent&lt;SpriteText&gt;(), so the prefab needs that component.
    /// </summary>
    public GameObject font;
    /// <summary>
    /// Marker placed on each character frame. BianShenInit and BianShenEff show it with color1 on
    /// the selected slot and hide it with the transparent color3 on the others.
    /// </summary>
    public GameObject yiBianShen;

    /// <summary>
    /// Per-slot button and marker objects for the character row, indexed by slot. InitPlayer fills
    /// them and the colour methods read them, so none of those methods may run before InitPlayer.
    /// </summary>
    GameObject[] curYiBianShen;
    GameObject[] curRenWuBuy;
    GameObject[] curRenWuLevel;
    /// <summary>
    /// Two buttons per character slot at the same spot: [slot, 0] and [slot, 1]. Only their
    /// material colours differ over time, and Update swaps which one is visible to make the button
    /// blink.
    /// </summary>
    GameObject[,] curRenWuSelect;
    GameObject[] curRenWuJFD;
    /// <summary>
    /// Per-slot buy and right-hand buttons for the weapon row, filled one frame at a time by the
    /// InitWeapon coroutine.
    /// </summary>
    GameObject[] curWuQiBuy;
    GameObject[] curWuQiLevel;
    GameObject[] curWuQiJFD;

    /// <summary>
    /// Prefab placed by TipReferrals on a character frame when the player's money covers that
    /// slot's product price.
    /// </summary>
    public GameObject tuiJieObj;
    public GameObject newObj;

    /// <summary>
    /// Parent for the ten weapon frames; its GlideEvents gets the same first/last child setup as
    /// the character scroller once InitWeapon ends.
    /// </summary>
    public GameObject glideDiTu_DaoJu;
    public GameObject publicKuang;
    /// <summary>
    /// Horizontal gap between neighbouring frames on both rows; frame i sits at x = i *
    /// kuangDistance - 12.
    /// </summary>
    public float kuangDistance;

    public GameObject jieSuoObject;
    public GameObject suoTouObject;
    public GameObject starLevelObject;
    public GameObject starObject;
    float starDistance = 0.505f;
    /// <summary>
    /// Star offsets from a frame's centre, one pair per star. With five entries, a star index must
    /// be 0 to 4, which matches the top level of 5 used throughout.
    /// </summary>
    float[] starPosX = { -1, -0.5f, 0.03f, 0.55f, 1.06f };
    float[] starPosY = { 1.64f, 1.64f, 1.64f, 1.64f, 1.64f };

    public GameObject[] sceneObjects;

    /// <summary>
    /// The open popup made by CreateQBY. Null means no popup, and DestroyQBY resets it to null so
    /// another can be made.
    /// </summary>
    GameObject curQBYObj;

    /// <summary>
    /// Spinning models: sixteen characters, and eleven weapons because frame 9 holds a second model
    /// at index 10.
    /// </summary>
    GameObject[] renWuObj;
    GameObject[] wuQiObj;
    /// <summary>
    /// Model prefabs picked by slot index; playerModel needs at least sixteen entries and
    /// weaponModel at least ten.
    /// </summary>
    public GameObject[] playerModel;
    public GameObject[] weaponModel;

    bool isCreatingPlayer;
    bool isCreatingWeapon;
    /// <summary>
    /// Frame counter driving the select-button blink in Update; only its value modulo 60 is used.
    /// </summary>
    int count;
    /// <summary>
    /// Stays 0 until InitWeapon has built every weapon frame. Update spins weapon models only once
    /// it reaches 1, because before that wuQiObj still has empty entries.
    /// </summary>
    int order;

    /// <summary>
    /// Number of character slots; it sizes every per-character array here and bounds
    /// SetChangeRenWu's search.
    /// </summary>
    public static int RenWukuangNum = 16;
    /// <summary>
    /// Lock flag per character slot, all locked at first. In the code here only JieSuo clears a
    /// flag, when a slot goes from level 0 to 1.
    /// </summary>
    public static bool[] isLock_RenWu = { true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true };
    /// <summary>
    /// Star level per character slot, 0 to 5. This array is static, so levels set in one shop visit
    /// are still there the next time InitPlayer draws the stars. Methods that take an int[] compare
    /// against this array by reference to tell a character call from a weapon call.
    /// </summary>
    public static int[] starLevel_RenWu = new int[RenWukuangNum];
    /// <summary>
    /// Which character slot is selected. BianShenEff and SetChangeRenWu clear every flag and then
    /// set one. Start replaces this array with the flags from user data.
    /// </summary>
    public static bool[] isChange_RenWu = { true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false };

    /// <summary>
    /// Weapon-row counterparts of the character arrays above: ten slots, lock flags and star levels
    /// 0 to 5.
    /// </summary>
    public static int DaoJukuangNum = 10;
    public static bool[] isLock_DaoJu = { true, true, true, true, true, true, true, true, true, true };
    public static int[] starLevel_DaoJu = new int[DaoJukuangNum];

    /// <summary>
    /// Four scene lock flags; nothing in this class reads or writes them.
    /// </summary>
    public static bool[] isLockScene = new bool[4];

    /// <summary>
    /// Number of stat rows on a character frame (five). It is also the column index of that frame's
    /// price label in playerChangeFonts and of the price in clothsDatas.
    /// </summary>
    int playerChangeFontsID;
    int weaponChangeFontsID;

    /// <summary>
    /// Row captions for a character frame. Their order matches clothsDatas indices 0 to 4, and the
    /// last row shows the default weapon's name instead of a number.
    /// </summary>
    string[] playerStrFonts = { "血量", "攻击", "攻速", "移动", "武器" };
    string[] weaponStrFonts = { "攻击", "耐久" };

    /// <summary>
    /// Value labels per slot: [slot, row] for each stat row, plus one more column for the price.
    /// StarLevelChangeFonts rewrites their text after an upgrade.
    /// </summary>
    GameObject[,] playerChangeFonts;
    GameObject[,] weaponChangeFonts;
    /// <summary>
    /// Shared buffer refilled by GetClothsData for one slot at a time. Indices 0 to 3 hold stats,
    /// index 5 holds the next upgrade's price, and row 4's label takes its text from
    /// clothsDatasStr[1].
    /// </summary>
    float[] clothsDatas;
    /// <summary>
    /// [0] is the character's display name and [1] its default weapon's display name; both are cut
    /// at the first "L" of the stored name.
    /// </summary>
    string[] clothsDatasStr;

    /// <summary>
    /// Shared buffer from GetWeaponsData: attack at 0, durability at 1, and the next upgrade's
    /// price at 2 (0 at max level).
    /// </summary>
    float[] weaponDatas;
    string weaponDatasStr;
    

    /// <summary>
    /// color1 is opaque mid grey (shown), color2 is opaque dark grey (dimmed), and color3 has zero
    /// alpha, which hides an object while keeping it in place.
    /// </summary>
    Color color1 = new Color(0.5f, 0.5f, 0.5f, 1);
    Color color2 = new Color(0.15f, 0.15f, 0.15f, 1);
    Color color3 = new Color(0.5f, 0.5f, 0.5f, 0);

    /// <summary>
    /// Runs whenever the component or its object is disabled, including before destruction.
    /// </summary>
    void OnDisable()
    {
        Destroy();
    }

    /// <summary>
    /// Clears the prefab references, the flags and the character model entries. Its loop reads
    /// renWuObj.Length, so InitPlayer must have run before this. It takes no arguments, so the call
    /// in DestroyQBY still resolves to UnityEngine's Destroy(Object).
    /// </summary>
    void Destroy()
    {
        isCreatingPlayer = false;
        isCreatingWeapon = false;
        glideDiTu_RenWu = null;
        renWuBuy = null;
        renWuLevel = null;
        renWuSelect = null;
        glideDiTu_DaoJu = null;
        publicKuang = null;
        jieSuoObject = null;
        starObject = null;
        for (int i = 0; i < renWuObj.Length; i++ )
        {
            renWuObj[i] = null;
        }
    }
	
	// Use this for initialization
	void Start () 
	{
        isCreatingPlayer = false;
        isCreatingWeapon = false;
        // Loads the saved selection flags before InitPlayer, because RenWuBtnEff → BianShenInit
        // reads them to colour each slot's buttons.
        isChange_RenWu = GameData.userData.isShopChangePlayer;
        // InitPlayer runs to the end inside Start, so every character array Update reads exists by
        // the first Update. The weapon row is built over later frames by the coroutine, and the
        // order field guards it.
        InitPlayer();
        StartCoroutine(InitWeapon());
	}

    public void InitPlayer()
    {
        // Five rows; this count also marks the price column and the price index, as set up in the
        // arrays below.
        playerChangeFontsID = playerStrFonts.Length;
        curRenWuSelect = new GameObject[RenWukuangNum, 2];
        curRenWuLevel = new GameObject[RenWukuangNum];
        curRenWuJFD = new GameObject[RenWukuangNum];
        curRenWuBuy = new GameObject[RenWukuangNum];
        renWuObj = new GameObject[RenWukuangNum];
        curYiBianShen = new GameObject[RenWukuangNum];

        // One column per stat row plus one for the price label, so 16 x 6 for the character row.
        playerChangeFonts = new GameObject[RenWukuangNum, playerStrFonts.Length + 1];
        clothsDatas = new float[playerStrFonts.Length + 1];
        clothsDatasStr = new string[2];
        // Builds frame i and everything on it. Each step positions its object relative to the
        // frame first and then parents it, so offsets are world-space offsets from the frame's
        // centre.
        for (int i = 0; i < RenWukuangNum; i++)
        {
            GameObject kuang = (GameObject)Instantiate(publicKuang);
            kuang.name = kuang.name + i;
            // With i = 2 the frame is at x = 2 * kuangDistance - 12; all frames share y = -0.15
            // and z = -0.5.
            Vector3 newPos = new Vector3(i * kuangDistance - 12, -0.15f, -0.5f);
            kuang.transform.position = newPos;
            kuang.transform.parent = glideDiTu_RenWu.transform;

            // Runs before this frame's labels and model are added. It reads starLevel_RenWu and
            // GameData to decide whether the money marker appears.
            TipReferrals(i, kuang);

            CreatPlayerFont(i, kuang);

            // Model for slot i is shrunk to 0.04 and placed low-left in the frame; its parent is
            // the frame, so it scrolls with it. Update then spins it.
            renWuObj[i] = (GameObject)Instantiate(playerModel[i]);
            renWuObj[i].transform.localScale = new Vector3(0.04f, 0.04f, 0.04f);
            renWuObj[i].transform.position = kuang.transform.position + new Vector3(-1.2f, -0.85f, - 1);
            renWuObj[i].transform.parent = kuang.transform;
            // The prefab must contain the bone chain Bip01 → Bip01 Pelvis → Bip01 Spine with a
            // renderer on the spine. FindChild returns null for a missing name, and the next call
            // would then throw.
            Transform spine = renWuObj[i].transform.FindChild("Bip01").FindChild("Bip01 Pelvis").FindChild("Bip01 Spine");
            // Loads the skin texture for slot i from Resources/Texture using the name from
            // TexturePath. If the asset is absent or not a Texture, the "as" cast gives null.
            spine.gameObject.renderer.material.mainTexture = Resources.Load("Texture/" + TexturePath(i)) as Texture;

            curRenWuBuy[i] = (GameObject)Instantiate(renWuBuy);
            curRenWuBuy[i].transform.position = kuang.transform.position + new Vector3(-1.6f, -1.9f, -1);
            curRenWuBuy[i].transform.parent = kuang.transform;

            // Checks run in order: 15 takes renWuJFD1 before the every-fourth rule is tested. So
            // (i + 1) % 4 == 0 catches only 3, 7 and 11, and 13 is added by hand. Example: i = 7
            // gives 8 % 4 == 0, so renWuJFD.
            if (i == 15)
            {
                curRenWuJFD[i] = (GameObject)Instantiate(renWuJFD1);
            }
            else if (i == 13)
            {
                curRenWuJFD[i] = (GameObject)Instantiate(renWuJFD);
            }
            else if ((i + 1) % 4 == 0)
            {
                curRenWuJFD[i] = (GameObject)Instantiate(renWuJFD);
            }
            else
            {
                curRenWuJFD[i] = (GameObject)Instantiate(renWuJFD1);
            }
            curRenWuJFD[i].transform.position = kuang.transform.position + new Vector3(1.6f, -1.85f, -1);
            curRenWuJFD[i].transform.parent = kuang.transform;

            curRenWuSelect[i, 0] = (GameObject)Instantiate(renWuSelect);
            curRenWuSelect[i, 0].transform.position = kuang.transform.position + new Vector3(0, -1.9f, -1);
            curRenWuSelect[i, 0].transform.parent = kuang.transform;

            // The second select button sits exactly on the first and starts fully transparent.
            // Update later swaps colours between the two for unlocked, unselected slots.
            curRenWuSelect[i, 1] = (GameObject)Instantiate(renWuSelect1);
            curRenWuSelect[i, 1].transform.position = kuang.transform.position + new Vector3(0, -1.9f, -1);
            curRenWuSelect[i, 1].transform.parent = kuang.transform;
            curRenWuSelect[i, 1].renderer.material.color = color3;

            curYiBianShen[i] = (GameObject)Instantiate(yiBianShen);
            curYiBianShen[i].transform.position = kuang.transform.position + new Vector3(-1.2f, 0.2f, -2);
            curYiBianShen[i].transform.parent = kuang.transform;

            // Must come after the buy, right-hand, select and marker objects exist, because it
            // recolours all of them.
            RenWuBtnEff(i);

            // Draws one star per level already reached. For a slot at level 3, stars go to
            // starPosX[0..2] at y 1.64, tilted by -10 degrees.
            for (int j = 0; j < starLevel_RenWu[i]; j++)
            {
                GameObject so = (GameObject)Instantiate(starObject);
                so.transform.position = kuang.transform.position + new Vector3(starPosX[j], starPosY[j], -0.5f);
                so.transform.parent = kuang.transform;
                so.transform.localEulerAngles = new Vector3(0, 0, -10);
            }
        }
        // Points the scroller at its first and last children and saves their positions. This runs
        // after the loop, so the last frame added is included.
        GlideEvents ge = glideDiTu_RenWu.GetComponent<GlideEvents>();
        ge.lastObjTra = glideDiTu_RenWu.transform.GetChild(glideDiTu_RenWu.transform.childCount - 1);
        ge.startObjTra = glideDiTu_RenWu.transform.GetChild(0);
        ge.lastObjPos = ge.lastObjTra.position;
        ge.startObjPos = ge.startObjTra.position;
    }

    public IEnumerator InitWeapon()
    {
        // Eleven model slots for ten frames: index 10 is the extra model added to frame 9.
        curWuQiLevel = new GameObject[DaoJukuangNum];
        curWuQiBuy = new GameObject[DaoJukuangNum];
        wuQiObj = new GameObject[DaoJukuangNum + 1];
        curWuQiJFD = new GameObject[DaoJukuangNum];

        // Two rows on a weapon frame; the same value marks the price column and the price index.
        weaponChangeFontsID = weaponStrFonts.Length;
        weaponChangeFonts = new GameObject[DaoJukuangNum, weaponStrFonts.Length + 1];
        weaponDatas = new float[weaponStrFonts.Length + 1];
        for (int i = 0; i < DaoJukuangNum; i++)
        {

            // Waits 0.02 s before each frame, so the ten weapon frames appear over at least 0.2 s
            // rather than in one frame.
            yield return new WaitForSeconds(0.02f);

            GameObject kuang = (GameObject)Instantiate(publicKuang);
            kuang.name = kuang.name + i;
            Vector3 newPos = new Vector3(i * kuangDistance - 12, -0.15f, -0.5f);
            kuang.transform.position = newPos;
            kuang.transform.parent = glideDiTu_DaoJu.transform;

            // Labels first. CreatWeaponFont calls GetWeaponsData, which reads starLevel_DaoJu[i]
            // to choose the data key.
            CreatWeaponFont(i, kuang);

            wuQiObj[i] = (GameObject)Instantiate(weaponModel[i]);
            // Scale and offset come from per-index tables, and every weapon gets the same fixed
            // rotation of (310, 270, 90).
            wuQiObj[i].transform.localScale = WeaponScale(i);
            wuQiObj[i].transform.rotation = Quaternion.Euler(310, 270, 90);
            wuQiObj[i].transform.position = kuang.transform.position + WeaponPos(i);
            wuQiObj[i].transform.parent = kuang.transform;

            // Frame 9 gets a second model from Resources/Weapon/wp45-L. It uses the mirrored
            // rotation (310, 90, 270) and WeaponPos(10), which is 0.7 further left than the
            // frame-9 model.
            if (i == 9)
            {
                wuQiObj[10] = (GameObject)Instantiate(Resources.Load("Weapon/wp45-L"));
                wuQiObj[10].transform.localScale = new Vector3(0.04f, 0.04f, 0.04f);
                wuQiObj[10].transform.rotation = Quaternion.Euler(310, 90, 270);
                wuQiObj[10].transform.position = kuang.transform.position + WeaponPos(10);
                wuQiObj[10].transform.parent = kuang.transform;
            }

            // Weapon frames reuse the character buy-button prefab, placed 0.4 further right than
            // on character frames.
            curWuQiBuy[i] = (GameObject)Instantiate(renWuBuy);
            curWuQiBuy[i].transform.position = kuang.transform.position + new Vector3(-1.2f, -1.9f, -1);
            curWuQiBuy[i].transform.parent = kuang.transform;

            curWuQiJFD[i] = (GameObject)Instantiate(wuQiJFD);
            curWuQiJFD[i].transform.position = kuang.transform.position + new Vector3(1.2f, -1.85f, -1);
            curWuQiJFD[i].transform.parent = kuang.transform;
	
            // Same as RenWuBtnEff but for weapons: a frame at level 5 gets both buttons dimmed.
            WuQiBtnEff(i);

            // Same star drawing as the character row, driven by starLevel_DaoJu.
            for (int j = 0; j < starLevel_DaoJu[i]; j++)
            {
                GameObject so = (GameObject)Instantiate(starObject);
                so.transform.position = kuang.transform.position + new Vector3(starPosX[j], starPosY[j], -0.5f);
                so.transform.parent = kuang.transform;
                so.transform.localEulerAngles = new Vector3(0, 0, -10);
            }
        }
        GlideEvents ge1 = glideDiTu_DaoJu.GetComponent<GlideEvents>();
        ge1.lastObjTra = glideDiTu_DaoJu.transform.GetChild(glideDiTu_DaoJu.transform.childCount - 1);
        ge1.startObjTra = glideDiTu_DaoJu.transform.GetChild(0);
        ge1.lastObjPos = ge1.lastObjTra.position;
        ge1.startObjPos = ge1.startObjTra.position;
        // Signals Update that all eleven weapon models exist and may be rotated.
        order++;
    }

	// Update is called once per frame
    void Update()
    {
        // Turns each character model 1 degree per frame about Y, so the speed depends on frame
        // rate.
        for (int i = 0; i < renWuObj.Length; i++)
        {
            renWuObj[i].transform.Rotate(0, 1, 0);
        }
        // Weapon models turn about their local Z, but only after InitWeapon has finished and set
        // order.
        if (order >= 1)
        {
            for (int i = 0; i < wuQiObj.Length; i++)
            {
                wuQiObj[i].transform.Rotate(0, 0, 1);
            }
        }

        // Blink cycle of 60 frames: in the first 30 the first select button shows and the second
        // hides, and in the next 30 they swap. Example: count = 95 gives 95 % 60 = 35, so the
        // second button is shown.
        count++;
        for (int i = 0; i < RenWukuangNum; i++)
        {
            // Only slots with at least one star that are not selected blink. This overrides any
            // colour BianShenEff or BianShenInit set on those buttons, starting the next frame.
            if (starLevel_RenWu[i] > 0 && !isChange_RenWu[i])
            {
                if(count % 60 < 30)
                {
                    curRenWuSelect[i, 1].renderer.material.color = color3;
                    curRenWuSelect[i, 0].renderer.material.color = color1;
                    
                }
                else
                {
                    curRenWuSelect[i, 0].renderer.material.color = color3;
                    curRenWuSelect[i, 1].renderer.material.color = color1;
                }
            }
        }

        // Pressing A opens the popup; CreateQBY does nothing if one is already open.
        if (Input.GetKeyDown(KeyCode.A))
        {
            CreateQBY();
        }
    }

    /// <summary>
    /// Fills the character frame's text: a name line, five caption rows each with a value label 0.9
    /// to its right, and a price label low-left on the frame. Value labels go into
    /// playerChangeFonts[id, row].
    /// </summary>
    public void CreatPlayerFont(int id, GameObject parent)
    {
        // Fills the shared clothsDatas and clothsDatasStr buffers for this slot, so the text below
        // must be read before another slot is loaded.
        GetClothsData(id);
        GameObject newFont = null;
        SpriteText st = null;
        float stP = 0.1f;

        //cname
        newFont = (GameObject)Instantiate(font);
        newFont.name = "nameFont";
        newFont.transform.position = parent.transform.position + new Vector3(stP, 1.1f, -1);
        st = newFont.GetComponent<SpriteText>();
        st.Text = clothsDatasStr[0];
        newFont.transform.parent = parent.transform;

        //font
        for (int i = 0; i < playerStrFonts.Length; i++)
        {
            newFont = (GameObject)Instantiate(font);
            newFont.name = "Font" + i;
            // Rows step down 0.36 from 0.75, giving y = 0.75, 0.39, 0.03, -0.33 and -0.69 for rows
            // 0 to 4.
            newFont.transform.position = parent.transform.position + new Vector3(stP, 0.75f - i * 0.36f, -1);
            st = newFont.GetComponent<SpriteText>();
            st.Text = playerStrFonts[i];
            newFont.transform.parent = parent.transform;

            // The last row is the weapon row, so its value is the weapon's name string rather than
            // a number. StarLevelChangeFonts skips this row for the same reason.
            if(i == playerStrFonts.Length - 1)
            {
                playerChangeFonts[id, i] = ChangeFont(id, newFont, clothsDatasStr[1], new Vector3(0.9f, 0, 0));
            }
            else
            {
                // Each value label is a child of its caption, so the 0.9 offset puts it beside
                // that caption. After the loop, the price label is added as a child of the frame
                // at (-1.7, -1, -1).
                playerChangeFonts[id, i] = ChangeFont(id, newFont, clothsDatas[i], new Vector3(0.9f, 0, 0));
            }
        }

        //change
        playerChangeFonts[id, playerStrFonts.Length] = ChangeFont(id, parent, clothsDatas[playerStrFonts.Length], new Vector3(-1.7f, -1f, -1));
    }

    /// <summary>
    /// Weapon-frame version of CreatPlayerFont: a name line, two caption rows (attack and
    /// durability), and the price label in weaponChangeFonts[id, 2].
    /// </summary>
    public void CreatWeaponFont(int id, GameObject parent)
    {
        // Refills weaponDatas and weaponDatasStr for this slot; all labels below read from them.
        GetWeaponsData(id);
        GameObject newFont = null;
        SpriteText st = null;
        float stP = 0.1f;

        //cname
        newFont = (GameObject)Instantiate(font);
        newFont.name = "nameFont";
        newFont.transform.position = parent.transform.position + new Vector3(stP, 1.1f, -1);
        st = newFont.GetComponent<SpriteText>();
        st.Text = weaponDatasStr;
        newFont.transform.parent = parent.transform;

        //font
        for (int i = 0; i < weaponStrFonts.Length; i++)
        {
            newFont = (GameObject)Instantiate(font);
            newFont.name = "Font" + i;
            // Weapon rows start at 0.7 instead of 0.75, so the two rows sit at 0.7 and 0.34.
            newFont.transform.position = parent.transform.position + new Vector3(stP, 0.7f - i * 0.36f, -1);
            st = newFont.GetComponent<SpriteText>();
            st.Text = weaponStrFonts[i];
            newFont.transform.parent = parent.transform;

            weaponChangeFonts[id, i] = ChangeFont(id, newFont, weaponDatas[i], new Vector3(0.9f, 0, 0));
        }

        //change
        weaponChangeFonts[id, weaponStrFonts.Length] = ChangeFont(id, parent, weaponDatas[weaponStrFonts.Length], new Vector3(-1.7f, -1f, -1));
    }

    /// <summary>
    /// Makes one label from the font prefab at the parent's position plus pos, sets its text and
    /// parents it. The label is returned so the caller can keep it for later text updates.
    /// </summary>
    public GameObject ChangeFont(int id,GameObject parent, string text, Vector3 pos)
    {
        GameObject newFont = null;
        SpriteText st = null;
        newFont = (GameObject)Instantiate(font);
        newFont.transform.position = parent.transform.position + pos;
        st = newFont.GetComponent<SpriteText>();
        st.Text = text;
        newFont.transform.parent = parent.transform;
        return newFont;
    }  

    /// <summary>
    /// Number version of ChangeFont: the float is shown with its default ToString, so 120 shows as
    /// "120" and 1.5 as "1.5".
    /// </summary>
    public GameObject ChangeFont(int id, GameObject parent, float num, Vector3 pos)
    {
        GameObject newFont = null;
        SpriteText st = null;
        newFont = (GameObject)Instantiate(font);
        newFont.transform.position = parent.transform.position + pos;
        st = newFont.GetComponent<SpriteText>();
        st.Text = num.ToString();
        newFont.transform.parent = parent.transform;
        return newFont;
    }  

    /// <summary>
    /// Upgrades one slot by one star. The slot is on whichever row's static arrays are passed in.
    /// At level 5 or above it only plays the "already full" response and returns. At level 0 it
    /// also unlocks the slot. Either way it then adds the next star and raises the level.
    /// </summary>
    public void LevelStar(GameObject kuang, int kuangID, int[] starLevel, bool[] isLock)
    {
        if (starLevel[kuangID] >= 5)
        {
            ShopAniLogic.YiJingManLe();
            return;
        }
        // Level 0 to 1 is also the purchase step, so the lock flag is cleared before the star is
        // added.
        if (starLevel[kuangID] == 0)
        {
            JieSuo(kuang, kuangID, isLock);
            ShopAniLogic.ShengJiChengGong();
        }
        else
        {
            ShopAniLogic.ShengJiChengGong();
        }

        // This loop always runs once, for i equal to the current level. Example: level 2 places
        // the third star at (0.03, 1.64) and the level then becomes 3.
        for (int i = starLevel[kuangID]; i < starLevel[kuangID] + 1; i++)
        {
            GameObject so = (GameObject)Instantiate(starObject);
            so.transform.position = kuang.transform.position + new Vector3(starPosX[i], starPosY[i], -0.5f);
            so.transform.parent = kuang.transform;
            so.transform.localEulerAngles = new Vector3(0, 0, -10);
        }
        // The level is raised before the button and label refresh below, because those read the
        // new level to pick colours and data keys.
        starLevel[kuangID] ++;

        // Array Equals is reference equality, so this is true only when the caller passed the
        // static character array itself. That is how one method serves both rows.
        if (starLevel.Equals(starLevel_RenWu))
        {
            RenWuBtnEff(kuangID);
        }
        if (starLevel.Equals(starLevel_DaoJu))
        {
            WuQiBtnEff(kuangID);
        }

        StarLevelChangeFonts(kuangID, starLevel);
    }

    /// <summary>
    /// Clears the lock flag for one slot in whichever lock array is passed; the frame argument is
    /// not used here.
    /// </summary>
    public void JieSuo(GameObject kuang, int kuangID, bool[] isLock)
    {
        isLock[kuangID] = false;
    }

    /// <summary>
    /// Jumps a slot straight to level 5. It adds only the stars not yet drawn and always plays the
    /// upgrade response, even when the slot is already full.
    /// </summary>
    public void LevelStarMax(GameObject kuang, int kuangID, int[] starLevel, bool[] isLock)
    {

        ShopAniLogic.ShengJiChengGong();
        // Draws stars from the current level up to the fifth. Example: level 2 adds stars at
        // indices 2, 3 and 4, and level 5 adds none.
        for(int i = starLevel[kuangID]; i < 5; i++)
        {
            GameObject so = (GameObject)Instantiate(starObject);
            so.transform.position = kuang.transform.position + new Vector3(starPosX[i], starPosY[i], -0.5f);
            so.transform.parent = kuang.transform;
            so.transform.localEulerAngles = new Vector3(0, 0, -10);
        }
        // Unlike LevelStar, the labels are refreshed before the buttons; neither step reads what
        // the other writes.
        starLevel[kuangID] = 5;

        StarLevelChangeFonts(kuangID, starLevel);

        if (starLevel.Equals(starLevel_RenWu))
        {
            RenWuBtnEff(kuangID);
        }
        if (starLevel.Equals(starLevel_DaoJu))
        {
            WuQiBtnEff(kuangID);
        }
    }

    /// <summary>
    /// Re-reads the slot's data for its current level and writes the numbers into the value labels
    /// made by CreatPlayerFont or CreatWeaponFont. Which row is updated depends on which static
    /// array was passed, compared by reference.
    /// </summary>
    public void StarLevelChangeFonts(int kuangID, int[] starLevel)
    {
        if (starLevel.Equals(starLevel_RenWu))
        {
            GetClothsData(kuangID);

            SpriteText st = null;
            for (int i = 0; i < playerChangeFontsID; i++)
            {
                // Row 4 is the weapon-name row, which holds text from clothsDatasStr, so it is
                // left as built.
                if (i == 4)
                {
                    continue;
                }
                st = playerChangeFonts[kuangID, i].GetComponent<SpriteText>();
                st.Text = clothsDatas[i].ToString();
            }
            
            // Column playerChangeFontsID (5) is the price label, and clothsDatas[5] is the next
            // upgrade's price, or 0 at level 5.
            st = playerChangeFonts[kuangID, playerChangeFontsID].GetComponent<SpriteText>();
            st.Text = clothsDatas[playerChangeFontsID].ToString();
        }
        else if (starLevel.Equals(starLevel_DaoJu))
        {
                GetWeaponsData(kuangID);

                SpriteText st = null;
                for (int i = 0; i < weaponChangeFontsID; i++)
                {
                    st = weaponChangeFonts[kuangID, i].GetComponent<SpriteText>();
                    st.Text = weaponDatas[i].ToString();
                }

                st = weaponChangeFonts[kuangID, weaponChangeFontsID].GetComponent<SpriteText>();
                st.Text = weaponDatas[weaponChangeFontsID].ToString();
        }
    }

    /// <summary>
    /// Loads one character slot into the shared buffers using two keys. The "cross" key (the cloth
    /// the slot currently has) gives the stats and names. The "level" key (the next upgrade's
    /// product) gives the price.
    /// </summary>
    public void GetClothsData(int id)
    {
        // Example: slot 3 at level 2 gives "cloth16" here, while GetClothLevel below gives
        // "cloth17" for the price.
        string clothName = GetClothLevelCross(id);
        clothsDatas[0] = GameData.clothes[clothName].clothHp;
        clothsDatas[1] = GameData.clothes[clothName].clothAtk;
        clothsDatas[2] = GameData.clothes[clothName].clothAtkRate;
        clothsDatas[3] = GameData.clothes[clothName].clothSpeed;
        clothsDatas[4] = GameData.clothes[clothName].clothHp;

        // At level 5 GetClothLevel returns "0", meaning no further upgrade, so the price is 0 and
        // no product lookup is made.
        string productName = GetClothLevel(id);
        if(productName.Equals("0"))
        {
            clothsDatas[5] = 0;
        }else 
        {
            clothsDatas[5] = GameData.products[productName].prdPrice;
        }

        string cName = GameData.clothes[clothName].clothName;
        // The display name is everything before the first "L". A stored name with no "L" makes
        // IndexOf return -1, and Substring(0, -1) throws.
        clothsDatasStr[0] = cName.Substring(0, cName.IndexOf("L"));
        // The weapon name is found through the cloth's default weapon ID, then cut at its first
        // "L" the same way.
        string wName = GameData.clothes[clothName].defaultWeaponID;
        string wNameF = GameData.weapons[wName].wpName;
		clothsDatasStr[1] = wNameF.Substring(0, wNameF.IndexOf("L"));

    }

    /// <summary>
    /// Weapon version of GetClothsData: stats from the current weapon's key, price from the next
    /// upgrade's key, and the name cut at the first "L".
    /// </summary>
    public void GetWeaponsData(int id)
    {
        string weaponName = GetWeaponLevelCross(id);
        weaponDatas[0] = GameData.weapons[weaponName].wpChAtk;
        weaponDatas[1] = GameData.weapons[weaponName].wpDur;

        string productName = GetWeaponLevel(id);
        if(productName.Equals("0"))
        {
            weaponDatas[2] = 0;
        }else 
        {
            weaponDatas[2] = GameData.products[productName].prdPrice;
        }

        string wName = GameData.weapons[weaponName].wpName;
        weaponDatasStr = wName.Substring(0, wName.IndexOf("L"));
    }

    /// <summary>
    /// Recolours a character slot's buttons. The select button and marker follow the selection
    /// state through BianShenInit. A full slot has its buy and right-hand buttons dimmed to color2;
    /// otherwise only the buy button is reset to color1.
    /// </summary>
    public void RenWuBtnEff(int id)
    {
        BianShenInit(id);
        if (starLevel_RenWu[id] == 5)
        {
            curRenWuBuy[id].renderer.material.color = color2;
            curRenWuJFD[id].renderer.material.color = color2;
        }
        else
        {
            curRenWuBuy[id].renderer.material.color = color1;
        }
    }

    /// <summary>
    /// Weapon-row version of the button colouring, without any selection state.
    /// </summary>
    public void WuQiBtnEff(int id)
    {
        if (starLevel_DaoJu[id] == 5)
        {
            curWuQiBuy[id].renderer.material.color = color2;
            curWuQiJFD[id].renderer.material.color = color2;
        }
        else
        {
            curWuQiBuy[id].renderer.material.color = color1;
        }
    }

    /// <summary>
    /// Makes slot id the selected character. Every slot is cleared and recoloured by level: level 0
    /// gives a dim select button, any other level a lit one, and every marker is hidden. Then slot
    /// id gets a dim select button and its marker is shown.
    /// </summary>
    public void BianShenEff(int id)
    {
        for(int i = 0; i < RenWukuangNum; i ++)
        {
            isChange_RenWu[i] = false;
            if (starLevel_RenWu[i] == 0)
            {
                curRenWuSelect[i, 0].renderer.material.color = color2;
                curRenWuSelect[i, 1].renderer.material.color = color3;
            }
            else if(starLevel_RenWu[i] == 5)
            {
                curRenWuSelect[i, 0].renderer.material.color = color1;
                curRenWuSelect[i, 1].renderer.material.color = color3;
            }
            else
            {
                curRenWuSelect[i, 0].renderer.material.color = color1;
                curRenWuSelect[i, 1].renderer.material.color = color3;
            }
            curYiBianShen[i].renderer.material.color = color3;
        }
        // Set after the loop, so exactly one flag is true once this returns.
        isChange_RenWu[id] = true;
        curRenWuSelect[id, 0].renderer.material.color = color2;
        curRenWuSelect[id, 1].renderer.material.color = color3;
        curYiBianShen[id].renderer.material.color = color1;
    }

    /// <summary>
    /// Colours one slot's select button and marker from the current flags. A selected slot gets a
    /// dim button and a visible marker. An unselected slot gets a hidden marker and a dim (level 0)
    /// or lit (levels 1 to 5) button.
    /// </summary>
    public void BianShenInit(int id)
    {
        if (isChange_RenWu[id])
        {
            curRenWuSelect[id, 0].renderer.material.color = color2;
            curRenWuSelect[id, 1].renderer.material.color = color3;
            curYiBianShen[id].renderer.material.color = color1;
        }
        else
        {
            curYiBianShen[id].renderer.material.color = color3; 
            if (starLevel_RenWu[id] == 0)
            {
                curRenWuSelect[id, 0].renderer.material.color = color2;
                curRenWuSelect[id, 1].renderer.material.color = color3;
            }
            else if (starLevel_RenWu[id] == 5)
            {
                curRenWuSelect[id, 0].renderer.material.color = color1;
                curRenWuSelect[id, 1].renderer.material.color = color3;
            }
            else
            {
                curRenWuSelect[id, 0].renderer.material.color = color1;
                curRenWuSelect[id, 1].renderer.material.color = color3;
            }
        }
        
    }

    /// <summary>
    /// Opens the popup from Resources/UI/Shop/Shop_QiuBaoYangKuang, only if none is open. Its two
    /// buttons are wired to methods on the scene's ShopEvents component.
    /// </summary>
    public void CreateQBY()
    {
        if (curQBYObj == null)
        {
           // Needs an object named "ShopEvents" with a ShopEvents component in the scene;
           // GameObject.Find returns null otherwise, and the next line would throw.
           GameObject go1 = GameObject.Find("ShopEvents");
           ShopEvents ge = go1.GetComponent<ShopEvents>();

           curQBYObj = (GameObject)Instantiate(Resources.Load("UI/Shop/Shop_QiuBaoYangKuang"));
           // The buttons are looked up by name under the popup's first child, so the prefab must
           // keep Shop_Btn1 and Shop_Btn2 there.
           GameObject go = curQBYObj.transform.GetChild(0).gameObject;
           GameObject btn2 = go.transform.FindChild("Shop_Btn2").gameObject;
           UIButton uib2 = btn2.GetComponent<UIButton>();
           // Clicks are dispatched by method name to the ShopEvents instance, so EZQBYBtn1 and
           // EZQBYBtn2 must exist on it under those exact names.
           uib2.scriptWithMethodToInvoke = ge;
           uib2.methodToInvoke = "EZQBYBtn2";

           GameObject btn1 = go.transform.FindChild("Shop_Btn1").gameObject;
           UIButton uib1 = btn1.GetComponent<UIButton>();
           uib1.scriptWithMethodToInvoke = ge;
           uib1.methodToInvoke = "EZQBYBtn1";
        }
    }

    /// <summary>
    /// Closes the popup if one is open and clears the reference so CreateQBY can make a new one.
    /// </summary>
    public void DestroyQBY()
    {
        if (curQBYObj != null)
        {
            Destroy(curQBYObj);
            curQBYObj = null;
        }
    }

    /// <summary>
    /// Adds the money marker to a character frame when the player's money is at least the price of
    /// the product keyed by the current cloth's clothID.
    /// </summary>
    public void TipReferrals(int id, GameObject parent)
    {
        // Uses the current-cloth key for the slot's level, then that cloth's clothID as the
        // product key. Both lookups need the keys to be present in GameData.
        ClothVO cv = GameData.clothes[GetClothLevelCross(id)];
        ProductVO pv = GameData.products[cv.clothID];
        if (GameData.userData.money >= pv.prdPrice)
        {
            GameObject tuiJie = (GameObject)Instantiate(tuiJieObj);
            tuiJie.transform.position = parent.transform.position + new Vector3(-2.3f, 1.5f, -1);
            tuiJie.transform.parent = parent.transform;
        } 
    }

    /// <summary>
    /// Base cloth key for a slot: slot i maps to "cloth" plus i * 5 padded to two digits. Example:
    /// 6 gives "cloth30". Any other index falls back to "cloth00".
    /// </summary>
    public string ModelPath(int i)
    {
        switch(i)
        {
            //zhaoYun
            case 0: return "cloth00";
            case 1: return "cloth05";
            case 2: return "cloth10";
            case 3: return "cloth15";

            //zhenJi
            case 4: return "cloth20";
            case 5: return "cloth25";
            case 6: return "cloth30";
            case 7: return "cloth35";

            //sheng
            case 8: return "cloth40";
            case 9: return "cloth45";
            case 10: return "cloth50";
            case 11: return "cloth55";

            //lv
            case 12: return "cloth60";
            case 13: return "cloth65";
            case 14: return "cloth70";
            case 15: return "cloth75";
            default: return "cloth00";
        }
        
    }

    /// <summary>
    /// Skin texture name for each character slot, loaded by InitPlayer from Resources/Texture.
    /// Indices outside 0 to 15 fall back to the slot-0 texture.
    /// </summary>
    string TexturePath(int i)
    {
        switch (i)
        {
            //zhaoYun
            case 0: return "TEX_CHAR_ZhaoYun";
            case 1: return "TEX_CHAR_ZhaoYun01";
            case 2: return "TEX_CHAR_ZhaoYun02";
            case 3: return "TEX_CHAR_ZhaoYun03";

            //zhenJi
            case 4: return "TEX_CHAR_ZhenJi00";
            case 5: return "TEX_CHAR_ZhenJi01";
            case 6: return "TEX_CHAR_ZhenJi02";
            case 7: return "TEX_CHAR_ZhenJi03";

            //sheng
            case 8: return "TEX_CHAR_SunShangXiang00";
            case 9: return "TEX_CHAR_SunShangXiang01";
            case 10: return "TEX_CHAR_SunShangXiang02";
            case 11: return "TEX_CHAR_SunShangXiang03";

                //lv
            case 12: return "TEX_CHAR_ShenLvBu";
            case 13: return "TEX_CHAR_LvBu02";
            case 14: return "TEX_CHAR_LvBuFanKong";
            case 15: return "TEX_CHAR_LvBu03";
            default: return "TEX_CHAR_ZhaoYun";

            
        }
    }

    /// <summary>
    /// Base weapon key per slot, i * 5 padded to two digits. Index 10 and any other value give the
    /// extra "wp45-L" model name.
    /// </summary>
    public string WeaponPath(int i)
    {
        switch (i)
        {
            //刀
            case 0: return "wp00";
            case 1: return "wp05";
            case 2: return "wp10";
            case 3: return "wp15";
            case 4: return "wp20";
            //箭
            case 5: return "wp25";
            case 6: return "wp30";
            case 7: return "wp35";
            case 8: return "wp40";
            //炸弹
            case 9: return "wp45";
            //bomb
            case 10: return "wp45-L";
            default: return "wp45-L";
        }
    }

    /// <summary>
    /// Per-slot model scale on the weapon row; indices 9 and 10 share 0.042, and others outside the
    /// table get 0.04.
    /// </summary>
    Vector3 WeaponScale(int i)
    {
        switch (i)
        {
            //刀
            case 0: return new Vector3(0.04f, 0.04f, 0.04f);
            case 1: return new Vector3(0.045f, 0.05f, 0.045f);
            case 2: return new Vector3(0.045f, 0.045f, 0.045f);
            case 3: return new Vector3(0.033f, 0.033f, 0.033f);
            case 4: return new Vector3(0.05f, 0.05f, 0.05f);
            //箭
            case 5: return new Vector3(0.05f, 0.05f, 0.05f);
            case 6: return new Vector3(0.04f, 0.04f, 0.04f);
            case 7: return new Vector3(0.043f, 0.043f, 0.043f);
            case 8: return new Vector3(0.04f, 0.04f, 0.04f);
            //炸弹
            case 9: return new Vector3(0.042f, 0.042f, 0.042f);
            //bomb
            case 10: return new Vector3(0.042f, 0.042f, 0.042f);
            default: return new Vector3(0.04f, 0.04f, 0.04f);
        }
    }

    /// <summary>
    /// Per-slot model offset from a weapon frame's centre, with a shared x of -0.8. Index 9 sits
    /// 0.1 further left and index 10 sits 0.8 further left, so the two models in frame 9 do not
    /// overlap.
    /// </summary>
    Vector3 WeaponPos(int i)
    {
        float a = -0.8f;
        switch (i)
        {
            //刀
            case 0: return new Vector3(a, -0.65f, -1);
            case 1: return new Vector3(a, -0.5f, -1);
            case 2: return new Vector3(a, -0.4f, -1);
            case 3: return new Vector3(a, -0.65f, -1);
            case 4: return new Vector3(a, -0.65f, -1);
            //箭
            case 5: return new Vector3(a, -0.65f, -1);
            case 6: return new Vector3(a, -0.65f, -1);
            case 7: return new Vector3(a, -0.4f, -1);
            case 8: return new Vector3(a, -0.65f, -1);
            //炸弹
            case 9: return new Vector3(a - 0.1f, -0.65f, -1);
            //bomb
            case 10: return new Vector3(a - 0.8f, -0.65f, -1);
            // Indices outside 0 to 10 get a fixed fallback offset instead of one based on the
            // shared x.
            default: return new Vector3(-0.5f, -1, -1);
        }
    }

    /// <summary>
    /// Key of the product that buys the slot's next level: level n gives base + n. Example: slot 2
    /// at level 3 gives "cloth13". Level 5 gives "0", meaning nothing left to buy. A level outside
    /// 0 to 5 or a slot outside 0 to 15 reaches the empty-string return.
    /// </summary>
    public string GetClothLevel(int i)
    {
        switch (i)
        {
            //zhaoYun
            case 0: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth00";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth01";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth02";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth03";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth04";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        // "0" is the marker GetClothsData checks for, setting the price to 0
                        // instead of looking up a product.
                        return "0";
                    }
                    break;

            case 1: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth05";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth06";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth07";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth08";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth09";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            case 2: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth10";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth11";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth12";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth13";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth14";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            case 3: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth15";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth16";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth17";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth18";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth19";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            //zhenJi
            case 4: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth20";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth21";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth22";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth23";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth24";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            case 5: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth25";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth26";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth27";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth28";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth29";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            case 6: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth30";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth31";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth32";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth33";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth34";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            case 7: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth35";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth36";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth37";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth38";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth39";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            //sheng
            case 8: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth40";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth41";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth42";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth43";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth44";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            case 9: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth45";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth46";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth47";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth48";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth49";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            case 10: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth50";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth51";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth52";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth53";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth54";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

             case 11: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth55";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth56";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth57";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth58";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth59";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            //lv
            case 12: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth60";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth61";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth62";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth63";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth64";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            case 13: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth65";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth66";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth67";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth68";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth69";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

            case 14: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth70";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth71";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth72";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth73";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth74";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;
            case 15: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth75";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth76";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth77";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth78";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth79";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "0";
                    }
                    break;

                
        }
        // Reached only for a level outside 0 to 5 or a slot outside 0 to 15.
        return string.Empty;
    }

    /// <summary>
    /// Key of the cloth the slot has now: levels 0 and 1 both give the base key, and level n above
    /// that gives base + n - 1. Example: slot 2 at level 3 gives "cloth12". It always trails
    /// GetClothLevel by one step once the slot is owned.
    /// </summary>
    public string GetClothLevelCross(int i)
    {
        switch (i)
        {
            case 0: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth00";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        // Level 0 (not yet owned) shows the same cloth as level 1, so an unowned
                        // frame still has stats and a name to display.
                        return "cloth00";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth01";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth02";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth03";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth04";
                    }
                    break;

            case 1: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth05";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth05";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth06";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth07";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth08";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth09";
                    }
                    break;

            case 2: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth10";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth10";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth11";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth12";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth13";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth14";
                    }
                    break;

            case 3: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth15";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth15";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth16";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth17";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth18";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth19";
                    }
                    break;

            //zhenJi
            case 4: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth20";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth20";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth21";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth22";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth23";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth24";
                    }
                    break;

            case 5: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth25";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth25";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth26";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth27";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth28";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth29";
                    }
                    break;

            case 6: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth30";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth30";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth31";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth32";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth33";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth34";
                    }
                    break;

            case 7: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth35";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth35";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth36";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth37";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth38";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth39";
                    }
                    break;

            //sheng
            case 8: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth40";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth40";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth41";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth42";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth43";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth44";
                    }
                    break;

            case 9: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth45";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth45";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth46";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth47";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth48";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth49";
                    }
                    break;

            case 10: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth50";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth50";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth51";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth52";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth53";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth54";
                    }
                    break;

             case 11: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth55";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth55";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth56";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth57";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth58";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth59";
                    }
                    break;

            //lv
            case 12: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth60";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth60";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth61";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth62";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth63";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth64";
                    }
                    break;

            case 13: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth65";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth65";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth66";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth67";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth68";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth69";
                    }
                    break;

            case 14: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth70";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth70";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth71";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth72";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth73";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth74";
                    }
                    break;
            case 15: if (starLevel_RenWu[i] == 0)
                    {
                        return "cloth75";
                    }
                    else if (starLevel_RenWu[i] == 1)
                    {
                        return "cloth75";
                    }
                    else if (starLevel_RenWu[i] == 2)
                    {
                        return "cloth76";
                    }
                    else if (starLevel_RenWu[i] == 3)
                    {
                        return "cloth77";
                    }
                    else if (starLevel_RenWu[i] == 4)
                    {
                        return "cloth78";
                    }
                    else if (starLevel_RenWu[i] == 5)
                    {
                        return "cloth79";
                    }
                    break;

        }
        // As in GetClothLevel, reached only for a level or slot outside the handled ranges.
        return string.Empty;
    }

    /// <summary>
    /// Weapon version of GetClothLevel: the next upgrade's product key is base + level, and level 5
    /// gives "0". Example: slot 6 at level 1 gives "wp31".
    /// </summary>
    public string GetWeaponLevel(int i)
    {
        switch (i)
        {
            //牛
        case 0: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp00";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp01";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp02";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp03";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp04";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;

            case 1: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp05";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp06";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp07";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp08";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp09";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;

            case 2: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp10";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp11";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp12";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp13";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp14";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;

            case 3: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp15";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp16";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp17";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp18";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp19";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;

            case 4: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp20";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp21";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp22";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp23";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp24";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;

            //jian
            case 5: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp25";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp26";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp27";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp28";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp29";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;

            case 6: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp30";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp31";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp32";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp33";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp34";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;

            case 7: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp35";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp36";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp37";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp38";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp39";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;

            case 8: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp40";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp41";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp42";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp43";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp44";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;

            //zhadan
            case 9: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp45";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp46";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp47";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp48";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp49";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "0";
                }
                break;




        }
        return string.Empty;
    }

    /// <summary>
    /// Weapon version of GetClothLevelCross: levels 0 and 1 give the base key, and higher levels
    /// give base + level - 1. Example: slot 6 at level 3 gives "wp32".
    /// </summary>
    public string GetWeaponLevelCross(int i)
    {
        switch (i)
        {
            //牛
            case 0: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp00";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp00";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp01";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp02";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp03";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp04";
                }
                break;

            case 1: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp05";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp05";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp06";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp07";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp08";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp09";
                }
                break;

            case 2: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp10";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp10";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp11";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp12";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp13";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp14";
                }
                break;

            case 3: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp15";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp15";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp16";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp17";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp18";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp19";
                }
                break;

            case 4: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp20";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp20";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp21";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp22";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp23";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp24";
                }
                break;

            //jian
            case 5: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp25";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp25";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp26";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp27";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp28";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp29";
                }
                break;

            case 6: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp30";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp30";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp31";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp32";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp33";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp34";
                }
                break;

            case 7: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp35";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp35";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp36";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp37";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp38";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp39";
                }
                break;

            case 8: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp40";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp40";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp41";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp42";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp43";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp44";
                }
                break;

            //zhadan
            case 9: if (starLevel_DaoJu[i] == 0)
                {
                    return "wp45";
                }
                else if (starLevel_DaoJu[i] == 1)
                {
                    return "wp45";
                }
                else if (starLevel_DaoJu[i] == 2)
                {
                    return "wp46";
                }
                else if (starLevel_DaoJu[i] == 3)
                {
                    return "wp47";
                }
                else if (starLevel_DaoJu[i] == 4)
                {
                    return "wp48";
                }
                else if (starLevel_DaoJu[i] == 5)
                {
                    return "wp49";
                }
                break;




        }
        return string.Empty;
    }

    /// <summary>
    /// Selects the character slot that owns a given cloth key by clearing all flags and setting the
    /// one found. Keys are searched from "cloth00" up to "cloth79", and the slot is the key number
    /// divided by five. An unknown key leaves no slot selected.
    /// </summary>
    public static void SetChangeRenWu(string str)
    {
        for(int i = 0; i < RenWukuangNum; i++)
        {
            isChange_RenWu[i] = false;
        }

        // Covers 16 * 5 = 80 cloth keys. The loop stops at the first match, so at most one flag is
        // set.
        for (int i = 0; i < RenWukuangNum * 5; i++)
        {
            if (i < 10)
            {
                // Numbers below 10 need a leading zero to match keys like "cloth07". Example:
                // "cloth37" matches at i = 37, giving slot 37 / 5 = 7.
                if (str.Equals("cloth0" + i))
                {
                    int j = i / 5;
                    isChange_RenWu[j] = true;
                    break;
                }
            }
            else
            {
                if (str.Equals("cloth" + i))
                {
                    int j = i / 5;
                    isChange_RenWu[j] = true;
                    break;
                }
            }
        }
    }
}

/*
 * Spawns skill effect prefabs at the player model's hand and foot bones. A shared cooldown timer
 * gates these spawns, and Update counts it down each frame. Normal skills are chosen by index and
 * placed in world space. The super skill picks an effect set from the current costume's prefab id,
 * parents the effects to the bones so they follow the model, spends 3 super points and plays a
 * sound through a brain component. That brain is looked up from the scene by game mode and
 * guide-completion state, and the lookup is repeated each frame while it is still null.
 */
using UnityEngine;
using System.Collections;

public class SkillControl : MonoBehaviour {
	public GameObject[] skills;
	public GameObject[] skills01;
	public GameObject[] skills02;
	public GameObject[] skills03;
	public GameObject[] skills04;
    public GameObject playerModel;
    public Brain brain;
    /// <summary>
    /// Any value at or below zero means ready, so starting at -1 lets the first skill fire at once.
    /// </summary>
    private float coolDown = -1f;
	// Use this for initialization
	void Start ()
    {
        // Picks the brain subtype matching Brain.gameMode; a mode other than Story, Unlimited or
        // Soldier leaves brain null here.
        if (brain==null && GameData.userData.isPassGuideGame)
        {
            if(Brain.gameMode==(int)Brain.GameMode.Story)
                brain = GameObject.Find("Brain").GetComponent<StoryBrain>();
            else if (Brain.gameMode == (int)Brain.GameMode.Unlimited)
                brain = GameObject.Find("UnlimitedBrain").GetComponent<UnlimitedBrain>();
            else if (Brain.gameMode == (int)Brain.GameMode.Soldier)
                brain = GameObject.Find("SoldierBrain").GetComponent<SoldierBrain>();
        }
        // Players who have not passed the guide get the guide brain from the object named "Brain",
        // whatever the game mode.
        if (brain == null && !GameData.userData.isPassGuideGame)
        {
            brain = GameObject.Find("Brain").GetComponent<NewPlayerGuidBrain>();
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Decrements only while positive, so after a 4-second cooldown at 60 frames per second it
        // reaches zero or just below after about 240 frames.
        if (coolDown > 0f)
            coolDown -= Time.deltaTime;
        // Same lookup as Start, retried while brain is null so a brain object that appears later
        // in the scene is still picked up.
        if (brain == null && GameData.userData.isPassGuideGame)
        {
            if (Brain.gameMode == (int)Brain.GameMode.Story)
                brain = GameObject.Find("Brain").GetComponent<StoryBrain>();
            else if (Brain.gameMode == (int)Brain.GameMode.Unlimited)
                brain = GameObject.Find("UnlimitedBrain").GetComponent<UnlimitedBrain>();
            else if (Brain.gameMode == (int)Brain.GameMode.Soldier)
                brain = GameObject.Find("SoldierBrain").GetComponent<SoldierBrain>();
        }
        if (brain == null && !GameData.userData.isPassGuideGame)
        {
            brain = GameObject.Find("Brain").GetComponent<NewPlayerGuidBrain>();
        }
	}

    /// <summary>
    /// Indices 0 to 2 select an effect set; any other index spawns nothing but still starts the
    /// 4-second cooldown below.
    /// </summary>
    public void useSkill(int selectedSkill)
    {
        if (coolDown <= 0f)
        {
            // Bones are found by name on every call; case 2 uses only the foot.
            Transform playerFoot = getModelFoot(playerModel);
            Transform playerHand = getModelRightHandWeap(playerModel);
            switch (selectedSkill)
            {
                case 0:
                    Instantiate(skills01[0], playerHand.position, Quaternion.identity);
                    Instantiate(skills01[1], playerFoot.position, playerFoot.rotation);
                    break;
                case 1:
                    // This effect is placed at the world origin, not at the player.
                    Instantiate(skills02[0], new Vector3(0, 0, 0), Quaternion.identity);
                    Instantiate(skills02[1], playerFoot.position, playerFoot.rotation);
                    break;
                case 2:
                    Instantiate(skills03[0], playerFoot.position, playerFoot.rotation);
                    break;
            }
            // Applies to every index, matched or not, once the cooldown was ready.
            coolDown = 4f;
        }
    }

    public void useSuperSkill()
    {
        // Needs both a ready cooldown and at least 3 super points; for example 4.5 points become
        // 1.5 after use, while 2.9 blocks the skill.
        if (coolDown <= 0f && Brain.curSuperHp >= 3f)
        {
            Transform playerFoot = getModelFoot(playerModel);
            Transform playerHand = getModelRightHandWeap(playerModel);
            
            // Costume ids come in groups of four that map to effect sets 01 through 04; any id
            // outside those groups falls through to set 01.
            string clothId = GameData.clothes[Brain.currentCharacter.clothID].clothPrefabID;
            if ("cloth00".Equals(clothId) || "cloth05".Equals(clothId) || "cloth10".Equals(clothId) || "cloth15".Equals(clothId))
            {
                // Parenting to the bones and zeroing the local position makes the effects follow
                // the hand and foot as the model moves.
                GameObject handEff = Instantiate(skills01[0]) as GameObject;
                GameObject footEff = Instantiate(skills01[1]) as GameObject;
                handEff.transform.parent = playerHand;
                footEff.transform.parent = playerFoot;
                handEff.transform.localPosition = new Vector3(0f,0f,0f);
                handEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
                footEff.transform.localPosition = new Vector3(0, 0, 0);
                footEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
                // Effects are removed after 4 seconds; set 02 uses 3 seconds instead.
                Destroy(handEff, 4f);
                Destroy(footEff, 4f);

                Brain.curSuperHp -= 3f;
            }
            else if ("cloth20".Equals(clothId) || "cloth25".Equals(clothId) || "cloth30".Equals(clothId) || "cloth35".Equals(clothId))
            {
                GameObject handEff = Instantiate(skills02[0]) as GameObject;
                GameObject footEff = Instantiate(skills02[1]) as GameObject;
                handEff.transform.parent = playerHand;
                footEff.transform.parent = playerFoot;
                handEff.transform.localPosition = new Vector3(0f, 0f, 0f);
                handEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
                footEff.transform.localPosition = new Vector3(0, 0, 0);
                footEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
                Destroy(handEff, 3f);
                Destroy(footEff, 3f);

                Brain.curSuperHp -= 3f;
            }
            else if ("cloth40".Equals(clothId) || "cloth45".Equals(clothId) || "cloth50".Equals(clothId) || "cloth55".Equals(clothId))
            {
                GameObject footEff = Instantiate(skills03[0]) as GameObject;
                footEff.transform.parent = playerFoot;
                footEff.transform.localPosition = new Vector3(0f, 0f, 0f);
                footEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
                Destroy(footEff, 4f);
                 
                Brain.curSuperHp -= 3f;
            }
            else if ("cloth60".Equals(clothId) || "cloth65".Equals(clothId) || "cloth70".Equals(clothId) || "cloth75".Equals(clothId))
            {
                GameObject footEff = Instantiate(skills04[0]) as GameObject;
                footEff.transform.parent = playerFoot;
                footEff.transform.localPosition = new Vector3(0f, 0f, 0f);
                footEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
                Destroy(footEff, 4f);
                
                Brain.curSuperHp -= 3f;
            }
            else
            {
                GameObject handEff = Instantiate(skills01[0]) as GameObject;
                GameObject footEff = Instantiate(skills01[1]) as GameObject;
                handEff.transform.parent = playerHand;
                footEff.transform.parent = playerFoot;
                handEff.transform.localPosition = new Vector3(0f, 0f, 0f);
                handEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
                footEff.transform.localPosition = new Vector3(0, 0, 0);
                footEff.transform.localRotation = new Quaternion(0, 0, 0, 0);
                Destroy(handEff, 4f);
                Destroy(footEff, 4f);
                
                Brain.curSuperHp -= 3f;
            }
            // The sound is skipped if no brain has been resolved yet, but points are still spent
            // and the cooldown still starts.
            if (brain != null)
            {
                brain.skillSound();
            }
            // Super skills use a 2-second cooldown, half the 4 seconds set by useSkill.
            coolDown = 2f;
        }
    }

    /// <summary>
    /// Runs as a coroutine via StartCoroutine; it waits the given seconds, then spawns skills[0] at
    /// pos with this object's rotation.
    /// </summary>
    public IEnumerator lightingStrike(float time,Vector3 pos)
    {
        yield return new WaitForSeconds(time);
        
        Instantiate(skills[0], pos, transform.rotation);
    }
    Transform getModelRightHandWeap(GameObject model)
    {
        // FindChild searches direct children only, so the model must hold Bip01 with "Right Hand
        // Weap" directly beneath it.
        return model.transform.FindChild("Bip01").FindChild("Right Hand Weap");
    }
    Transform getModelFoot(GameObject model)
    {
        // "Foot" must be a direct child of the model root.
        return model.transform.FindChild("Foot");
    }
}

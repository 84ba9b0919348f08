/*
 * Fills the UIScrollList with itemNum row frames at start. Rows alternate between two frame
 * prefabs. A locked row, per the static isLock table, has its child materials darkened. An
 * unlocked row gets a claim button wired back to this component, a text object and one of three
 * badge objects chosen by beiDengJi. isLock, isLastLock and beiDengJi are static, so other scripts
 * such as ModelInitData read them without a reference to this component.
 */
using UnityEngine;

public class ModelScrollList : MonoBehaviour {
    public UIScrollList list;
    public GameObject kuangObj1;
    public GameObject kuangObj2;
    public GameObject fontObj;
    public GameObject lingJiangObj;
    private UIListItem[] li;
    /// <summary>
    /// Start indexes isLock and beiDengJi from 0 to itemNum - 1, so both arrays need at least
    /// itemNum entries; they hold 10 and 17.
    /// </summary>
    public static int itemNum = 8;
    //解锁为false  未解锁为true
    public static bool[] isLock = new bool[] { false, false, false, false, true, true, true, true,true,true };
    public static bool[] isLastLock;

    public GameObject jinBeiObject;
    public GameObject YinBeiObject;
    public GameObject TongBeiObject;
    //奖励背后的等级
    public static int[] beiDengJi = new int[] { 3,2,1,2,3,1,1,2,3,1,2,3,2,3,3,3,1 };

	// Use this for initialization
	void Start () 
    {        
        for(int i=0;i<itemNum;i++)
        {
            GameObject kuang=null;
            // Even rows use kuangObj1 and odd rows use kuangObj2, so rows 0, 2, 4 and 6 share one
            // look.
            if(i%2==0)
            {
                kuang=((GameObject)Instantiate(kuangObj1));
            }
            else
            {
                kuang = ((GameObject)Instantiate(kuangObj2));
            }
            
            // With the current table, rows 4 to 7 take this branch. Every direct child is tinted
            // 0.15 grey, and the row gets no button, text or badge.
            if(isLock[i])
            {
                for(int j=0;j<kuang.transform.childCount;j++)
                {
                    kuang.transform.GetChild(j).renderer.material.color = new Color(0.15f, 0.15f, 0.15f);
                }
            }
            else
            {
                GameObject tempObj = ((GameObject)Instantiate(lingJiangObj));
                // Offsets are added to the row frame's world position before parenting, so each
                // decoration keeps the same placement relative to its row.
                tempObj.transform.position = kuang.transform.position + new Vector3(1.15f, 2.3f, -3);
                tempObj.transform.parent = kuang.transform;
                UIButton tempBtn = tempObj.GetComponent<UIButton>();
                tempBtn.scriptWithMethodToInvoke = this;
                // Each claim button calls its own row's EZLingJiang handler.
                tempBtn.methodToInvoke = "EZLingJiang" + i;

                GameObject tempObj1 = ((GameObject)Instantiate(fontObj));
                SpriteText ss = tempObj1.GetComponent<SpriteText>();
                ss.text = "123456";
                tempObj1.transform.position = kuang.transform.position + new Vector3(0, 2.3f, -3.5f);
                tempObj1.transform.parent = kuang.transform;

                // For row 0, beiDengJi[0] is 3, so it gets jinBeiObject. Row 1 has 2 and gets
                // YinBeiObject. Row 2 has 1 and gets TongBeiObject. Any other value adds no badge.
                if (beiDengJi[i] == 3)
                {
                    GameObject tempJinBeiObj = ((GameObject)Instantiate(jinBeiObject));
                    tempJinBeiObj.transform.position = kuang.transform.position + new Vector3(-1.28f, 2.35f, -3);
                    tempJinBeiObj.transform.parent = kuang.transform;
                }
                else if (beiDengJi[i] == 2)
                {
                    GameObject tempYinBeiObj = ((GameObject)Instantiate(YinBeiObject));
                    tempYinBeiObj.transform.position = kuang.transform.position + new Vector3(-1.28f, 2.35f, -3);
                    tempYinBeiObj.transform.parent = kuang.transform;
                }
                else if (beiDengJi[i] == 1)
                {
                    GameObject tempTongBeiObj = ((GameObject)Instantiate(TongBeiObject));
                    tempTongBeiObj.transform.position = kuang.transform.position + new Vector3(-1.28f, 2.35f, -3);
                    tempTongBeiObj.transform.parent = kuang.transform;
                }
            }

            // The row is added to the list only after all its decorations are parented to it, so
            // they move with it.
            list.AddItem(kuang);
            
            
        }
	}
	
	// Update is called once per frame
	void Update () {	
	}

    /// <summary>
    /// With the current isLock values, only rows 0 to 3 create buttons, so only EZLingJiang0 to
    /// EZLingJiang3 are wired by Start.
    /// </summary>
    public void EZLingJiang0()
    {

    }
    public void EZLingJiang1()
    {

    }
    public void EZLingJiang2()
    {

    }
    public void EZLingJiang3()
    {

    }
    public void EZLingJiang4()
    {

    }
    public void EZLingJiang5()
    {

    }
    public void EZLingJiang6()
    {

    }
}

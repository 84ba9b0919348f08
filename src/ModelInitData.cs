/*
 * When ModelScrollList.isLastLock has been assigned, compares it with ModelScrollList.isLock for
 * the first itemNum rows, and for each row whose lock state differs looks up the scene object
 * named Select_Ico_ChengJiu.
 */
using UnityEngine;

public class ModelInitData : MonoBehaviour
{
    public GameObject newObjs;
    private GameObject curNewObjs;
    
    void Start()
    {
        // isLastLock is declared without an initializer, so it stays null and the loop is skipped
        // until something assigns it.
        if (ModelScrollList.isLastLock != null)
        {
            for (int i = 0; i < ModelScrollList.itemNum; i++)
            {
                if (ModelScrollList.isLastLock[i] != ModelScrollList.isLock[i])
                {
                    GameObject tempBtnLibao = GameObject.Find("Select_Ico_ChengJiu");
                } 
            }
        }
    }


    void Update()
    {

    }
}

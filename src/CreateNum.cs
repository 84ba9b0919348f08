/*
 * Turns an int into one GameObject per decimal digit, laid out left to right from a base position.
 * Both overloads split the number into digits, least significant first, in the shared temps
 * buffer. They then instantiate one object per digit, either from Resources paths built in the
 * constructor or from a caller-supplied prefab table. The returned array is indexed by digit
 * place, so element 0 is the units digit.
 */
using UnityEngine;

/// <summary>
/// 公共类创建Num，能输入任意int,返回一个预设好的GameObject数组
/// </summary>
public class CreateNum {

    private string[] numStr;
    private int[] temps;//存放num倒开分解的数组
    /// <summary>
    /// tempId表示temps数组长度
    /// </summary>
    private int tempId;

    /// <summary>
    /// CreateNum构造函数
    /// </summary>
    /// <param name="basePath">"/Prefabs/PointsPrefab/"</param>
    public CreateNum(string basePath){
        // Ten slots hold every digit of a positive int, whose largest value has ten digits.
        temps = new int[10];
        numStr = new string[10];
        // numStr[d] holds the Resources path for digit d, so a digit value indexes its path
        // directly.
        numStr[0] = basePath + "Zero";
        numStr[1] = basePath + "One";
        numStr[2] = basePath + "Two";
        numStr[3] = basePath + "Three";
        numStr[4] = basePath + "Four";
        numStr[5] = basePath + "Five";
        numStr[6] = basePath + "Six";
        numStr[7] = basePath + "Seven";
        numStr[8] = basePath + "Eight";
        numStr[9] = basePath + "Nine";
    }

    /// <summary>
    /// GetNumCreateObj()的重载
    /// </summary>
    /// <returns>The number create object.</returns>
    /// <param name="num">Number.传入的数字</param>
    /// <param name="pos">Position.放置在世界的位置</param>
    /// <param name="numDistance">Number distance.两个数之间的距离</param>
    public GameObject[] GetNumCreateObj(int num, Vector3 pos, Vector3 scale, float numDistance, GameObject parent)
    {

        // Zero is handled separately because the digit loop below runs only while num is above 0
        // and would produce no objects.
        if (num == 0)
        {
            GameObject[] numObjs1 = new GameObject[1];
            numObjs1[0] = (GameObject)Object.Instantiate(Resources.Load(numStr[0]));
            numObjs1[0].transform.position = pos;
            numObjs1[0].transform.localScale = scale;
            //设置父对象
            if (parent != null)
            {
                numObjs1[0].transform.parent = parent.transform;
            }
            return numObjs1;
        }

        // tempId is reset on each call and ends as the digit count; a negative num leaves it at 0,
        // so an empty array is returned.
        tempId = 0;
        while (num>0)
        {
            temps[tempId] = num % 10;

            tempId++;
            num /= 10;
        }

        GameObject[] numObjs = new GameObject[tempId];
        for (int i = tempId - 1; i >= 0; i--)
        {
            //创建对象
            numObjs[i] = (GameObject)Object.Instantiate(Resources.Load(numStr[temps[i]]));
            //设置位置
            int distanceNum = tempId - 1 - i;
            // The most significant digit sits at pos and each lower digit steps right by
            // numDistance: for 307, temps is [7,0,3], so the 3 lands at pos, the 0 one step right
            // and the 7 two steps right.
            numObjs[i].transform.position = pos + new Vector3(distanceNum * numDistance, 0, 0);
            //设置大小
            numObjs[i].transform.localScale = scale;
            //设置父对象
            if (parent != null) {
                numObjs[i].transform.parent = parent.transform;
            }
            
        }
        // Element i holds the digit for place 10^i, which is the reverse of the left-to-right
        // order on screen.
        return numObjs;
    }
    /// <summary>
    /// GetNumCreateObj()的重载,本方法不生成新的GameObject
    /// </summary>
    /// <returns>The number create object.</returns>
    /// <param name="num">Number.传入的数字</param>
    /// <param name="pos">Position.放置在世界的位置</param>
    /// <param name="numDistance">Number distance.两个数之间的距离</param>
    public GameObject[] GetNumCreateObj(int num, Vector3 pos,Vector3 scale, float numDistance, GameObject parent,GameObject[] digitPrefabs)
    {

        // digitPrefabs is a template table indexed by digit value (digit 0 at index 0). It needs an
        // entry for every digit that appears, and each sprite is cloned from it.
        if (num == 0)
        {
            GameObject[] numObjs1 = new GameObject[1];
            numObjs1[0] = (GameObject)Object.Instantiate(digitPrefabs[0]);
            numObjs1[0].transform.position = pos;
            numObjs1[0].transform.localScale = scale;
            if (parent != null)
            {
                numObjs1[0].transform.parent = parent.transform;
            }
            return numObjs1;
        }

        // This is the same digit split as the Resources overload, and it overwrites temps and
        // tempId on every call.
        tempId = 0;
        while (num > 0)
        {
            temps[tempId] = num % 10;

            tempId++;
            num /= 10;
        }

        GameObject[] numObj = new GameObject[tempId];
        for (int i = tempId - 1; i >= 0; i--)
        {
            //创建对象
            numObj[i] = (GameObject)Object.Instantiate(digitPrefabs[temps[i]]);
            //设置位置
            int distanceNum = tempId - 1 - i;
            numObj[i].transform.position = pos + new Vector3(distanceNum * numDistance, 0, 0);
            numObj[i].transform.localScale = scale;
            //设置父对象
            if (parent != null)
            {
                numObj[i].transform.parent = parent.transform;
            }
        }
        return numObj;
    }


}

/*
 * Stretches the listed UI items horizontally on screens wider than the 800x480 base.
 */
using UnityEngine;

public class UIScreenFixer : MonoBehaviour {
	public const float BaseWidth = 800.0f;
	public const float BaseHeight = 480.0f;

	public GameObject[] UIItems;
	
	// Use this for initialization
	void Start () {
		float ratio = ((float)Screen.width)/((float)Screen.height);
		// Only screens wider than 5:3 are changed, and only along x: 854x480 gives 854/800 =
		// 1.0675, while 1920x1080 gives 2.4, which is capped at 1.08.
		if (ratio > (BaseWidth/BaseHeight)) {//016 mi3
			float resultScaleRatio;
			
			resultScaleRatio = ((float)Screen.width)/BaseWidth;
			for (int i=0; i<UIItems.Length; i++)
            {
                if (resultScaleRatio > 1.08f)
                {
                    resultScaleRatio = 1.08f;
                }
                UIItems[i].transform.localScale = new Vector3(resultScaleRatio, 1.0f, 1.0f);
			}
            
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

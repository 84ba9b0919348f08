/*
 * Once at startup, stretches each listed UI object horizontally when the screen is wider than the
 * 800x480 reference shape, leaving narrower screens untouched.
 */
using UnityEngine;

public class ScreenFixer : MonoBehaviour {

        public GameObject[] UIItems;

        public const float BaseWidth = 800;
        public const float BaseHeight = 480;

        void Start () {
                        
                float AspectRatio = Screen.width * 1.0f/ Screen.height;
                if(AspectRatio > (BaseWidth/BaseHeight)) {
                        // The ratio variable is reused as a width scale: 1920x1080 passes the
                        // check, giving 1920/800 = 2.4.
                        AspectRatio = Screen.width / BaseWidth;

                        for(int i = 0; i < UIItems.Length; ++i) {
                        // The cap turns 2.4 into 1.08.
                        if(AspectRatio > 1.08f)
                                AspectRatio = 1.08f;
                                UIItems[i].transform.localScale = new Vector3(AspectRatio, 1, 1);
                        }

                }
        }




	// Update is called once per frame
	void Update () {
	
	}
	public enum ALIGNMENT {
	        BOTTOM,
	        TOP,
	        LEFT,
	        RIGHT,
	        MIDDLE,
	        CENTER
	};
}

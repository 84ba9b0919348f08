/*
 * Shows the move guide marker and fades it once the "stick" joystick reports any movement, or
 * destroys it after ten seconds. Either way, OnDestroy then sets NewPlayerGuidBrain.isTouchedMove.
 */
using UnityEngine;

public class Guide_YiDong : MonoBehaviour
{
	public GameObject MovePoint;

    private bool isAlpha = false;
    private int alpha = 255;
    private bool isClickMoveJoy = true;


	// Use this for initialization
	void Start ()
	{
        Destroy(gameObject, 10);
	}

	// Update is called once per frame
	void Update ()
	{

	    #region 玩家点击摇杆

	    // The joystick is polled only until its first nonzero axis; after that, isClickMoveJoy
	    // stays false.
	    if (isClickMoveJoy)
	    {
	        var guide_move = VCAnalogJoystickBase.GetInstance("stick");
	        if (guide_move != null)
	        {
	            if (guide_move.AxisX != 0 || guide_move.AxisY != 0)
	            {
	                PressMove();
                    isClickMoveJoy = false;
	            }
	        }
	    }

	    #endregion

        Disappear();
        if (isAlpha)
        {
            // Fading lowers alpha by 5 each frame, which takes 51 frames to go from 255 to zero.
            alpha -= 5;
            if (alpha <= 0)
            {
                Destroy(gameObject);
            }
        }

	}

    public void Disappear()
    {
        MovePoint.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, alpha / 255f);
        MovePoint.transform.GetChild(0).renderer.material.color = new Color(0.5f, 0.5f, 0.5f, alpha / 255f);
    }

    public void StartAlpha()
    {
        isAlpha = true;
    }

    public void PressMove()
    {
        if (isAlpha)
            return;
        StartAlpha();
    }

    void OnDestroy()
    {
        NewPlayerGuidBrain.isTouchedMove=true;
    }
}

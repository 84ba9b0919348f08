/*
 * Shows the attack guide marker and fades it out after PressAttack, or destroys it after ten
 * seconds. Either way, OnDestroy then sets NewPlayerGuidBrain.isTouchedAttack.
 */
using UnityEngine;

public class Guide_Gongji : MonoBehaviour
{
	public GameObject AttackPoint;

    private bool isAlpha = false;
    private int alpha=255;


	// Use this for initialization
	void Start ()
	{
        Destroy(gameObject,10);
	}

	// Update is called once per frame
	void Update ()
	{
        Disappear();
        if (isAlpha)
        {
            // Alpha falls by 5 each frame, so the fade from 255 takes 51 frames before the object
            // is destroyed.
            alpha -= 5;
            if (alpha <= 0)
            {
                Destroy(gameObject);
            }
        }

	}

    public void Disappear()
    {
        AttackPoint.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, alpha / 255f);
        AttackPoint.transform.GetChild(0).renderer.material.color = new Color(0.5f, 0.5f, 0.5f, alpha / 255f);
    }

    public void StartAlpha()
    {
        isAlpha = true;
    }

    public void PressAttack()
    {
        if (isAlpha)
            return;
        StartAlpha();
    }

    void OnDestroy()
    {
        NewPlayerGuidBrain.isTouchedAttack=true;
    }
}

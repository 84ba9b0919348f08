/*
 * Shows a floating notice that includes promoteCount. It fades in while rising, holds, then fades
 * out while still rising. When it has fully faded it raises a flag that IsDestroy reports; this
 * component never destroys itself.
 */
using UnityEngine;

public class UnlimitedTipLanguage : MonoBehaviour {

    public int promoteCount = 2;

    private float alpha;
    private float posY;
    private bool isFadeIn=true;
    private int fadeCount = 0;

    private bool isDestroy;


	void Start ()
    {
        SpriteText ss = this.GetComponent<SpriteText>();
        ss.Text = "请注意：敌方能力第" + promoteCount + "次提升";

        isFadeIn = true;
        alpha = 0;

        // The notice starts 50 units below its parent, so a parent is required.
        transform.position = transform.parent.position + new Vector3(0,-50,0);
	}

	void Update ()
    {
        if (isFadeIn)
        {
            // Alpha rises 10 per frame from 0, reaching 255 after 26 frames while the text climbs
            // 1.5 units each of the first 25 frames.
            alpha += 10;
            if (alpha >= 255)
            {
                alpha = 255;
                fadeCount++;
                // fadeCount only grows while alpha is 255, so the notice holds still for 70 frames
                // before fading out.
                if (fadeCount >= 70)
                {
                    isFadeIn = false;
                }
            }
            else
            {
                transform.Translate(Vector3.up * 1.5f);
            }
        }
        else
        {
            transform.Translate(Vector3.up * 1.5f);
            alpha -= 10;
            // Starting from 255 and dropping 10 a frame, alpha passes 0 on the 26th frame of the
            // fade-out.
            if (alpha <= 0)
            {
                isDestroy = true;
            }
        }
        // alpha is kept on a 0 to 255 scale and divided by 255 here to get Unity's 0 to 1 colour
        // range.
        renderer.material.color = new Color(1,1,1,alpha / 255);
	}

    public bool IsDestroy()
    {
        return isDestroy;
    }
}

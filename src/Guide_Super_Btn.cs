/*
 * Drives a button animation for a guide. Its children start dark gray; the A key restores their
 * color and plays the object's animation, and the D key stops the animation, darkens the children
 * again and resets their scale.
 */
using UnityEngine;

public class Guide_Super_Btn : MonoBehaviour {


    Animation btnAin;

	// Use this for initialization
	void Start ()
	{
        btnAin=gameObject.GetComponent<Animation>();
        SetBtnGrayColor();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.A))
        {
            PlayBtnAni();
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            DestoyBtnAni();
        }
	}

    public void SetBtnGrayColor()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1);
        }
    }

    public void ResetBtnColor()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
    }

    public void PlayBtnAni()
    {
        // A running animation is not restarted.
        if (gameObject.animation.isPlaying)
        {
            return;
        }
        ResetBtnColor();
        gameObject.animation.Play();
    }


    public void DestoyBtnAni()
    {
        // Acts only while the animation plays. The children get the same dark color they had at
        // Start and are set back to unit scale.
        if (!gameObject.animation.isPlaying)
        {
            return;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1);
            transform.GetChild(i).localScale=new Vector3(1,1,1);
        }
        gameObject.animation.Stop();
    }
}

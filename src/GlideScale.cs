/*
 * Every frame applies Scale as a uniform x and y scale to this object and to each direct child,
 * keeping z at 1. isSmall is only stored and read back.
 */
using UnityEngine;

public class GlideScale : MonoBehaviour {
	public bool isSmall = false;
	public float Scale = 0;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {
        this.transform.localScale = new Vector3(Scale, Scale, 1);
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).localScale = new Vector3(Scale, Scale, 1);
        }
	}
	public void SetScale(float scale){
		Scale = scale;
	}
	public void SetSmall(bool small){
		isSmall = small;
	}
	public float GetScale(){
		return Scale;
	}
	public bool IsSamll(){
		return isSmall;
	}
}

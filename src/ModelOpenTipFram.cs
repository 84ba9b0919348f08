/*
 * Creates one of two language objects at start and attaches it as a child of parent, just below
 * and slightly in front of it.
 */
using UnityEngine;

public class ModelOpenTipFram : MonoBehaviour {
    public int openTipId;
    public GameObject parent;
    public GameObject language1;
    public GameObject language2;
	void Start () {
        GameObject go=null;
        // Only 0 selects language1; any other openTipId, including negative values, selects
        // language2.
        if (openTipId == 0)
        {
            go = (GameObject)Instantiate(language1);
        }
        else
        {
            go = (GameObject)Instantiate(language2);
        }
        // The world position is set before parenting, so the object keeps this offset of 0.2 down
        // and 0.1 toward the camera after it is attached.
        go.transform.position = parent.transform.position + new Vector3(0,-0.20f,-0.1f);
        go.transform.parent = parent.transform;
	}
	
	void Update () {
	
	}
}

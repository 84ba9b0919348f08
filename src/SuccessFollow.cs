/*
 * Each frame places this object at model's world position plus the fixed offset pos.
 */
using UnityEngine;

public class SuccessFollow : MonoBehaviour
{
    public GameObject model;

    public Vector3 pos;
	
	void Start ()
    {
    }
	
	void Update ()
    {
        transform.position =  pos +model.transform.position;
    }
}

/*
 * Moves this object moveSpeed units along its local x axis every frame, so its speed depends on
 * the frame rate.
 */
using UnityEngine;

public class CloudMove : MonoBehaviour {

    public float moveSpeed;

	void Start () {
	
	}
	
	void Update () {
        transform.Translate(moveSpeed, 0, 0);
	}
}

/*
 * Scrolls this object upward 0.01 units per frame at x 0 and z -6, and jumps it back to startY
 * once it reaches endY.
 */
using UnityEngine;

public class FontMove : MonoBehaviour {
    public float startY = -5.3f;
    public float endY = 9f;

	void Start () {
        transform.position = new Vector3(0, startY, -6);
	}

	void Update ()
    {
        transform.Translate(0, 0.01f, 0);
        // With the defaults it climbs 14.3 units, about 1430 frames, before wrapping.
        if (transform.position.y >= endY)
        {
            transform.position = new Vector3(0, startY, -6);
        }
	}
}

/*
 * Moves this object to each finger-down point, listening only while enabled.
 */
using UnityEngine;

public class MoveToFinger : MonoBehaviour
{

	void OnEnable()
	{
		FingerGestures.OnFingerDown += OnFingerDown;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
	}
	
	void OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		transform.position = GetWorldPos(fingerPos);
	}

	private Vector3 GetWorldPos(Vector2 screenPos)
	{
		Camera c = Camera.main;
		// The depth keeps the object's current distance from the main camera, so it moves within
		// its own plane.
		return c.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - c.transform.position.z)));
	}
}

using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target;
	private Transform tempTarget;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	private float tempDistance = 185.0f;
	private float tempHeight = 155.0f;
	/// <summary>
	/// Snapshots the current follow settings so ResetTarget can restore them; call before
	/// SetNewFollowTarget, otherwise the restore uses the field defaults and a null target.
	/// </summary>
	public void initTargetTemp(){
		tempTarget = target;
		tempDistance = distance;
		tempHeight = height;
	}
	/// <summary>
	/// Switches to a different target with a wider, higher framing of 89 back and 75 up.
	/// </summary>
	public void SetNewFollowTarget(Transform newTarget)
	{
		distance = 89f;
		height = 75f;
		target = newTarget;
	}
	
	public void ResetTarget()
	{
		distance = tempDistance;
		height = tempHeight;
		target = tempTarget;
	}

	void Start()
	{
	}
	
	void Update()
	{
	
	}

	/// <summary>
	/// Runs in LateUpdate so the camera is placed after the target has moved this frame.
	/// </summary>
	void LateUpdate(){
		if (!target)
			return;

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		
		// Height before damping, put back while shaking so the shake animation alone drives
		// vertical motion.
		float oldHeight = transform.position.y;
		
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// The yaw used is the camera's own, not the target's, so the camera keeps its heading and
		// only follows position.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x ,currentHeight,transform.position.z);
		// Look at the target unless the screen is shaking
		if(!CameraShake.GetIsShaking()){
			transform.LookAt (target);
		}

		// While shaking, LookAt is skipped so the animated rotation is not overwritten.
		if(CameraShake.GetIsShaking()){
			transform.position = new Vector3(transform.position.x ,oldHeight,transform.position.z);
		}
	}

}

/*
 * Plays the VibrationScreen animation on the object whose Start ran last, and tracks the shake in
 * a static flag.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	public static GameObject target;
	private static bool isShaking = false;
	// Use this for initialization
	void Start () {
		target = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(isShaking){
			if(!target.animation.IsPlaying("VibrationScreen")){
				isShaking = false;
			}
		}
	}
	public static void Shake(){
		// Repeat calls are ignored until Update sees that the animation has ended.
		if(isShaking){
			return;
		}else{
			isShaking = true;
		}
		target.animation.Play("VibrationScreen");
	}
	public static bool GetIsShaking(){
		return isShaking;
	}
}

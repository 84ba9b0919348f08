using UnityEngine;

public class SimpleSplashScreen: MonoBehaviour
{
	public float duration = 10;
	public string levelToLoad = string.Empty;
	
	float timePassed;
	
	// Use this for initialization
	void Start ()
	{
		timePassed = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		timePassed += Time.deltaTime;
		// Any key skips the wait; LoadLevel is called again each frame until the level switches.
		if( Input.anyKey || timePassed > duration )
		{
			Application.LoadLevel( levelToLoad );
		}
	}
}

using UnityEngine;

public class GameDataLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the shared game data as soon as this scene object starts.
		DataLoad.getInstance().load();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

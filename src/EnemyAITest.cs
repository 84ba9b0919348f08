using UnityEngine;

/// <summary>
/// Does nothing yet; it only occupies a component slot.
/// </summary>
public class EnemyAITest : MonoBehaviour
{	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
